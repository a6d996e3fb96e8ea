using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.FinMgmtModel;
using Xunit;

namespace Tests.AlneVel
{
    public class ChitFundWithdrawalTests
    {
        [Fact]
        public void AMembersWithdrawalPaysBackWhatWasPaidLessChargesAndBooksTheChargesToCommission()
        {
            PartyMstData Account(long id) => new PartyMstData { BaseData = new CommonMstData { Id = id } };
            // the constructor loads the screen's masters from the database
            var vm = (ChitFundAgrementsViewModel)FormatterServices.GetUninitializedObject(typeof(ChitFundAgrementsViewModel));
            vm._headerData = new ChitFundAgrementsHeaderData(vm);
            vm._paymentsDataSource = new ObservableCollection<ChitFundAgrementsHeaderData>();
            vm._paymentsDataSource.Add(new ChitFundAgrementsHeaderData(vm)
            {
                PaidAmount = 9500m, Charges = 500m, Branch = Account(1), PaymentAccount = Account(20),
                CommissionAccount = Account(30), ExistedMember = new CommonMstData { Id = 40 }
            });
            vm._paymentsDataSource.Add(new ChitFundAgrementsHeaderData(vm) { Charges = 100m, Branch = Account(1) });

            var rows = vm.GetLedgerDataXElementForCashWithDrawl().Elements("LedgerData")
                .Select(x => (string)x.Attribute("AccountId") + ":" + (decimal)x.Attribute("Debit") + "/" + (decimal)x.Attribute("Credit")).ToArray();

            // the refund is what was paid less the charges; a row with nothing paid posts nothing
            Assert.Equal(new[] { "20:0/9000", "40:9000/0", "40:500/0", "30:0/500" }, rows);
        }

        [Fact]
        public void CreditCarriedForwardIsCountedInFullWhenItCoversTwoShortInstallments()
        {
            var vm = (ChitFundAgrementsViewModel)FormatterServices.GetUninitializedObject(typeof(ChitFundAgrementsViewModel));
            vm._headerData = new ChitFundAgrementsHeaderData(vm) { isLCRExists = true, existedLcr = 500m };
            vm._paymentsDataSource = new ObservableCollection<ChitFundAgrementsHeaderData>
            {
                new ChitFundAgrementsHeaderData(vm) { Due = 1000m, Pay = 700m },
                new ChitFundAgrementsHeaderData(vm) { Due = 1000m, Pay = 600m },
            };

            vm.GetCustomerPendingDataXElementRowWiseForPayments();

            Assert.Equal(800m, vm._paymentsDataSource[1].Pay);
            Assert.Equal(500m, vm._headerData.Balance);
        }
    }
}
