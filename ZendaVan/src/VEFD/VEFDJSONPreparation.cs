/*
 * Turns a transaction's header and item rows into the JSON text sent for signing. Each public
 * builder first calls GetHeaderScript, which opens the object and ends with a trailing comma. It
 * then appends an "Items" array with one object per row from PrepareBodyScript, and closes the
 * array and the object. GetScript renders each property as a number, a JSON true or false, or a
 * quoted string. The return builder differs from the invoice builder in its fixed payment mode and
 * sale type, its original-invoice fields and its negated prices.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace ZendaVan.VEFD
{
    /// <summary>
    /// Builds the request JSON by string concatenation. Text values are placed between quotes with
    /// their quotes and backslashes escaped.
    /// </summary>
    public class VEFDJSONPreparation
    {
        /// <summary>
        /// Besides returning the JSON, this writes an InvoiceSaleType description into the header
        /// data, so it changes configData as a side effect.
        /// </summary>
        public string GetVEFDJSONScriptForSalesInvoice(int transactionType, VEFDConstantData vefdSettings, FTransFeaturesData configData)
        {
            string invoiceScript = string.Empty;

            string saleType = string.Empty;

            // The CB flag selects a credit sale. The enum's integer value is what is sent, and the
            // enum description is what is stored in the header.
            if (configData._headerData.GetBooleanTValue(FColumnNames.CB.ToString()))
            {
                saleType = Convert.ToInt32(SaleType.CreditSales).ToString();

                configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.CustMemTable.ToString(), LoginUserSession.GetEnumDescription(SaleType.CreditSales));
            }
            else
            {
                saleType = Convert.ToInt32(SaleType.NORMAL).ToString();

                configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.CustMemTable.ToString(), LoginUserSession.GetEnumDescription(SaleType.NORMAL));
            }

            string paymentMode = string.Empty;

            CommonMstData pData = configData._headerData.GetCMDTValue("PaymentMode");
            // A payment mode id of 10 is replaced by the integer value of PaymentMode.Cash; any
            // other id is sent as it stands.
            if (pData.Id == 10)
                paymentMode = Convert.ToInt32(PaymentMode.Cash).ToString();
            else
                paymentMode = pData.Id.ToString();

            decimal exchangerate = configData._headerData.GetDecimalTValue("ExchangeRate");

            // A zero rate is treated as 1. The rate is sent with two decimals and a decimal
            // point, e.g. 1.2345 gives "1.23".
            if (exchangerate == 0)
                exchangerate = 1;

            //Header Script
            invoiceScript = GetHeaderScript(
                vefdSettings.Terminal_Id,
                configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Name,
                vefdSettings.posVendor,
                vefdSettings.posSerial_Number,
                transactionType.ToString(),
                paymentMode,
                saleType,
                configData._headerData.GetStringTValue(FColumnNames.RefBillNo.ToString()), //LocalPurchaseOrder
                configData._headerData.GetStringTValue(FColumnNames.PartyTIN.ToString()),
                configData._headerData.GetStringTValue("PartyDescription"),
                configData._headerData.GetStringTValue("PartyAddress1"),
                configData._headerData.GetStringTValue("PartyMobileNo"),
                string.Empty, //originalInvoiceCode
                string.Empty, //originalInvoiceNumber
                configData._headerData.GetCMDTValue("Currency").Name,
                exchangerate.ToString("0.00", CultureInfo.InvariantCulture),
                configData._headerData.GetStringTValue(FColumnNames.Remarks.ToString())
            );

            //BODY PART
            //Items Part

            BFD bfdConfig = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData); //Bill by Default Tab Name "B1"

            // Each row of that tab's body data becomes one element of Items, in grid order.
            List<FTransDynamicData> items = new FIDevExpHelper().GetBodyDataSource(bfdConfig).ToList();
            if (items != null)
            {
                if (items.Count > 0)
                {
                    var dynDataName = "Items";
                    var itemName = "\"" + dynDataName + "\"";

                    invoiceScript += itemName + ": [" + Environment.NewLine;

                    for (int irno = 0; irno < items.Count; irno++)
                    {
                        // rno is the 1-based ItemId, and it also marks the last row for the comma
                        // rule below.
                        int rno = irno + 1;

                        // The unit price is GMD divided by quantity. For example, GMD 100 over Qty
                        // 4 gives 25, which GetScript later writes as 25.00.
                        decimal mrp = items[irno].GetDecimalTValue(FColumnNames.GMD.ToString()) / items[irno].GetDecimalTValue(FColumnNames.Qty.ToString());

                        //tax Inclusive or Exclusive

                        bool bInclusive = configData._headerData.GetBooleanTValue(FColumnNames.Inclusive.ToString());
                        decimal netValue = 0;
                        // Tax-inclusive documents send the row's Net value as TotalAmount, and
                        // others send GMD. The flag is read from the header, so it is the same for
                        // every row.
                        if (bInclusive)
                            netValue = items[irno].GetDecimalTValue(FColumnNames.Net.ToString());
                        else
                            netValue = items[irno].GetDecimalTValue(FColumnNames.GMD.ToString());

                        invoiceScript += "{" + Environment.NewLine;

                        invoiceScript += PrepareBodyScript(
                            rno,
                            items[irno].GetCMDTValue(FColumnNames.Product.ToString()).Name,
                            items[irno].GetCMDTValue(FColumnNames.Product.ToString()).Code,
                            items[irno].GetDecimalTValue(FColumnNames.Qty.ToString()),
                            mrp,
                            items[irno].GetDecimalTValue(FColumnNames.Disc.ToString()),
                            items[irno].GetStringTValue("TaxLabel"),
                            netValue,
                            bInclusive,
                            items[irno].GetDecimalTValue("RRP"),
                            exchangerate
                            );

                        // Only the last element closes without a comma, which keeps the array well
                        // formed.
                        if (rno == items.Count)
                            invoiceScript += "}" + Environment.NewLine;
                        else
                            invoiceScript += "}," + Environment.NewLine;
                    }

                    // This brace closes the object that GetHeaderScript opened.
                    invoiceScript += "]" + Environment.NewLine + "}";
                }
            }

            return invoiceScript;
        }

        /// <summary>
        /// A return is always sent as a credit sale paid in cash. It points to the returned invoice
        /// through the OriginalInvoiceCode and OriginalInvoiceNo header values.
        /// </summary>
        public string GetVEFDJSONScriptForSalesReturn(int transactionType, VEFDConstantData vefdSettings, FTransFeaturesData configData)
        {
            string invoiceScript = string.Empty;

            // The header data gets CreditSales as its InvoiceSaleType, the same value the invoice
            // path stores for credit sales.
            configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.CustMemTable.ToString(), LoginUserSession.GetEnumDescription(SaleType.CreditSales));

            decimal exchangerate = configData._headerData.GetDecimalTValue("ExchangeRate");
            if (exchangerate == 0)
                exchangerate = 1;

            // The original invoice code and number fill the two fields that the sales invoice
            // leaves empty.
            invoiceScript = GetHeaderScript(
                vefdSettings.Terminal_Id,
                configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Name,
                vefdSettings.posVendor,
                vefdSettings.posSerial_Number,
                transactionType.ToString(),
                Convert.ToInt32(PaymentMode.Cash).ToString(), //paymentMode
                Convert.ToInt32(SaleType.CreditSales).ToString(), //saleType
                configData._headerData.GetStringTValue(FColumnNames.RefBillNo.ToString()), //LocalPurchaseOrder
                configData._headerData.GetStringTValue(FColumnNames.PartyTIN.ToString()),
                configData._headerData.GetStringTValue("PartyDescription"),
                configData._headerData.GetStringTValue("PartyAddress1"),
                configData._headerData.GetStringTValue("PartyMobileNo"),
                configData._headerData.GetStringTValue("OriginalInvoiceCode"),
                configData._headerData.GetStringTValue("OriginalInvoiceNo"), //originalInvoiceNumber
                configData._headerData.GetCMDTValue("Currency").Name,
                exchangerate.ToString("0.00", CultureInfo.InvariantCulture),
                configData._headerData.GetStringTValue(FColumnNames.Remarks.ToString())
            );

            //BODY PART
            //Items Part

            BFD bfdConfig = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData); //Bill by Default Tab Name "B1"

            List<FTransDynamicData> items = new FIDevExpHelper().GetBodyDataSource(bfdConfig).ToList();
            if (items != null)
            {
                if (items.Count > 0)
                {
                    var dynDataName = "Items";
                    var itemName = "\"" + dynDataName + "\"";

                    invoiceScript += itemName + ": [" + Environment.NewLine;

                    for (int irno = 0; irno < items.Count; irno++)
                    {
                        int rno = irno + 1;

                        // The per-row calculation is the same as for the invoice, but the price
                        // and total are negated below. A row with GMD 100 and Qty 4 that is not
                        // tax-inclusive sends UnitPrice -25.00 and TotalAmount -100.00. Quantity,
                        // discount and RRP keep their signs.
                        decimal mrp = items[irno].GetDecimalTValue(FColumnNames.GMD.ToString()) / items[irno].GetDecimalTValue(FColumnNames.Qty.ToString());

                        //tax Inclusive or Exclusive

                        bool bInclusive = configData._headerData.GetBooleanTValue(FColumnNames.Inclusive.ToString());
                        decimal netValue = 0;
                        if (bInclusive)
                            netValue = items[irno].GetDecimalTValue(FColumnNames.Net.ToString());
                        else
                            netValue = items[irno].GetDecimalTValue(FColumnNames.GMD.ToString());

                        invoiceScript += "{" + Environment.NewLine;

                        invoiceScript += PrepareBodyScript(
                            rno,
                            items[irno].GetCMDTValue(FColumnNames.Product.ToString()).Name,
                            items[irno].GetCMDTValue(FColumnNames.Product.ToString()).Code,
                            items[irno].GetDecimalTValue(FColumnNames.Qty.ToString()),
                            -mrp,
                            items[irno].GetDecimalTValue(FColumnNames.Disc.ToString()),
                            items[irno].GetStringTValue("TaxLabel"),
                            -netValue,
                            bInclusive,
                            items[irno].GetDecimalTValue("RRP"),
                            exchangerate
                            );

                        if (rno == items.Count)
                            invoiceScript += "}" + Environment.NewLine;
                        else
                            invoiceScript += "}," + Environment.NewLine;
                    }

                    invoiceScript += "]" + Environment.NewLine + "}";
                }
            }

            return invoiceScript;
        }

        /// <summary>
        /// Writes the opening brace and the header properties in the order of the concatenation.
        /// The object is not closed here: the Memo line ends with a comma, so the caller must
        /// append the Items array and the closing brace. Cashier comes from the logged-in user, not
        /// from a parameter.
        /// </summary>
        public string GetHeaderScript(
            string terminalId,
            string Customer,
            string PosVendor,
            string PosSerialNumber,
            string transactionType,
            string paymentMode,
            string saleType,
            string LocalPurchaseOrder,
            string BTPIN,
            string BTaxAccName,
            string BAddress,
            string MobileNo,

            string OriginalInvoiceCode,
            string OriginalInvoiceNumber,
            string Currency,
            string ConversionRate,

            string remarks)
        {
            // TransactionType, PaymentMode, SaleType and Conversion-Rate are sent as numbers,
            // copied exactly as given. The other fields are quoted strings unless their text is
            // exactly True or False.
            var invoiceScript = "{" + Environment.NewLine
                        + GetScript("TerminalId", terminalId, false) + "," + Environment.NewLine
                        + GetScript("PosVendor", PosVendor, false) + "," + Environment.NewLine
                        + GetScript("PosSerialNumber", PosSerialNumber, false) + "," + Environment.NewLine
                        + GetScript("TransactionType", transactionType, true) + "," + Environment.NewLine
                        + GetScript("PaymentMode", paymentMode, true) + "," + Environment.NewLine
                        + GetScript("SaleType", saleType, true) + "," + Environment.NewLine
                        + GetScript("LocalPurchaseOrder", LocalPurchaseOrder, false) + "," + Environment.NewLine
                        + GetScript("Cashier", LoginUserSession._userName, false) + "," + Environment.NewLine
                        + GetScript("BuyerTPIN", BTPIN, false) + "," + Environment.NewLine
                        + GetScript("BuyerName", Customer, false) + "," + Environment.NewLine
                        + GetScript("BuyerTaxAccountName", BTaxAccName, false) + "," + Environment.NewLine
                        + GetScript("BuyerAddress", BAddress, false) + "," + Environment.NewLine
                        + GetScript("BuyerTel", MobileNo, false) + "," + Environment.NewLine
                        + GetScript("OriginalInvoiceCode", OriginalInvoiceCode, false) + "," + Environment.NewLine
                        + GetScript("OriginalInvoiceNumber", OriginalInvoiceNumber, false) + "," + Environment.NewLine
                        + GetScript("Currency-Type", Currency, false) + "," + Environment.NewLine
                        + GetScript("Conversion-Rate", ConversionRate, true) + "," + Environment.NewLine
                        + GetScript("Memo", remarks, false) + "," + Environment.NewLine;

            return invoiceScript;
        }

        /// <summary>
        /// Builds the properties of one Items element without its braces; the caller adds those and
        /// the separating comma.
        /// </summary>
        public string PrepareBodyScript(int rno, string productName, string barcode, decimal qty, decimal unitPrice, decimal discount, string taxLable, decimal totalAmt, bool inclusive, decimal rrp, decimal exchangeRate)
        {
            // Lower-casing lets both B and b keep the RRP. For every other label the RRP is sent
            // as 0.00.
            if (!taxLable.ToLower().Equals("b")) //RRP only for Tax Label as "B"
                rrp = 0;

            // ItemId is in GetScript's exception list, so it stays a plain integer such as 3.
            // Quantity, UnitPrice, Discount, TotalAmount and RRP become two-decimal numbers.
            // isTaxInclusive is passed as text, and bool.ToString gives True or False, which
            // become a JSON boolean.
            string itemScript = GetScript("ItemId", (rno).ToString(), true) + "," + Environment.NewLine
            + GetScript("Description", productName, false) + "," + Environment.NewLine
            + GetScript("Barcode", barcode, false) + "," + Environment.NewLine
            + GetScript("Quantity", qty.ToString(), true) + "," + Environment.NewLine
            + GetScript("UnitPrice", unitPrice.ToString(), true) + "," + Environment.NewLine
            + GetScript("Discount", discount.ToString(), true) + "," + Environment.NewLine
            + ScriptForTaxLables("TaxLabels", taxLable) + "," + Environment.NewLine
            + GetScript("TotalAmount", totalAmt.ToString(), true) + "," + Environment.NewLine
            + GetScript("isTaxInclusive", inclusive.ToString(), false) + "," + Environment.NewLine
            + GetScript("RRP", rrp.ToString(), true) + Environment.NewLine;

            return itemScript;
        }

        /// <summary>
        /// There are three outcomes. With isNum set, a value that parses as decimal is printed with
        /// two decimals and a dot ("2" becomes 2.00), except for the listed attributes, which are
        /// copied as given; a value that does not parse is also copied unquoted. Without isNum, the
        /// exact text True or False becomes a JSON literal, and anything else is quoted with
        /// backslashes and quotes escaped.
        /// </summary>
        private string GetScript(string attribute, string value, bool isNum)
        {
            if (isNum)
            {
                // TryParse reads the value in the current culture, the same culture
                // decimal.ToString used in PrepareBodyScript. The output always uses a dot.
                decimal i = 0;
                //If Type is Decimal
                if (decimal.TryParse(value, out i))
                {
                    //Except Int Type Values
                    if (attribute != "TransactionType" &&
                        attribute != "SaleType" &&
                        attribute != "PaymentMode" &&
                        attribute != "ItemId" &&
                        attribute != "sale-type" &&
                        attribute != "no" &&
                        attribute != "invoicing-time" &&
                        attribute != "Conversion-Rate")
                        return "\"" + attribute + "\":" + i.ToString("0.00", CultureInfo.InvariantCulture);
                    else
                        return "\"" + attribute + "\":" + value;
                }
                else
                    return "\"" + attribute + "\":" + value;
            }
            else
            {
                //Boolean
                if (value == "True")
                {
                    value = "true";
                    return "\"" + attribute + "\":" + value;
                }
                else if (value == "False")
                {
                    value = "false";
                    return "\"" + attribute + "\":" + value;
                }
                else
                {
                    return "\"" + attribute + "\":\"" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                }
            }
        }

        /// <summary>
        /// Multiplies an amount by the exchange rate; for example, 10 at a rate of 1.5 gives 15.
        /// </summary>
        private decimal GetValueInCC(decimal value, decimal exchangerate)
        {
            return (value * exchangerate);
        }

        /// <summary>
        /// Wraps the label as the only string in a JSON array, so label B gives "TaxLabels":["B"]
        /// spread over three lines.
        /// </summary>
        private string ScriptForTaxLables(string attribute, string taxLable)
        {
            return "\"" + attribute + "\":[" + Environment.NewLine
                    + "\"" + taxLable + "\"" + Environment.NewLine
                    + "]";
        }
    }
}
