/*
 * Holds the voucher series settings for one transaction menu item and converts them to and from
 * XML. The constructor creates the three data objects and the fixed choice lists a screen can bind
 * to. Two save builders each produce a VoucherSeriesConfiguration element that wraps one
 * AdvancedVoucherSeriesData child: one is filled from the advanced data and one from the default
 * data. GetFilterXElementToRetriveTheVSConfig builds the lookup request from the header's
 * transaction. SetTheRetrivedVSConfigXElementData reads such a child back, and whether the
 * AdvanceVS attribute is present decides which of the two data objects it fills.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TalleTor.SettingsModel
{
    public class AdvancedVoucherSeriesConfigurationViewModel
    {
        /// <summary>
        /// Public fields shared by every method. _headerData supplies the transaction for the
        /// filter, _data backs the advanced layout and _defaultData the default series. When the
        /// read method turns one mode on, it sets the other mode's flag to 0.
        /// </summary>
        public AdvancedVoucherSeriesConfigurationHeaderData _headerData;
        public AdvancedVoucherSeriesConfigurationData _data;
        public AdvancedDefaultVoucherSeriesConfigurationData _defaultData;

        /// <summary>
        /// Each list is filled once in the constructor. The private setter stops callers from
        /// replacing a list, but they can still change its contents.
        /// </summary>
        public List<string> SequenceList { get; private set; }
        public List<string> SeparatorList { get; private set; }
        public List<string> DateFormatList { get; private set; }

        public AdvancedVoucherSeriesConfigurationViewModel()
        {
            _headerData = new AdvancedVoucherSeriesConfigurationHeaderData();
            _data = new AdvancedVoucherSeriesConfigurationData();
            _defaultData = new AdvancedDefaultVoucherSeriesConfigurationData();

            SequenceList = GetSequenceList();
            SeparatorList = GetSeparatorList();
            DateFormatList = GetDateFormatList();
        }

        /// <summary>
        /// Offers sequence positions as the strings "1" to "9". This matches the string-typed
        /// *Sequence fields, which the read method fills straight from attribute text.
        /// </summary>
        public List<string> GetSequenceList()
        {
            List<string> sequenceList = new List<string>();
            sequenceList.Add("1");
            sequenceList.Add("2");
            sequenceList.Add("3");
            sequenceList.Add("4");
            sequenceList.Add("5");
            sequenceList.Add("6");
            sequenceList.Add("7");
            sequenceList.Add("8");
            sequenceList.Add("9");
            return sequenceList;
        }

        /// <summary>
        /// The first entry is the literal word "None", not an empty string, so a chosen "None" is
        /// stored and written to XML as that text. The other entries are single characters.
        /// </summary>
        public List<string> GetSeparatorList()
        {
            List<string> seperatorList = new List<string>();
            seperatorList.Add("None");
            seperatorList.Add("-");
            seperatorList.Add("/");
            seperatorList.Add(".");
            seperatorList.Add("*");
            seperatorList.Add("&");
            seperatorList.Add("$");
            seperatorList.Add("#");
            seperatorList.Add("@");
            return seperatorList;
        }

        /// <summary>
        /// These are .NET custom date format strings. The separators are quoted so they print as
        /// literal characters, because an unquoted '/' is replaced by the current culture's date
        /// separator. MMM gives the abbreviated month name and yy the two-digit year, so "ddMMMyy"
        /// runs the day, the short month name and the two-digit year together. "yy" and "yyyy" give
        /// the year alone.
        /// </summary>
        public List<string> GetDateFormatList()
        {
            List<string> dateFormatList = new List<string>();
            dateFormatList.Add("dd'/'MM'/'yyyy");
            dateFormatList.Add("dd'-'MM'-'yyyy");
            dateFormatList.Add("ddMMyyyy");
            dateFormatList.Add("dd'/'MMM'/'yyyy");
            dateFormatList.Add("dd'-'MMM'-'yyyy");
            dateFormatList.Add("ddMMMyyyy");
            dateFormatList.Add("dd'/'MM'/'yy");
            dateFormatList.Add("dd'-'MM'-'yy");
            dateFormatList.Add("ddMMyy");
            dateFormatList.Add("dd'/'MMM'/'yy");
            dateFormatList.Add("dd'-'MMM'-'yy");
            dateFormatList.Add("ddMMMyy");
            dateFormatList.Add("yy");
            dateFormatList.Add("yyyy");
            dateFormatList.Add("yyyy'/'MM'/'dd");
            dateFormatList.Add("yyyy'-'MM'-'dd");
            dateFormatList.Add("yyyyMMdd");
            dateFormatList.Add("yyyy'/'MMM'/'dd");
            dateFormatList.Add("yyyy'-'MMM'-'dd");
            dateFormatList.Add("yyyyMMMdd");
            dateFormatList.Add("yy'/'MM'/'dd");
            dateFormatList.Add("yy'-'MM'-'dd");
            dateFormatList.Add("yyMMdd");
            dateFormatList.Add("yy'/'MMM'/'dd");
            dateFormatList.Add("yy'-'MMM'-'dd");
            dateFormatList.Add("yyMMMdd");
            return dateFormatList;
        }

        /// <summary>
        /// Builds the advanced save payload. The menu item id and name appear on both the outer
        /// element and the data child, and selectedTransaction must be non-null. Every boolean
        /// Include flag is written as 1 or 0 through Convert.ToInt32, and the other values are
        /// written as they stand. A null value throws, because XAttribute rejects null content. The
        /// attribute names match the ones the read method expects.
        /// </summary>
        public XElement GetVoucherSeriesConfigurationInputXElementForSave(FusilMenuItemData selectedTransaction)
        {
            XElement configXele = new XElement("VoucherSeriesConfiguration",
                                new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                                new XAttribute("MenuItemName", selectedTransaction.MenuItemName));

            XElement advVSXele = new XElement("AdvancedVoucherSeries");

            XElement dataXele = new XElement("AdvancedVoucherSeriesData",
                                                new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                                                new XAttribute("MenuItemName", selectedTransaction.MenuItemName),
                                                new XAttribute("AdvanceVS", _data.AdvanceVS),
                                                new XAttribute("IncludeDefaultVoucherSeries", Convert.ToInt32(_data.IncludeDefaultVoucherSeries)),
                                                new XAttribute("DefaultVoucherSeriesSequence", _data.DefaultVoucherSeriesSequence),
                                                new XAttribute("DefaultVoucherSeriesSeparator", _data.DefaultVoucherSeriesSeparator),
                                                new XAttribute("DefaultVoucherSeriesText", _data.DefaultVoucherSeriesText),
                                                new XAttribute("VoucherNo", _data.DefaultVoucherSeriesNo),
                                                new XAttribute("IncludeUser", Convert.ToInt32(_data.IncludeUser)),
                                                new XAttribute("UserSequence", _data.UserSequence),
                                                new XAttribute("UserSeparator", _data.UserSeparator),
                                                new XAttribute("IncludeDate", Convert.ToInt32(_data.IncludeDate)),
                                                new XAttribute("DateSequence", _data.DateSequence),
                                                new XAttribute("DateSeparator", _data.DateSeparator),
                                                new XAttribute("DateFormat", _data.DateFormat),
                                                new XAttribute("DateFormatSeparator", string.Empty),
                                                new XAttribute("IncludeBranch", Convert.ToInt32(_data.IncludeBranch)),
                                                new XAttribute("BranchSequence", _data.BranchSequence),
                                                new XAttribute("BranchSeparator", _data.BranchSeparator),
                                                new XAttribute("IncludePartyOrAccount", Convert.ToInt32(_data.IncludePartyOrAccount)),
                                                new XAttribute("PartyOrAccountSequence", _data.PartyOrAccountSequence),
                                                new XAttribute("PartyOrAccountSeparator", _data.PartyOrAccountSeparator),
                                                new XAttribute("IncludeExecutive", Convert.ToInt32(_data.IncludeExecutive)),
                                                new XAttribute("ExecutiveSequence", _data.ExecutiveSequence),
                                                new XAttribute("ExecutiveSeparator", _data.ExecutiveSeparator),
                                                new XAttribute("IncludeVoucherType", Convert.ToInt32(_data.IncludeVoucherType)),
                                                new XAttribute("VoucherTypeSequence", _data.VoucherTypeSequence),
                                                new XAttribute("VoucherTypeSeparator", _data.VoucherTypeSeparator),
                                                new XAttribute("IncludeSalesorPurchaseAccount", Convert.ToInt32(_data.IncludeSalesorPurchaseAccount)),
                                                new XAttribute("SalesorPurchaseAccountSequence", _data.SalesorPurchaseAccountSequence),
                                                new XAttribute("SalesorPurchaseAccountSeparator", _data.SalesorPurchaseAccountSeparator),
                                                new XAttribute("IncludeClass", Convert.ToInt32(_data.IncludeClass)),
                                                new XAttribute("ClassSequence", _data.ClassSequence),
                                                new XAttribute("ClassSeparator", _data.ClassSeparator)
                                                );
            advVSXele.Add(dataXele);

            if (advVSXele.HasElements)
            {
                configXele.Add(advVSXele);
            }

            return configXele;
        }

        /// <summary>
        /// Builds the default-series save payload in the same outer shape but holding only the
        /// default values. It writes no AdvanceVS attribute, so reading this element back takes the
        /// default branch of SetTheRetrivedVSConfigXElementData.
        /// </summary>
        public XElement GetDefaultVoucherSeriesConfigurationInputXElementForSave(FusilMenuItemData selectedTransaction)
        {
            XElement configXele = new XElement("VoucherSeriesConfiguration",
                                new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                                new XAttribute("MenuItemName", selectedTransaction.MenuItemName));

            XElement advVSXele = new XElement("AdvancedVoucherSeries");

            XElement dataXele = new XElement("AdvancedVoucherSeriesData",
                                                new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                                                new XAttribute("MenuItemName", selectedTransaction.MenuItemName),
                                                new XAttribute("DefaultVoucherSeries", _defaultData.VS),
                                                new XAttribute("DefaultVS", _defaultData.DefaultVS),
                                                new XAttribute("VoucherNo", _defaultData.VN)
                                                );
            advVSXele.Add(dataXele);

            if (advVSXele.HasElements)
            {
                configXele.Add(advVSXele);
            }

            return configXele;
        }

        /// <summary>
        /// With no transaction selected, the result is a bare VoucherSeriesConfiguration element
        /// with no filter child. Otherwise it carries one VoucherSeriesConfigurationData child that
        /// holds only the MenuItemId.
        /// </summary>
        public XElement GetFilterXElementToRetriveTheVSConfig()
        {
            XElement filterXle = new XElement("VoucherSeriesConfiguration");

            if (_headerData.Transaction != null)
            {
                filterXle = new XElement("VoucherSeriesConfiguration", new XElement("VoucherSeriesConfigurationData",
                                                        new XAttribute("MenuItemId", _headerData.Transaction.MenuItemId)));
            }
            return filterXle;
        }

        /// <summary>
        /// Loads one retrieved data element into the view model. The branch depends only on whether
        /// AdvanceVS is present, not on its value. Each flag is parsed as an integer and then
        /// turned into a bool, so "0" gives false and any other integer gives true. Text that is
        /// not an integer throws a FormatException.
        /// </summary>
        public void SetTheRetrivedVSConfigXElementData(XElement dataXele)
        {
            if (dataXele.Attribute("AdvanceVS") != null)
            {
                _data.AdvanceVS = Convert.ToInt32(dataXele.Attribute("AdvanceVS").Value);

                // For example, AdvanceVS "1" takes this path. AdvanceVS "0" leaves every other
                // field, including _defaultData, unchanged, because the default branch is not
                // tried when the attribute exists.
                if (_data.AdvanceVS > 0) // AdvanceVS = On.
                {
                    _defaultData.DefaultVS = 0; // Forcefully Turn OFF Default VS Configuration, To Show Advanced VS Configuration Screen Alone To End User.

                    // Every attribute from here through SalesorPurchaseAccountSeparator is
                    // required. A missing one makes Attribute return null and the .Value access
                    // throw, and the fields before it stay already updated.
                    _data.IncludeDefaultVoucherSeries = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeDefaultVoucherSeries").Value));
                    _data.DefaultVoucherSeriesSequence = dataXele.Attribute("DefaultVoucherSeriesSequence").Value;
                    _data.DefaultVoucherSeriesSeparator = dataXele.Attribute("DefaultVoucherSeriesSeparator").Value;
                    _data.DefaultVoucherSeriesText = dataXele.Attribute("DefaultVoucherSeriesText").Value;
                    _data.DefaultVoucherSeriesNo = dataXele.Attribute("VoucherNo").Value;
                    _data.IncludeUser = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeUser").Value));
                    _data.UserSequence = dataXele.Attribute("UserSequence").Value;
                    _data.UserSeparator = dataXele.Attribute("UserSeparator").Value;
                    _data.IncludeDate = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeDate").Value));
                    _data.DateSequence = dataXele.Attribute("DateSequence").Value;
                    _data.DateSeparator = dataXele.Attribute("DateSeparator").Value;
                    _data.DateFormat = dataXele.Attribute("DateFormat").Value;
                    _data.IncludeBranch = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeBranch").Value));
                    _data.BranchSequence = dataXele.Attribute("BranchSequence").Value;
                    _data.BranchSeparator = dataXele.Attribute("BranchSeparator").Value;
                    _data.IncludePartyOrAccount = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludePartyOrAccount").Value));
                    _data.PartyOrAccountSequence = dataXele.Attribute("PartyOrAccountSequence").Value;
                    _data.PartyOrAccountSeparator = dataXele.Attribute("PartyOrAccountSeparator").Value;
                    _data.IncludeExecutive = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeExecutive").Value));
                    _data.ExecutiveSequence = dataXele.Attribute("ExecutiveSequence").Value;
                    _data.ExecutiveSeparator = dataXele.Attribute("ExecutiveSeparator").Value;
                    _data.IncludeVoucherType = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeVoucherType").Value));
                    _data.VoucherTypeSequence = dataXele.Attribute("VoucherTypeSequence").Value;
                    _data.VoucherTypeSeparator = dataXele.Attribute("VoucherTypeSeparator").Value;
                    _data.IncludeSalesorPurchaseAccount = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeSalesorPurchaseAccount").Value));
                    _data.SalesorPurchaseAccountSequence = dataXele.Attribute("SalesorPurchaseAccountSequence").Value;
                    _data.SalesorPurchaseAccountSeparator = dataXele.Attribute("SalesorPurchaseAccountSeparator").Value;
                    // The three class attributes are optional; when one is absent, its field keeps
                    // the value it held before this call.
                    if (dataXele.Attribute("IncludeClass") != null)
                        _data.IncludeClass = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeClass").Value));
                    if (dataXele.Attribute("ClassSequence") != null)
                        _data.ClassSequence = dataXele.Attribute("ClassSequence").Value;
                    if(dataXele.Attribute("ClassSeparator")!=null)
                        _data.ClassSeparator = dataXele.Attribute("ClassSeparator").Value;

                }
            }
            else // If Default VS Config
            {
                // This branch runs only when AdvanceVS is absent; if DefaultVS is also absent,
                // nothing changes.
                if (dataXele.Attribute("DefaultVS") != null)
                {
                    _defaultData.DefaultVS = Convert.ToInt32(dataXele.Attribute("DefaultVS").Value);
                    // A DefaultVS above 0 turns advanced mode off, and DefaultVoucherSeries and
                    // VoucherNo must then be present. A value of 0 or less is stored, but the
                    // series and number keep their previous values.
                    if (_defaultData.DefaultVS > 0)
                    {
                        _data.AdvanceVS = 0;
                        _defaultData.VS = dataXele.Attribute("DefaultVoucherSeries").Value;
                        _defaultData.VN = dataXele.Attribute("VoucherNo").Value;

                    }
                }
            }
        }

    }
}
