using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class RetailSalesSchemeTests
    {
        private static XElement Tier(long schemeId, decimal applicableQty, decimal discRate, decimal discValue)
        {
            return new XElement("Row", new XAttribute("MstId", schemeId), new XAttribute("ApplicableQty", applicableQty),
                new XAttribute("DiscRate", discRate), new XAttribute("DiscValue", discValue));
        }

        [Fact]
        public void BodyWiseSchemeTakesTheHighestTierTheLineQuantityReaches()
        {
            // The view model's constructor reads the masters from the database; the line needs none.
            var vm = (RetailSalesInvoicesViewModel)FormatterServices.GetUninitializedObject(typeof(RetailSalesInvoicesViewModel));
            var row = new RetailSalesInvoicesBodyData(vm) { Scheme = new CommonMstData { Id = 7 } };
            row.BodyWiseSchemeValuesList = new List<XElement> { Tier(7, 5, 10, 0), Tier(7, 10, 15, 0), Tier(8, 1, 50, 0) };

            row.Qty = 12;
            row.ApplyBodyWiseSchemeValue();
            Assert.Equal(15m, row.DiscRate);
            Assert.Equal(10m, row.ApplicableQty);

            row.Qty = 7;
            row.ApplyBodyWiseSchemeValue();
            Assert.Equal(10m, row.DiscRate);

            // A tier without a rate gives its amount; no tier reached clears rate and amount.
            row.BodyWiseSchemeValuesList = new List<XElement> { Tier(7, 5, 0, 40) };
            row.ApplyBodyWiseSchemeValue();
            Assert.Equal(40m, row.Disc);
            row.Qty = 3;
            row.ApplyBodyWiseSchemeValue();
            Assert.Equal(0m, row.DiscRate);
            Assert.Equal(0m, row.Disc);
        }
    }
}
