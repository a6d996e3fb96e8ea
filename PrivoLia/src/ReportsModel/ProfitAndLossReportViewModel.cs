/*
 * Turns report rows delivered as XML elements into profit and loss row objects for three layouts:
 * a flat debit/credit list, a two-sided T-form of expenses against incomes, and a newer row shape
 * that also carries amounts. Each Get...List method walks the child elements of the given element
 * and hands each one to a per-row parser. The matching Update method then totals a list into a
 * summary object. The summary objects are created once in the constructor and placed in
 * single-item lists, so the update methods refresh those lists in place. Stock account rows are
 * handled separately and, under stock valuation mode 2, have their Debit and Credit attributes
 * rewritten on the passed element before being read.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MstNameId = TalleTor.LandevelEnums.MstTypeId;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.ReportsModel
{
    public class ProfitAndLossReportViewModel
    {
        public List<ProfitAndLossReportData> _reportDataSource;
        /// <summary>
        /// The same instance sits in _summaryDataSource, so UpdateSummaryData changes what that
        /// list shows; assigning a new object here breaks that link.
        /// </summary>
        public ProfitAndLossReportData _reportData;
        public List<ProfitAndLossReportData> _summaryDataSource;

        public ProfitAndLossTFormReportData _tFormReportData;
        public List<ProfitAndLossReportTreeViewData> _treeViewDataSource;
        public List<ProfitAndLossTFormReportData> _tFormReportDataSource;
        /// <summary>
        /// Held as the only item of _tFormSummaryDataSource, which is how UpdateSummaryDataForTForm
        /// reaches the summary list.
        /// </summary>
        private ProfitAndLossTFormReportData _tformSummayData;
        public List<ProfitAndLossTFormReportData> _tFormSummaryDataSource;
        /// <summary>
        /// expencesList and incomesList start empty and no method in this class fills them.
        /// </summary>
        public List<ProfitAndLossReportNewData> expencesList;
        public List<ProfitAndLossReportNewData> incomesList;

        public List<CommonMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        /// <summary>
        /// Used only for the stock account lookup by name in GetProfitAndLossReportData.
        /// </summary>
        ListHelper lh;

        public ProfitAndLossReportViewModel()
        {
            lh = new ListHelper();

            BranchList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();

            _reportDataSource = new List<ProfitAndLossReportData>();
            _reportData = new ProfitAndLossReportData();
            _summaryDataSource = new List<ProfitAndLossReportData>();
            // The summary list holds _reportData itself, not a copy, so later totals appear in it
            // without rebuilding the list.
            _summaryDataSource.Add(_reportData);

            _tFormReportData = new ProfitAndLossTFormReportData();
            _treeViewDataSource = new List<ProfitAndLossReportTreeViewData>();
            _tFormReportDataSource = new List<ProfitAndLossTFormReportData>();
            _tformSummayData = new ProfitAndLossTFormReportData();
            _tFormSummaryDataSource = new List<ProfitAndLossTFormReportData>();
            _tFormSummaryDataSource.Add(_tformSummayData);


            expencesList = new List<ProfitAndLossReportNewData>();
            incomesList = new List<ProfitAndLossReportNewData>();

        }

        /// <summary>
        /// Parses every child element in document order and numbers the rows 1, 2, 3 and so on in
        /// RNo. The stock values are passed unchanged to each row parse, and an element with no
        /// children yields an empty list.
        /// </summary>
        public List<ProfitAndLossReportData> GetReportDataList(XElement dataXEle,int stkValuation, decimal closingStkValue, decimal openingStkValue)
        {
            List<ProfitAndLossReportData> list = new List<ProfitAndLossReportData>();

            int i = 0;

            foreach (XElement reportDataXEle in dataXEle.Elements())
            {
                ProfitAndLossReportData reportData = GetProfitAndLossReportData(reportDataXEle, stkValuation, closingStkValue, openingStkValue);
                i++;
                reportData.RNo = i;
                list.Add(reportData);
            }

            return list;
        }

        /// <summary>
        /// Reads optional attributes into a new row; an absent attribute leaves the row's default.
        /// A conversion error anywhere in the body is caught and shown in an error dialog, and the
        /// row filled so far is still returned, so callers get a partial row rather than an
        /// exception.
        /// </summary>
        private ProfitAndLossReportData GetProfitAndLossReportData(XElement reportDataXEle,int stkValuation, decimal closingStkValue, decimal openingStkValue)
        {
            ProfitAndLossReportData reportData = new ProfitAndLossReportData();
            try
            {
                if (reportDataXEle.Attribute("AccountGroup") != null)
                    reportData.AccountGroup = reportDataXEle.Attribute("AccountGroup").Value;

                if (reportDataXEle.Attribute("TypeName") != null)
                    reportData.TypeName = reportDataXEle.Attribute("TypeName").Value;

                if (reportDataXEle.Attribute("Account") != null)
                    reportData.AccountName = reportDataXEle.Attribute("Account").Value;

                if (reportDataXEle.Attribute("AccountTypeId") != null)
                    reportData.AccountTypeId = Convert.ToInt32(reportDataXEle.Attribute("AccountTypeId").Value);

                // Stock account names carry a marker telling opening from closing stock; the
                // marker is stripped so the bare name can be looked up as a stock account master
                // record.
                if (reportData.TypeName == "Stock Accounts")
                {
                    string stkAccountName = string.Empty;

                    if (reportDataXEle.Attribute("Account") != null)
                        stkAccountName = reportDataXEle.Attribute("Account").Value;

                    if (!string.IsNullOrEmpty(stkAccountName))
                    {
                        // The " (Closing)" test must come before the plain "Closing" test below,
                        // since that text also contains "Closing"; names matching only the plain
                        // words get a type id but keep their full text for the lookup.
                        if (stkAccountName.Contains(" (Closing)"))
                        {
                            reportData.AccountTypeId = Convert.ToInt32((int)MstTypeId.StockCloseStock);
                            stkAccountName = stkAccountName.Replace(" (Closing)", "");
                            // In valuation mode 2 a positive Debit is moved to Credit as
                            // closingStkValue divided by that Debit, and Debit is then zeroed even
                            // if no Credit attribute exists. Example: Debit 4 and closingStkValue
                            // 1000 give Credit 250 and Debit 0, so the row later nets to Credit
                            // 250.
                            if (stkValuation == 2)
                            {
                                if (reportDataXEle.Attribute("Debit") != null)
                                {

                                    if (Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value) > 0)
                                    {
                                        if (reportDataXEle.Attribute("Credit") != null)
                                            reportDataXEle.Attribute("Credit").Value = (closingStkValue / Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value)).ToString();
                                        reportDataXEle.Attribute("Debit").Value = 0.ToString();


                                    }
                                     


                                }
                                
                            }
                        }

                        else if (stkAccountName.Contains("(Opening) "))
                        {
                            reportData.AccountTypeId = Convert.ToInt32((int)MstTypeId.StockOpenStock);
                            stkAccountName = stkAccountName.Replace("(Opening) ", "");

                            // For opening stock in mode 2, a positive Debit is replaced by
                            // openingStkValue divided by it and Credit is left alone, so Debit 5
                            // with openingStkValue 1000 becomes Debit 200.
                            if (stkValuation == 2)
                            {
                                if (reportDataXEle.Attribute("Debit") != null)
                                {

                                    if (Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value) > 0)
                                    {
                                        reportDataXEle.Attribute("Debit").Value = (openingStkValue / Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value)).ToString();

                                    }
                                }
                            }
                        }

                        else if (stkAccountName.Contains("Closing"))
                        {
                            reportData.AccountTypeId = Convert.ToInt32((int)MstTypeId.StockCloseStock);
                        }

                        else if (stkAccountName.Contains("Opening"))
                        {
                            reportData.AccountTypeId = Convert.ToInt32((int)MstTypeId.StockOpenStock);
                        }

                    }

                    // The lookup runs only for a non-empty stripped name; otherwise Accounts keeps
                    // whatever the new row started with.
                    if (!string.IsNullOrEmpty(stkAccountName))
                        reportData.Accounts = lh.GetMasterDataFromDataBaseUsingName(stkAccountName, (int)MstNameId.StockAccounts);

                    // The sign of ParentId marks the side: the account with the closing marker
                    // gets the positive value, and any other stock account gets the negated one.
                    // The test uses the raw attribute, not the stripped name.
                    if (reportDataXEle.Attribute("Account") != null)
                    {
                        if (reportDataXEle.Attribute("Account").Value.Contains(" (Closing)"))
                        {
                            reportData.Accounts.ParentId = (int)MstParentId.CloseStockProfitAndLoss;
                        }
                        else
                        {
                            reportData.Accounts.ParentId = -(int)MstParentId.CloseStockProfitAndLoss;
                        }
                    }

                    reportData.Accounts.GroupId = 0;

                    // The name is reset to the full attribute text, marker included, and copied to
                    // AccountName, so the displayed row keeps its opening or closing label.
                    if (reportDataXEle.Attribute("Account") != null)
                        reportData.Accounts.Name = reportDataXEle.Attribute("Account").Value;

                    reportData.AccountName = reportData.Accounts.Name;
                }

                if (reportDataXEle.Attribute("Part") != null)
                    reportData.Part = Convert.ToInt32(reportDataXEle.Attribute("Part").Value);

                // These reads come after the stock rewrite above, so they use the replaced
                // attribute values.
                decimal debit = 0;
                decimal credit = 0;

                if (reportDataXEle.Attribute("Debit") != null)
                    debit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);

                if (reportDataXEle.Attribute("Credit") != null)
                    credit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);

                // Debit and Credit are netted so at most one side is set: debit 500 and credit 800
                // give d = -300, stored as Credit 300, and a zero net leaves both at their
                // defaults.
                decimal d = debit - credit;

                if (d > 0)
                {
                    reportData.Debit = d;
                }
                else if (d < 0)
                {
                    reportData.Credit = Math.Abs(d);
                }

                decimal debitInCC = 0;
                decimal creditInCC = 0;

                if (reportDataXEle.Attribute("DebitInCC") != null)
                    debitInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);

                if (reportDataXEle.Attribute("CreditInCC") != null)
                    creditInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);

                // The company-currency pair is netted the same way, independently of the base
                // pair, so the two sides may differ.
                decimal dInCC = debitInCC - creditInCC;

                if (dInCC > 0)
                {
                    reportData.DebitInCC = dInCC;
                }
                else if (dInCC < 0)
                {
                    reportData.CreditInCC = Math.Abs(dInCC);
                }

            }
            catch (Exception ex)
            {
                // The dialog is modal, so parsing waits until the user closes it.
                DataLibCustomMessageBox box = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                box.ShowDialog();
            }
            return reportData;

        }

       
        /// <summary>
        /// Totals each of the four columns across the list into the shared summary row; an empty
        /// list sets all four to zero.
        /// </summary>
        public void UpdateSummaryData(List<ProfitAndLossReportData> list)
        {
            _reportData.Debit = list.Sum(x => x.Debit);
            _reportData.DebitInCC = list.Sum(x => x.DebitInCC);
            _reportData.Credit = list.Sum(x => x.Credit);
            _reportData.CreditInCC = list.Sum(x => x.CreditInCC);
        }

        /// <summary>
        /// Rows are not numbered here, and the result also replaces _tFormReportDataSource, so code
        /// still holding the old list will not see the new rows.
        /// </summary>
        public List<ProfitAndLossTFormReportData> GetTFormReportDataList(XElement dataXEle)
        {
            List<ProfitAndLossTFormReportData> list = new List<ProfitAndLossTFormReportData>();
            foreach (XElement reportDataXEle in dataXEle.Elements())
            {
                ProfitAndLossTFormReportData reportData = GetProfitAndLossTFormReportData(reportDataXEle);

                list.Add(reportData);
            }

            _tFormReportDataSource = list;

            return list;
        }

        /// <summary>
        /// All six attributes must be present because each is read without a null check, and an
        /// absent one throws. Net amounts follow each side's normal balance: expenses are debit
        /// minus credit and incomes are credit minus debit, so IncomeDebit 100 and IncomeCredit 600
        /// give IncomeAmount 500.
        /// </summary>
        private ProfitAndLossTFormReportData GetProfitAndLossTFormReportData(XElement reportDataXEle)
        {
            ProfitAndLossTFormReportData reportData = new ProfitAndLossTFormReportData();

            reportData.ExpensesAccount = reportDataXEle.Attribute("ExpensesAccount").Value;
            reportData.ExpensesDebit = Convert.ToDecimal(reportDataXEle.Attribute("ExpensesDebit").Value);
            reportData.ExpensesCredit = Convert.ToDecimal(reportDataXEle.Attribute("ExpensesCredit").Value);
            reportData.ExpensesAmount = reportData.ExpensesDebit - reportData.ExpensesCredit;

            reportData.IncomeAccount = reportDataXEle.Attribute("IncomeAccount").Value;
            reportData.IncomeDebit = Convert.ToDecimal(reportDataXEle.Attribute("IncomeDebit").Value);
            reportData.IncomeCredit = Convert.ToDecimal(reportDataXEle.Attribute("IncomeCredit").Value);
            reportData.IncomeAmount = reportData.IncomeCredit - reportData.IncomeDebit;
            return reportData;
        }


        /// <summary>
        /// Totals all twelve columns into the row held in _tFormSummaryDataSource without changing
        /// the list passed in.
        /// </summary>
        public void UpdateSummaryDataForTForm(List<ProfitAndLossTFormReportData> list)
        {
            _tformSummayData.ExpensesAmount = list.Sum(x => x.ExpensesAmount);
            _tformSummayData.ExpensesAmountInCC = list.Sum(x => x.ExpensesAmountInCC);
            _tformSummayData.IncomeAmount = list.Sum(x => x.IncomeAmount);
            _tformSummayData.IncomesAmountInCC = list.Sum(x => x.IncomesAmountInCC);
            _tformSummayData.ExpensesDebit = list.Sum(x => x.ExpensesDebit);
            _tformSummayData.ExpensesDebitInCC = list.Sum(x => x.ExpensesDebitInCC);
            _tformSummayData.ExpensesCredit = list.Sum(x => x.ExpensesCredit);
            _tformSummayData.ExpensesCreditInCC = list.Sum(x => x.ExpensesCreditInCC);
            _tformSummayData.IncomeDebit = list.Sum(x => x.IncomeDebit);
            _tformSummayData.IncomeDebitInCC = list.Sum(x => x.IncomeDebitInCC);
            _tformSummayData.IncomeCredit = list.Sum(x => x.IncomeCredit);
            _tformSummayData.IncomeCreditInCC = list.Sum(x => x.IncomeCreditInCC);
        }


        /// <summary>
        /// Walks the children like GetReportDataList but assigns no row numbers and catches
        /// nothing, so a failed conversion in one row propagates out and no list is returned.
        /// </summary>
        public List<ProfitAndLossReportNewData> GetPAndLReportDataList(XElement dataXEle, int stkValuation, decimal closingStkValue, decimal openingStkValue)
        {
            List<ProfitAndLossReportNewData> list = new List<ProfitAndLossReportNewData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                ProfitAndLossReportNewData reportData = GetPAndLReportData(xele, stkValuation,closingStkValue,openingStkValue);
                list.Add(reportData);
            }

            return list;
        }

        /// <summary>
        /// Repeats the stock handling of GetProfitAndLossReportData, including the in-place
        /// attribute rewrite for valuation mode 2, but sets no type id, does no master data lookup
        /// and keeps Account exactly as given.
        /// </summary>
        public ProfitAndLossReportNewData GetPAndLReportData(XElement xele,int stkValuation, decimal closingStkValue, decimal openingStkValue)
        {
            ProfitAndLossReportNewData reportData = new ProfitAndLossReportNewData();
            if (xele.Attribute("AccountGroup") != null)
            { reportData.AccountGroup = xele.Attribute("AccountGroup").Value; }

            if (xele.Attribute("TypeName") != null)
            { reportData.TypeName = xele.Attribute("TypeName").Value; }

            if (xele.Attribute("Account") != null)
                reportData.Account = xele.Attribute("Account").Value;

            if (reportData.TypeName == "Stock Accounts")
            {
                string stkAccountName = string.Empty;

                if (xele.Attribute("Account") != null)
                    stkAccountName = xele.Attribute("Account").Value;

                if (!string.IsNullOrEmpty(stkAccountName))
                {
                    if (stkAccountName.Contains(" (Closing)"))
                    {
                        stkAccountName = stkAccountName.Replace(" (Closing)", "");

                        if (stkValuation == 2)
                        {
                            if (xele.Attribute("Debit") != null)
                            {

                                if (Convert.ToDecimal(xele.Attribute("Debit").Value) > 0)
                                {
                                    if (xele.Attribute("Credit") != null)

                                       xele.Attribute("Credit").Value = (closingStkValue / Convert.ToDecimal(xele.Attribute("Debit").Value)).ToString();
                                    xele.Attribute("Debit").Value = 0.ToString();


                                }

                            }
                        }

                    }
                    else if (stkAccountName.Contains("(Opening) "))
                    {
                        stkAccountName = stkAccountName.Replace("(Opening) ", "");

                        if (stkValuation == 2)
                        {
                            if (xele.Attribute("Debit") != null)
                            {
                                if (Convert.ToDecimal(xele.Attribute("Debit").Value) > 0)
                                {
                                    xele.Attribute("Debit").Value = (openingStkValue / Convert.ToDecimal(xele.Attribute("Debit").Value)).ToString();
                                }
                            }
                        }
                    }

                }
            }


            // Netting works as in the flat row: only the side with the larger total receives the
            // difference.
            decimal debit = 0;
            decimal credit = 0;

            if (xele.Attribute("Debit") != null)
                debit = Convert.ToDecimal(xele.Attribute("Debit").Value);

            if (xele.Attribute("Credit") != null)
                credit = Convert.ToDecimal(xele.Attribute("Credit").Value);

            decimal d = debit - credit;

            if (d > 0)
            {
                reportData.Debit = d;
            }
            else if (d < 0)
            {
                reportData.Credit = Math.Abs(d);
            }

            decimal debitInCC = 0;
            decimal creditInCC = 0;

            if (xele.Attribute("DebitInCC") != null)
                debitInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);

            if (xele.Attribute("CreditInCC") != null)
                creditInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

            decimal dInCC = debitInCC - creditInCC;

            if (dInCC > 0)
            {
                reportData.DebitInCC = dInCC;
            }
            else if (dInCC < 0)
            {
                reportData.CreditInCC = Math.Abs(dInCC);
            }

            // With an ExchangeRate attribute, Amount is converted by multiplying, so Amount 100
            // and ExchangeRate 3.5 give 350; without one the raw Amount is used.
            if (xele.Attribute("ExchangeRate") != null)
                reportData.Amount = Convert.ToDecimal(xele.Attribute("Amount").Value) * Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            else
                reportData.Amount = Convert.ToDecimal(xele.Attribute("Amount").Value);

            // Amount and AmountInCC must both be present, since unlike the other attributes they
            // are read without a null check.
            reportData.AmountInCC = Convert.ToDecimal(xele.Attribute("AmountInCC").Value);

            return reportData;
        }
    }
}
