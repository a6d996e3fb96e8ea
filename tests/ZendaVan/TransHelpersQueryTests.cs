using System.Collections.Generic;
using PrivoLia;
using TalleTor.DataModel;
using Xunit;
using ZendaVan.BriroRen.Helpers;

namespace Tests.ZendaVan
{
    /// <summary>
    /// The key that decides which rows of a JSON transaction screen are saved, and which rows post
    /// pendings and set-offs. (The screen's TransFeaturesData holds WPF controls, which Mono cannot
    /// lay out, so the save queries themselves are not run here.)
    /// </summary>
    public class TransHelpersQueryTests
    {
        [Fact]
        public void RowPassesTheKeyOnlyWhenTheKeyHoldsAChosenMasterANonZeroNumberOrText()
        {
            var row = new TransDynamicData(new Dictionary<string, object>
            {
                { "Product", new CommonMstData { Id = 5 } }, { "NoProduct", new CommonMstData() },
                { "Qty", 2m }, { "ZeroQty", "0" }, { "Barcode", "B-17" }, { "Empty", "" }
            });
            var th = new TransHelpers();

            Assert.True(th.KeyCondition(string.Empty, row));
            Assert.True(th.KeyCondition("Product", row));
            Assert.True(th.KeyCondition("Qty", row));
            Assert.True(th.KeyCondition("Barcode", row));
            Assert.False(th.KeyCondition("NoProduct", row));
            Assert.False(th.KeyCondition("ZeroQty", row));
            Assert.False(th.KeyCondition("Empty", row));
            Assert.False(th.KeyCondition("Missing", row));
        }
    }
}
