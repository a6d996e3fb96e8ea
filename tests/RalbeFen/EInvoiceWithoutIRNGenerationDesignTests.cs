using System.Reflection;
using RalbeFen;
using Xunit;

namespace Tests.RalbeFen
{
    public class EInvoiceWithoutIRNGenerationDesignTests
    {
        // The Bill Amt column finds its data by the name BillValue, which the query has to give
        // the computed amount.
        [Fact]
        public void TheQueryNamesTheBillAmountForItsColumn()
        {
            string query = (string)typeof(EInvoiceWithoutIRNGenerationDesign).GetMethod("GetQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new EInvoiceWithoutIRNGenerationDesign(), null);

            Assert.Contains("ISNULL(s.BillValue,0) as BillValue", query);
        }
    }
}
