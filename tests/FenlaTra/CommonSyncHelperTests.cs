using System.Xml.Linq;
using FenlaTra.Helpers;
using Xunit;

namespace Tests.FenlaTra
{
    public class CommonSyncHelperTests
    {
        [Fact]
        public void TheNextSyncStartsAfterTheHighestEntityIdOfTheBatch()
        {
            // a downloaded batch: vouchers grouped one level below the root
            XElement batch = XElement.Parse(
                "<Root><Day1><VoucherData EntityId=\"7\"/><VoucherData EntityId=\"12\"/></Day1>" +
                "<Day2><VoucherData EntityId=\"9\"/><OtherData EntityId=\"40\"/></Day2></Root>");

            Assert.Equal(12, new CommonSyncHelper().GETMaxEntityId(batch, "VoucherData", "VoucherTable"));
        }
    }
}
