using PrivoLia.ToolsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class FinancialYearEndTests
    {
        [Fact]
        public void YearEndLinesReachTheFooterOneSideEach()
        {
            var vm = new FinancialYearEndViewModel(0);
            vm._headerData.ExchangeRate = 2m;
            var first = vm._bodyDataSource[0];
            var second = new FinancialYearEndBodyData(vm);
            vm._bodyDataSource.Add(second);

            first.Amount = 100m;
            first.Debit = 100m;
            second.Credit = 60m;

            // 100 at rate 2 is 200 in the company currency.
            Assert.Equal(200m, first.AmountInCC);
            Assert.Equal(200m, vm._footerData.AmountInCC);
            Assert.Equal(100m, vm._footerData.Debit);
            Assert.Equal(60m, vm._footerData.Credit);

            // A debit on the credit line clears its credit: a line is one side only.
            second.Debit = 20m;
            Assert.Equal(0m, second.Credit);
            Assert.Equal(120m, vm._footerData.Debit);
            Assert.Equal(0m, vm._footerData.Credit);
        }
    }
}
