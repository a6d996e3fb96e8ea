using TalvaTec.Transactions;
using Xunit;

namespace Tests.TalvaTec
{
    public class JwlCalculationHelperTests
    {
        // (The amounts that CalculateAmounts writes back go through FTransDynamicData.AssignKeyValue,
        // whose inbound step reports errors in a WPF message box: Mono cannot run it.)
        [Fact]
        public void AJewelsGrossWeightLeavesOutItsStonesAndItsGoldIsThePurityShareOfThat()
        {
            var row = TransRows.Of("Quantity", "Qty", 2m, "Weight", "Decimal", 5m, "StonesWeight", "Decimal", 0.4m,
                "GrossWeight", "Decimal", 9.6m, "GivenPercentage", "Decimal", 91.6m);

            Assert.Equal(9.6m, new JwlCalculationHelper().GetGrossWeight(row));
            Assert.Equal(8.7936m, new JwlCalculationHelper().GetActualWeight(row));
        }
    }
}
