/*
 * Builds the indented rows of a balance sheet from XML account totals: GetReportDataList fills the
 * liabilities side and GetAssetsReportDataList the assets side, one row per child element whose
 * balance is nonzero (liabilities also keep DirectReserveSurplus accounts). Before each such row,
 * the matching parent-data method walks up the account hierarchy and returns ancestors not yet
 * emitted in this pass, so each heading appears once and above its first shown child.
 * ApplyEmptySpaces then prefixes every name with three spaces per hierarchy level. Parents come
 * from AccountsTreeList, or through ListHelper's database lookup for parent ids other than 0 and
 * outside 4 to 9999, so AccountsTreeList must be filled before either list is built.
 * UpdateSummaryData totals the top-level rows into the single row held by _summaryDataSource.
 */
using BrivaVio;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Holds the rows and lookup lists for one balance sheet. The row builders read
    /// AccountsTreeList and the shared ListHelper, and UpdateSummaryData writes into _summaryData.
    /// </summary>
    public class BalanceSheetReportViewModel
    {
        #region Fields

        public List<BalanceSheetReportData> _reportDataSource;
        public List<BalanceSheetReportData> _reportDataSourceForDetailedBS;
        public BalanceSheetReportData _summaryData;
        /// <summary>
        /// Created holding _summaryData as its only element, so totals written by UpdateSummaryData
        /// show through this list without re-adding anything.
        /// </summary>
        public List<BalanceSheetReportData> _summaryDataSource;
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Account hierarchy searched by Id. Parent lookups for ParentId 0 (matched by TypeId) and
        /// for ParentId from 4 to 9999 use only this list, so it must be loaded before rows are
        /// built.
        /// </summary>
        public List<CommonMstData> AccountsTreeList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        /// <summary>
        /// Database lookup used for AccountId attributes and for parent ids that fall outside the
        /// list ranges.
        /// </summary>
        ListHelper lh;

        #endregion
        #region Constructor

        public BalanceSheetReportViewModel()
        {
            lh = new ListHelper();
            _reportDataSource = new List<BalanceSheetReportData>();
            _reportDataSourceForDetailedBS = new List<BalanceSheetReportData>();
            _summaryData = new BalanceSheetReportData();
            _summaryDataSource = new List<BalanceSheetReportData>();
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            AccountsTreeList = new List<CommonMstData>();
        }

        #endregion

        public List<BalanceSheetReportData> GetBalanceSheetReportDataList(List<BalanceSheetReportData> liabilities, List<BalanceSheetReportData> assets, List<BalanceSheetReportData> dataSource)
        {
            foreach (BalanceSheetReportData liability in liabilities)
            { }

            return dataSource;
        }

        /// <summary>
        /// Turns each child element of dataXEle into a liabilities row. AccountId, Debit and Credit
        /// are read without a null check, so an element missing any of them throws. TypeId,
        /// DebitInCC and CreditInCC are optional.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> dataSource = new List<BalanceSheetReportData>();

            // Shared with every GetLiabilitiesParentData call in this loop. It records which
            // parents have already been emitted, so each heading row is added once per call of
            // this method.
            List<CommonMstData> LiabilityParentsList = new List<CommonMstData>();
            foreach (XElement reportDataXEle in dataXEle.Elements())
            {
                BalanceSheetReportData data = new BalanceSheetReportData();
                data.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(reportDataXEle.Attribute("AccountId").Value);
                data.LiabilitiesAccountName = data.LiabilitiesAccount.Name;
                if (reportDataXEle.Attribute("TypeId") != null)
                    data.TypeId = Convert.ToInt32(reportDataXEle.Attribute("TypeId").Value);
                if (reportDataXEle.Attribute("ExchangeRate") != null)
                {
                    // The Debit attribute is stored in LiabilitiesCredit and Credit in
                    // LiabilitiesDebit, and the InCC pair is mapped the same crossed way.
                    data.LiabilitiesCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                    data.LiabilitiesDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);
                    if (reportDataXEle.Attribute("DebitInCC") != null)
                        data.LiabilitiesCreditInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);
                    if (reportDataXEle.Attribute("CreditInCC") != null)
                        data.LiabilitiesDebitInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);
                }
                else
                {
                    data.LiabilitiesCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                    data.LiabilitiesDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);
                    if (reportDataXEle.Attribute("DebitInCC") != null)
                        data.LiabilitiesCreditInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);
                    if (reportDataXEle.Attribute("CreditInCC") != null)
                        data.LiabilitiesDebitInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);
                }

                // Example: Debit=500 and Credit=200 give LiabilitiesCredit 500 and
                // LiabilitiesDebit 200, so the balance is 200 - 500 = -300.
                data.LiabilitiesBalance = data.LiabilitiesDebit - data.LiabilitiesCredit;
                data.LiabilitiesBalanceInCC = data.LiabilitiesDebitInCC - data.LiabilitiesCreditInCC;

                // Zero-balance accounts are dropped unless their TypeId is DirectReserveSurplus.
                // Only kept rows trigger the parent lookup, so a heading appears only if one of
                // its descendants is shown.
                if (data.LiabilitiesBalance != decimal.Zero
                    || data.TypeId.Equals(Convert.ToInt32(MstTypeId.DirectReserveSurplus))) // Liabilities

                {
                    // Ancestors come back outermost first and each is one not yet in
                    // LiabilityParentsList. They are added before this row, so they sit above it
                    // in the report.
                    List<BalanceSheetReportData> parentList = GetLiabilitiesParentData(data, LiabilityParentsList);
                    foreach (BalanceSheetReportData parentData in parentList)
                    {
                        // A parent with ParentId 0 takes its TypeId as ParentId before indentation
                        // is computed. ApplyEmptySpaces then resolves it by that value through the
                        // ParentId rules: the tree for 4 to 9999, the database otherwise.
                        if (parentData.LiabilitiesAccount.ParentId == 0)
                        {
                            parentData.LiabilitiesAccount.ParentId = parentData.LiabilitiesAccount.TypeId;
                        }

                        string spaces = ApplyEmptySpaces(parentData.LiabilitiesAccount, string.Empty);
                        parentData.LiabilitiesAccountName =
                            spaces + parentData.LiabilitiesAccountName;

                        dataSource.Add(parentData);
                    }

                    string liabilitiesEmptySpaces = ApplyEmptySpaces(data.LiabilitiesAccount, string.Empty);
                    data.LiabilitiesAccountName = liabilitiesEmptySpaces + data.LiabilitiesAccountName;
                    dataSource.Add(data);
                }
            }

            return dataSource;
        }

        /// <summary>
        /// Finds the immediate parent of data's account and, if it is new, recurses upward,
        /// returning the newly seen ancestors outermost first. Parent rule: ParentId 0 looks up
        /// TypeId in AccountsTreeList, ParentId from 4 to 9999 looks up ParentId there, and any
        /// other value goes to the database. Example: for account A under B under C with C already
        /// emitted, the result is [B]; with nothing emitted yet it is [C, B].
        /// </summary>
        public List<BalanceSheetReportData> GetLiabilitiesParentData(BalanceSheetReportData data, List<CommonMstData> newLiabilityParentsList)
        {
            List<BalanceSheetReportData> subList = new List<BalanceSheetReportData>();
            List<CommonMstData> parentItemList = new List<CommonMstData>();
           
            if (data.LiabilitiesAccount.ParentId == 0)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.LiabilitiesAccount.TypeId)).ToList();
            }
            else if (data.LiabilitiesAccount.ParentId < 10000 && data.LiabilitiesAccount.ParentId > 3)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.LiabilitiesAccount.ParentId)).ToList();
            }
            else
            {
                parentItemList.Add(lh.GetMasterDataFromDataBaseUsingMstId(data.LiabilitiesAccount.ParentId.ToString()));
            }
            // When no parent is found this stays a freshly constructed CommonMstData. The Id != 0
            // test below is what ends the walk, so a parent with Id 0 produces no row.
            CommonMstData liabilityParentItem = new CommonMstData();
            if (parentItemList.Count > 0)
            {
                liabilityParentItem = parentItemList[0];
            }

            List<CommonMstData> childItems = new List<CommonMstData>();
            if (liabilityParentItem.Id == 0)
            {
                childItems = newLiabilityParentsList.Where(x => x.Id.Equals(liabilityParentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                childItems = newLiabilityParentsList.Where(x => x.Id.Equals(liabilityParentItem.Id) && x.Id != 0).ToList();
            }
            // The parent is added to the shared list before recursing, so any id is expanded at
            // most once per list, which also bounds the recursion.
            if (childItems.Count <= 0 && liabilityParentItem.Id != 0) // item not found!
            {
                newLiabilityParentsList.Add(liabilityParentItem);

                BalanceSheetReportData parentData = new BalanceSheetReportData();
                parentData.LiabilitiesAccount = liabilityParentItem;
                parentData.LiabilitiesAccountName = parentData.LiabilitiesAccount.Name;
                // The recursive result is appended first and parentData after it, which gives the
                // outermost-first order callers rely on.
                List<BalanceSheetReportData> parentList = GetLiabilitiesParentData(parentData, newLiabilityParentsList);
                foreach (BalanceSheetReportData subParentData in parentList)
                {
                    subList.Add(subParentData);
                }

                subList.Add(parentData);
            }

            return subList;
        }

        /// <summary>
        /// Builds a single liabilities row with the same crossed Debit/Credit mapping as
        /// GetReportDataList, but sets no hierarchy or name. Any exception, such as a missing
        /// attribute, is shown in an error dialog, and the partly filled row is still returned.
        /// </summary>
        private BalanceSheetReportData GetBalanceSheetReportData(XElement reportDataXEle)
        {
            BalanceSheetReportData data = new BalanceSheetReportData();
            try
            {
                data.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(reportDataXEle.Attribute("AccountId").Value);

                data.LiabilitiesCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                data.LiabilitiesDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);

                data.LiabilitiesBalance = data.LiabilitiesDebit - data.LiabilitiesCredit; // Amount
                
                data.LiabilitiesBalanceInCC = data.LiabilitiesDebitInCC - data.LiabilitiesCreditInCC;
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox cmsgBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                cmsgBox.ShowDialog();
            }

            return data;
        }

        /// <summary>
        /// Assets counterpart of GetReportDataList, with the same parent and indentation steps.
        /// Every amount attribute is optional here, only a nonzero balance keeps a row, and TypeId
        /// is read only to choose the sign of the balance.
        /// </summary>
        public List<BalanceSheetReportData> GetAssetsReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> dataSource = new List<BalanceSheetReportData>();

            // Plays the role that LiabilityParentsList plays above, deduplicating heading rows
            // within this call only.
            List<CommonMstData> AssetsParentsList = new List<CommonMstData>();
            foreach (XElement reportDataXEle in dataXEle.Elements())
            {
                BalanceSheetReportData data = new BalanceSheetReportData();
                data.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(reportDataXEle.Attribute("AccountId").Value);
                data.AssetsAccountName = data.AssetsAccount.Name;
                if (reportDataXEle.Attribute("ExchangeRate") != null)
                {
                    if (reportDataXEle.Attribute("Debit") != null)
                        data.AssetsCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                    if (reportDataXEle.Attribute("Credit") != null)
                        data.AssetsDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);
                    if (reportDataXEle.Attribute("DebitInCC") != null)
                        data.AssetsCreditInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);
                    if (reportDataXEle.Attribute("CreditInCC") != null)
                        data.AssetsDebitInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);
                }
                else
                {
                    if (reportDataXEle.Attribute("Debit") != null)
                        data.AssetsCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                    if (reportDataXEle.Attribute("Credit") != null)
                        data.AssetsDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);
                    if (reportDataXEle.Attribute("DebitInCC") != null)
                        data.AssetsCreditInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);
                    if (reportDataXEle.Attribute("CreditInCC") != null)
                        data.AssetsDebitInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);
                }

                // Example: Debit=500 and Credit=200 store AssetsCredit 500 and AssetsDebit 200, so
                // the balance is 500 - 200 = 300.
                data.AssetsBalance = data.AssetsCredit - data.AssetsDebit;
                data.AssetsBalanceInCC = data.AssetsCreditInCC - data.AssetsDebitInCC;
                if (data.AssetsBalance != decimal.Zero) // Assets
                {
                    // Accounts of type LoanLiability or CurrentLiability reverse the sign, so the
                    // same totals give -300. The zero test has already run, so the flip never
                    // changes which rows are kept.
                    if (reportDataXEle.Attribute("TypeId") != null && (Convert.ToInt32(reportDataXEle.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.LoanLiability)
                        || Convert.ToInt32(reportDataXEle.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.CurrentLiability)))
                    {
                        data.AssetsBalance = data.AssetsDebit - data.AssetsCredit;
                        data.AssetsBalanceInCC = data.AssetsDebitInCC - data.AssetsCreditInCC;
                    }

                    List<BalanceSheetReportData> parentList = GetAssetsParentData(data, AssetsParentsList);
                    foreach (BalanceSheetReportData parentData in parentList)
                    {
                        if (parentData.AssetsAccount.ParentId == 0)
                        {
                            parentData.AssetsAccount.ParentId = parentData.AssetsAccount.TypeId;
                        }

                        string spaces = ApplyEmptySpaces(parentData.AssetsAccount, string.Empty);
                        parentData.AssetsAccountName =
                            spaces + parentData.AssetsAccountName;

                        dataSource.Add(parentData);
                    }

                    string emptySpaces = ApplyEmptySpaces(data.AssetsAccount, string.Empty);
                    data.AssetsAccountName = emptySpaces + data.AssetsAccountName;
                    dataSource.Add(data);
                }
            }

            return dataSource;
        }

        /// <summary>
        /// Mirrors GetLiabilitiesParentData over AssetsAccount, with the same parent rules, the
        /// same dedup through the shared list, and the same outermost-first result.
        /// </summary>
        public List<BalanceSheetReportData> GetAssetsParentData(BalanceSheetReportData data, List<CommonMstData> newAssetsParentsList)
        {
            List<BalanceSheetReportData> subList = new List<BalanceSheetReportData>();
            List<CommonMstData> parentItemList = new List<CommonMstData>();

            if (data.AssetsAccount.ParentId == 0)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.AssetsAccount.TypeId)).ToList();
            }
            else if (data.AssetsAccount.ParentId < 10000 && data.AssetsAccount.ParentId > 3)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.AssetsAccount.ParentId)).ToList();
            }
            else
            {
                parentItemList.Add(lh.GetMasterDataFromDataBaseUsingMstId(data.AssetsAccount.ParentId.ToString()));
            }
            CommonMstData assetsParentItem = new CommonMstData();
            if (parentItemList.Count > 0)
            {
                assetsParentItem = parentItemList[0];
            }

            List<CommonMstData> childItems = new List<CommonMstData>();
            if (assetsParentItem.Id == 0)
            {
                childItems = newAssetsParentsList.Where(x => x.Id.Equals(assetsParentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                childItems = newAssetsParentsList.Where(x => x.Id.Equals(assetsParentItem.Id) && x.Id != 0).ToList();
            }
            if (childItems.Count <= 0 && assetsParentItem.Id != 0) // item not found!
            {
                newAssetsParentsList.Add(assetsParentItem);

                BalanceSheetReportData parentData = new BalanceSheetReportData();
                parentData.AssetsAccount = assetsParentItem;
                parentData.AssetsAccountName = parentData.AssetsAccount.Name;
                List<BalanceSheetReportData> parentList = GetAssetsParentData(parentData, newAssetsParentsList);
                foreach (BalanceSheetReportData subParentData in parentList)
                {
                    subList.Add(subParentData);
                }

                subList.Add(parentData);
            }

            return subList;
        }

        /// <summary>
        /// Returns emptySpace plus three spaces per resolved level above data, recursing upward
        /// while the grandparent's ParentId is 0 or above 3. If no parent is found, the input comes
        /// back unchanged, so a top-level account gets no indent.
        /// </summary>
        public string ApplyEmptySpaces(CommonMstData data, string emptySpace)
        {
            List<CommonMstData> parentItemList = new List<CommonMstData>();
            if (data.ParentId == 0)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.TypeId)).ToList();
            }
            else if (data.ParentId > 3 && data.ParentId < 10000)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.ParentId)).ToList();
            }
            else
            {
                parentItemList.Add(lh.GetMasterDataFromDataBaseUsingMstId(data.ParentId.ToString()));
            }
            // A found parent always adds one level. The grandparent lookup below decides whether
            // to keep climbing.
            if (parentItemList.Count > 0)
            {
                emptySpace += "   ";
                
                List<CommonMstData> subParentItemList = new List<CommonMstData>();
                // The grandparent is looked up by the parent's TypeId when its Id is 0, by its
                // ParentId in AccountsTreeList when its Id is from 4 to 9999, and otherwise by the
                // parent's ParentId using the same three-way rule applied to data.
                if (parentItemList[0].Id == 0)
                {
                    subParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                }
                else if (parentItemList[0].Id > 3 && parentItemList[0].Id < 10000)
                {
                    subParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                }
                else
                {
                    if (parentItemList[0].ParentId == 0)
                    {
                        subParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                    }
                    else if (parentItemList[0].ParentId > 3 && parentItemList[0].ParentId < 10000)
                    {
                        subParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                    }
                    else
                    {
                        subParentItemList.Add(lh.GetMasterDataFromDataBaseUsingMstId(parentItemList[0].ParentId.ToString()));
                    }
                }

                if (subParentItemList.Count > 0)
                {
                    // Example: parent P is found and grandparent G has ParentId 2, so the else
                    // branch adds a second level and stops, giving six spaces. If G.ParentId were
                    // 0 or above 3, the method would recurse on P with three spaces and keep
                    // adding. With no grandparent found, only three spaces are added.
                    if (subParentItemList[0].ParentId > 3 || subParentItemList[0].ParentId == 0)
                    {
                        emptySpace = ApplyEmptySpaces(parentItemList[0], emptySpace);
                    }
                    else
                    {
                        emptySpace += "   ";
                    }
                }
            }

            return emptySpace;
        }

        /// <summary>
        /// Assets counterpart of GetBalanceSheetReportData, with the same error dialog. Here the
        /// balance is AssetsDebit minus AssetsCredit, the opposite order to
        /// GetAssetsReportDataList, so Debit=500 and Credit=200 give -300.
        /// </summary>
        private BalanceSheetReportData GetAssetsBalanceSheetReportData(XElement reportDataXEle)
        {
            BalanceSheetReportData data = new BalanceSheetReportData();
            try
            {
                data.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(reportDataXEle.Attribute("AccountId").Value);

                data.AssetsCredit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                data.AssetsDebit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);

                data.AssetsBalance = data.AssetsDebit - data.AssetsCredit; // Amount
                data.AssetsBalanceInCC = data.AssetsDebitInCC - data.AssetsCreditInCC;
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox cmsgBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                cmsgBox.ShowDialog();
            }

            return data;
        }

        /// <summary>
        /// Overwrites every total field of _summaryData with sums over the top-level rows of list.
        /// An empty list, or one with no matching rows, sets them all to zero.
        /// </summary>
        public void UpdateSummaryData(List<BalanceSheetReportData> list)
        {
            // Liabilities totals come from rows whose LiabilitiesAccount Id equals the Liabilities
            // type, or whose name is exactly the opening balances control account. Equals is
            // exact, so a name carrying indentation from GetReportDataList does not match. Each
            // row needs a non-null LiabilitiesAccount and LiabilitiesAccountName for this filter.
            List<BalanceSheetReportData> liabilityList = list.Where(x =>
                x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Liabilities))
                || x.LiabilitiesAccountName.Equals("Opening Balances Control Account")).ToList();
            _summaryData.LiabilitiesDebit = liabilityList.Sum(x => x.LiabilitiesDebit);
            _summaryData.LiabilitiesCredit = liabilityList.Sum(x => x.LiabilitiesCredit);

            _summaryData.LiabilitiesDebitInCC = liabilityList.Sum(x => x.LiabilitiesDebitInCC);
            _summaryData.LiabilitiesCreditInCC = liabilityList.Sum(x => x.LiabilitiesCreditInCC);

            _summaryData.LiabilitiesBalance = liabilityList.Sum(x => x.LiabilitiesBalance);
            _summaryData.LiabilitiesBalanceInCC = liabilityList.Sum(x => x.LiabilitiesBalanceInCC);

            // Assets totals use the Assets type id and the same exact name test, and are summed
            // separately from the liabilities side. Each row likewise needs a non-null
            // AssetsAccount and AssetsAccountName.
            List<BalanceSheetReportData> assetsList = list.Where(x =>
                x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets))
                || x.AssetsAccountName.Equals("Opening Balances Control Account")).ToList();
            _summaryData.AssetsDebit = assetsList.Sum(x => x.AssetsDebit);
            _summaryData.AssetsCredit = assetsList.Sum(x => x.AssetsCredit);

            _summaryData.AssetsDebitInCC = assetsList.Sum(x => x.AssetsDebitInCC);
            _summaryData.AssetsCreditInCC = assetsList.Sum(x => x.AssetsCreditInCC);

            _summaryData.AssetsBalance = assetsList.Sum(x => x.AssetsBalance);
            _summaryData.AssetsBalanceInCC = assetsList.Sum(x => x.AssetsBalanceInCC);
        }
    }
}
