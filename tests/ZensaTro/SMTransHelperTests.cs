using ZensaTro.Transactions;
using Xunit;

namespace Tests.ZensaTro
{
    public class SMTransHelperTests
    {
        // The purchase screen shows the MRP's margin over the cost, and an entered margin gives
        // the MRP back from the cost.
        [Fact]
        public void MrpMarginIsTheMarkupOnCostAndGivesTheMrpBack()
        {
            var helper = new SMTransHelper();
            // Cost 80, MRP 100: 20 over 80 is 25 per cent.
            decimal margin = helper.MRPMarginCalculation(80m, 100m);
            Assert.Equal(25m, margin);
            Assert.Equal(100m, helper.MRPCalculationByMargin(margin, 80m));
            // Below cost the margin is negative; without a cost there is none.
            Assert.Equal(-25m, helper.MRPMarginCalculation(80m, 60m));
            Assert.Equal(0m, helper.MRPMarginCalculation(0m, 100m));
        }
    }
}
