using System.Linq;
using RalbeFen;
using Xunit;

namespace Tests.RalbeFen
{
    public class HosMgmtReportHelperTests
    {
        [Fact]
        public void HospitalReportLayoutsFollowTheMenuItemAndTotalOnlyTheMoneyColumns()
        {
            var helper = new HosMgmtReportHelper();
            var appointments = helper.GetColumnXElementList((int)MnuItmId.Appointments).Element("StandardColumns").Elements("Column").ToList();
            Assert.Equal(16, appointments.Count);
            Assert.All(appointments, c => Assert.Equal("0", (string)c.Attribute("Total")));

            var registrations = helper.GetColumnXElementList(5561).Element("StandardColumns").Elements("Column").ToList();
            Assert.Equal(Enumerable.Range(0, 27), registrations.Select(c => (int)c.Attribute("RNo")));
            Assert.Equal(new[] { "Total", "Cash", "Card", "Balance", "Amount" },
                registrations.Where(c => (string)c.Attribute("Total") == "1").Select(c => (string)c.Attribute("Binding")));

            Assert.Null(helper.GetColumnXElementList(0));
        }
    }
}
