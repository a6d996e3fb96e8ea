using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class ListHelperTests
    {
        [Fact]
        public void ModuleCodeListsItsModules()
        {
            var lh = new ListHelper();
            Assert.Equal(new[] { "Auto Showroom", "Auto Service", "Accounting", "Finance" },
                lh.GetModuleList((int)ModuleType.AutoShowroomAutoServiceAccountingFinance));
            Assert.Equal(new[] { "Accounting", "Finance" }, lh.GetModuleList((int)ModuleType.AccountingFinance));
            Assert.Empty(lh.GetModuleList(13));
        }

        [Fact]
        public void ItemReadThroughTalleTorListHelperTakesItsGroupFromTheParent()
        {
            var item = new XElement("Mst", new XAttribute("MstId", 5), new XAttribute("Name", "Rice"),
                new XAttribute("TypeId", 1001), new XAttribute("TypeName", "Product"), new XAttribute("ParentId", 3),
                new XAttribute("Code", "R1"), new XAttribute("Description", ""), new XAttribute("Inactive", 0),
                new XAttribute("GroupId", 0), new XAttribute("GroupName", "Grains"));

            ItemMstData data = new global::TalleTor.Helpers.ListHelper().GetItemMstData(item);

            Assert.Equal(5, data.BaseData.Id);
            Assert.Equal("Rice", data.BaseData.Name);
            Assert.Equal("R1", data.BaseData.Code);
            Assert.Equal(3, data.BaseData.Group.Id);
            Assert.Equal("Grains", data.BaseData.Group.Name);
        }

        [Fact]
        public void AmountTakesTheUsersDecimalPlacesAndGrouping()
        {
            int places = LoginUserSession._amountDecimalPlaces;
            string format = LoginUserSession._amountFormat;
            try
            {
                LoginUserSession._amountDecimalPlaces = 2;
                LoginUserSession._amountFormat = "US";
                Assert.Equal("1,234,567.50", new ListHelper().ApplyCurrencyConverter("1234567.5"));
                LoginUserSession._amountFormat = string.Empty;
                Assert.Equal("1234567.46", new ListHelper().ApplyCurrencyConverter("1234567.456"));
                Assert.Equal("N/A", new ListHelper().ApplyCurrencyConverter("N/A"));
                Assert.Equal("N/A", new global::TalleTor.Helpers.ListHelper().ApplyCurrencyConverter("N/A"));
            }
            finally
            {
                LoginUserSession._amountDecimalPlaces = places;
                LoginUserSession._amountFormat = format;
            }
        }

        [Fact]
        public void PartyIsFoundByNameAndType()
        {
            var customer = new PartyMstData();
            customer.BaseData = new CommonMstData(1, "Ravi") { TypeId = 10 };
            var supplier = new PartyMstData();
            supplier.BaseData = new CommonMstData(2, "Ravi") { TypeId = 20 };
            var parties = new List<PartyMstData> { customer, supplier };

            Assert.Same(supplier, new ListHelper().GetPartyMstDataByGivenNameandList("Ravi", 20, parties));
        }
    }
}
