using System.Collections.Generic;
using GarlaRex.Helpers;
using PrivoLia;
using Xunit;

namespace Tests.RalbeFen
{
    public class MasterConfigurationTests
    {
        [Fact]
        public void RequiredBodyColumnsStopTheSaveWhenZeroOrBlankButNotOnTheEntryRow()
        {
            var required = new Dictionary<string, string> { { "Amount", "Amount" }, { "Description", "Text" } };
            var rows = new List<FeeStructureFeeComponentData>
            {
                new FeeStructureFeeComponentData { Amount = 500, Description = "Tuition" },
                new FeeStructureFeeComponentData { Amount = 0, Description = "Bus" },
                new FeeStructureFeeComponentData()
            };
            var mch = new MstConfigHelper();

            Assert.False(mch.DoUserRequiredBodyValidationMst(rows, required));
            rows[1].Amount = 200;
            Assert.True(mch.DoUserRequiredBodyValidationMst(rows, required));
            rows[0].Description = " ";
            Assert.False(mch.DoUserRequiredBodyValidationMst(rows, required));
            rows[0].Description = null;
            Assert.False(mch.DoUserRequiredBodyValidationMst(rows, required));
            Assert.True(mch.DoUserRequiredBodyValidationMst(rows, new Dictionary<string, string>()));
        }
    }
}
