using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class DynamicRestaurantReportViewModelTests
    {
        [Fact]
        public void RowsAreReadByAttributeNameAndTheBusinessDayMovesTheToDate()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var vm = new DynamicRestaurantReportViewModel();
            var rows = vm.GetReportDataList(XElement.Parse("<Data><Row Ingredients='Rice' Cheque='12.5' TotalValue=''/><Row Ingredients='Dal'/></Data>"), null);
            Assert.Equal(2, rows.Count);
            Assert.Equal("Rice", rows[0].Ingredients);
            Assert.Equal(12.5m, rows[0].Cheque);
            Assert.Equal(0m, rows[0].TotalValue);
            Assert.Equal("Dal", rows[1].Ingredients);

            string sp;
            var plain = vm.GetReportFilterXElementWithTime(7, "2024-03-31", "2024-03-31", "Plain", "Timed", out sp);
            Assert.Equal("Plain", sp);
            Assert.Equal("2024-03-31", (string)plain.Element("Options").Attribute("ToDate"));

            bool saved = LoginUserOptions.ConsiderTimeSystemForReports;
            try
            {
                LoginUserOptions.ConsiderTimeSystemForReports = true;
                vm.FromTime = "06:00";
                vm.ToTime = "02:00";
                vm.ExtraDays = 1;
                var timed = vm.GetReportFilterXElementWithTime(7, "2024-03-31", "2024-03-31", "Plain", "Timed", out sp);
                Assert.Equal("Timed", sp);
                Assert.Equal("2024-03-31 06:00", (string)timed.Element("Options").Attribute("FromDate"));
                Assert.Equal("2024-04-01 02:00", (string)timed.Element("Options").Attribute("ToDate"));
            }
            finally
            {
                LoginUserOptions.ConsiderTimeSystemForReports = saved;
            }
        }
    }
}
