using System.Linq;
using System.Xml.Linq;
using IxneTor;
using PrivoLia;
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

        public class InvoiceRow
        {
            public string Product { get; set; }
            public decimal Qty { get; set; }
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

        [Fact]
        public void AFunctionFieldSumsTheBodyRowsThatMeetItsCondition()
        {
            object[] rows =
            {
                new InvoiceRow { Product = "Blue Shirt", Qty = 2m },
                new InvoiceRow { Product = "Trouser", Qty = 5m },
                new InvoiceRow { Product = "White SHIRT", Qty = 3m }
            };
            object[] body = { new PrintingDataObjects { Name = "Body1", ObjList = rows } };
            XElement design = XElement.Parse(
                "<Header>" +
                "<F Title='ShirtQty' ColumnType='Function' Value=''><M Data='Body' Member='Product' Condition='Contains' ConditionValue='shirt' PrintableValue='Qty' /></F>" +
                "<F Title='OtherQty' ColumnType='Function' Value=''><M Data='Body' Member='Product' Condition=\"Doesn't Contains\" ConditionValue='shirt' PrintableValue='Qty' /></F>" +
                "<F Title='NoneQty' ColumnType='Function' Value='x'><M Data='Body' Member='Product' Condition='Equals' ConditionValue='Socks' PrintableValue='Qty' /></F>" +
                "</Header>");

            new PrintWorker().GetHeaderPrintDesignValues(design, new InvoiceHeader(), body, null);

            string[] values = design.Elements().Select(x => x.Attribute("Value").Value).ToArray();
            Assert.Equal(new[] { "5", "5", string.Empty }, values);
        }

        [Fact]
        public void AnEmptyTextFieldPrintsEmpty()
        {
            XElement design = XElement.Parse("<Header><F Title='PartyName' Value='x' /><F Title='NetAmount' Value='' /></Header>");

            new PrintWorker().GetHeaderPrintDesignValues(design, new InvoiceHeader { NetAmount = 1250.5m }, new object[0], new InvoiceFooter());

            string[] values = design.Elements().Select(x => x.Attribute("Value").Value).ToArray();
            Assert.Equal(new[] { string.Empty, "1250.5000" }, values);
        }
    }
}
