/*
 * Builds the XML option elements that describe a day-end closing report request from branch and
 * cash-account selections and a date range. The constructor loads the cash accounts from the
 * database, and BranchList stays empty until a caller assigns it. The two GetComboCheckBox methods
 * turn these master lists into selectable lists headed by an "All" entry with id 0. Once those
 * lists are assigned to the ComboCheckBox fields and entries are ticked, each GetXElement method
 * reads the ticks and the dates in _summaryData to write BranchesData and CashAccountsData ids
 * under an Options element. The methods differ in the attributes they write, whether they need a
 * ticked branch and whether they include accounts.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Holds the state for one report screen as public fields: the master lists, the selectable
    /// lists built from them, and the shared date summary that the XML builders read.
    /// </summary>
    public class DayEndClosingReportViewModel
    {

        /// <summary>
        /// This is the same object the constructor places in _summaryDataSource, so dates set
        /// through that list are the dates every builder writes.
        /// </summary>
        public DayEndClosingReportData _summaryData;
        public List<DayEndClosingReportData> _reportDataSource, _summaryDataSource;
        public List<PrivoLia.CommonMstData> BranchList;
        public List<PrivoLia.CommonMstData> CashAccountList = new List<PrivoLia.CommonMstData>();

        private TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// Index 0 of each list must be the "All" entry, because every builder tests [0].Selected
        /// to choose between all master ids and only the ticked ones. The constructor does not set
        /// ComboCheckBoxBranchList, so it must be assigned, for example from
        /// GetComboCheckBoxBranchList, before any builder except GetXElementForDenomination runs.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList, ComboCheckBoxAccountList;
        public DayEndClosingReportViewModel()
        {

            lh = new TalleTor.Helpers.ListHelper();
            _summaryData = new DayEndClosingReportData();
            _reportDataSource = new List<DayEndClosingReportData>();
            _summaryDataSource = new List<DayEndClosingReportData>();
            // The list holds the instance itself, so the list entry and _summaryData stay in step.
            _summaryDataSource.Add(_summaryData);
            // Loads the cash-account masters through ListHelper for the cash accounts group with
            // master type EXPENSES. The result replaces the empty list from the field initializer.
            CashAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, TalleTor.LandevelEnums.MasterType.EXPENSES);
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            BranchList = new List<PrivoLia.CommonMstData>();
        }
        /// <summary>
        /// Returns a new list with the "All" entry first, then one entry per BranchList item in the
        /// same order. The local list shadows the field of the same name, so the caller must assign
        /// the result to ComboCheckBoxBranchList. With an empty BranchList the result holds only
        /// "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            // Id 0 marks the "All" entry, and the builders rely on it sitting at index 0.
            ComboCheckBoxBranchList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData item in BranchList)
            {
                ReportSelectionCommonMstData mstData = new ReportSelectionCommonMstData(item.Id, item.Name);
                ComboCheckBoxBranchList.Add(mstData);
            }
            return ComboCheckBoxBranchList;
        }
        /// <summary>
        /// Works like GetComboCheckBoxBranchList over CashAccountList, and also copies TypeId and
        /// GroupId onto each entry. The result must likewise be assigned to the field by the
        /// caller.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxAccountList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData item in CashAccountList)
            {
                ReportSelectionCommonMstData mstData = new ReportSelectionCommonMstData(item.Id, item.Name);
                mstData.TypeId = item.TypeId;
                mstData.GroupId = item.GroupId;
                ComboCheckBoxAccountList.Add(mstData);
            }
            return ComboCheckBoxAccountList;
        }

        /// <summary>
        /// Returns ReportData holding one Options element with MenuItemId and the date range. When
        /// no branch is ticked, it returns an empty ReportData, and any ticked accounts are
        /// ignored.
        /// </summary>
        public XElement GetXElementForSales(int menuItemId)
        {
            XElement ReportData = new XElement("ReportData");
            // ToList never returns null here, so the count test is the real guard. A null
            // ComboCheckBoxBranchList would throw at this line.
            List<ReportSelectionCommonMstData> checkedList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (checkedList != null && checkedList.Count > 0)
            {
                XElement X_Options = new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd)

                    );
                // If "All" is ticked, every BranchList id is written instead of the ticked
                // entries, so id 0 never reaches the XML. For example, with BranchList ids 3 and
                // 5, ticking "All" gives BranchId 3 and 5, even if 5 is also ticked, while ticking
                // only 5 gives just 5.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData branch in BranchList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                else
                {
                    // "All" is unticked in this branch, so the checked list holds only real branch
                    // ids, written in list order.
                    foreach (ReportSelectionCommonMstData branch in checkedList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                //Cash Accounts
                List<ReportSelectionCommonMstData> checkedAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                // Accounts are optional: with none ticked, Options carries only branch children. A
                // ticked "All" expands to every CashAccountList id, the same way as for branches.
                if (checkedAccountList != null && checkedAccountList.Count > 0)
                {
                    if (ComboCheckBoxAccountList[0].Selected)
                    {
                        foreach (CommonMstData Account in CashAccountList)
                        {
                            XElement x_AccountData = new XElement("CashAccountsData",
                                new XAttribute("CashAccountId", Account.Id)
                                );
                            X_Options.Add(x_AccountData);
                        }
                    }
                    else
                    {
                        foreach (ReportSelectionCommonMstData Account in checkedAccountList)
                        {
                            XElement x_AccountData = new XElement("CashAccountsData",
                                new XAttribute("CashAccountId", Account.Id)
                                );
                            X_Options.Add(x_AccountData);
                        }
                    }
                }
                // Options is attached only inside the branch check, which is why an empty branch
                // selection yields a bare ReportData.
                ReportData.Add(X_Options);
            }
            return ReportData;
        }
        /// <summary>
        /// Same as GetXElementForSales, except that Options carries no MenuItemId and no menu item
        /// is passed in.
        /// </summary>
        public XElement GetXElementForOpeningBalance()
        {
            XElement ReportData = new XElement("ReportData");
            List<ReportSelectionCommonMstData> checkedList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (checkedList != null && checkedList.Count > 0)
            {
                XElement X_Options = new XElement("Options",
                    new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd)
                    );
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData branch in BranchList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData branch in checkedList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                //Cash Accounts
                List<ReportSelectionCommonMstData> checkedAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                if (checkedAccountList != null && checkedAccountList.Count > 0)
                {
                    if (ComboCheckBoxAccountList[0].Selected)
                    {
                        foreach (CommonMstData Account in CashAccountList)
                        {
                            XElement x_AccountData = new XElement("CashAccountsData",
                                new XAttribute("CashAccountId", Account.Id)
                                );
                            X_Options.Add(x_AccountData);
                        }
                    }
                    else
                    {
                        foreach (ReportSelectionCommonMstData Account in checkedAccountList)
                        {
                            XElement x_AccountData = new XElement("CashAccountsData",
                                new XAttribute("CashAccountId", Account.Id)
                                );
                            X_Options.Add(x_AccountData);
                        }
                    }
                }
                ReportData.Add(X_Options);
            }
            return ReportData;
        }

        /// <summary>
        /// Unlike GetXElementForOpeningBalance, this always writes Options, and MenuItemId is fixed
        /// to the integer value of MenuItemId.CashVoucher. Branch and account children are added
        /// independently, so with nothing ticked the result still holds Options with the dates
        /// alone.
        /// </summary>
        public XElement GetXElementForOpeningBalanceNew()
        {
            XElement ReportData = new XElement("ReportData");

            XElement X_Options = new XElement("Options",
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CashVoucher)));

            List<ReportSelectionCommonMstData> checkedList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (checkedList != null && checkedList.Count > 0)
            {
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData branch in BranchList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData branch in checkedList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }

            }
            //Cash Accounts
            List<ReportSelectionCommonMstData> checkedAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
            // The account section here runs whether or not a branch was ticked, so accounts can
            // appear without any BranchesData.
            if (checkedAccountList != null && checkedAccountList.Count > 0)
            {
                if (ComboCheckBoxAccountList[0].Selected)
                {
                    foreach (CommonMstData Account in CashAccountList)
                    {
                        XElement x_AccountData = new XElement("CashAccountsData",
                            new XAttribute("CashAccountId", Account.Id)
                            );
                        X_Options.Add(x_AccountData);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData Account in checkedAccountList)
                    {
                        XElement x_AccountData = new XElement("CashAccountsData",
                            new XAttribute("CashAccountId", Account.Id)
                            );
                        X_Options.Add(x_AccountData);
                    }
                }
            }

            ReportData.Add(X_Options);
            return ReportData;
        }
        /// <summary>
        /// Writes only the menu item and the date range. Branch and account selections are not
        /// read, so this works even before ComboCheckBoxBranchList is assigned.
        /// </summary>
        public XElement GetXElementForDenomination(int menuItemId)
        {
            XElement ReportData = new XElement("ReportData");
            XElement X_Options = new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd)


                );
            ReportData.Add(X_Options);
            return ReportData;
        }

        /// <summary>
        /// Uses a UserData root whose Date attribute is the from-date only. The nested Options
        /// repeats both dates and lists branches but never cash accounts, and it is left out when
        /// no branch is ticked.
        /// </summary>
        public XElement GetXelementForUserData()
        {
            XElement ReportData = new XElement("UserData",
                new XAttribute("Date", _summaryData.FromDateAsyyyyMMdd));
            List<ReportSelectionCommonMstData> checkedList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (checkedList != null && checkedList.Count > 0)
            {
                XElement X_Options = new XElement("Options",
                    new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd)
                    );
                // A ticked "All" expands to every BranchList id, as in the other builders.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData branch in BranchList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData branch in checkedList)
                    {
                        XElement x_branchData = new XElement("BranchesData",
                            new XAttribute("BranchId", branch.Id)
                            );
                        X_Options.Add(x_branchData);
                    }
                }
                ReportData.Add(X_Options);
            }
            return ReportData;
        }
    }
}
