using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class AccountingSalesTCSTests
    {
        [Fact]
        public void TCSIsChargedOnTheTurnoverAboveTheLimitAndSaved()
        {
            // The view model's constructor reads the masters from the database; the bill needs only
            // its header, lines, footer and the TCS settings.
            var vm = (AccountingSalesViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingSalesViewModel));
            vm._headerData = new AccountingSalesHeaderData(vm);
            vm._bodyDataSource = new ObservableCollection<AccountingSalesBodyData>();
            vm._tcsHeaderData = new TCSData { PartyTurnoverLimit = 5000000m };
            vm._footerData = new AccountingSalesSummaryData(vm);

            bool enableTCS = LoginUserOptions.EnableTCS;
            try
            {
                LoginUserOptions.EnableTCS = true;
                vm._headerData.PartyTurnover = 4990000m;
                vm._footerData.TCSRate = 0.1m;
                vm._footerData.Net = 20000m;
            }
            finally
            {
                LoginUserOptions.EnableTCS = enableTCS;
            }

            // 4,990,000 + 20,000 passes the limit by 10,000: 0.1 % of it is 10.00 TCS.
            Assert.Equal(20000m, vm._footerData.BVBeforeTCS);
            Assert.Equal(10000m, vm._footerData.TCSEligibleAmt);
            Assert.Equal(10.00m, vm._footerData.TCSAmount);
            Assert.Equal(20010m, vm._footerData.BillValue);

            var tcs = vm.GetTCSDataXElement().Element("TCSData");
            Assert.Equal(10000m, (decimal)tcs.Attribute("PrincipalAmount"));
            Assert.Equal(10m, (decimal)tcs.Attribute("InstallmentAmount"));
            Assert.Equal(4990000m, (decimal)tcs.Attribute("LineInfo"));
        }
    }
}
