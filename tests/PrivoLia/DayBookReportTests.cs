using System.Collections.Generic;
using System.Linq;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class DayBookReportTests
    {
        [Fact]
        public void DayWiseBankBookPutsEachDayBetweenItsOpeningAndClosingBalance()
        {
            int places = LoginUserSession._amountDecimalPlaces;
            string format = LoginUserSession._amountFormat;
            try
            {
                LoginUserSession._amountDecimalPlaces = 2;
                LoginUserSession._amountFormat = string.Empty;
                var vm = new DayBookReportViewModel();
                var rows = new List<DayBookReportData>
                {
                    new DayBookReportData { Date = "01-04-2024", VoucherNo = "RC/1", Debit = 500m },
                    new DayBookReportData { Date = "01-04-2024", VoucherNo = "PY/1", Credit = 200m },
                    new DayBookReportData { Date = "02-04-2024", VoucherNo = "PY/2", Credit = 400m },
                };

                vm.UpdateBalancesForDateWise(rows);
                var list = vm.DayWiseOpeningAndClosing(rows);

                Assert.Equal(new[] { "OPENING BALANCE", "RC/1", "PY/1", "TOTAL", "CLOSING BALANCE", "OPENING BALANCE", "PY/2", "TOTAL", "CLOSING BALANCE" },
                             list.Select(x => x.VoucherNo).ToArray());
                Assert.Equal("300.00 Dr", list[4].Balance);
                Assert.Equal("300.00 Dr", list[5].Balance);
                Assert.Equal(500m, list[3].Debit);
                Assert.Equal(200m, list[3].Credit);
                Assert.Equal("100.00 Cr", list[8].Balance);
                // The filter summary reads the third row from the end: the day's last voucher.
                Assert.Equal("100.00 Cr", list[list.Count - 3].Balance);
            }
            finally
            {
                LoginUserSession._amountDecimalPlaces = places;
                LoginUserSession._amountFormat = format;
            }
        }
    }
}
