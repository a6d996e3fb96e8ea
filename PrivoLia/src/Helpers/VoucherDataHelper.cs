/*
 * Turns voucher, ledger, stock, charges, barcode, master-record and summary figures into LINQ to
 * XML elements, usually one element per call, whose attributes are the arguments plus a few fixed
 * values and the session user or branches from LoginUserSession. Two methods send such an element
 * to the database through DataConnHelper and read back one result string, and two stock builders
 * first ask ListHelper whether the product is stocked. The rest evaluates user-defined column
 * formulas against any object by reflection. AssignFormulaValues and
 * AssignFormulaValuesForTransactions read a formula definition, CheckGivenFormulaIsValidOrNot
 * checks and tokenises it, GetFormulaValue puts property values in place of names, and GetValue
 * then GetNormalValue reduce the tokens to one number. Smaller helpers combine two operands as
 * dates, numbers or text and format numbers using the session's decimal-place settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Linq;
using System.Reflection;
using PrivoLia.TransactionsModel;

namespace PrivoLia.Helpers
{
    /// <summary>
    /// The class has no fields, so every result depends only on the arguments, reflection over the
    /// object passed in, LoginUserSession and the database helpers. Any number of instances can be
    /// created and used interchangeably, and GetDecimalPlacesOfFormulaValue does exactly that on
    /// each call.
    /// </summary>
    public class VoucherDataHelper
    {        
        public VoucherDataHelper()
        {
            
        }
        #region Methods
        /// <summary>
        /// Maps a count of decimal places to a custom numeric format string with that many zeros
        /// after the point, for use with decimal.ToString. Only the counts 0 to 6 have their own
        /// pattern. Example: 3 gives "0.000", so 1234.5m formats as "1234.500", and 0 gives "0",
        /// which rounds the value to a whole number.
        /// </summary>
        public string GetUserPreferedNumericFormatString(int userPreferedFormatLength)
        {
            string numericFormat=string.Empty;

            switch (userPreferedFormatLength)
            {
                case 0: numericFormat = "0";
                    break;
                case 1: numericFormat = "0.0";
                    break;
                case 2: numericFormat = "0.00";
                    break;
                case 3: numericFormat = "0.000";
                    break;
                case 4: numericFormat = "0.0000";
                    break;
                case 5: numericFormat = "0.00000";
                    break;
                case 6: numericFormat = "0.000000";
                    break;
                // The default covers every count that is not listed, whether negative or above
                // six, so a length of 9 or -1 formats with two decimals and the method never
                // returns an empty string.
                default: numericFormat = "0.00";
                    break;
            }
            return numericFormat;
        }
        /// <summary>
        /// Builds the container for a new voucher: a Voucher element with a single VoucherData
        /// child holding the menu item, transaction id, series text VS, number VN, the session user
        /// and the current local date and time. Status is written as 0 on every call. Unlike the
        /// edit, delete and cancel builders, this one returns the parent Voucher element, so
        /// callers get the wrapper and not the row itself.
        /// </summary>
        public XElement GetVoucherDataXElementForLocalSystems(int menuItemId, string vs, long transId, int vno)
        {
           
            #region Temporary code
            // The date is written as "yyyy-MM-dd" and the time as 24-hour "HH:mm:ss" taken from
            // the local clock, not UTC. The colons in the time pattern are the current culture's
            // time separator.
            DateTime localTime = DateTime.Now;
            string createdDate = localTime.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);            
            #endregion
            XElement voucherXElement = new XElement("Voucher");
            // VS and VN are stored as separate attributes here, whereas VoucherDeleteValidation
            // joins them into a single VoucherNo string with the session separator.
            XElement vXele =
                       new XElement("VoucherData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),                                  
                                    new XAttribute("VS", vs),
                                    new XAttribute("VN", vno),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("Status", 0),
                                    new XAttribute("CreatedDate", createdDate),
                                    new XAttribute("CreatedTime", createdTime)
                                    );
            // The row is added as the only child, so readers of this element find exactly one
            // VoucherData.
            voucherXElement.Add(vXele);
            return voucherXElement;
        }
        /// <summary>
        /// Returns a bare VoucherEdit element, with no wrapper, keyed by menu item, transaction,
        /// series text and number, and records the session user with the local edit date and time
        /// in the same formats as the new-voucher builder. vs must not be null, because the
        /// XAttribute constructor throws ArgumentNullException for a null value.
        /// </summary>
        public XElement GetEditedVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            #region Temporary code
            DateTime localTime = DateTime.Now;
            string createdDate = localTime.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            #endregion
            XElement voucherXElement =
                       new XElement("VoucherEdit",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("VS", vs),
                                    new XAttribute("VN", vn),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("EditedDate", createdDate),
                                    new XAttribute("EditedTime", createdTime));
            return voucherXElement;
        }
        /// <summary>
        /// Returns a bare VoucherDelete element with the same keys and the session user, stamped
        /// with the local date and time of deletion under DeletedDate and DeletedTime. It only
        /// describes the deletion. Whether deletion is allowed is a separate question, asked
        /// through VoucherDeleteValidation.
        /// </summary>
        public XElement GetDeletedVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            #region Temporary code
            DateTime localTime = DateTime.Now;
            string createdDate = localTime.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            #endregion
            XElement voucherXElement =
                       new XElement("VoucherDelete",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("VS", vs),
                                    new XAttribute("VN", vn),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("DeletedDate", createdDate),
                                    new XAttribute("DeletedTime", createdTime));
            return voucherXElement;
        }
        /// <summary>
        /// Appends two LedgerData rows to the given parent and returns nothing. The first row posts
        /// to accountId with contraAccountId as its contra. The second mirrors it: the accounts
        /// change places and the debit and credit amounts are exchanged, in both currencies.
        /// Example: accountId 10, contraAccountId 20, debit 500 and credit 0 give a row for account
        /// 10 with Debit 500 and Credit 0, and a row for account 20 with Debit 0 and Credit 500, so
        /// each call adds a balanced pair. The parent element must not be null.
        /// </summary>
        public void AddLedgerDataXElement(XElement ledgerDataXElement,
                                          int menuItemId,
                                          long transId,
                                          int rno,
                                          string dateAsString,
                                          long branchId,
                                          long accountId,
                                          long contraAccountId,
                                          decimal debit,
                                          decimal credit,
                                          string narration,
                                          int tabId,
                                          decimal debitInCC,
                                          decimal creditInCC
                                          )
        {
            
            // The row for the account as given. Both rows share the menu item, transaction, row
            // number, date text, branch, narration and tab. narration must not be null, since
            // XAttribute rejects null values.
            XElement debitLedgerDataXElement =
                       new XElement("LedgerData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("RNo", rno),
                                    new XAttribute("Date", dateAsString),
                                    new XAttribute("BranchId", branchId),
                                    new XAttribute("AccountId", accountId),
                                    new XAttribute("ContraAccountId", contraAccountId),
                                    new XAttribute("Debit", debit),
                                    new XAttribute("Credit", credit),
                                    new XAttribute("Narration", narration),
                                    new XAttribute("TabId", tabId),
                                    new XAttribute("DebitInCC", debitInCC),
                                    new XAttribute("CreditInCC", creditInCC));
            // The mirror row swaps AccountId with ContraAccountId, Debit with Credit, and
            // DebitInCC with CreditInCC, so the same amount is booked on the opposite side of the
            // contra account.
            XElement creditLedgerDataXElement =
                       new XElement("LedgerData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("RNo", rno),
                                    new XAttribute("Date", dateAsString),
                                    new XAttribute("BranchId", branchId),
                                    new XAttribute("AccountId", contraAccountId),
                                    new XAttribute("ContraAccountId", accountId),
                                    new XAttribute("Debit", credit),
                                    new XAttribute("Credit", debit),
                                    new XAttribute("Narration", narration),
                                    new XAttribute("TabId", tabId),
                                    new XAttribute("DebitInCC", creditInCC),
                                    new XAttribute("CreditInCC", debitInCC));
            // Both rows are added in one call, so they land next to each other at the end of the
            // parent's children, with the account row first.
            ledgerDataXElement.Add(debitLedgerDataXElement, creditLedgerDataXElement);
        }
        /// <summary>
        /// Builds a StockLedgerData row for a product movement, but only for products whose
        /// ListHelper check returns 0. Quantities and values have separate input and output
        /// attributes, so a receipt is expressed through InputQty and InputValue and an issue
        /// through OutputQty and OutputValue. The bindId argument is written under the attribute
        /// name BinId. serialNo must not be null.
        /// </summary>
        public XElement GetStockLedgerDataXElement(int menuItemId,
                                                   long transId,
                                                   int rno,
                                                   string dateAsString,
                                                   long branchId,
                                                   long locationId,
                                                   long productId,                                                   
                                                   decimal inputQty,
                                                   decimal inputValue,
                                                   decimal outputQty,
                                                   decimal outputValue,
                                                   long sizeId,
                                                   long colorId,
                                                   long bindId,
                                                   long batchId,
                                                   string serialNo,
                                                   int TabId)
        {
            // A new ListHelper is created and asked about this product on every call, so building
            // many rows runs the check once per row.
            int i = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            // Only a result of exactly 0 produces the stock row. Every other value takes the
            // fallback below.
            if (i == 0)
            {
                XElement stockLedgerDataXElement =
                       new XElement("StockLedgerData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("RNo", rno),
                                    new XAttribute("Date", dateAsString),
                                    new XAttribute("BranchId", branchId),
                                    new XAttribute("LocationId", locationId),
                                    new XAttribute("ProductId", productId),                                   
                                    new XAttribute("InputQty", inputQty),
                                    new XAttribute("InputValue", inputValue),
                                    new XAttribute("OutputQty", outputQty),
                                    new XAttribute("OutputValue", outputValue),
                                    new XAttribute("SizeId", sizeId),
                                    new XAttribute("ColorId", colorId),
                                    new XAttribute("BinId", bindId),
                                    new XAttribute("BatchId", batchId),
                                    new XAttribute("SerialNo", serialNo),
                                    new XAttribute("TabId", TabId));
                return stockLedgerDataXElement;
            }
            // The fallback is still a non-null element, an empty NonInventoryData, so callers
            // always get an XElement back and must tell the two cases apart by the element name
            // when they only want stock rows.
            return new XElement("NonInventoryData");
        }
        /// <summary>
        /// Builds a StockValuationData row with the input and output quantities and values, the
        /// InCC copies of those values, and the currency and exchange rate used. It applies the
        /// same ListHelper check as GetStockLedgerDataXElement and returns an empty
        /// NonInventoryData element for any product whose check is not 0. This row carries the bin
        /// but no branch or location.
        /// </summary>
        public XElement GetStockValuationDataXElement(int menuItemId,
                                                  long transId,
                                                  int rno,
                                                  string dateAsString,
                                                  long bindId,
                                                  long productId,
                                                  decimal inputQty,
                                                  decimal inputValue,
                                                  decimal inputValueInCC,
                                                  decimal outputQty,
                                                  decimal outputValue,
                                                  decimal outputValueInCC,
                                                  long currencyId,
                                                  decimal exchangeRate,
                                                  int TabId)
        {
            // This is the same per-call product check as in GetStockLedgerDataXElement, and a
            // value of 0 again selects the full row.
            int i = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            if (i == 0)
            {
                XElement stockValuationDataXElement =
                       new XElement("StockValuationData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("RNo", rno),
                                    new XAttribute("Date", dateAsString),
                                    new XAttribute("BinId", bindId),
                                    new XAttribute("ProductId", productId),
                                    new XAttribute("InputQty", inputQty),
                                    new XAttribute("InputValue", inputValue),
                                    new XAttribute("InputValueInCC", inputValueInCC),
                                    new XAttribute("OutputQty", outputQty),
                                    new XAttribute("OutputValue", outputValue),
                                    new XAttribute("OutputValueInCC", outputValueInCC),
                                    new XAttribute("CurrencyId", currencyId),
                                    new XAttribute("ExchangeRate", exchangeRate),
                                    new XAttribute("TabId", TabId));
                return stockValuationDataXElement;
            }
            return new XElement("NonInventoryData");
        }
        /// <summary>
        /// Writes the same StockLedgerData row as GetStockLedgerDataXElement but with no product
        /// check, so every product gets a stock row whatever ListHelper would report for it. The
        /// attribute names and their order match the checked version exactly, so a reader of either
        /// output sees the same shape.
        /// </summary>
        public XElement GetStockLedgerDataXElementForProduction(int menuItemId,
                                                   long transId,
                                                   int rno,
                                                   string dateAsString,
                                                   long branchId,
                                                   long locationId,
                                                   long productId,
                                                   decimal inputQty,
                                                   decimal inputValue,
                                                   decimal outputQty,
                                                   decimal outputValue,
                                                   long sizeId,
                                                   long colorId,
                                                   long bindId,
                                                   long batchId,
                                                   string serialNo,
                                                   int TabId)
        {
            XElement stockLedgerDataXElement =
                   new XElement("StockLedgerData",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("TransId", transId),
                                new XAttribute("RNo", rno),
                                new XAttribute("Date", dateAsString),
                                new XAttribute("BranchId", branchId),
                                new XAttribute("LocationId", locationId),
                                new XAttribute("ProductId", productId),
                                new XAttribute("InputQty", inputQty),
                                new XAttribute("InputValue", inputValue),
                                new XAttribute("OutputQty", outputQty),
                                new XAttribute("OutputValue", outputValue),
                                new XAttribute("SizeId", sizeId),
                                new XAttribute("ColorId", colorId),
                                new XAttribute("BinId", bindId),
                                new XAttribute("BatchId", batchId),
                                new XAttribute("SerialNo", serialNo),
                                new XAttribute("TabId", TabId));
            return stockLedgerDataXElement;
        }
        /// <summary>
        /// Builds a ChargesDeduction container from ChargesDeductionData entries. Rows are numbered
        /// RNo 1, 2, ... in list order, and the final entry of the list is never written: with
        /// three entries, RNo 1 and 2 are emitted and the third is left out. Each entry that is
        /// written must have a non-null Account and Executive, since their Id values are read.
        /// PreVAT, SHEdCessRate and Abeitment are written as the constant 0.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId,
                                                    long transId,
                                                    List<ChargesDeductionData> _chargesDeductionDataSource)
        {
            // The container is returned in every case. It stays empty when the list is null, has
            // no entries, or has only one entry.
            XElement chargesDeductionXElement = new XElement("ChargesDeduction");
            if (_chargesDeductionDataSource != null)
            {
                if (_chargesDeductionDataSource.Count > 0)
                {
                    // rowNo is incremented before the test, so inside the loop it is the 1-based
                    // position of the current entry. Comparing it with Count is what leaves out
                    // the last entry.
                    int rowNo = 0;
                    foreach (ChargesDeductionData ckdd in _chargesDeductionDataSource)
                    {
                        rowNo++;
                        // This test is true for every entry except the last. A one-entry list
                        // therefore writes nothing and returns an empty container.
                        if (rowNo < _chargesDeductionDataSource.Count)
                        {
                            XElement chargesDeductionDataXElement = new XElement("ChargesDeductionData",
                                                                                 new XAttribute("MenuItemId", menuItemId),
                                                                                 new XAttribute("TransId", transId),
                                                                                 new XAttribute("RNo", rowNo),
                                                                                 new XAttribute("AccountId", ckdd.Account.Id),
                                                                                 new XAttribute("Charges", ckdd.Charges),
                                                                                 new XAttribute("Deductions", ckdd.Deductions),
                                                                                 new XAttribute("ChargesInCC", ckdd.ChargesInCC),
                                                                                 new XAttribute("DeductionsInCC", ckdd.DeductionsInCC),
                                                                                 new XAttribute("ExecutiveId", ckdd.Executive.Id),
                                                                                 new XAttribute("LineInfo", ckdd.LineInfo),
                                                                                 new XAttribute("PreVAT", 0),
                                                                                 new XAttribute("ServiceTaxRate", ckdd.STRate),
                                                                                 new XAttribute("ServiceTax", ckdd.ST),
                                                                                 new XAttribute("EdCessRate", ckdd.CessRate),
                                                                                 new XAttribute("EdCess", ckdd.Cess),
                                                                                 new XAttribute("SHEdCessRate", 0),
                                                                                 new XAttribute("SHEdCess", ckdd.Percentage),
                                                                                 new XAttribute("VATRate", ckdd.VATRate),
                                                                                 new XAttribute("VAT", ckdd.VAT),
                                                                                 new XAttribute("CSTRate", ckdd.CSTRate),
                                                                                 new XAttribute("CST", ckdd.CST),
                                                                                 new XAttribute("TotalCharges", ckdd.TotalCharges),
                                                                                 new XAttribute("Abeitment", 0));
                            chargesDeductionXElement.Add(chargesDeductionDataXElement);
                        }
                    }
                }
            }
            return chargesDeductionXElement;
        }
        /// <summary>
        /// Builds the same ChargesDeduction container for SMChargesAndDeductionsData entries, with
        /// the same rules: a null or empty list gives an empty container, RNo counts from 1 and the
        /// final entry is skipped. Besides PreVAT, SHEdCessRate and Abeitment, this overload also
        /// writes SHEdCess as 0. Only the charges and deductions, the service tax, education cess,
        /// VAT and CST figures, LineInfo and TotalCharges come from the data.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId,
                                                   long transId,
                                                   List<SMChargesAndDeductionsData> _chargesDeductionDataSource)
        {
            XElement chargesDeductionXElement = new XElement("ChargesDeduction");
            if (_chargesDeductionDataSource != null)
            {
                if (_chargesDeductionDataSource.Count > 0)
                {
                    // This is the same 1-based counter as in the other overload. With two entries,
                    // only the first is written, as RNo 1.
                    int rowNo = 0;
                    foreach (SMChargesAndDeductionsData ckdd in _chargesDeductionDataSource)
                    {
                        rowNo++;
                        if (rowNo < _chargesDeductionDataSource.Count)
                        {
                            XElement chargesDeductionDataXElement = new XElement("ChargesDeductionData",
                                                                                 new XAttribute("MenuItemId", menuItemId),
                                                                                 new XAttribute("TransId", transId),
                                                                                 new XAttribute("RNo", rowNo),
                                                                                 new XAttribute("AccountId", ckdd.Account.Id),
                                                                                 new XAttribute("Charges", ckdd.Charges),
                                                                                 new XAttribute("Deductions", ckdd.Deductions),
                                                                                 new XAttribute("ChargesInCC", ckdd.ChargesInCC),
                                                                                 new XAttribute("DeductionsInCC", ckdd.DeductionsInCC),
                                                                                 new XAttribute("ExecutiveId", ckdd.Executive.Id),
                                                                                 new XAttribute("LineInfo", ckdd.LineInfo),
                                                                                 new XAttribute("PreVAT", 0),
                                                                                 new XAttribute("ServiceTaxRate", ckdd.STRate),
                                                                                 new XAttribute("ServiceTax", ckdd.ST),
                                                                                 new XAttribute("EdCessRate", ckdd.CessRate),
                                                                                 new XAttribute("EdCess", ckdd.Cess),
                                                                                 new XAttribute("SHEdCessRate", 0),
                                                                                 new XAttribute("SHEdCess", 0),
                                                                                 new XAttribute("VATRate", ckdd.VATRate),
                                                                                 new XAttribute("VAT", ckdd.VAT),
                                                                                 new XAttribute("CSTRate", ckdd.CSTRate),
                                                                                 new XAttribute("CST", ckdd.CST),
                                                                                 new XAttribute("TotalCharges", ckdd.TotalCharges),
                                                                                 new XAttribute("Abeitment", 0));
                            chargesDeductionXElement.Add(chargesDeductionDataXElement);
                        }
                    }
                }
            }
            return chargesDeductionXElement;
        }
        /// <summary>
        /// Builds the ChargesDeduction container for TaxableChargesData entries and fills every tax
        /// column from the entry, including PreVAT, the SHEdCess pair and Abeitment. There is no
        /// null check before the loop here, so the list must not be null. An empty list gives an
        /// empty container, and the last entry is skipped as in the other overloads. TotalCharges
        /// is written before CSTRate and CST here, but the attribute names match those of the other
        /// overloads.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId,
                                                    long transId,
                                                    List<TaxableChargesData> _taxableChargesDataSource)
        {
            XElement chargesDeductionXElement = new XElement("ChargesDeduction");           
                    // The counter numbers the written rows 1, 2, ... in list order, so RNo in this
                    // output always starts at 1 and has no gaps.
                    int rowNo = 0;
                    foreach (TaxableChargesData ckdd in _taxableChargesDataSource)
                    {
                        rowNo++;
                        // As in the other overloads, the last entry fails this test and is not
                        // added. Account and Executive must be non-null on every entry that
                        // passes.
                        if (rowNo < _taxableChargesDataSource.Count)
                        {
                            XElement chargesDeductionDataXElement = new XElement("ChargesDeductionData",
                                                                                 new XAttribute("MenuItemId", menuItemId),
                                                                                 new XAttribute("TransId", transId),
                                                                                 new XAttribute("RNo", rowNo),
                                                                                 new XAttribute("AccountId", ckdd.Account.Id),
                                                                                 new XAttribute("Charges", ckdd.Charges),
                                                                                 new XAttribute("Deductions", ckdd.Deductions),
                                                                                 new XAttribute("ChargesInCC", ckdd.ChargesInCC),
                                                                                 new XAttribute("DeductionsInCC", ckdd.DeductionsInCC),
                                                                                 new XAttribute("ExecutiveId", ckdd.Executive.Id),
                                                                                 new XAttribute("LineInfo", ckdd.LineInfo),
                                                                                 new XAttribute("PreVAT", ckdd.PreVAT),
                                                                                 new XAttribute("ServiceTaxRate", ckdd.STRate),
                                                                                 new XAttribute("ServiceTax", ckdd.ST),
                                                                                 new XAttribute("EdCessRate", ckdd.EdCessRate),
                                                                                 new XAttribute("EdCess", ckdd.EdCess),
                                                                                 new XAttribute("SHEdCessRate", ckdd.SHEdCessRate),
                                                                                 new XAttribute("SHEdCess", ckdd.SHEdCess),
                                                                                 new XAttribute("VATRate", ckdd.VATRate),
                                                                                 new XAttribute("VAT", ckdd.VAT),
                                                                                 new XAttribute("TotalCharges", ckdd.TotalCharges),
                                                                                 new XAttribute("CSTRate", ckdd.CSTRate),
                                                                                 new XAttribute("CST", ckdd.CST),
                                                                                 new XAttribute("Abeitment",ckdd.Abeitment));
                            chargesDeductionXElement.Add(chargesDeductionDataXElement);
                        }
                    
                    }
            return chargesDeductionXElement;
        }
        #endregion
       
        /// <summary>
        /// Builds one AutoFinanceReceiptsInstallmentsData row for an installment receipt. It
        /// records the scheduled installment with its principal and interest split, the amounts
        /// paid and the payment account, the instrument used, penalties and charges, and the
        /// agreement's own transaction id. installmentDate arrives as text and is written
        /// unchanged, whereas instrumentDate is a DateTime formatted here as "yyyy-MM-dd", dropping
        /// its time part. All string arguments must be non-null.
        /// </summary>
        public XElement GetAutoFinanceReceiptsInstallmentsDataXElement(int menuItemId,
                                                                       long transId,
                                                                       int rno,
                                                                       string agreementNo,
                                                                       long financeTypeId,
                                                                       long hirerNameId,
                                                                       int installmentNo,
                                                                       string installmentDate,
                                                                       decimal installmentAmount,
                                                                       decimal principalAmount,
                                                                       decimal interestAmount,
                                                                       decimal amountPaid,
                                                                       long paymentAccId,
                                                                       decimal principalPaid,
                                                                       decimal interestPaid,
                                                                       string instrumentNo,
                                                                       DateTime instrumentDate,
                                                                       string instrumentDetails,
                                                                       long agreementTransId,
                                                                       decimal penaltiesAndCharges,
                                                                       string lineInfo                                                                       
            )
        {
            XElement accDataXElement =
                      new XElement("AutoFinanceReceiptsInstallmentsData",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("TransId", transId),
                                   new XAttribute("RNo", rno),
                                   new XAttribute("AgreementNo", agreementNo),
                                   new XAttribute("FinanceTypeId", financeTypeId),
                                   new XAttribute("HirerNameId", hirerNameId),
                                   new XAttribute("InstallmentNo", installmentNo),
                                   new XAttribute("InstallmentDate", installmentDate),
                                   new XAttribute("InstallmentAmount", installmentAmount),
                                   new XAttribute("PrincipalAmount", principalAmount),
                                   new XAttribute("InterestAmount", interestAmount),
                                   new XAttribute("AmountPaid", amountPaid),
                                   new XAttribute("PaymentAccountId", paymentAccId),
                                   new XAttribute("PrincipalPaid", principalPaid),
                                   new XAttribute("InterestPaid", interestPaid),
                                   new XAttribute("InstrumentNo", instrumentNo),
                                   new XAttribute("InstrumentDate", instrumentDate.ToString("yyyy-MM-dd")),
                                   new XAttribute("InstrumentDetails", instrumentDetails),
                                   new XAttribute("AgreementTransId", agreementTransId),
                                   new XAttribute("PenaltiesAndCharges", penaltiesAndCharges),
                                   new XAttribute("LineInfo", lineInfo));
            return accDataXElement;
        }

        /// <summary>
        /// Builds one EduMgmtFeeCollectionData row for a fee component, with its fee account, due
        /// date, fee, late fee, payable, paid, discount, remaining balance, a reason id and the fee
        /// structure. The amounts are written as passed and are not checked against each other.
        /// dueDate is given to XAttribute as a DateTime, so LINQ to XML writes it in ISO 8601 form
        /// with a time part, such as yyyy-MM-ddTHH:mm:ss, not as the plain yyyy-MM-dd text used by
        /// most dates in this class.
        /// </summary>
        public XElement GetEduMgmtFeeCollectionDataXElement(int menuItemId, 
                                                            long transId, 
                                                            int rno, 
                                                            long feeComponentId,
                                                            long feeAccountId, 
                                                            DateTime dueDate, 
                                                            decimal feeAmount, 
                                                            decimal lateFeeAmount, 
                                                            decimal payableAmount, 
                                                            decimal amountPaid, 
                                                            decimal discount, 
                                                            decimal balDue, 
                                                            long reasonId, 
                                                            string lineInfo, 
                                                            long feeStructureId)
        {
            XElement eduMgmtFeeCollectionDataXElement =
                    new XElement("EduMgmtFeeCollectionData",
                                                      new XAttribute("MenuItemId", menuItemId),
                                                      new XAttribute("TransId", transId),
                                                      new XAttribute("RNo", rno),
                                                      new XAttribute("FeeComponentId", feeComponentId),
                                                      new XAttribute("FeeAccountId", feeAccountId),
                                                      new XAttribute("DueDate", dueDate),
                                                      new XAttribute("FeeAmount", feeAmount),
                                                      new XAttribute("LateFeeAmount", lateFeeAmount),
                                                      new XAttribute("PayableAmount", payableAmount),
                                                      new XAttribute("AmountPaid", amountPaid),
                                                      new XAttribute("Discount", discount),
                                                      new XAttribute("BalanceDue", balDue),
                                                      new XAttribute("ReasonId", reasonId),
                                                      new XAttribute("LineInfo", lineInfo),
                                                      new XAttribute("FeeStructureId", feeStructureId));
            return eduMgmtFeeCollectionDataXElement;
        }

        /// <summary>
        /// Computes the value of the derived column name on obj from the formula definition fXele
        /// and returns it as text. It returns an empty string when nothing applies. It does any
        /// work only if obj has a public property with that exact name. The ColumnType attribute
        /// chooses the route. "Text" joins property values as text. "Qty", "Amount" and "Int"
        /// evaluate the Formula attribute as arithmetic. Any other type runs the child elements as
        /// two-operand steps that may work with dates, numbers or text. obj and fXele must not be
        /// null, and fXele must carry ColumnType.
        /// </summary>
        public string AssignFormulaValues(XElement fXele, object obj, string name)
        {
            string value = string.Empty;
            // The column type is read first and is also passed to the step helpers, where
            // GetDecimalPlacesOfFormulaValue turns it into the number format for results.
            string columnType = fXele.Attribute("ColumnType").Value;
            DateTime newDate = System.DateTime.Now;

            // GetProperty matches the exact, case-sensitive name among the public properties. If
            // obj has no such property, the method skips the formula entirely and returns an empty
            // string.
            PropertyInfo myPropInfo = obj.GetType().GetProperty(name);
            if (myPropInfo != null)
            {
                PropertyInfo myPInfo = (PropertyInfo)myPropInfo;
                if (myPInfo.Name.ToString().Equals(name))
                {
                    if (fXele != null)
                    {
                        if (fXele.Attribute("ColumnType").Value == "Text")
                        {
                            // Each child element is one step with Value1, Value2 and Operator
                            // attributes, and all three must be present. Steps run in document
                            // order and each one overwrites value, so the last applicable step
                            // decides the result, unless later steps build on it through "FS".
                            foreach (XElement x in fXele.Elements())
                            {
                                // A normal step treats Value1 and Value2 as property names and
                                // joins their values with the operator. Example: Code "A1" and
                                // Name "Pen" with Operator "-" give "A1-Pen". A property value
                                // that parses as a number is shown with two decimals. An empty
                                // Operator makes the step return an empty string.
                                if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                {
                                    value = GetFormulaValueTextType(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj);
                                }
                                else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                {
                                    // An "FS" step appends to the running result. Example: with
                                    // value "A1-Pen", Operator "/" and Value2 naming a property
                                    // that holds "Blue", value becomes "A1-Pen/Blue". A step whose
                                    // Value2 is empty is ignored on both branches.
                                    value = GetFormulaValueTextType2(value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj);
                                }
                            }
                            return value;
                        }
                        else if (fXele.Attribute("ColumnType").Value == "Qty" || fXele.Attribute("ColumnType").Value == "Amount" || fXele.Attribute("ColumnType").Value == "Int")
                        {
                            // Numeric column types evaluate one arithmetic Formula attribute
                            // instead of child steps. If Formula is absent, empty or rejected by
                            // the validator, the method falls through to the final return and
                            // yields an empty string.
                            if (fXele.Attribute("Formula") != null)
                            {
                                if (!string.IsNullOrEmpty(fXele.Attribute("Formula").Value))
                                {
                                    List<string> fl = new List<string>();
                                    // The validator also tokenises. fl receives the formula
                                    // wrapped in outer parentheses and split into operands,
                                    // operators and brackets, and GetFormulaValue evaluates that
                                    // list. The result is plain decimal text and is not formatted
                                    // to the user's decimal places, so 2 × 3.5 comes back as "7.0"
                                    // even for an Amount column.
                                    bool isValid = CheckGivenFormulaIsValidOrNot(fXele.Attribute("Formula").Value, obj, out fl);
                                    if (isValid)
                                    {
                                        return GetFormulaValue(fl, obj);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For any other column type, each child step may combine dates,
                            // decimal literals, property values and the running "FS" result. A
                            // date step gives either a day difference or a date moved by a number
                            // of days. t1 and t2 start as the current time only so that they are
                            // assigned before use. The TryParse calls below overwrite them.
                            DateTime t1, t2;
                            t1 = System.DateTime.Now;
                            t2 = System.DateTime.Now;
                            foreach (var x in fXele.Elements())
                            {
                                decimal result1, result2;
                                // The first route is taken when both operands are non-empty,
                                // neither is "FS" and neither parses as a decimal, so each side is
                                // looked up as a property or read from AsAtDateValue. A step that
                                // holds a number literal, uses "FS" or leaves a side empty takes
                                // the else route further down.
                                if (x.Attribute("Value1").Value != "FS" &&
                                    x.Attribute("Value1").Value != "FS" &&
                                    !string.IsNullOrEmpty(x.Attribute("Value1").Value) &&
                                    !string.IsNullOrEmpty(x.Attribute("Value2").Value) &&
                                    !decimal.TryParse(x.Attribute("Value1").Value, out result1) &&
                                    !decimal.TryParse(x.Attribute("Value2").Value, out result2))
                                {
                                    string val1, val2;
                                    val1 = string.Empty;
                                    val2 = string.Empty;
                                    bool isValid;
                                    // The name "AsAtDate" is not a property. It takes its date
                                    // from the parent's AsAtDateValue attribute. If that attribute
                                    // is missing or not a date, val1 stays empty and the date test
                                    // below fails, so the step falls back to number and text
                                    // handling.
                                    if (x.Attribute("Value1").Value == "AsAtDate")
                                    {
                                        if (fXele.Attribute("AsAtDateValue") != null)
                                        {
                                            isValid = DateTime.TryParse(fXele.Attribute("AsAtDateValue").Value, out newDate);
                                            if (isValid)
                                            {
                                                val1 = newDate.ToShortDateString();
                                            }

                                        }
                                    }
                                    else
                                    {
                                        val1 = GetPropertyValue(obj, x.Attribute("Value1").Value);
                                    }
                                    // Value2 follows the same rule as Value1: "AsAtDate" reads the
                                    // parent's AsAtDateValue, and any other name is looked up as a
                                    // property of obj.
                                    if (x.Attribute("Value2").Value == "AsAtDate")
                                    {
                                        if (fXele.Attribute("AsAtDateValue") != null)
                                        {
                                            isValid = DateTime.TryParse(fXele.Attribute("AsAtDateValue").Value, out newDate);
                                            if (isValid)
                                            {
                                                val2 = newDate.ToShortDateString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        val2 = GetPropertyValue(obj, x.Attribute("Value2").Value);
                                    }
                                    // When both sides parse as dates in the current culture, only
                                    // the "-" operator is handled, giving the whole days from val2
                                    // to val1. Example: val1 ten days after val2 gives "10", and
                                    // the reverse order gives "-10"; TimeSpan.Days drops any part
                                    // of a day. Any other operator leaves value as it was.
                                    if (DateTime.TryParse(val1, out t1) && DateTime.TryParse(val2, out t2))
                                    {
                                        if (x.Attribute("Operator").Value == "-")
                                        {
                                            int days = (t1 - t2).Days;

                                            value = days.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // When the two sides are not both dates, the step falls
                                        // back to combining them as numbers or text through the
                                        // shared helpers, and the column type chooses the number
                                        // format.
                                        if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            decimal _val1;
                                            if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && decimal.TryParse(x.Attribute("Value2").Value, out _val1))
                                            {
                                                value = GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(x.Attribute("Value1").Value, _val1, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else if (decimal.TryParse(x.Attribute("Value1").Value, out _val1) && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                            {
                                                value = GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(_val1, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else
                                            {
                                                value = GetFormulaValueWithConverter(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                        }
                                        else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            if (!string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                            {
                                                decimal __val2;
                                                if (decimal.TryParse(x.Attribute("Value2").Value, out __val2))
                                                {
                                                    value = GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(value, __val2, x.Attribute("Operator").Value, columnType);
                                                }
                                                else
                                                {
                                                    value = GetFormulaValueWhenXAttributeContainsFS(value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // The second route covers steps where one operand is a decimal
                                    // literal, "FS" or empty. A step that is not "FS" first tries
                                    // date arithmetic with a whole-number day count. If that
                                    // pattern does not match, it combines the operands as numbers
                                    // or text.
                                    if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                    {
                                        string str = string.Empty;
                                        // Example: Value1 naming a date property and Value2 "30"
                                        // with "+" gives that date plus 30 days as a short date
                                        // string. If the pattern matches but the operator is not
                                        // "+" or "-", value becomes an empty string.
                                        if (GetFormulaValueIfOneIsDateandOtherIsInt(x, obj, out str))
                                        {
                                            value = str;
                                        }
                                        else
                                        {
                                            decimal _val1;
                                            // Which helper runs depends on which side is the
                                            // literal. A numeric Value2 keeps Value1 as a property
                                            // name. A numeric Value1 makes Value2 the property.
                                            // Otherwise both sides are treated as property names
                                            // by the converter helper.
                                            if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && decimal.TryParse(x.Attribute("Value2").Value, out _val1))
                                            {
                                                value = GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(x.Attribute("Value1").Value, _val1, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else if (decimal.TryParse(x.Attribute("Value1").Value, out _val1) && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                            {
                                                value = GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(_val1, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else
                                            {
                                                value = GetFormulaValueWithConverter(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                        }
                                    }
                                    else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                    {

                                        if (!string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            decimal _val2;
                                            // An "FS" step combines the running value with Value2,
                                            // using Value2 as a literal when it is numeric and as
                                            // a property name otherwise. Example: value "12.5",
                                            // Value2 "2" and Operator "*" on an Amount column set
                                            // to two places give "25.00".
                                            if (decimal.TryParse(x.Attribute("Value2").Value, out _val2))
                                            {
                                                value = GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(value, _val2, x.Attribute("Operator").Value, columnType);
                                            }
                                            else
                                            {
                                                value = GetFormulaValueWhenXAttributeContainsFS(value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                        }
                                    }
                                }
                            }
                            // This returns the text left by the last step that changed value. It
                            // is an empty string when no step applied.
                            return value;
                        }
                    }
                }
            }
            // This is reached when obj lacks the property, or when a numeric column's formula was
            // absent, empty or invalid. In every such case the result is an empty string.
            return value;
        }
        /// <summary>
        /// Checks an arithmetic formula made of property names, decimal literals, the operators + -
        /// * / and parentheses, and splits it into tokens in strList. It scans character by
        /// character and keeps the previous character in op. It rejects an operator or ")" right
        /// after "(" or after an operator, a name or number straight after ")", "(" straight after
        /// ")", and a ")" with no open bracket. A name that ends at an operator or at ")" is
        /// accepted only if it parses as a decimal or GetPropertyValue returns a non-empty value
        /// for it.
        /// </summary>
        public bool CheckGivenFormulaIsValidOrNot(string title, object obj, out List<string> strList)
        {
            // The formula is wrapped in an extra pair of brackets, so an accepted token list
            // always starts with "(" and ends with ")". Example: "Qty*Rate" becomes "(Qty*Rate)"
            // and, if both properties hold values, strList ends as ["(", "Qty", "*", "Rate", ")"].
            // Spaces are not skipped: "Qty * Rate" makes the name "Qty " with a trailing space,
            // which matches no property, so the formula is rejected.
            string Title1 = "(" + title + ")";
            strList = new List<string>();
            // list is used as a depth counter. It gets one entry for each open bracket, and each
            // ")" removes one, so its count is the current nesting depth.
            List<int> list = new List<int>();
            // op always holds the previous character, so each test below checks the pair of
            // previous and current characters.
            string op = string.Empty;
            string tmpop = string.Empty;
            // tmpval collects the characters of the current name or number until an operator or a
            // bracket ends it. It is cleared after each operand is stored.
            string tmpval = string.Empty;
            bool isValid = false;
            foreach (char c in Title1.ToCharArray())
            {
                if (c == '(')
                {
                    // A "(" right after ")" is rejected, so implicit multiplication such as
                    // "(A)(B)" is not accepted.
                    if (op == ")")
                    {
                        return false;
                    }
                    list.Add(1);
                    op = c.ToString();
                    if (!string.IsNullOrEmpty(tmpval))
                    {
                        string pStr = GetPropertyValue(obj, tmpval);
                        decimal res;

                        if (decimal.TryParse(tmpval, out res))
                        {
                            strList.Add(tmpval);
                        }
                        else
                            if (string.IsNullOrEmpty(pStr))
                            {
                                strList.Add(tmpval);

                            }
                            else
                            {
                                return false;
                            }
                        strList.Add(c.ToString());
                        tmpval = string.Empty;
                    }
                    else
                        strList.Add(c.ToString());
                }
                else if (c == ')')
                {
                    // A ")" right after "(" or right after an operator is rejected, which rules
                    // out empty groups such as "()" and dangling operators such as "(A+)".
                    if (op == "(" || op == "+" || op == "-" || op == "*" || op == "/")
                    {
                        return false;
                    }
                    op = c.ToString();
                    // A ")" with no matching open bracket fails here. Example: "A))+B" wrapped
                    // becomes "(A))+B)", and its second ")" finds the counter already empty.
                    if (list.Count > 0)
                    {
                        list.Remove(1);
                    }
                    else
                    {
                        return false;
                    }
                    if (!string.IsNullOrEmpty(tmpval))
                    {
                        // The operand before ")" must be a decimal literal or a property whose
                        // value is non-empty. A property holding null or an empty string counts as
                        // unknown and fails the whole formula.
                        string pStr = GetPropertyValue(obj, tmpval);
                        decimal res;

                        if (decimal.TryParse(tmpval, out res))
                        {
                            strList.Add(tmpval);

                        }
                        else
                            if (!string.IsNullOrEmpty(pStr))
                            {
                                strList.Add(tmpval);

                            }
                            else
                            {
                                return false;
                            }
                        strList.Add(c.ToString());
                        tmpval = string.Empty;
                    }
                    else
                        strList.Add(c.ToString());
                }
                else if (c == '+' || c == '*' || c == '-' || c == '/')
                {
                    // An operator directly after "(" or after another operator fails, so a leading
                    // sign as in "-5" and doubled operators as in "A*-B" are rejected.
                    if (op == "(" || op == "+" || op == "-" || op == "*" || op == "/")
                    {
                        return false;
                    }
                    tmpop = c.ToString();
                    op = c.ToString();
                    if (!string.IsNullOrEmpty(tmpval))
                    {
                        // The same operand rule applies before an operator: a literal or a
                        // property with a non-empty value, otherwise the whole formula fails. The
                        // operand is added before the operator, which keeps the tokens in source
                        // order.
                        string pStr = GetPropertyValue(obj, tmpval);
                        decimal res;

                        if (decimal.TryParse(tmpval, out res))
                        {
                            strList.Add(tmpval);

                        }
                        else
                            if (!string.IsNullOrEmpty(pStr))
                            {
                                strList.Add(tmpval);

                            }
                            else
                            {
                                return false;
                            }
                        strList.Add(tmpop);
                        tmpval = string.Empty;
                    }
                    else
                    {
                        strList.Add(tmpop);
                    }
                }
                else
                {
                    // A name or digit straight after ")" fails, for example "(A)B".
                    if (op == ")")
                    {
                        return false;
                    }
                    // Letters, digits, the decimal point and every other character that is not an
                    // operator or bracket add to the current operand.
                    tmpval = tmpval + c.ToString();
                    op = c.ToString();
                }


            }
            // Reaching the end means every pair check passed, and strList holds the full token
            // list. When the method returns false, strList holds only the tokens read so far, and
            // the callers in this class do not use it in that case.
            isValid = true;
            return isValid;
        }
        /// <summary>
        /// Evaluates a token list produced by CheckGivenFormulaIsValidOrNot against obj and returns
        /// the result as plain decimal text. It returns an empty string when nothing could be
        /// computed. Each name is replaced by its property value, while operators and brackets pass
        /// through unchanged. GetValue first reduces the bracketed groups, and GetNormalValue then
        /// evaluates the rest strictly left to right, with no operator precedence.
        /// </summary>
        public string GetFormulaValue(List<string> formula, object obj)
        {
            string val = string.Empty;
            List<string> fromulaList = new List<string>();
            int s = 0;
            foreach (string st in formula)
            {
                // s is the token index. s == 0 and s == Count - 1 are the wrapping brackets added
                // by the validator, and both are dropped. Example: ["(", "Qty", "*", "Rate", ")"]
                // with Qty 2 and Rate 3.5 gives ["2", "*", "3.5"].
                if (s != 0 && (s < formula.Count - 1))
                {
                    if (st == "(" || st == ")" || st == "+" || st == "-" || st == "/" || st == "*")
                    {
                        fromulaList.Add(st);
                    }
                    else
                    {
                        decimal decVal = new decimal(0);
                        if (obj != null)
                        {
                            // A token that names a property with a non-empty value takes that
                            // value, even if the token also looks like a number. Only when no such
                            // property exists is it read as a literal. When obj is null, every
                            // operand is dropped and only operators and brackets remain.
                            string value = GetPropertyValue(obj, st);
                            if (!string.IsNullOrEmpty(value))
                            {
                                fromulaList.Add(value);
                            }
                            else if (decimal.TryParse(st, out decVal))
                            {
                                // Literal numbers keep all their decimals. Tokens that are
                                // neither property nor number are dropped from the list.
                                fromulaList.Add(decVal.ToString());
                            }
                        }
                    }
                }
                s++;
            }
            List<string> vlist;
            // An empty list, for example when every operand was dropped, skips evaluation and
            // returns an empty string.
            if (fromulaList.Count > 0)
            {
                vlist = new List<string>();
                // Brackets are present only when the formula itself contained inner groups, and
                // GetValue removes them one group at a time before the flat evaluation. For ["2",
                // "*", "3.5"] only GetNormalValue runs, and the result is "7.0", because decimal
                // multiplication keeps the scale of its operands.
                if (fromulaList.Contains("("))
                {
                    GetValue(fromulaList, out vlist);
                    GetNormalValue(vlist, out vlist);
                }
                else
                    GetNormalValue(fromulaList, out vlist);
                if (vlist != null)
                {
                    if (vlist.Count > 0)
                    {
                        decimal res = new decimal(0);

                        // Only the first remaining token is taken as the result. If it does not
                        // parse as a decimal, the method returns an empty string.
                        if (decimal.TryParse(vlist[0], out res))
                        {
                            val = res.ToString();

                        }
                    }
                }
            }
            return val;
        }
        /// <summary>
        /// Reduces one bracketed group of dataList to a single number per pass and recurses until
        /// no "(" is left. The list without brackets comes out through finalList, while the return
        /// value is the list after this pass only. The group reduced is the one closed by the first
        /// ")", starting at the last "(" before it. A group is expected to hold one operand, or two
        /// operands joined by one operator.
        /// </summary>
        List<string> GetValue(List<string> dataList, out List<string> finalList)
        {
            decimal Temp = new decimal(0);
            decimal Temp1 = new decimal(0);
            decimal ReqTemp = new decimal(0);
            string myOp = string.Empty;
            int o = 0;
            int tmpp = 0;
            int g = 0;
            List<int> removeList = new List<int>();
            // The method works on an array copy so that the slot of ")" can be overwritten with
            // the group's result during the scan.
            string[] strpStr = new string[dataList.Count];
            foreach (string str in dataList)
            {
                strpStr[g] = str;
                g++;
            }
            bool val = false;
            g = 0;
            foreach (string s in strpStr)
            {
                // Every "(" seen before the first ")" restarts the group, so with nested brackets
                // only the innermost group is reduced in this pass. removeList records the
                // positions of every token in that group, starting with its "(".
                if (s == "(" && val == false)
                {
                    Temp = new decimal(0);
                    Temp1 = new decimal(0);
                    myOp = string.Empty;
                    removeList = new List<int>();
                    removeList.Add(tmpp);
                    o = 0;
                }
                else if (s == ")")
                {
                    // The first ")" closes the group. Its position is recorded too, and the scan
                    // stops right after the value is computed.
                    val = true;
                    removeList.Add(tmpp);

                }
                else if (val == false)
                {
                    removeList.Add(tmpp);
                    if (s != "+" && s != "-" && s != "/" && s != "*")
                    {
                        // The first operand of the group goes to Temp and later operands go to
                        // Temp1. Convert.ToDecimal throws a FormatException for a token that is
                        // not a number.
                        if (o == 0)
                            Temp = Convert.ToDecimal(s);
                        else
                            Temp1 = Convert.ToDecimal(s);
                    }
                    else if (s == "+" || s == "-" || s == "/" || s == "*")
                        myOp = s;
                    o++;
                }
                tmpp++;

                if (val == true)
                {
                    // A group with one operand and no operator, such as "(5)", reduces to that
                    // operand.
                    if (!string.IsNullOrEmpty(myOp))
                    {
                        switch (myOp)
                        {
                            case "+":
                                ReqTemp = Temp + Temp1;
                                break;
                            case "-":
                                ReqTemp = Temp - Temp1;
                                break;
                            case "*":
                                ReqTemp = Temp * Temp1;
                                break;
                            // Division by zero leaves ReqTemp at 0, its starting value in this
                            // call, so "(5/0)" reduces to "0".
                            case "/":
                                if (Temp1 != new decimal(0))
                                    ReqTemp = Temp / Temp1;
                                break;
                        }
                    }
                    else
                    {
                        ReqTemp = Temp;
                    }
                    // The result replaces the ")" slot, and every other slot of the group is
                    // deleted below. Example: ["(", "2", "+", "3", ")", "*", "4"] puts "5" in
                    // place of ")" and removes the four slots before it, leaving ["5", "*", "4"].
                    strpStr[g] = ReqTemp.ToString();
                    break;
                }
                g++;
            }
            dataList = new List<string>();
            dataList.AddRange(strpStr);
            int r = 0;
            // Removing from the highest position down keeps the lower positions valid. After the
            // reverse, the first entry is the ")" slot that now holds the result, so it is skipped
            // and kept.
            removeList.Reverse();
            foreach (int i in removeList)
            {
                if (r != 0)
                    dataList.RemoveAt(i);
                r++;
            }
            // Outer groups are reduced in further passes. Innermost-first order is what turns
            // "((2+3)*4)" into "(5*4)" and then "20".
            if (dataList.Contains("("))
            {
                GetValue(dataList, out finalList);
            }
            else
            {
                finalList = dataList;
            }
            return dataList;
        }
        /// <summary>
        /// Evaluates a list without brackets strictly from left to right, ignoring usual operator
        /// precedence. Each pass combines the first operand, the operator and the next operand into
        /// one number, and the method recurses while any operator token is left. Example: ["2",
        /// "+", "3", "*", "4"] becomes ["5", "*", "4"] and then ["20"], not 14.
        /// </summary>
        List<string> GetNormalValue(List<string> dataList, out List<string> finalList)
        {
            List<string> fl = new List<string>();
            decimal Temp = new decimal(0);
            decimal Temp1 = new decimal(0);
            decimal ReqTemp = new decimal(0);
            string myOp = string.Empty;
            int o = 0;
            int tmpp = 0;
            int l = 0;
            List<int> removeList = new List<int>();
            string[] strpStr = new string[dataList.Count];
            foreach (string str in dataList)
            {
                strpStr[l] = str;
                l++;
            }
            bool val = false;
            l = 0;
            foreach (string sp in strpStr)
            {
                if (val == false)
                {
                    removeList.Add(tmpp);
                    if (sp != "+" && sp != "-" && sp != "/" && sp != "*")
                    {
                        if (o == 0)
                        {
                            Temp = new decimal(0);
                            // decimal.TryParse sets its out value to 0 when it fails, so an
                            // operand that is not numeric counts as zero here instead of throwing
                            // as in GetValue.
                            decimal.TryParse(sp, out Temp);
                        }
                        else
                        {
                            Temp1 = new decimal(0);
                            decimal.TryParse(sp, out Temp1);
                            // The second operand completes the pair, and val stops the scan so
                            // that only one operation runs per pass.
                            val = true;

                        }
                    }
                    else if (sp == "+" || sp == "-" || sp == "/" || sp == "*")
                        myOp = sp;
                    o++;
                }
                tmpp++;

                if (val == true)
                {
                    if (!string.IsNullOrEmpty(myOp))
                    {
                        switch (myOp)
                        {
                            case "+":
                                ReqTemp = Temp + Temp1;
                                break;
                            case "-":
                                ReqTemp = Temp - Temp1;
                                break;
                            case "*":
                                ReqTemp = Temp * Temp1;
                                break;
                            // Division by zero leaves ReqTemp at 0, its starting value in this
                            // call, so "5/0" evaluates to "0".
                            case "/":
                                if (Temp1 != new decimal(0))
                                    ReqTemp = Temp / Temp1;
                                break;
                        }
                    }
                    // The result overwrites the second operand's slot. The first operand and the
                    // operator are deleted below, so each pass shortens the list by two.
                    strpStr[l] = ReqTemp.ToString();
                    break;

                }
                l++;
            }
            dataList = new List<string>();
            dataList.AddRange(strpStr);
            int r = 0;
            // Deletion runs from the highest recorded position down so that earlier positions stay
            // valid. The first entry, the slot holding the result, is kept.
            removeList.Reverse();
            foreach (int d in removeList)
            {
                if (r != 0)
                    if (dataList != null)
                        if (dataList.Count > 0)
                            dataList.RemoveAt(d);
                r++;
            }
            // The recursion ends once only operands remain, which is normally a single result
            // token.
            if (dataList.Contains("*") || dataList.Contains("/") || dataList.Contains("+") || dataList.Contains("-"))
            {
                GetNormalValue(dataList, out finalList);
            }
            else
            {
                finalList = dataList;
            }
            return dataList;
        }
        /// <summary>
        /// Handles a step where one side is a whole-number literal and the other a property holding
        /// a date, and moves the date by that many days. Example: Value1 "7" and Value2 naming a
        /// date property, with Operator "-", give the date seven days earlier. It returns true when
        /// the pattern matches, with str set for "+" or "-" and left empty for any other operator.
        /// It returns false, with str empty, when neither arrangement applies. Dates are parsed and
        /// printed in the current culture.
        /// </summary>
        private bool GetFormulaValueIfOneIsDateandOtherIsInt(XElement x, object obj, out string str)
        {
            bool p = false;
            int val = 0;
            int val3 = 0;
            DateTime tm1 = DateTime.Now;
            DateTime tm2 = DateTime.Now;
            str = string.Empty;
            if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
            {
                // This first test decides the match: an int literal on one side and a property
                // value that parses as a date on the other, in either order.
                if ((int.TryParse(x.Attribute("Value1").Value, out val) && DateTime.TryParse(GetPropertyValue(obj, x.Attribute("Value2").Value), out tm1)) ||
                    (DateTime.TryParse(GetPropertyValue(obj, x.Attribute("Value1").Value), out tm2) && int.TryParse(x.Attribute("Value2").Value, out val3))
                    )
                {
                    p = true;
                    string newVal = string.Empty;
                    string newVal2 = string.Empty;
                    int res = 0;
                    // A side that parses as an int is kept as that number, and the other side is
                    // replaced by its property value, so both sides are in value form for the
                    // second check.
                    if (int.TryParse(x.Attribute("Value1").Value, out res))
                    {
                        newVal = res.ToString();
                    }
                    else
                    {
                        newVal = GetPropertyValue(obj, x.Attribute("Value1").Value);
                    }
                    if (int.TryParse(x.Attribute("Value2").Value, out res))
                    {
                        newVal2 = res.ToString();
                    }
                    else
                    {
                        newVal2 = GetPropertyValue(obj, x.Attribute("Value2").Value);
                    }
                    if ((DateTime.TryParse(newVal, out tm1) && int.TryParse(newVal2, out val3)) || (int.TryParse(newVal, out val) && DateTime.TryParse(newVal2, out tm2)))
                    {
                        // Both orders are handled for each operator, so date-then-days and
                        // days-then-date give the same shift.
                        if (x.Attribute("Operator").Value == "+")
                        {
                            if (DateTime.TryParse(newVal, out tm1) && int.TryParse(newVal2, out val3))
                            {
                                str = tm1.AddDays(val3).ToShortDateString();
                            }
                            else if (DateTime.TryParse(newVal2, out tm2) && int.TryParse(newVal, out val))
                            {
                                str = tm2.AddDays(val).ToShortDateString();
                            }
                        }
                        if (x.Attribute("Operator").Value == "-")
                        {
                            if (DateTime.TryParse(newVal, out tm1) && int.TryParse(newVal2, out val3))
                            {
                                // Subtracting TimeSpan.FromDays(n) moves the date back n days, the
                                // same as AddDays(-n).
                                str = tm1.Subtract(TimeSpan.FromDays(val3)).ToShortDateString();
                            }
                            else if (DateTime.TryParse(newVal2, out tm2) && int.TryParse(newVal, out val))
                            {
                                str = tm2.Subtract(TimeSpan.FromDays(val)).ToShortDateString();
                            }
                        }

                    }
                }
            }
            return p;
        }
        /// <summary>
        /// Applies opt to a literal first operand and the value of property name on data, and
        /// formats the result for the column type. The result is empty when the property value is
        /// not a decimal, when opt is empty, or when opt is not one of + - * /. A zero divisor
        /// returns the literal "0", which is not formatted. Example: value1 100, a property holding
        /// 8 and "/" on a Qty column set to three places give "12.500".
        /// </summary>
        private string GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(decimal value1, string name, string opt, object data, string columnType)
        {
            string str = string.Empty;
            decimal value2;
            string val2 = GetPropertyValue(data, name);
            bool isValid = decimal.TryParse(val2, out value2);
            string numberFormat = GetDecimalPlacesOfFormulaValue(columnType);
            if (isValid)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        str = (value1 + value2).ToString(numberFormat);
                    }
                    else if (opt == "-")
                    {
                        str = (value1 - value2).ToString(numberFormat);
                    }
                    else if (opt == "*")
                    {
                        str = (value1 * value2).ToString(numberFormat);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != new decimal(0))
                        {
                            str = (value1 / value2).ToString(numberFormat);
                        }
                        else
                        {
                            str = "0";
                        }
                    }
                    
                }
            }
            return str;
        }
        /// <summary>
        /// Mirrors the previous helper with the literal as the second operand: the property value
        /// of name, then opt, then value2. Example: a property holding 45, value2 3 and "-" on an
        /// Amount column set to two places give "42.00". The empty and zero-divisor results are the
        /// same as in the previous helper.
        /// </summary>
        private string GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(string name, decimal value2, string opt, object data, string columnType)
        {
            string str = string.Empty;
            decimal value1;
            string val1 = GetPropertyValue(data, name);
            bool isValid = decimal.TryParse(val1, out value1);
            string numberFormat = GetDecimalPlacesOfFormulaValue(columnType);
            if (isValid)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        str = (value1 + value2).ToString(numberFormat);
                    }
                    else if (opt == "-")
                    {
                        str = (value1 - value2).ToString(numberFormat);
                    }
                    else if (opt == "*")
                    {
                        str = (value1 * value2).ToString(numberFormat);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != new decimal(0))
                        {
                            str = (value1 / value2).ToString(numberFormat);
                        }
                        else
                        {
                            str = "0";
                        }
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// Combines the running result of earlier steps, value1, which is already text, with a
        /// literal. If that text does not parse as a decimal, for instance because an earlier step
        /// joined text, the result is empty and the chain starts over. Example: value1 "12.5",
        /// value2 2 and "*" on an Amount column set to two places give "25.00".
        /// </summary>
        private string GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(string value1, decimal value2, string opt,string columnType)
        {
            string str = string.Empty;
            decimal newVal;
            bool isValid = decimal.TryParse(value1, out newVal);
            string numberFormat = GetDecimalPlacesOfFormulaValue(columnType);
            if (isValid)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        str = (newVal + value2).ToString(numberFormat);
                    }
                    else if (opt == "-")
                    {
                        str = (newVal - value2).ToString(numberFormat);
                    }
                    else if (opt == "*")
                    {
                        str = (newVal * value2).ToString(numberFormat);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != new decimal(0))
                        {
                            str = (newVal / value2).ToString(numberFormat);
                        }
                        else
                        {
                            str = "0";
                        }
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// Joins two property values with opt to make the label for a "Text" column. A numeric side
        /// is printed with exactly two decimals, whatever the user's settings, while a side that is
        /// not numeric is used as it is. When both sides are numeric, their default decimal text is
        /// joined and no arithmetic happens. Example: Name "Pen" and Qty 5 with "x" give
        /// "Penx5.00", and Qty 5 and Rate 2.5 with "*" give "5*2.5". An empty opt gives an empty
        /// string.
        /// </summary>
        private string GetFormulaValueTextType(string name1, string name2, string opt, object data)
        {
            string value = string.Empty;
            decimal result_val1, result_val2;
            string val1 = GetPropertyValue(data, name1);
            bool v1 = decimal.TryParse(val1, out result_val1);
            string val2 = GetPropertyValue(data, name2);
            bool v2 = decimal.TryParse(val2, out result_val2);
            if (!string.IsNullOrEmpty(opt))
            {
                if ((!v1) && v2)
                    return value = val1 + opt + result_val2.ToString("0.00");
                else
                    if (v1 && !v2)
                        return value = result_val1.ToString("0.00") + opt + val2;
                    else
                        if ((!v1) && (!v2))
                            return value = val1 + opt + val2;
                        else
                            if (v1 && v2)
                                return value = result_val1 + opt + result_val2;
            }
            return value;
        }
        /// <summary>
        /// Used for "FS" steps on text columns: appends opt and the value of property name2 to the
        /// running text name1, with no numeric handling. Example: "A1-Pen", "/" and a property
        /// holding "Blue" give "A1-Pen/Blue". An empty opt gives an empty string and drops the
        /// running text.
        /// </summary>
        private string GetFormulaValueTextType2(string name1, string name2, string opt, object data)
        {
            string value = string.Empty;
            string val1 = name1;
            string val2 = GetPropertyValue(data, name2);
            if (!string.IsNullOrEmpty(opt))
            {
                value = val1 + opt + val2;
            }


            return value;
        }
        /// <summary>
        /// Combines two property values: arithmetic when both are decimals, text joining when
        /// either is not. Numeric sides are formatted for the column type in both cases. Example on
        /// an Amount column with two places: 10 and 4 with "/" give "2.50", and "Pen" and 4 with
        /// "-" give "Pen-4.00". An empty opt gives an empty string, and an unknown operator with
        /// two numbers leaves the result empty too.
        /// </summary>
        private string GetFormulaValueWithConverter(string name1, string name2, string opt, object data, string columnType)
        {
            string str = string.Empty;
            string val1 = GetPropertyValue(data, name1);
            decimal value1;
            bool isVal1 = decimal.TryParse(val1, out value1);
            string val2 = GetPropertyValue(data, name2);

            decimal value2;
            bool isVal2 = decimal.TryParse(val2, out value2);
            string numberFormat = GetDecimalPlacesOfFormulaValue(columnType);
            if (!string.IsNullOrEmpty(opt))
            {
                if ((!isVal1) && isVal2)
                    return str = val1 + opt + value2.ToString(numberFormat);
                else
                    if (isVal1 && !isVal2)
                        return str = value1.ToString(numberFormat) + opt + val2;
                    else
                        if ((!isVal1) && (!isVal2))
                            return str = val1 + opt + val2;
                        else
                            if (isVal1 && isVal2)
                            {
                                if (opt == "+")
                                {
                                    str = (value1 + value2).ToString(numberFormat);
                                }
                                else if (opt == "-")
                                {
                                    str = (value1 - value2).ToString(numberFormat);
                                }
                                else if (opt == "*")
                                {
                                    str = (value1 * value2).ToString(numberFormat);
                                }
                                else if (opt == "/")
                                {
                                    if (value2 != new decimal(0))
                                    {
                                        str = (value1 / value2).ToString(numberFormat);
                                    }
                                    else
                                    {
                                        str = "0";
                                    }
                                }
                            }
            }
            return str;
        }
        /// <summary>
        /// Combines the running result value1 with the value of property name2 for an "FS" step.
        /// When either side is not numeric, the parts are joined as text without checking opt, so
        /// an empty opt just sticks them together. Only when both sides are numbers must opt be one
        /// of + - * /. Example: running "20.00", a property holding 4 and "/" on an Amount column
        /// set to two places give "5.00".
        /// </summary>
        private string GetFormulaValueWhenXAttributeContainsFS(string value1, string name2, string opt, object data, string columnType)
        {
            string str = string.Empty;
            decimal newVal;
            bool isValid = decimal.TryParse(value1, out newVal);
            string val1 = GetPropertyValue(data, name2);
            decimal value2;
            bool v2 = decimal.TryParse(val1, out value2);
            string numberFormat = GetDecimalPlacesOfFormulaValue(columnType);
            if ((!isValid) && v2)
                return str = value1 + opt + value2.ToString(numberFormat);
            else
                if (isValid && !v2)
                    return str = newVal.ToString(numberFormat) + opt + val1;
                else
                    if ((!isValid) && (!v2))
                        return str = value1 + opt + val1;
                    else
                    {
                        if (!string.IsNullOrEmpty(opt))
                        {
                            if (isValid && v2)
                            {
                                if (opt == "+")
                                {
                                    str = (newVal + value2).ToString(numberFormat);
                                }
                                else if (opt == "-")
                                {
                                    str = (newVal - value2).ToString(numberFormat);
                                }
                                else if (opt == "*")
                                {
                                    str = (newVal * value2).ToString(numberFormat);
                                }
                                else if (opt == "/")
                                {
                                    if (value2 != new decimal(0))
                                    {
                                        str = (newVal / value2).ToString(numberFormat);
                                    }
                                    else
                                    {
                                        str = "0";
                                    }
                                }
                            }
                        }
                    }
            return str;
        }
        /// <summary>
        /// Returns the format string for the column type. "Amount", "Qty" and "Rate" map through
        /// GetUserPreferedNumericFormatString to the session's amount, quantity and rate decimal
        /// places. Any other type, such as "Int", gives an empty format, and decimal.ToString with
        /// an empty format prints the value in general form with its own scale, so 7.50 stays
        /// "7.50". The match is case-sensitive, and columnType must not be null.
        /// </summary>
        private string GetDecimalPlacesOfFormulaValue(string columnType)
        {
            string numberFormat = string.Empty;
            if (columnType.Equals("Amount"))
            {
                numberFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            }
            if (columnType.Equals("Qty"))
            {
                numberFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            }
            if (columnType.Equals("Rate"))
            {
                numberFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);
            }
            return numberFormat;
        } 
        /// <summary>
        /// Returns the text of the public property pname on obj. The result is an empty string when
        /// there is no such property or its value is null. The name must match exactly, including
        /// case. Callers read an empty result as "not a property", so a property holding an empty
        /// string cannot be told apart from a missing one. obj must not be null.
        /// </summary>
        private string GetPropertyValue(object obj, string pname)
        {
            PropertyInfo[] pci =
                   obj.GetType().GetProperties();
            foreach (var p in pci)
            {
                if (p.Name == pname)
                {

                    var propType = p.PropertyType;
                    // Three master types, recognised by their simple type name, are shown by their
                    // name rather than by ToString. CommonMstData and ItemMstData use Name, and
                    // PartyMstData uses BaseData.Name. A null master value, or a null BaseData,
                    // gives an empty string.
                    if (propType.Name == "CommonMstData")
                    {
                        PropertyInfo prop = obj.GetType().GetProperty(pname);
                        CommonMstData val = (CommonMstData)prop.GetValue(obj, null);
                        return val != null ? val.Name : string.Empty;
                    }
                    else
                        if (propType.Name == "PartyMstData")
                        {
                            PropertyInfo prop = obj.GetType().GetProperty(pname);
                            PartyMstData val = (PartyMstData)prop.GetValue(obj, null);
                            return (val != null && val.BaseData != null) ? val.BaseData.Name : string.Empty;
                        }
                        else
                            if (propType.Name == "ItemMstData")
                            {
                                PropertyInfo prop = obj.GetType().GetProperty(pname);
                                ItemMstData val = (ItemMstData)prop.GetValue(obj, null);
                                return val != null ? val.Name : string.Empty;
                            }
                            else
                            {
                                // Every other type, including numbers and DateTime, uses ToString
                                // in the current culture. The formula helpers parse that same form
                                // back with decimal.TryParse and DateTime.TryParse.
                                object propValue = p.GetValue(obj, null);
                                return propValue != null ? propValue.ToString() : string.Empty;
                            }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Builds one AccountingBarcodesData row for a barcode line on a transaction. It records
        /// stock placement, product attributes, quantities, purchase and sales pricing, currency,
        /// expiry and scheme figures, and RefRowNo points at the related row. SupplierId is written
        /// as 0 on every call, unlike the barcode attributes element below, which takes a
        /// supplierId argument. barcode, consignmentNo, partNo2, expiryDateAsString and styleNo
        /// must be non-null.
        /// </summary>
        public XElement GetAccountingBarcodesXelementData(int menuItemId,
                                                          long transId,
                                                          int rNo,
                                                          int refRowNo,
                                                          long branchId,
                                                          long locationId,
                                                          long binId,
                                                          string barcode,
                                                          long productId,
                                                          long colorId,
                                                          long sizeId,
                                                          long brandId,
                                                          long categoryId,
                                                          long subcategoryId,
                                                          decimal qty,
                                                          decimal inputQty,
                                                          decimal outputQty,
                                                          decimal rate,
                                                          string consignmentNo,
                                                          string partNo2,
                                                          decimal pRate,
                                                          decimal ratioWithVAT,
                                                          decimal ratioWithoutVAT,
                                                          decimal salesRate,
                                                          long currencyId,
                                                          decimal exchangeRate,
                                                          string expiryDateAsString,
                                                          decimal mrp,
                                                          long typeId,
                                                          long subTypeId,
                                                          long styleId,
                                                          long variantId,
                                                          decimal marginRate,
                                                          decimal sDiscRate,
                                                          long rackId,
                                                          string styleNo,
                                                          int uplug,
                                                          decimal schemeQty,
                                                          decimal schemeDiscRate
            )
        {
            XElement inputDataXElement = new XElement("AccountingBarcodesData",
                                                      new XAttribute("MenuItemId", menuItemId),
                                                      new XAttribute("TransId", transId),
                                                      new XAttribute("RNo", rNo),
                                                      new XAttribute("RefRowNo", refRowNo),
                                                      new XAttribute("BranchId", branchId),
                                                      new XAttribute("LocationId", locationId),
                                                      new XAttribute("BinId", binId),
                                                      new XAttribute("Barcode", barcode),
                                                      new XAttribute("ProductId", productId),
                                                      new XAttribute("ColorId", colorId),
                                                      new XAttribute("SizeId", sizeId),
                                                      new XAttribute("BrandId", brandId),
                                                      new XAttribute("CategoryId", categoryId),
                                                      new XAttribute("SubCategoryId", subcategoryId),
                                                      new XAttribute("Qty", qty),
                                                      new XAttribute("InputQty", inputQty),
                                                      new XAttribute("OutputQty", outputQty),
                                                      new XAttribute("Rate", rate),
                                                      new XAttribute("ConsignmentNo", consignmentNo),
                                                      new XAttribute("PartNo2", partNo2),
                                                      new XAttribute("PRate", pRate),
                                                      new XAttribute("RatioWithVAT", ratioWithVAT),
                                                      new XAttribute("RatioWithoutVAT", ratioWithoutVAT),
                                                      new XAttribute("SalesRate", salesRate),
                                                      new XAttribute("CurrencyId", currencyId),
                                                      new XAttribute("ExchangeRate", exchangeRate),
                                                      new XAttribute("ExpiryDate", expiryDateAsString),
                                                      new XAttribute("SupplierId", 0),
                                                      new XAttribute("MRP", mrp),
                                                      new XAttribute("TypeId", typeId),
                                                      new XAttribute("SubTypeId", subTypeId),
                                                      new XAttribute("StyleId", styleId),
                                                      new XAttribute("VariantId", variantId),
                                                      new XAttribute("MarginRate", marginRate),
                                                      new XAttribute("SDiscRate", sDiscRate),
                                                      new XAttribute("RackId", rackId),
                                                      new XAttribute("StyleNo", styleNo),
                                                      new XAttribute("UPLUG", uplug),
                                                      new XAttribute("SchemeQty", schemeQty),
                                                      new XAttribute("SchemeDiscRate", schemeDiscRate));
            return inputDataXElement;
        }
        /// <summary>
        /// Builds a BarcodeAttributesData element with the descriptive attributes of one barcode.
        /// It has no transaction keys: no MenuItemId, TransId or row number. expiryDate is text
        /// written unchanged, and every string argument must be non-null.
        /// </summary>
        public XElement GetBarcodeAttributesXelementData(string barcode, long supplierId, long brandId, long categoryId, long subcategoryId, string consignmentNo, string partNo2, decimal ratioWithVAT, decimal ratioWithoutVAT, long currencyId, decimal exchangeRate, string expiryDate, decimal mrp, long typeId, long subTypeId, long styleId, long variantId)
        {
            XElement inputDataXElement = new XElement("BarcodeAttributesData",
                                                      new XAttribute("Barcode", barcode),
                                                      new XAttribute("SupplierId", supplierId),
                                                      new XAttribute("BrandId", brandId),
                                                      new XAttribute("CategoryId", categoryId),
                                                      new XAttribute("SubCategoryId", subcategoryId),
                                                      new XAttribute("ConsignmentNo", consignmentNo),
                                                      new XAttribute("PartNo2", partNo2),
                                                      new XAttribute("RatioWithVAT", ratioWithVAT),
                                                      new XAttribute("RatioWithoutVAT", ratioWithoutVAT),
                                                      new XAttribute("CurrencyId", currencyId),
                                                      new XAttribute("ExchangeRate", exchangeRate),
                                                      new XAttribute("ExpiryDate", expiryDate),
                                                      new XAttribute("MRP", mrp),
                                                      new XAttribute("TypeId", typeId),
                                                      new XAttribute("SubTypeId", subTypeId),
                                                      new XAttribute("StyleId", styleId),
                                                      new XAttribute("VariantId", variantId)
                                                      );
            return inputDataXElement;
        }
        /// <summary>
        /// Builds a ProductsMarginDetailsData row with the margin figures for one barcode line.
        /// Every figure is written as passed and no margin is computed here, so Margin, MarginAmt,
        /// Add, Less and the net values must already agree with each other.
        /// </summary>
        public XElement GetProductMarginsXelementData(int menuItemId, 
                                                      long transId, 
                                                      int rNo, 
                                                      string barcode, 
                                                      long productId, 
                                                      decimal qty, 
                                                      decimal rate, 
                                                      decimal salesRate, 
                                                      decimal margin, 
                                                      decimal marginAmt, 
                                                      decimal add, 
                                                      decimal less, 
                                                      decimal netMarginAmt,
                                                      decimal netMargin)
        {
            XElement inputDataXElement = new XElement("ProductsMarginDetailsData",
                                                     new XAttribute("MenuItemId", menuItemId),
                                                     new XAttribute("TransId", transId),
                                                     new XAttribute("RNo", rNo),
                                                     new XAttribute("Barcode", barcode),
                                                     new XAttribute("ProductId", productId),
                                                     new XAttribute("Qty", qty),
                                                     new XAttribute("Rate", rate),
                                                     new XAttribute("SalesRate", salesRate),
                                                     new XAttribute("Margin", margin),
                                                     new XAttribute("MarginAmt", marginAmt),
                                                     new XAttribute("Add", add),
                                                     new XAttribute("Less", less),
                                                     new XAttribute("NetMarginAmt", netMarginAmt),
                                                     new XAttribute("NetMargin", netMargin)
                                                     );
            return inputDataXElement;
        }
        /// <summary>
        /// Builds one AccountsData row for an account line of a voucher. It records the amount,
        /// discount, VAT and net, and the analysis ids for executive, department, division,
        /// project, profit and cost centre, bin, warehouse, area, beat and route. It also records
        /// the voucher the line goes towards with its amount, the payment instrument, and a
        /// separate charges account and amount. instrumentDate is given to XAttribute as a
        /// DateTime, so it is written in ISO 8601 form with a time part, unlike the yyyy-MM-dd text
        /// in the auto finance row.
        /// </summary>
        public XElement GetAccountsDataXElement(int menuItemId, 
                                                long transId,
            int rno, 
            long accountId, 
            long contraAccountId,
            decimal amount, 
            decimal discRate, 
            decimal disc, 
            decimal vatRate, 
            decimal vat, 
            decimal net, 
            long executiveId,
            long departmentId, 
            long divisionId, 
            long projectId, 
            long profitCentreId, 
            long costCentreId, 
            long binId, 
            long warehouseId, 
            long areaId, 
            long beatId, 
            long routeId,
            string lineInfo, 
            string towardsVNo, 
            decimal tvNoAmount, 
            string instrumentType, 
            string instrumentNo, 
            DateTime instrumentDate, 
            string instrumentDetails,
            long financeTypeId, 
            long brsId, 
            decimal amountInCC, 
            long chargesAccountId, 
            decimal charges)
        {
            XElement accDataXElement =
                      new XElement("AccountsData",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("TransId", transId),
                                   new XAttribute("RNo", rno),
                                   new XAttribute("AccountId", accountId),
                                   new XAttribute("ContraAccountId", contraAccountId),
                                   new XAttribute("Amount", amount),
                                   new XAttribute("DiscRate", discRate),
                                   new XAttribute("Disc", disc),
                                   new XAttribute("VATRate", vatRate),
                                   new XAttribute("VAT", vat),
                                   new XAttribute("Net", net),
                                   new XAttribute("ExecutiveId", executiveId),
                                   new XAttribute("DepartmentId", departmentId),
                                   new XAttribute("DivisionId", divisionId),
                                   new XAttribute("ProjectId", projectId),
                                   new XAttribute("ProfitCentreId", profitCentreId),
                                   new XAttribute("CostCentreId", costCentreId),
                                   new XAttribute("BinId", binId),
                                   new XAttribute("WarehouseId", warehouseId),
                                   new XAttribute("AreaId", areaId),
                                   new XAttribute("BeatId", beatId),
                                   new XAttribute("RouteId", routeId),
                                   new XAttribute("LineInfo", lineInfo),
                                   new XAttribute("TowardsVNo", towardsVNo),
                                   new XAttribute("TVNoAmount", tvNoAmount),
                                   new XAttribute("InstrumentType", instrumentType),
                                   new XAttribute("InstrumentNo", instrumentNo),
                                   new XAttribute("InstrumentDate", instrumentDate),
                                   new XAttribute("InstrumentDetails", instrumentDetails),
                                   new XAttribute("FinanceTypeId", financeTypeId),
                                   new XAttribute("BRSId", brsId),
                                   new XAttribute("AmountInCC", amountInCC),
                                   new XAttribute("ChargesAccountId", chargesAccountId),
                                   new XAttribute("Charges", charges));
            return accDataXElement;
        }
        /// <summary>
        /// Builds one CouponsData row. Total is written as passed and is not computed from Qty and
        /// Denomination, and narration must not be null.
        /// </summary>
        public XElement GetCouponsDataXElement(int menuItemId,
                                                long transId,
                                                int rno,
                                                long couponId,
                                                decimal qty,
                                                decimal denomination,
                                                decimal total,
                                                string narration)
        {
            XElement accDataXElement =
                      new XElement("CouponsData",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("TransId", transId),
                                   new XAttribute("RNo", rno),
                                   new XAttribute("CouponId", couponId),
                                   new XAttribute("Qty", qty),
                                   new XAttribute("Denomination", denomination),
                                   new XAttribute("Total", total),
                                   new XAttribute("Narration", narration));
            return accDataXElement;
        }
        /// <summary>
        /// Asks the database whether a voucher may be deleted, by calling the
        /// USP_TR_PurchaseDeleteValidation procedure with a Voucher element whose VoucherData child
        /// carries the joined voucher number and the menu item. Only a result of exactly "0"
        /// returns true. Any other text, or an empty or null result, returns false.
        /// </summary>
        public bool VoucherDeleteValidation(string vs, int vn,int menuItemId)
        {
            // Example: vs "PV" and vn 15 give "PV", then the session's voucherChar, then "15". The
            // number is written without padding.
            string voucherNo = vs + LoginUserSession.voucherChar + vn.ToString();
            XElement deleteDataXElement =
                      new XElement("Voucher",new XElement("VoucherData",
                                   new XAttribute("VoucherNo",voucherNo),
                                   new XAttribute("MenuItemId", menuItemId)                                  
                                   ));

            // The procedure and transaction type are passed by their enum member names through
            // ToString.
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_TR_PurchaseDeleteValidation.ToString(), deleteDataXElement, TransType.PurchaseVoucherDeleteValidation.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The comparison is on text, so " 0" or "00" count as not deletable.
                if (result.ToString() == "0")
                {
                    return true;
                }
            }
            return false;
            
        }

        /// <summary>
        /// Builds the MstVehicleInfoData element for a vehicle master record. dateOfRegistration is
        /// reduced to yyyy-MM-dd text, while year of manufacture and cubic capacity stay as the
        /// strings given. chassiNo is written as ChassisNo. No text is trimmed here, and every
        /// string argument must be non-null.
        /// </summary>
        public XElement GetMstVehicleInfoTableXElement(int menuItemId, long transId, long mstId, long vehicleTypeId, string engNo, string chassiNo, long manufacturerId, long modelId, long customerId, string subName, string yearOfManufacture, DateTime dateOfRegistration, string locationOfRTA, long colorId, string vehicleKey, string hypothecation, string cubicCapacity, string fuelUsed)
        {
            XElement mstXelement =
                     new XElement("MstVehicleInfoData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("VehicleTypeId", vehicleTypeId),
                                  new XAttribute("EngNo", engNo),
                                  new XAttribute("ChassisNo", chassiNo),
                                  new XAttribute("ManufacturerId", manufacturerId),
                                  new XAttribute("ModelId", modelId),
                                  new XAttribute("CustomerId", customerId),
                                  new XAttribute("SubName", subName),
                                  new XAttribute("YearOfManufacture", yearOfManufacture),
                                  new XAttribute("DateOfRegistration", dateOfRegistration.ToString("yyyy-MM-dd")),
                                  new XAttribute("ColorId", colorId),
                                  new XAttribute("LocationOfRTA", locationOfRTA),
                                  new XAttribute("VehicleKey", vehicleKey),
                                  new XAttribute("Hypothecation", hypothecation),
                                  new XAttribute("CubicCapacity", cubicCapacity),
                                  new XAttribute("FuelUsed", fuelUsed)
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstVoucherSeriesTextData. The series text is trimmed, so leading and trailing
        /// spaces never reach the element, and voucherSeriesText must not be null.
        /// </summary>
        public XElement GetMstVoucherSeriesTextTableXElement(int menuItemId, long transId, long mstId, string voucherSeriesText)
        {
            XElement mstXelement =
                     new XElement("MstVoucherSeriesTextData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("VoucherSeriesText", voucherSeriesText.Trim())                                  
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds one MstApplicableVoucherTypesData row that links master mstId to voucherTypeId,
        /// with rNo as its row number.
        /// </summary>
        public XElement GetMstApplicableVoucherTypesTableXElement(int menuItemId, long transId,int rNo, long mstId, long voucherTypeId)
        {
            XElement mstXelement =
                     new XElement("MstApplicableVoucherTypesData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("RNo", rNo),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("VoucherTypeId", voucherTypeId)
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds UniqueMstCodeData from the master id, type, role and code. It has no menu or
        /// transaction keys, and unlike most master text fields here the code is not trimmed.
        /// </summary>
        public XElement GetUniqueMstCodeTableXElement(long mstId, int typeId, int roleId, string code)
        {
            XElement mstXelement =
                     new XElement("UniqueMstCodeData",
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("TypeId", typeId),
                                  new XAttribute("RoleId", roleId),
                                  new XAttribute("Code", code)
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstWebLoginInfoData with the login name and password trimmed, so both must be
        /// non-null. The password is written as an ordinary attribute value after trimming.
        /// </summary>
        public XElement GetMstWebLoginInfoTableXElement(int menuItemId, long transId, long mstId, string loginName, string loginPassword)
        {
            XElement mstXelement =
                     new XElement("MstWebLoginInfoData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("LoginName", loginName.Trim()),
                                  new XAttribute("LoginPassword", loginPassword.Trim())
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstPreferencesData for a master. It records price list, agent, transporter,
        /// executive, credit limit and due days, sale and purchase accounts, units, quantities and
        /// rates, MRP, lead days and currency. saleAccountId is written under the attribute name
        /// SalesAccountId. No value is checked or derived.
        /// </summary>
        public XElement GetMstPreferencesTableXElement(int menuItemId,
                                                     long transId,
                                                     long mstId,
                                                     long priceListId,
                                                     long agentId,
                                                     long transporterId,
                                                     long executiveId,
                                                     decimal creditLimit,
                                                     int dueDays,
                                                     long saleAccountId,
                                                     long purchaseAccountId,
                                                     long salesUnitId,
                                                     long purchaseUnitId,
                                                     decimal salesQty,
                                                     decimal purchaseQty,
                                                     decimal salesRate,
                                                     decimal purchaseRate,
                                                     decimal mrp,
                                                     int leadDays,
                                                     long currencyId)
        {
            XElement mstXelement =
                     new XElement("MstPreferencesData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("PriceListId", priceListId),
                                  new XAttribute("AgentId", agentId),
                                  new XAttribute("TransporterId", transporterId),
                                  new XAttribute("ExecutiveId", executiveId),
                                  new XAttribute("CreditLimit", creditLimit),
                                  new XAttribute("DueDays", dueDays),
                                  new XAttribute("SalesAccountId", saleAccountId),
                                  new XAttribute("PurchaseAccountId", purchaseAccountId),
                                  new XAttribute("SalesUnitId", salesUnitId),
                                  new XAttribute("PurchaseUnitId", purchaseUnitId),
                                  new XAttribute("SalesQty", salesQty),
                                  new XAttribute("PurchaseQty", purchaseQty),
                                  new XAttribute("SalesRate", salesRate),
                                  new XAttribute("PurchaseRate", purchaseRate),
                                  new XAttribute("MRP", mrp),
                                  new XAttribute("LeadDays", leadDays),
                                  new XAttribute("CurrencyId", currencyId)
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstAddressData with every text field trimmed. address3 may be null and is then
        /// written as an empty string. Every other string argument must be non-null, since Trim is
        /// called on it directly.
        /// </summary>
        public XElement GetMstAddressTableXElement(int menuItemId, long transId, long mstId, string address1, string address2, string city, string pin, string mobileNo, string officeNo, string residenceNo, string contactPerson, string email, string address3, string state, string country, string altMobileNo, string altEmail)
        {
            XElement mstXelement =
               new XElement("MstAddressData",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("TransId", transId),
                            new XAttribute("MstId", mstId),
                            new XAttribute("Address1", address1.Trim()),
                            new XAttribute("Address2", address2.Trim()),
                            new XAttribute("City", city.Trim()),
                            new XAttribute("PIN", pin.Trim()),
                            new XAttribute("MobileNo", mobileNo.Trim()),
                            new XAttribute("OfficeNo", officeNo.Trim()),
                            new XAttribute("ResidenceNo", residenceNo.Trim()),
                            new XAttribute("ContactPerson", contactPerson.Trim()),
                            new XAttribute("Email", email.Trim()),
                            new XAttribute("Address3", (address3 ?? string.Empty).Trim()),
                            new XAttribute("State", state.Trim()),
                            new XAttribute("Country", country.Trim()),
                            new XAttribute("AltMobileNo", altMobileNo.Trim()),
                            new XAttribute("AltEmail", altEmail.Trim())
                            );
            return mstXelement;
        }
        /// <summary>
        /// Writes the same fields with the same trimming and null rules as
        /// GetMstAddressTableXElement, under the element name MstDeliveryAddressData.
        /// </summary>
        public XElement GetMstDeliveryAddressTableXElement(int menuItemId, long transId, long mstId, string address1, string address2, string city, string pin, string mobileNo, string officeNo, string residenceNo, string contactPerson, string email, string address3, string state, string country, string altMobileNo, string altEmail)
        {
            XElement mstXelement =
                     new XElement("MstDeliveryAddressData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("Address1", address1.Trim()),
                                  new XAttribute("Address2", address2.Trim()),
                                  new XAttribute("City", city.Trim()),
                                  new XAttribute("PIN", pin.Trim()),
                                  new XAttribute("MobileNo", mobileNo.Trim()),
                                  new XAttribute("OfficeNo", officeNo.Trim()),
                                  new XAttribute("ResidenceNo", residenceNo.Trim()),
                                  new XAttribute("ContactPerson", contactPerson.Trim()),
                                  new XAttribute("Email", email.Trim()),
                                  new XAttribute("Address3", (address3 ?? string.Empty).Trim()),
                                  new XAttribute("State", state.Trim()),
                                  new XAttribute("Country", country.Trim()),
                                  new XAttribute("AltMobileNo", altMobileNo.Trim()),
                                  new XAttribute("AltEmail", altEmail.Trim())
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstRegistrationInfoData with each of the seven registration values trimmed, so
        /// none of them may be null.
        /// </summary>
        public XElement GetMstRegistrationInfoTableXElement(int menuItemId, long transId, long mstId, string pan, string tin, string gst, string cst, string licenceNo, string ceNo, string ceDivision)
        {
            XElement mstXelement =
                     new XElement("MstRegistrationInfoData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("PAN", pan.Trim()),
                                  new XAttribute("TIN", tin.Trim()),
                                  new XAttribute("GST", gst.Trim()),
                                  new XAttribute("CST", cst.Trim()),
                                  new XAttribute("LicenceNo", licenceNo.Trim()),
                                  new XAttribute("CENo", ceNo.Trim()),
                                  new XAttribute("CEDivision", ceDivision.Trim())
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Builds MstCustomerCRMInfoData. The dates arrive as strings and are written neither
        /// trimmed nor parsed, so their format is whatever the caller supplies.
        /// </summary>
        public XElement GetMstCustomerCRMInfoTableXElement(int menuItemId,
                                                            long transId,
                                                            long mstId,
                                                            string dob,
                                                            string martialStatus,
                                                            string marriageAnniversary,
                                                            string wifeOrHusband,
                                                            string wifeOrHusbandDOB,
                                                            string child1DOB,
                                                            string child2DOB)
        {
            XElement mstXelement =
                     new XElement("MstCustomerCRMInfoData",
                                  new XAttribute("MenuItemId", menuItemId),
                                  new XAttribute("TransId", transId),
                                  new XAttribute("MstId", mstId),
                                  new XAttribute("DOB", dob),
                                  new XAttribute("MartialStatus", martialStatus),
                                  new XAttribute("MarriageAnniversary", marriageAnniversary),
                                  new XAttribute("WifeOrHusband", wifeOrHusband),
                                  new XAttribute("WifeOrHusbandDOB", wifeOrHusbandDOB),
                                  new XAttribute("Child1DOB", child1DOB),
                                  new XAttribute("Child2DOB", child2DOB)
                                  );
            return mstXelement;
        }
        /// <summary>
        /// Returns a bare VoucherCancel element with the session user and the local cancellation
        /// date and time, in the same formats and with the same keys as the edit and delete
        /// builders.
        /// </summary>
        public XElement GetCancelledVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            #region Temporary code
            DateTime localTime = DateTime.Now;
            string createdDate = localTime.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            #endregion
            XElement voucherXElement =
                       new XElement("VoucherCancel",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("VS", vs),
                                    new XAttribute("VN", vn),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("CancelledDate", createdDate),
                                    new XAttribute("CancelledTime", createdTime));
            return voucherXElement;
        }
        /// <summary>
        /// Builds one SMBarcodesData row that ties a barcode and its ENCode to a transaction row.
        /// refRowNo is written as RefRNo here, whereas the accounting barcode row uses RefRowNo.
        /// </summary>
        public XElement GetSMBarcodesXelementData(int menuItemId, 
                                                  long transId, 
                                                  int rNo, 
                                                  int refRowNo, 
                                                  long binId, 
                                                  long productId, 
                                                  string barcode,
                                                  string enCode,
                                                  decimal inputQty,
                                                  decimal outputQty,
                                                  decimal mrp,
                                                  decimal salesRate,
                                                  string expiryDateAsString,
                                                  decimal sDiscRate)
        {
            XElement inputDataXElement = new XElement("SMBarcodesData",
                                                      new XAttribute("MenuItemId", menuItemId),
                                                      new XAttribute("TransId", transId),
                                                      new XAttribute("RNo", rNo),
                                                      new XAttribute("RefRNo", refRowNo),
                                                      new XAttribute("BinId", binId),
                                                      new XAttribute("Barcode", barcode),
                                                      new XAttribute("ENCode", enCode),
                                                      new XAttribute("ProductId", productId),
                                                      new XAttribute("InputQty", inputQty),
                                                      new XAttribute("OutputQty", outputQty),
                                                      new XAttribute("MRP", mrp),
                                                      new XAttribute("SalesRate", salesRate),
                                                      new XAttribute("ExpiryDate", expiryDateAsString),
                                                      new XAttribute("SDiscRate", sDiscRate));
            return inputDataXElement;
        }
        /// <summary>
        /// Builds an element with the same name, SMBarcodesData, as the transaction version, but
        /// with no transaction keys and a single Qty in place of input and output quantities.
        /// Readers must tell the two shapes apart by their attributes.
        /// </summary>
        public XElement GetUniqueSMBarcodesXelementData(long binId, long productId, string barcode, string enCode, decimal qty, decimal mrp, decimal salesRate, string expiryDateAsString, decimal sDiscRate)
        {
            XElement inputDataXElement = new XElement("SMBarcodesData",
                                                      new XAttribute("BinId", binId),
                                                      new XAttribute("Barcode", barcode),
                                                      new XAttribute("ENCode", enCode),
                                                      new XAttribute("ProductId", productId),                                                    
                                                      new XAttribute("Qty", qty),
                                                      new XAttribute("MRP", mrp),
                                                      new XAttribute("SalesRate", salesRate),
                                                      new XAttribute("ExpiryDate", expiryDateAsString),
                                                      new XAttribute("SDiscRate", sDiscRate));
            return inputDataXElement;
        }
        /// <summary>
        /// Builds one ProductsData row for a product line of a voucher. It records unit, conversion
        /// factor, quantity and free quantity, rate, gross, discounts, assessable value, each tax
        /// rate and amount, net, the analysis ids, location, agent, transporter, MRP, pending link,
        /// size and colour, due date, five narrations, three extra dates and customs duties.
        /// RackId, StyleNo and UPLUG are not arguments and are written as 0, an empty string and 0.
        /// Dates arrive as text and are written unchanged, and every string argument must be
        /// non-null.
        /// </summary>
        public XElement GetProductsDataXElement(int menuItemId, long transId, int rno, long productId, long contraAccountId, long unitId, decimal cf, decimal qty, long freeUnitId, decimal freeCF, decimal freeQty, decimal rate, decimal gross, decimal discRate, decimal disc, decimal addlDiscRate, decimal addlDisc, decimal grossMinusDisc, decimal assVal, decimal serviceTaxRate, decimal serviceTax, decimal bEDRate, decimal bED, decimal edCessRate, decimal edCess, decimal sHEdCessRate, decimal sHEdCess, decimal cstRate, decimal cst, decimal vatRate, decimal vat, decimal net, long executiveId, long departmentId, long divisionId, long projectId, long profitCentreId, long costCentreId, long binId, long wareHouseId, long areaId, long beatId, long routeId, string lineInfo, long locationId, long agentId, long transporterId, decimal mrp, decimal mrpAmount, long pendingId, long sizeId, long colorId, string dueDateAsString, string narration1, string narration2, string narration3, string narration4, string narration5, string date1AsString, string date2AsString, string date3AsString, decimal customsDutyRate, decimal customsDuty, decimal addlDutyRate, decimal addlDuty)
        {
            XElement productXelement =
                    new XElement("ProductsData",
                                 new XAttribute("MenuItemId", menuItemId),
                                 new XAttribute("TransId", transId),
                                 new XAttribute("RNo", rno),
                                 new XAttribute("ProductId", productId),
                                 new XAttribute("ContraAccountId", contraAccountId),
                                 new XAttribute("UnitId", unitId),
                                 new XAttribute("CF", cf),
                                 new XAttribute("Qty", qty),
                                 new XAttribute("FreeUnitId", freeUnitId),
                                 new XAttribute("FreeCF", freeCF),
                                 new XAttribute("FreeQty", freeQty),
                                 new XAttribute("Rate", rate),
                                 new XAttribute("Gross", gross),
                                 new XAttribute("DiscRate", discRate),
                                 new XAttribute("Disc", disc),
                                 new XAttribute("AddlDiscRate", addlDiscRate),
                                 new XAttribute("AddlDisc", addlDisc),
                                 new XAttribute("GrossMinusDisc", grossMinusDisc),
                                 new XAttribute("AssVal", assVal),
                                 new XAttribute("ServiceTaxRate", serviceTaxRate),
                                 new XAttribute("ServiceTax", serviceTax),
                                 new XAttribute("BEDRate", bEDRate),
                                 new XAttribute("BED", bED),
                                 new XAttribute("EdCessRate", edCessRate),
                                 new XAttribute("EdCess", edCess),
                                 new XAttribute("SHEdCessRate", sHEdCessRate),
                                 new XAttribute("SHEdCess", sHEdCess),
                                 new XAttribute("CSTRate", cstRate),
                                 new XAttribute("CST", cst),
                                 new XAttribute("VATRate", vatRate),
                                 new XAttribute("VAT", vat),
                                 new XAttribute("Net", net),
                                 new XAttribute("ExecutiveId", executiveId),
                                 new XAttribute("DepartmentId", departmentId),
                                 new XAttribute("DivisionId", divisionId),
                                 new XAttribute("ProjectId", projectId),
                                 new XAttribute("ProfitCentreId", profitCentreId),
                                 new XAttribute("CostCentreId", costCentreId),
                                 new XAttribute("BinId", binId),
                                 new XAttribute("WarehouseId", wareHouseId),
                                 new XAttribute("AreaId", areaId),
                                 new XAttribute("BeatId", beatId),
                                 new XAttribute("RouteId", routeId),
                                 new XAttribute("LineInfo", lineInfo),
                                 new XAttribute("LocationId", locationId),
                                 new XAttribute("AgentId", agentId),
                                 new XAttribute("TransporterId", transporterId),
                                 new XAttribute("MRP", mrp),
                                 new XAttribute("MRPAmount", mrpAmount),
                                 new XAttribute("PendingId", pendingId),
                                 new XAttribute("SizeId", sizeId),
                                 new XAttribute("ColorId", colorId),
                                 new XAttribute("DueDate", dueDateAsString),
                                 new XAttribute("Narration1", narration1),
                                 new XAttribute("Narration2", narration2),
                                 new XAttribute("Narration3", narration3),
                                 new XAttribute("Narration4", narration4),
                                 new XAttribute("Narration5", narration5),
                                 new XAttribute("Date1", date1AsString),
                                 new XAttribute("Date2", date2AsString),
                                 new XAttribute("Date3", date3AsString),
                                 new XAttribute("CustomsDutyRate", customsDutyRate),
                                 new XAttribute("CustomsDuty", customsDuty),
                                 new XAttribute("AddlDutyRate", addlDutyRate),
                                 new XAttribute("AddlDuty", addlDuty),
                                 new XAttribute("RackId", 0),
                                 new XAttribute("StyleNo", string.Empty),
                                 new XAttribute("UPLUG", 0)
                            );
            return productXelement;
        }
        /// <summary>
        /// Builds a Summary container holding one SummaryData row with the voucher totals,
        /// round-off, bill value, payment, balance, bill discount, adjusted amount, TDS and other
        /// costs. The totals are written as passed and not recomputed from the line rows, so the
        /// caller must keep them consistent.
        /// </summary>
        public XElement GetSummaryDataXElement(int menuItemId, long transId, decimal qty, decimal qtyInBase, decimal gross, decimal disc, decimal addlDisc, decimal grossMinusDisc, decimal assVal, decimal serviceTax, decimal bed, decimal edCess, decimal shEdCess, decimal cst, decimal vat, decimal addlVat, decimal net, decimal charges, decimal deductions, long roundOffTypeId, decimal roundOff, decimal billvalue, decimal payment, decimal balance, decimal billDiscRate, decimal billDisc, decimal adjusted, decimal tds, decimal otherCosts)
        {
            XElement summaryXelement = new XElement("Summary");
                
                    XElement summaryDataXelement =
                             new XElement("SummaryData",
                                          new XAttribute("MenuItemId", menuItemId), 
                                          new XAttribute("TransId", transId),
                                          new XAttribute("Qty", qty),
                                          new XAttribute("QtyInBase", qtyInBase),
                                          new XAttribute("Gross", gross),
                                          new XAttribute("Disc", disc),
                                          new XAttribute("AddlDisc", addlDisc),
                                          new XAttribute("GrossMinusDisc", grossMinusDisc),
                                          new XAttribute("AssVal", assVal),
                                          new XAttribute("ServiceTax", serviceTax),
                                          new XAttribute("BED", bed),
                                          new XAttribute("EdCess", edCess),
                                          new XAttribute("SHEdCess", shEdCess),
                                          new XAttribute("CST", cst),
                                          new XAttribute("VAT", vat),
                                          new XAttribute("AddlVAT", addlVat),
                                          new XAttribute("Net", net),
                                          new XAttribute("Charges", charges),
                                          new XAttribute("Deductions", deductions),
                                          new XAttribute("RoundoffTypeId", roundOffTypeId),
                                          new XAttribute("Roundoff", roundOff),
                                          new XAttribute("BillValue", billvalue),
                                          new XAttribute("Payment", payment),
                                          new XAttribute("Balance", balance),
                                          new XAttribute("BillDiscRate", billDiscRate),
                                          new XAttribute("BillDisc", billDisc),
                                          new XAttribute("Adjusted", adjusted),
                                          new XAttribute("TDS", tds),
                                          new XAttribute("OtherCosts", otherCosts));
                    // Exactly one SummaryData child is added, and the method returns the container
                    // rather than the row.
                    summaryXelement.Add(summaryDataXelement);
                
            return summaryXelement;
        }
        /// <summary>
        /// Builds a ModifiedSalesRateData row that records a new MRP, sales rate and sales discount
        /// rate for a barcode together with its product attributes and exchange rate. Unlike the
        /// voucher stamp builders, the user and the update date and time are arguments here and are
        /// not read from the session or the clock.
        /// </summary>
        public XElement GetModifedSalesRateDataXElement(int menuItemId,
                                                        long transId,
                                                        string barcode,
                                                        long productId,
                                                        long colorId,
                                                        long sizeId,
                                                        long brandId,
                                                        long categoryId,
                                                        long subCategoryId,
                                                        long typeId,
                                                        long subTypeId,
                                                        long styleId,
                                                        long variantId,
                                                        string consignmentNo,
                                                        string partNo2,
                                                        decimal mrp,
                                                        decimal salesRate,
                                                        decimal sDiscRate,
                                                        decimal exchangeRate,
                                                        long userId,
                                                        string updatedDate,
                                                        string upDatedTime)
        {
            XElement modifiedSalesRateDataXElement =
                    new XElement("ModifiedSalesRateData",
                                 new XAttribute("MenuItemId", menuItemId),
                                 new XAttribute("TransId", transId),                               
                                 new XAttribute("Barcode", barcode),
                                 new XAttribute("ProductId", productId),
                                 new XAttribute("ColorId", colorId),
                                 new XAttribute("SizeId", sizeId),
                                 new XAttribute("BrandId", brandId),
                                 new XAttribute("CategoryId", categoryId),
                                 new XAttribute("SubCategoryId", subCategoryId),
                                 new XAttribute("TypeId", typeId),
                                 new XAttribute("SubTypeId", subTypeId),
                                 new XAttribute("StyleId", styleId),
                                 new XAttribute("VariantId", variantId),
                                 new XAttribute("ConsignmentNo", consignmentNo),
                                 new XAttribute("PartNo2", partNo2),
                                 new XAttribute("MRP", mrp),
                                 new XAttribute("SalesRate", salesRate),
                                 new XAttribute("SDiscRate", sDiscRate),
                                 new XAttribute("ExchangeRate", exchangeRate),
                                 new XAttribute("UserId", userId),
                                 new XAttribute("UpdatedDate", updatedDate),
                                 new XAttribute("UpdatedTime", upDatedTime)
                            );
            return modifiedSalesRateDataXElement;
        }
        /// <summary>
        /// Builds the Pendings query element for one account, pending type and currency, with one
        /// PendingsData child for each branch to search. The pending type is written as its
        /// underlying enum number through Convert.ToInt32. account and currency must be non-null,
        /// because their Id values are read.
        /// </summary>
        public XElement BillsAdjustmentInputsXElement(CommonMstData branch,
                                                              CommonMstData account, 
                                                              PendingType pendingType,
                                                              CommonMstData currency, 
                                                              bool isMultiBranches)
        {
            XElement pendingsInputXElement = new XElement("Pendings",
            new XAttribute("AccountId", account.Id),
            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
            new XAttribute("CurrencyId", currency.Id));
            // With isMultiBranches set, the branches come from the session's
            // _userRequiredBranchesList and the branch argument is not read. If that list is
            // empty, the element gets no PendingsData children at all.
            if (isMultiBranches)
            {
                foreach (UserRequiredBranchesData u in LoginUserSession._userRequiredBranchesList)
                {
                    // One PendingsData child is added for each session branch, in list order.
                    pendingsInputXElement.Add(
                        new XElement("PendingsData",
                        new XAttribute("BranchId", u.BranchId)));
                }
            }
            else
            {
                pendingsInputXElement.Add(
                    new XElement("PendingsData",
                    new XAttribute("BranchId", branch.Id)));
            }
            return pendingsInputXElement;
        }
        /// <summary>
        /// Works like BillsAdjustmentInputsXElement, but the Pendings element carries LCardNo where
        /// the other carries AccountId, so the query is keyed by lCardNo. The branch children
        /// follow the same single- or multi-branch rule, and lCardNo must not be null.
        /// </summary>
        public XElement BillsAdjustmentInputsXElementForLCardNo(CommonMstData branch,
                                                             CommonMstData account,
                                                             PendingType pendingType,
                                                             CommonMstData currency,
                                                             bool isMultiBranches, string lCardNo)
        {
            XElement pendingsInputXElement = new XElement("Pendings",       
            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
            new XAttribute("LCardNo", lCardNo),
            new XAttribute("CurrencyId", currency.Id));
            if (isMultiBranches)
            {
                foreach (UserRequiredBranchesData u in LoginUserSession._userRequiredBranchesList)
                {
                    pendingsInputXElement.Add(
                        new XElement("PendingsData",
                        new XAttribute("BranchId", u.BranchId)));
                }
            }
            else
            {
                pendingsInputXElement.Add(
                    new XElement("PendingsData",
                    new XAttribute("BranchId", branch.Id)));
            }
            return pendingsInputXElement;
        }
        /// <summary>
        /// Builds one GiftVoucherBarcodesData row for a gift voucher number, with validity, expiry,
        /// quantities, value, issue date and remarks. The issuedData argument is written as the
        /// IssuedDate attribute. Dates are text written unchanged.
        /// </summary>
        public XElement GetGiftVoucherBarcodesXElement(int menuItemId, long transId, string giftVoucherNo, int rNo, long branchId, long giftVoucherId, int validity, string expiryDate, decimal inputQty, decimal outputQty, decimal value, string issuedData, string remarks)
        {
            XElement giftVoucherBarcodesDataXElement = new XElement("GiftVoucherBarcodesData",
                                                                    new XAttribute("MenuItemId", menuItemId),
                                                                    new XAttribute("TransId", transId),
                                                                    new XAttribute("GiftVoucherNo", giftVoucherNo),
                                                                    new XAttribute("RNo", rNo),
                                                                    new XAttribute("BranchId", branchId),
                                                                    new XAttribute("GiftVoucherId", giftVoucherId),
                                                                    new XAttribute("Validity", validity),
                                                                    new XAttribute("ExpiryDate", expiryDate),
                                                                    new XAttribute("InputQty", inputQty),
                                                                    new XAttribute("OutputQty", outputQty),
                                                                    new XAttribute("Value", value),
                                                                    new XAttribute("IssuedDate", issuedData),
                                                                    new XAttribute("Remarks", remarks)
                );
            return giftVoucherBarcodesDataXElement;
        }
        /// <summary>
        /// Variant of AssignFormulaValues that ignores ColumnType and child steps. If obj has a
        /// public property called name and fXele has a non-empty Formula accepted by
        /// CheckGivenFormulaIsValidOrNot, it returns the formula's value as plain decimal text from
        /// GetFormulaValue, with no formatting. Otherwise it returns an empty string. obj and fXele
        /// must not be null, and fXele must carry ColumnType, which is read first.
        /// </summary>
        public string AssignFormulaValuesForTransactions(XElement fXele, object obj, string name)
        {
            string value = string.Empty;
            string columnType = fXele.Attribute("ColumnType").Value;
            DateTime newDate = System.DateTime.Now;

            PropertyInfo myPropInfo = obj.GetType().GetProperty(name);
            if (myPropInfo != null)
            {
                PropertyInfo myPInfo = (PropertyInfo)myPropInfo;
                if (myPInfo.Name.ToString().Equals(name))
                {
                    if (fXele != null)
                    {
                        if (fXele.Attribute("Formula") != null)
                        {
                            if (!string.IsNullOrEmpty(fXele.Attribute("Formula").Value))
                            {
                                List<string> fl = new List<string>();
                                // The same tokenising validation as for numeric columns. Example:
                                // Formula "(Qty+2)*Rate" with Qty 3 and Rate 4 gives "20".
                                bool isValid = CheckGivenFormulaIsValidOrNot(fXele.Attribute("Formula").Value, obj, out fl);
                                if (isValid)
                                {
                                    return GetFormulaValue(fl, obj);
                                }
                            }
                        }
                        else
                        {
                            // This branch runs only when the Formula attribute is absent, so
                            // the property name is empty and no property is read.
                            string propertyName = (string)fXele.Attribute("Formula") ?? string.Empty;
                            PropertyInfo property = obj.GetType().GetProperty(propertyName);
                            if (!string.IsNullOrEmpty(propertyName) && property != null)
                            {
                               return obj.GetType().GetProperty(propertyName).GetValue(obj, null).ToString();                            
                            }
                        
                        }
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Sends menuId and givenMenuId to the USP_MenuValidation procedure in a Menu element and
        /// returns true only when the result is exactly "1".
        /// </summary>
        public bool IsValidMenu(int menuId, int givenMenuId)
        {
            bool isValid = false;
            XElement xEle =
                    new XElement("Menu",
                                 new XAttribute("MenuId", menuId),
                                 new XAttribute("GivenMenuId", givenMenuId));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_MenuValidation.ToString(), xEle, TransType.IsValidMenu.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Any other result, including an empty one, "true" or " 1", leaves isValid false.
                if (result.Equals("1")) isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Builds a CombinationData element for one barcode with its product, colour, size, storage
        /// bin, prices, sales discount, expiry, margin, rack, style number and UPLUG. It carries
        /// MenuItemId but no transaction id, and barcode, expiryDate and StyleNo must be non-null.
        /// </summary>
        public XElement CombiningTheUniqueBarcodeDataXElement(int menuItemId, int menuItemIds, long storageBinId, string barcode, long productId, long colorId, long sizeId, decimal pRate, decimal saleRate, decimal mRP, string expiryDate, decimal margin, decimal sDiscRate, long rackId, string StyleNo, int uPLUG)
        {
            XElement barcodeDataXElement = new XElement("CombinationData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("Barcode", barcode),
                new XAttribute("ProductId", productId),
                new XAttribute("ColorId", colorId),
                new XAttribute("SizeId", sizeId),
                new XAttribute("StorageBinId", storageBinId),
                new XAttribute("MRP", mRP),
                new XAttribute("PRate", pRate),
                new XAttribute("SalesRate", saleRate),
                new XAttribute("SDiscRate", sDiscRate),
                new XAttribute("ExpiryDate", expiryDate),
                new XAttribute("Margin", margin),
                new XAttribute("RackId", rackId),
                new XAttribute("StyleNo", StyleNo),
                new XAttribute("UPLUG", uPLUG));
            return barcodeDataXElement;
        }
    }
}
