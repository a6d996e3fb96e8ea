using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class TrailVersionHelperTests
    {
        [Fact]
        public void EffectiveFromRangeKeepsBothEnds()
        {
            var dates = new[] { "2023-12-31", "2024-01-01", "2024-06-15", "2024-12-31", "2025-01-01" };
            List<XElement> rows = dates.Select(d => new XElement("Row", new XAttribute("EffectiveFrom", d))).ToList();

            List<XElement> kept = new TrailVersionHelper().GetXElementListWithEffectiveFromValidation(rows, "2024-01-01", "2024-12-31");

            Assert.Equal(new[] { "2024-01-01", "2024-06-15", "2024-12-31" }, kept.Select(x => x.Attribute("EffectiveFrom").Value));
        }
    }
}
