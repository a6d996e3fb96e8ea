using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class RetailPOSTenderTests
    {
        [Fact]
        public void TenderPutsWhatCreditsLeaveOnCashThenGivesChangeOrBalance()
        {
            var tender = new RetailPOSTenderWindowData { BillValue = 1000m };

            tender.CreditVoucherAmount = 200m;
            Assert.Equal(800m, tender.Cash);
            Assert.Equal(800m, tender.TotalValue);

            tender.Cash = 900m;
            Assert.Equal(100m, tender.Refund);
            Assert.Equal(0m, tender.Balance);

            tender.Cash = 700m;
            Assert.Equal(0m, tender.Refund);
            Assert.Equal(100m, tender.Balance);

            tender.Card = 300m;
            Assert.Equal(500m, tender.Cash);
            Assert.Equal(0m, tender.Balance);
        }

        [Fact]
        public void ByCardBillKeepsTheCashTenderedAndRefundsTheChange()
        {
            var vm = (AccountingPOSAdvancedViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingPOSAdvancedViewModel));
            vm._headerData = new AccountingPOSAdvancedHeaderData(vm);
            vm._headerData.ByCard = 1;
            var summary = new AccountingPOSAdvancedSummaryData(vm);
            summary.PropertyChanged += (s, e) => { };

            summary.Cash = 1200m;
            summary.BillValue = 1000m;

            Assert.Equal(1200m, summary.Cash);
            Assert.Equal(0m, summary.Card);
            Assert.Equal(200m, summary.Refund);
        }

        [Fact]
        public void POSRefundKeepsTheCreditExcessWhenCashOrCardIsAddedOnTop()
        {
            var vm = (RetailPOSViewModel)FormatterServices.GetUninitializedObject(typeof(RetailPOSViewModel));
            var summary = new RetailPOSSummaryData(vm);

            summary.BillValue = 500m;
            summary.CreditVoucherAmount = 600m;
            Assert.Equal(100m, summary.Refund);

            // Cash handed over on top of credits that already exceed the bill comes back too.
            summary.Cash = 50m;
            Assert.Equal(150m, summary.Refund);
            Assert.Equal(0m, summary.BalanceTotal);
        }

        [Fact]
        public void AdvancedPOSChargesSetBackToZeroLeaveTheBillAtItsNet()
        {
            var vm = (AdvancedPOSViewModel)FormatterServices.GetUninitializedObject(typeof(AdvancedPOSViewModel));
            var summary = new AdvancedPOSSummaryData(vm);
            summary.PropertyChanged += (s, e) => { };
            summary.RoundoffType = new MstType { Name = "None" };

            summary.Net = 1000m;
            summary.Charges = 50m;
            Assert.Equal(1050m, summary.BillValue);
            summary.Charges = 0m;
            Assert.Equal(1000m, summary.BillValue);
        }
    }
}
