/*
 * Builds the XML filter documents a day-end report request is sent with, and turns the XML rows
 * that come back into DayEndReportData objects with a totals row. The constructor loads cash
 * accounts, products and users once, and the GetComboCheckBox methods copy those master lists into
 * selectable entries for the filter UI. The XML builders read the dates on _summaryData and the
 * Selected flags on the combo lists. When nothing is ticked, they fall back to the full master
 * lists. GetReportDataList parses each returned row by reflection, and SummaryData and
 * UpdateSummaryData then write totals into that same _summaryData, so one object carries both the
 * filter dates and the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;


using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;



namespace PrivoLia
{
    public class SMDayEndReportViewModel
    {
        /// <summary>
        /// Single totals row, which is also where the XML builders read FromDateAsyyyyMMdd and
        /// ToDateAsyyyyMMdd. SummaryData and UpdateSummaryData overwrite its properties in place
        /// rather than replacing the object.
        /// </summary>
        public DayEndReportData _summaryData;
        /// <summary>
        /// Detail rows for the report grid; this class only creates the list and never fills it.
        /// </summary>
        public List<DayEndReportData> _reportDataSource;
        /// <summary>
        /// Holds exactly one item, the _summaryData instance, so anything bound to this list sees
        /// totals written into _summaryData.
        /// </summary>
        public List<DayEndReportData> _summaryDataSource;

        private VoucherDataHelper voucherDataHelper;

        public List<PartyMstData> PartyList;
        public List<CommonMstData> BranchList;
        /// <summary>
        /// The initializer's list is replaced by the database load in the constructor.
        /// </summary>
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();
        private TalleTor.Helpers.ListHelper lh;
        private TrailVersionHelper tvh;

        /// <summary>
        /// Never assigned in the constructor; it must be set before GetXElementForOpeningBalance,
        /// GetXElementForSales or GetXelementForUserData, because calling Where on a null list
        /// throws ArgumentNullException.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        /// <summary>
        /// The constructor sets this to an empty list. An empty list has no Selected entries, so
        /// the builders then emit every account in CashAccountList.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxAccountList;

        public List<CommonMstData> ProductsListOnlyInventorys;
        public List<CommonMstData> UserList;

        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxUsersList;
        #region Constructor
        public SMDayEndReportViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new DayEndReportData();
            _reportDataSource = new List<DayEndReportData>();
            _summaryDataSource = new List<DayEndReportData>();
            // Adds the same reference, not a copy, so later totals written to _summaryData show
            // through this list.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            // Cash accounts are loaded once here. GetComboCheckBoxAccountList and the builders'
            // no-selection fallback both read this list, so it decides what an empty account
            // selection expands to.
            CashAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, LandevelEnums.MasterType.Account);
            ComboCheckBoxAccountList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            // Starts empty; unless something assigns BranchList, GetComboCheckBoxBranchList
            // returns no entries and the no-selection fallback writes no BranchesData elements.
            BranchList = new List<CommonMstData>();
            ProductsListOnlyInventorys = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.ProductsRawMatsInventory, TalleTor.LandevelEnums.MasterType.Product);
            // Depends on LoginUserSession, so the session must be populated before this view model
            // is constructed.
            UserList = GetUserList();
            ComboCheckBoxUsersList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
           
        }
        public List<CommonMstData> GetUserList()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            // Role id 1 gets every session master whose TypeId equals the UserRole type, plus an
            // entry with id 1 named Administrator inserted at index 0. Any other role sees only
            // its own user id and name.
            if (TalleTor.Constants.LoginUserSession._userRoleId == 1)
            {
                list = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.UserRole))).ToList();
                CommonMstData UserAdmin = new CommonMstData(1, "Administrator");
                list.Insert(0, UserAdmin);
            }
            else
            {
                list.Add(new CommonMstData(LoginUserSession._userId, LoginUserSession._userName));
            }
            return list;
        }

        /// <summary>
        /// Creates new ReportSelectionCommonMstData objects, so ticking Selected on them never
        /// changes UserList. Id, Name, TypeId and GroupId are carried over.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxUsersList()
        {
            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> list = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            foreach (CommonMstData u in UserList)
            {
                var b = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(u.Id, u.Name);
                b.TypeId = u.TypeId;
                b.GroupId = u.GroupId;
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// Same mapping as the user list, built from CashAccountList.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> list = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            foreach (CommonMstData u in CashAccountList)
            {
                var b = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(u.Id, u.Name);
                b.TypeId = u.TypeId;
                b.GroupId = u.GroupId;
                list.Add(b);
            }
            return list;
        }
        /// <summary>
        /// Unlike the user and account versions, only Id and Name are copied, so TypeId and GroupId
        /// keep their defaults.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> list = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            foreach (CommonMstData u in BranchList)
            {
                var b = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(u.Id, u.Name);
                list.Add(b);
            }
            return list;
        }
        #endregion

        #region Report Filters

        /// <summary>
        /// Produces ReportData with a single Options child carrying MenuItemId, the two date
        /// strings as given (no formatting is applied) and the logged-in user id. An int argument
        /// binds to this overload, while a long binds to the productId overload further down.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement voucherData = new XElement("ReportData",
                          new XElement("Options",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("UserId", LoginUserSession._userId)
                         ));
            return voucherData;
        }


        /// <summary>
        /// Same attribute pattern as GetReportFilterXElement, but the root is VoucherData, the
        /// child is PendingVouchersData, and PendingTypeId takes the place of MenuItemId.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement voucherData = new XElement("VoucherData",
                          new XElement("PendingVouchersData",
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("PendingTypeId", pendingTypeId),
                              new XAttribute("UserId", LoginUserSession._userId)
                         ));
            return voucherData;
        }

        /// <summary>
        /// Writes one BranchesData child per branch and one CashAccountsData child per account
        /// under Options. Ticked entries win; with none ticked, every entry of the master list is
        /// used. For example, 3 branches with none ticked give 3 BranchesData elements, while
        /// ticking one gives just that one.
        /// </summary>
        public XElement GetXElementForOpeningBalance()
        {
            XElement ReportDataXEle = new XElement("ReportData");
            XElement OptionsXEle = new XElement("Options",
                            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd));

            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> SelectedItemsList1 = ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
            if (SelectedItemsList1 != null && SelectedItemsList1.Count > 0)
            {
                foreach (CommonMstData u in SelectedItemsList1)
                {
                    var _XEle = new XElement("BranchesData",
                      new XAttribute("BranchId", u.Id));
                    OptionsXEle.Add(_XEle);
                }

            }
            else
            {
                foreach (CommonMstData u in this.BranchList)
                {
                    var _XEle = new XElement("BranchesData",
                          new XAttribute("BranchId", u.Id));
                    OptionsXEle.Add(_XEle);
                }
            }

            // Accounts are decided separately from branches, so ticking a branch does not limit
            // which accounts are written.
            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> SelectedItemsList3 = ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
            if (SelectedItemsList3 != null && SelectedItemsList3.Count > 0)
            {
                foreach (CommonMstData u in SelectedItemsList3)
                {
                    var _XEle = new XElement("CashAccountsData",
                      new XAttribute("CashAccountId", u.Id));
                    OptionsXEle.Add(_XEle);
                }

            }
            else
            {
                foreach (CommonMstData u in this.CashAccountList)
                {
                    var _XEle = new XElement("CashAccountsData",
                          new XAttribute("CashAccountId", u.Id));
                    OptionsXEle.Add(_XEle);
                }
            }


            ReportDataXEle.Add(OptionsXEle);
            return ReportDataXEle;
        }

        /// <summary>
        /// Same branch and account expansion as GetXElementForOpeningBalance, with MenuItemId added
        /// as the first attribute on Options.
        /// </summary>
        public XElement GetXElementForSales(int menuItemId)
        {
            XElement ReportDataXEle = new XElement("ReportData");
            XElement OptionsXEle = new XElement("Options",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd));

            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> SelectedItemsList1 = ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
            if (SelectedItemsList1 != null && SelectedItemsList1.Count > 0)
            {
                foreach (CommonMstData u in SelectedItemsList1)
                {
                    var _XEle = new XElement("BranchesData",
                      new XAttribute("BranchId", u.Id));
                    OptionsXEle.Add(_XEle);
                }

            }
            else
            {
                foreach (CommonMstData u in this.BranchList)
                {
                    var _XEle = new XElement("BranchesData",
                          new XAttribute("BranchId", u.Id));
                    OptionsXEle.Add(_XEle);
                }
            }

            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> SelectedItemsList3 = ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
            if (SelectedItemsList3 != null && SelectedItemsList3.Count > 0)
            {
                foreach (CommonMstData u in SelectedItemsList3)
                {
                    var _XEle = new XElement("CashAccountsData",
                      new XAttribute("CashAccountId", u.Id));
                    OptionsXEle.Add(_XEle);
                }
            }
            else
            {
                foreach (CommonMstData u in this.CashAccountList)
                {
                    var _XEle = new XElement("CashAccountsData",
                          new XAttribute("CashAccountId", u.Id));
                    OptionsXEle.Add(_XEle);
                }
            }

            ReportDataXEle.Add(OptionsXEle);
            return ReportDataXEle;
        }


        /// <summary>
        /// The root carries only the from date as Date. Options, with its own FromDate, ToDate and
        /// branch list, is added only when at least one branch is ticked; with no ticks the result
        /// is just the UserData element.
        /// </summary>
        public XElement GetXelementForUserData()
        {
            XElement ReportDataXEle = new XElement("UserData",
              new XAttribute("Date", _summaryData.FromDateAsyyyyMMdd));
           
            List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> SelectedItemsList1 = ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
            if (SelectedItemsList1 != null && SelectedItemsList1.Count > 0)
            {
                XElement OptionsXEle = new XElement("Options",
                           new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                           new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd));
                // Index 0 is safe here because at least one entry is selected, so the list is
                // non-empty. If the first entry is ticked, every branch from BranchList is written
                // and any other ticks are ignored.
                if (ComboCheckBoxBranchList[0].Selected == true)
                {
                    foreach (CommonMstData u in this.BranchList)
                    {
                        var _XEle = new XElement("BranchesData",
                              new XAttribute("BranchId", u.Id));
                        OptionsXEle.Add(_XEle);
                    }
                }
                else
                {
                    foreach (CommonMstData u in SelectedItemsList1)
                    {
                        var _XEle = new XElement("BranchesData",
                          new XAttribute("BranchId", u.Id));
                        OptionsXEle.Add(_XEle);
                    }
                }
                ReportDataXEle.Add(OptionsXEle);
            }
            return ReportDataXEle;
        }



        /// <summary>
        /// Totals columns flagged in the grid layout by summing the matching property over all rows
        /// into _summaryData. For example, Binding="Amount" with rows of 10 and 20.5 stores 30.5. A
        /// null property value converts to 0 in the sum.
        /// </summary>
        public void SummaryData(List<DayEndReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            

            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are examined; attributes on its direct children
                // are never read.
                foreach (var xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // Total must parse as an integer or Convert.ToInt32 throws; only the value
                        // 1 marks a column for summing.
                        int total = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string binding = xele.Attribute("Binding").Value;
                                // A Binding that names no public property of DayEndReportData is
                                // skipped silently. A matching property must be decimal-typed,
                                // because SetValue is handed a decimal sum.
                                var _prop = _summaryData.GetType().GetProperty(binding);
                                if (_prop != null)
                                {
                                    _summaryData.GetType().GetProperty(binding).SetValue(_summaryData,
                                                  list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs after the column sums, and also when bodyXEle is null, with _summaryData as the
            // object to fill.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }


        public List<DayEndReportData> UpdateBalances(List<DayEndReportData> list)
        {
            foreach (var item in list)
            {
            }
            return list;
        }
        #endregion


        /// <summary>
        /// Same ReportData/Options shape as the menu-item overload, with ProductId in place of
        /// MenuItemId.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement voucherData = new XElement("ReportData",
                          new XElement("Options",
                              new XAttribute("ProductId", productId),
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("UserId", LoginUserSession._userId)
                         ));
            return voucherData;
        }
       
        /// <summary>
        /// Only the formula-driven totals; unlike SummaryData, no Total/Binding column sums are
        /// computed first.
        /// </summary>
        public void UpdateSummaryData(List<DayEndReportData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Produces one DayEndReportData per direct child of dataXEle, in document order; an
        /// element with no children gives an empty list.
        /// </summary>
        public List<DayEndReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DayEndReportData> list = new List<DayEndReportData>();
            int i = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                var DayEndReportData = GetReportDataXeles(xele);
                i++;
                list.Add(DayEndReportData);
            }
            return list;
        }
        /// <summary>
        /// For each child element this takes ceil(RejectedQty / SizeQtyRate) and returns the
        /// largest of those values. For example, 25/10 gives 3 and 12/10 gives 2, so the result is
        /// 3. A null or childless element returns 0, and a SizeQtyRate of 0 throws
        /// DivideByZeroException.
        /// </summary>
        private decimal GetRejectedNoofPacks(XElement xele)
        {
            decimal maxVal = 0;
            List<decimal> Packs = new List<decimal>();
            decimal NoofPacks;
            if (xele != null && xele.HasElements)
            {
                foreach (XElement b in xele.Elements())
                {
                    NoofPacks = Math.Ceiling((Convert.ToDecimal(b.Attribute("RejectedQty").Value) /
                            Convert.ToDecimal(b.Attribute("SizeQtyRate").Value)));
                    Packs.Add(NoofPacks);
                }
            }
            var max = Packs.OrderByDescending(x => x);
            decimal totalPacks = 0;
            if (Packs != null && Packs.Count > 0)
            {
                totalPacks = max.First();
            }
            else totalPacks = maxVal;
            return totalPacks;
        }

        /// <summary>
        /// Maps element attributes onto DayEndReportData by matching each public property name to
        /// an attribute of the same name. The match is case-sensitive, as XML names are. Missing or
        /// empty attributes leave the property at its default.
        /// </summary>
        public DayEndReportData GetReportDataXeles(XElement xele)
        {
            DayEndReportData repData = new DayEndReportData();
            PropertyInfo[] gridColumnBindNamesArray = repData.GetType().GetProperties();
            List<XElement> columnsXEleList = new List<XElement>();

            foreach (PropertyInfo columnInfo in gridColumnBindNamesArray)
            {
                columnsXEleList.Add(xele);
                if (xele.Attribute(columnInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(columnInfo.Name).Value))
                    {
                        // The type is matched on its short name. A nullable decimal reports
                        // Nullable`1 and matches no branch, so types not listed below are left
                        // unset.
                        string dataType = columnInfo.PropertyType.Name.ToString();
                        if (dataType.Equals("Decimal"))
                        {
                            // Numeric text is parsed with the current culture, so the decimal
                            // separator in the XML must follow the culture of the running thread.
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                                Convert.ToDecimal(xele.Attribute(columnInfo.Name).Value), null);
                        }
                        else if (dataType.Equals("Int32"))
                        {
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                                Convert.ToInt32(xele.Attribute(columnInfo.Name).Value), null);
                        }

                        else if (dataType.Equals("CommonMstData"))
                        {
                            // Reference-typed columns arrive as names and are resolved through
                            // ListHelper lookups by name rather than by id.
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                 lh.GetCommonMstDataByMstName(xele.Attribute(columnInfo.Name).Value), null);
                        }
                        else if (dataType.Equals("PartyMstData"))
                        {
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                 lh.GetPartyMstDataByPartyName(xele.Attribute(columnInfo.Name).Value), null);
                        }
                        else if (dataType.Equals("ItemMstData"))
                        {
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                 lh.GetItemMstDataByItemName(xele.Attribute(columnInfo.Name).Value), null);
                        }
                        else if (dataType.Equals("String"))
                        {
                            repData.GetType().GetProperty(columnInfo.Name).SetValue(repData,
                                                xele.Attribute(columnInfo.Name).Value, null);
                        }
                    }
                }
            }
            return repData;
        }

    }
}
