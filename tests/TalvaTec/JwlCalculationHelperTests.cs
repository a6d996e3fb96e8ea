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

        // A day's rates that leave out the row's metal type price the row at nothing instead of
        // stopping the calculation.
        [Fact]
        public void AMetalTypeWithNoRateForTheDayDoesNotStopTheRowCalculation()
        {
            var row = TransRows.Of("MetalTypeId", "CMDT", new global::PrivoLia.CommonMstData(7, "Silver"));
            var rates = new System.Collections.Generic.Dictionary<long, decimal> { { 5L, 6000m } };

            var ex = Record.Exception(() => new JwlCalculationHelper()
                .JwlCalculationsForProductBarcodeAdding(row, TransRows.Of(), rates, false, false, true));

            Assert.Null(ex);
        }
    }
}
