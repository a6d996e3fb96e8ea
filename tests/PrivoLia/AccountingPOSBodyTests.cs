using System.Runtime.Serialization;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class AccountingPOSBodyTests
    {
        [Fact]
        public void InclusiveBillTakesTheTaxesOutOfTheLineGross()
        {
            // The view model's constructor reads the masters from the database; the line needs only
            // the bill summary.
            var vm = (AccountingPOSViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingPOSViewModel));
            vm._summaryData = new AccountingPOSSummaryData(vm);
            var row = new AccountingPOSBodyData(vm) { Qty = 2m, Rate = 118m, Gross = 236m, VATRate = 9m, STRate = 9m };

            vm._summaryData.Inclusive = true;
            row.SetInclFields();
            Assert.Equal(200m, row.InclGross);

            bool inclusiveInSales = LoginUserOptions.InclusiveInSales;
            try
            {
                LoginUserOptions.InclusiveInSales = true;
                row.SetIncRate();
                Assert.Equal(100m, row.IncRate);

                LoginUserOptions.InclusiveInSales = false;
                row.SetIncRate();
                Assert.Equal(118m, row.IncRate);
            }
            finally
            {
                LoginUserOptions.InclusiveInSales = inclusiveInSales;
            }

            vm._summaryData.Inclusive = false;
            row.SetInclFields();
            Assert.Equal(236m, row.InclGross);
        }
    }
}
