using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.ReportsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class ProductionReportsTests
    {
        [Fact]
        public void StockBalancesRunOnFromRowToRowAndTheSummaryTotalsThem()
        {
            var data = new XElement("Data",
                new XElement("Row", new XAttribute("Product", "Yarn"), new XAttribute("BaseUnit", "Kg"), new XAttribute("RecQty", "10"), new XAttribute("IssQty", "3")),
                new XElement("Row", new XAttribute("Product", "Yarn"), new XAttribute("BaseUnit", "Kg"), new XAttribute("Description", "dyed"), new XAttribute("RecQty", "5"), new XAttribute("IssQty", "8")));
            var vm = new ProductionStockBalancesViewModel();

            var rows = vm.GetStockBalancesSummaryReportDataList(data, null);
            Assert.Equal(new[] { 7m, -3m }, rows.Select(r => r.BalanceQty));
            Assert.Equal("dyed", rows[1].Description);

            vm.UpdateBalances(rows);
            vm.UpdateSummaryData(rows, null);
            Assert.Equal(new[] { 7m, 4m }, rows.Select(r => r.BalanceQty));
            Assert.Equal(15m, vm._summaryData.ReceivedQty);
            Assert.Equal(11m, vm._summaryData.IssuedQty);
            Assert.Equal(4m, vm._summaryData.BalanceQty);
        }

        [Fact]
        public void ProfitAndLossTFormNetsExpensesAsDebitAndIncomeAsCredit()
        {
            var data = new XElement("Data",
                new XElement("Row", new XAttribute("ExpensesAccount", "Rent"), new XAttribute("ExpensesDebit", "500"), new XAttribute("ExpensesCredit", "50"),
                    new XAttribute("IncomeAccount", "Sales"), new XAttribute("IncomeDebit", "100"), new XAttribute("IncomeCredit", "2000")),
                new XElement("Row", new XAttribute("ExpensesAccount", "Wages"), new XAttribute("ExpensesDebit", "300"), new XAttribute("ExpensesCredit", "0"),
                    new XAttribute("IncomeAccount", ""), new XAttribute("IncomeDebit", "0"), new XAttribute("IncomeCredit", "0")));
            var vm = new ProfitAndLossReportViewModel();

            var rows = vm.GetTFormReportDataList(data);
            vm.UpdateSummaryDataForTForm(rows);

            Assert.Equal(new[] { 450m, 300m }, rows.Select(r => r.ExpensesAmount));
            Assert.Equal(1900m, rows[0].IncomeAmount);
            Assert.Same(rows, vm._tFormReportDataSource);
            Assert.Equal(750m, vm._tFormSummaryDataSource[0].ExpensesAmount);
            Assert.Equal(1900m, vm._tFormSummaryDataSource[0].IncomeAmount);
        }
    }
}

namespace Tests.PrivoLia
{
    public class PayRollLoansReportTests
    {
        [Fact]
        public void LoanRowsAreFilledByColumnNameAndNumberedFromOne()
        {
            var data = new XElement("Data",
                new XElement("Row", new XAttribute("EmployeeName", "Asha"), new XAttribute("LoanAccount", "Staff Loan"), new XAttribute("TotalAmount", "12000"), new XAttribute("Amount", "1000"), new XAttribute("Unknown", "x")),
                new XElement("Row", new XAttribute("EmployeeName", "Ravi"), new XAttribute("Amount", ""), new XAttribute("RNo", "9")));

            var rows = new global::PrivoLia.PayRollModel.PayRollLoansReportViewModel().GetReportDataList(data, null);

            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.RNo));
            Assert.Equal("Staff Loan", rows[0].LoanAccount);
            Assert.Equal(12000m, rows[0].TotalAmount);
            Assert.Equal(new[] { 1000m, 0m }, rows.Select(r => r.Amount));
            Assert.Equal("Ravi", rows[1].EmployeeName);
        }
    }
}
