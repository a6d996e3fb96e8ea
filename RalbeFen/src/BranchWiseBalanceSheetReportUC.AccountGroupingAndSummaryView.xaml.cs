/*
 * Builds the branch-wise balance sheet summary. The summary button handler gathers rows for up to
 * ten selected branches into branchWiseList. GroupingAccounts then folds rows that share an
 * account id into one row holding the summed B1–B10 asset and liability figures, and the result
 * reaches the grid through finalList. AddingChildItemsToParentItem walks branchWiseList depth
 * first to flatten the accounts beneath an item into a list the caller supplies, and GetFinalList
 * wraps each account of the view model's account tree in a report row. branchWiseList is shared
 * state: the handler clears it before each run and GroupingAccounts edits it in place.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using ValdaVio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        /// <summary>
        /// Depth-first walk. Each active child is appended to dummyList before its own children, so
        /// dummyList ends up in pre-order. An inactive child is skipped together with its whole
        /// subtree, because the recursion only happens inside the Inactive == 0 branch.
        /// </summary>
        private void AddingChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (var item in childList)
            {
                if (item.Account.Inactive == 0)
                {
                    dummyList.Add(item);

                    // Children are found by ParentId. The Id > 0 test gives an item with an id of
                    // zero or below no children, so the walk stops there.
                    var childListObj = branchWiseList.Where(x => x.Account.ParentId.Equals(item.Account.Id) && item.Account.Id > 0).ToList();
                    if (childListObj != null && childListObj.Count == 0)
                    {
                        // When no entry names the item as its parent, top-level entries (ParentId
                        // 0) whose TypeId equals the item's id are used as its children instead.
                        childListObj = branchWiseList.Where(x => x.Account.ParentId == 0 && x.Account.TypeId.Equals(item.Account.Id) && item.Account.Id > 0).ToList();
                    }

                    if (childListObj != null && childListObj.Count > 0)
                    {
                        AddingChildItemsToParentItem(item, childListObj, dummyList);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses rows of branchWiseList that share an Account.Id into the first such row. The
        /// first row keeps the summed figures and every later row is removed from the list.
        /// </summary>
        private void GroupingAccounts()
        {
            List<BalanceSheetReportData> removeItemsList = new List<BalanceSheetReportData>();
            foreach (var item in branchWiseList)
            {
                // The query also matches item itself, so a count above one means at least one
                // other row has the same account.
                List<BalanceSheetReportData> duplicateAccountList = branchWiseList.Where(x => x.Account.Id.Equals(item.Account.Id)).ToList();
                if (duplicateAccountList != null && duplicateAccountList.Count() > 1)
                {
                    // By the time a later duplicate comes up in the outer loop, that group's extra
                    // rows are already queued. This check stops the group from being summed a
                    // second time.
                    var existedCountInList = removeItemsList.Where(x => x.Account.Id.Equals(duplicateAccountList[0].Account.Id)).Count();
                    if (existedCountInList == 0)
                    {
                        // Each Sum counts the first row's own value before it is overwritten. For
                        // example, two rows for account 5 with B1AssBal 100 and 40 leave 140 on
                        // the first row.
                        duplicateAccountList[0].B1AssBal = duplicateAccountList.Sum(x => x.B1AssBal);
                        duplicateAccountList[0].B1AssTot = duplicateAccountList.Sum(x => x.B1AssTot);
                        duplicateAccountList[0].B1LibBal = duplicateAccountList.Sum(x => x.B1LibBal);
                        duplicateAccountList[0].B1LibTot = duplicateAccountList.Sum(x => x.B1LibTot);


                        duplicateAccountList[0].B2AssBal = duplicateAccountList.Sum(x => x.B2AssBal);
                        duplicateAccountList[0].B2AssTot = duplicateAccountList.Sum(x => x.B2AssTot);
                        duplicateAccountList[0].B2LibBal = duplicateAccountList.Sum(x => x.B2LibBal);
                        duplicateAccountList[0].B2LibTot = duplicateAccountList.Sum(x => x.B2LibTot);


                        duplicateAccountList[0].B3AssBal = duplicateAccountList.Sum(x => x.B3AssBal);
                        duplicateAccountList[0].B3AssTot = duplicateAccountList.Sum(x => x.B3AssTot);
                        duplicateAccountList[0].B3LibBal = duplicateAccountList.Sum(x => x.B3LibBal);
                        duplicateAccountList[0].B3LibTot = duplicateAccountList.Sum(x => x.B3LibTot);


                        duplicateAccountList[0].B4AssBal = duplicateAccountList.Sum(x => x.B4AssBal);
                        duplicateAccountList[0].B4AssTot = duplicateAccountList.Sum(x => x.B4AssTot);
                        duplicateAccountList[0].B4LibBal = duplicateAccountList.Sum(x => x.B4LibBal);
                        duplicateAccountList[0].B4LibTot = duplicateAccountList.Sum(x => x.B4LibTot);


                        duplicateAccountList[0].B5AssBal = duplicateAccountList.Sum(x => x.B5AssBal);
                        duplicateAccountList[0].B5AssTot = duplicateAccountList.Sum(x => x.B5AssTot);
                        duplicateAccountList[0].B5LibBal = duplicateAccountList.Sum(x => x.B5LibBal);
                        duplicateAccountList[0].B5LibTot = duplicateAccountList.Sum(x => x.B5LibTot);


                        duplicateAccountList[0].B6AssBal = duplicateAccountList.Sum(x => x.B6AssBal);
                        duplicateAccountList[0].B6AssTot = duplicateAccountList.Sum(x => x.B6AssTot);
                        duplicateAccountList[0].B6LibBal = duplicateAccountList.Sum(x => x.B6LibBal);
                        duplicateAccountList[0].B6LibTot = duplicateAccountList.Sum(x => x.B6LibTot);


                        duplicateAccountList[0].B7AssBal = duplicateAccountList.Sum(x => x.B7AssBal);
                        duplicateAccountList[0].B7AssTot = duplicateAccountList.Sum(x => x.B7AssTot);
                        duplicateAccountList[0].B7LibBal = duplicateAccountList.Sum(x => x.B7LibBal);
                        duplicateAccountList[0].B7LibTot = duplicateAccountList.Sum(x => x.B7LibTot);


                        duplicateAccountList[0].B8AssBal = duplicateAccountList.Sum(x => x.B8AssBal);
                        duplicateAccountList[0].B8AssTot = duplicateAccountList.Sum(x => x.B8AssTot);
                        duplicateAccountList[0].B8LibBal = duplicateAccountList.Sum(x => x.B8LibBal);
                        duplicateAccountList[0].B8LibTot = duplicateAccountList.Sum(x => x.B8LibTot);


                        duplicateAccountList[0].B9AssBal = duplicateAccountList.Sum(x => x.B9AssBal);
                        duplicateAccountList[0].B9AssTot = duplicateAccountList.Sum(x => x.B9AssTot);
                        duplicateAccountList[0].B9LibBal = duplicateAccountList.Sum(x => x.B9LibBal);
                        duplicateAccountList[0].B9LibTot = duplicateAccountList.Sum(x => x.B9LibTot);


                        duplicateAccountList[0].B10AssBal = duplicateAccountList.Sum(x => x.B10AssBal);
                        duplicateAccountList[0].B10AssTot = duplicateAccountList.Sum(x => x.B10AssTot);
                        duplicateAccountList[0].B10LibBal = duplicateAccountList.Sum(x => x.B10LibBal);
                        duplicateAccountList[0].B10LibTot = duplicateAccountList.Sum(x => x.B10LibTot);

                        // Every row after the first in the group is queued for removal, so one row
                        // per account remains.
                        int count = 0;
                        foreach (var childitem in duplicateAccountList)
                        {
                            count++;
                            if (count > 1)
                                removeItemsList.Add(childitem);
                        }
                    }
                }
            }
            // Removal waits until after the loop because changing a List<T> while a foreach
            // enumerates it throws InvalidOperationException.
            if (removeItemsList != null && removeItemsList.Count() > 0)
            {
                foreach (var item in removeItemsList)
                {
                    branchWiseList.Remove(item);
                }
            }
        }

        public List<BalanceSheetReportData> GetFinalList()
        {
            // Returns an empty list when AccountsTreeList is null or empty. Null entries are
            // skipped, and each row gets only its Account set, with no figures filled in.
            List<BalanceSheetReportData> list = new List<BalanceSheetReportData>();
            if (_viewModel.AccountsTreeList != null && _viewModel.AccountsTreeList.Count() > 0)
            {
                foreach (CommonMstData data in _viewModel.AccountsTreeList)
                {
                    BalanceSheetReportData branchWiseData = new BalanceSheetReportData();
                    if (data != null)
                    {
                        branchWiseData.Account = data;
                        list.Add(branchWiseData);
                    }
                }
            }


            if (list != null && list.Count() > 0)
            {
                if (branchWiseList != null && branchWiseList.Count() > 0)
                {
                }
            }
            return list;
        }


        /// <summary>
        /// Rebuilds the grid in summary mode from the branches ticked in ComboCheckBoxBranchList.
        /// </summary>
        private void btnSummaryView_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // State from any earlier run is cleared first, so rows from a previous selection
                // are not merged into this one.
                ClearingValues();
                isSummary = true;
                this.branchWiseList.Clear();

                UpdateSummaryData(this._viewModel._reportDataSource, 0);
                var selectedList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                if (selectedList != null && selectedList.Count() > 0)
                {
                    // Branch counts from 1 to 10 are accepted. More than ten shows an error and
                    // clears the report.
                    if (selectedList.Count() <= 10)
                    {
                        int count = 0;
                        foreach (ReportSelectionCommonMstData data in selectedList)
                        {
                            count++;
                            // count passes each branch's 1-based position in the selection, which
                            // runs from 1 to 10, the same range as the B1–B10 field groups that
                            // GroupingAccounts sums.
                            DataGridValuesGettingProcess(count, data.Id);
                        }

                        if (branchWiseList != null && branchWiseList.Count() > 0)
                        {
                            // Duplicate account rows are merged by GroupingAccounts before
                            // LoadingTree is called. The grid is then bound to finalList.
                            GetBranches();

                            GroupingAccounts();
                            LoadingTree();

                            _viewModel._reportDataSource = finalList;
                            SetColors();
                            // Setting ItemsSource to null first makes the grid drop its previous
                            // binding before it takes the new list.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = _viewModel._reportDataSource;
                            GetFilterList(dynamicReport.dgReport, finalList, columnList);


                            // Recomputes the grid's footer totals for the newly bound rows.
                            dynamicReport.dgReport.UpdateTotalSummary();




                        }
                        else
                        {
                            // No rows were gathered for the selected branches, so the report is
                            // cleared.
                            ClearingReportValues();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Selected Branches should not be greater than Ten.");
                        ClearingReportValues();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch.");
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above is shown to the user as an error message
                // rather than being rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }

    }
}
