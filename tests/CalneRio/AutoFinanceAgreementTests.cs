using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using Xunit;

namespace Tests.CalneRio
{
    public class AutoFinanceAgreementTests
    {
        [Fact]
        public void AnAgreementSplitsPrincipalAndFlatYearlyInterestOverMonthlyInstalmentsThatAreSaved()
        {
            // the constructor loads the screen's combo lists from the database
            var vm = (AutoFinanceAgreementViewModel)FormatterServices.GetUninitializedObject(typeof(AutoFinanceAgreementViewModel));
            vm._headerData = new AutoFinanceAgreementsHeaderData();
            vm._bodyDataSource = new ObservableCollection<AutoFinanceAgreementBodyData>();
            vm._headerData.AmountGiven = 120000m;
            vm._headerData.Installments = 12;
            vm._headerData.InterestRate = 10m;
            vm._headerData.FinanceDate = new DateTime(2024, 1, 15);

            vm.AddHeaderValuesToBody();

            Assert.Equal(12000m, vm._headerData.Interest);
            Assert.Equal(new DateTime(2024, 12, 15), vm._headerData.FinalPaymentDate);
            var rows = vm.GetInstallmentsXEle().Elements("InstallmentsData").ToList();
            Assert.Equal(12, rows.Count);
            Assert.Equal("2024-02-15", (string)rows[1].Attribute("Date"));
            Assert.Equal(11000m, (decimal)rows[11].Attribute("InstallmentAmount"));
            Assert.Equal("12", (string)rows[11].Attribute("InstallmentNo"));
        }

        [Fact]
        public void PayingExactlyTheWholeOutstandingSplitsItIntoPenaltyInterestAndPrincipal()
        {
            var d = new FinanceReceiptsSettlementsData();
            d.PropertyChanged += (s, e) => { };
            d.PrincipalBalance = 10000m;
            d.InterestBalance = 2000m;
            d.PenaltiesAndChargesBalance = 500m;
            d.SettlementAmount = 12500m;

            Assert.Equal(500m, d.PenaltiesAndChargesPayment);
            Assert.Equal(2000m, d.InterestPayment);
            Assert.Equal(10000m, d.PrincipalPayment);
        }

        [Fact]
        public void ANewInterestRateLeavesTheHirerTheAmountGivenLessTheNewInterest()
        {
            var d = new global::PrivoLia.FinMgmtModel.AutoFinanceAgrementData();
            d.AmountGiven = 10000m;
            d.Interest = 1000m;
            d.InterestRate = 12m;

            Assert.Equal(1200m, d.Interest);
            Assert.Equal(8800m, d.HirerReceivable);
        }
    }
}
