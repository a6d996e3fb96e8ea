/*
 * Builds one branch's figures for a branch-wise balance sheet. DataGridValuesGettingProcess sends
 * an as-at date, a fixed set of menu ids and the branch id to one stored procedure twice, and
 * ListLoadingProcess parses the replies into liabilities and assets rows. Each row is resolved to
 * master data, its debit and credit attributes become a balance, and parent rows from the view
 * model are inserted ahead of it with indented names. An opening-balance row and control account
 * rows then carry the gap between assets and liabilities. ListAssignToDataGridProcess builds
 * _viewModel._reportDataSource, and GetBranchWiseData copies it into the B1 to B10 fields chosen
 * by the branch index i.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        #region Data Filling Process
        /// <summary>
        /// This Method is used to Getting values from DataBase
        /// </summary>
        /// <param name="i"></param>
        public void DataGridValuesGettingProcess(int i, long branchId)
        {
            // Without an as-at date nothing is queried or cleared, so the grid keeps whatever it
            // showed before.
            if (dpAsAt.SelectedDate.HasValue)
            {
                // Zeroed before GetStkValue so a stock value left from an earlier branch is not
                // used in the inventory division in GetAssetsReportDataList.
                stkValue = 0;
                //XML Element For Increasing the values of CASH Transaction
                XElement removeTypeofRep = new XElement("ReportData");

                string result = string.Empty;
                string strResult = string.Empty;
                XElement elementForCash = new XElement("ReportData");
                // The as-at date is written as a four-digit year, two-digit month and two-digit
                // day; Options holds every filter sent to the procedure.
                XElement Options = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));

                elementForCash.Add(Options);
                // Each InputMenuData child names one menu by its integer id; the same seventeen
                // ids are sent on every call, whatever the branch.
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BATCH))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BRANCH))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.AGENT))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BIDS))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.COSTCENTER))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PROJECT))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SPONCER))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BANK))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.CASHINHAND))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.CUSTOMER))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SUPPLIER))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.OTHERRECEIVABLES))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ADMINISTRATIVEEXPENSES))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.OTHERPAYABLES))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BRANCHCURRENCY))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.OTHERINCOME))));
                Options.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.FAXSURANCERECEIVABLE))));

                // The branch filter sits inside Options next to the menu list, so both queries
                // below share one request element.
                XElement MstData = new XElement("MstData", new XAttribute("BranchId", branchId));
                Options.Add(MstData);


                //Getting Increasing Values of Transaction                
                strResult = dch.GetResultFromDataBase(SPName.prRptReportRuleApplyForBalSheet.ToString(), elementForCash, TransType.NetOpnBalInCCForBalSheet.ToString());

                // Both calls use the same procedure and request and differ only in the TransType
                // string. strResult holds the NetOpnBalInCCForBalSheet reply and result the
                // NetOpnBalForBalSheet one; they are passed in that order, so inside
                // ListLoadingProcess the parameter named result holds the NetOpnBalInCCForBalSheet
                // text.
                result = dch.GetResultFromDataBase(SPName.prRptReportRuleApplyForBalSheet.ToString(), elementForCash, TransType.NetOpnBalForBalSheet.ToString());

                // GetStkValue runs before ListLoadingProcess because the asset parsing reads
                // stkValue for inventory rows.
                GetStkValue(branchId);

                ListLoadingProcess(strResult, result, i);
            }
        }

        /// <summary>
        /// Rebuilds the liabilities and assets lists for branch index i. The result parameter
        /// supplies the Liabilities and Assets sections, and strResult supplies the control account
        /// entries. Nothing reaches the grid unless both strings are non-empty and result's root
        /// has child elements; otherwise the grid keeps a null ItemsSource and an empty data
        /// source.
        /// </summary>
        public void ListLoadingProcess(string result, string strResult, int i)
        {
            // Cleared first so an empty load leaves an empty grid rather than the previous
            // figures.
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._reportDataSource = new List<BalanceSheetReportData>();

            liabilitiesList = new List<BalanceSheetReportData>();
            assetsList = new List<BalanceSheetReportData>();

            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(strResult))
            {
                XElement elements = XElement.Parse(result);
                List<XElement> values = elements.Elements().ToList();
                if (elements.HasElements)
                {
                    // A later Liabilities or Assets element replaces the list built from an
                    // earlier one of the same name; other element names are ignored.
                    foreach (XElement element in elements.Elements())
                    {
                        if (element.Name == "Liabilities")
                        {
                            liabilitiesList = GetReportDataList(element);
                        }
                        else if (element.Name == "Assets")
                        {
                            assetsList = GetAssetsReportDataList(element);
                        }

                    }

                    decimal balInCC = 0;
                    // The sign picks the side. For example, 500 adds an assets row of 500, and
                    // -250 adds a liabilities row of 250 with its InCC figure also made positive.
                    // A value of 0 adds no row. Id -99 marks this row so the code below can find
                    // it.
                    decimal controlBalance = GetOpeningControlAccountBalance(i, out balInCC);
                    if (controlBalance > 0)
                    {
                        BalanceSheetReportData bList = new BalanceSheetReportData();
                        bList.AssetsAccountName = "  Opening Balances Control Account";
                        bList.AssetsAccount.GroupId = 1;
                        bList.AssetsAccount.ParentId = Convert.ToInt32(MstTypeId.DirectEntryAssets);
                        bList.AssetsAccount.Id = -99;
                        bList.AssetsBalance = controlBalance;
                        bList.AssetsTotal = controlBalance;
                        bList.AssetsBalanceInCC = balInCC;
                        bList.AssetsTotalInCC = balInCC;
                        assetsList.Add(bList);
                    }
                    else if (controlBalance < 0)
                    {
                        BalanceSheetReportData bList = new BalanceSheetReportData();
                        bList.LiabilitiesAccountName = "  Opening Balances Control Account";
                        bList.LiabilitiesAccount.GroupId = 1;
                        bList.LiabilitiesAccount.Id = -99;
                        bList.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.DirectEntryLiabilities);
                        bList.LiabilitiesBalance = Math.Abs(controlBalance);
                        bList.LiabilitiesTotal = Math.Abs(controlBalance);
                        bList.LiabilitiesBalanceInCC = Math.Abs(balInCC);
                        bList.LiabilitiesTotalInCC = Math.Abs(balInCC);
                        liabilitiesList.Add(bList);
                    }

                    decimal BlCC = 0;
                    // Computed after the opening row is added, so that row is counted in the sums;
                    // for example, assets of 1,000 and 500 less liabilities of 1,200 give 300.
                    decimal balance = GetControlAccountListBalance(assetsList, liabilitiesList, out BlCC);

                    // strResult carries the control account entries; only the grandchildren of its
                    // root are read.
                    XElement parsedData = XElement.Parse(strResult);

                    List<BalanceSheetReportData> controlAccountList = GetReportDataListForControlAccounts(parsedData, balance, BlCC);
                    if (controlAccountList != null && controlAccountList.Count > 0)
                    {
                        // A -9 control row has ParentId -99. When such a row exists and no -99 row
                        // was added above, an empty -99 placeholder with no balance is added to
                        // act as its parent.
                        if (liabilitiesList != null && (balance != 0 || BlCC != 0))
                        {
                            if (liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(-99)).Count() == 0 && controlAccountList.Where(x => x.LiabilitiesAccount.Id.Equals(-9)).Count() > 0)
                            {
                                BalanceSheetReportData bList = new BalanceSheetReportData();
                                bList.LiabilitiesAccountName = "  Opening Balances Control Account";
                                bList.LiabilitiesAccount.GroupId = 1;
                                bList.LiabilitiesAccount.Id = -99;
                                bList.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.DirectEntryLiabilities);
                                liabilitiesList.Add(bList);
                            }
                        }

                        // The list is rebuilt with the control account rows first. The original
                        // rows follow in their own order unless their trimmed name is already
                        // present, so a later duplicate name among them is also dropped. Trimming
                        // is needed because names carry indentation prefixes.
                        List<BalanceSheetReportData> LiabilitiesList2 = liabilitiesList;

                        liabilitiesList = new List<BalanceSheetReportData>();
                        liabilitiesList.AddRange(controlAccountList);

                        foreach (BalanceSheetReportData tList in LiabilitiesList2)
                        {
                            List<BalanceSheetReportData> MatchedList = liabilitiesList.Where(x => x.LiabilitiesAccountName.Trim().Equals(tList.LiabilitiesAccountName.Trim())).ToList();

                            if (MatchedList != null && MatchedList.Count > 0)
                                continue;
                            else
                                liabilitiesList.Add(tList);
                        }
                    }

                    // Reached whenever result parsed with children, even if controlAccountList
                    // came back empty.
                    ListAssignToDataGridProcess(i);

                }
            }
        }

        /// <summary>
        /// Builds control account liability rows from the grandchildren of dataXEle. Every row gets
        /// the same controlBalance and controlBalanceInCC, the assets-less-liabilities gap, rather
        /// than a per-account figure. When both values are zero, no rows are produced.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataListForControlAccounts(XElement dataXEle, decimal controlBalance, decimal controlBalanceInCC)
        {
            List<BalanceSheetReportData> balanceSheetDataList = new List<BalanceSheetReportData>();
            List<CommonMstData> mstDataList = new List<CommonMstData>();

            foreach (var element in dataXEle.Elements().Elements())
            {
                BalanceSheetReportData balanceSheetData = new BalanceSheetReportData();
                // AccountId is required; a missing attribute throws here.
                balanceSheetData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("AccountId").Value);
                balanceSheetData.LiabilitiesAccountName = balanceSheetData.LiabilitiesAccount.Name;
                // An account whose lookup returns Id 0 becomes the generic " Control Account" with
                // Id -9 and ParentId -99, which is the Id of the opening balances control row.
                if (balanceSheetData.LiabilitiesAccount.Id == 0)
                {
                    balanceSheetData.LiabilitiesAccount.ParentId = -99;
                    balanceSheetData.LiabilitiesAccount.Id = -9;
                    balanceSheetData.LiabilitiesAccountName = " Control Account";
                }
                if (element.Attribute("TypeId") != null)
                    balanceSheetData.TypeId = Convert.ToInt32(element.Attribute("TypeId").Value);

                balanceSheetData.LiabilitiesBalance = controlBalance;
                balanceSheetData.LiabilitiesBalanceInCC = controlBalanceInCC;

                if (balanceSheetData.LiabilitiesBalance != 0 || balanceSheetData.LiabilitiesBalanceInCC != 0)
                {
                    // Parent rows returned by the view model go in ahead of the account row.
                    // mstDataList is shared by all elements in this call, so whatever the view
                    // model records there carries from one account to the next. A parent ParentId
                    // of 0 is replaced by its TypeId, and names get the indentation
                    // ApplyEmptySpaces returns.
                    List<BalanceSheetReportData> eList = _viewModel.GetLiabilitiesParentData(balanceSheetData, mstDataList);
                    foreach (BalanceSheetReportData BSData in eList)
                    {
                        if (BSData.LiabilitiesAccount.ParentId == 0)
                        {
                            BSData.LiabilitiesAccount.ParentId = BSData.LiabilitiesAccount.TypeId;
                        }
                        var EmptySpaces = _viewModel.ApplyEmptySpaces(BSData.LiabilitiesAccount, string.Empty);
                        BSData.LiabilitiesAccountName = EmptySpaces + BSData.LiabilitiesAccountName;

                        balanceSheetDataList.Add(BSData);
                    }
                    var Spaces = _viewModel.ApplyEmptySpaces(balanceSheetData.LiabilitiesAccount, string.Empty);
                    balanceSheetData.LiabilitiesAccountName = Spaces + balanceSheetData.LiabilitiesAccountName;
                    balanceSheetDataList.Add(balanceSheetData);
                }
            }
            return balanceSheetDataList;
        }


        /// <summary>
        /// Gets the control account balance as assets less liabilities
        /// </summary>
        /// <param name="assetsList"></param>
        /// <param name="liabilitiesList"></param>
        /// <returns></returns>
        private decimal GetControlAccountListBalance(List<BalanceSheetReportData> assetsList, List<BalanceSheetReportData> liabilitiesList, out decimal controlBlnceInCC)
        {
            // The InCC gap is computed the same way and returned through controlBlnceInCC; empty
            // lists sum to 0.
            decimal controlBalance = 0;
            controlBlnceInCC = 0;
            decimal assetsBalance = 0;
            decimal libBalance = 0;

            assetsBalance = assetsList.Sum(x => x.AssetsBalance);
            libBalance = liabilitiesList.Sum(x => x.LiabilitiesBalance);

            controlBalance = assetsBalance - libBalance;
            controlBlnceInCC = assetsList.Sum(x => x.AssetsBalanceInCC) - liabilitiesList.Sum(x => x.LiabilitiesBalanceInCC);

            return controlBalance;
        }

        /// <summary>
        /// This method to add LIAB list (depends upon Title/Group/Account Wise)
        /// </summary>
        /// <param name="dataXEle"></param>
        public List<BalanceSheetReportData> GetReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> balanceSheetDataList = new List<BalanceSheetReportData>();
            List<CommonMstData> mstDataList = new List<CommonMstData>();

            // Each child element is one account row; AccountId, Debit and Credit must be present,
            // since their values are read without a null check.
            foreach (var element in dataXEle.Elements())
            {
                BalanceSheetReportData balanceSheetData = new BalanceSheetReportData();
                balanceSheetData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("AccountId").Value);
                balanceSheetData.LiabilitiesAccountName = balanceSheetData.LiabilitiesAccount.Name;
                if (element.Attribute("TypeId") != null) balanceSheetData.TypeId = Convert.ToInt32(element.Attribute("TypeId").Value);
                if (element.Attribute("BranchId") != null) balanceSheetData.Branch.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BranchId").Value);
                // Both branches map the attributes the same way, so the presence of ExchangeRate
                // does not change the figures. Debit goes to LiabilitiesCredit and Credit goes to
                // LiabilitiesDebit.
                if (element.Attribute("ExchangeRate") != null)
                {
                    balanceSheetData.LiabilitiesCredit = Convert.ToDecimal(element.Attribute("Debit").Value);
                    balanceSheetData.LiabilitiesDebit = Convert.ToDecimal(element.Attribute("Credit").Value);
                    if (element.Attribute("DebitInCC") != null) balanceSheetData.LiabilitiesCreditInCC = Convert.ToDecimal(element.Attribute("DebitInCC").Value);
                    if (element.Attribute("CreditInCC") != null) balanceSheetData.LiabilitiesDebitInCC = Convert.ToDecimal(element.Attribute("CreditInCC").Value);
                }
                else
                {
                    balanceSheetData.LiabilitiesCredit = Convert.ToDecimal(element.Attribute("Debit").Value);
                    balanceSheetData.LiabilitiesDebit = Convert.ToDecimal(element.Attribute("Credit").Value);
                    if (element.Attribute("DebitInCC") != null) balanceSheetData.LiabilitiesCreditInCC = Convert.ToDecimal(element.Attribute("DebitInCC").Value);
                    if (element.Attribute("CreditInCC") != null) balanceSheetData.LiabilitiesDebitInCC = Convert.ToDecimal(element.Attribute("CreditInCC").Value);
                }

                // Because of that swap, the balance is the Credit attribute less the Debit
                // attribute; for example, Debit 100 and Credit 400 give 400 - 100 = 300.
                balanceSheetData.LiabilitiesBalance = balanceSheetData.LiabilitiesDebit - balanceSheetData.LiabilitiesCredit;
                balanceSheetData.LiabilitiesBalanceInCC = balanceSheetData.LiabilitiesDebitInCC - balanceSheetData.LiabilitiesCreditInCC;
                // Rows with zero balances are dropped, except rows whose TypeId is VatTaxAssets,
                // which are kept even at zero.
                if (balanceSheetData.LiabilitiesBalance != 0 || balanceSheetData.LiabilitiesBalanceInCC != 0 || balanceSheetData.TypeId.Equals(Convert.ToInt32(MstTypeId.VatTaxAssets)))
                {
                    List<BalanceSheetReportData> eList = _viewModel.GetLiabilitiesParentData(balanceSheetData, mstDataList);
                    foreach (BalanceSheetReportData BSData in eList)
                    {
                        if (BSData.LiabilitiesAccount.ParentId == 0)
                        {
                            BSData.LiabilitiesAccount.ParentId = BSData.LiabilitiesAccount.TypeId;
                        }
                        var EmptySpaces = _viewModel.ApplyEmptySpaces(BSData.LiabilitiesAccount, string.Empty);
                        BSData.LiabilitiesAccountName = EmptySpaces + BSData.LiabilitiesAccountName;

                        balanceSheetDataList.Add(BSData);
                    }
                    var Spaces = _viewModel.ApplyEmptySpaces(balanceSheetData.LiabilitiesAccount, string.Empty);
                    balanceSheetData.LiabilitiesAccountName = Spaces + balanceSheetData.LiabilitiesAccountName;

                    // This runs after ApplyEmptySpaces, so the account row's indentation is worked
                    // out from the ParentId as returned by the lookup, unlike the parent rows
                    // above.
                    if (balanceSheetData.LiabilitiesAccount.ParentId == 0)
                    {
                        balanceSheetData.LiabilitiesAccount.ParentId = balanceSheetData.LiabilitiesAccount.TypeId;
                    }

                    balanceSheetDataList.Add(balanceSheetData);
                }
            }
            return balanceSheetDataList;
        }

        /// <summary>
        /// This method to add ASSETS list
        /// </summary>
        /// <param name="dataXEle"></param>
        public List<BalanceSheetReportData> GetAssetsReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> balanceSheetDataList = new List<BalanceSheetReportData>();
            List<CommonMstData> mstDataList = new List<CommonMstData>();

            // Unlike the liabilities list, every amount attribute is optional here, and a missing
            // one leaves its field unset.
            foreach (var element in dataXEle.Elements())
            {
                BalanceSheetReportData balanceSheetData = new BalanceSheetReportData();
                balanceSheetData.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("AccountId").Value);
                balanceSheetData.AssetsAccountName = balanceSheetData.AssetsAccount.Name;

                if (element.Attribute("BranchId") != null) balanceSheetData.Branch.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BranchId").Value);
                // Attributes are swapped as for liabilities: Debit feeds AssetsCredit and Credit
                // feeds AssetsDebit.
                if (element.Attribute("Debit") != null) balanceSheetData.AssetsCredit = Convert.ToDecimal(element.Attribute("Debit").Value);
                if (element.Attribute("Credit") != null) balanceSheetData.AssetsDebit = Convert.ToDecimal(element.Attribute("Credit").Value);
                if (element.Attribute("DebitInCC") != null) balanceSheetData.AssetsCreditInCC = Convert.ToDecimal(element.Attribute("DebitInCC").Value);
                if (element.Attribute("CreditInCC") != null) balanceSheetData.AssetsDebitInCC = Convert.ToDecimal(element.Attribute("CreditInCC").Value);

                //Calculate Stock Value For Individual Item
                if (element.Attribute("TypeId") != null && Convert.ToInt32(element.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.Inventory))
                {
                    // For inventory, the Debit attribute divides stkValue and the quotient
                    // replaces the debit side. For example, stkValue 1,200 and Debit 4 give
                    // AssetsDebit 300, AssetsDebitInCC 300 and AssetsCredit 0. The zero check
                    // avoids division by zero; such a row keeps its raw values.
                    if (balanceSheetData.AssetsCredit != 0)
                    {
                        balanceSheetData.AssetsDebit = stkValue / balanceSheetData.AssetsCredit;
                        //Stock Value is Single for the given item so we have to assign it in debit
                        balanceSheetData.AssetsDebitInCC = balanceSheetData.AssetsDebit;
                        balanceSheetData.AssetsCredit = 0;
                    }
                }

                // Other rows end as the Debit attribute less the Credit attribute, for example 500
                // and 200 give 300. For the inventory example this gives 0 - 300 = -300, which
                // passes the non-zero test below.
                balanceSheetData.AssetsBalance = balanceSheetData.AssetsCredit - balanceSheetData.AssetsDebit;
                balanceSheetData.AssetsBalanceInCC = balanceSheetData.AssetsCreditInCC - balanceSheetData.AssetsDebitInCC;
                if (balanceSheetData.AssetsBalance != 0 || balanceSheetData.AssetsBalanceInCC != 0)
                {
                    // Inventory rows are flipped to debit less credit, so the example ends at 300.
                    // Its InCC balance is 300 less any DebitInCC value, because AssetsCreditInCC
                    // is not zeroed above.
                    if (element.Attribute("TypeId") != null && Convert.ToInt32(element.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.Inventory))
                    {
                        balanceSheetData.AssetsBalance = balanceSheetData.AssetsDebit - balanceSheetData.AssetsCredit;
                        balanceSheetData.AssetsBalanceInCC = balanceSheetData.AssetsDebitInCC - balanceSheetData.AssetsCreditInCC;
                    }
                    // Parent insertion, the ParentId fallback and indentation work as in the
                    // liabilities list, using the assets fields.
                    List<BalanceSheetReportData> eList = _viewModel.GetAssetsParentData(balanceSheetData, mstDataList);
                    foreach (BalanceSheetReportData BSData in eList)
                    {
                        if (BSData.AssetsAccount.ParentId == 0)
                        {
                            BSData.AssetsAccount.ParentId = BSData.AssetsAccount.TypeId;
                        }
                        var EmptySpaces = _viewModel.ApplyEmptySpaces(BSData.AssetsAccount, string.Empty);
                        BSData.AssetsAccountName = EmptySpaces + BSData.AssetsAccountName;

                        balanceSheetDataList.Add(BSData);
                    }
                    var Spaces = _viewModel.ApplyEmptySpaces(balanceSheetData.AssetsAccount, string.Empty);
                    balanceSheetData.AssetsAccountName = Spaces + balanceSheetData.AssetsAccountName;

                    if (balanceSheetData.AssetsAccount.ParentId == 0)
                    {
                        balanceSheetData.AssetsAccount.ParentId = balanceSheetData.AssetsAccount.TypeId;
                    }

                    balanceSheetDataList.Add(balanceSheetData);
                }
            }
            return balanceSheetDataList;
        }
        #endregion

        #region List Filling Process

        /// <summary>
        /// This method to Order the List Depends Upon MstId
        /// </summary>
        /// <param name="i"></param>
        public void ListAssignToDataGridProcess(int i)
        {

            // Parent totals for both sides are calculated before filtering, and filtering comes
            // before the fill step. GetBranchWiseData runs last and copies whatever
            // _viewModel._reportDataSource holds after UpdateSummaryData.
            LiabilityParentDataCalculationProcess();    //Getting Parent Calculated data for Liabilities
            AssetsParentDataCalculationProcess();       //Getting Parent Calculated data for Assets

            LiabilityListFiltering(i);                  //Filtering Liability list and re-maining Remaining Parent Groups ..
            AssetsListFiltering(i);                     //Filtering Assets list and re-maining Remaining Parent Groups ..

            // isSummary picks exactly one of the two fill routines.
            if (isSummary)
            {
                DataSourceFillingProcessForSummaryViewNew(i);              //Added to List the last data from Liab n Assets Group 
            }
            else
            {
                DataSourceFillingProcessForDetailedView(i);         // Filling Data Source according to ViewType Selection if Summary is untick
            }
            UpdateSummaryData(_viewModel._reportDataSource, i);

            GetBranchWiseData(i);
        }

        /// <summary>
        /// Copies each report row's liabilities and assets balance and total into the field set
        /// numbered by i; for example, i = 3 fills B3LibBal, B3LibTot, B3AssBal and B3AssTot. An i
        /// outside 1 to 10 still appends a row, with only the name and Account set. branchWiseList
        /// is appended to and not cleared here, so rows from each branch's call accumulate.
        /// </summary>
        public void GetBranchWiseData(int i)
        {
            foreach (var x in _viewModel._reportDataSource)
            {
                BalanceSheetReportData obj = new BalanceSheetReportData();
                switch (i)
                {
                    #region 1-10
                    case 1:
                        obj.B1LibBal = x.LiabilitiesBalance;
                        obj.B1LibTot = x.LiabilitiesTotal;
                        obj.B1AssBal = x.AssetsBalance;                        
                        obj.B1AssTot = x.AssetsTotal;
                        break;
                    case 2:
                        obj.B2LibBal = x.LiabilitiesBalance;
                        obj.B2LibTot = x.LiabilitiesTotal;
                        obj.B2AssBal = x.AssetsBalance;
                        obj.B2AssTot = x.AssetsTotal;
                        break;
                    case 3:
                        obj.B3LibBal = x.LiabilitiesBalance;
                        obj.B3LibTot = x.LiabilitiesTotal;
                        obj.B3AssBal = x.AssetsBalance;
                        obj.B3AssTot = x.AssetsTotal;
                        break;
                    case 4:
                        obj.B4LibBal = x.LiabilitiesBalance;
                        obj.B4LibTot = x.LiabilitiesTotal;
                        obj.B4AssBal = x.AssetsBalance;
                        obj.B4AssTot = x.AssetsTotal;
                        break;
                    case 5:
                        obj.B5LibBal = x.LiabilitiesBalance;
                        obj.B5LibTot = x.LiabilitiesTotal;
                        obj.B5AssBal = x.AssetsBalance;
                        obj.B5AssTot = x.AssetsTotal;
                        break;
                    case 6:
                        obj.B6LibBal = x.LiabilitiesBalance;
                        obj.B6LibTot = x.LiabilitiesTotal;
                        obj.B6AssBal = x.AssetsBalance;
                        obj.B6AssTot = x.AssetsTotal;
                        break;
                    case 7:
                        obj.B7LibBal = x.LiabilitiesBalance;
                        obj.B7LibTot = x.LiabilitiesTotal;
                        obj.B7AssBal = x.AssetsBalance;
                        obj.B7AssTot = x.AssetsTotal;
                        break;
                    case 8:
                        obj.B8LibBal = x.LiabilitiesBalance;
                        obj.B8LibTot = x.LiabilitiesTotal;
                        obj.B8AssBal = x.AssetsBalance;
                        obj.B8AssTot = x.AssetsTotal;
                        break;
                    case 9:
                        obj.B9LibBal = x.LiabilitiesBalance;
                        obj.B9LibTot = x.LiabilitiesTotal;
                        obj.B9AssBal = x.AssetsBalance;
                        obj.B9AssTot = x.AssetsTotal;
                        break;
                    case 10:
                        obj.B10LibBal = x.LiabilitiesBalance;
                        obj.B10LibTot = x.LiabilitiesTotal;
                        obj.B10AssBal = x.AssetsBalance;
                        obj.B10AssTot = x.AssetsTotal;
                        break;
                        #endregion
                }
                // Only the liabilities-side name is carried over; the assets name is not copied.
                obj.LiabilitiesAccountName = x.LiabilitiesAccountName;
                obj.Account = x.Account;
                branchWiseList.Add(obj);
            }
        }
        #endregion
    }
}
