/*
 * Builds attribute-only XML elements for vouchers, ledger and stock rows, charges, barcodes and
 * master records, stamping the session user and the local clock on voucher records and skipping
 * stock rows for products that ListHelper reports as non-inventory. It also computes column
 * formulas against any object by reflection: AssignFormulaValues walks a formula element's
 * children, each giving two operands and an operator, and keeps a running result that a Value1 of
 * "FS" builds on. Bracketed Formula strings are tokenised by CheckGivenFormulaIsValidOrNot and
 * then reduced by GetFormulaValue through GetValue and GetNormalValue. The class keeps no fields;
 * it reads only the static LoginUserSession values, which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using System.Windows;
using TalleTor.LandevelEnums;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Reflection;
using TalleTor.DataModel;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Has no fields, so a shared instance and a fresh instance per call behave the same;
    /// GetDecimalPlacesOfFormulaValue itself creates new instances. The inputs that can change
    /// between calls are LoginUserSession (user id, decimal places, voucher separator, branch
    /// list), the ListHelper inventory check and the database reached through DataConnHelper.
    /// </summary>
    public class VoucherDataHelper
    {
        public VoucherDataHelper()
        {

        }
        /// <summary>
        /// Maps a decimal-place count to a custom .NET numeric format. A count of 0 gives "0", and
        /// 1 to 6 give "0." followed by that many zeros. For example, 3 gives "0.000", so 12.34567m
        /// formats as "12.346", because custom formats round rather than truncate. The result feeds
        /// decimal.ToString in the formula helpers through GetDecimalPlacesOfFormulaValue.
        /// </summary>
        public string GetUserPreferedNumericFormatString(int userPreferedFormatLength)
        {

            string formatString = string.Empty;
            switch (userPreferedFormatLength)
            {
                case 0:
                    formatString = "0";
                    break;
                case 1:
                    formatString = "0.0";
                    break;
                case 2:
                    formatString = "0.00";
                    break;
                case 3:
                    formatString = "0.000";
                    break;
                case 4:
                    formatString = "0.0000";
                    break;
                case 5:
                    formatString = "0.00000";
                    break;
                case 6:
                    formatString = "0.000000";
                    break;
                // Negative counts and counts above 6 are not clamped to the nearest case; they
                // fall back to two places, the same as case 2.
                default:
                    formatString = "0.00";
                    break;
            }
            return formatString;
        }
        /// <summary>
        /// Builds the header for a new voucher as a Voucher root holding one VoucherData child. The
        /// caller therefore gets a wrapped element, unlike the edit, delete and cancel builders,
        /// which return a bare element. The user id comes from LoginUserSession._userId, so the
        /// session must be filled in before this is called.
        /// </summary>
        public XElement GetVoucherDataXElementForLocalSystems(int menuItemId, string vs, long transId, int vno)
        {
            // Status is written as 0 for every voucher built here; no parameter can change it.
            int status = 0;
            DateTime dt = DateTime.Now;
            // Date and time are kept as two strings, from the local clock rather than UTC. In the
            // custom format "HH:mm:ss", the ':' stands for the current culture's time separator,
            // so the time text follows the user's culture. The '-' in the date is written
            // literally.
            string strDate = dt.ToString("yyyy-MM-dd");
            string strTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            /*
             Generating Voucher Data xml.
            */
            XElement vsXml = new XElement("Voucher");
            // vno is written as VN. XAttribute converts numeric values through XmlConvert, so ids
            // and amounts in every element of this class use invariant formatting with a '.'
            // decimal point, whatever the user's culture.
            XElement vouXml = new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", transId),
                                               new XAttribute("VS", vs),
                                               new XAttribute("VN", vno),
                                               new XAttribute("UserId", LoginUserSession._userId),
                                               new XAttribute("Status", status),
                                               new XAttribute("CreatedDate", strDate),
                                               new XAttribute("CreatedTime", strTime));
            vsXml.Add(vouXml);
            return vsXml;
        }
        /// <summary>
        /// Returns a bare VoucherEdit element, with no wrapping root, naming the edited voucher,
        /// the session user and the moment of the call. The edited date and time are read from the
        /// local clock here rather than passed in, and they use the same formats as the creation
        /// header.
        /// </summary>
        public XElement GetEditedVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            DateTime dt = DateTime.Now;
            string strDate = dt.ToString("yyyy-MM-dd");
            string strTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            /*
             Generating Voucher Data xml.
            */
            XElement vouXml = new XElement("VoucherEdit", new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", transId),
                                               new XAttribute("VS", vs),
                                               new XAttribute("VN", vn),
                                               new XAttribute("UserId", LoginUserSession._userId),
                                               new XAttribute("EditedDate", strDate),
                                               new XAttribute("EditedTime", strTime));
            return vouXml;
        }
        /// <summary>
        /// Same layout as the edit record, under VoucherDelete with DeletedDate and DeletedTime. It
        /// only builds XML; whether a voucher may be deleted is asked separately through
        /// VoucherDeleteValidation.
        /// </summary>
        public XElement GetDeletedVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            DateTime dt = DateTime.Now;
            string strDate = dt.ToString("yyyy-MM-dd");
            string strTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            /*
             Generating Voucher Data xml.
            */
            XElement vouXml = new XElement("VoucherDelete", new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", transId),
                                               new XAttribute("VS", vs),
                                               new XAttribute("VN", vn),
                                               new XAttribute("UserId", LoginUserSession._userId),
                                               new XAttribute("DeletedDate", strDate),
                                               new XAttribute("DeletedTime", strTime));
            return vouXml;
        }
        /// <summary>
        /// Appends a balanced pair of LedgerData rows to the caller's container: the row as given,
        /// and a mirror row with the accounts swapped and the amounts swapped. For example, account
        /// 10, contra 20, debit 500 and credit 0 give a row debiting 500 on account 10 and a row
        /// crediting 500 on account 20, each naming the other as contra. Both rows share the same
        /// RNo. The container is modified in place and must not be null.
        /// </summary>
        public void AddLedgerDataXElement(XElement ledgerDataXElement, int menuItemId, long transId, int rno, string dateAsString, long branchId, long accountId, long contraAccountId, decimal debit, decimal credit, string narration, int tabId, decimal debitInCC, decimal creditInCC)
        {
            XElement ledgerXel = new XElement("LedgerData", new XAttribute("MenuItemId", menuItemId),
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

            // In the mirror row, AccountId and ContraAccountId trade places, as do Debit with
            // Credit and DebitInCC with CreditInCC. As a result, summing Debit over both rows
            // always equals summing Credit, in base and in CC amounts.
            XElement reverseLedgerXel = new XElement("LedgerData", new XAttribute("MenuItemId", menuItemId),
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
            // The original row is added first and its mirror right after it, so each call adds two
            // consecutive children.
            ledgerDataXElement.Add(ledgerXel, reverseLedgerXel);
        }
        /// <summary>
        /// Returns a StockLedgerData row only when ListHelper reports the product as inventory,
        /// that is, when it returns 0. Any other result gives an empty NonInventoryData element, so
        /// a caller that adds the result to a container should expect either element name. The
        /// bindId parameter is written as BinId. TabId defaults to 0; the shorter overload at the
        /// end of the class forwards here with TabId set to 0.
        /// </summary>
        public XElement GetStockLedgerDataXElement(int menuItemId, long transId, int rno, string dateAsString,
                long branchId, long locationId, long productId, decimal inputQty, decimal inputValue,
            decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId,
                string serialNo, int TabId = 0)
        {
            // A new ListHelper is created and the product is checked once per call, so building
            // many rows means one check per row.
            int results = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            if (results == 0)
            {
                XElement stockLedgerXel = new XElement("StockLedgerData",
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
                return stockLedgerXel;
            }
            else
            {
                // This element carries no attributes, not even the product id, so nothing about
                // the skipped row is kept in the XML.
                return new XElement("NonInventoryData");
            }
        }
        /// <summary>
        /// Valuation counterpart of the stock ledger row. It carries base and CC values, currency
        /// and exchange rate, but no branch, location, size or colour. It applies the same
        /// inventory check, so a non-inventory product again yields an empty NonInventoryData
        /// element. Unlike GetStockLedgerDataXElement, TabId has no default here, and bindId is
        /// again written as BinId.
        /// </summary>
        public XElement GetStockValuationDataXElement(int menuItemId, long transId, int rno, string dateAsString, long bindId, long productId, decimal inputQty, decimal inputValue, decimal inputValueInCC, decimal outputQty, decimal outputValue, decimal outputValueInCC, long currencyId, decimal exchangeRate, int TabId)
        {
            int results = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            if (results == 0)
            {
                XElement stockLedgerXel = new XElement("StockValuationData",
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
                return stockLedgerXel;
            }

            else
            {
                return new XElement("NonInventoryData");
            }
        }
        /// <summary>
        /// Same StockLedgerData layout as GetStockLedgerDataXElement, but without the ListHelper
        /// check. A row is therefore produced for every product, inventory or not, and no lookup is
        /// made.
        /// </summary>
        public XElement GetStockLedgerDataXElementForProduction(int menuItemId, long transId, int rno, string dateAsString,
           long branchId, long locationId, long productId, decimal inputQty, decimal inputValue,
           decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId,
               string serialNo, int TabId)
        {
            XElement stockLedgerXel = new XElement("StockLedgerData",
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
            return stockLedgerXel;

        }
        /// <summary>
        /// Builds a ChargesDeduction container from grid rows; a null or empty list gives an empty
        /// container. Rows are numbered from 1 in list order, and a row is written only while the
        /// running count is below the list's Count, so the final list item is never written. For
        /// example, three items yield RNo 1 and 2. Every written row must have a non-null Account
        /// and Executive, or the Id reads throw NullReferenceException.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId, long transId, List<ChargesDeductionData> _chargesDeductionDataSource)
        {
            // The container is returned even when nothing is added, so callers always receive a
            // ChargesDeduction root.
            XElement chrgDedXml = new XElement("ChargesDeduction");
            if (_chargesDeductionDataSource != null)
            {
                if (_chargesDeductionDataSource.Count > 0)
                {
                    int rowCount = 0;
                    foreach (ChargesDeductionData row in _chargesDeductionDataSource)
                    {
                        rowCount++;
                        // rowCount is raised before this test. With Count 3, the test passes for
                        // counts 1 and 2 and fails for 3, and a one-item list produces no rows at
                        // all.
                        if (rowCount < _chargesDeductionDataSource.Count)
                        {
                            // In this overload, PreVAT and SHEdCessRate are fixed at zero and
                            // Abeitment at 0, while SHEdCess is filled from row.Percentage. Cess
                            // and service-tax figures come from the row's CessRate, Cess, STRate
                            // and ST.
                            XElement invXel = new XElement("ChargesDeductionData",
                                                         new XAttribute("MenuItemId", menuItemId),
                                                         new XAttribute("TransId", transId),
                                                         new XAttribute("RNo", rowCount),
                                                         new XAttribute("AccountId", row.Account.Id),
                                                         new XAttribute("Charges", row.Charges),
                                                         new XAttribute("Deductions", row.Deductions),
                                                         new XAttribute("ChargesInCC", row.ChargesInCC),
                                                         new XAttribute("DeductionsInCC", row.DeductionsInCC),
                                                         new XAttribute("ExecutiveId", row.Executive.Id),
                                                         new XAttribute("LineInfo", row.LineInfo),
                                                         new XAttribute("PreVAT", decimal.Zero),
                                                         new XAttribute("ServiceTaxRate", row.STRate),
                                                         new XAttribute("ServiceTax", row.ST),
                                                         new XAttribute("EdCessRate", row.CessRate),
                                                         new XAttribute("EdCess", row.Cess),
                                                         new XAttribute("SHEdCessRate", decimal.Zero),
                                                         new XAttribute("SHEdCess", row.Percentage),
                                                         new XAttribute("VATRate", row.VATRate),
                                                         new XAttribute("VAT", row.VAT),
                                                         new XAttribute("CSTRate", row.CSTRate),
                                                         new XAttribute("CST", row.CST),
                                                         new XAttribute("TotalCharges", row.TotalCharges),
                                                         new XAttribute("Abeitment", 0));
                            chrgDedXml.Add(invXel);
                        }
                    }
                }
            }
            return chrgDedXml;
        }
        /// <summary>
        /// Overload for SMChargesAndDeductionsData rows. It uses the same container, the same
        /// numbering and the same last-item rule as the overload above. Here PreVAT, SHEdCessRate
        /// and SHEdCess are all written as zero, so only service tax, cess, VAT, CST and the totals
        /// come from the row.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId, long transId, List<SMChargesAndDeductionsData> _chargesDeductionDataSource)
        {
            XElement chrgDedXml = new XElement("ChargesDeduction");
            if (_chargesDeductionDataSource != null)
            {
                if (_chargesDeductionDataSource.Count > 0)
                {
                    int rowCount = 0;
                    foreach (SMChargesAndDeductionsData row in _chargesDeductionDataSource)
                    {
                        rowCount++;
                        // As above, the running count must stay below Count, so the final list
                        // item is left out.
                        if (rowCount < _chargesDeductionDataSource.Count)
                        {
                            XElement invXel = new XElement("ChargesDeductionData",
                                                         new XAttribute("MenuItemId", menuItemId),
                                                         new XAttribute("TransId", transId),
                                                         new XAttribute("RNo", rowCount),
                                                         new XAttribute("AccountId", row.Account.Id),
                                                         new XAttribute("Charges", row.Charges),
                                                         new XAttribute("Deductions", row.Deductions),
                                                         new XAttribute("ChargesInCC", row.ChargesInCC),
                                                         new XAttribute("DeductionsInCC", row.DeductionsInCC),
                                                         new XAttribute("ExecutiveId", row.Executive.Id),
                                                         new XAttribute("LineInfo", row.LineInfo),
                                                         new XAttribute("PreVAT", decimal.Zero),
                                                         new XAttribute("ServiceTaxRate", row.STRate),
                                                         new XAttribute("ServiceTax", row.ST),
                                                         new XAttribute("EdCessRate", row.CessRate),
                                                         new XAttribute("EdCess", row.Cess),
                                                         new XAttribute("SHEdCessRate", decimal.Zero),
                                                         new XAttribute("SHEdCess", decimal.Zero),
                                                         new XAttribute("VATRate", row.VATRate),
                                                         new XAttribute("VAT", row.VAT),
                                                         new XAttribute("CSTRate", row.CSTRate),
                                                         new XAttribute("CST", row.CST),
                                                         new XAttribute("TotalCharges", row.TotalCharges),
                                                         new XAttribute("Abeitment", 0));
                            chrgDedXml.Add(invXel);
                        }
                    }
                }
            }
            return chrgDedXml;
        }
        /// <summary>
        /// Overload for TaxableChargesData, the only one that takes every tax column from the row,
        /// including PreVAT, the SHEdCess pair and Abeitment. It has no null or empty test: an
        /// empty list gives an empty container, but a null list throws at the foreach. The
        /// last-item rule still applies, so a two-item list writes just RNo 1.
        /// </summary>
        public XElement GetChargesDeductionXElement(int menuItemId, long transId, List<TaxableChargesData> _taxableChargesDataSource)
        {
            XElement chrgDedXml = new XElement("ChargesDeduction");
            int rowCount = 0;
            foreach (TaxableChargesData row in _taxableChargesDataSource)
            {
                rowCount++;
                if (rowCount < _taxableChargesDataSource.Count)
                {
                    // Account and Executive are dereferenced for every written row, so those rows
                    // must have both set. The position of an attribute within the element does not
                    // matter to readers that look attributes up by name.
                    XElement invXel = new XElement("ChargesDeductionData",
                                                 new XAttribute("MenuItemId", menuItemId),
                                                 new XAttribute("TransId", transId),
                                                 new XAttribute("RNo", rowCount),
                                                 new XAttribute("AccountId", row.Account.Id),
                                                 new XAttribute("Charges", row.Charges),
                                                 new XAttribute("Deductions", row.Deductions),
                                                 new XAttribute("ChargesInCC", row.ChargesInCC),
                                                 new XAttribute("DeductionsInCC", row.DeductionsInCC),
                                                 new XAttribute("ExecutiveId", row.Executive.Id),
                                                 new XAttribute("LineInfo", row.LineInfo),
                                                 new XAttribute("PreVAT", row.PreVAT),
                                                 new XAttribute("ServiceTaxRate", row.STRate),
                                                 new XAttribute("ServiceTax", row.ST),
                                                 new XAttribute("EdCessRate", row.EdCessRate),
                                                 new XAttribute("EdCess", row.EdCess),
                                                 new XAttribute("SHEdCessRate", row.SHEdCessRate),
                                                 new XAttribute("SHEdCess", row.SHEdCess),
                                                 new XAttribute("VATRate", row.VATRate),
                                                 new XAttribute("VAT", row.VAT),
                                                 new XAttribute("TotalCharges", row.TotalCharges),
                                                 new XAttribute("CSTRate", row.CSTRate),
                                                 new XAttribute("CST", row.CST),
                                                 new XAttribute("Abeitment", row.Abeitment));
                    chrgDedXml.Add(invXel);
                }
            }
            return chrgDedXml;
        }
        /// <summary>
        /// Builds one AutoFinanceReceiptsInstallmentsData row. InstallmentDate is written exactly
        /// as the caller's string, while InstrumentDate is a DateTime formatted here as yyyy-MM-dd.
        /// The caller therefore controls the first format but not the second. paymentAccId is
        /// written as PaymentAccountId.
        /// </summary>
        public XElement GetAutoFinanceReceiptsInstallmentsDataXElement(int menuItemId, long transId, int rno,
            string agreementNo, long financeTypeId, long hirerNameId, int installmentNo, string installmentDate,
            decimal installmentAmount, decimal principalAmount, decimal interestAmount,
            decimal amountPaid, long paymentAccId, decimal principalPaid, decimal interestPaid,
            string instrumentNo, DateTime instrumentDate, string instrumentDetails, long agreementTransId,
            decimal penaltiesAndCharges, string lineInfo)
        {
            XElement invXel = new XElement("AutoFinanceReceiptsInstallmentsData",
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
            return invXel;
        }

        /// <summary>
        /// Builds one EduMgmtFeeCollectionData row. DueDate is handed to XAttribute as a DateTime,
        /// so it is written in XML schema form with a time part, plus a zone marker depending on
        /// the value's Kind. It is not written as yyyy-MM-dd like the formatted dates elsewhere in
        /// this class. balDue is written as BalanceDue.
        /// </summary>
        public XElement GetEduMgmtFeeCollectionDataXElement(int menuItemId, long transId, int rno,
            long feeComponentId, long feeAccountId, DateTime dueDate,
            decimal feeAmount, decimal lateFeeAmount, decimal payableAmount,
            decimal amountPaid, decimal discount, decimal balDue, long reasonId, string lineInfo, long feeStructureId)
        {
            XElement invXel = new XElement("EduMgmtFeeCollectionData",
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
            return invXel;
        }

        /// <summary>
        /// Computes the value for the property called name on obj from a formula element; the
        /// result is empty when obj has no public property with that exact name. Text columns
        /// concatenate, Qty, Amount and Int columns evaluate the bracketed Formula attribute, and
        /// every other column type walks child elements with Value1, Value2 and Operator
        /// attributes. A Value1 of "FS" in a child stands for the result built so far. Returns an
        /// empty string whenever no rule applies.
        /// </summary>
        public string AssignFormulaValues(XElement fXele, object obj, string name)
        {
            string strInput = string.Empty;
            // ColumnType is read before any null test, so fXele must exist and carry this
            // attribute, or a NullReferenceException is thrown. The value is passed to the
            // helpers, which use it only to choose decimal places.
            string columnType = fXele.Attribute("ColumnType").Value;
            // Scratch value for the AsAtDate parses below. Its initial clock value is never
            // written out, because it is read only after a successful TryParse.
            DateTime doubleInput = DateTime.Now;
            // GetProperty is case-sensitive and sees only public properties, so a name that
            // differs in case gives null and the method returns an empty string.
            PropertyInfo property = obj.GetType().GetProperty(name);
            if (property != null)
            {
                if (property.Name.ToString().Equals(name))
                {
                    if (fXele != null)
                    {
                        // For text columns, each child with a non-empty Value2 either starts a new
                        // string from two property values or, when Value1 is "FS", appends to the
                        // current string. For instance, Code "A1" and Qty 5 with Operator "-" give
                        // "A1-5.00". A following FS child naming Unit "Nos" with Operator "/" then
                        // gives "A1-5.00/Nos". Children with an empty Value2 are skipped.
                        if (fXele.Attribute("ColumnType").Value == "Text")
                        {
                            foreach (XElement x in fXele.Elements())
                            {
                                // Value1 and Value2 are read through .Value, so every child must
                                // carry both attributes, and Operator as well once a branch is
                                // taken, or a NullReferenceException is thrown.
                                if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                {
                                    // A non-FS child replaces whatever earlier children produced;
                                    // only FS children build on strInput.
                                    strInput = GetFormulaValueTextType(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj);
                                }
                                else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                {
                                    strInput = GetFormulaValueTextType2(strInput, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj);
                                }
                            }
                            return strInput;
                        }
                        else if (fXele.Attribute("ColumnType").Value == "Qty" || fXele.Attribute("ColumnType").Value == "Amount"
                            || fXele.Attribute("ColumnType").Value == "Int")
                        {
                            if (fXele.Attribute("Formula") != null)
                            {
                                if (!string.IsNullOrEmpty(fXele.Attribute("Formula").Value))
                                {
                                    List<string> lstDataValues = new List<string>();
                                    // The check replaces lstDataValues with its own token list,
                                    // including the outer brackets it adds; GetFormulaValue skips
                                    // those two again.
                                    bool returnResult = CheckGivenFormulaIsValidOrNot(fXele.Attribute("Formula").Value, obj, out lstDataValues);
                                    if (returnResult)
                                    {
                                        return GetFormulaValue(lstDataValues, obj);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // All remaining column types, such as Rate or date columns. Each child
                            // overwrites strInput, except FS children, which combine it with
                            // Value2. For example, with a Rate column at two places, a running
                            // "50.00" followed by Value1 FS, Value2 "10" and Operator "-" becomes
                            // "40.00".
                            DateTime value1 = DateTime.Now;
                            DateTime value2 = DateTime.Now;
                            foreach (XElement x in fXele.Elements())
                            {
                                decimal outPut;
                                // Taken when Value1 is not FS, both operands are non-empty, and
                                // neither parses as a decimal. This means both are property names
                                // or the AsAtDate token, and only in this branch can two dates be
                                // compared.
                                if (x.Attribute("Value1").Value != "FS" && x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value1").Value) && !string.IsNullOrEmpty(x.Attribute("Value2").Value) && decimal.TryParse(x.Attribute("Value1").Value, out outPut) == false && decimal.TryParse(x.Attribute("Value2").Value, out outPut) == false)
                                {
                                    string strValue1 = string.Empty;
                                    string strValue2 = string.Empty;

                                    // AsAtDate is not a property. Its value comes from the parent
                                    // element's AsAtDateValue attribute, re-rendered as a short
                                    // date in the current culture. If that attribute is missing or
                                    // cannot be parsed, the operand stays empty and the date
                                    // comparison below cannot match.
                                    if (x.Attribute("Value1").Value == "AsAtDate")
                                    {

                                        if (fXele.Attribute("AsAtDateValue") != null)
                                        {
                                            bool isParse = DateTime.TryParse(fXele.Attribute("AsAtDateValue").Value, out doubleInput);
                                            if (isParse)
                                            {
                                                strValue1 = doubleInput.ToShortDateString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other name is looked up on obj. Master-data
                                        // references yield their Name, and an unknown name yields
                                        // an empty string.
                                        strValue1 = GetPropertyValue(obj, x.Attribute("Value1").Value);
                                    }
                                    if (x.Attribute("Value2").Value == "AsAtDate")
                                    {
                                        if (fXele.Attribute("AsAtDateValue") != null)
                                        {
                                            bool isParse = DateTime.TryParse(fXele.Attribute("AsAtDateValue").Value, out doubleInput);
                                            if (isParse)
                                            {
                                                strValue2 = doubleInput.ToShortDateString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        strValue2 = GetPropertyValue(obj, x.Attribute("Value2").Value);
                                    }


                                    // When both operands read as dates, the only supported
                                    // operator is "-", which gives the whole days from value2 to
                                    // value1. Ten days later gives "10", ten days earlier gives
                                    // "-10", and any part day is dropped. With another operator,
                                    // strInput keeps its previous value.
                                    if (DateTime.TryParse(strValue1, out value1) && DateTime.TryParse(strValue2, out value2))
                                    {
                                        if (x.Attribute("Operator").Value == "-")
                                        {
                                            int dayDifference = (value1 - value2).Days;
                                            strInput = dayDifference.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // For operands that are not both dates, two property names
                                        // end in GetFormulaValueWithConverter. That method does
                                        // arithmetic when both values are numeric and joins them
                                        // as text otherwise.
                                        if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            decimal decValue, value2Decimal;
                                            if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && decimal.TryParse(x.Attribute("Value2").Value, out value2Decimal))
                                            {
                                                strInput = GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(x.Attribute("Value1").Value, value2Decimal, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else if (decimal.TryParse(x.Attribute("Value1").Value, out decValue) && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                            {
                                                strInput = GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(decValue, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                            else
                                            {
                                                strInput = GetFormulaValueWithConverter(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                        }
                                        else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            decimal value2d;
                                            if (!string.IsNullOrEmpty(x.Attribute("Value2").Value) && decimal.TryParse(x.Attribute("Value2").Value, out value2d))
                                            {
                                                strInput = GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(strInput, value2d, x.Attribute("Operator").Value, columnType);
                                            }
                                            else
                                            {
                                                strInput = GetFormulaValueWhenXAttributeContainsFS(strInput, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // At least one operand here is a literal, FS or empty. A
                                    // non-FS child first tries date arithmetic (a date property
                                    // plus or minus a whole number of days), then
                                    // property-operator-literal, then literal-operator-property,
                                    // and finally two names.
                                    if (x.Attribute("Value1").Value != "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                    {
                                        decimal value1d, value2d;
                                        string FormulaValue = string.Empty;
                                        //If Value1 is date and Value2 is no. of days and opt is '+' or '-' then Returns Date by adding or subtracting the no of days to the Value1 date. 
                                        if (GetFormulaValueIfOneIsDateandOtherIsInt(x, obj, out FormulaValue))
                                        {
                                            // For example, a date property with Value2 "30" and
                                            // Operator "+" gives the date thirty days later as a
                                            // short date. Any other operator gives an empty
                                            // string, which still overwrites strInput, because the
                                            // helper reports success as soon as the operand types
                                            // fit.
                                            strInput = FormulaValue;
                                        }
                                        else if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && decimal.TryParse(x.Attribute("Value2").Value, out value2d))
                                        {
                                            // Value2 is a decimal literal. For example, Rate 12.5
                                            // with "*" and "2" gives 25, formatted by the column
                                            // type. If Value1's property is missing or not
                                            // numeric, the result is empty.
                                            strInput = GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(x.Attribute("Value1").Value, value2d, x.Attribute("Operator").Value, obj, columnType);
                                        }
                                        else if (decimal.TryParse(x.Attribute("Value1").Value, out value1d) && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                        {
                                            // Value1 is the literal. For example, 100 with "/" and
                                            // a Qty of 4 gives 25. A zero divisor gives the plain
                                            // string "0" rather than an exception.
                                            strInput = GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(value1d, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                        }
                                        else
                                        {
                                            strInput = GetFormulaValueWithConverter(x.Attribute("Value1").Value, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                        }
                                    }
                                    else if (x.Attribute("Value1").Value == "FS" && !string.IsNullOrEmpty(x.Attribute("Value2").Value))
                                    {
                                        decimal value2d;
                                        if (!string.IsNullOrEmpty(x.Attribute("Value2").Value) && decimal.TryParse(x.Attribute("Value2").Value, out value2d))
                                        {
                                            strInput = GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(strInput, value2d, x.Attribute("Operator").Value, columnType);
                                        }
                                        else
                                        {
                                            strInput = GetFormulaValueWhenXAttributeContainsFS(strInput, x.Attribute("Value2").Value, x.Attribute("Operator").Value, obj, columnType);
                                        }
                                    }
                                }
                            }
                            // Only the last child's result is returned; earlier children
                            // contribute only through FS chains.
                            return strInput;
                        }
                    }
                }
            }
            // Reached when the property is missing on obj, or when a Qty, Amount or Int formula is
            // absent or invalid.
            return strInput;
        }
        /// <summary>
        /// Checks a bracketed Formula string token by token and fills strList with its tokens. The
        /// string is first wrapped in an extra pair of brackets, so "Qty*Rate" yields "(", "Qty",
        /// "*", "Rate", ")". Tokens are brackets, the four operators, and runs of any other
        /// characters, spaces included. "Qty * Rate" therefore yields the name "Qty ", which
        /// matches no property. strList is complete only when true is returned.
        /// </summary>
        public bool CheckGivenFormulaIsValidOrNot(string title, object obj, out List<string> strList)
        {
            string formulaVal = '(' + title + ')';
            strList = new List<string>();
            // Used as a counter of open brackets: each '(' adds a 1 and each ')' removes one, so a
            // ')' with none open fails the check.
            List<int> openBraces = new List<int>();
            string prevChar = string.Empty;
            string tmpOpt = string.Empty;
            string charList = string.Empty;
            bool result = false;
            foreach (char x in formulaVal.ToCharArray())
            {
                // A '(' may not directly follow ')', so "(a)(b)" is rejected; an operator must
                // stand between two groups.
                if (x == '(')
                {
                    if (prevChar == ")")
                    {
                        return false;
                    }
                    openBraces.Add(1);
                    prevChar = x.ToString();
                    // A pending name or number directly before '(' is flushed into the list ahead
                    // of the bracket.
                    if (!string.IsNullOrEmpty(charList))
                    {
                        string val = GetPropertyValue(obj, charList);
                        decimal d;
                        if (decimal.TryParse(charList, out d))
                        {
                            strList.Add(charList);
                        }
                        else if (string.IsNullOrEmpty(val))
                        {
                            strList.Add(charList);
                        }
                        else
                        {
                            return false;
                        }
                        strList.Add(x.ToString());
                        charList = string.Empty;
                    }
                    else
                        strList.Add(x.ToString());
                }
                else if (x == ')')
                {
                    // A ')' may not close an empty group or follow an operator, so "()" and "(a+)"
                    // are rejected.
                    if (prevChar == "(" || prevChar == "+" || prevChar == "-" || prevChar == "*" || prevChar == "/")
                    {
                        return false;
                    }

                    prevChar = x.ToString();
                    if (openBraces.Count > 0)
                    {
                        openBraces.Remove(1);
                    }
                    else
                    {
                        return false;
                    }

                    // The token before ')' is accepted when it is a decimal literal, or a property
                    // whose value, as rendered by GetPropertyValue, is non-empty. A null property
                    // or an unknown name makes the whole formula invalid.
                    if (!string.IsNullOrEmpty(charList))
                    {
                        string val = GetPropertyValue(obj, charList);
                        decimal d;
                        if (decimal.TryParse(charList, out d))
                        {
                            strList.Add(charList);
                        }
                        else if (!string.IsNullOrEmpty(val))
                        {
                            strList.Add(charList);
                        }
                        else
                        {
                            return false;
                        }
                        strList.Add(x.ToString());
                        charList = string.Empty;
                    }
                    else
                        strList.Add(x.ToString());
                }
                else if (x == '+' || x == '-' || x == '*' || x == '/')
                {
                    // An operator may not start a group or follow another operator, so a unary
                    // minus such as "(-5)" or "a*-b" is rejected. Negative numbers can only come
                    // from property values.
                    if (prevChar == "(" || prevChar == "+" || prevChar == "-" || prevChar == "*" || prevChar == "/")
                    {
                        return false;
                    }
                    tmpOpt = x.ToString();
                    prevChar = x.ToString();
                    if (!string.IsNullOrEmpty(charList))
                    {
                        // The same acceptance rule as before ')' applies: a decimal literal, or a
                        // name whose rendered value is non-empty.
                        string val = GetPropertyValue(obj, charList);
                        decimal d;
                        if (decimal.TryParse(charList, out d))
                        {
                            strList.Add(charList);
                        }
                        else if (!string.IsNullOrEmpty(val))
                        {
                            strList.Add(charList);
                        }
                        else
                        {
                            return false;
                        }
                        // The operator token is added after the name it ends, which keeps the list
                        // in source order.
                        strList.Add(tmpOpt);
                        charList = string.Empty;
                    }
                    else { strList.Add(tmpOpt); }
                }
                else if (x != '(' && x != ')' && x != '+' && x != '-' && x != '*' && x != '/')
                {
                    // A name or digit directly after ')' is rejected, so "(a)b" fails.
                    if (prevChar == ")")
                    {
                        return false;
                    }
                    // Characters accumulate until the next bracket or operator, where the pending
                    // token is resolved. The wrapping ')' ensures the last token is always
                    // flushed.
                    charList = charList += x.ToString();
                    prevChar = x.ToString();
                }
            }
            result = true;
            return result;

        }
        /// <summary>
        /// This method returns result for the given formula List.
        /// </summary>
        public string GetFormulaValue(List<string> formula, object obj)
        {
            // Evaluates a token list from CheckGivenFormulaIsValidOrNot. Names are replaced by
            // their property values, GetValue collapses any brackets, and GetNormalValue reduces
            // the rest strictly left to right, with no operator precedence, so "2+3*4" gives 20.
            // The first remaining value is parsed and returned with default decimal formatting, so
            // column decimal places are not applied. Anything that cannot be parsed gives an empty
            // string.
            string result = string.Empty;
            List<string> resList = new List<string>();
            int tmp = 0;
            foreach (string strVal in formula)
            {
                // Skips the first and last tokens, which are the brackets
                // CheckGivenFormulaIsValidOrNot added around the whole formula.
                if (tmp != 0 && tmp < formula.Count - 1)
                {
                    if (strVal == "(" || strVal == ")" || strVal == "+" || strVal == "-" || strVal == "/" || strVal == "*")
                    {
                        resList.Add(strVal);
                    }
                    else
                    {
                        decimal value = 0;
                        if (obj != null)
                        {
                            // Property lookup comes first, and the decimal parse only catches
                            // literals. A token that is neither is left out of the list. If obj is
                            // null, no operand is added at all, only brackets and operators.
                            string valStr = GetPropertyValue(obj, strVal);
                            if (!string.IsNullOrEmpty(valStr))
                            {
                                resList.Add(valStr);
                            }
                            else if (decimal.TryParse(strVal, out value))
                            {
                                // Literals are re-rendered through decimal: "2.50" keeps its two
                                // places, and surrounding spaces are dropped.
                                resList.Add(value.ToString());
                            }
                        }
                    }
                }
                tmp++;
            }
            if (resList.Count > 0)
            {
                List<string> output = new List<string>();
                // Example: "(Qty*Rate)+2" with Qty 3 and Rate 4 arrives here as "(", "3", "*",
                // "4", ")", "+", "2". GetValue turns this into "12", "+", "2", and GetNormalValue
                // into "14".
                if (resList.Contains("("))
                {
                    List<string> abc = GetValue(resList, out output);
                    // output is read before the out argument replaces it, so the call reduces the
                    // list and hands back the result through the same variable.
                    GetNormalValue(output, out output);
                }
                else
                    GetNormalValue(resList, out output);

                if (output != null && output.Count > 0)
                {
                    decimal value = 0;
                    // Both the reducing helpers and this parse use the current culture, so
                    // intermediate values such as 12.5 round-trip under any culture.
                    if (decimal.TryParse(output[0], out value))
                    {
                        result = value.ToString();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Collapses one bracket group per pass and recurses until no '(' is left, returning the
        /// reduced list through finalList. Each '(' restarts the group, so the group evaluated is
        /// the innermost one before the first ')'. Within a group, a takes the first operand, b the
        /// latest operand and opt the latest operator, so a group is computed as one a-opt-b step:
        /// "(3*4)" gives 12. Operands are read with Convert.ToDecimal, so a non-numeric value
        /// inside brackets throws FormatException.
        /// </summary>
        private List<string> GetValue(List<string> dataList, out List<string> finalList)
        {
            decimal a = 0;
            decimal b = 0;
            decimal result = 0;
            string opt = string.Empty;
            int tmp = 0;
            int i = 0;
            int j = 0;
            decimal finalResult = 0;
            // ls records every index in the current group, from its '(' to its ')', so the group
            // can be cut out after it is evaluated.
            List<int> ls = new List<int>();
            string[] array = new string[dataList.Count];
            bool inProgress;
            int tmp1;

            foreach (string strVal in dataList)
            {
                array[j] = strVal;
                j++;
            }
            inProgress = false;
            j = 0;
            foreach (string str in array)
            {
                // Each '(' discards any partial outer group; the outer group is reached on a later
                // pass, once its inner brackets are gone.
                if (str == "(" && inProgress == false)
                {
                    a = 0;
                    b = 0;
                    result = 0;
                    opt = string.Empty;
                    ls = new List<int>();
                    ls.Add(i);
                    tmp = 0;
                }
                else if (str == ")")
                {
                    // The first ')' ends this pass, and its index closes the recorded span.
                    inProgress = true;
                    ls.Add(i);
                }
                else if (inProgress == false)
                {
                    ls.Add(i);
                    if (str != "+" && str != "-" && str != "/" && str != "*")
                    {
                        if (tmp == 0)
                            a = Convert.ToDecimal(str);
                        else
                            b = Convert.ToDecimal(str);
                    }
                    else if (str == "+" || str == "-" || str == "/" || str == "*")
                    {
                        opt = str;
                    }
                    tmp++;
                }
                i++;
                if (inProgress)
                {
                    // With no operator, as in "(5)", the group's value is just a. Division by zero
                    // leaves finalResult at its initial 0, so "(7/0)" becomes "0".
                    if (!string.IsNullOrEmpty(opt))
                    {
                        switch (opt)
                        {
                            case "+":
                                finalResult = a + b;
                                break;
                            case "-":
                                finalResult = a - b;
                                break;
                            case "*":
                                finalResult = a * b;
                                break;
                            case "/":
                                {
                                    if (b != decimal.Zero)
                                        finalResult = a / b;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        finalResult = a;
                    }
                    // The result overwrites the ')' slot, which is why that index is kept while
                    // the rest of the span is removed.
                    array[j] = finalResult.ToString();
                    break;
                }
                j++;
            }

            dataList = new List<string>();
            dataList.AddRange(array);
            tmp1 = 0;
            // Indices are removed from highest to lowest, so earlier removals do not shift later
            // ones. The first index after reversing, the ')' slot that now holds the result, is
            // skipped. For "(", "3", "*", "4", ")", "+", "2", the span is 0 to 4: index 4 keeps
            // "12", and indices 3, 2, 1 and 0 are removed, leaving "12", "+", "2".
            ls.Reverse();
            foreach (int ikList in ls)
            {
                if (tmp1 != 0)
                    dataList.RemoveAt(ikList);
                tmp1++;
            }
            // Nested groups need more passes. The tokens "(", "(", "1", "+", "2", ")", "*", "3",
            // ")" first become "(", "3", "*", "3", ")" and then "9". finalList comes from the
            // deepest call, while the returned list holds only this pass's result.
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
        /// Reduces a bracket-free list by evaluating its first a-opt-b triple, putting the result
        /// in b's slot, removing the earlier slots, and recursing while any operator remains.
        /// Evaluation is therefore strictly left to right: "2", "+", "3", "*", "4" becomes "5",
        /// "*", "4" and then "20". Operands are read with TryParse, so non-numeric text counts as
        /// 0. A divisor of 0 leaves the step's total at 0.
        /// </summary>
        private List<string> GetNormalValue(List<string> dataList, out List<string> finalList)
        {
            List<string> newValue = new List<string>();
            decimal a = 0;
            decimal b = 0;
            decimal total = 0;
            string opt = string.Empty;
            int i = 0;
            int tmp = 0;
            List<int> ls = new List<int>();
            string[] array = new string[dataList.Count];
            bool inProgress = false;
            int tmp1;
            int j = 0;
            foreach (string str in dataList)
            {
                array[j] = str;
                j++;
            }
            inProgress = false;
            j = 0;
            foreach (string str in array)
            {
                // tmp counts tokens of every kind, so the first token fills a and the next numeric
                // token fills b and completes the step. If the list starts with an operator, a
                // stays 0, so "-", "5" reduces to "-5".
                if (!inProgress)
                {
                    ls.Add(i);
                    if (str != "+" && str != "-" && str != "/" && str != "*")
                    {
                        if (tmp == 0)
                        {
                            a = 0;
                            decimal.TryParse(str, out a);

                        }
                        else
                        {
                            b = 0;
                            decimal.TryParse(str, out b);
                            inProgress = true;
                        }
                    }
                    else if (str == "+" || str == "-" || str == "/" || str == "*")
                    {
                        opt = str;
                    }
                    tmp++;
                }
                i++;

                if (inProgress)
                {
                    // Two numbers with no operator between them leave total at its initial 0, so
                    // the pair reduces to "0".
                    if (!string.IsNullOrEmpty(opt))
                    {
                        switch (opt)
                        {
                            case "+":
                                total = a + b;
                                break;
                            case "-":
                                total = a - b;
                                break;
                            case "*":
                                total = a * b;
                                break;
                            case "/":
                                {
                                    if (b != decimal.Zero)
                                        total = a / b;
                                    break;
                                }
                        }
                    }
                    // The total replaces b's slot. ls holds the indices of a, opt and b, and all
                    // of them except b's are removed below.
                    array[j] = total.ToString();
                    break;
                }
                j++;
            }
            dataList = new List<string>();
            dataList.AddRange(array);

            tmp1 = 0;
            ls.Reverse();
            foreach (int ivList in ls)
            {
                if (tmp1 != 0)
                {
                    // Removal goes from the highest index down, and every index comes from this
                    // same list, so each RemoveAt stays in range.
                    if (dataList != null && dataList.Count > 0)
                        dataList.RemoveAt(ivList);
                }
                tmp1++;
            }
            // Each call removes one operator, so a formula with n operators takes n calls to
            // reduce. A result such as "-5" is a single token and does not count as the "-"
            // operator here.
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
        /// If One is date and Other is Int then Result will be date.
        /// Example FS-n
        /// </summary>
        private bool GetFormulaValueIfOneIsDateandOtherIsInt(XElement x, object obj, out string str)
        {
            // Returns true when one operand is an integer literal and the other names a property
            // whose value parses as a date, in either order. str then holds the shifted date as a
            // short date in the current culture, or stays empty if the operator is neither "+" nor
            // "-". The caller uses str whenever true comes back. A decimal literal such as "1.5"
            // does not qualify, because both sides are tested with int.TryParse.
            bool Result = false;
            int val = 0;
            int val2 = 0;
            DateTime dt1 = DateTime.Now;
            DateTime dt2 = DateTime.Now;
            str = string.Empty;
            // The integer side is passed to GetPropertyValue as well, but no property has a
            // numeric name, so it yields empty and only the property side can parse as a date.
            if (!string.IsNullOrEmpty(x.Attribute("Value1").Value) && !string.IsNullOrEmpty(x.Attribute("Value2").Value)
                && ((int.TryParse(x.Attribute("Value1").Value, out val) && DateTime.TryParse(GetPropertyValue(obj, x.Attribute("Value2").Value), out dt1)) ||
                (DateTime.TryParse(GetPropertyValue(obj, x.Attribute("Value1").Value), out dt2) && int.TryParse(x.Attribute("Value2").Value, out val2))))
            {
                Result = true;
                string strVal1 = string.Empty;
                string strVal2 = string.Empty;
                int valx = 0;
                //First check is the X Attribute Value is integer or not.
                if (int.TryParse(x.Attribute("Value1").Value, out valx))
                {
                    strVal1 = valx.ToString();
                }
                else
                {
                    strVal1 = GetPropertyValue(obj, x.Attribute("Value1").Value);
                }
                if (int.TryParse(x.Attribute("Value2").Value, out valx))
                {
                    strVal2 = valx.ToString();
                }
                else
                {
                    strVal2 = GetPropertyValue(obj, x.Attribute("Value2").Value);
                }
                // Both "+" and "-" accept either order, so "30" plus a date gives the same result
                // as the date plus "30".
                if ((DateTime.TryParse(strVal1, out dt1) && int.TryParse(strVal2, out val2)) || (int.TryParse(strVal1, out val) && DateTime.TryParse(strVal2, out dt2)))
                {
                    if (x.Attribute("Operator").Value == "+")
                    {
                        if (DateTime.TryParse(strVal1, out dt1) && int.TryParse(strVal2, out val2))
                        {
                            str = dt1.AddDays(val2).ToShortDateString();
                        }
                        else if (DateTime.TryParse(strVal2, out dt2) && int.TryParse(strVal1, out val))
                        {
                            str = dt2.AddDays(val).ToShortDateString();
                        }
                    }
                    if (x.Attribute("Operator").Value == "-")
                    {
                        if (DateTime.TryParse(strVal1, out dt1) && int.TryParse(strVal2, out val2))
                        {
                            // Subtracting TimeSpan.FromDays(n) gives the same date as AddDays(-n);
                            // a date property minus "7" yields the date a week earlier.
                            str = dt1.Subtract(TimeSpan.FromDays(val2)).ToShortDateString();
                        }
                        else if (DateTime.TryParse(strVal2, out dt2) && int.TryParse(strVal1, out val))
                        {
                            str = dt2.Subtract(TimeSpan.FromDays(val)).ToShortDateString();
                        }
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// Literal-operator-property step: value1 is the literal, and name is resolved on data. If
        /// the property value is not a decimal, or opt is empty or not one of + - * /, the result
        /// is empty. Division by zero returns the plain string "0", unformatted. With a Qty column
        /// at three places, 100 "/" a Qty of 4 gives "25.000".
        /// </summary>
        private string GetFormulaValueWhenGiven1stValueIsDecimalAndNotContainsFS(decimal value1, string name, string opt, object data, string columnType)
        {
            string strInput = string.Empty;
            decimal value2;
            string strValue2 = GetPropertyValue(data, name);
            bool isParsed = decimal.TryParse(strValue2, out value2);
            string pow = GetDecimalPlacesOfFormulaValue(columnType);
            if (isParsed)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        strInput = (value1 + value2).ToString(pow);
                    }
                    else if (opt == "-")
                    {
                        strInput = (value1 - value2).ToString(pow);
                    }
                    else if (opt == "*")
                    {
                        strInput = (value1 * value2).ToString(pow);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != decimal.Zero)
                        {
                            strInput = (value1 / value2).ToString(pow);
                        }
                        else
                        {
                            strInput = "0";
                        }
                    }
                }
            }
            return strInput;
        }
        /// <summary>
        /// Mirror of the method above with the property first. For example, Rate 12.5 "*" 2 in an
        /// Amount column at two places gives "25.00". The same empty-result and "0" rules apply.
        /// </summary>
        private string GetFormulaValueWhenGiven2ndValueIsDecimalAndNotContainsFS(string name, decimal value2, string opt, object data, string columnType)
        {
            string strInput = string.Empty;
            decimal value1;
            string strValue1 = GetPropertyValue(data, name);
            bool isParsed = decimal.TryParse(strValue1, out value1);
            string pow = GetDecimalPlacesOfFormulaValue(columnType);
            if (isParsed)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        strInput = (value1 + value2).ToString(pow);
                    }
                    else if (opt == "-")
                    {
                        strInput = (value1 - value2).ToString(pow);
                    }
                    else if (opt == "*")
                    {
                        strInput = (value1 * value2).ToString(pow);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != decimal.Zero)
                        {
                            strInput = (value1 / value2).ToString(pow);
                        }
                        else
                        {
                            strInput = "0";
                        }
                    }
                }
            }
            return strInput;
        }
        /// <summary>
        /// FS step with a literal: value1 is the running result as text. If it does not parse as a
        /// decimal, because an earlier child produced a date, text or nothing, the result is empty.
        /// A failed step therefore clears the chain built so far.
        /// </summary>
        private string GetFormulaValueWhenGiven2ndValueIsDecimalAndContainsFS(string value1, decimal value2, string opt, string columnType)
        {
            string strInput = string.Empty;
            decimal val1;
            bool isparsed = decimal.TryParse(value1, out val1);
            string pow = GetDecimalPlacesOfFormulaValue(columnType);
            if (isparsed)
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (opt == "+")
                    {
                        strInput = (val1 + value2).ToString(pow);
                    }
                    else if (opt == "-")
                    {
                        strInput = (val1 - value2).ToString(pow);
                    }
                    else if (opt == "*")
                    {
                        strInput = (val1 * value2).ToString(pow);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != decimal.Zero)
                        {
                            strInput = (val1 / value2).ToString(pow);
                        }
                        else
                        {
                            strInput = "0";
                        }
                    }
                }
            }
            return strInput;
        }
        /// <summary>
        /// Text-column step: both names are resolved on data and joined around opt. A numeric side
        /// is shown with exactly two decimals when the other side is text. When both sides are
        /// numeric, each keeps its own form and no arithmetic is done: Qty "5" and Rate "2.5" with
        /// "x" give "5x2.5". An empty opt gives an empty string.
        /// </summary>
        private string GetFormulaValueTextType(string name1, string name2, string opt, object data)
        {
            string strInput = string.Empty;
            decimal value1;
            decimal value2;
            string strValue1 = GetPropertyValue(data, name1);

            bool isParsedVal1 = decimal.TryParse(strValue1, out value1);
            string strValue2 = GetPropertyValue(data, name2);
            bool isParsedVal2 = decimal.TryParse(strValue2, out value2);
            if (!string.IsNullOrEmpty(opt))
            {
                //If any one of the `Value` contains String.
                if (!isParsedVal1 && isParsedVal2)
                    return strInput = strValue1 + opt + value2.ToString("0.00");
                else if (isParsedVal1 && !isParsedVal2)
                    return strInput = value1.ToString("0.00") + opt + strValue2;
                else if (!isParsedVal1 && !isParsedVal2)
                    return strInput = strValue1 + opt + strValue2;
                else if (isParsedVal1 && isParsedVal2)
                    return strInput = value1.ToString() + opt + value2.ToString();
            }
            return strInput;
        }
        /// <summary>
        /// FS step for text columns: name1 is the running text itself, not a property name, and is
        /// joined to the value of property name2 around opt. An empty opt returns empty, which
        /// discards the running text.
        /// </summary>
        private string GetFormulaValueTextType2(string name1, string name2, string opt, object data)
        {
            string strInput = string.Empty;
            string strValue2 = GetPropertyValue(data, name2);
            if (!string.IsNullOrEmpty(opt))
            {
                strInput = name1 + opt + strValue2;
            }
            return strInput;
        }
        /// <summary>
        /// Two-name step for numeric columns. Both names are resolved; if both values are decimals,
        /// they are combined arithmetically and formatted for the column type. Otherwise the values
        /// are joined around opt, with any numeric side formatted. An unknown name resolves to
        /// empty, so Qty 5, a missing name and "+" at two places give "5.00+".
        /// </summary>
        private string GetFormulaValueWithConverter(string name1, string name2, string opt, object data, string columnType)
        {
            string strInput = string.Empty;
            string strValue1 = GetPropertyValue(data, name1);
            decimal value1;
            bool isParsedVal1 = decimal.TryParse(strValue1, out value1);
            string strValue2 = GetPropertyValue(data, name2);
            decimal value2;
            bool isParsedVal2 = decimal.TryParse(strValue2, out value2);
            string pow = GetDecimalPlacesOfFormulaValue(columnType);
            if (!string.IsNullOrEmpty(opt))
            {
                //If any one of the Value 1 and Value 2 Contains String .
                if (!isParsedVal1 && isParsedVal2)
                    return strInput = strValue1 + opt + value2.ToString(pow);
                else if (isParsedVal1 && !isParsedVal2)
                    return strInput = value1.ToString(pow) + opt + strValue2;
                else if (!isParsedVal1 && !isParsedVal2)
                    return strInput = strValue1 + opt + strValue2;
                else if (isParsedVal1 && isParsedVal2)
                {
                    if (opt == "+")
                    {
                        strInput = (value1 + value2).ToString(pow);
                    }
                    else if (opt == "-")
                    {
                        strInput = (value1 - value2).ToString(pow);
                    }
                    else if (opt == "*")
                    {
                        strInput = (value1 * value2).ToString(pow);
                    }
                    else if (opt == "/")
                    {
                        if (value2 != decimal.Zero)
                        {
                            strInput = (value1 / value2).ToString(pow);
                        }
                        else
                        {
                            strInput = "0";
                        }
                    }
                }
            }
            return strInput;
        }
        /// <summary>
        /// FS step with a property: value1 is the running result. Two numbers are combined
        /// arithmetically; otherwise the pieces are joined as text, and here the join happens even
        /// when opt is empty. An empty running result next to a Qty of 4, at two places, gives
        /// "+4.00" for opt "+".
        /// </summary>
        private string GetFormulaValueWhenXAttributeContainsFS(string value1, string name2, string opt, object data, string columnType)
        {
            string strInput = string.Empty;
            decimal val1;
            bool isPrasedVal1 = decimal.TryParse(value1, out val1);
            string strvalue2 = GetPropertyValue(data, name2);
            decimal val2;
            bool isParsedVal2 = decimal.TryParse(strvalue2, out val2);
            string pow = GetDecimalPlacesOfFormulaValue(columnType);
            if (!isPrasedVal1 && isParsedVal2)
                return strInput = value1 + opt + val2.ToString(pow);
            else if (isPrasedVal1 && !isParsedVal2)
                return strInput = val1.ToString(pow) + opt + strvalue2;
            else if (!isPrasedVal1 && !isParsedVal2)
                return strInput = value1 + opt + strvalue2;
            else
            {
                if (!string.IsNullOrEmpty(opt))
                {
                    if (isPrasedVal1 && isParsedVal2)
                    {
                        if (opt == "+")
                        {
                            strInput = (val1 + val2).ToString(pow);
                        }
                        else if (opt == "-")
                        {
                            strInput = (val1 - val2).ToString(pow);
                        }
                        else if (opt == "*")
                        {
                            strInput = (val1 * val2).ToString(pow);
                        }
                        else if (opt == "/")
                        {
                            if (val2 != decimal.Zero)
                            {
                                strInput = (val1 / val2).ToString(pow);
                            }
                            else
                            {
                                strInput = "0";
                            }
                        }
                    }
                }
                return strInput;
            }
        }
        /// <summary>
        /// Returns the custom numeric format for a column type from the session's decimal places.
        /// Amount, Qty and Rate each use their own setting. Any other type gets an empty format,
        /// which decimal.ToString treats as general formatting. With _qtyDecimalPlaces 3, "Qty"
        /// gives "0.000". columnType must not be null.
        /// </summary>
        public string GetDecimalPlacesOfFormulaValue(string columnType)
        {
            string pow = string.Empty;
            if (columnType.Equals("Amount"))
            {
                // A new instance is created only to reach the format mapping; any instance gives
                // the same result.
                pow = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            }
            if (columnType.Equals("Qty"))
            {
                pow = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            }
            if (columnType.Equals("Rate"))
            {
                pow = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);
            }
            return pow;
        }
        /// <summary>
        /// Renders property pname of obj as text by reflection, matching the name exactly and
        /// case-sensitively among public properties. An unknown name yields an empty string.
        /// Master-data references are shown by their Name: CommonMstData and ItemMstData directly,
        /// PartyMstData through BaseData. Null references become empty. Any other value uses
        /// ToString, so decimals and dates follow the current culture. obj must not be null.
        /// </summary>
        private string GetPropertyValue(object obj, string pname)
        {
            System.Reflection.PropertyInfo[] propertyInfos = obj.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo property in propertyInfos)
            {
                if (property.Name == pname)
                {
                    Type tp = property.PropertyType;
                    // Types are compared by Name alone, so a property declared with a type derived
                    // from CommonMstData does not enter this branch and is rendered by ToString.
                    if (tp.Name == "CommonMstData")
                    {
                        PropertyInfo prpty = obj.GetType().GetProperty(pname);
                        CommonMstData cmnMst = (CommonMstData)prpty.GetValue(obj, null);
                        return cmnMst != null ? cmnMst.Name : string.Empty;
                    }
                    if (tp.Name == "PartyMstData")
                    {
                        PropertyInfo prpty = obj.GetType().GetProperty(pname);
                        PartyMstData cmnMst = (PartyMstData)prpty.GetValue(obj, null);
                        return (cmnMst != null && cmnMst.BaseData != null) ? cmnMst.BaseData.Name : string.Empty;
                    }
                    if (tp.Name == "ItemMstData")
                    {
                        PropertyInfo prpty = obj.GetType().GetProperty(pname);
                        ItemMstData cmnMst = (ItemMstData)prpty.GetValue(obj, null);
                        return cmnMst != null ? cmnMst.Name : string.Empty;
                    }
                    // A null value, including a nullable without a value, yields an empty string,
                    // which the formula checks treat as unresolved.
                    object propValue = property.GetValue(obj, null);
                    return propValue != null ? propValue.ToString() : string.Empty;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Builds one AccountingBarcodesData row. SupplierId is always written as 0. The optional
        /// parameters default to 0 or empty, so shorter calls still emit every attribute.
        /// expiryDateAsString is written unformatted, and an empty default gives an empty
        /// ExpiryDate.
        /// </summary>
        public XElement GetAccountingBarcodesXelementData(int menuItemId, long transId, int rNo, int refRowNo, long branchId, long locationId, long binId,
            string barcode,
            long productId, long colorId, long sizeId, long brandId, long categoryId, long subcategoryId,
            decimal qty, decimal inputQty, decimal outputQty, decimal rate, string consignmentNo, string partNo2, decimal pRate, decimal ratioWithVAT,
            decimal ratioWithoutVAT, decimal salesRate, long currencyId, decimal exchangeRate, string expiryDateAsString = "", decimal mrp = 0,
            long typeId = 0, long subTypeId = 0, long styleId = 0, long variantId = 0,decimal marginRate = 0, decimal sDiscRate = 0, long rackId = 0, string styleNo = "",int uplug = 0,
            decimal schemeQty = 0, decimal schemeDiscRate = 0)
        {
            XElement accountingBarcodesXel = new XElement("AccountingBarcodesData",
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
            return accountingBarcodesXel;
        }
        /// <summary>
        /// Barcode-level attributes with no menu, transaction or row numbers, so the barcode is the
        /// only identifying value in the element. Unlike the accounting barcode row, SupplierId
        /// here comes from the caller.
        /// </summary>
        public XElement GetBarcodeAttributesXelementData(string barcode, long supplierId, long brandId, long categoryId, long subcategoryId,
            string consignmentNo, string partNo2, decimal ratioWithVAT, decimal ratioWithoutVAT, long currencyId, decimal exchangeRate, string expiryDate,
            decimal mrp, long typeId, long subTypeId, long styleId, long variantId)
        {
            XElement barcodeAttributesXel = new XElement("BarcodeAttributesData",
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
                                                 new XAttribute("VariantId", variantId));
            return barcodeAttributesXel;
        }
        /// <summary>
        /// Builds one ProductsMarginDetailsData row. The margin figures are written as given;
        /// nothing is derived from rate or sales rate here.
        /// </summary>
        public XElement GetProductMarginsXelementData(int menuItemId, long transId, int rNo, string barcode, long productId, decimal qty,
            decimal rate, decimal salesRate, decimal margin, decimal marginAmt, decimal add, decimal less, decimal netMarginAmt, decimal netMargin)
        {
            XElement prodMarginsXel = new XElement("ProductsMarginDetailsData",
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
                                                 new XAttribute("NetMargin", netMargin));
            return prodMarginsXel;
        }

        /// <summary>
        /// Builds one AccountsData row. InstrumentDate is a DateTime written in XML schema form
        /// with a time part, not as yyyy-MM-dd. chargesAccountId and charges default to 0 when the
        /// caller passes none.
        /// </summary>
        public XElement GetAccountsDataXElement(int menuItemId, long transId, int rno, long accountId, long contraAccountId,
            decimal amount, decimal discRate, decimal disc, decimal vatRate, decimal vat, decimal net, long executiveId,
            long departmentId, long divisionId, long projectId, long profitCentreId, long costCentreId, long binId,
            long warehouseId, long areaId, long beatId, long routeId, string lineInfo, string towardsVNo, decimal tvNoAmount,
            string instrumentType, string instrumentNo, DateTime instrumentDate, string instrumentDetails, long financeTypeId, long brsId,
            decimal amountInCC, long chargesAccountId = 0, decimal charges = 0)
        {
            XElement accountsXel = new XElement("AccountsData",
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

            return accountsXel;
        }
        /// <summary>
        /// Builds one CouponsData row. total is written as given and is not checked against qty
        /// times denomination.
        /// </summary>
        public XElement GetCouponsDataXElement(int menuItemId, long transId, int rno, long couponId, decimal qty,
           decimal denomination, decimal total, string narration)
        {
            XElement accountsXel = new XElement("CouponsData",
                                                 new XAttribute("MenuItemId", menuItemId),
                                                 new XAttribute("TransId", transId),
                                                 new XAttribute("RNo", rno),
                                                 new XAttribute("CouponId", couponId),
                                                 new XAttribute("Qty", qty),
                                                 new XAttribute("Denomination", denomination),
                                                 new XAttribute("Total", total),
                                                 new XAttribute("Narration", narration));
            return accountsXel;
        }

        /// <summary>
        /// Asks the database whether a voucher may be deleted. The voucher number is vs, then
        /// LoginUserSession.voucherChar, then vn: vs "PV", a separator "-" and vn 12 give "PV-12".
        /// The purchase delete-validation procedure and transaction type are used whatever
        /// menuItemId is. Only a returned "0" means the voucher may be deleted; null, empty or any
        /// other text gives false.
        /// </summary>
        public bool VoucherDeleteValidation(string vs, int vn, int menuItemId)
        {
            // vn is written without padding, so vn 7 appears as "7".
            string vNo = vs + LoginUserSession.voucherChar + vn.ToString();
            XElement xmlData = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("VoucherNo", vNo), new XAttribute("MenuItemId", menuItemId)));
            //XML DATA TO DATABASE***************
            string returnValue = new DataConnHelper().GetResultFromDataBase(SPName.USP_TR_PurchaseDeleteValidation.ToString(), xmlData, TransType.PurchaseVoucherDeleteValidation.ToString());
            //Check result.
            if (!string.IsNullOrEmpty(returnValue))
            {
                // The comparison is exact, so " 0" or "00" also count as refusal.
                if (returnValue == "0")
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Builds the MstVehicleInfoData row. DateOfRegistration is formatted as yyyy-MM-dd,
        /// chassiNo is written as ChassisNo, and yearOfManufacture is written as text, unchanged.
        /// </summary>
        public XElement GetMstVehicleInfoTableXElement(int menuItemId, long transId, long mstId, long vehicleTypeId, string engNo, string chassiNo,
            long manufacturerId, long modelId, long customerId, string subName, string yearOfManufacture, DateTime dateOfRegistration,
            string locationOfRTA, long colorId, string vehicleKey, string hypothecation, string cubicCapacity, string fuelUsed)
        {
            XElement xmlData = new XElement("MstVehicleInfoData",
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
               new XAttribute("FuelUsed", fuelUsed));
            return xmlData;
        }

        /// <summary>
        /// Builds MstVoucherSeriesTextData with the series text trimmed; a null text throws
        /// NullReferenceException.
        /// </summary>
        public XElement GetMstVoucherSeriesTextTableXElement(int menuItemId, long transId, long mstId, string voucherSeriesText)
        {
            XElement xmlData = new XElement("MstVoucherSeriesTextData",
               new XAttribute("MenuItemId", menuItemId),
               new XAttribute("TransId", transId),
               new XAttribute("MstId", mstId),
               new XAttribute("VoucherSeriesText", voucherSeriesText.Trim()));

            return xmlData;
        }

        /// <summary>
        /// One row per applicable voucher type, numbered by the caller through rNo.
        /// </summary>
        public XElement GetMstApplicableVoucherTypesTableXElement(int menuItemId, long transId, int rNo, long mstId, long voucherTypeId)
        {
            XElement xmlData = new XElement("MstApplicableVoucherTypesData",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("TransId", transId),
                              new XAttribute("RNo", rNo),
                              new XAttribute("MstId", mstId),
                              new XAttribute("VoucherTypeId", voucherTypeId));
            return xmlData;
        }

        /// <summary>
        /// Carries only MstId, TypeId, RoleId and Code, with no menu or transaction id. code is
        /// written untrimmed, unlike most master strings in this class.
        /// </summary>
        public XElement GetUniqueMstCodeTableXElement(long mstId, int typeId, int roleId, string code)
        {
            XElement xmlData = new XElement("UniqueMstCodeData",
                new XAttribute("MstId", mstId),
                new XAttribute("TypeId", typeId),
                new XAttribute("RoleId", roleId),
                new XAttribute("Code", code));
            return xmlData;
        }

        /// <summary>
        /// Builds MstWebLoginInfoData with the login name and password trimmed; a null in either
        /// throws NullReferenceException.
        /// </summary>
        public XElement GetMstWebLoginInfoTableXElement(int menuItemId, long transId, long mstId, string loginName, string loginPassword)
        {
            XElement xmlData = new XElement("MstWebLoginInfoData",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("TransId", transId),
                              new XAttribute("MstId", mstId),
                              new XAttribute("LoginName", loginName.Trim()),
                              new XAttribute("LoginPassword", loginPassword.Trim()));
            return xmlData;
        }

        /// <summary>
        /// Builds MstPreferencesData. saleAccountId is written as SalesAccountId, and every value
        /// is written as given.
        /// </summary>
        public XElement GetMstPreferencesTableXElement(int menuItemId, long transId, long mstId, long priceListId, long agentId, long transporterId, long executiveId, decimal creditLimit,
              int dueDays, long saleAccountId, long purchaseAccountId, long salesUnitId, long purchaseUnitId, decimal salesQty, decimal purchaseQty, decimal salesRate, decimal purchaseRate, decimal mrp, int leadDays,long currencyId)
        {
            XElement xmlData = new XElement("MstPreferencesData",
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
                                    new XAttribute("PurchaseQty", purchaseQty), new XAttribute("SalesRate", salesRate),
                                        new XAttribute("PurchaseRate", purchaseRate), new XAttribute("MRP", mrp),
                                        new XAttribute("LeadDays", leadDays),
			                  new XAttribute("CurrencyId",currencyId));
            return xmlData;
        }

        /// <summary>
        /// Builds MstAddressData with every string trimmed. Only address3 accepts null, which is
        /// coalesced to empty. A null in any other string parameter throws NullReferenceException.
        /// </summary>
        public XElement GetMstAddressTableXElement(int menuItemId, long transId, long mstId, string address1, string address2, string city, string pin, string mobileNo, string officeNo, string residenceNo, string contactPerson, string email, string address3, string state, string country, string altMobileNo, string altEmail)
        {
            XElement xmlData = new XElement("MstAddressData",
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
                                    new XAttribute("AltEmail", altEmail.Trim()));
            return xmlData;
        }

        /// <summary>
        /// Same fields and the same trimming and null rules as GetMstAddressTableXElement, under
        /// the element name MstDeliveryAddressData.
        /// </summary>
        public XElement GetMstDeliveryAddressTableXElement(int menuItemId, long transId, long mstId, string address1, string address2, string city, string pin, string mobileNo, string officeNo, string residenceNo, string contactPerson, string email, string address3, string state, string country, string altMobileNo, string altEmail)
        {
            XElement xmlData = new XElement("MstDeliveryAddressData",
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
                                    new XAttribute("AltEmail", altEmail.Trim()));
            return xmlData;
        }

        /// <summary>
        /// Builds MstRegistrationInfoData with the registration numbers trimmed, so every string
        /// must be non-null. Aadhaar is always empty, and DisableTCS, GSTRegTypeId and GSTValid are
        /// always 0, since there are no parameters for them.
        /// </summary>
        public XElement GetMstRegistrationInfoTableXElement(int menuItemId, long transId, long mstId, string pan, string tin, string gst, string cst, string licenceNo, string ceNo, string ceDivision)
        {
            XElement xmlData = new XElement("MstRegistrationInfoData",
                                     new XAttribute("MenuItemId", menuItemId),
                               new XAttribute("TransId", transId),
                                         new XAttribute("MstId", mstId),
                                         new XAttribute("PAN", pan.Trim()),
                                         new XAttribute("TIN", tin.Trim()),
                                         new XAttribute("GST", gst.Trim()),
                                         new XAttribute("CST", cst.Trim()),
                                         new XAttribute("LicenceNo", licenceNo.Trim()),
                                         new XAttribute("CENo", ceNo.Trim()),
                                         new XAttribute("CEDivision", ceDivision.Trim()),
                                        new XAttribute("Aadhaar", string.Empty),
                                        new XAttribute("DisableTCS", 0),
                                        new XAttribute("GSTRegTypeId", 0),
                                        new XAttribute("GSTValid", 0));

            return xmlData;
        }

        /// <summary>
        /// Builds MstCustomerCRMInfoData. The date parameters are strings written unformatted and
        /// untrimmed, so their format is whatever the caller supplies.
        /// </summary>
        public XElement GetMstCustomerCRMInfoTableXElement(int menuItemId, long transId, long mstId, string dob, string martialStatus, string marriageAnniversary,
            string wifeOrHusband, string wifeOrHusbandDOB, string child1DOB, string child2DOB)
        {
            XElement xmlData = new XElement("MstCustomerCRMInfoData",
                                              new XAttribute("MenuItemId", menuItemId),
                               new XAttribute("TransId", transId),
                                    new XAttribute("MstId", mstId),
                                    new XAttribute("DOB", dob),
                                    new XAttribute("MartialStatus", martialStatus),
                                    new XAttribute("MarriageAnniversary", marriageAnniversary),
                                    new XAttribute("WifeOrHusband", wifeOrHusband),
                                    new XAttribute("WifeOrHusbandDOB", wifeOrHusbandDOB),
                                    new XAttribute("Child1DOB", child1DOB),
                                      new XAttribute("Child2DOB", child2DOB));
            return xmlData;
        }

        /// <summary>
        /// Bare VoucherCancel element in the same layout as the edit and delete records, stamped
        /// with the session user and the local date and time of the call.
        /// </summary>
        public XElement GetCancelledVoucherDataXElement(int menuItemId, string vs, int vn, long transId)
        {
            DateTime dt = DateTime.Now;
            string strDate = dt.ToString("yyyy-MM-dd");
            string strTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            /*
             Generating Voucher Data xml.
            */
            XElement vouXml = new XElement("VoucherCancel", new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", transId),
                                               new XAttribute("VS", vs),
                                               new XAttribute("VN", vn),
                                               new XAttribute("UserId", LoginUserSession._userId),
                                               new XAttribute("CancelledDate", strDate),
                                               new XAttribute("CancelledTime", strTime));
            return vouXml;
        }


        /// <summary>
        /// Builds one SMBarcodesData transaction row. refRowNo is written as RefRNo, not RefRowNo
        /// as in the accounting barcode row.
        /// </summary>
        public XElement GetSMBarcodesXelementData(int menuItemId, long transId, int rNo, int refRowNo,  long binId, long productId,
          string barcode,string enCode, decimal inputQty, decimal outputQty, decimal mrp, decimal salesRate, string expiryDateAsString,decimal sDiscRate)
        {
            XElement smBarcodesXel = new XElement("SMBarcodesData",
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
                                                 new XAttribute("SDiscRate",sDiscRate));
            return smBarcodesXel;
        }

        /// <summary>
        /// Uses the same element name, SMBarcodesData, as the transaction row, but carries a single
        /// Qty and no menu, transaction or row numbers. The two kinds can only be told apart by
        /// their attributes.
        /// </summary>
        public XElement GetUniqueSMBarcodesXelementData(long binId, long productId, string barcode, string enCode, decimal qty, decimal mrp, decimal salesRate, string expiryDateAsString,decimal sDiscRate)
        {
            XElement smBarcodesXel = new XElement("SMBarcodesData",
                                                 new XAttribute("BinId", binId),
                                                 new XAttribute("Barcode", barcode),
                                                 new XAttribute("ENCode", enCode),
                                                 new XAttribute("ProductId", productId),
                                                 new XAttribute("Qty", qty),
                                                 new XAttribute("MRP", mrp),
                                                 new XAttribute("SalesRate", salesRate),
                                                 new XAttribute("ExpiryDate", expiryDateAsString),
                                                 new XAttribute("SDiscRate", sDiscRate));
            return smBarcodesXel;
        }
        #region For Products Data
        /// <summary>
        /// Builds one ProductsData row, writing each parameter to the attribute of the matching
        /// name. RackId and UPLUG are always 0 and StyleNo is always empty, since there are no
        /// parameters for them. The due date and Date1 to Date3 are written as the caller's
        /// strings.
        /// </summary>
        public XElement GetProductsDataXElement(int menuItemId, long transId, int rno, long productId, long contraAccountId, long unitId,
            decimal cf, decimal qty, long freeUnitId, decimal freeCF, decimal freeQty, decimal rate, decimal gross, decimal discRate,
            decimal disc, decimal addlDiscRate, decimal addlDisc, decimal grossMinusDisc, decimal assVal, decimal serviceTaxRate,
            decimal serviceTax, decimal bEDRate, decimal bED, decimal edCessRate, decimal edCess,
            decimal sHEdCessRate, decimal sHEdCess, decimal cstRate, decimal cst,
            decimal vatRate, decimal vat, decimal net, long executiveId, long departmentId, long divisionId, long projectId,
            long profitCentreId, long costCentreId, long binId, long wareHouseId, long areaId, long beatId, long routeId,
            string lineInfo, long locationId,
            long agentId, long transporterId, decimal mrp, decimal mrpAmount, long pendingId, long sizeId, long colorId,
            string dueDateAsString, string narration1, string narration2, string narration3, string narration4, string narration5,
           string date1AsString, string date2AsString, string date3AsString, decimal customsDutyRate, decimal customsDuty, decimal addlDutyRate, decimal addlDuty)
        {

            XElement prodXel = new XElement("ProductsData",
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
                                                 new XAttribute("AddlDuty", addlDuty), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty),new XAttribute("UPLUG",0));
            return prodXel;
        }
        #endregion
        /// <summary>
        /// Builds a Summary root holding one SummaryData child, wrapped like the new-voucher
        /// header. billvalue is written as BillValue and roundOff as Roundoff. Totals are written
        /// as given and are not derived from one another here.
        /// </summary>
        public XElement GetSummaryDataXElement(int menuItemId, long transId, decimal qty, decimal qtyInBase, decimal gross, decimal disc,
            decimal addlDisc, decimal grossMinusDisc, decimal assVal, decimal serviceTax, decimal bed, decimal edCess,
            decimal shEdCess, decimal cst, decimal vat, decimal addlVat, decimal net, decimal charges, decimal deductions,
            long roundOffTypeId, decimal roundOff, decimal billvalue, decimal payment, decimal balance, decimal billDiscRate, decimal billDisc, decimal adjusted, decimal tds,decimal otherCosts)
        {
            XElement summaryDataData = new XElement("Summary");
            XElement summXel = new XElement("SummaryData",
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
                                                 new XAttribute("OtherCosts",otherCosts));
            summaryDataData.Add(summXel);

            return summaryDataData;
        }

        /// <summary>
        /// Builds a ModifiedSalesRateData row. Unlike the voucher records, the user id and the
        /// update date and time come from the caller rather than from the session and the clock.
        /// </summary>
        public XElement GetModifedSalesRateDataXElement(int menuItemId, long transId, string barcode, long productId, long colorId,
            long sizeId, long brandId, long categoryId, long subCategoryId, long typeId, long subTypeId, long styleId, long variantId,
            string consignmentNo, string partNo2, decimal mrp, decimal salesRate, decimal sDiscRate, decimal exchangeRate, long userId, string updatedDate, string upDatedTime)
        {
            XElement modifiedSalesRateData = new XElement("ModifiedSalesRateData",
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
                                                 new XAttribute("UpdatedTime", upDatedTime));

            return modifiedSalesRateData;
        }
        /// <summary>
        /// Builds the Pendings request for bill adjustment. The root carries the account, the
        /// pending type as its integer value, and the currency, followed by one PendingsData child
        /// per branch. With isMultiBranches, every branch in
        /// LoginUserSession._userRequiredBranchesList is listed and branch is not read; otherwise
        /// only branch is used. An empty branch list gives no children.
        /// </summary>
        public XElement BillsAdjustmentInputsXElement(CommonMstData branch, CommonMstData account, PendingType pendingType, CommonMstData currency, bool isMultiBranches)
        {
            // account.Id and currency.Id are read directly, so both must be non-null. branch must
            // be non-null only when isMultiBranches is false.
            XElement pendingXElement = new XElement("Pendings", new XAttribute("AccountId", account.Id),
                                    new XAttribute("PendingTypeId", (int)pendingType),
                                    new XAttribute("CurrencyId", currency.Id));
            if (isMultiBranches)
            {
                // The session list must not be null when isMultiBranches is true, or the foreach
                // throws.
                foreach (UserRequiredBranchesData item in LoginUserSession._userRequiredBranchesList)
                {
                    pendingXElement.Add(new XElement("PendingsData", new XAttribute("BranchId", item.BranchId)));
                }
            }
            else
            {
                pendingXElement.Add(new XElement("PendingsData", new XAttribute("BranchId", branch.Id)));
            }
            return pendingXElement;
        }

        #region BillsAdjustmentInputsXElementForLCardNo
        /// <summary>
        /// Same request as BillsAdjustmentInputsXElement, but the root carries LCardNo from lCardNo
        /// in place of AccountId. The branch rules are the same, and currency must still be
        /// non-null.
        /// </summary>
        public XElement BillsAdjustmentInputsXElementForLCardNo(CommonMstData branch, CommonMstData account, PendingType pendingType, CommonMstData currency, bool isMultiBranches, string lCardNo)
        {
            XElement pendingXElement = new XElement("Pendings", 
                                    new XAttribute("PendingTypeId", (int)pendingType),new XAttribute("LCardNo",lCardNo),
                                    new XAttribute("CurrencyId", currency.Id));
            if (isMultiBranches)
            {
                foreach (UserRequiredBranchesData item in LoginUserSession._userRequiredBranchesList)
                {
                    pendingXElement.Add(new XElement("PendingsData", new XAttribute("BranchId", item.BranchId)));
                }
            }
            else
            {
                pendingXElement.Add(new XElement("PendingsData", new XAttribute("BranchId", branch.Id)));
            }
            return pendingXElement;
        }
        #endregion
        /// <summary>
        /// Builds one GiftVoucherBarcodesData row. issuedData is written as IssuedDate, and both
        /// date values are the caller's strings, written unchanged.
        /// </summary>
        public XElement GetGiftVoucherBarcodesXElement(int menuItemId, long transId, string giftVoucherNo, int rNo, long branchId, long giftVoucherId,
            int validity, string expiryDate, decimal inputQty, decimal outputQty, decimal value, string issuedData, string remarks)
        {
            XElement giftVouchers = new XElement("GiftVoucherBarcodesData",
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
                                                       new XAttribute("Remarks", remarks));
            return giftVouchers;
        }
        /// <summary>
        /// Formula evaluation for transaction grids. It has the same entry rules as
        /// AssignFormulaValues: ColumnType must exist, and the named property must exist on obj. It
        /// ignores the column type and child elements and evaluates only the bracketed Formula
        /// attribute, returning default decimal formatting. An absent, empty or invalid formula
        /// gives an empty string.
        /// </summary>
        public string AssignFormulaValuesForTransactions(XElement fXele, object obj, string name)
        {
            string strInput = string.Empty;
            string columnType = fXele.Attribute("ColumnType").Value;
            DateTime doubleInput = DateTime.Now;
            PropertyInfo property = obj.GetType().GetProperty(name);
            if (property != null)
            {
                if (property.Name.ToString().Equals(name))
                {
                    if (fXele != null)
                    {
                        if (fXele.Attribute("Formula") != null)
                        {
                            if (!string.IsNullOrEmpty(fXele.Attribute("Formula").Value))
                            {
                                List<string> lstDataValues = new List<string>();
                                bool returnResult = CheckGivenFormulaIsValidOrNot(fXele.Attribute("Formula").Value, obj, out lstDataValues);
                                if (returnResult)
                                {
                                    return GetFormulaValue(lstDataValues, obj);
                                }
                            }
                        }
                        else
                        {
                            string strFormula = (string)fXele.Attribute("Formula") ?? string.Empty;
                            PropertyInfo propfrmula = obj.GetType().GetProperty(strFormula);
                            if (!string.IsNullOrEmpty(strFormula) && propfrmula != null)
                            {
                                return obj.GetType().GetProperty(strFormula).GetValue(obj, null).ToString();
                            }
                        }
                    }
                }
            }
            return strInput;
        }
        #region  For Validating Menu
        /// <summary>
        /// Asks the database whether menuId is valid against givenMenuId. Only an exact "1" counts
        /// as valid; anything else, including null or empty, gives false.
        /// </summary>
        public bool IsValidMenu(int menuId, int givenMenuId)
        {
            bool isValid = false;
            XElement xmlData = new XElement("Menu",
                                              new XAttribute("MenuId", menuId),
                                              new XAttribute("GivenMenuId", givenMenuId));
            //Get reust from database.
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_MenuValidation.ToString(), xmlData, TransType.IsValidMenu.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                    isValid = true;
            }
            return isValid;
        }
        #endregion
        #region For Combining thea unique barcode data 
        /// <summary>
        /// Builds one CombinationData row keyed by barcode and storage bin. storageBinId is written
        /// as StorageBinId, mRP as MRP and uPLUG as UPLUG, and the values are written as given.
        /// </summary>
        public XElement CombiningTheUniqueBarcodeDataXElement(int menuItemId, int menuItemIds,long storageBinId, string barcode,long productId,long colorId,
            long sizeId, decimal pRate, decimal saleRate, decimal mRP, string expiryDate, decimal margin, decimal sDiscRate,long rackId ,string StyleNo, int uPLUG)
        {
            XElement combiningXel = new XElement("CombinationData",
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
                                                 
            return combiningXel;
        }
        #endregion

        /// <summary>
        /// FHeaderData
        /// </summary>
        public XElement GetFHeaderXElement(long transId, string date,long branchId,long accountId,long taxClassId,long voucherTypeId,
            long ExecutiveId, string refBillNo, string refBillDate,long copyVNoId, string remarks)
        {
            // Returns an FHeader root holding one FHeaderData child. Unlike most builders here it
            // has no MenuItemId, and its dates are strings written unchanged.
            XElement fHeaderXel = new XElement("FHeader", new XElement("FHeaderData", 
                                            new XAttribute("TransId",transId),
                                            new XAttribute("Date", date),
                                            new XAttribute("BranchId", branchId),
                                            new XAttribute("AccountId", accountId),
                                            new XAttribute("TaxClassId", taxClassId),
                                            new XAttribute("VoucherTypeId", voucherTypeId),
                                            new XAttribute("ExecutiveId", ExecutiveId),
                                            new XAttribute("RefBillNo", refBillNo),
                                            new XAttribute("RefBillDate", refBillDate),
                                            new XAttribute("CopyVNoId", copyVNoId),
                                            new XAttribute("Remarks", remarks)
                                            ));
            return fHeaderXel;
        }

        /// <summary>
        /// The shorter form that some screens call: without narration, tab and second-currency
        /// amounts, which are written as the other callers write them when they have none (empty, 0).
        /// </summary>
        public void AddLedgerDataXElement(XElement ledgerDataXElement, int menuItemId, long transId, int rno, string dateAsString, long branchId, long accountId, long contraAccountId, decimal debit, decimal credit, string narration = "")
        {
            // Goes through the full overload, so each call still appends the mirror row with
            // accounts and amounts swapped. Calls with ten or eleven arguments bind here, while
            // fourteen bind to the full form.
            AddLedgerDataXElement(ledgerDataXElement, menuItemId, transId, rno, dateAsString, branchId, accountId, contraAccountId, debit, credit, narration, 0, 0, 0);
        }

        /// <summary>
        /// The shorter form that some screens call: without bin, batch, serial number or tab, which
        /// are written as 0 and empty.
        /// </summary>
        public XElement GetStockLedgerDataXElement(int menuItemId, long transId, int rno, string dateAsString,
                long branchId, long locationId, long productId, decimal inputQty, decimal inputValue,
            decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId = 0, long batchId = 0, string serialNo = "")
        {
            // Forwards with TabId 0, so the inventory check and the NonInventoryData result apply
            // here too. A call with all sixteen arguments binds to this overload rather than the
            // full one, because C# prefers the candidate that needs no default filled in. The
            // seventeen-argument call here fits only the full overload, so it does not recurse.
            return GetStockLedgerDataXElement(menuItemId, transId, rno, dateAsString, branchId, locationId, productId, inputQty, inputValue,
                outputQty, outputValue, sizeId, colorId, bindId, batchId, serialNo, 0);
        }
    }
}
