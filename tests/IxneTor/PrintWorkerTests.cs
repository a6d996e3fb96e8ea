using System.Linq;
using System.Xml.Linq;
using IxneTor;
using Xunit;

namespace Tests.IxneTor
{
    public class PrintWorkerTests
    {
        public class InvoiceHeader
        {
            public string PartyName { get; set; }
            public decimal NetAmount { get; set; }
            public decimal Discount { get; set; }
        }

        public class InvoiceFooter
        {
            public string Remarks { get; set; }
        }

        [Fact]
        public void HeaderAndFooterFieldsTakeTheirValuesFromTheInvoiceData()
        {
            InvoiceHeader header = new InvoiceHeader { PartyName = "Ravi Traders", NetAmount = 1250.5m, Discount = 0m };
            InvoiceFooter footer = new InvoiceFooter { Remarks = "Thank you" };
            XElement design = XElement.Parse(
                "<Header>" +
                "<F Title='PartyName' Value='' />" +
                "<F Title='NetAmount' Value='' />" +
                "<F Title='Discount' DoNotPrintIfNoValue='1' Value='x' />" +
                "<F Title='Remarks' IsFooterTitle='1' Value='' />" +
                "<F Title='NetAmount' AmountInWords='1' DateFormat='Amount Format India' Prefix='Rupees And Paise' Suffix=' Only' Value='' />" +
                "<F Title='NetAmount' AmountInWords='1' DateFormat='Amount Format US' DecimalPlaces='0' Value='' />" +
                "<F Title='' Value='kept' />" +
                "</Header>");

            new PrintWorker().GetHeaderPrintDesignValues(design, header, new object[0], footer);

            string[] values = design.Elements().Select(x => x.Attribute("Value").Value).ToArray();
            Assert.Equal("Ravi Traders", values[0]);
            Assert.Equal("1250.5000", values[1]);
            Assert.Equal(string.Empty, values[2]);
            Assert.Equal("Thank you", values[3]);
            Assert.Equal("Rupees One Thousand Two Hundred Fifty And Fifty Paise Only", values[4]);
            Assert.Equal("One Thousand Two Hundred And Fifty One", values[5]);
            Assert.Equal("kept", values[6]);
        }
    }
}
