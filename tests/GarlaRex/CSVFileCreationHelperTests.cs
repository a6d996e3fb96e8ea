using GarlaRex.Helpers;
using Xunit;

namespace Tests.GarlaRex
{
    public class CSVFileCreationHelperTests
    {
        public class Row
        {
            public int Qty { get; set; }
        }

        [Fact]
        public void ANegativeIntegerIsPaddedAfterItsSign()
        {
            var csv = new CSVFileCreationHelper();
            Assert.Equal("00042", csv.GetPropertyValue(new Row { Qty = 42 }, "Qty", 5));
            Assert.Equal("-0042", csv.GetPropertyValue(new Row { Qty = -42 }, "Qty", 5));
        }
    }
}
