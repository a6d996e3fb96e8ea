using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class PurchaseHistoryTests
    {
        [Fact]
        public void HistoryRowsComeFromTheProcedureAndTheSummaryTotalsTheirGross()
        {
            // What the purchase history window does with the history procedure's answer.
            var answer = XElement.Parse("<Data>" +
                "<Row Date='01/04/2024' VoucherNo='PV 1' Party='Supplier A' Qty='2' Rate='10.5' Gross='21' />" +
                "<Row Date='02/04/2024' VoucherNo='PV 7' Party='Supplier B' Qty='3' Rate='11' Gross='33' />" +
                "</Data>");
            var vm = new PurchaseHistoryViewModel();
            vm._purchaseHistoryDataList = vm.GetPurchaseHistoryDataList(answer);
            vm.SummaryData();

            Assert.Equal(2, vm._purchaseHistoryDataList.Count);
            Assert.Equal("PV 7", vm._purchaseHistoryDataList[1].VoucherNo);
            Assert.Equal(10.5m, vm._purchaseHistoryDataList[0].Rate);
            Assert.Equal(54m, vm._summaryDataSource[0].Gross);
        }
    }
}
