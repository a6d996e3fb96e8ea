using System;
using TalleTor.DataModel;
using Xunit;
using ZendaVan.BriroRen.Import;

namespace Tests.ZendaVan
{
    public class ImportBrowseAndSaveProcessTests
    {
        // An imported row with an empty or unreadable date cell takes today's date, not 1/1/0001.
        [Fact]
        public void AnEmptyDateCellImportsAsToday()
        {
            var column = new TransColumnPropertiesData { DataType = "Date" };

            Assert.Equal(DateTime.Today, ((DateTime)new ImportBrowseAndSaveProcess().GetBodyValueByType("", column)).Date);
            Assert.Equal(new DateTime(2024, 3, 5), new ImportBrowseAndSaveProcess().GetBodyValueByType("2024-03-05", column));
        }
    }
}
