using System.Collections.Generic;
using TalleTor.Helpers;
using Xunit;

namespace Tests.TalleTor
{
    public class VoucherDataHelperFormulaTests
    {
        public class FormulaRow
        {
            public decimal Qty { get; set; }
        }

        [Fact]
        public void ABracketedOperandAndALiteralsDecimalsKeepTheirValues()
        {
            var helper = new VoucherDataHelper();
            var row = new FormulaRow { Qty = 8m };
            List<string> tokens;

            Assert.True(helper.CheckGivenFormulaIsValidOrNot("(Qty)*2", row, out tokens));
            Assert.Equal(16m, decimal.Parse(helper.GetFormulaValue(tokens, row)));

            Assert.True(helper.CheckGivenFormulaIsValidOrNot("Qty*0.125", row, out tokens));
            Assert.Equal(1m, decimal.Parse(helper.GetFormulaValue(tokens, row)));
        }
    }
}
