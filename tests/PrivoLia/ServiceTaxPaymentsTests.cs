using PrivoLia.ProductionModels;
using Xunit;

namespace Tests.PrivoLia
{
    public class ServiceTaxPaymentsTests
    {
        [Fact]
        public void EachLineWorksOutItsServiceTaxAndTheFooterTotalsTheLines()
        {
            var vm = new ServiceTaxPaymentsViewModel(0);
            var abated = vm._bodyDataSource[0];
            abated.Abdt = 60;
            abated.Gross = 10000;
            var full = new ServiceTaxPaymentsBodyData(vm);
            vm._bodyDataSource.Add(full);
            full.Gross = 1000;
            full.Interest = 10;

            Assert.Equal(4000m, abated.AV);
            Assert.Equal(580m, abated.Total);
            Assert.Equal(155m, full.Total);
            Assert.Equal(11000m, vm._footerData.Gross);
            Assert.Equal(700m, vm._footerData.ServiceTax);
            Assert.Equal(25m, vm._footerData.SBC);
            Assert.Equal(735m, vm._footerData.Total);
        }
    }
}
