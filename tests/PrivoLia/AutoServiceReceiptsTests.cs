using PrivoLia;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class AutoServiceReceiptsTests
    {
        [Fact]
        public void PaymentInForeignCurrencyReachesTheReceiptBalanceOrRefund()
        {
            var vm = new AutoServiceReceiptsViewModel();
            vm._summaryData.PropertyChanged += delegate { };
            var payment = new PaymentsData(vm);
            payment.PropertyChanged += delegate { };
            vm._paymentsDataSource.Add(payment);

            payment.ExchangeRate = 3m;
            payment.Amount = 100m;

            // 100 at rate 3 is 300 in the company currency; with nothing billed yet the receipt
            // is overpaid, which shows as a negative balance while refunds are off.
            Assert.Equal(300m, payment.AmountInCC);
            Assert.Equal(300m, vm._summaryData.Payments);
            Assert.Equal(-300m, vm._summaryData.Balance);
            Assert.Equal(0m, vm._summaryData.Refund);

            vm._summaryData.IsRefundFunctionality = true;
            payment.Amount = 50m;

            Assert.Equal(150m, vm._summaryData.Payments);
            Assert.Equal(0m, vm._summaryData.Balance);
            Assert.Equal(150m, vm._summaryData.Refund);
        }
    }
}
