/*
 * Builds the text sent to the fiscal device to sign a sales invoice or sales return, and copies
 * the device's reply back into the transaction header. PrepareInvoiceSignInJSONData picks a
 * builder by transaction type. Each builder writes a header through
 * ESDJSONPrepHelper.GetHeaderScript, then appends an "Items" array with one object per row of the
 * B1 body grid. As a side effect, the builders also store an InvoiceSaleType description on the
 * header. FillESDResponseData later fills the fields that AssignMembersToDict registered,
 * splitting the device timestamp into a date and a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;

namespace ZendaVan.BriroRen
{
    public partial struct CheckESDStatus
    {
        #region JSON Data




        /// <summary>
        /// Returns an empty string for any transaction type other than sales invoice or sales
        /// return, so callers get no script for other types.
        /// </summary>
        public string PrepareInvoiceSignInJSONData(int transactionType, ESDJSNData jData, FTransFeaturesData configData)
        {
            string jsnScript = string.Empty;

            switch (transactionType)
            {
                case (int)FTypeOfTransaction.SalesInvoice:
                    jsnScript = GetESDJSONScriptForSalesInvoice(transactionType, jData, configData);
                    break;

                case (int)FTypeOfTransaction.SalesReturn:
                    jsnScript = GetESDJSONScriptForSalesReturn(transactionType, jData, configData);
                    break;
            }

            return jsnScript;
        }

        /// <summary>
        /// Header values come from the header dictionary and device identity comes from jData. The
        /// two original-invoice arguments are passed as empty strings, since a sale has no prior
        /// invoice to reference.
        /// </summary>
        private string GetESDJSONScriptForSalesInvoice(int transactionType, ESDJSNData jData, FTransFeaturesData configData)
        {
            string jsnScript = string.Empty;
            string sType = string.Empty;
            #region Header


            // The CB flag selects GST, otherwise VAT. The numeric enum value goes into the script,
            // while the enum's description is stored on the header as InvoiceSaleType.
            if (configData._headerData.GetBooleanTValue(FColumnNames.CB.ToString()))
            {
                sType = Convert.ToInt32(SaleType.GST).ToString();

                configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.Custom.ToString(),
                       (object)LoginUserSession.GetEnumDescription(SaleType.GST));
            }
            else
            {
                sType = Convert.ToInt32(SaleType.VAT).ToString();

                configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.Custom.ToString(),
                    (object)LoginUserSession.GetEnumDescription(SaleType.VAT));
            }

            string paymentType = string.Empty;
            // Only the Id of the selected payment mode is used. An Id of 10 is replaced by the
            // numeric Cash enum value, and any other Id passes through unchanged, e.g. Id 7 is
            // sent as "7".
            CommonMstData mData = configData._headerData.GetCMDTValue("PaymentMode");
            // For CASH - COde is 10 in PMAST

            if (mData.Id == 10)
                paymentType = Convert.ToInt32(PaymentMode.Cash).ToString();
            else
                paymentType = mData.Id.ToString();

            decimal exRate = configData._headerData.GetDecimalTValue("ExchangeRate");

            // An unset rate of zero is treated as 1, so the header never carries 0.00. The rate is
            // formatted with two decimals in invariant culture, e.g. 1.5 becomes "1.50", and the
            // unformatted value is also passed to each row.
            if (exRate == decimal.Zero)
                exRate = decimal.One;

            ESDJSONPrepHelper esdJSONHelper = new ESDJSONPrepHelper();

            jsnScript += esdJSONHelper.GetHeaderScript(configData._headerData.GetDateTimeTValue(FColumnNames.Date.ToString()),
                                                       configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Name,
                                                       jData.PosVendor,
                                                       jData.PosSerialNumber,
                                                       jData.PosModel,
                                                       jData.PosSoftVersion,
                                                       transactionType.ToString(),
                                                       paymentType,
                                                       sType,
                                                       configData._headerData.GetStringTValue(FColumnNames.RefBillNo.ToString()),
                                                       configData._headerData.GetStringTValue(FColumnNames.PartyTIN.ToString()),
                                                       configData._headerData.GetStringTValue("PartyDescription"),
                                                       configData._headerData.GetStringTValue("PartyAddress1"),
                                                       configData._headerData.GetStringTValue("PartyMobileNo"),
                                                       string.Empty,
                                                       string.Empty,
                                                       configData._headerData.GetCMDTValue("Currency").Name,
                                                       exRate.ToString("0.00", CultureInfo.InvariantCulture),
                                                       configData._headerData.GetStringTValue(FColumnNames.Remarks.ToString()));

            #endregion

            #region Body

            // Body rows come from the grid data source of the B1 tab. ToList gives a list that the
            // loop below can index and count.
            BFD bFD = new FusilDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);

            List<FTransDynamicData> dataSource = new FIDevExpHelper().GetBodyDataSource(bFD).ToList();

            // With no rows, neither the Items array nor the final closing brace is appended, so
            // the result is the header script alone.
            if (dataSource != null && dataSource.Count > 0)
            {
                string iName = "Items";
                string iCharacter = "\"" + iName + "\"";
                jsnScript += iCharacter + ": [" + Environment.NewLine;

                for (int ind = 0; ind < dataSource.Count; ind++)
                {
                    int rowNumber = ind + 1;

                    // The unit rate is derived as the GMD amount divided by quantity, e.g. GMD 150
                    // and Qty 3 give 50. A quantity of zero makes this decimal division throw
                    // DivideByZeroException.
                    decimal rate = dataSource[ind].GetDecimalTValue(FColumnNames.GMD.ToString()) / dataSource[ind].GetDecimalTValue(FColumnNames.Qty.ToString());

                    // The inclusive flag is read from the header, not the row, so it is the same
                    // for every row.
                    bool isInclusive = configData._headerData.GetBooleanTValue(FColumnNames.Inclusive.ToString());

                    decimal taxableValue = default(decimal);

                    // Tax-inclusive documents send the Net column as the taxable value, and others
                    // send GMD. For example, with inclusive off, a row with GMD 150 sends 150.
                    if (isInclusive)
                        taxableValue = dataSource[ind].GetDecimalTValue(FColumnNames.Net.ToString());
                    else
                        taxableValue = dataSource[ind].GetDecimalTValue(FColumnNames.GMD.ToString());

                    jsnScript += "{" + Environment.NewLine;
                    jsnScript += esdJSONHelper.PrepareBodyScript(rowNumber,
                                    dataSource[ind].GetCMDTValue(FColumnNames.Product.ToString()).Name,
                                    dataSource[ind].GetCMDTValue(FColumnNames.Product.ToString()).Code,
                                    dataSource[ind].GetDecimalTValue(FColumnNames.Qty.ToString()),
                                    rate,
                                    dataSource[ind].GetDecimalTValue(FColumnNames.Disc.ToString()),
                                    dataSource[ind].GetStringTValue("TaxLabel"),
                                    taxableValue,
                                    isInclusive,
                                    dataSource[ind].GetDecimalTValue("RRP"),
                                    exRate);

                    // Every object except the last is followed by a comma. For three rows, rows 1
                    // and 2 end with "}," and row 3 ends with "}".
                    if (rowNumber == dataSource.Count)
                        jsnScript += "}" + Environment.NewLine;
                    else
                        jsnScript += "}," + Environment.NewLine;
                }

                // Closes the Items array and appends one more closing brace for the enclosing
                // object. Both are written only when at least one row exists.
                jsnScript += "]" + Environment.NewLine + "}";
            }
            #endregion Body

            return jsnScript;
        }

        /// <summary>
        /// Returns always send Cash as the payment type and GST as the sale type, whatever the
        /// header's payment mode or CB flag. They also always record the GST description as
        /// InvoiceSaleType. Unlike sales, they pass the original invoice code and number that
        /// AssignMembersToDict registered for returns.
        /// </summary>
        private string GetESDJSONScriptForSalesReturn(int transactionType, ESDJSNData jData, FTransFeaturesData configData)
        {
            string jsnScript = string.Empty;

            #region Header


            configData._headerData.AddMemberToDict("InvoiceSaleType", FDataTypes.Custom.ToString(),
                   (object)LoginUserSession.GetEnumDescription(SaleType.GST));

            // Uses the same rule as for sales: a zero exchange rate becomes 1 before it is
            // formatted and passed to each row.
            decimal exRate = configData._headerData.GetDecimalTValue("ExchangeRate");

            if (exRate == decimal.Zero)
                exRate = decimal.One;

            ESDJSONPrepHelper esdJSONHelper = new ESDJSONPrepHelper();

            jsnScript += esdJSONHelper.GetHeaderScript(configData._headerData.GetDateTimeTValue(FColumnNames.Date.ToString()),
                                                       configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Name,
                                                       jData.PosVendor,
                                                       jData.PosSerialNumber,
                                                       jData.PosModel,
                                                       jData.PosSoftVersion,
                                                       transactionType.ToString(),
                                                       Convert.ToInt32(PaymentMode.Cash).ToString(),
                                                       Convert.ToInt32(SaleType.GST).ToString(),
                                                       configData._headerData.GetStringTValue(FColumnNames.RefBillNo.ToString()),
                                                       configData._headerData.GetStringTValue(FColumnNames.PartyTIN.ToString()),
                                                       configData._headerData.GetStringTValue("PartyDescription"),
                                                       configData._headerData.GetStringTValue("PartyAddress1"),
                                                       configData._headerData.GetStringTValue("PartyMobileNo"),
                                                       configData._headerData.GetStringTValue("OriginalInvoiceCode"),
                                                       configData._headerData.GetStringTValue("OriginalInvoiceNo"),
                                                       configData._headerData.GetCMDTValue("Currency").Name,
                                                       exRate.ToString("0.00", CultureInfo.InvariantCulture),
                                                       configData._headerData.GetStringTValue(FColumnNames.Remarks.ToString()));


            #endregion

            #region Body

            BFD bFD = new FusilDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);

            List<FTransDynamicData> dataSource = new FIDevExpHelper().GetBodyDataSource(bFD).ToList();

            if (dataSource != null && dataSource.Count > 0)
            {
                string iName = "Items";
                string iCharacter = "\"" + iName + "\"";
                jsnScript += iCharacter + ": [" + Environment.NewLine;

                for (int ind = 0; ind < dataSource.Count; ind++)
                {
                    int rowNumber = ind + 1;

                    // The rate is GMD divided by Qty, as for sales, with the same exception when
                    // the quantity is zero.
                    decimal rate = dataSource[ind].GetDecimalTValue(FColumnNames.GMD.ToString()) / dataSource[ind].GetDecimalTValue(FColumnNames.Qty.ToString());

                    bool isInclusive = configData._headerData.GetBooleanTValue(FColumnNames.Inclusive.ToString());

                    decimal taxableValue = default(decimal);

                    if (isInclusive)
                        taxableValue = dataSource[ind].GetDecimalTValue(FColumnNames.Net.ToString());
                    else
                        taxableValue = dataSource[ind].GetDecimalTValue(FColumnNames.GMD.ToString());

                    jsnScript += "{" + Environment.NewLine;
                    // Rate and taxable value are negated for returns, while quantity, discount and
                    // RRP keep their sign. For example, a non-inclusive row with GMD 150 and Qty 3
                    // sends rate -50 and taxable value -150.
                    jsnScript += esdJSONHelper.PrepareBodyScript(rowNumber,
                                    dataSource[ind].GetCMDTValue(FColumnNames.Product.ToString()).Name,
                                    dataSource[ind].GetCMDTValue(FColumnNames.Product.ToString()).Code,
                                    dataSource[ind].GetDecimalTValue(FColumnNames.Qty.ToString()),
                                    -rate,
                                    dataSource[ind].GetDecimalTValue(FColumnNames.Disc.ToString()),
                                    dataSource[ind].GetStringTValue("TaxLabel"),
                                    -taxableValue,
                                    isInclusive,
                                    dataSource[ind].GetDecimalTValue("RRP"),
                                    exRate);

                    // The comma rule is the same as for sales: only the last item omits the
                    // trailing comma.
                    if (rowNumber == dataSource.Count)
                        jsnScript += "}" + Environment.NewLine;
                    else
                        jsnScript += "}," + Environment.NewLine;
                }

                jsnScript += "]" + Environment.NewLine + "}";
            }
            #endregion Body

            return jsnScript;
        }

        /// <summary>
        /// Does nothing when data is null. Otherwise it copies the device's terminal, invoice and
        /// fiscal identifiers, plus the raw InvoiceTime, into the header fields.
        /// </summary>
        public void FillESDResponseData(ESDJSNData data, FTransDynamicData headerData)
        {
            if (data != null)
            {
                headerData.AssignKeyValue("TerminalId", data.TerminalId);
                headerData.AssignKeyValue("InvoiceCode", data.InvoiceCode);
                headerData.AssignKeyValue("InvoiceNumber", data.InvoiceNumber);
                headerData.AssignKeyValue("FiscalCode", data.FiscalCode);
                headerData.AssignKeyValue("InvoiceTime", data.InvoiceTime); //Date and Time

                // A non-empty InvoiceTime is parsed and split. The date goes to InvoiceDate in the
                // current culture's short date form, and InvoiceTime is overwritten with hours and
                // minutes only, so seconds are dropped.
                if (!string.IsNullOrEmpty(data.InvoiceTime))
                {
                    try
                    {
                        // ParseExact throws unless the text matches yyyyMMddHHmmss exactly. The
                        // empty catch then leaves the raw InvoiceTime in place, and this call does
                        // not set InvoiceDate.
                        DateTime fDate = DateTime.ParseExact(data.InvoiceTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                        headerData.AssignKeyValue("InvoiceDate", fDate.ToShortDateString());
                        headerData.AssignKeyValue("InvoiceTime", fDate.ToString("HH:mm"));
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion Document
    }
}
