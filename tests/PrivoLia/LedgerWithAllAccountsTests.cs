using System.Linq;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class LedgerWithAllAccountsTests
    {
        [Fact]
        public void EachAccountGetsItsOwnRunningBalanceAndDayRows()
        {
            int places = LoginUserSession._amountDecimalPlaces;
            string format = LoginUserSession._amountFormat;
            try
            {
                LoginUserSession._amountDecimalPlaces = 2;
                LoginUserSession._amountFormat = string.Empty;
                var vm = new DayBookReportViewModel();
                var rows = vm.GetReportDataList(XElement.Parse(
                    "<Rows><R VoucherNo='Cash' IsAccoountBold='1'/>" +
                    "<R Date='01-04-2024' VoucherNo='SI-1' Debit='100' Credit='0'/>" +
                    "<R Date='01-04-2024' VoucherNo='RC-1' Debit='0' Credit='30.5'/>" +
                    "<R VoucherNo='Bank' IsAccoountBold='1'/>" +
                    "<R Date='02-04-2024' VoucherNo='PV-1' Debit='0' Credit='40'/></Rows>"));

                var list = vm.DayWiseAndAccountWiseOpeningAndClosing(rows, 0);

                Assert.Equal(new[] { "Cash", "OPENING BALANCE", "SI-1", "RC-1", "TOTAL", "CLOSING BALANCE",
                                     "Bank", "OPENING BALANCE", "PV-1", "TOTAL", "CLOSING BALANCE" },
                             list.Select(x => x.VoucherNo));
                Assert.Equal("69.50 Dr", list[5].Balance);
                Assert.Equal(130.5m, list[4].Credit + list[4].Debit);
                Assert.Equal("0.00", list[7].Balance);
                Assert.Equal("40.00 Cr", list[10].Balance);
            }
            finally
            {
                LoginUserSession._amountDecimalPlaces = places;
                LoginUserSession._amountFormat = format;
            }
        }
    }
}
