using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class InventoryListingReportViewModelTests
    {
        [Fact]
        public void RowsAreNumberedAndValuedAtTheAverageInputRate()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var data = XElement.Parse("<Data><Row Product='Soap' ProductHSN='3401' Qty='8' Net='300' InputQty='20' InputValue='500'/>"
                    + "<Row Product='Oil' Qty='5' InputQty='0' InputValue='90'/></Data>");

                var rows = new InventoryListingReportViewModel().GetReportDataList(data);

                Assert.Equal(2, rows.Count);
                Assert.Equal(1, rows[0].RNo);
                Assert.Equal("3401", rows[0].ProductHSN);
                Assert.Equal(25m, rows[0].Rate);
                Assert.Equal(200m, rows[0].Gross);
                Assert.Equal(300m, rows[0].Net);
                Assert.Equal(2, rows[1].RNo);
                Assert.Equal(0m, rows[1].Rate);
                Assert.Equal(0m, rows[1].Gross);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
