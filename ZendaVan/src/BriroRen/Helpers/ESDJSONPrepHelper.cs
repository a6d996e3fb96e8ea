using TalleTor.Constants;
using ZendaVan.VEFD;
using System;
using System.Globalization;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// The invoice JSON of the fiscal signing device (ESD), written from CheckESDStatus, its
    /// caller: the header opens the object and ends with a comma, the caller adds the "Items"
    /// array and the closing brace. Members as the VEFD request's (VEFDJSONPreparation), with the
    /// device's model and software version and the invoice date (yyyyMMddHHmmss, the device's
    /// time format) in place of the terminal id, which the device only answers.
    /// </summary>
    public class ESDJSONPrepHelper
    {
        public string GetHeaderScript(DateTime date, string customer, string posVendor, string posSerialNumber, string posModel,
            string posSoftVersion, string transactionType, string paymentMode, string saleType, string localPurchaseOrder,
            string buyerTPIN, string buyerTaxAccName, string buyerAddress, string mobileNo, string originalInvoiceCode,
            string originalInvoiceNumber, string currency, string conversionRate, string remarks)
        {
            return "{" + Environment.NewLine
                + Text("PosVendor", posVendor) + Text("PosSerialNumber", posSerialNumber)
                + Text("PosModel", posModel) + Text("PosSoftVersion", posSoftVersion)
                + Text("IssueTime", date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture))
                + Number("TransactionType", transactionType) + Number("PaymentMode", paymentMode) + Number("SaleType", saleType)
                + Text("LocalPurchaseOrder", localPurchaseOrder) + Text("Cashier", LoginUserSession._userName)
                + Text("BuyerTPIN", buyerTPIN) + Text("BuyerName", customer) + Text("BuyerTaxAccountName", buyerTaxAccName)
                + Text("BuyerAddress", buyerAddress) + Text("BuyerTel", mobileNo)
                + Text("OriginalInvoiceCode", originalInvoiceCode) + Text("OriginalInvoiceNumber", originalInvoiceNumber)
                + Text("Currency-Type", currency) + Number("Conversion-Rate", conversionRate) + Text("Memo", remarks);
        }

        /// <summary>
        /// One item, as the VEFD request writes it.
        /// </summary>
        public string PrepareBodyScript(int rno, string productName, string barcode, decimal qty, decimal unitPrice, decimal discount, string taxLable, decimal totalAmt, bool inclusive, decimal rrp, decimal exchangeRate)
        {
            return new VEFDJSONPreparation().PrepareBodyScript(rno, productName, barcode, qty, unitPrice, discount, taxLable, totalAmt, inclusive, rrp, exchangeRate);
        }

        private string Text(string attribute, string value)
        {
            return "\"" + attribute + "\":\"" + value + "\"," + Environment.NewLine;
        }

        private string Number(string attribute, string value)
        {
            return "\"" + attribute + "\":" + value + "," + Environment.NewLine;
        }
    }
}
