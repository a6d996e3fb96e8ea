/*
 * Composes, splits and displays voucher series numbers, and queries the database for the next
 * voucher number, the configured series of a menu item, and maximum transaction and pending ids. A
 * composed number is shown in the voucher-number box of whichever transaction window is the first
 * child of the main window, and it is written into header data dictionaries. The series comes
 * either from XML configuration stored per menu item, assembled part by part in a configured
 * order, or from session menu data or a caller default. The voucherChar separator is set only by
 * the FusilMenuItemData constructor, so the instance should be created through it before numbers
 * are composed or split.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct VSDisplayHelper
    {
        /// <summary>
        /// Separator placed between series and number. It is copied from the session once at
        /// construction, so later session changes do not reach an existing instance.
        /// </summary>
        private string voucherChar;

        /// <summary>
        /// : this() zero-initialises the struct first, then voucherChar takes the session's
        /// separator.
        /// </summary>
        public VSDisplayHelper(FusilMenuItemData fmData)
            : this()
        {
            voucherChar = LoginUserSession.voucherChar;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal; A'B becomes
        /// A''B. Null passes through as null, which string concatenation then treats as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Only the first child of the main window's LayoutRoot is examined. If the window content
        /// is not a MainWindowPanel, or that child is neither transaction window type, nothing is
        /// shown.
        /// </summary>
        public void VoucherSeriesDisplay(string voucherSeries, int colorNo)
        {
            MainWindowPanel mainWindowPanel = Application.Current.MainWindow.Content as MainWindowPanel;
            if (mainWindowPanel != null && mainWindowPanel.LayoutRoot.Children.Count > 0)
            {
                FusilTransactionWindow transWindow = mainWindowPanel.LayoutRoot.Children[0] as FusilTransactionWindow;
                if (transWindow != null)
                {
                    VoucherSeries(transWindow.txtVoucherNo, voucherSeries, colorNo);
                }
                else
                {
                    FTransWindow transRuleWindow = mainWindowPanel.LayoutRoot.Children[0] as FTransWindow;
                    if (transRuleWindow != null)
                    {
                        VoucherSeries(transRuleWindow.txtVoucherNo, voucherSeries, colorNo);
                    }
                }
            }
        }

        /// <summary>
        /// A collapsed box is made visible before the text is written. The colour follows the type:
        /// 1 is red, 2 blue, 3 royal blue, and any other value, including 0, is black.
        /// </summary>
        private void VoucherSeries(TextBox txtVoucherNo, string voucherSeries, int voucherNoType)
        {
            if (txtVoucherNo.Visibility == Visibility.Collapsed)
            {
                txtVoucherNo.Visibility = Visibility.Visible;
            }
            txtVoucherNo.Text = voucherSeries;
            switch (voucherNoType)
            {
                case 1:
                    txtVoucherNo.Foreground = Brushes.Red;
                    break;
                case 2:
                    txtVoucherNo.Foreground = Brushes.Blue;
                    break;
                case 3:
                    txtVoucherNo.Foreground = Brushes.RoyalBlue;
                    break;
                default:
                    txtVoucherNo.Foreground = Brushes.Black;
                    break;
            }
        }

        /// <summary>
        /// With series INV, separator / and number 12 this yields INV/12; a null or empty series
        /// yields just 12.
        /// </summary>
        public string GetVoucherSeriesNoWithCharacter(string voucherSeries, int voucherNo)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(voucherSeries))
                result = voucherSeries + voucherChar + voucherNo.ToString();
            else
                result = voucherNo.ToString();
            return result;
        }

        /// <summary>
        /// Splits on each character of voucherChar, so INV/12 with / gives INV and 12. A series
        /// that itself contains the separator character yields more than two parts.
        /// </summary>
        public string[] GetVoucherSeriesAndVoucherNoBySpliting(string voucherSeriesNo)
        {
            string[] splitedresult = new string[0];
            splitedresult = voucherSeriesNo.Split(voucherChar.ToCharArray());
            return splitedresult;
        }

        /// <summary>
        /// Joins with no separator, so INV and 12 give INV12.
        /// </summary>
        public string GetVoucherSeriesNoWithOutCharacter(string voucherSeries, int voucherNo)
        {
            return voucherSeries + voucherNo.ToString();
        }

        /// <summary>
        /// Returns one more than the highest stored voucher number. When no rows match, ISNULL
        /// yields 0, so the first number is 1.
        /// </summary>
        public int GetMaxVoucherNo(string vs, int menuItemId)
        {
            int voucherNo = 0;
            XElement xEle = new XElement(
                 "Voucher",
                    new XAttribute("VS", vs),
                    new XAttribute("MenuItemId", menuItemId)
                );
            string result = string.Empty;
            // With this option on, numbering continues across every menu item that shares the
            // series; otherwise the maximum is limited to this menu item.
            if (LoginUserOptions.GenerateContinuesVoucherNoForSameVoucherSeries)
            {
                string query = " Select ISNULL(Max(VN),0)  from dbo.Voucher Where VS IN ('" + EscapeSqlLiteral(vs) + "')";
                result = new GetDataBaseResultHelper().GetResultFromDB(query);
            }
            else
            {
                // The batch also reads the starting VoucherNo from the menu item's advanced series
                // XML. If the stored maximum is below that start, start-1 is returned so the
                // increment below lands exactly on the start: start 100 and maximum 40 return 99,
                // giving 100. If no configuration row exists, @startedVNO is NULL, the test is not
                // true, and the stored maximum is used.
                string query = " Begin "
                 + " Declare @vno as int "
                 + " Set @vno = (Select ISNULL(Max(VN),0)  from dbo.Voucher "
                 + " Where VS IN ('" + EscapeSqlLiteral(vs) + "') "
                 + " And MenuItemId IN (" + menuItemId.ToString() + ")) "
                + " Declare @startedVNO as int "
                + " Set @startedVNO =  "
                + " (Select "
                + " ISNULL(ConfigurationValues.value('(/VoucherSeriesConfiguration/AdvancedVoucherSeries/AdvancedVoucherSeriesData/@VoucherNo)[1]','int'), 0) "
                + " From dbo.VoucherSeriesConfigurationData "
                + " Where MenuItemId IN (" + menuItemId.ToString() + ") ) "
                + " If(@vno!=@startedVNO And @vno < @startedVNO) "
                + " Begin Select @startedVNO-1 End Else Begin Select @vno End "
                + " End ";
                result = new GetDataBaseResultHelper().GetResultFromDB(query);
            }

            // TryParse leaves 0 on non-numeric text, so both a non-numeric and an empty result
            // give voucher number 1.
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out voucherNo);
                voucherNo++;
            }
            else
            {
                voucherNo++;
            }
            return voucherNo;
        }
        /// <summary>
        /// Prefers the XML configuration stored for the menu item; without it, the series comes
        /// from the session menu list or defaultVS. LoginUserSession._vs is appended in every case.
        /// </summary>
        public string GetAdvancedVoucherSeries(GetVSText vst,string defaultVS)
        {
            string vs = string.Empty;

            string result = string.Empty;
            string selectQuery = " Select a.ConfigurationValues "
            + " From dbo.VoucherSeriesConfigurationData a "
            + " Where MenuItemId In (" + vst.Fmdata.MenuItemId.ToString() + ") ";
            result = new GetDataBaseResultHelper().GetResultFromDB(selectQuery);
            if (!string.IsNullOrEmpty(result))
            {
                XElement voucherConfigurationXEle = XElement.Parse(result);
                vs = GetConfiguredAdvancedVoucherSereiesVoucherSeries(vst, voucherConfigurationXEle, defaultVS);
            }
            else
            {
                
                // Only six-digit menu item ids are looked up in the session list, and the first
                // matching entry's VoucherSeries is used.
                if (vst.Fmdata.MenuItemId.ToString().Length == 6)
                {
                    vs = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(vst.Fmdata.MenuItemId)).ToList()[0].VoucherSeries;
                }
                else
                {
                    vs = defaultVS;
                }
            }
            vs = vs + LoginUserSession._vs;
            return vs;
        }
       
        /// <summary>
        /// Falls back to defaultVS when the root has no child elements or the walk yields an empty
        /// series.
        /// </summary>
        private string GetConfiguredAdvancedVoucherSereiesVoucherSeries(GetVSText vst,XElement voucherConfigurationXEle, string defaultVS)
        {
            string vs = string.Empty;
            if (voucherConfigurationXEle != null && voucherConfigurationXEle.HasElements)
            {
                vs = GetAdvancedVoucherSeriesByConfigurationXElement(vst, voucherConfigurationXEle, defaultVS);
            }
            if (!string.IsNullOrEmpty(vs))
            {
               return vs;
            }
            return defaultVS;
        }

        /// <summary>
        /// Walks the grandchildren of the root. Each one whose DefaultVS or AdvanceVS value is
        /// positive overwrites vs, so the last qualifying element in document order wins. DefaultVS
        /// is tested first, so an element carrying both attributes is handled as a default-series
        /// element.
        /// </summary>
        private string GetAdvancedVoucherSeriesByConfigurationXElement(GetVSText vst,XElement voucherConfigurationXEle, string defaultVS)
        {
            string vs = string.Empty;
            foreach (XElement firstLevelXEle in voucherConfigurationXEle.Elements())
            {
                foreach (XElement xele in firstLevelXEle.Elements())
                {
                    if (xele.Attribute("DefaultVS") != null)
                    {
                        int defVS = Convert.ToInt32(xele.Attribute("DefaultVS").Value);
                        if (defVS > 0)
                        {
                            // An empty DefaultVoucherSeries attribute falls back to the caller's
                            // defaultVS.
                            vs = xele.Attribute("DefaultVoucherSeries").Value;
                            if (string.IsNullOrEmpty(vs))
                            {
                                vs = defaultVS;
                            }
                        }
                    }
                    else if (xele.Attribute("AdvanceVS") != null)
                    {
                        int avs = Convert.ToInt32(xele.Attribute("AdvanceVS").Value);
                        if (avs > 0)
                        {
                            vs = AdvancedVoucherSeriesSetting(vst,xele);
                        }
                    }
                }
            }
            return vs;
        }
        /// <summary>
        /// Assembles the series from up to nine parts. Each part is enabled by its Include
        /// attribute, placed by its Sequence attribute, and followed by its own separator.
        /// </summary>
        private string AdvancedVoucherSeriesSetting(GetVSText vst,XElement xele)
        {
            string vs = string.Empty;
            
                
                // Keyed by sequence number, so enabled parts must have distinct sequences; Add
                // throws on a duplicate key.
                Dictionary<int, string> myDict = new Dictionary<int, string>();
               
                // Each Include attribute must exist, because reading .Value of a missing attribute
                // throws. A part's Sequence attribute is read only when that part is enabled.
                int iDefaultVoucherSeries = Convert.ToInt32(xele.Attribute("IncludeDefaultVoucherSeries").Value);
                if (iDefaultVoucherSeries > 0)
                {
                    int sequence = Convert.ToInt32(xele.Attribute("DefaultVoucherSeriesSequence").Value);
                    myDict.Add(sequence, "DefaultVoucherSeries");
                }
            
                int includeUser = Convert.ToInt32(xele.Attribute("IncludeUser").Value);
                if (includeUser > 0)
                {
                    int userSequence = Convert.ToInt32(xele.Attribute("UserSequence").Value);
                    myDict.Add(userSequence,"User"); 
                }
            
                int includeDate = Convert.ToInt32(xele.Attribute("IncludeDate").Value);
                if (includeDate > 0)
                {
                    int dateSequence = Convert.ToInt32(xele.Attribute("DateSequence").Value);
                    myDict.Add(dateSequence, "Date");
                }
            
                int includeBranch = Convert.ToInt32(xele.Attribute("IncludeBranch").Value);
                if (includeBranch > 0)
                {
                    int branchSequence = Convert.ToInt32(xele.Attribute("BranchSequence").Value);
                    myDict.Add(branchSequence, "Branch");
                }
            
                int includePartyOrAccount = Convert.ToInt32(xele.Attribute("IncludePartyOrAccount").Value);
                if (includePartyOrAccount > 0)
                {
                    int partyOrAccountSequence = Convert.ToInt32(xele.Attribute("PartyOrAccountSequence").Value);
                    myDict.Add(partyOrAccountSequence, "PartyOrAccount");
                }
            
                int includeExecutive = Convert.ToInt32(xele.Attribute("IncludeExecutive").Value);
                if (includeExecutive > 0)
                {
                    int executiveSequence = Convert.ToInt32(xele.Attribute("ExecutiveSequence").Value);
                    myDict.Add(executiveSequence, "Executive");
                }
            
                int includeVoucherType = Convert.ToInt32(xele.Attribute("IncludeVoucherType").Value);
                if (includeVoucherType > 0)
                {
                    int voucherTypeSequence = Convert.ToInt32(xele.Attribute("VoucherTypeSequence").Value);
                    myDict.Add(voucherTypeSequence, "VoucherType");
                }
            
                int includeSalesorPurchaseAccount = Convert.ToInt32(xele.Attribute("IncludeSalesorPurchaseAccount").Value);
                if (includeSalesorPurchaseAccount > 0)
                {
                    int salesorPurchaseAccountSequence = Convert.ToInt32(xele.Attribute("SalesorPurchaseAccountSequence").Value);
                    myDict.Add(salesorPurchaseAccountSequence, "SalesorPurchaseAccount");
                }
            
                int includeClass = Convert.ToInt32(xele.Attribute("IncludeClass").Value);
                if (includeClass > 0)
                {
                    int classSequence = Convert.ToInt32(xele.Attribute("ClassSequence").Value);
                    myDict.Add(classSequence, "Class");
                }
                // Parts are appended in ascending sequence order. A separator of None becomes
                // empty, Space<> becomes one space, and any other value is inserted as written.
                // Example: DefaultVoucherSeries with sequence 1, text S and separator -, then
                // Branch with sequence 2, BranchVST B1 and separator None, gives S-B1.
                foreach (KeyValuePair<int, string> pair in myDict.OrderBy(pair => pair.Key))
                {
                    if (pair.Value.Equals("DefaultVoucherSeries"))
                    {
                        string defaultSeparator = xele.Attribute("DefaultVoucherSeriesSeparator").Value;
                        if (defaultSeparator.Equals("None"))
                        {
                            defaultSeparator = string.Empty;
                        }
                        else if (defaultSeparator.Equals("Space<>"))
                        {
                            defaultSeparator = " ";
                        }
                        vs = vs + xele.Attribute("DefaultVoucherSeriesText").Value + defaultSeparator;
                    }
                    else if (pair.Value.Equals("User"))
                    {
                        string userSeparator = xele.Attribute("UserSeparator").Value;
                        if (userSeparator.Equals("None"))
                        {
                            userSeparator = string.Empty;
                        }
                        else if (userSeparator.Equals("Space<>"))
                        {
                            userSeparator =" ";
                        }
                        // The user part comes from the session, not from vst.
                        vs = vs + LoginUserSession._userVoucherSeriesText + userSeparator;
                    }
                    else if (pair.Value.Equals("Date"))
                    {
                        string dateSeparator = xele.Attribute("DateSeparator").Value;
                        if (dateSeparator.Equals("None"))
                        {
                            dateSeparator = string.Empty;
                        }
                        else if (dateSeparator.Equals("Space<>"))
                        {
                            dateSeparator = " ";
                        }

                        string dateFormat = xele.Attribute("DateFormat").Value;
                        // DateFormat is passed as a .NET date format string to vst.Date.ToString.
                        string date = vst.Date.ToString(dateFormat);

                        vs = vs + date + dateSeparator;
                    }
                    else if (pair.Value.Equals("Branch"))
                    {
                        string branchSeparator = xele.Attribute("BranchSeparator").Value;
                        if (branchSeparator.Equals("None"))
                        {
                            branchSeparator = string.Empty;
                        }
                        else if (branchSeparator.Equals("Space<>"))
                        {
                            branchSeparator = " ";
                        }
                        vs = vs + vst.BranchVST + branchSeparator;
                    }
                    else if (pair.Value.Equals("PartyOrAccount"))
                    {
                        string partyorAccSeparator = xele.Attribute("PartyOrAccountSeparator").Value;
                        if (partyorAccSeparator.Equals("None"))
                        {
                            partyorAccSeparator = string.Empty;
                        }
                        else if (partyorAccSeparator.Equals("Space<>"))
                        {
                            partyorAccSeparator = " ";
                        }
                        vs = vs + vst.PartyOrAccountVST + partyorAccSeparator;
                    }
                    else if (pair.Value.Equals("Executive"))
                    {
                        string excSeparator = xele.Attribute("ExecutiveSeparator").Value;
                        if (excSeparator.Equals("None"))
                        {
                            excSeparator = string.Empty;
                        }
                        else if (excSeparator.Equals("Space<>"))
                        {
                            excSeparator = " ";
                        }
                        vs = vs +vst.ExecutiveVST + excSeparator;
                    }
                    else if (pair.Value.Equals("VoucherType"))
                    {
                        string vtSeparator = xele.Attribute("VoucherTypeSeparator").Value;
                        if (vtSeparator.Equals("None"))
                        {
                            vtSeparator = string.Empty;
                        }
                        else if (vtSeparator.Equals("Space<>"))
                        {
                            vtSeparator = " ";
                        }
                        vs = vs + vst.VoucherTypeVST + vtSeparator;
                    }
                    else if (pair.Value.Equals("SalesorPurchaseAccount"))
                    {
                        string sorpSeparator = xele.Attribute("SalesorPurchaseAccountSeparator").Value;
                        if (sorpSeparator.Equals("None"))
                        {
                            sorpSeparator = string.Empty;
                        }
                        else if (sorpSeparator.Equals("Space<>"))
                        {
                            sorpSeparator = " ";
                        }
                        vs = vs + vst.SaleorPurchaseAccountVST + sorpSeparator;
                    }
                    else if (pair.Value.Equals("Class"))
                    {
                        string classSeparator = xele.Attribute("ClassSeparator").Value;
                        if (classSeparator.Equals("None"))
                        {
                            classSeparator = string.Empty;
                        }
                        else if (classSeparator.Equals("Space<>"))
                        {
                            classSeparator = " ";
                        }
                        vs = vs + vst.ClassVST + classSeparator;
                    }
                }
            return vs;
        }

        /// <summary>
        /// Returns the INSERT text without running it. The values are positional, in the Voucher
        /// table's column order: transId, menu item, series, number, session user id, a literal 0,
        /// today's local date as yyyy-MM-dd, and the caller's time string.
        /// </summary>
        public string GetAdvancedVoucherDataXElement(int menuItemId, string vs, int voucherNo, long transId, string time)
        {
            DateTime dt = DateTime.Now;
            string date = dt.ToString("yyyy-MM-dd");
            string insertXEle = "Insert into dbo.Voucher Values("
            + transId.ToString() + ","
            + menuItemId.ToString() + ",'"
            + EscapeSqlLiteral(vs) + "',"
            + voucherNo.ToString() + ","
            + LoginUserSession._userId.ToString() + ","
            + 0.ToString()
            + ",'"
            + date
            + "',"
            + "'" + EscapeSqlLiteral(time) + "'"
            + ")";

            return insertXEle;
        }

        /// <summary>
        /// The three voucher keys are written first, then the stored VoucherSeriesNo is displayed,
        /// so the box shows exactly what the header holds.
        /// </summary>
        internal void SetLastVoucherSeriesMembers(string _voucherSeries, int voucherNo, TransDynamicData headerData, int colorNo)
        {
            AddVoucherMembersToHeaderDict(_voucherSeries, voucherNo, headerData);
            VoucherSeriesDisplay(headerData.GetStringResultOfMember("VoucherSeriesNo"), colorNo);
        }

        /// <summary>
        /// Each key is added if absent or overwritten if present. VoucherNo is stored as an int,
        /// while the other two keys hold strings.
        /// </summary>
        internal void AddVoucherMembersToHeaderDict(string _voucherSeries, int voucherNo, TransDynamicData headerData)
        {
            if (!headerData._MyDict.ContainsKey("VoucherSeriesNo"))
            {
                headerData._MyDict.Add("VoucherSeriesNo", GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo));
            }
            else
            {
                headerData._MyDict["VoucherSeriesNo"] = GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            }
            if (!headerData._MyDict.ContainsKey("VoucherSeries"))
            {
                headerData._MyDict.Add("VoucherSeries", _voucherSeries);
            }
            else
            {
                headerData._MyDict["VoucherSeries"] = _voucherSeries;
            }
            if (!headerData._MyDict.ContainsKey("VoucherNo"))
            {
                headerData._MyDict.Add("VoucherNo", voucherNo);
            }
            else
            {
                headerData._MyDict["VoucherNo"] = voucherNo;
            }
        }
        /// <summary>
        /// Unlike AddVoucherMembersToHeaderDict, this writes through AddMemberToDict with a String
        /// type tag on all three members and displays the composed string directly.
        /// </summary>
        internal void AddVSMembersToDict(string _voucherSeries, int voucherNo, FTransDynamicData headerData, int colorNo)
        {
            string voucherSeriesNo = GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

            headerData.AddMemberToDict("VoucherSeriesNo", FDataTypes.String.ToString(), voucherSeriesNo);
            headerData.AddMemberToDict("VoucherSeries", FDataTypes.String.ToString(), _voucherSeries);
            headerData.AddMemberToDict("VoucherNo", FDataTypes.String.ToString(), voucherNo);
            VoucherSeriesDisplay(voucherSeriesNo, colorNo);
        }

        /// <summary>
        /// Empty session code ids fall back to 100 and 10. They are spliced in unquoted, so they
        /// must be numeric text. An empty or non-numeric result returns 0.
        /// </summary>
        public long GetMaxTransId(long branchId)
        {
            long result = 0;
            string lCodeId = LoginUserSession._lCodeId;
            if(string.IsNullOrEmpty(lCodeId)) lCodeId = "100";
            string userCodeId = LoginUserSession._userCodeId;
            if (string.IsNullOrEmpty(userCodeId)) userCodeId = "10";
            string query = "Select dbo.GetMaxTransId(" + lCodeId + " , " + branchId.ToString() + " , " + userCodeId + ") ";
            string strResult = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(strResult))
            {
                long.TryParse(strResult, out result);
            }
            return result;
        }

        /// <summary>
        /// Uses the same fallbacks and parsing as GetMaxTransId, but calls dbo.GetMaxPendingId.
        /// </summary>
        public long GetMaxPendingId(long branchId)
        {
            long result = 0;
            string lCodeId = LoginUserSession._lCodeId;
            if (string.IsNullOrEmpty(lCodeId)) lCodeId = "100";
            string userCodeId = LoginUserSession._userCodeId;
            if (string.IsNullOrEmpty(userCodeId)) userCodeId = "10";
            string query = "Select dbo.GetMaxPendingId(" + lCodeId + " , " + branchId.ToString() + " , " + userCodeId + ") ";
            string strResult = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(strResult))
            {
                long.TryParse(strResult, out result);
            }
            return result;
        }

        /// <summary>
        /// A branch id of zero or less returns 0 without a query. Otherwise the branch code drives
        /// the TransId prefix search, and Convert.ToInt64 throws if the returned text is not
        /// numeric.
        /// </summary>
        public long GetTransIdForARequiredBranchAndUserId(long branchId)
        {
            int branchCodeId = 0;
            long transId = 0;
            if (branchId > 0)
            {
                branchCodeId = GetBranchCodeForRequiredBranch(branchId);
                transId = Convert.ToInt64(GetTransIdByRequiredUserAndBranch(branchCodeId));
            }
            return transId;
        }
        public string GetTransIdByRequiredUserAndBranch(int branchCodeId)
        {
            string result = string.Empty;
            // The prefix joins the session code id, the branch code and the user code id as text,
            // so 1, 2 and 3 give 123; the LIKE then matches TransIds that start with it. When the
            // helper returns empty, the prefix followed by seven zeros is returned.
            string transIdStr = LoginUserSession._lCodeId + branchCodeId.ToString() + LoginUserSession._userCodeId;
            string qry = " select Max(TransId) as TransId from  dbo.TransId where TransId like '" + EscapeSqlLiteral(transIdStr) + "%'";
            string strResult = new GetDataBaseResultHelper().GetResultFromDB(qry);
            if (!string.IsNullOrEmpty(strResult))
            {
                result = strResult;
            }
            else
            {
                result = transIdStr + "0000000";
            }
            return result;
        }
        /// <summary>
        /// Checks the session's required-branch list first and queries dbo.MstBranchId by MstId
        /// only when no entry matches. Any exception, a missing result or a non-numeric result
        /// leaves the code at 0.
        /// </summary>
        private int GetBranchCodeForRequiredBranch(long branchId)
        {
            int branchCodeId = 0;
            try
            {
                UserRequiredBranchesData[] ubm = LoginUserSession._userRequiredBranchesList.Where(x => x.BranchId.Equals(branchId)).ToArray();
                if (ubm != null && ubm.Count() > 0)
                {
                    branchCodeId = ubm[0].BranchCodeId;
                }
                else
                {
                    string qry = " Select BranchId From dbo.MstBranchId a Where a.MstId = " + branchId.ToString();
                    string strResult = new GetDataBaseResultHelper().GetResultFromDB(qry);
                    if (!string.IsNullOrEmpty(strResult))
                    {
                        int.TryParse(strResult, out branchCodeId);
                    }
                }
            }
            catch (Exception)
            {
            }
            return branchCodeId;
        }

    }
}
