using System.Linq;
using RalbeFen;
using Xunit;

namespace Tests.RalbeFen
{
    public class AccountingReportHelperTests
    {
        // The report places its columns by number, so each number stands once, from 0 up.
        [Fact]
        public void StockReturnedLayoutNumbersEachColumnOnce()
        {
            var numbers = new AccountingReportHelper().StockReturnedAgainstInternalConsumption()
                .Element("StandardColumns").Elements("Column").Select(x => (int)x.Attribute("RNo")).ToList();

            Assert.Equal(Enumerable.Range(0, numbers.Count), numbers.OrderBy(x => x));
        }
    }
}
