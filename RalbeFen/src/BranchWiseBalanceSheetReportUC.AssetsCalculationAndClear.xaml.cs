/*
 * Prepares the data for a branch-wise balance sheet report. It rolls asset figures up the account
 * tree, fetches one selected branch's opening control-account balance from a stored procedure,
 * fills the grid's data source from the liability and asset rows in a detailed or filtered summary
 * form, and resets the screen. The methods share the form's assetsList, liabilitiesList,
 * _viewModel._reportDataSource, the branch combo list and the dpAsAt date picker. The roll-up
 * writes its totals back into the rows of assetsList, so it must run before a filling method adds
 * those rows to the data source.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        #region Methods
        /// <summary>
        /// Rolls asset figures up from the leaves to the CURRENT_ASSETS row(s). Each child subtree
        /// is finished first, and only then are the parent's eight totals summed.
        /// </summary>
        public void AssetsParentDataCalculationProcess()
        {
            // Works only on group 1 rows, on ids strictly between 3 and 10000, and on group 0 rows
            // hung directly under CURRENT_ASSETS. For example, an id of 3 or 10000 passes only
            // through the group conditions.
            List<BalanceSheetReportData> ApplicableList = assetsList.Where(x => x.AssetsAccount.GroupId == 1 || (x.AssetsAccount.Id > 3 && x.AssetsAccount.Id < 10000) || (x.AssetsAccount.GroupId == 0 && x.AssetsAccount.ParentId.Equals((int)LandevelEnums.MstTypeId.CURRENT_ASSETS))).ToList();
            // The roll-up starts only from rows whose own id is CURRENT_ASSETS. If there are none,
            // nothing is changed.
            List<BalanceSheetReportData> ParentList = ApplicableList.Where(x => x.AssetsAccount.Id.Equals((int)LandevelEnums.MstTypeId.CURRENT_ASSETS)).ToList();

            foreach (BalanceSheetReportData parentItem in ParentList)
            {
                List<BalanceSheetReportData> childList = ApplicableList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    // The recursion must come before the sums below, because the sums read the
                    // children's figures after they have been recomputed.
                    AssetsChildItemsCalculationProcess(parentItem, childList, ApplicableList);
                }

                // Children are taken from the full assetsList, not from ApplicableList, so rows
                // that the filter dropped still count toward the parent. For example, two children
                // with AssetsTotal 300 and 200 give the parent an AssetsTotal of 500.
                List<BalanceSheetReportData> applicableChildList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                parentItem.AssetsBalance = applicableChildList.Sum(x => x.AssetsBalance);
                parentItem.AssetsTotal = applicableChildList.Sum(x => x.AssetsTotal);
                parentItem.AssetsTotalInCC = applicableChildList.Sum(x => x.AssetsTotalInCC);
                parentItem.AssetsDebit = applicableChildList.Sum(x => x.AssetsDebit);
                parentItem.AssetsDebitInCC = applicableChildList.Sum(x => x.AssetsDebitInCC);
                parentItem.AssetsCredit = applicableChildList.Sum(x => x.AssetsCredit);
                parentItem.AssetsCreditInCC = applicableChildList.Sum(x => x.AssetsCreditInCC);
                parentItem.AssetsBalanceInCC = applicableChildList.Sum(x => x.AssetsBalanceInCC);
            }

        }

        /// <summary>
        /// Depth-first pass over one level of children. It recurses into each child's own children
        /// and then overwrites that child's figures from them. The parentItem argument is not read.
        /// </summary>
        private void AssetsChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                // Inactive rows are neither recursed into nor recomputed. Their stored figures
                // still reach the parent's sums, because those sums read assetsList without an
                // Inactive check.
                if (item.AssetsAccount.Inactive == 0)
                {
                    List<BalanceSheetReportData> checkingList = list.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                    if (checkingList != null && checkingList.Count > 0)
                    {
                        AssetsChildItemsCalculationProcess(item, checkingList, list);
                    }
                    else
                    {
                        // A row with no ParentId children falls back to rows with ParentId 0 whose
                        // TypeId equals its id. This links type-level accounts to their member
                        // accounts.
                        checkingList = list.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                        if (checkingList != null && checkingList.Count > 0)
                        {
                            AssetsChildItemsCalculationProcess(item, checkingList, list);
                        }
                    }

                    List<BalanceSheetReportData> applicableChildList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                    // Applies the same ParentId-then-TypeId fallback to the full assetsList when
                    // choosing the rows to sum.
                    if (applicableChildList != null && applicableChildList.Count == 0)
                    {
                        applicableChildList = assetsList.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                    }

                    // Direct children of CURRENT_ASSETS keep their own balance and put the
                    // children's balance sum into the Total columns instead.
                    if (item.AssetsAccount.ParentId == Convert.ToInt32(LandevelEnums.MstTypeId.CURRENT_ASSETS))
                    {
                        if (applicableChildList != null && applicableChildList.Count > 0)
                        {
                            item.AssetsTotal = applicableChildList.Sum(x => x.AssetsBalance);
                            item.AssetsTotalInCC = applicableChildList.Sum(x => x.AssetsBalanceInCC);
                        }
                        else
                        {
                            // A leaf directly under CURRENT_ASSETS moves its balance into Total
                            // and zeroes Balance. For example, Balance 500 becomes Total 500 and
                            // Balance 0, so the parent's summed Balance gets 0 and its summed
                            // Total gets 500 from it.
                            item.AssetsTotal = item.AssetsBalance;
                            item.AssetsBalance = 0;
                            item.AssetsTotalInCC = item.AssetsBalanceInCC;
                            item.AssetsBalanceInCC = 0;
                        }
                    }
                    else if (applicableChildList != null && applicableChildList.Count > 0)
                    {
                        // Deeper levels overwrite their balance with the children's sum. A leaf
                        // keeps its own balance.
                        item.AssetsBalance = applicableChildList.Sum(x => x.AssetsBalance);
                        item.AssetsBalanceInCC = applicableChildList.Sum(x => x.AssetsBalanceInCC);
                    }

                    // Debit and credit are always replaced by the children's sums. For a row with
                    // no children the list is empty, so these four figures become 0.
                    item.AssetsDebit = applicableChildList.Sum(x => x.AssetsDebit);
                    item.AssetsDebitInCC = applicableChildList.Sum(x => x.AssetsDebitInCC);
                    item.AssetsCredit = applicableChildList.Sum(x => x.AssetsCredit);
                    item.AssetsCreditInCC = applicableChildList.Sum(x => x.AssetsCreditInCC);
                }
            }
        }

        /// <summary>
        /// Asks the GetBSCAOpeningBalance procedure for the opening balance of the i-th selected
        /// branch as at the picked date. The value in company currency is returned through
        /// blnceInCC.
        /// </summary>
        private decimal GetOpeningControlAccountBalance(int i, out decimal blnceInCC)
        {
            decimal openingBalance = decimal.Zero; blnceInCC = decimal.Zero;
            XElement requestObj = new XElement("ReportData");
            string resStr = string.Empty;

            List<ReportSelectionCommonMstData> applicableList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (applicableList != null && applicableList.Count > 0)
            {
                requestObj = new XElement(@"ReportData");
                // The request has the form ReportData/Options(AsAt)/MstData(BranchId). dpAsAt must
                // hold a date, because Nullable.Value throws when it is empty.
                XElement options = new XElement(@"Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                requestObj.Add(options);
                // i is 1-based. A value of 0, or one larger than the number of selected branches,
                // throws ArgumentOutOfRangeException.
                XElement mstData = new XElement(@"MstData", new XAttribute("BranchId", applicableList[i - 1].Id));
                options.Add(mstData);

                resStr = dch.GetResultFromDataBase(LandevelEnums.SPName.GetBSCAOpeningBalance.ToString(), requestObj, LandevelEnums.TransType.DB.ToString());
                if (!string.IsNullOrEmpty(resStr))
                {
                    XElement mainNode = XElement.Parse(resStr);
                    // Each result element overwrites the two values, so with several elements the
                    // last one carrying each attribute wins.
                    foreach (var item in mainNode.Elements())
                    {
                        if (item.Attribute("Balance") != null)
                            openingBalance = Convert.ToDecimal(item.Attribute("Balance").Value);

                        if (item.Attribute("BalanceInCC") != null)
                            blnceInCC = Convert.ToDecimal(item.Attribute("BalanceInCC").Value);
                    }
                }
            }

            // Returns 0, with blnceInCC also 0, when no branch is selected or the procedure
            // returns an empty string.
            return openingBalance;
        }

        /// <summary>
        /// Appends every liability row and then every asset row to the data source, unfiltered. Any
        /// exception, including one from the balance lookup, is shown in an error message box
        /// instead of propagating.
        /// </summary>
        public void DataSourceFillingProcessForDetailedView(int i)
        {
            try
            {
                decimal blnceInCC = decimal.Zero;
                decimal openingBalance = GetOpeningControlAccountBalance(i, out blnceInCC);
                
                foreach (BalanceSheetReportData data in liabilitiesList)
                {

                    // Account is pointed at the side-specific account so the grid can read one
                    // common column for both halves.
                    data.Account = data.LiabilitiesAccount;
                    _viewModel._reportDataSource.Add(data);
                }

                foreach (BalanceSheetReportData data in assetsList)
                {
                    data.Account = data.AssetsAccount;
                    // Asset names are copied into LiabilitiesAccountName so that the asset rows
                    // show up in the same name column.
                    data.LiabilitiesAccountName = data.AssetsAccountName;
                    _viewModel._reportDataSource.Add(data);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType._Error, ex.Message);
            }
        }

        /// <summary>
        /// Like the detailed fill, but it keeps only the header, range and parent-linked rows,
        /// together with some of their direct children. Liabilities are still added before assets.
        /// </summary>
        public void DataSourceFillingProcessForSummaryViewNew(int i)
        {
            try
            {
                decimal blnceInCC = decimal.Zero;
                decimal openingBalance = GetOpeningControlAccountBalance(i, out blnceInCC);
                
                List<BalanceSheetReportData> modLiabDataList = new List<BalanceSheetReportData>(),
                                             modAssetDataList = new List<BalanceSheetReportData>();

                foreach (BalanceSheetReportData data in liabilitiesList)
                {
                    // Id 0 and ids strictly between 3 and 10000 are always kept.
                    if (data.LiabilitiesAccount.Id == 0
                        || (data.LiabilitiesAccount.Id > 3 && data.LiabilitiesAccount.Id < 10000))
                    {
                        modLiabDataList.Add(data);
                    }
                    else if (data.LiabilitiesAccount.ParentId < 22)
                    {
                        // Rows under a parent below 22, excluding -99, are kept. A child's
                        // ParentId equals this row's id, so the check below adds the children only
                        // when this row's own id is under 22.
                        if (data.LiabilitiesAccount.ParentId != -99)
                        {
                            modLiabDataList.Add(data);
                            List<BalanceSheetReportData> childItemsList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                            if (childItemsList != null && childItemsList.Count() > 0)
                            {
                                foreach (BalanceSheetReportData childData in childItemsList)
                                {
                                    if (childData.LiabilitiesAccount.ParentId < 22)
                                        modLiabDataList.Add(childData);
                                }
                            }
                        }
                    }
                    else if (data.LiabilitiesAccount.ParentId == Convert.ToInt32(LandevelEnums.MstTypeId.CURRENT_LIABILITIES))
                    {
                        // Rows directly under CURRENT_LIABILITIES are kept together with all of
                        // their direct children, with no further filter on the children.
                        modLiabDataList.Add(data);
                        List<BalanceSheetReportData> checkingList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                        if (checkingList != null && checkingList.Count() > 0)
                        {
                            foreach (BalanceSheetReportData data1 in checkingList)
                            {
                                modLiabDataList.Add(data1);
                            }
                        }
                    }
                }

                foreach (BalanceSheetReportData data in assetsList)
                {
                    // On the asset side, any ParentId below 999 is enough to keep a row, which is
                    // wider than the liability rule of below 22.
                    if (data.AssetsAccount.Id == 0
                        || (data.AssetsAccount.Id > 3 && data.AssetsAccount.Id < 10000)
                        || data.AssetsAccount.ParentId < 999)
                    {
                        modAssetDataList.Add(data);
                    }
                    else if (data.AssetsAccount.ParentId == Convert.ToInt32(LandevelEnums.MstTypeId.CURRENT_ASSETS))
                    {
                        if (data.AssetsAccount.ParentId != -99)
                        {
                            // Rows directly under CURRENT_ASSETS are kept along with all of their
                            // direct children.
                            modAssetDataList.Add(data);
                            List<BalanceSheetReportData> checkingList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(data.AssetsAccount.Id)).ToList();
                            if (checkingList != null && checkingList.Count() > 0)
                            {
                                foreach (BalanceSheetReportData data1 in checkingList)
                                {
                                    modAssetDataList.Add(data1);
                                }
                            }
                        }
                    }
                }

                foreach (BalanceSheetReportData data in modLiabDataList)
                {

                    // Applies the same column mapping as the detailed view, after the filtering.
                    data.Account = data.LiabilitiesAccount;
                    _viewModel._reportDataSource.Add(data);
                }

                foreach (BalanceSheetReportData data in modAssetDataList)
                {
                    data.Account = data.AssetsAccount;
                    data.LiabilitiesAccountName = data.AssetsAccountName;
                    _viewModel._reportDataSource.Add(data);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType._Error, ex.Message);
            }
        }

        /// <summary>
        /// Full reset. It reloads the user's branches, rebinds the branch combo with nothing typed,
        /// sets the date to now, and then empties the report data.
        /// </summary>
        private void ClearingReportValues()
        {
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;

            dpAsAt.SelectedDate = System.DateTime.Now;

            ClearingValues();
        }

        // This method is used to bind the empty values to grid control.
        public void ClearingValues()
        {
            _viewModel._reportDataSource = new List<BalanceSheetReportData>();
            // Setting ItemsSource to null first makes the grid drop its old binding before it
            // takes the new empty list.
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._reportDataSource;
            // The working lists are replaced, not cleared, so a following roll-up or fill starts
            // from empty rows.
            liabilitiesList = new List<BalanceSheetReportData>();
            assetsList = new List<BalanceSheetReportData>();

            finalList = new List<BalanceSheetReportData>();
            branchWiseList = new List<BalanceSheetReportData>();

            // The summary is refreshed against the now-empty source, with 0 passed as the second
            // argument.
            UpdateSummaryData(_viewModel._reportDataSource, 0);
            GetBranches();

        }


        #endregion


        #region IReport

        // This method used to Clear the screen.
        // this is used for the purpose of refreshing the control.
        public void ClearReport()
        {
            // Runs the full reset and then sets the date to the current time once more.
            ClearingReportValues();
            dpAsAt.SelectedDate = System.DateTime.Now;
        }

        #endregion
    }
}
