using System.Collections.Generic;
using TalleTor.DataModel;
using Xunit;
using ZendaVan.BriroRen.TransHelper;

namespace Tests.ZendaVan
{
    public class LandevelTransHelperTests
    {
        // A bill rounded up posts the difference as a debit, rounded down as a credit; the
        // side not used is zero, also when the same bill is rounded again the other way.
        [Fact]
        public void RoundingABillAgainKeepsOnlyOneRoundoffSide()
        {
            var header = new TransDynamicData(new Dictionary<string, object> { { "BillValue", 0m } });

            new LandevelTransHelper().CalculateRoundoff("BillValue", 99.60m, header);
            Assert.Equal(0.40m, header.GetDecimalResultOfMember("RoundoffDr"));

            new LandevelTransHelper().CalculateRoundoff("BillValue", 100.40m, header);
            Assert.Equal(100m, header.GetDecimalResultOfMember("BillValue"));
            Assert.Equal(0.40m, header.GetDecimalResultOfMember("RoundoffCr"));
            Assert.Equal(0m, header.GetDecimalResultOfMember("RoundoffDr"));
        }
    }
}
