using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class PercentageHelperTests
    {
        [Fact]
        public void DiscountUpToAHundredPercentPasses()
        {
            Assert.True(PercentageHelper.DiscPercValidation(100m));
            Assert.False(PercentageHelper.DiscPercValidation(100.01m));
        }
    }
}
