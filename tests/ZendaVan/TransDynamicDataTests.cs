using System.Collections.Generic;
using TalleTor.DataModel;
using Xunit;

namespace Tests.ZendaVan
{
    public class TransDynamicDataTests
    {
        private static TransDynamicData Row()
        {
            return new TransDynamicData(new Dictionary<string, object> { { "Qty", 3 }, { "Rate", 2.5m }, { "Amount", 0m } });
        }

        [Fact]
        public void InboundFormulaOfTheColumnGivesTheAssignedValue()
        {
            var row = Row();
            var amount = new TransColumnPropertiesData { ColumnName = "Amount", InboundColCode = "a*b", InboundColParameters = new[] { "Qty", "Rate" } };

            row.AssignKeyValue("Amount", 1m, amount);

            Assert.Equal(7.5m, row.GetDecimalResultOfMember("Amount"));
        }

        [Fact]
        public void FormulaThatCannotBeComputedKeepsTheGivenValueAndUnknownColumnsStayOut()
        {
            var row = Row();
            var broken = new TransColumnPropertiesData { ColumnName = "Amount", InboundColCode = "a*c", InboundColParameters = new[] { "Qty", "Missing" } };

            row.AssignKeyValue("Amount", 4m, broken);
            row.AssignKeyValue("Discount", 1m, broken);
            row.AddMemberToDict("Discount", 2m, (TransColumnPropertiesData)null);

            Assert.Equal(4m, row.GetDecimalResultOfMember("Amount"));
            Assert.Equal(2m, row.GetDecimalResultOfMember("Discount"));
        }
    }
}
