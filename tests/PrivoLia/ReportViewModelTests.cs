using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class ReportViewModelTests
    {
        [Fact]
        public void PartyStatementCarriesTheOpeningBalanceIntoTheRunningBalance()
        {
            int places = LoginUserSession._amountDecimalPlaces;
            string format = LoginUserSession._amountFormat;
            try
            {
                LoginUserSession._amountDecimalPlaces = 2;
                LoginUserSession._amountFormat = string.Empty;
                var vm = new BillWisePartyStatementDataViewModel();
                var opening = new BillWisePartyStatementData { VoucherNo = "BROUGHT FORWARD", ForwardDebit = 500m, ForwardCredit = 200m };
                var sale = new BillWisePartyStatementData { VoucherNo = "SI/1", Debit = 100m };
                var receipt = new BillWisePartyStatementData { VoucherNo = "RC/1", Credit = 600m };
                var settled = new BillWisePartyStatementData { VoucherNo = "SI/2", Debit = 200m };

                vm.UpdateBalances(new List<BillWisePartyStatementData> { opening, sale, receipt, settled });

                Assert.Equal(300m, opening.Debit);
                Assert.Equal(0m, opening.Credit);
                Assert.Equal("300.00 Dr", opening.Balance);
                Assert.Equal("400.00 Dr", sale.Balance);
                Assert.Equal("200.00 Cr", receipt.Balance);
                Assert.Equal("0.00", settled.Balance);
            }
            finally
            {
                LoginUserSession._amountDecimalPlaces = places;
                LoginUserSession._amountFormat = format;
            }
        }

        [Fact]
        public void ExchangeRatesReportReadsRowsByAttributeNameAndTotalsTheRates()
        {
            var vm = new AssignExchangeRatesViewModel();
            var data = new XElement("Report",
                new XElement("Data", new XAttribute("Currency", "USD"), new XAttribute("ExchangeRate", "82.50"),
                    new XAttribute("EffectiveFrom", "01-04-2024"), new XAttribute("Unknown", "x")),
                new XElement("Data", new XAttribute("Currency", "EUR"), new XAttribute("ExchangeRate", "90.25"),
                    new XAttribute("ExchangeRateType", "")));

            List<AssignExchangeRatesReportData> rows = vm.GetReportDataList(data, null);
            vm.SummaryData(rows, null);

            Assert.Equal(2, rows.Count);
            Assert.Equal("USD", rows[0].Currency);
            Assert.Equal(82.50m, rows[0].ExchangeRate);
            Assert.Equal("01-04-2024", rows[0].EffectiveFrom);
            Assert.Equal(string.Empty, rows[1].ExchangeRateType);
            Assert.Equal(172.75m, vm._summaryData.ExchangeRate);
        }
    }
}
