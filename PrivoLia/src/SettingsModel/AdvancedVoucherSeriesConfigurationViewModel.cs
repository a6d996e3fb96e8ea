/*
 * Holds the state behind a voucher series configuration screen and converts it to and from XML.
 * The view model owns three objects: a header with the selected transaction, the advanced-series
 * data and the default-series data. It also holds fixed option lists for sequence positions,
 * separators and date formats, filled once in the constructor. Saving builds a
 * VoucherSeriesConfiguration element keyed by the chosen menu item, holding either the advanced or
 * the default settings depending on which save method is called. Retrieval builds a filter from
 * the header's transaction, then SetTheRetrivedVSConfigXElementData copies a returned element into
 * whichever data object it describes, zeroing the other's flag when the loaded one is positive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia.SettingsModel
{
    /// <summary>
    /// The XML methods read and write the three public data fields in place, and nothing in this
    /// class replaces those instances after construction.
    /// </summary>
    public class AdvancedVoucherSeriesConfigurationViewModel
    {
        #region Variables
        /// <summary>
        /// Public fields rather than properties, so they raise no change notification themselves;
        /// notifications come from the property setters inside each data object.
        /// </summary>
        public AdvancedVoucherSeriesConfigurationHeaderData _headerData;
        public AdvancedVoucherSeriesConfigurationData _data;
        public AdvancedDefaultVoucherSeriesConfigurationData _defaultData;
        /// <summary>
        /// Each option list has a private setter, so only this class assigns it, and the
        /// constructor does so once.
        /// </summary>
        public List<String> SequenceList { get; private set; }
        public List<String> SeparatorList { get; private set; }
        public List<String> DateFormatList { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates fresh data objects and fills every option list, so all list properties are
        /// non-null once construction finishes.
        /// </summary>
        public AdvancedVoucherSeriesConfigurationViewModel()
        {
            _headerData = new AdvancedVoucherSeriesConfigurationHeaderData();
            _data = new AdvancedVoucherSeriesConfigurationData();
            _defaultData = new AdvancedDefaultVoucherSeriesConfigurationData();
            SequenceList = GetSequenceList();
            SeparatorList = GetSeparatorList();
            DateFormatList = GetDateFormatList();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a new list on each call: nine strings, "1" through "9".
        /// </summary>
        public List<String> GetSequenceList()
        {
            List<String> sequenceList = new List<String>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", };

            return sequenceList;
        }

        /// <summary>
        /// The first entry is the word "None" rather than a character; the other eight are
        /// single-character separators.
        /// </summary>
        public List<String> GetSeparatorList()
        {
            List<String> separatorList = new List<String>() { "None", "-", "/", ".", "*", "&", "$", "#", "@", };

            return separatorList;
        }

        /// <summary>
        /// Entries are .NET custom date format strings. Quoting '/' and '-' makes them literal,
        /// because an unquoted "/" is replaced by the current culture's date separator. MMM is the
        /// culture's abbreviated month name and yy the two-digit year. The list holds 26 entries,
        /// including the year-only formats "yy" and "yyyy".
        /// </summary>
        public List<String> GetDateFormatList()
        {
            List<String> dateFormatList = new List<String>() {
            "dd'/'MM'/'yyyy",
            "dd'-'MM'-'yyyy",
            "ddMMyyyy",
            "dd'/'MMM'/'yyyy",
            "dd'-'MMM'-'yyyy",
            "ddMMMyyyy",

            "dd'/'MM'/'yy" ,
            "dd'-'MM'-'yy" ,
            "ddMMyy",
            "dd'/'MMM'/'yy" ,
            "dd'-'MMM'-'yy" ,
            "ddMMMyy",
             "yy",
            "yyyy",
            "yyyy'/'MM'/'dd",
            "yyyy'-'MM'-'dd",
            "yyyyMMdd",
            "yyyy'/'MMM'/'dd" ,
            "yyyy'-'MMM'-'dd" ,
            "yyyyMMMdd",

            "yy'/'MM'/'dd",
            "yy'-'MM'-'dd" ,
            "yyMMdd",
            "yy'/'MMM'/'dd",
            "yy'-'MMM'-'dd" ,
            "yyMMMdd"
                };

            return dateFormatList;
        }

        #region XElement Methods

        #region Save

        /// <summary>
        /// Builds the advanced save payload: a VoucherSeriesConfiguration root carrying the
        /// transaction's MenuItemId and MenuItemName, with one AdvancedVoucherSeries child wrapping
        /// a single AdvancedVoucherSeriesData element. Each component (default series, user, date,
        /// branch, party or account, executive, voucher type, sales or purchase account, class) is
        /// written as an Include flag, a Sequence and a Separator. selectedTransaction is
        /// dereferenced at once, so it must not be null.
        /// </summary>
        public XElement GetVoucherSeriesConfigurationInputXElementForSave(FusilMenuItemData selectedTransaction)
        {
            #region Setting Parent Xml

            XElement vsConfigurationDataXElement = new XElement("VoucherSeriesConfiguration",
                    new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                    new XAttribute("MenuItemName", selectedTransaction.MenuItemName));

            #endregion

            #region Advanced Vs Configuration

            XElement advVSDataXElement = new XElement("AdvancedVoucherSeries");

            // Include flags go out as 1 or 0 through Convert.ToInt32(bool), which retrieval turns
            // back into bool. The attribute names must match the ones
            // SetTheRetrivedVSConfigXElementData reads. VoucherNo carries DefaultVoucherSeriesNo,
            // and the default-series save uses the same attribute name for its own number.
            XElement advVSDataDataXEle = new XElement("AdvancedVoucherSeriesData",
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
                new XAttribute("ClassSeparator", _data.ClassSeparator));

            advVSDataXElement.Add(advVSDataDataXEle);

            if (advVSDataXElement.HasElements)
            {
                vsConfigurationDataXElement.Add(advVSDataXElement);
            }
            #endregion

            return vsConfigurationDataXElement;
        }

        /// <summary>
        /// Same envelope as the advanced save, but carrying only the default series: VS goes to
        /// DefaultVoucherSeries, DefaultVS to DefaultVS and VN to VoucherNo. Because this element
        /// has DefaultVS and no AdvanceVS, it is routed into the default branch when read back.
        /// </summary>
        public XElement GetDefaultVoucherSeriesConfigurationInputXElementForSave(FusilMenuItemData selectedTransaction)
        {
            #region Setting Parent Xml

            XElement vsConfigurationDataXElement = new XElement("VoucherSeriesConfiguration",
                    new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                    new XAttribute("MenuItemName", selectedTransaction.MenuItemName));

            #endregion

            #region Advanced Vs Configuration

            XElement advVSDataXElement = new XElement("AdvancedVoucherSeries");

            XElement advVSDataDataXEle = new XElement("AdvancedVoucherSeriesData",
                new XAttribute("MenuItemId", selectedTransaction.MenuItemId),
                new XAttribute("MenuItemName", selectedTransaction.MenuItemName),
                new XAttribute("DefaultVoucherSeries", _defaultData.VS),
                new XAttribute("DefaultVS", _defaultData.DefaultVS),
                new XAttribute("VoucherNo", _defaultData.VN));

            advVSDataXElement.Add(advVSDataDataXEle);

            if (advVSDataXElement.HasElements)
            {
                vsConfigurationDataXElement.Add(advVSDataXElement);
            }
            #endregion

            return vsConfigurationDataXElement;
        }

        #endregion

        #region Retrieve

        /// <summary>
        /// With no selected transaction, returns a bare VoucherSeriesConfiguration element.
        /// Otherwise it nests one VoucherSeriesConfigurationData child holding only the selected
        /// MenuItemId.
        /// </summary>
        public XElement GetFilterXElementToRetriveTheVSConfig()
        {
            XElement filterXelements = new XElement("VoucherSeriesConfiguration");
            if (_headerData.Transaction != null)
            {
                filterXelements = new XElement("VoucherSeriesConfiguration",
                          new XElement("VoucherSeriesConfigurationData", new XAttribute("MenuItemId", _headerData.Transaction.MenuItemId)));
            }

            return filterXelements;
        }

        /// <summary>
        /// Reads attributes directly from dataXele, so the caller must pass the element that
        /// carries them, not its wrapper. AdvanceVS is tested first, so an element carrying both
        /// AdvanceVS and DefaultVS is always read as advanced; when AdvanceVS is 0 or less, nothing
        /// else is loaded. An element with neither attribute changes nothing.
        /// </summary>
        public void SetTheRetrivedVSConfigXElementData(XElement dataXele)
        {
            if (dataXele.Attribute("AdvanceVS") != null)
            {
                _data.AdvanceVS = Convert.ToInt32(dataXele.Attribute("AdvanceVS").Value);

                // Only a positive AdvanceVS loads the component settings. Setting DefaultVS to 0
                // keeps the default series from also looking active.
                if (_data.AdvanceVS > 0)
                {
                    _defaultData.DefaultVS = 0;

                    // Flags round-trip as integers: "1" becomes 1, then true; "0" becomes false. A
                    // non-numeric value makes Convert.ToInt32 throw FormatException. Every
                    // attribute from here through SalesorPurchaseAccountSeparator is required: a
                    // missing one makes Attribute return null, and the .Value access throws.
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

                    // The three Class attributes are optional, so data saved without them still
                    // loads; when they are absent, the Class fields keep their current values.
                    if (dataXele.Attribute("IncludeClass") != null)
                        _data.IncludeClass = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("IncludeClass").Value));
                    if (dataXele.Attribute("ClassSequence") != null)
                        _data.ClassSequence = dataXele.Attribute("ClassSequence").Value;
                    if (dataXele.Attribute("ClassSeparator") != null)
                        _data.ClassSeparator = dataXele.Attribute("ClassSeparator").Value;
                }
            }
            else if (dataXele.Attribute("DefaultVS") != null)
            {
                // Same rule as the advanced branch: only a positive DefaultVS loads VS and VN, and
                // both attributes are then required.
                _defaultData.DefaultVS = Convert.ToInt32(dataXele.Attribute("DefaultVS").Value);

                if (_defaultData.DefaultVS > 0)
                {
                    // Marks the advanced series as inactive so only the default configuration
                    // applies.
                    _data.AdvanceVS = 0;

                    _defaultData.VS = dataXele.Attribute("DefaultVoucherSeries").Value;
                    _defaultData.VN = dataXele.Attribute("VoucherNo").Value;
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }

    #region Header Model

    /// <summary>
    /// Carries the screen's selected module and transaction, raising PropertyChanged on each set.
    /// Transaction starts as an empty FusilMenuItemData rather than null, so the retrieve filter
    /// normally includes a MenuItemId.
    /// </summary>
    public class AdvancedVoucherSeriesConfigurationHeaderData : INotifyPropertyChanged
    {
        #region Variables
        private FusilMenuItemData transaction = new FusilMenuItemData();
        private String module = String.Empty;

        #endregion

        #region Constructors
        public AdvancedVoucherSeriesConfigurationHeaderData()
        {
        }

        #endregion

        #region Properties

        public String Module
        {
            get { return module; }
            set
            {
                module = value;
                FireProperyChanged("Module");
            }
        }

        public FusilMenuItemData Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                FireProperyChanged("Transaction");
            }
        }

        #endregion

        #region Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty. After a
        /// Transaction change, a null value is swapped for a new FusilMenuItemData; that assignment
        /// re-enters the setter and raises Transaction a second time. With no subscribers, the swap
        /// does not happen and Transaction can stay null.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Transaction"))
                    {
                        if (Transaction == null)
                        {
                            Transaction = new FusilMenuItemData();
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region Default Voucher Series Model

    /// <summary>
    /// Holds the default series settings. DefaultVS is the value retrieval tests for being greater
    /// than zero, and VS and VN map to the DefaultVoucherSeries and VoucherNo attributes.
    /// </summary>
    public class AdvancedDefaultVoucherSeriesConfigurationData : INotifyPropertyChanged
    {
        #region Variables
        private Int32 defaultVS = 0;
        private String vs = String.Empty;
        private String vn = String.Empty;
        #endregion

        #region Constructors
        public AdvancedDefaultVoucherSeriesConfigurationData()
        {
        }

        #endregion

        #region Properties


        public Int32 DefaultVS
        {
            get { return defaultVS; }
            set
            {
                defaultVS = value;
                FireProperyChanged("DefaultVS");
            }
        }

        public String VS
        {
            get { return vs; }
            set
            {
                vs = value;
                FireProperyChanged("VS");
            }
        }

        public String VN
        {
            get { return vn; }
            set
            {
                vn = value;
                FireProperyChanged("VN");
            }
        }

        #endregion

        #region Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same guard as the header model's notifier, with no follow-up step after raising the
        /// event.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #endregion
    }

    #endregion
} 
