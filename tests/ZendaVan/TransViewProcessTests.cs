using System.Linq;
using Xunit;
using ZendaVan.BriroRen.TransHelper;

namespace Tests.ZendaVan
{
    public class TransViewProcessTests
    {
        [Fact]
        public void ViewedRowBarcodesPairStoredIdsWithNamesByPosition()
        {
            // Blanks inside an id are dropped, an empty id is skipped but still takes its place,
            // and an id with no name at its place gets an empty name.
            var list = new TransViewProcess().GetBarcodeListByIds(" 101, 1 02,,103", "A,B");

            Assert.Equal(new long[] { 101, 102, 103 }, list.Select(x => x.Id).ToArray());
            Assert.Equal(new[] { "A", "B", "" }, list.Select(x => x.Name).ToArray());
            Assert.Empty(new TransViewProcess().GetBarcodeListByIds("", "A"));
        }
    }
}
