/*
 * Builds the code/text lists that voucher screens bind to, works out the voucher-series prefix for
 * a menu item, and reads the last voucher series and number from the database. Each list method
 * walks one enum and pairs every member's integer value with its LoginUserSession description. The
 * series methods send a small XElement request through the shared DataConnHelper, parse any XML
 * reply, and join the enabled parts in their configured sequence order, each part followed by its
 * own separator. When nothing is configured, or the parts join to an empty string, the switch in
 * GetDefaultVoucherSeries gives a fixed prefix for the menu item id. The last-number methods write
 * their results into the FusilMenuItemData they are given instead of returning them.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    /// <summary>
    /// VoucherHelper class
    /// </summary>
    public class VoucherHelper
    {
        /// <summary>
        /// Every database call in this class goes through this one object. Each call passes a
        /// stored-procedure name, an XML request and a transaction-type name, both names taken from
        /// enums by ToString. Its string reply is tested with IsNullOrEmpty before anything parses
        /// it.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Only this constructor sets dch, and every database method below reads it. A
        /// VoucherHelper is therefore ready for any call as soon as it is constructed, with no
        /// separate setup step.
        /// </summary>
        public VoucherHelper()
        {
            dch = new DataConnHelper();
        }

        /// <summary>
        /// This method will return RoundoffTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetRoundoffTypeList()
        {
            // A new list is built on every call, so a caller can sort, filter or change the rows
            // it gets without affecting the list another caller received.
            List<MstType> retMstTypeList = new List<MstType>();
            // Enum.GetValues returns the members sorted by their underlying numeric value, not in
            // declaration order, so the rows come out in ascending key order.
            foreach (RoundoffType roundoffTypeEnum in Enum.GetValues(typeof(RoundoffType)))
            {
                // The member's numeric value becomes the row key. Convert.ToInt32 throws
                // OverflowException for a member whose value does not fit in an int.
                int key = Convert.ToInt32(roundoffTypeEnum);
                // Each row keeps only two things: the integer key and the text that
                // LoginUserSession.GetEnumDescription returns for that member.
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(roundoffTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return RoundoffTypeListForSetPrices
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetRoundoffTypeListForSetPrices()
        {
            // Has the same key/text shape as GetRoundoffTypeList but reads the separate
            // RoundoffTypeForSetPrices enum. A key in this list need not mean the same thing as
            // the same key in the RoundoffType list.
            List<MstType> retMstTypeList = new List<MstType>();
            // Rows follow the numeric order of RoundoffTypeForSetPrices.
            // GetRoundOffTypeListForSetPricesReturnasCommonMstData reads the same enum and gives
            // the same pairs in the same order.
            foreach (RoundoffTypeForSetPrices roundoffTypeforsetpricesEnum in Enum.GetValues(typeof(RoundoffTypeForSetPrices)))
            {
                int key = Convert.ToInt32(roundoffTypeforsetpricesEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(roundoffTypeforsetpricesEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return UnitRateTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetUnitRateTypeList()
        {
            // Reads UnitRateTypeModifierList. GetUnitRateTypeModifierListReturnasCommonMstData
            // walks the same enum and yields identical key/text pairs, differing only in that its
            // rows are CommonMstData.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (UnitRateTypeModifierList unitRateTypeEnum in Enum.GetValues(typeof(UnitRateTypeModifierList)))
            {
                // The integer key is the value a caller keeps to identify the selected modifier.
                // The description is only for display, so two members with the same description
                // still have different keys.
                int key = Convert.ToInt32(unitRateTypeEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(unitRateTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return MRPTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetMRPTypeList()
        {
            // Reads MRPTypeModifierList. GetMRPTypeModifierListReturnasCommonMstData gives the
            // same pairs as CommonMstData rows, so both lists share keys and order.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (MRPTypeModifierList mrpTypeEnum in Enum.GetValues(typeof(MRPTypeModifierList)))
            {
                // Keys come straight from the enum values. Adding, renumbering or removing a
                // member of MRPTypeModifierList changes this list and its CommonMstData twin
                // together.
                int key = Convert.ToInt32(mrpTypeEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(mrpTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return DiscRateModifierTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetDiscRateModifierTypeList()
        {
            // Reads DiscRateModifierTypeList. GetDiscRateModifierTypeListReturnasCommonMstData is
            // its CommonMstData counterpart over the same enum.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (DiscRateModifierTypeList discRateModifierTypeEnum in Enum.GetValues(typeof(DiscRateModifierTypeList)))
            {
                // The loop variable has the enum's own type. Convert.ToInt32 unboxes it to its
                // numeric value, which is then used as the key.
                int key = Convert.ToInt32(discRateModifierTypeEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(discRateModifierTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return InvoiceModeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetInvoiceModeList()
        {
            // Reads InvoiceModes. GetInvoiceModeListByReturnsCommonMstData returns the same pairs
            // wrapped as CommonMstData.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (InvoiceModes invoiceModeEnum in Enum.GetValues(typeof(InvoiceModes)))
            {
                int key = Convert.ToInt32(invoiceModeEnum);
                // The display text comes from GetEnumDescription for each member. Keys ascend
                // because Enum.GetValues returns the members sorted by value.
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(invoiceModeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return PaymentModeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetPaymentModeList()
        {
            // Reads PaymentMode. GetPaymentModeListByReturnsCommonMstData walks the same enum and
            // returns CommonMstData rows.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (PaymentMode paymentModeEnum in Enum.GetValues(typeof(PaymentMode)))
            {
                int key = Convert.ToInt32(paymentModeEnum);
                // One row is added per value that Enum.GetValues returns. The list length follows
                // the enum, with no filtering of any member.
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(paymentModeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return PayComponentTypeList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetPayComponentTypeList()
        {
            // PayComponentType is offered here only in CommonMstData form; this class has no
            // MstType list for it.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            // Members are visited in ascending numeric order. An enum with no members leaves the
            // list empty, and it is still returned, not null, because it is created before the
            // loop.
            foreach (PayComponentType payCompTypeEnum in Enum.GetValues(typeof(PayComponentType)))
            {
                int key = Convert.ToInt32(payCompTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(payCompTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return KOTSplitList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetKOTSplitList()
        {
            // Reads KOTSplit into CommonMstData rows, one per member in ascending value order.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (KOTSplit kotSplitEnum in Enum.GetValues(typeof(KOTSplit)))
            {
                // The key is the member's integer value, so a caller can convert a selected row's
                // key back to the KOTSplit member it came from.
                int key = Convert.ToInt32(kotSplitEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(kotSplitEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return KOTProductStatusList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetKOTProductStatusList()
        {
            // Reads KOTProductStatus into CommonMstData rows, with the same key/text pairing as
            // the other list builders.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (KOTProductStatus kotProdStatusEnum in Enum.GetValues(typeof(KOTProductStatus)))
            {
                int key = Convert.ToInt32(kotProdStatusEnum);
                // GetEnumDescription is called once per member, so the rows show whatever texts it
                // returns at the moment of this call.
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(kotProdStatusEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return EmployeeTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetEmployeeTypeList()
        {
            // Reads EmployeeType into MstType rows; this class has no CommonMstData form for this
            // enum.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (EmployeeType employeeTypeEnum in Enum.GetValues(typeof(EmployeeType)))
            {
                // Key order matches the numeric order of the EmployeeType values, whatever order
                // they are declared in.
                int key = Convert.ToInt32(employeeTypeEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(employeeTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return AccountTypeList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetAccountTypeList()
        {
            // Reads AccountType into MstType rows.
            List<MstType> retMstTypeList = new List<MstType>();
            foreach (AccountType accountTypeEnum in Enum.GetValues(typeof(AccountType)))
            {
                // As in every list builder here, a member whose value lies outside the int range
                // makes Convert.ToInt32 throw OverflowException before any row is returned.
                int key = Convert.ToInt32(accountTypeEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(accountTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return RoundoffTypeList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetRoundoffTypeListByReturnasCommonMstData()
        {
            // Gives the same RoundoffType rows as GetRoundoffTypeList, key for key and in the same
            // order. Only the row type differs, CommonMstData instead of MstType.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (RoundoffType roundoffTypeEnum in Enum.GetValues(typeof(RoundoffType)))
            {
                // The same RoundoffType value yields the same key in both lists, so a key chosen
                // from one list identifies the same member in the other.
                int key = Convert.ToInt32(roundoffTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(roundoffTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return UnitRateTypeModifierList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetUnitRateTypeModifierListReturnasCommonMstData()
        {
            // Same UnitRateTypeModifierList pairs as GetUnitRateTypeList, returned as
            // CommonMstData.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (UnitRateTypeModifierList unitRateTypeEnum in Enum.GetValues(typeof(UnitRateTypeModifierList)))
            {
                // The CommonMstData constructor is given the same two arguments the MstType form
                // receives: the integer key and the description text.
                int key = Convert.ToInt32(unitRateTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(unitRateTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return DiscRateTypeModifierList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetDiscRateModifierTypeListReturnasCommonMstData()
        {
            // Same DiscRateModifierTypeList pairs as GetDiscRateModifierTypeList, as CommonMstData
            // rows.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (DiscRateModifierTypeList discRateTypeEnum in Enum.GetValues(typeof(DiscRateModifierTypeList)))
            {
                // Keys ascend with the enum values, as in the MstType twin.
                int key = Convert.ToInt32(discRateTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(discRateTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return RoundoffTypeListForSetPrices
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetRoundOffTypeListForSetPricesReturnasCommonMstData()
        {
            // Same RoundoffTypeForSetPrices pairs as GetRoundoffTypeListForSetPrices, as
            // CommonMstData rows.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (RoundoffTypeForSetPrices roundOffTypeEnum in Enum.GetValues(typeof(RoundoffTypeForSetPrices)))
            {
                // The key is the numeric RoundoffTypeForSetPrices value, not the member's position
                // in the enum.
                int key = Convert.ToInt32(roundOffTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(roundOffTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return MRPTypeModifierList
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetMRPTypeModifierListReturnasCommonMstData()
        {
            // Same MRPTypeModifierList pairs as GetMRPTypeList, as CommonMstData rows.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (MRPTypeModifierList mrpTypeEnum in Enum.GetValues(typeof(MRPTypeModifierList)))
            {
                // Each enum member contributes exactly one row.
                int key = Convert.ToInt32(mrpTypeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(mrpTypeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return InvoiceModes
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetInvoiceModeListByReturnsCommonMstData()
        {
            // Same InvoiceModes pairs as GetInvoiceModeList, returned as CommonMstData.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (InvoiceModes invoiceModeEnum in Enum.GetValues(typeof(InvoiceModes)))
            {
                // Keys come from the InvoiceModes values, so any stored invoice-mode code should
                // be compared against these integers.
                int key = Convert.ToInt32(invoiceModeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(invoiceModeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return PaymentModes
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetPaymentModeListByReturnsCommonMstData()
        {
            // Same PaymentMode pairs as GetPaymentModeList, returned as CommonMstData.
            List<CommonMstData> retMstTypeList = new List<CommonMstData>();
            foreach (PaymentMode paymentModeEnum in Enum.GetValues(typeof(PaymentMode)))
            {
                // Key order is the ascending numeric order of the PaymentMode values.
                int key = Convert.ToInt32(paymentModeEnum);
                CommonMstData mstType = new CommonMstData(key, LoginUserSession.GetEnumDescription(paymentModeEnum));
                retMstTypeList.Add(mstType);
            }
            return retMstTypeList;
        }

        /// <summary>
        /// This method will return MIStatusList
        /// </summary>
        /// <returns></returns>
        public List<MstType> GetMIStatusList()
        {
            // Reads MIStatus into MstType rows, built the same way as the other list methods.
            List<MstType> mstTypeList = new List<MstType>();
            foreach (MIStatus miStatusEnum in Enum.GetValues(typeof(MIStatus)))
            {
                // A MIStatus value converts to the integer key that identifies the row; the
                // description is only the text shown for it.
                int key = Convert.ToInt32(miStatusEnum);
                MstType mstType = new MstType(key, LoginUserSession.GetEnumDescription(miStatusEnum));
                mstTypeList.Add(mstType);
            }
            return mstTypeList;
        }

        /// <summary>
        /// This method return VoucherSeries
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <returns></returns>
        public string GetVoucherSeries(MenuItemId menuItemId)
        {
            // Every path below assigns this variable. The method returns either a composed series
            // or the switch default, and that default is string.Empty for an id the switch does
            // not list.
            string voucherSeries = string.Empty;
            #region GetVoucherSeries
            // The request holds only the menu item id as an integer attribute. For id 1192 it is a
            // VoucherSeriesConfiguration root with one VoucherSeriesConfigurationData child whose
            // MenuItemId is 1192.
            XElement xel = new XElement("VoucherSeriesConfiguration",
                            new XElement("VoucherSeriesConfigurationData",
                                new XAttribute("MenuItemId", Convert.ToInt32(menuItemId))));

            // Goes to USP_Tools under the GetVoucherSeriesConfiguration transaction type. The
            // reply is XML whose child elements each describe one set of series parts.
            string result = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xel, TransType.GetVoucherSeriesConfiguration.ToString());

            //If Configuration Exists
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws XmlException on a reply that is not well-formed XML. A
                // non-empty reply must therefore be a single complete element.
                XElement voucherConfigurationXEle = XElement.Parse(result);
                // The user, branch and party texts are fixed literals and the date is the current
                // local time. The composed series therefore depends on the stored configuration
                // and the clock, not on who is logged in. A configuration that joins to nothing
                // falls back to the same default as the else branch.
                voucherSeries = GetConfiguredVoucherSeries(menuItemId, voucherConfigurationXEle, "ADMIN", DateTime.Now, "HYD", "SONY");
            }
            //If configuration not exists
            else
            {
                // With no stored configuration, the id goes straight to the switch table. For
                // example, 1192 yields SP, and an unlisted id yields an empty string.
                voucherSeries = GetDefaultVoucherSeries(Convert.ToInt32(menuItemId));
            }
            #endregion

            return voucherSeries;
        }

        /// <summary>
        /// This method will return ConfiguredVoucherSeries
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="voucherConfigurationXEle"></param>
        /// <param name="userVoucherSeriesText"></param>
        /// <param name="date"></param>
        /// <param name="branchVoucherSeriesText"></param>
        /// <param name="partyOrAccountVoucherSeriesText"></param>
        /// <returns></returns>
        private string GetConfiguredVoucherSeries(MenuItemId menuItemId, XElement voucherConfigurationXEle, string userVoucherSeriesText, DateTime date, string branchVoucherSeriesText,
                                                string partyOrAccountVoucherSeriesText)
        {
            // Stays empty when the element is null or has no child elements, which sends control
            // to the default at the end of the method.
            string configuredVoucherSereies = string.Empty;
            if (voucherConfigurationXEle != null && voucherConfigurationXEle.HasElements)
            {
                // Composition reads only the child elements; the attributes of the root element
                // itself are not used.
                configuredVoucherSereies = GetVoucherSeriesByConfigurationXElement(voucherConfigurationXEle, userVoucherSeriesText, date, branchVoucherSeriesText,
                    partyOrAccountVoucherSeriesText);
            }
            // Only a non-empty composition is returned. A configuration with every part switched
            // off, or with empty texts and separators, still ends in the default prefix.
            if (!string.IsNullOrEmpty(configuredVoucherSereies))
            {
                return configuredVoucherSereies;
            }

            // The same fallback GetVoucherSeries uses when the database returns nothing, so a
            // configured-but-empty id and an unconfigured id get the same prefix.
            return GetDefaultVoucherSeries(Convert.ToInt32(menuItemId));
        }

        /// <summary>
        /// This method will return VoucherSeriesByConfigurationXElement
        /// </summary>
        /// <param name="voucherConfigurationXEle"></param>
        /// <param name="userVoucherSeriesText"></param>
        /// <param name="date"></param>
        /// <param name="branchVoucherSeriesText"></param>
        /// <param name="partyOrAccountVoucherSeriesText"></param>
        /// <returns></returns>
        private string GetVoucherSeriesByConfigurationXElement(XElement voucherConfigurationXEle, string userVoucherSeriesText, DateTime date, string branchVoucherSeriesText,
                                                                            string partyOrAccountVoucherSeriesText)
        {
            // Never reset inside the loop, so the text keeps growing across child elements. Two
            // configured child elements give both composed series one after the other in a single
            // string.
            string retVouchercSeries = string.Empty;
            // Maps each enabled part's sequence number to that part's name. Because the number is
            // the key, two enabled parts with the same sequence number make Dictionary.Add throw
            // ArgumentException.
            Dictionary<int, string> vsTextSeqVsTextRules = new Dictionary<int, string>();

            // Each child element is one complete set of part switches, sequence numbers,
            // separators and formats.
            foreach (XElement nEle in voucherConfigurationXEle.Elements())
            {
                // Cleared for every element so the parts enabled on one element do not carry over
                // into the next one's ordering.
                vsTextSeqVsTextRules.Clear();
                // Each Include attribute is read without a presence check, so every child element
                // must carry all five. A missing one makes Attribute return null and the .Value
                // access throws NullReferenceException, and a non-integer value makes
                // Convert.ToInt32 throw FormatException.
                int includeDefaultVoucherSeries = Convert.ToInt32(nEle.Attribute("IncludeDefaultVoucherSeries").Value);
                // Any value above zero enables the part. Zero or a negative value leaves it out,
                // and its sequence attribute is then never read, so it may be absent.
                if (includeDefaultVoucherSeries > 0)
                {
                    // The sequence number only sets relative order and is not checked against a
                    // range. Values 1, 5 and 9 order the same way as 1, 2 and 3.
                    int defaultVoucherSeriesSequence = Convert.ToInt32(nEle.Attribute("DefaultVoucherSeriesSequence").Value);
                    vsTextSeqVsTextRules.Add(defaultVoucherSeriesSequence, "DefaultVoucherSeries");
                }
                // The user part's text comes from the userVoucherSeriesText argument, not from the
                // element; the element supplies only its sequence and separator.
                int includeUser = Convert.ToInt32(nEle.Attribute("IncludeUser").Value);
                if (includeUser > 0)
                {
                    int userSequence = Convert.ToInt32(nEle.Attribute("UserSequence").Value);
                    vsTextSeqVsTextRules.Add(userSequence, "User");
                }
                // The date part's text is produced from the date argument using the element's
                // DateFormat attribute.
                int includeDate = Convert.ToInt32(nEle.Attribute("IncludeDate").Value);
                if (includeDate > 0)
                {
                    int dateSequence = Convert.ToInt32(nEle.Attribute("DateSequence").Value);
                    vsTextSeqVsTextRules.Add(dateSequence, "Date");
                }
                // The branch part's text comes from the branchVoucherSeriesText argument.
                int includeBranch = Convert.ToInt32(nEle.Attribute("IncludeBranch").Value);
                if (includeBranch > 0)
                {
                    int branchSequence = Convert.ToInt32(nEle.Attribute("BranchSequence").Value);
                    vsTextSeqVsTextRules.Add(branchSequence, "Branch");
                }
                // The party-or-account part is the last of the five parts this composer knows.
                // Attributes for executive, voucher type, account or class on the element are
                // ignored here.
                int includePartyOrAccount = Convert.ToInt32(nEle.Attribute("IncludePartyOrAccount").Value);
                if (includePartyOrAccount > 0)
                {
                    int partyOrAccountSequence = Convert.ToInt32(nEle.Attribute("PartyOrAccountSequence").Value);
                    vsTextSeqVsTextRules.Add(partyOrAccountSequence, "PartyOrAccount");
                }

                // Sorting on the key puts the enabled parts in ascending sequence order, whatever
                // order they were added in. For example, DefaultVoucherSeries at 2, User at 1 and
                // Date at 3 come out as User, DefaultVoucherSeries, Date.
                var outVsTextSeqVsTextRules = from pair in vsTextSeqVsTextRules
                                              orderby pair.Key
                                              select pair;
                // Each part appends its text and then its own separator, so the result always ends
                // with the last part's separator. User text ADMIN with separator Space<> followed
                // by default text SI with separator '/' gives 'ADMIN SI/'.
                foreach (KeyValuePair<int, string> pair in outVsTextSeqVsTextRules)
                {
                    // The names compared here must match the literal names added to the dictionary
                    // above. A part whose name matches none of these branches adds nothing.
                    if (pair.Value.Equals("DefaultVoucherSeries"))
                    {
                        // The separator attribute is read only for parts that are enabled, so a
                        // disabled part may omit it.
                        string defaultVoucherSeriesSeparatorStr = nEle.Attribute("DefaultVoucherSeriesSeparator").Value;
                        // The value None means no separator and Space<> means one space. Any other
                        // value, such as '-' or '/', is appended exactly as stored, so a
                        // multi-character value is allowed.
                        if (defaultVoucherSeriesSeparatorStr.Equals("None"))
                        {
                            defaultVoucherSeriesSeparatorStr = string.Empty;
                        }
                        else if (defaultVoucherSeriesSeparatorStr.Equals("Space<>"))
                        {
                            defaultVoucherSeriesSeparatorStr = " ";
                        }
                        // The default part uses the DefaultVoucherSeriesText stored on the
                        // element, not the switch table in GetDefaultVoucherSeries. A missing
                        // attribute throws NullReferenceException.
                        retVouchercSeries = retVouchercSeries + nEle.Attribute("DefaultVoucherSeriesText").Value
                                                                                         + defaultVoucherSeriesSeparatorStr;
                    }
                    else if (pair.Value.Equals("User"))
                    {
                        // The user part's separator follows the same None and Space<> rules as the
                        // other parts.
                        string userSeparatorStr = nEle.Attribute("UserSeparator").Value;
                        if (userSeparatorStr.Equals("None"))
                        {
                            userSeparatorStr = string.Empty;
                        }
                        else if (userSeparatorStr.Equals("Space<>"))
                        {
                            userSeparatorStr = " ";
                        }
                        // A null userVoucherSeriesText joins as an empty string, so only the
                        // separator is added for this part.
                        retVouchercSeries = retVouchercSeries + userVoucherSeriesText
                                                                                    + userSeparatorStr;
                    }
                    else if (pair.Value.Equals("Date"))
                    {
                        // The date part's separator is read before the format, and both attributes
                        // must be present when the date part is enabled.
                        string dateSeparatorStr = nEle.Attribute("DateSeparator").Value;
                        if (dateSeparatorStr.Equals("None"))
                        {
                            dateSeparatorStr = string.Empty;
                        }
                        else if (dateSeparatorStr.Equals("Space<>"))
                        {
                            dateSeparatorStr = " ";
                        }

                        // DateFormat is passed unchanged to DateTime.ToString, so it is a .NET
                        // standard or custom format string applied under the current culture. An
                        // invalid pattern throws FormatException.
                        string dateFormat = nEle.Attribute("DateFormat").Value;
                        // For example, the format yyMM produces four digits, the last two digits
                        // of the year followed by the two-digit month.
                        string dateStr = date.ToString(dateFormat);
                        retVouchercSeries = retVouchercSeries + dateStr
                                                                          + dateSeparatorStr;
                    }
                    else if (pair.Value.Equals("Branch"))
                    {
                        // The branch part's separator follows the same rules: None gives nothing,
                        // Space<> gives a space, and anything else is used as stored.
                        string branchSeparatorStr = nEle.Attribute("BranchSeparator").Value;
                        if (branchSeparatorStr.Equals("None"))
                        {
                            branchSeparatorStr = string.Empty;
                        }
                        else if (branchSeparatorStr.Equals("Space<>"))
                        {
                            branchSeparatorStr = " ";
                        }
                        // A null branch text joins as an empty string, leaving only the separator
                        // for this part.
                        retVouchercSeries = retVouchercSeries + branchVoucherSeriesText
                                                                            + branchSeparatorStr;
                    }
                    else if (pair.Value.Equals("PartyOrAccount"))
                    {
                        // The party-or-account separator is read only when that part is enabled.
                        string partyOrAccountSeparatorStr = nEle.Attribute("PartyOrAccountSeparator").Value;
                        if (partyOrAccountSeparatorStr.Equals("None"))
                        {
                            partyOrAccountSeparatorStr = string.Empty;
                        }
                        else if (partyOrAccountSeparatorStr.Equals("Space<>"))
                        {
                            partyOrAccountSeparatorStr = " ";
                        }
                        // The party-or-account text comes from the argument, which
                        // GetVoucherSeries sets to a fixed literal.
                        retVouchercSeries = retVouchercSeries + partyOrAccountVoucherSeriesText
                                                                       + partyOrAccountSeparatorStr;
                    }
                }
            }

            // Empty when there are no child elements or every part is switched off;
            // GetConfiguredVoucherSeries then falls back to the default.
            return retVouchercSeries;
        }

        /// <summary>
        /// This method will return DefaultVoucherSeries
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <returns></returns>
        public string GetDefaultVoucherSeries(int menuItemId)
        {
            // Stays empty for any id not listed below, so callers receive string.Empty, never
            // null, for an unknown menu item.
            string defaultVoucherSeries = string.Empty;
            // A plain lookup with no database access. Several ids share one prefix: 2041, 2292,
            // 2351, 2507 and 2561 all give OS, and 2083, 2316, 2317, 2358 and 2400 all give PP. A
            // prefix on its own therefore does not identify one menu item.
            switch (menuItemId)
            {
                // Worked trace: GetDefaultVoucherSeries(1192) matches this case, sets SP and
                // leaves the switch through break.
                case 1192:
                    defaultVoucherSeries = "SP";
                    break;
                case 1189:
                    defaultVoucherSeries = "EXR";
                    break;
                case 1675:
                    defaultVoucherSeries = "LPD";
                    break;
                case 1222:
                    defaultVoucherSeries = "SPM";
                    break;
                // Ids need not be consecutive. 2002 to 2005 are listed, while 2006 and 2007 have
                // no case and return empty.
                case 2002:
                    defaultVoucherSeries = "PRT";
                    break;
                case 2003:
                    defaultVoucherSeries = "PPT";
                    break;
                case 2004:
                    defaultVoucherSeries = "CR";
                    break;
                case 2005:
                    defaultVoucherSeries = "CP";
                    break;
                case 2008:
                    defaultVoucherSeries = "BR";
                    break;
                case 2009:
                    defaultVoucherSeries = "BP";
                    break;
                case 2012:
                    defaultVoucherSeries = "BE";
                    break;
                case 2013:
                    defaultVoucherSeries = "BEM";
                    break;
                case 2014:
                    defaultVoucherSeries = "BI";
                    break;
                case 2015:
                    defaultVoucherSeries = "BIM";
                    break;
                case 2016:
                    defaultVoucherSeries = "JE";
                    break;
                case 2018:
                    defaultVoucherSeries = "CE";
                    break;
                case 2060:
                    defaultVoucherSeries = "CLE";
                    break;
                case 2022:
                    defaultVoucherSeries = "DN";
                    break;
                case 2024:
                    defaultVoucherSeries = "CN";
                    break;
                case 2025:
                    defaultVoucherSeries = "PSPRT";
                    break;
                case 2028:
                    defaultVoucherSeries = "OB";
                    break;
                case 2029:
                    defaultVoucherSeries = "OLP";
                    break;
                case 2030:
                    defaultVoucherSeries = "BRS";
                    break;
                case 2032:
                    defaultVoucherSeries = "BWOB";
                    break;
                case 2034:
                    defaultVoucherSeries = "EXF";
                    break;
                case 2036:
                    defaultVoucherSeries = "DPC";
                    break;
                case 2038:
                    defaultVoucherSeries = "CRTC";
                    break;
                case 2039:
                    defaultVoucherSeries = "RPS";
                    break;
                case 2041:
                    defaultVoucherSeries = "OS";
                    break;
                case 2042:
                    defaultVoucherSeries = "EX";
                    break;
                case 2043:
                    defaultVoucherSeries = "SH";
                    break;
                case 2044:
                    defaultVoucherSeries = "IC";
                    break;
                case 2045:
                    defaultVoucherSeries = "SRAIC";
                    break;
                case 2046:
                    defaultVoucherSeries = "ST";
                    break;
                case 2048:
                    defaultVoucherSeries = "SC";
                    break;
                case 2049:
                    defaultVoucherSeries = "PA";
                    break;
                case 2050:
                    defaultVoucherSeries = "SHA";
                    break;
                case 2052:
                    defaultVoucherSeries = "EXA";
                    break;
                case 2054:
                    defaultVoucherSeries = "STPL";
                    break;
                case 2056:
                    defaultVoucherSeries = "PSC";
                    break;
                case 2059:
                    defaultVoucherSeries = "PSE";
                    break;
                case 2061:
                    defaultVoucherSeries = "STA";
                    break;
                case 2077:
                    defaultVoucherSeries = "PRQ";
                    break;
                case 2079:
                    defaultVoucherSeries = "PRQC";
                    break;
                case 2083:
                    defaultVoucherSeries = "PP";
                    break;
                case 2084:
                    defaultVoucherSeries = "PI";
                    break;
                case 2086:
                    defaultVoucherSeries = "PO";
                    break;
                case 2087:
                    defaultVoucherSeries = "POA";
                    break;
                case 2088:
                    defaultVoucherSeries = "MR";
                    break;
                case 2090:
                    defaultVoucherSeries = "PV";
                    break;
                case 2092:
                    defaultVoucherSeries = "POC";
                    break;
                case 2094:
                    defaultVoucherSeries = "MRT";
                    break;
                case 2096:
                    defaultVoucherSeries = "PR";
                    break;
                case 2098:
                    defaultVoucherSeries = "DIL";
                    break;
                case 2100:
                    defaultVoucherSeries = "DPP";
                    break;
                case 2102:
                    defaultVoucherSeries = "PVDR";
                    break;
                case 2104:
                    defaultVoucherSeries = "RSHO";
                    break;
                case 2106:
                    defaultVoucherSeries = "RSRB";
                    break;
                case 2108:
                    defaultVoucherSeries = "PRRS";
                    break;
                case 2114:
                    defaultVoucherSeries = "TS";
                    break;
                case 2116:
                    defaultVoucherSeries = "CFI";
                    break;
                case 2123:
                    defaultVoucherSeries = "PS";
                    break;
                case 2126:
                    defaultVoucherSeries = "SO";
                    break;
                case 2127:
                    defaultVoucherSeries = "LS";
                    break;
                case 2128:
                    defaultVoucherSeries = "DL";
                    break;
                case 2130:
                    defaultVoucherSeries = "SI";
                    break;
                case 2131:
                    defaultVoucherSeries = "POS";
                    break;
                case 2132:
                    defaultVoucherSeries = "SOC";
                    break;
                case 2134:
                    defaultVoucherSeries = "DR";
                    break;
                case 2136:
                    defaultVoucherSeries = "SR";
                    break;
                case 2137:
                    defaultVoucherSeries = "POSRT";
                    break;
                case 2138:
                    defaultVoucherSeries = "RS";
                    break;
                case 2141:
                    defaultVoucherSeries = "ODE";
                    break;
                case 2151:
                    defaultVoucherSeries = "SINI";
                    break;
                case 2154:
                    defaultVoucherSeries = "RP";
                    break;
                case 2156:
                    defaultVoucherSeries = "SRP";
                    break;
                case 2197:
                    defaultVoucherSeries = "STR";
                    break;
                case 2198:
                    defaultVoucherSeries = "ASTR";
                    break;
                case 2258:
                    defaultVoucherSeries = "SPS";
                    break;
                case 2259:
                    defaultVoucherSeries = "MI";
                    break;
                case 2161:
                    // Prefix length is not limited here; this one has eight letters, while most
                    // have two to five.
                    defaultVoucherSeries = "BRANELOR";
                    break;
                case 2171:
                    defaultVoucherSeries = "ASI";
                    break;
                case 2282:
                    defaultVoucherSeries = "ASW";
                    break;
                case 2283:
                    defaultVoucherSeries = "EX";
                    break;
                case 2285:
                    defaultVoucherSeries = "CSW";
                    break;
                case 2286:
                    defaultVoucherSeries = "REX";
                    break;
                case 2292:
                    defaultVoucherSeries = "OS";
                    break;
                case 2293:
                    defaultVoucherSeries = "EXP";
                    break;
                case 2294:
                    defaultVoucherSeries = "SH";
                    break;
                case 2296:
                    defaultVoucherSeries = "ST";
                    break;
                case 2298:
                    defaultVoucherSeries = "STB";
                    break;
                case 2299:
                    defaultVoucherSeries = "SRB";
                    break;
                case 2300:
                    defaultVoucherSeries = "SA";
                    break;
                case 2305:
                    defaultVoucherSeries = "MR";
                    break;
                case 2307:
                    defaultVoucherSeries = "PV";
                    break;
                case 2310:
                    defaultVoucherSeries = "PR";
                    break;
                case 2316:
                    defaultVoucherSeries = "PP";
                    break;
                case 2317:
                    defaultVoucherSeries = "PP";
                    break;
                case 2319:
                    defaultVoucherSeries = "MI";
                    break;
                case 2321:
                    defaultVoucherSeries = "SE";
                    break;
                case 2323:
                    defaultVoucherSeries = "MR";
                    break;
                case 2331:
                    defaultVoucherSeries = "SO";
                    break;
                case 2335:
                    defaultVoucherSeries = "SI";
                    break;
                case 2339:
                    defaultVoucherSeries = "SOC";
                    break;
                case 2343:
                    defaultVoucherSeries = "SR";
                    break;
                case 2414:
                    defaultVoucherSeries = "MBR";
                    break;
                case 2479:
                    defaultVoucherSeries = "ISTI";
                    break;
                case 2480:
                    defaultVoucherSeries = "IST";
                    break;
                case 2481:
                    defaultVoucherSeries = "IOP";
                    break;
                case 2482:
                    defaultVoucherSeries = "IMR";
                    break;
                case 2484:
                    defaultVoucherSeries = "IPV";
                    break;
                case 2487:
                    defaultVoucherSeries = "IVS";
                    break;
                case 2489:
                    defaultVoucherSeries = "ICR";
                    break;
                case 2492:
                    defaultVoucherSeries = "ISI";
                    break;
                case 2496:
                    defaultVoucherSeries = "ISR";
                    break;
                case 2501:
                    defaultVoucherSeries = "FSI";
                    break;
                case 2507:
                    defaultVoucherSeries = "OS";
                    break;
                case 2510:
                    defaultVoucherSeries = "ST";
                    break;
                case 2512:
                    defaultVoucherSeries = "RSAD";
                    break;
                case 2514:
                    defaultVoucherSeries = "PSC";
                    break;
                case 2516:
                    defaultVoucherSeries = "RBSI";
                    break;
                case 2518:
                    defaultVoucherSeries = "RBSR";
                    break;
                case 2506:
                    defaultVoucherSeries = "PV";
                    break;
                case 2524:
                    defaultVoucherSeries = "PRT";
                    break;
                case 2502:
                    defaultVoucherSeries = "RSI";
                    break;
                case 2532:
                    defaultVoucherSeries = "POS";
                    break;
                case 2534:
                    defaultVoucherSeries = "POSRT";
                    break;
                case 2191:
                    defaultVoucherSeries = "RP";
                    break;
                case 2195:
                    defaultVoucherSeries = "SS";
                    break;
                case 2400:
                    defaultVoucherSeries = "PP";
                    break;
                case 2401:
                    defaultVoucherSeries = "PO";
                    break;
                case 2402:
                    defaultVoucherSeries = "MIAPO";
                    break;
                case 2404:
                    defaultVoucherSeries = "MI";
                    break;
                case 2405:
                    defaultVoucherSeries = "MRAPO";
                    break;
                case 2407:
                    defaultVoucherSeries = "CPO";
                    break;
                case 2408:
                    defaultVoucherSeries = "CMI";
                    break;
                case 2410:
                    defaultVoucherSeries = "ASRTI";
                    break;
                case 2412:
                    defaultVoucherSeries = "ASRFG";
                    break;
                case 2415:
                    defaultVoucherSeries = "SA";
                    break;
                case 2541:
                    defaultVoucherSeries = "CB";
                    break;
                case 2543:
                    defaultVoucherSeries = "BTC";
                    break;
                case 2552:
                    defaultVoucherSeries = "GP";
                    break;
                case 2553:
                    defaultVoucherSeries = "LR";
                    break;
                case 2555:
                    defaultVoucherSeries = "TC";
                    break;
                case 2557:
                    defaultVoucherSeries = "RH";
                    break;
                case 2559:
                    defaultVoucherSeries = "LAU";
                    break;
                case 2561:
                    defaultVoucherSeries = "OS";
                    break;
                case 2564:
                    defaultVoucherSeries = "GR";
                    break;
                case 2565:
                    defaultVoucherSeries = "SMPV";
                    break;
                case 2566:
                    defaultVoucherSeries = "PA";
                    break;
                case 2568:
                    defaultVoucherSeries = "POS";
                    break;
                case 2569:
                    defaultVoucherSeries = "POSRT";
                    break;
                case 2571:
                    defaultVoucherSeries = "SMPR";
                    break;
                case 2572:
                    defaultVoucherSeries = "GRR";
                    break;
                case 2573:
                    defaultVoucherSeries = "EX";
                    break;
                case 2574:
                    defaultVoucherSeries = "SH";
                    break;
                case 2576:
                    defaultVoucherSeries = "STO";
                    break;
                case 2577:
                    defaultVoucherSeries = "STI";
                    break;
                case 2578:
                    defaultVoucherSeries = "PSC";
                    break;
                case 2591:
                    defaultVoucherSeries = "VIN";
                    break;
                case 2593:
                    defaultVoucherSeries = "VO";
                    break;
                case 2603:
                    defaultVoucherSeries = "AFS";
                    break;
                case 2606:
                    defaultVoucherSeries = "CTT";
                    break;
                case 2607:
                    defaultVoucherSeries = "TTT";
                    break;
                case 2608:
                    defaultVoucherSeries = "ABT";
                    break;
                case 2609:
                    defaultVoucherSeries = "AGC";
                    break;
                case 2617:
                    defaultVoucherSeries = "AMS";
                    break;
                case 2619:
                    defaultVoucherSeries = "AETT";
                    break;
                case 2621:
                    defaultVoucherSeries = "SRF";
                    break;
                case 2622:
                    defaultVoucherSeries = "SA";
                    break;
                case 2623:
                    defaultVoucherSeries = "SAA";
                    break;
                case 2624:
                    defaultVoucherSeries = "EFC";
                    break;
                case 2626:
                    defaultVoucherSeries = "FC";
                    break;
                case 2628:
                    defaultVoucherSeries = "SMI";
                    break;
                case 2630:
                    defaultVoucherSeries = "SCT";
                    break;
                case 2631:
                    defaultVoucherSeries = "ITC";
                    break;
                case 2632:
                    defaultVoucherSeries = "FCAN";
                    break;
                case 2633:
                    defaultVoucherSeries = "IBF";
                    break;
                case 2634:
                    defaultVoucherSeries = "SST";
                    break;
                case 2638:
                    defaultVoucherSeries = "NB";
                    break;
                case 2651:
                    defaultVoucherSeries = "SFAD";
                    break;
                case 2654:
                    defaultVoucherSeries = "SAD";
                    break;
                case 2655:
                    defaultVoucherSeries = "SAP";
                    break;
                case 2658:
                    defaultVoucherSeries = "EWA";
                    break;
                case 2666:
                    defaultVoucherSeries = "IHT";
                    break;
                case 2668:
                    defaultVoucherSeries = "SWGE";
                    break;
                case 2670:
                    defaultVoucherSeries = "SWE";
                    break;
                case 2671:
                    defaultVoucherSeries = "MS";
                    break;
                case 2673:
                    defaultVoucherSeries = "BIS";
                    break;
                case 2674:
                    defaultVoucherSeries = "BRS";
                    break;
                // The ids from here to 2000106 have seven digits, every other case has four, and
                // none has six. The six-character ids that GetAdvancedVoucherSeries sends to the
                // session list never reach this table from that path.
                case 2000102:
                    defaultVoucherSeries = "EQ";
                    break;
                case 2000103:
                    defaultVoucherSeries = "AS";
                    break;
                case 2000104:
                    defaultVoucherSeries = "ADM";
                    break;
                case 2000106:
                    defaultVoucherSeries = "FC";
                    break;
                case 2702:
                    defaultVoucherSeries = "EOI";
                    break;
                case 2706:
                    defaultVoucherSeries = "ERS";
                    break;
                case 2705:
                    defaultVoucherSeries = "AEP";
                    break;
                case 2721:
                    defaultVoucherSeries = "EDA";
                    break;
                case 2722:
                    defaultVoucherSeries = "EPA";
                    break;
                case 2726:
                    defaultVoucherSeries = "GPS";
                    break;
                case 2727:
                    defaultVoucherSeries = "GPSB";
                    break;
                case 2728:
                    defaultVoucherSeries = "OTA";
                    break;
                case 2729:
                    defaultVoucherSeries = "UHT";
                    break;
                case 2730:
                    defaultVoucherSeries = "AED";
                    break;
                case 2731:
                    defaultVoucherSeries = "PL";
                    break;
                case 2734:
                    defaultVoucherSeries = "LPC";
                    break;
                case 2735:
                    defaultVoucherSeries = "PA";
                    break;
                case 2755:
                    defaultVoucherSeries = "KOT";
                    break;
                case 2756:
                    // Some values are mixed-case words rather than upper-case codes, such as
                    // Cancel, Bill, Coll and Leave, and they are returned exactly as written.
                    defaultVoucherSeries = "Cancel";
                    break;
                case 2758:
                    defaultVoucherSeries = "IWKD";
                    break;
                case 2762:
                    defaultVoucherSeries = "Bill";
                    break;
                case 2763:
                    defaultVoucherSeries = "Coll";
                    break;
                case 2765:
                    defaultVoucherSeries = "TA";
                    break;
                case 2766:
                    defaultVoucherSeries = "HD";
                    break;
                case 2767:
                    defaultVoucherSeries = "SA";
                    break;
                case 2768:
                    defaultVoucherSeries = "TT";
                    break;
                case 2772:
                    defaultVoucherSeries = "RCI";
                    break;
                case 2774:
                    defaultVoucherSeries = "RCO";
                    break;
                case 2776:
                    defaultVoucherSeries = "RSU";
                    break;
                case 2778:
                    defaultVoucherSeries = "RR";
                    break;
                case 2779:
                    defaultVoucherSeries = "RRC";
                    break;
                case 2780:
                    defaultVoucherSeries = "RT";
                    break;
                case 2781:
                    defaultVoucherSeries = "RS";
                    break;
                case 2782:
                    defaultVoucherSeries = "RS";
                    break;
                case 2784:
                    defaultVoucherSeries = "RRC";
                    break;
                case 2786:
                    defaultVoucherSeries = "RRT";
                    break;
                case 2787:
                    defaultVoucherSeries = "GCI";
                    break;
                case 2788:
                    defaultVoucherSeries = "GCO";
                    break;
                case 2789:
                    defaultVoucherSeries = "GR";
                    break;
                case 2791:
                    defaultVoucherSeries = "LR";
                    break;
                case 2792:
                    defaultVoucherSeries = "LC";
                    break;
                case 2795:
                    defaultVoucherSeries = "CHB";
                    break;
                case 2797:
                    defaultVoucherSeries = "CHI";
                    break;
                case 2798:
                    defaultVoucherSeries = "CHO";
                    break;
                case 2801:
                    defaultVoucherSeries = "HAB";
                    break;
                case 2803:
                    defaultVoucherSeries = "HABC";
                    break;
                case 2804:
                    defaultVoucherSeries = "OP";
                    break;
                case 2805:
                    defaultVoucherSeries = "OPR";
                    break;
                case 2806:
                    defaultVoucherSeries = "IPRG";
                    break;
                case 2808:
                    defaultVoucherSeries = "OPOS";
                    break;
                case 2810:
                    defaultVoucherSeries = "PS";
                    break;
                case 2812:
                    defaultVoucherSeries = "INRQ";
                    break;
                case 2814:
                    defaultVoucherSeries = "INRC";
                    break;
                case 2816:
                    defaultVoucherSeries = "INRE";
                    break;
                case 2817:
                    defaultVoucherSeries = "INPB";
                    break;
                case 2818:
                    defaultVoucherSeries = "INR";
                    break;
                case 2819:
                    defaultVoucherSeries = "MOS";
                    break;
                case 2820:
                    defaultVoucherSeries = "MPV";
                    break;
                case 2821:
                    defaultVoucherSeries = "MPR";
                    break;
                case 2822:
                    defaultVoucherSeries = "MRQ";
                    break;
                case 2824:
                    defaultVoucherSeries = "MRC";
                    break;
                case 2826:
                    defaultVoucherSeries = "MRE";
                    break;
                case 2828:
                    defaultVoucherSeries = "MRR";
                    break;
                case 2829:
                    defaultVoucherSeries = "PRR";
                    break;
                case 2830:
                    defaultVoucherSeries = "HPR";
                    break;
                case 2831:
                    defaultVoucherSeries = "PRRC";
                    break;
                case 2832:
                    defaultVoucherSeries = "HPP";
                    break;
                case 2834:
                    defaultVoucherSeries = "HRA";
                    break;
                case 2836:
                    defaultVoucherSeries = "HRT";
                    break;
                case 2839:
                    defaultVoucherSeries = "OB";
                    break;
                case 2840:
                    defaultVoucherSeries = "OBC";
                    break;
                case 2841:
                    defaultVoucherSeries = "OR";
                    break;
                case 2843:
                    defaultVoucherSeries = "DVR";
                    break;
                case 2844:
                    defaultVoucherSeries = "DVC";
                    break;
                case 2845:
                    defaultVoucherSeries = "DV";
                    break;
                case 2848:
                    defaultVoucherSeries = "OSRQ";
                    break;
                case 2850:
                    defaultVoucherSeries = "OSRC";
                    break;
                case 2852:
                    defaultVoucherSeries = "OSRE";
                    break;
                case 2855:
                    defaultVoucherSeries = "HFB";
                    break;
                case 2857:
                    defaultVoucherSeries = "HDS";
                    break;
                case 2861:
                    defaultVoucherSeries = "INV";
                    break;
                case 2863:
                    defaultVoucherSeries = "BKNG";
                    break;
                case 2865:
                    defaultVoucherSeries = "JWA";
                    break;
                case 2866:
                    defaultVoucherSeries = "DELV";
                    break;
                case 2868:
                    defaultVoucherSeries = "EXP";
                    break;
                case 2881:
                    defaultVoucherSeries = "AG";
                    break;
                case 2882:
                    defaultVoucherSeries = "FR";
                    break;
                case 2883:
                    defaultVoucherSeries = "FRM";
                    break;
                case 2887:
                    defaultVoucherSeries = "AS";
                    break;
                case 2889:
                    defaultVoucherSeries = "APC";
                    break;
                case 2891:
                    defaultVoucherSeries = "FRS";
                    break;
                case 2894:
                    defaultVoucherSeries = "CFO";
                    break;
                case 2895:
                    defaultVoucherSeries = "CFA";
                    break;
                case 2896:
                    defaultVoucherSeries = "CFAC";
                    break;
                case 2897:
                    defaultVoucherSeries = "CFR";
                    break;
                case 2898:
                    defaultVoucherSeries = "PTM";
                    break;
                case 2899:
                    defaultVoucherSeries = "ACMP";
                    break;
                case 2951:
                    defaultVoucherSeries = "SA";
                    break;
                case 2953:
                    defaultVoucherSeries = "SE";
                    break;
                case 2955:
                    defaultVoucherSeries = "JB";
                    break;
                case 2956:
                    defaultVoucherSeries = "SPR";
                    break;
                case 2957:
                    defaultVoucherSeries = "SPI";
                    break;
                case 2959:
                    defaultVoucherSeries = "SPRR";
                    break;
                case 2961:
                    defaultVoucherSeries = "JI";
                    break;
                case 2963:
                    defaultVoucherSeries = "SAC";
                    break;
                case 2971:
                    defaultVoucherSeries = "VR";
                    break;
                case 2967:
                    defaultVoucherSeries = "WC";
                    break;
                case 2969:
                    defaultVoucherSeries = "WCR";
                    break;
                case 2974:
                    defaultVoucherSeries = "CD";
                    break;
                case 2976:
                    defaultVoucherSeries = "FBC";
                    break;
                case 2984:
                    defaultVoucherSeries = "PPM";
                    break;
                case 2986:
                    defaultVoucherSeries = "RD";
                    break;
                case 2988:
                    defaultVoucherSeries = "ICE";
                    break;
                case 2989:
                    defaultVoucherSeries = "JWE";
                    break;
                case 2990:
                    defaultVoucherSeries = "ICPI";
                    break;
                case 2992:
                    defaultVoucherSeries = "JBC";
                    break;
                case 2994:
                    defaultVoucherSeries = "JIR";
                    break;
                case 2902:
                    defaultVoucherSeries = "VOS";
                    break;
                case 2906:
                    defaultVoucherSeries = "VPO";
                    break;
                case 2946:
                    defaultVoucherSeries = "VTB";
                    break;
                case 2947:
                    defaultVoucherSeries = "VRB";
                    break;
                case 2908:
                    defaultVoucherSeries = "VR";
                    break;
                case 2910:
                    defaultVoucherSeries = "VPV";
                    break;
                case 2912:
                    defaultVoucherSeries = "VPOC";
                    break;
                case 2914:
                    defaultVoucherSeries = "VRT";
                    break;
                case 2916:
                    defaultVoucherSeries = "VPRT";
                    break;
                case 2920:
                    defaultVoucherSeries = "PDIJB";
                    break;
                case 2921:
                    defaultVoucherSeries = "PDISI";
                    break;
                case 2922:
                    defaultVoucherSeries = "PDISR";
                    break;
                case 2923:
                    defaultVoucherSeries = "PDICLS";
                    break;
                case 2924:
                    defaultVoucherSeries = "PDICS";
                    break;
                case 2925:
                    defaultVoucherSeries = "PDICR";
                    break;
                case 2929:
                    defaultVoucherSeries = "VP";
                    break;
                case 2931:
                    defaultVoucherSeries = "VB";
                    break;
                case 2933:
                    defaultVoucherSeries = "VD";
                    break;
                case 2935:
                    defaultVoucherSeries = "VSI";
                    break;
                case 2937:
                    defaultVoucherSeries = "VBC";
                    break;
                case 2939:
                    defaultVoucherSeries = "VDR";
                    break;
                case 2941:
                    defaultVoucherSeries = "VSRT";
                    break;
                case 2201:
                    defaultVoucherSeries = "STBB";
                    break;
                case 2203:
                    defaultVoucherSeries = "STB";
                    break;
                case 2205:
                    defaultVoucherSeries = "SRB";
                    break;
                case 2207:
                    defaultVoucherSeries = "FTB";
                    break;
                case 2209:
                    defaultVoucherSeries = "FRB";
                    break;
                case 2220:
                    defaultVoucherSeries = "CQDS";
                    break;
                case 2222:
                    defaultVoucherSeries = "CDS";
                    break;
                // This id sits far from its numeric neighbours. Case order in a switch does not
                // affect matching, and C# rejects a repeated case label, so each id appears once.
                case 2020:
                    defaultVoucherSeries = "MJE";
                    break;
                case 2214:
                    defaultVoucherSeries = "MCPC";
                    break;
                case 2230:
                    defaultVoucherSeries = "GVI";
                    break;
                case 2871:
                    defaultVoucherSeries = "GFA";
                    break;
                case 2878:
                    defaultVoucherSeries = "GFR";
                    break;
                case 2872:
                    defaultVoucherSeries = "HLR";
                    break;
                case 2873:
                    defaultVoucherSeries = "HLA";
                    break;
                case 2874:
                    defaultVoucherSeries = "HLC";
                    break;
                case 2875:
                    defaultVoucherSeries = "DFA";
                    break;
                case 2876:
                    defaultVoucherSeries = "DFC";
                    break;
                case 2893:
                    defaultVoucherSeries = "AGS";
                    break;
                case 2351:
                    defaultVoucherSeries = "OS";
                    break;
                case 2352:
                    defaultVoucherSeries = "EX";
                    break;
                case 2353:
                    defaultVoucherSeries = "SH";
                    break;
                case 2354:
                    defaultVoucherSeries = "IC";
                    break;
                case 2355:
                    defaultVoucherSeries = "ST";
                    break;
                case 2356:
                    defaultVoucherSeries = "STB";
                    break;
                case 2357:
                    defaultVoucherSeries = "SRB";
                    break;
                case 2358:
                    defaultVoucherSeries = "PP";
                    break;
                case 2360:
                    defaultVoucherSeries = "PE";
                    break;
                case 2361:
                    defaultVoucherSeries = "PQ";
                    break;
                case 2362:
                    defaultVoucherSeries = "CQ";
                    break;
                case 2364:
                    defaultVoucherSeries = "PO";
                    break;
                case 2366:
                    defaultVoucherSeries = "MR";
                    break;
                case 2368:
                    defaultVoucherSeries = "PV";
                    break;
                case 2369:
                    defaultVoucherSeries = "PADP";
                    break;
                case 2370:
                    defaultVoucherSeries = "EC";
                    break;
                case 2371:
                    defaultVoucherSeries = "CQ";
                    break;
                case 2372:
                    defaultVoucherSeries = "POC";
                    break;
                case 2374:
                    defaultVoucherSeries = "MRT";
                    break;
                case 2376:
                    defaultVoucherSeries = "PR";
                    break;
                case 2377:
                    defaultVoucherSeries = "ADR";
                    break;
                case 2378:
                    defaultVoucherSeries = "OBFECG";
                    break;
                case 2380:
                    defaultVoucherSeries = "OBMW";
                    break;
                case 2383:
                    defaultVoucherSeries = "PS";
                    break;
                case 2385:
                    defaultVoucherSeries = "SO";
                    break;
                case 2387:
                    defaultVoucherSeries = "DL";
                    break;
                case 2389:
                    defaultVoucherSeries = "SI";
                    break;
                case 2391:
                    defaultVoucherSeries = "SOC";
                    break;
                case 2393:
                    defaultVoucherSeries = "DR";
                    break;
                case 2395:
                    defaultVoucherSeries = "SR";
                    break;
                case 2397:
                    defaultVoucherSeries = "SI";
                    break;
                case 2420:
                    defaultVoucherSeries = "TP";
                    break;
                case 2421:
                    defaultVoucherSeries = "TA";
                    break;
                case 2422:
                    defaultVoucherSeries = "CFR";
                    break;
                case 2423:
                    defaultVoucherSeries = "CFI";
                    break;
                case 2425:
                    defaultVoucherSeries = "JP";
                    break;
                case 2426:
                    defaultVoucherSeries = "MIJ";
                    break;
                case 2427:
                    defaultVoucherSeries = "MRJ";
                    break;
                case 2428:
                    defaultVoucherSeries = "IAJ";
                    break;
                case 2429:
                    defaultVoucherSeries = "CJO";
                    break;
                case 2430:
                    defaultVoucherSeries = "MRFJW";
                    break;
                case 2432:
                    defaultVoucherSeries = "JPI";
                    break;
                case 2434:
                    defaultVoucherSeries = "RMRJI";
                    break;
                case 2436:
                    defaultVoucherSeries = "MIPJI";
                    break;
                case 2437:
                    defaultVoucherSeries = "MRPJI";
                    break;
                case 2438:
                    defaultVoucherSeries = "MRTJW";
                    break;
                case 2439:
                    defaultVoucherSeries = "DNJI";
                    break;
                case 2441:
                    defaultVoucherSeries = "IJI";
                    break;
                case 2443:
                    defaultVoucherSeries = "CJPI";
                    break;
                case 2447:
                    defaultVoucherSeries = "FFR";
                    break;
                case 2448:
                    defaultVoucherSeries = "FFI";
                    break;
                case 2449:
                    defaultVoucherSeries = "STP";
                    break;
                case 2452:
                    defaultVoucherSeries = "PDS";
                    break;
                case 2454:
                    defaultVoucherSeries = "GRAD";
                    break;
                case 2716:
                    defaultVoucherSeries = "Leave";
                    break;
                case 6002:
                    defaultVoucherSeries = "ASE";
                    break;
                case 9211:
                    defaultVoucherSeries = "LBK";
                    break;
                case 9213:
                    defaultVoucherSeries = "LD";
                    break;
                case 9271:
                    defaultVoucherSeries = "CRB";
                    break;
                case 9273:
                    defaultVoucherSeries = "CRD";
                    break;
                case 9948:
                    defaultVoucherSeries = "FYE";
                    break;
                case 9963:
                    defaultVoucherSeries = "BP";
                    break;
                case 9241:
                    defaultVoucherSeries = "HI";
                    break;
                case 9243:
                    defaultVoucherSeries = "HO";
                    break;
                case 9301:
                    defaultVoucherSeries = "JOS";
                    break;
                case 9302:
                    defaultVoucherSeries = "JSH";
                    break;
                case 9303:
                    defaultVoucherSeries = "JPV";
                    break;
                case 9304:
                    defaultVoucherSeries = "JST";
                    break;
                case 9305:
                    defaultVoucherSeries = "JSO";
                    break;
                case 9307:
                    defaultVoucherSeries = "JSI";
                    break;
                case 9310:
                    defaultVoucherSeries = "JSR";
                    break;
                case 9313:
                    defaultVoucherSeries = "JPR";
                    break;
                case 9314:
                    defaultVoucherSeries = "JOG";
                    break;
                case 9837:
                    defaultVoucherSeries = "LOB";
                    break;
            }

            // Returned as is. GetAdvancedVoucherSeries may still append the session suffix to this
            // value afterwards.
            return defaultVoucherSeries;
        }

        /// <summary>
        /// This method for GetLastVoucherSeriesNo
        /// </summary>
        /// <param name="_fmData"></param>
        public void GetLastVoucherSeriesNo(FusilMenuItemData _fmData)
        {
            #region GetLastVoucherSeriesNo
            // The request sends the item's MenuItemId and the logged-in user's id from
            // LoginUserSession._userId.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("UserId", LoginUserSession._userId)));

            // Goes to USP_ADVConfigurationData with GetLastVNo.
            // GetLastVoucherSeriesNoByGivenMenuItemId builds the same request shape but sends it
            // to USP_Pendings with GetLastVNoAndVSeries.
            string result = dch.GetResultFromDataBase(SPName.USP_ADVConfigurationData.ToString(), xel, TransType.GetLastVNo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws XmlException on malformed XML, so a non-empty reply must
                // be one well-formed element carrying the values as attributes.
                XElement voucherSeriesXEle = XElement.Parse(result);
                if (voucherSeriesXEle != null)
                {
                    // VS and VN are each copied only when present. If the reply lacks one, the
                    // matching field on _fmData keeps whatever value it held before the call.
                    if (voucherSeriesXEle.Attribute("VS") != null)
                        _fmData.LastVoucherSeries = voucherSeriesXEle.Attribute("VS").Value;
                    // VN must be an integer string; a non-numeric value makes Convert.ToInt32
                    // throw FormatException, and the series may already have been updated by then.
                    if (voucherSeriesXEle.Attribute("VN") != null)
                        _fmData.LastVoucherNo = Convert.ToInt32(voucherSeriesXEle.Attribute("VN").Value);
                }
            }
            else
            {
                // With no reply, the last series becomes the item's own VoucherSeries and the last
                // number is reset to 0.
                _fmData.LastVoucherSeries = _fmData.VoucherSeries;
                _fmData.LastVoucherNo = 0;
            }

            #endregion
        }

        /// <summary>
        /// This method return AdvancedVoucherSeries
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="date"></param>
        /// <param name="branchVST"></param>
        /// <param name="partyOrAccountVST"></param>
        /// <param name="executiveVST"></param>
        /// <param name="voucherTypeVST"></param>
        /// <param name="saleorPurchaseAccountVST"></param>
        /// <param name="classVST"></param>
        /// <param name="manualVocher"></param>
        /// <param name="vs"></param>
        /// <returns></returns>
        public string GetAdvancedVoucherSeries(int menuItemId, DateTime date, string branchVST, string partyOrAccountVST,
                                                string executiveVST, string voucherTypeVST, string saleorPurchaseAccountVST, string classVST, int manualVocher, string vs)
        {
            // Exactly 1 marks a manual voucher. The passed vs is returned untouched, with no
            // database call and without the session suffix added on the other path. Any other
            // value, 0 or 2 alike, takes the configured path.
            if (manualVocher == 1)
            {                
                return vs;
            }
            else
            {
                // Every branch below assigns this variable before the suffix is appended.
                string _VoucherSeries = string.Empty;
                string result = string.Empty;

                #region GetAdvancedConfigurationData

                // The request has the same shape as in GetVoucherSeries, but menuItemId is already
                // an int here.
                XElement xel1 = new XElement("VoucherSeriesConfiguration",
                           new XElement("VoucherSeriesConfigurationData",
                               new XAttribute("MenuItemId", menuItemId)));
                // Goes to USP_ADVConfigurationData with GetAdvancedVoucherSeriesConfigurationData.
                // This reply is read two levels deep: the root's children are groups, and their
                // children carry the switches.
                result = dch.GetResultFromDataBase(SPName.USP_ADVConfigurationData.ToString(), xel1, TransType.GetAdvancedVoucherSeriesConfigurationData.ToString());

                //If Configuration Exists
                if (!string.IsNullOrEmpty(result))
                {
                    XElement voucherConfigurationXEle = XElement.Parse(result);
                    // The user part comes from LoginUserSession._userVoucherSeriesText, so here
                    // the series follows the logged-in user's text, unlike the literal that
                    // GetVoucherSeries passes.
                    _VoucherSeries = GetConfiguredAdvancedVoucherSereiesVoucherSeries(menuItemId, voucherConfigurationXEle, LoginUserSession._userVoucherSeriesText, date, branchVST,
                        partyOrAccountVST, executiveVST, voucherTypeVST, saleorPurchaseAccountVST, classVST);
                }
                //If configuration not exists
                else
                {
                    // The test is on the text length of the id, not its value. Ids from 100000 to
                    // 999999 are looked up in the session menu list, and all other ids go to the
                    // switch table.
                    if (menuItemId.ToString().Length == 6)
                    {
                        // Takes the VoucherSeries of the first matching entry in
                        // LoginUserSession._FusilMenuItemDataList. With no matching entry,
                        // indexing [0] on the empty list throws ArgumentOutOfRangeException.
                        _VoucherSeries = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList()[0].VoucherSeries;
                    }
                    else
                    {
                        // Ids of any other length use the switch, which returns empty for an
                        // unlisted id; the suffix is still appended after that.
                        _VoucherSeries = GetDefaultVoucherSeries(menuItemId);
                    }
                }

                #endregion
                // LoginUserSession._vs is appended to every non-manual result, including default
                // and empty ones. With prefix SI and a suffix of /A the method returns SI/A, and a
                // null suffix adds nothing.
                _VoucherSeries = _VoucherSeries + LoginUserSession._vs;

                return _VoucherSeries;
            }
        }

        /// <summary>
        /// This method will return ConfiguredAdvancedVoucherSereiesVoucherSeries
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="voucherConfigurationXEle"></param>
        /// <param name="userVoucherSeriesText"></param>
        /// <param name="date"></param>
        /// <param name="branchVoucherSeriesText"></param>
        /// <param name="partyOrAccountVoucherSeriesText"></param>
        /// <param name="executiveVoucherSeriesText"></param>
        /// <param name="voucherTypeVoucherSeriesText"></param>
        /// <param name="salesorPurchaseAccountVoucherSeriesText"></param>
        /// <param name="classVoucherSeriesText"></param>
        /// <returns></returns>
        private string GetConfiguredAdvancedVoucherSereiesVoucherSeries(int menuItemId, XElement voucherConfigurationXEle, string userVoucherSeriesText, DateTime date, string branchVoucherSeriesText,
                                                string partyOrAccountVoucherSeriesText, string executiveVoucherSeriesText, string voucherTypeVoucherSeriesText, string salesorPurchaseAccountVoucherSeriesText,
                                                        string classVoucherSeriesText)
        {
            // Stays empty unless the configuration has children and composition yields some text.
            string configuredVoucherSereies = string.Empty;
            // A reply with no child elements skips composition and goes straight to the default
            // below.
            if (voucherConfigurationXEle != null && voucherConfigurationXEle.HasElements)
            {
                configuredVoucherSereies = GetAdvancedVoucherSeriesByConfigurationXElement(voucherConfigurationXEle, userVoucherSeriesText, date, branchVoucherSeriesText,
                    partyOrAccountVoucherSeriesText, executiveVoucherSeriesText, voucherTypeVoucherSeriesText, salesorPurchaseAccountVoucherSeriesText, classVoucherSeriesText);
            }
            // Any non-empty result, composed or copied from a DefaultVoucherSeries attribute, is
            // returned without the switch table being consulted.
            if (!string.IsNullOrEmpty(configuredVoucherSereies))
            {
                return configuredVoucherSereies;
            }

            // For a six-character id this fallback returns empty, because the switch has no such
            // case. The session-list lookup in the caller is used only when the database returns
            // nothing at all.
            return GetDefaultVoucherSeries(menuItemId);
        }

        /// <summary>
        /// This method will return AdvancedVoucherSeriesByConfigurationXElement
        /// </summary>
        /// <param name="voucherConfigurationXEle"></param>
        /// <param name="userVoucherSeriesText"></param>
        /// <param name="date"></param>
        /// <param name="branchVoucherSeriesText"></param>
        /// <param name="partyOrAccountVoucherSeriesText"></param>
        /// <param name="executiveVoucherSeriesText"></param>
        /// <param name="voucherTypeVoucherSeriesText"></param>
        /// <param name="salesorPurchaseAccountVoucherSeriesText"></param>
        /// <param name="classVoucherSeriesText"></param>
        /// <returns></returns>
        private string GetAdvancedVoucherSeriesByConfigurationXElement(XElement voucherConfigurationXEle, string userVoucherSeriesText, DateTime date, string branchVoucherSeriesText,
                                                                            string partyOrAccountVoucherSeriesText, string executiveVoucherSeriesText, string voucherTypeVoucherSeriesText,
                                                                                string salesorPurchaseAccountVoucherSeriesText, string classVoucherSeriesText)
        {
            // Assigned, not appended, for each selected element, so the last selected element in
            // document order decides the result.
            string retVouchercSeries = string.Empty;

            // The outer level holds groups; only their child elements carry the DefaultVS and
            // AdvanceVS switches that are read here.
            foreach (XElement parentEle in voucherConfigurationXEle.Elements())
            {
                foreach (XElement nEle in parentEle.Elements())
                {
                    // When an element carries DefaultVS, AdvanceVS on the same element is never
                    // looked at. An element with neither attribute is skipped.
                    if (nEle.Attribute("DefaultVS") != null)
                    {
                        int defaultVS = Convert.ToInt32(nEle.Attribute("DefaultVS").Value);
                        // Only a value above zero selects this element; zero leaves any earlier
                        // result in place.
                        if (defaultVS > 0)
                        {
                            // The element's stored DefaultVoucherSeries text is taken whole, with
                            // no parts and no separators. A missing attribute throws
                            // NullReferenceException.
                            retVouchercSeries = nEle.Attribute("DefaultVoucherSeries").Value;
                            if (string.IsNullOrEmpty(retVouchercSeries))
                            {
                                GetDefaultVoucherSeries(Convert.ToInt32(nEle.Attribute("MenuItemId").Value));
                            }
                        }
                    }
                    else if (nEle.Attribute("AdvanceVS") != null)
                    {
                        // AdvanceVS must be an integer string; Convert.ToInt32 throws
                        // FormatException otherwise.
                        int advanceVS = Convert.ToInt32(nEle.Attribute("AdvanceVS").Value);
                        if (advanceVS > 0)
                        {
                            // An element selected by AdvanceVS is composed part by part from its
                            // own attributes and the caller's texts.
                            retVouchercSeries = AdvancedVoucherSeriesSetting(nEle, userVoucherSeriesText, date, branchVoucherSeriesText,
                                                                                        partyOrAccountVoucherSeriesText, executiveVoucherSeriesText, voucherTypeVoucherSeriesText,
                                                                                            salesorPurchaseAccountVoucherSeriesText, classVoucherSeriesText);
                        }
                    }
                }

            }

            // Empty when no element is selected or every selected one yields nothing; the caller
            // then falls back to GetDefaultVoucherSeries.
            return retVouchercSeries;
        }

        /// <summary>
        /// This method will return AdvancedVoucherSeriesSetting
        /// </summary>
        /// <param name="nEle"></param>
        /// <param name="userVoucherSeriesText"></param>
        /// <param name="date"></param>
        /// <param name="branchVoucherSeriesText"></param>
        /// <param name="partyOrAccountVoucherSeriesText"></param>
        /// <param name="executiveVoucherSeriesText"></param>
        /// <param name="voucherTypeVoucherSeriesText"></param>
        /// <param name="salesorPurchaseAccountVoucherSeriesText"></param>
        /// <param name="classVoucherSeriesText"></param>
        /// <returns></returns>
        private string AdvancedVoucherSeriesSetting(XElement nEle, string userVoucherSeriesText, DateTime date, string branchVoucherSeriesText,
                                                        string partyOrAccountVoucherSeriesText, string executiveVoucherSeriesText, string voucherTypeVoucherSeriesText,
                                                            string salesorPurchaseAccountVoucherSeriesText, string classVoucherSeriesText)
        {
            // Composed from the single element passed in. Unlike the basic composer, there is no
            // outer loop here, so nothing accumulates across elements.
            string retVouchercSeries = string.Empty;

            // Holds up to nine parts keyed by sequence number. As in the basic composer, two
            // enabled parts sharing a sequence number make Add throw ArgumentException.
            Dictionary<int, string> vsTextSeqVsTextRules = new Dictionary<int, string>();

            // All nine Include attributes are read unconditionally, so an advanced element must
            // carry each one even when it uses only a few parts; a missing one throws
            // NullReferenceException.
            int includeDefaultVoucherSeries = Convert.ToInt32(nEle.Attribute("IncludeDefaultVoucherSeries").Value);
            if (includeDefaultVoucherSeries > 0)
            {
                int defaultVoucherSeriesSequence = Convert.ToInt32(nEle.Attribute("DefaultVoucherSeriesSequence").Value);
                vsTextSeqVsTextRules.Add(defaultVoucherSeriesSequence, "DefaultVoucherSeries");
            }
            int includeUser = Convert.ToInt32(nEle.Attribute("IncludeUser").Value);
            if (includeUser > 0)
            {
                int userSequence = Convert.ToInt32(nEle.Attribute("UserSequence").Value);
                vsTextSeqVsTextRules.Add(userSequence, "User");
            }
            int includeDate = Convert.ToInt32(nEle.Attribute("IncludeDate").Value);
            if (includeDate > 0)
            {
                int dateSequence = Convert.ToInt32(nEle.Attribute("DateSequence").Value);
                vsTextSeqVsTextRules.Add(dateSequence, "Date");
            }
            int includeBranch = Convert.ToInt32(nEle.Attribute("IncludeBranch").Value);
            if (includeBranch > 0)
            {
                int branchSequence = Convert.ToInt32(nEle.Attribute("BranchSequence").Value);
                vsTextSeqVsTextRules.Add(branchSequence, "Branch");
            }
            int includePartyOrAccount = Convert.ToInt32(nEle.Attribute("IncludePartyOrAccount").Value);
            if (includePartyOrAccount > 0)
            {
                int partyOrAccountSequence = Convert.ToInt32(nEle.Attribute("PartyOrAccountSequence").Value);
                vsTextSeqVsTextRules.Add(partyOrAccountSequence, "PartyOrAccount");
            }
            // The executive part is the first of the four parts only this advanced path knows; its
            // text comes from executiveVoucherSeriesText.
            int includeExecutive = Convert.ToInt32(nEle.Attribute("IncludeExecutive").Value);
            if (includeExecutive > 0)
            {
                int executiveSequence = Convert.ToInt32(nEle.Attribute("ExecutiveSequence").Value);
                vsTextSeqVsTextRules.Add(executiveSequence, "Executive");
            }
            // The voucher-type part takes its text from voucherTypeVoucherSeriesText.
            int includeVoucherType = Convert.ToInt32(nEle.Attribute("IncludeVoucherType").Value);
            if (includeVoucherType > 0)
            {
                int voucherTypeSequence = Convert.ToInt32(nEle.Attribute("VoucherTypeSequence").Value);
                vsTextSeqVsTextRules.Add(voucherTypeSequence, "VoucherType");
            }
            // Attribute names must match this spelling exactly, including the lower-case 'or',
            // because XML names are case-sensitive.
            int includeSalesorPurchaseAccount = Convert.ToInt32(nEle.Attribute("IncludeSalesorPurchaseAccount").Value);
            if (includeSalesorPurchaseAccount > 0)
            {
                int salesorPurchaseAccountSequence = Convert.ToInt32(nEle.Attribute("SalesorPurchaseAccountSequence").Value);
                vsTextSeqVsTextRules.Add(salesorPurchaseAccountSequence, "SalesorPurchaseAccount");
            }
            // The class part takes its text from classVoucherSeriesText.
            int includeClass = Convert.ToInt32(nEle.Attribute("IncludeClass").Value);
            if (includeClass > 0)
            {
                int classSequence = Convert.ToInt32(nEle.Attribute("ClassSequence").Value);
                vsTextSeqVsTextRules.Add(classSequence, "Class");
            }

            // Ascending sequence order decides placement. For example, Branch at 1 with separator
            // '-', Class at 2 with None and Date at 3 with '/', given branch text B1, class text C
            // and format MM, yield 'B1-C', then the two-digit month, then '/'.
            var outVsTextSeqVsTextRules = from pair in vsTextSeqVsTextRules
                                          orderby pair.Key
                                          select pair;

            // Each part appends its text and then its own separator, so the result ends with the
            // last part's separator.
            foreach (KeyValuePair<int, string> pair in outVsTextSeqVsTextRules)
            {
                if (pair.Value.Equals("DefaultVoucherSeries"))
                {
                    // None becomes empty, Space<> becomes one space, and any other value is
                    // appended exactly as stored.
                    string defaultVoucherSeriesSeparatorStr = nEle.Attribute("DefaultVoucherSeriesSeparator").Value;
                    if (defaultVoucherSeriesSeparatorStr.Equals("None"))
                    {
                        defaultVoucherSeriesSeparatorStr = string.Empty;
                    }
                    else if (defaultVoucherSeriesSeparatorStr.Equals("Space<>"))
                    {
                        defaultVoucherSeriesSeparatorStr = " ";
                    }
                    // The default part uses the DefaultVoucherSeriesText attribute on the element,
                    // which is separate from the DefaultVoucherSeries attribute read by the
                    // caller.
                    retVouchercSeries = retVouchercSeries + nEle.Attribute("DefaultVoucherSeriesText").Value
                                                                                     + defaultVoucherSeriesSeparatorStr;
                }
                else if (pair.Value.Equals("User"))
                {
                    string userSeparatorStr = nEle.Attribute("UserSeparator").Value;
                    if (userSeparatorStr.Equals("None"))
                    {
                        userSeparatorStr = string.Empty;
                    }
                    else if (userSeparatorStr.Equals("Space<>"))
                    {
                        userSeparatorStr = " ";
                    }
                    // Here the user text is the session text passed down from
                    // GetAdvancedVoucherSeries.
                    retVouchercSeries = retVouchercSeries + userVoucherSeriesText
                                                                                + userSeparatorStr;
                }
                else if (pair.Value.Equals("Date"))
                {
                    string dateSeparatorStr = nEle.Attribute("DateSeparator").Value;
                    if (dateSeparatorStr.Equals("None"))
                    {
                        dateSeparatorStr = string.Empty;
                    }
                    else if (dateSeparatorStr.Equals("Space<>"))
                    {
                        dateSeparatorStr = " ";
                    }

                    // DateFormat goes straight to DateTime.ToString under the current culture; an
                    // invalid pattern throws FormatException.
                    string dateFormat = nEle.Attribute("DateFormat").Value;
                    string dateStr = date.ToString(dateFormat);
                    retVouchercSeries = retVouchercSeries + dateStr
                                                                      + dateSeparatorStr;

                }
                else if (pair.Value.Equals("Branch"))
                {
                    string branchSeparatorStr = nEle.Attribute("BranchSeparator").Value;

                    if (branchSeparatorStr.Equals("None"))
                    {
                        branchSeparatorStr = string.Empty;
                    }
                    else if (branchSeparatorStr.Equals("Space<>"))
                    {
                        branchSeparatorStr = " ";
                    }
                    // A null or empty branch text still adds this part's separator.
                    retVouchercSeries = retVouchercSeries + branchVoucherSeriesText
                                                                        + branchSeparatorStr;
                }
                else if (pair.Value.Equals("PartyOrAccount"))
                {
                    string partyOrAccountSeparatorStr = nEle.Attribute("PartyOrAccountSeparator").Value;

                    if (partyOrAccountSeparatorStr.Equals("None"))
                    {
                        partyOrAccountSeparatorStr = string.Empty;
                    }
                    else if (partyOrAccountSeparatorStr.Equals("Space<>"))
                    {
                        partyOrAccountSeparatorStr = " ";
                    }
                    // The party-or-account text is appended as given by the caller.
                    retVouchercSeries = retVouchercSeries + partyOrAccountVoucherSeriesText
                                                                   + partyOrAccountSeparatorStr;
                }
                else if (pair.Value.Equals("Executive"))
                {
                    // The executive separator follows the same None and Space<> rules as every
                    // other part.
                    string executiveSeparatorStr = nEle.Attribute("ExecutiveSeparator").Value;
                    if (executiveSeparatorStr.Equals("None"))
                    {
                        executiveSeparatorStr = string.Empty;
                    }
                    else if (executiveSeparatorStr.Equals("Space<>"))
                    {
                        executiveSeparatorStr = " ";
                    }
                    // The two shorter GetAdvancedVoucherSeries overloads pass a real executive
                    // text, so this part can carry text from every public entry point.
                    retVouchercSeries = retVouchercSeries + executiveVoucherSeriesText
                                                                    + executiveSeparatorStr;
                }
                else if (pair.Value.Equals("VoucherType"))
                {
                    string voucherTypeSeparatorStr = nEle.Attribute("VoucherTypeSeparator").Value;
                    if (voucherTypeSeparatorStr.Equals("None"))
                    {
                        voucherTypeSeparatorStr = string.Empty;
                    }
                    else if (voucherTypeSeparatorStr.Equals("Space<>"))
                    {
                        voucherTypeSeparatorStr = " ";
                    }
                    // The five-text overload passes an empty voucher-type text, so this part then
                    // adds only its separator.
                    retVouchercSeries = retVouchercSeries + voucherTypeVoucherSeriesText
                                                                 + voucherTypeSeparatorStr;
                }
                else if (pair.Value.Equals("SalesorPurchaseAccount"))
                {
                    string salesorPurchaseAccountSeparatorStr = nEle.Attribute("SalesorPurchaseAccountSeparator").Value;
                    if (salesorPurchaseAccountSeparatorStr.Equals("None"))
                    {
                        salesorPurchaseAccountSeparatorStr = string.Empty;
                    }
                    else if (salesorPurchaseAccountSeparatorStr.Equals("Space<>"))
                    {
                        salesorPurchaseAccountSeparatorStr = " ";
                    }
                    // The sales-or-purchase account text is empty when the five-text overload is
                    // used, leaving only the separator.
                    retVouchercSeries = retVouchercSeries + salesorPurchaseAccountVoucherSeriesText
                                                             + salesorPurchaseAccountSeparatorStr;
                }
                else if (pair.Value.Equals("Class"))
                {
                    string classSeparatorStr = nEle.Attribute("ClassSeparator").Value;
                    if (classSeparatorStr.Equals("None"))
                    {
                        classSeparatorStr = string.Empty;
                    }
                    else if (classSeparatorStr.Equals("Space<>"))
                    {
                        classSeparatorStr = " ";
                    }
                    // Both shorter overloads pass an empty class text, so an enabled class part
                    // contributes just its separator there.
                    retVouchercSeries = retVouchercSeries + classVoucherSeriesText
                                                               + classSeparatorStr;
                }
            }

            // Empty only when every part is off, or when all the enabled parts have empty texts
            // and separators.
            return retVouchercSeries;
        }

        /// <summary>
        /// This method will get GetLastVoucherSeriesNoByGivenMenuItemId
        /// </summary>
        /// <param name="_fmData"></param>
        /// <param name="menuItemId"></param>
        public void GetLastVoucherSeriesNoByGivenMenuItemId(FusilMenuItemData _fmData, int menuItemId)
        {
            #region GetLastVoucherSeriesNo
            // Same request as GetLastVoucherSeriesNo, except that the menu item id comes from the
            // argument, not from _fmData. The last values of one menu item can therefore be stored
            // on another item's data object.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("MenuItemId", menuItemId),
                                        new XAttribute("UserId", LoginUserSession._userId)));

            // Goes to USP_Pendings with GetLastVNoAndVSeries.
            string result = dch.GetResultFromDataBase(SPName.USP_Pendings.ToString(), xel, TransType.GetLastVNoAndVSeries.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A non-empty reply that is not well-formed XML makes XElement.Parse throw
                // XmlException before any field changes.
                XElement voucherSeriesXEle = XElement.Parse(result);
                if (voucherSeriesXEle != null)
                {
                    // As in GetLastVoucherSeriesNo, a missing VS or VN leaves the matching field
                    // with its earlier value.
                    if (voucherSeriesXEle.Attribute("VS") != null)
                        _fmData.LastVoucherSeries = voucherSeriesXEle.Attribute("VS").Value;
                    if (voucherSeriesXEle.Attribute("VN") != null)
                        _fmData.LastVoucherNo = Convert.ToInt32(voucherSeriesXEle.Attribute("VN").Value);
                }
            }
            else
            {
                // With no reply, the fallback uses _fmData.VoucherSeries, the data object's own
                // series, even when the looked-up menuItemId belongs to another item.
                _fmData.LastVoucherSeries = _fmData.VoucherSeries;
                _fmData.LastVoucherNo = 0;
            }

            #endregion
        }

        /// <summary>
        /// This method will return LastVNoByGivenVoucherSeriesNoAndMenuItemId
        /// </summary>
        /// <param name="_fmData"></param>
        public void GetLastVNoByGivenVoucherSeriesNoAndMenuItemId(FusilMenuItemData _fmData)
        {
            #region GetLastVNoByGivenVoucherSeriesNoAndMenuItemId When it is Salesman
            // Sends _fmData.LastVoucherSeries as VS, so that field must already hold the wanted
            // series before this call; the call may then overwrite it.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("UserId", LoginUserSession._userId),
                                        new XAttribute("VS", _fmData.LastVoucherSeries)));

            // Goes to USP_SMPendings with GetLastVNo, a different procedure from the one
            // GetLastVoucherSeriesNo calls under the same transaction name.
            string result = dch.GetResultFromDataBase(SPName.USP_SMPendings.ToString(), xel, TransType.GetLastVNo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A non-empty reply must be well-formed XML, or XElement.Parse throws.
                XElement lastVImNoXEle = XElement.Parse(result);

                // Unlike the two other last-number methods, a reply element with no attributes at
                // all counts as nothing found and resets both fields, instead of leaving them
                // unchanged.
                if (lastVImNoXEle != null && lastVImNoXEle.HasAttributes)
                {
                    // If the element has some attributes but not VS, the series sent in the
                    // request stays in LastVoucherSeries.
                    if (lastVImNoXEle.Attribute("VS") != null)
                        _fmData.LastVoucherSeries = lastVImNoXEle.Attribute("VS").Value;
                    // VN must parse as an integer; a non-numeric value throws FormatException
                    // after VS may already have been copied.
                    if (lastVImNoXEle.Attribute("VN") != null)
                        _fmData.LastVoucherNo = Convert.ToInt32(lastVImNoXEle.Attribute("VN").Value);
                }
                else
                {
                    // An attribute-less reply falls back the same way as an empty one: the item's
                    // own series and a number of 0.
                    _fmData.LastVoucherSeries = _fmData.VoucherSeries;
                    _fmData.LastVoucherNo = 0;
                }
            }
            else
            {
                // With no reply, both fields are reset, discarding the series that was sent in the
                // request.
                _fmData.LastVoucherSeries = _fmData.VoucherSeries;
                _fmData.LastVoucherNo = 0;
            }
            #endregion
        }

        /// <summary>
        /// This method will return MenuItemIdBasedOnvoucherSeries
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public int GetMenuItemIdBasedOnvoucherSeries(string vs)
        {
            // Keeps 0 only until the conversion below assigns it.
            int retMenuItemId = 0;
            #region GetMenuItemIdBasedOnvoucherSeries
            // The series goes in as the VS attribute, with the candidate menu items as repeated
            // MenuItemData children. This method offers four: ProformaPurchases, PurchaseOrders,
            // ProformaSales and SalesOrders.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("VS", vs),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProformaPurchases))),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrders))),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProformaSales))),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrders)))));

            // The reply is converted straight to an int. Convert.ToInt32 gives 0 for a null string
            // and throws FormatException for an empty or non-numeric one, so the reply must be a
            // bare number or null.
            retMenuItemId = Convert.ToInt32(dch.GetResultFromDataBase(SPName.USP_TR_Pendings.ToString(), xel, TransType.GetMenuItemIdBasedOnVoucherSeries.ToString()));
            #endregion

            return retMenuItemId;
        }

        /// <summary>
        /// This method will return MenuItemIdBasedOnvoucherSeriesForPurchase
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public int GetMenuItemIdBasedOnvoucherSeriesForPurchase(string vs)
        {
            // Keeps 0 only until the database reply is converted below.
            int retMenuItemId = 0;
            #region GetMenuItemIdBasedOnvoucherSeriesForPurchase
            // Same request shape and procedure as GetMenuItemIdBasedOnvoucherSeries, narrowed to
            // the PurchaseVouchers and PurchaseReturns candidates.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("VS", vs),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVouchers))),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturns)))));

            // The same conversion rules apply: a null reply gives 0, and an empty or non-numeric
            // reply throws FormatException.
            retMenuItemId = Convert.ToInt32(dch.GetResultFromDataBase(SPName.USP_TR_Pendings.ToString(), xel, TransType.GetMenuItemIdBasedOnVoucherSeries.ToString()));
            #endregion

            return retMenuItemId;
        }

        /// <summary>
        /// This method will return MenuItemIdBasedOnvoucherSeriesForMedicinesPurchase
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public int GetMenuItemIdBasedOnvoucherSeriesForMedicinesPurchase(string vs)
        {
            // Keeps 0 only until the conversion below assigns it.
            int retMenuItemId = 0;
            #region GetMenuItemIdBasedOnvoucherSeriesForMedicinesPurchase
            // Offers only the HSPMedicinesPurchaseVouchers and HSPMedicinesPurchaseReturns
            // candidates alongside the series.
            XElement xel = new XElement("Voucher",
                            new XElement("VoucherData",
                                        new XAttribute("VS", vs),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPMedicinesPurchaseVouchers))),
                                        new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPMedicinesPurchaseReturns)))));

            // Uses the same USP_TR_Pendings call and conversion as the other two lookups; only the
            // candidate list differs.
            retMenuItemId = Convert.ToInt32(dch.GetResultFromDataBase(SPName.USP_TR_Pendings.ToString(), xel, TransType.GetMenuItemIdBasedOnVoucherSeries.ToString()));
            #endregion

            return retMenuItemId;
        }

        /// <summary>
        /// The series from branch, party and executive alone: no voucher type, account or class
        /// text, not a manual voucher.
        /// </summary>
        public string GetAdvancedVoucherSeries(int menuItemId, DateTime date, string branchVST, string partyOrAccountVST, string executiveVST)
        {
            // The manual flag is 0, so the configured path always runs and appends the session
            // suffix, and the trailing vs argument is never read. Parts enabled for voucher type,
            // account or class add only their separators.
            return GetAdvancedVoucherSeries(menuItemId, date, branchVST, partyOrAccountVST, executiveVST, string.Empty, string.Empty, string.Empty, 0, string.Empty);
        }

        /// <summary>
        /// Forwards voucher-type and sales-or-purchase account texts as well. The class text is
        /// empty and the manual flag is 0, so this also always takes the configured path.
        /// </summary>
        public string GetAdvancedVoucherSeries(int menuItemId, DateTime date, string branchVST, string partyOrAccountVST, string executiveVST, string voucherTypeVST, string saleorPurchaseAccountVST)
        {
            return GetAdvancedVoucherSeries(menuItemId, date, branchVST, partyOrAccountVST, executiveVST, voucherTypeVST, saleorPurchaseAccountVST, string.Empty, 0, string.Empty);
        }
    }
}
