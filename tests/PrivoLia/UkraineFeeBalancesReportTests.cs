using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class UkraineFeeBalancesReportTests
    {
        [Fact]
        public void RowsAreReadByPropertyNameTheBalanceIsRecomputedAndTheAmountsTotalled()
        {
            var vm = new UkraineFeeBalancesReportViewModel();
            var rows = new XElement("Report",
                new XElement("Row", new XAttribute("FeeAmountInRs", "5000"), new XAttribute("ReceivedAmount", "3200"), new XAttribute("Balance", "1")),
                new XElement("Row", new XAttribute("FeeAmountInRs", "1000"), new XAttribute("ReceivedAmount", "1000")));

            var list = vm.GetReportDataList(rows, null);
            vm.SummaryData(list, null);

            Assert.Equal(new[] { 1800m, 0m }, list.Select(x => x.Balance));
            Assert.Equal(6000m, vm._summaryData.FeeAmountInRs);
            Assert.Equal(4200m, vm._summaryData.ReceivedAmount);
            Assert.Equal(1800m, vm._summaryData.Balance);
        }
    }
}
