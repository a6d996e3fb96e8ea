using System.Linq;
using System.Xml.Linq;
using PrivoLia.ProductionModels;
using Xunit;

namespace Tests.RalbeFen
{
    public class ProductionStockLedgerTests
    {
        [Fact]
        public void LedgerRowsAreReadNumberedAndCarryARunningBalanceThatTheSummaryCloses()
        {
            XElement Row(string vn, string rec, string iss) => new XElement("Row", new XAttribute("Date", "2024-04-01"),
                new XAttribute("VS", "PR"), new XAttribute("VN", vn), new XAttribute("VoucherNo", "PR" + vn), new XAttribute("Branch", "Main"),
                new XAttribute("RecQty", rec), new XAttribute("RecValue", "20.5"), new XAttribute("IssQty", iss), new XAttribute("IssValue", "8"));
            var vm = new PendingStockLedgerReportViewModel();

            var list = vm.GetReportDataList(new XElement("Report", Row("1", "10", "0"), Row("2", "0", "4"), new XElement("Row", new XAttribute("VN", "3"))), null);
            vm.UpdateBalances(list);
            vm.UpdateSummaryData(list, null);

            Assert.Equal(new[] { 1, 2, 3 }, list.Select(x => x.RNo));
            Assert.Equal("PR1", list[0].VoucherNo);
            Assert.Equal(20.5m, list[0].ReceivedValue);
            Assert.Equal(new[] { 10m, 6m, 6m }, list.Select(x => x.BalanceQty));   // a row without quantities keeps the balance
            Assert.Equal(string.Empty, list[2].Branch);
            Assert.Equal(10m, vm._summaryData.ReceivedQty);
            Assert.Equal(4m, vm._summaryData.IssuedQty);
            Assert.Equal(6m, vm._summaryData.BalanceQty);
            Assert.Same(vm._summaryData, vm.summaryDataSource.Single());
        }
    }
}
