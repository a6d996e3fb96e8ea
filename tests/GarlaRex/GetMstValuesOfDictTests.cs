using System;
using GarlaRex.FIMasters;
using Xunit;

namespace Tests.GarlaRex
{
    public class GetMstValuesOfDictTests
    {
        [Fact]
        public void AnEmptyMasterDatePostsToday()
        {
            var gvd = new GetMstValuesOfDict();
            Assert.Equal("'" + DateTime.Now.ToString("yyyy-MM-dd") + "'", gvd.GetValueForPosting("Date", string.Empty));
            Assert.Equal("'2024-03-05'", gvd.GetValueForPosting("Date", new DateTime(2024, 3, 5)));
        }
    }
}
