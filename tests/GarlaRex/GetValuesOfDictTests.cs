using GarlaRex.Helpers;
using PrivoLia;
using Xunit;

namespace Tests.GarlaRex
{
    public class GetValuesOfDictTests
    {
        [Fact]
        public void PostingValuesBecomeSqlLiteralsByDataType()
        {
            var gvd = new GetValuesOfDict();
            Assert.Equal("'O''Neil'", gvd.GetValueForPosting("String", "O'Neil"));
            Assert.Equal("'2024-03-05'", gvd.GetValueForPosting("Date", new System.DateTime(2024, 3, 5, 14, 0, 0)));
            Assert.Equal("1234.50", gvd.GetValueForPosting("Amount", "1,234.50"));
            Assert.Equal(0, gvd.GetValueForPosting("Qty", null));
            Assert.Equal(7L, gvd.GetValueForPosting("Combo", new CommonMstData(7, "Cash")));
            // A combo value that is no master posts the empty master's id.
            Assert.Equal(0L, gvd.GetValueForPosting("Combo", "Cash"));
            Assert.Equal("1", gvd.GetValueForPosting("CheckBox", true));
            Assert.Equal(string.Empty, gvd.GetValueForPosting("Image", "x"));
        }

        [Fact]
        public void AFieldCountsAsFilledByItsDataType()
        {
            var gvd = new GetValuesOfDict();
            Assert.True(gvd.CheckTValue("Combo", new CommonMstData(3, "Branch")));
            Assert.False(gvd.CheckTValue("Combo", new CommonMstData(0, string.Empty)));
            Assert.False(gvd.CheckTValue("String", string.Empty));
            Assert.True(gvd.CheckTValue("CheckBox", "1"));
            Assert.False(gvd.CheckTValue("CheckBox", false));
            // A zero amount, or text that is no number, is empty.
            Assert.False(gvd.CheckTValue("Amount", "0.00"));
            Assert.False(gvd.CheckTValue("Qty", "abc"));
            Assert.True(gvd.CheckTValue("Rate", "2.5"));
            Assert.True(gvd.CheckTValue("Date", null));
        }
    }
}
