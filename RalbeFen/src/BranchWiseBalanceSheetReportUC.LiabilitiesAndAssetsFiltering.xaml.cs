/*
 * Prunes and orders the liabilities and assets account trees of a branch-wise balance sheet, adds
 * an opening balances control row to the side its sign picks, rolls child figures up into parent
 * liability accounts, and marks report rows bold when any branch total is nonzero. The filtering
 * methods walk the shared liabilitiesList and assetsList fields depth-first from the root account
 * whose Id matches the MstTypeId value. They then replace each field with the rows they visited,
 * so later steps see only active accounts reachable from that root, in display order. The
 * liabilities calculation reads that same field and rewrites balance, total, debit and credit
 * figures in place on its rows.
 */
using PrivoLia;
using PrivoLia.ReportsModel;
using FensaLia;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;

using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Controls;
using FenlaTra;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BranchWiseBalanceSheetReportUC.xaml
    /// </summary>
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        public void SetColors()
        {
            // The Select lambda sets IsBold as a side effect, and ToList makes it run over every
            // row; without ToList the lazy query would change nothing. A row whose twenty totals
            // are all zero keeps whatever IsBold it already had, because nothing here sets it to
            // false.
            _viewModel._reportDataSource.Select(x => { if (x.B1LibTot != 0 || x.B2LibTot != 0 || x.B3LibTot != 0 || x.B4LibTot != 0 || x.B5LibTot != 0 || x.B6LibTot != 0 || x.B7LibTot != 0 || x.B8LibTot != 0 || x.B9LibTot != 0 || x.B10LibTot != 0 || x.B1AssTot != 0 || x.B2AssTot != 0 || x.B3AssTot != 0 || x.B4AssTot != 0 || x.B5AssTot != 0 || x.B6AssTot != 0 || x.B7AssTot != 0 || x.B8AssTot != 0 || x.B9AssTot != 0 || x.B10AssTot != 0) x.IsBold = true; return x; }).ToList();
        }

        /// <summary>
        /// i is only passed on to GetOpeningControlAccountBalance.
        /// </summary>
        public void LiabilityListFiltering(int i)
        {
            var dummyList = new List<BalanceSheetReportData>();
            // Roots are rows whose account Id equals the Liabilities type value. Each active root
            // is followed by its subtree, which gives a pre-order list where a parent always comes
            // before its children.
            var parentlistResult = liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Liabilities))).ToList();
            foreach (var parentItem in parentlistResult)
            {
                // An inactive root is skipped together with its whole subtree, since its children
                // are only reached through it.
                if (parentItem.LiabilitiesAccount.Inactive == 0)
                {
                    dummyList.Add(parentItem);
                    var childList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        AddingLiabilityChildItemsToParentItem(parentItem, childList, dummyList);
                    }
                }
            }
            // The field is swapped only after the walk, because the recursive helper searches
            // liabilitiesList and must still see the full, unpruned rows. Rows not reachable from
            // an active root are dropped.
            liabilitiesList.Clear();
            liabilitiesList = dummyList;

            decimal balanceInCC;
            // The sign of the opening balance picks the side. A negative value is added here as a
            // positive amount, a positive one goes to the assets side in AssetsListFiltering, and
            // zero adds no row. For example, -250 becomes a liabilities row of 250.
            var openingBalances = GetOpeningControlAccountBalance(i, out balanceInCC);
            if (openingBalances < 0)
            {
                BalanceSheetReportData data = new BalanceSheetReportData();
                data.LiabilitiesAccountName = "    Opening Balances Control Account";
                // Id -999 and ParentId -99 mark the added row. Its ParentId lets the calculation
                // step find it as a child of an item whose Id is -99.
                data.LiabilitiesAccount.Id = -999;
                data.LiabilitiesAccount.ParentId = -99;
                data.LiabilitiesBalance = Math.Abs(openingBalances);
                data.LiabilitiesBalanceInCC = Math.Abs(balanceInCC);
                liabilitiesList.Add(data);
            }
        }

        /// <summary>
        /// Adds each active child to dummyList and then, recursively, its descendants right after
        /// it. Children are found by ParentId. When an item has none, rows with ParentId 0 whose
        /// TypeId equals the item's Id are taken as its children instead.
        /// </summary>
        private void AddingLiabilityChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (var item in childList)
            {
                if (item.LiabilitiesAccount.Inactive == 0)
                {
                    dummyList.Add(item);
                    var finalList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    if (finalList != null && finalList.Count == 0)
                    {
                        finalList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    }
                    if (finalList != null && finalList.Count > 0)
                    {
                        AddingLiabilityChildItemsToParentItem(item, finalList, dummyList);
                    }
                }
            }

        }

        /// <summary>
        /// Mirrors LiabilityListFiltering, working on assetsList and the Assets root.
        /// </summary>
        public void AssetsListFiltering(int i)
        {
            var dummyList = new List<BalanceSheetReportData>();
            var parentlistResult = assetsList.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets))).ToList();
            foreach (var parentItem in parentlistResult)
            {
                if (parentItem.AssetsAccount.Inactive == 0)
                {
                    dummyList.Add(parentItem);
                    var childList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        AddingAssetsChildItemsToParentItem(parentItem, childList, dummyList);
                    }
                }
            }
            assetsList.Clear();
            assetsList = dummyList;

            decimal balanceInCC;
            var openingBalances = GetOpeningControlAccountBalance(i, out balanceInCC);
            // Only a positive opening balance lands here, and it keeps its sign. If both filtering
            // calls get the same value, at most one of them adds the control row.
            if (openingBalances > 0)
            {
                BalanceSheetReportData data = new BalanceSheetReportData();
                data.AssetsAccountName = "    Opening Balances Control Account";
                data.AssetsAccount.Id = -999;
                data.AssetsAccount.ParentId = -99;
                data.AssetsBalance = openingBalances;
                data.AssetsBalanceInCC = balanceInCC;
                assetsList.Add(data);
            }
        }

        /// <summary>
        /// Same depth-first walk as the liability helper, over assetsList, including the TypeId
        /// fallback for items that have no ParentId children.
        /// </summary>
        private void AddingAssetsChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (var item in childList)
            {
                if (item.AssetsAccount.Inactive == 0)
                {
                    dummyList.Add(item);
                    var finalList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                    if (finalList != null && finalList.Count == 0)
                    {
                        finalList = assetsList.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                    }
                    if (finalList != null && finalList.Count > 0)
                    {
                        AddingAssetsChildItemsToParentItem(item, finalList, dummyList);
                    }
                }
            }

        }

        public void LiabilityParentDataCalculationProcess()
        {
            // groupParentList keeps group rows (GroupId 1), rows whose Id lies strictly between 3
            // and 10000, and ungrouped direct children of the Liabilities root. The recursion
            // walks only these rows, while the sums read the full liabilitiesList.
            var groupParentList = liabilitiesList.Where(x => x.LiabilitiesAccount.GroupId == 1 || (x.LiabilitiesAccount.Id > 3 && x.LiabilitiesAccount.Id < 10000) || (x.LiabilitiesAccount.GroupId == 0 && x.LiabilitiesAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.Liabilities)))).ToList();
            var parentList = groupParentList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Liabilities))).ToList();
            foreach (var parentItem in parentList)
            {
                var childList = groupParentList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    LiabilitiesChildItemsCalculationProcess(parentItem, childList, groupParentList);
                }
                // This runs after the recursion, so each direct child already holds its rolled-up
                // figures. The root then gets the plain sum of its direct children's eight
                // amounts; for example, children with balances 150 and 70 give the root a balance
                // of 220.
                var localChildList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                parentItem.LiabilitiesBalance = localChildList.Sum(x => x.LiabilitiesBalance);
                parentItem.LiabilitiesTotal = localChildList.Sum(x => x.LiabilitiesTotal);
                parentItem.LiabilitiesTotalInCC = localChildList.Sum(x => x.LiabilitiesTotalInCC);
                parentItem.LiabilitiesDebit = localChildList.Sum(x => x.LiabilitiesDebit);
                parentItem.LiabilitiesCredit = localChildList.Sum(x => x.LiabilitiesCredit);
                parentItem.LiabilitiesDebitInCC = localChildList.Sum(x => x.LiabilitiesDebitInCC);
                parentItem.LiabilitiesCreditInCC = localChildList.Sum(x => x.LiabilitiesCreditInCC);
                parentItem.LiabilitiesBalanceInCC = localChildList.Sum(x => x.LiabilitiesBalanceInCC);
            }
        }

        /// <summary>
        /// Post-order roll-up. Each active item first recurses into its children within list, so
        /// its descendants are settled before the item sums its own direct children from
        /// liabilitiesList.
        /// </summary>
        private void LiabilitiesChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                if (item.LiabilitiesAccount.Inactive == 0)
                {
                    var finalResult = list.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    if (finalResult != null && finalResult.Count > 0)
                    {
                        LiabilitiesChildItemsCalculationProcess(item, finalResult, list);
                    }
                    else
                    {
                        finalResult = list.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                        if (finalResult != null && finalResult.Count > 0)
                        {
                            LiabilitiesChildItemsCalculationProcess(item, finalResult, list);
                        }
                    }

                    // Direct children for summing come from the full liabilitiesList, with the
                    // same TypeId fallback used for the tree walk.
                    var list1 = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    if (list1 != null && list1.Count == 0)
                    {
                        list1 = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    }

                    // Items directly under the Liabilities root carry their figure in Total. With
                    // children B = 100 and C = 50, item A gets Total 150.
                    if (item.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.Liabilities))
                    {
                        if (list1 != null && list1.Count > 0 && item.LiabilitiesAccount.Id != -99)
                        {
                            item.LiabilitiesTotal = list1.Sum(x => x.LiabilitiesBalance);
                            item.LiabilitiesTotalInCC = list1.Sum(x => x.LiabilitiesBalanceInCC);
                        }
                        else if (list1 != null && list1.Count > 0 && item.LiabilitiesAccount.Id == -99)
                        {
                            // Item -99 adds its own balance to its children's balances: own 20
                            // plus children 100 and 50 gives Total 170. Its Balance is then set to
                            // 0.
                            item.LiabilitiesTotal = list1.Sum(x => x.LiabilitiesBalance);
                            item.LiabilitiesTotalInCC = list1.Sum(x => x.LiabilitiesBalanceInCC);
                            item.LiabilitiesTotal = item.LiabilitiesBalance + item.LiabilitiesTotal;
                            item.LiabilitiesBalance = 0;
                            item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC + item.LiabilitiesTotalInCC;
                            item.LiabilitiesBalanceInCC = 0;
                        }
                        else
                        {
                            // A top-level item with no children moves its Balance into Total and
                            // zeroes Balance, so Balance 30 becomes Total 30 and Balance 0.
                            item.LiabilitiesTotal = item.LiabilitiesBalance;
                            item.LiabilitiesBalance = 0;
                            item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC;
                            item.LiabilitiesBalanceInCC = 0;
                        }
                    }
                    else
                    {
                        // Deeper items with children take the sum of their children's Balance.
                        // Items without children keep their own Balance.
                        if (list1 != null && list1.Count > 0)
                        {
                            item.LiabilitiesBalance = list1.Sum(x => x.LiabilitiesBalance);
                            item.LiabilitiesBalanceInCC = list1.Sum(x => x.LiabilitiesBalanceInCC);
                        }
                    }

                    // Debit and credit are always replaced by the children's sums. An item with no
                    // children therefore ends with zeros here, because Sum over an empty list is
                    // 0.
                    item.LiabilitiesDebit = list1.Sum(x => x.LiabilitiesDebit);
                    item.LiabilitiesCredit = list1.Sum(x => x.LiabilitiesCredit);
                    item.LiabilitiesDebitInCC = list1.Sum(x => x.LiabilitiesDebitInCC);
                    item.LiabilitiesCreditInCC = list1.Sum(x => x.LiabilitiesCreditInCC);
                }
            }
        }
    }
}
