/*
 * Turns imported jewellery opening-stock rows into the XML ledger, stock-ledger and
 * stock-valuation parts of a voucher, and loads a saved voucher's XML back into the view model.
 * The three builders each walk the same filtered body list and read branch, location, bin,
 * currency and exchange rate from the shared _headerData, so the header must be filled before they
 * run. The ledger builder also writes the chosen round-off account back into _headerData. The
 * filling side walks each data element's sections, sends each one by element name to its reader,
 * and then refreshes the matching totals. The PV path uses its own header reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        /// <summary>
        /// Builds the "Ledger" element in three passes: a group of postings for each body row, at
        /// most one round-off posting, then charges/deductions and payment postings that depend on
        /// the footer totals. Every posting goes through AddLedgerDataXElement, which appends to
        /// ledgerData, so the order of the calls is the order of the entries. The int argument just
        /// before the converted amounts is 0 for body and round-off entries, 1 for
        /// charges/deductions and 2 for payments.
        /// </summary>
        public System.Xml.Linq.XElement GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(System.Collections.Generic.List<JewelleryOpeningStockBodyData> filterList
            , System.Collections.Generic.List<PrivoLia.TransactionsModel.ChargesDeductionData> chargesDeductionsValidList
            , System.Collections.Generic.List<PrivoLia.TransactionsModel.PaymentsData> paymentsValidList)
        {
            // Root that each AddLedgerDataXElement call appends to; it is returned as is, so an
            // empty filterList with zero footer charges, deductions and payments gives an empty
            // Ledger element.
            System.Xml.Linq.XElement ledgerData = new System.Xml.Linq.XElement("Ledger");
            TalleTor.Helpers.VoucherDataHelper vouchersDataHelper = new TalleTor.Helpers.VoucherDataHelper();
            // Serial number shared by every posting of one body row; it is reset to 0 before the
            // charges and payments passes, so each pass numbers its rows from 1.
            int sno = 0;
            // Working variables reused across rows; each branch below assigns the ones it uses
            // before the call, so no account or amount carries over from a previous row.
            decimal entryRoundOff;
            long vatLedgerAccountId;
            decimal vatAmount;
            long stLedgerAccountId;
            decimal stAmount;
            decimal netAmount;
            long edCessAccountId;
            decimal edCessAmount;
            long shedCessAccountId;
            decimal shedCessAmount;
            long cstLedgerAccountId;
            decimal cstAmount;
            decimal totalNetAmount;
            long cessAccountId;
            decimal cessAmount;
            decimal debitInCC;
            decimal netInCC;
            // Each row posts its total and then one entry per non-zero tax, all with the same sno,
            // row date, party and line info, so a row's entries can be grouped by sno.
            foreach (JewelleryOpeningStockBodyData bodyData in filterList)
            {
                sno++;
                //NetAmount
                if (bodyData.TotalAmount != 0.00M)
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        bodyData.ContraAccount.Id,
                        bodyData.TotalAmount,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        bodyData.TotalAmount * _headerData.ExchangeRate,
                        0);
                // Zero taxes are skipped, so a row with no service tax writes no empty entry; a
                // non-zero tax goes into the same amount slot as the row total.
                if (bodyData.ST != 0.00M)
                {
                    // Uses the row's own ST account when its id is positive; 0 or a negative id
                    // falls back to the row's contra account, the same account that received the
                    // total.
                    stLedgerAccountId = 0L;
                    if (bodyData.STAccountId > 0)
                        stLedgerAccountId = bodyData.STAccountId;
                    else
                        stLedgerAccountId = bodyData.ContraAccount.Id;
                    // Converted value is the transaction-currency amount times the header exchange
                    // rate, e.g. ST 18.00 at rate 1.5 gives 27.00.
                    stAmount = bodyData.ST * _headerData.ExchangeRate;
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        stLedgerAccountId,
                        bodyData.ST,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        stAmount,
                        0);
                }
                // Same rule as ST: own account when its id is positive, else the row's contra
                // account, with the amount converted at the header rate.
                if (bodyData.EdCess != 0.00M)
                {
                    edCessAccountId = 0L;
                    if (bodyData.EdCessAccountId > 0)
                        edCessAccountId = bodyData.EdCessAccountId;
                    else
                        edCessAccountId = bodyData.ContraAccount.Id;
                    edCessAmount = bodyData.EdCess * _headerData.ExchangeRate;
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        edCessAccountId,
                        bodyData.EdCess,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        edCessAmount,
                        0);
                }
                // Same account fallback and conversion as the other row taxes.
                if (bodyData.SHEdCess != 0.00M)
                {
                    shedCessAccountId = 0L;
                    if (bodyData.SHEdCessAccountId > 0)
                        shedCessAccountId = bodyData.SHEdCessAccountId;
                    else
                        shedCessAccountId = bodyData.ContraAccount.Id;
                    shedCessAmount = bodyData.SHEdCess * _headerData.ExchangeRate;
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        shedCessAccountId,
                        bodyData.SHEdCess,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        shedCessAmount,
                        0);
                }
                // Same account fallback and conversion as the other row taxes.
                if (bodyData.Cess != 0.00M)
                {
                    cessAccountId = 0L;
                    if (bodyData.CessAccountId > 0)
                        cessAccountId = bodyData.CessAccountId;
                    else
                        cessAccountId = bodyData.ContraAccount.Id;
                    cessAmount = bodyData.Cess * _headerData.ExchangeRate;
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        cessAccountId,
                        bodyData.Cess,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        cessAmount,
                        0);
                }
                // VAT and CST share one entry per row. When both are non-zero, only VAT is posted.
                // CST is used only when VAT is zero. Example: VAT 5 and CST 3 post 5 to the VAT
                // account; VAT 0 and CST 3 post 3 to the CST account, or to the contra account
                // when no CST account id is set.
                if (bodyData.VAT != 0.00M || bodyData.CST != 0.00M)
                {
                    vatAmount = 0.00M;
                    netAmount = 0.00M;
                    vatLedgerAccountId = 0L;
                    if (bodyData.VAT != 0.00M)
                    {
                        if (bodyData.VATAccountId > 0)
                            vatLedgerAccountId = bodyData.VATAccountId;
                        else
                            vatLedgerAccountId = bodyData.ContraAccount.Id;
                        // vatAmount keeps the transaction-currency value and netAmount its
                        // converted value, matching the two amount positions in the call below.
                        vatAmount = bodyData.VAT;
                        netAmount = bodyData.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (bodyData.CSTAccountId > 0)
                            vatLedgerAccountId = bodyData.CSTAccountId;
                        else
                            vatLedgerAccountId = bodyData.ContraAccount.Id;
                        vatAmount = bodyData.CST;
                        netAmount = bodyData.CST * _headerData.ExchangeRate;
                    }
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        bodyData.DateAsString,
                        _headerData.Branch.Id,
                        bodyData.Party.Id,
                        vatLedgerAccountId,
                        vatAmount,
                        0.00M,
                        bodyData.LineInfo,
                        0,
                        netAmount,
                        0);
                }
            }
            // Total of the rows' Net values, rounded to a whole number with midpoints away from
            // zero. Example: 100.40 + 50.35 = 150.75 rounds to 151; 150.50 also rounds to 151;
            // 150.40 rounds to 150.
            entryRoundOff = System.Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // Difference between the rounded and the raw total: 151 - 150.75 = 0.25 (positive,
            // credit side), 150 - 150.40 = -0.40 (negative, debit side). A total that is already
            // whole gives zero, and no round-off entry is written.
            totalNetAmount = entryRoundOff - filterList.Sum(x => x.Net);
            if (totalNetAmount != decimal.Zero)
            {
                // Set RoundOff 
                PrivoLia.GeneralSettingsRoundoffSettingsData roundoffData = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
                // A setting of 1 posts round-off to the configured purchase round-off account; any
                // other value uses the first row's contra account. The choice is stored in
                // _headerData.RoundoffAccount and stays there after this call.
                if (roundoffData.DoNotPostToPurchaseAccount == 1)
                    _headerData.RoundoffAccount = roundoffData.PurchaseRoundoffAccount.BaseData;
                else
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                // Only one side is non-zero per call; the other side and its converted amount stay
                // at zero.
                decimal debit = decimal.Zero, credit = decimal.Zero;
                debitInCC = decimal.Zero;
                netInCC = decimal.Zero;
                // Which side is used depends on the sign of totalNetAmount computed here. The
                // debit side uses Math.Abs and so is always positive.
                if (totalNetAmount < decimal.Zero)
                {
                    debit = Math.Abs(totalNetAmount);
                    debitInCC = Math.Abs(debit * _headerData.ExchangeRate);
                }
                else
                {
                    // Example: a difference of 0.25 at exchange rate 80 gives credit 0.25 and
                    // netInCC 20.00, with debit and debitInCC left at 0.
                    credit = totalNetAmount;
                    netInCC = Math.Abs(credit * _headerData.ExchangeRate);
                }
                // A single round-off entry with sno fixed at 1, empty line info and the first
                // row's date and party. An empty list sums to zero and never reaches this point,
                // so filterList[0] always exists here.
                vouchersDataHelper.AddLedgerDataXElement(
                    ledgerData,
                    _menuItemId,
                    _transId,
                    1,
                    filterList[0].DateAsString,
                    _headerData.Branch.Id,
                    filterList[0].Party.Id,
                    _headerData.RoundoffAccount.Id,
                    credit,
                    debit,
                    string.Empty,
                    0,
                    netInCC,
                    debitInCC);
            }
            // Depends on the footer totals, not on the list: when both footer totals are zero, the
            // charges list is not read even if it has rows. filterList[0] supplies the date and
            // party for every entry in this pass, so the pass needs at least one body row.
            if (_footerData.Charges != 0.00M ||
                _footerData.Deductions != 0.00M)
            {
                // Charge rows are numbered from 1 again, separately from the body rows.
                sno = 0;
                foreach (PrivoLia.TransactionsModel.ChargesDeductionData data in chargesDeductionsValidList)
                {
                    sno++;
                    //VAT
                    if (data.VAT != 0.00M)
                    {
                        // Charge taxes fall back to the charge row's own Account, not to a body
                        // contra account.
                        vatLedgerAccountId = 0L;
                        if (data.VATAccountId > 0)
                            vatLedgerAccountId = data.VATAccountId;
                        else
                            vatLedgerAccountId = data.Account.Id;
                        // Charge entries pass the tax value itself as the converted amount,
                        // without multiplying by the exchange rate as the body entries do.
                        vouchersDataHelper.AddLedgerDataXElement(
                            ledgerData,
                            _menuItemId,
                            _transId,
                            sno,
                            filterList[0].DateAsString,
                            _headerData.Branch.Id,
                            filterList[0].Party.Id,
                            vatLedgerAccountId,
                            data.VAT,
                            0.00M,
                            data.LineInfo,
                            1,
                            data.VAT,
                            0
                            );
                    }
                    //ST
                    if (data.ST != 0.00M)
                    {
                        // Same fallback as VAT: the charge's ST account when its id is positive,
                        // else the charge account.
                        stLedgerAccountId = 0L;
                        if (data.STAccountId > 0)
                            stLedgerAccountId = data.STAccountId;
                        else
                            stLedgerAccountId = data.Account.Id;
                        vouchersDataHelper.AddLedgerDataXElement(
                            ledgerData,
                            _menuItemId,
                            _transId,
                            sno,
                            filterList[0].DateAsString,
                            _headerData.Branch.Id,
                            filterList[0].Party.Id,
                            stLedgerAccountId,
                            data.ST,
                            0.00M,
                            data.LineInfo,
                            1,
                            data.ST,
                            0
                            );
                    }
                    //Cess
                    if (data.Cess != 0.00M)
                    {
                        // Same fallback as VAT for cess on a charge row.
                        cessAccountId = 0L;
                        if (data.CessAccountId > 0)
                            cessAccountId = data.CessAccountId;
                        else
                            cessAccountId = data.Account.Id;
                        vouchersDataHelper.AddLedgerDataXElement(
                            ledgerData,
                            _menuItemId,
                            _transId,
                            sno,
                            filterList[0].DateAsString,
                            _headerData.Branch.Id,
                            filterList[0].Party.Id,
                            cessAccountId,
                            data.Cess,
                            0.00M,
                            data.LineInfo,
                            1,
                            data.Cess,
                            0
                            );
                    }
                    //CST
                    if (data.CST != 0.00M)
                    {
                        // Same fallback as VAT for CST on a charge row; unlike the body rows, VAT
                        // and CST here can both produce entries for the same row.
                        cstLedgerAccountId = 0L;
                        if (data.CSTAccountId > 0)
                            cstLedgerAccountId = data.CSTAccountId;
                        else
                            cstLedgerAccountId = data.Account.Id;

                        vouchersDataHelper.AddLedgerDataXElement(
                            ledgerData,
                            _menuItemId,
                            _transId,
                            sno,
                            filterList[0].DateAsString,
                            _headerData.Branch.Id,
                            filterList[0].Party.Id,
                            cstLedgerAccountId,
                            data.CST,
                            0.00M,
                            data.LineInfo,
                            1,
                            data.CST,
                            0
                            );
                    }
                    //Charges&Deductions
                    if (data.Charges != 0.00M ||
                        data.Deductions != 0.00M)
                    {
                        // One entry carries both sides: Charges in the first amount position and
                        // Deductions in the second, each with the row's own converted value rather
                        // than one computed here. A row with taxes but zero charges and deductions
                        // writes its tax entries and skips this one.
                        vouchersDataHelper.AddLedgerDataXElement(
                            ledgerData,
                            _menuItemId,
                            _transId,
                            sno,
                            filterList[0].DateAsString,
                            _headerData.Branch.Id,
                            filterList[0].Party.Id,
                            data.Account.Id,
                            data.Charges,
                            data.Deductions,
                            data.LineInfo,
                            1,
                            data.ChargesInCC,
                            data.DeductionsInCC
                            );
                    }

                }
            }
            // Also depends on the footer total; a zero Payments total leaves paymentsValidList
            // unread.
            if (_footerData.Payments != 0.00M)
            {
                // Payment rows are numbered from 1, separately from body and charge rows.
                sno = 0;
                foreach (TransactionsModel.PaymentsData data in paymentsValidList)
                {
                    sno++;
                    // Payments fill the second amount position, the one the round-off call uses
                    // for debit, and leave the first at zero. The converted value comes from each
                    // payment's own AmountInCC.
                    vouchersDataHelper.AddLedgerDataXElement(
                        ledgerData,
                        _menuItemId,
                        _transId,
                        sno,
                        filterList[0].DateAsString,
                        _headerData.Branch.Id,
                        filterList[0].Party.Id,
                        data.Account.Id,
                        0.00M,
                        data.Amount,
                        data.LineInfo,
                        2,
                        0.00M,
                        data.AmountInCC
                        );
                }
            }
            return ledgerData;
        }
        /// <summary>
        /// Builds the "StockLedger" element with one entry per body row, numbered from 1 in list
        /// order.
        /// </summary>
        public System.Xml.Linq.XElement GetStockLedgerDataXElementRowWiseForOutputForImport(System.Collections.Generic.List<JewelleryOpeningStockBodyData> filterList)
        {
            System.Xml.Linq.XElement stockLedgerXele = new System.Xml.Linq.XElement("StockLedger");
            TalleTor.Helpers.VoucherDataHelper vouchersDataHelper = new TalleTor.Helpers.VoucherDataHelper();
            int sno = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                sno++;
                // Besides product, size and colour, only QtyInBase and TotalAmount come from the
                // row, and the two amounts before them are zero. The date comes from the row,
                // while branch, location and bin come from the header, so every row of one import
                // goes to the same bin.
                System.Xml.Linq.XElement _stockLedgerXele = vouchersDataHelper.GetStockLedgerDataXElement(
                    _menuItemId,
                    _transId,
                    sno,
                    data.DateAsString,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    data.Product.Id,
                    0.00M,
                    0.00M,
                    data.QtyInBase,
                    data.TotalAmount,
                    data.Size.Id,
                    data.Color.Id,
                    _headerData.StorageBin.Id,
                    0L,
                    string.Empty,
                    0);
                // GetStockLedgerDataXElement returns a new element instead of appending it, so it
                // is added here; without this line the result stays empty.
                stockLedgerXele.Add(_stockLedgerXele);
            }
            return stockLedgerXele;
        }
        /// <summary>
        /// Builds the "StockValuation" element with one entry per body row, numbered from 1 in list
        /// order.
        /// </summary>
        public System.Xml.Linq.XElement GetStockValuationDataXElementRowWiseForOutputForImport(System.Collections.Generic.List<JewelleryOpeningStockBodyData> filterList)
        {
            System.Xml.Linq.XElement stockValuationXele = new System.Xml.Linq.XElement("StockValuation");
            TalleTor.Helpers.VoucherDataHelper vouchersDataHelper = new TalleTor.Helpers.VoucherDataHelper();
            int sno = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                sno++;
                // Uses the header date rather than each row's date. It stores the total in
                // transaction currency and its value at the header rate, e.g. 1000.00 at rate 0.5
                // gives 500.00, along with the currency id and the rate itself.
                System.Xml.Linq.XElement _stockValuationXele = vouchersDataHelper.GetStockValuationDataXElement(
                    _menuItemId,
                    _transId,
                    sno,
                    _headerData.DateAsString,
                    _headerData.StorageBin.Id,
                    data.Product.Id,
                    0.00M,
                    0.00M,
                    0.00M,
                    data.QtyInBase,
                    data.TotalAmount,
                    data.TotalAmount * _headerData.ExchangeRate,
                    _headerData.Currency.Id,
                    _headerData.ExchangeRate,
                    0);
                // The helper returns the element, so it must be added here, as in the stock ledger
                // builder.
                stockValuationXele.Add(_stockValuationXele);
            }
            return stockValuationXele;
        }
        #region FillValuesToInvoice

        /// <summary>
        /// Entry point for loading a saved voucher; it passes its arguments unchanged to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(
            System.Xml.Linq.XElement editedDataXEle,
            bool requiredClear,
            bool editMode
            )
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        /// <summary>
        /// Each child of editedDataXEle is one data element, and its children are sections matched
        /// by exact element name: Header, Products, ChargesDeductions, Summary, Accounts,
        /// BillsAdjusment, StoneDetails and Pendings. Any other name is ignored. Sections are
        /// handled in document order, and each reader is followed by its summary update, so totals
        /// match the rows just loaded. Summary and StoneDetails sections are matched but not read.
        /// </summary>
        public void FillingValuesForServer(
            System.Xml.Linq.XElement editedDataXEle,
            bool requiredClear,
            bool editMode
            )
        {
            //Loop through all the Data Xelements
            foreach (System.Xml.Linq.XElement dataXEle in editedDataXEle.Elements())
            {
                //Bodydata Xelement 
                System.Xml.Linq.XElement CostCentreDataXEle = new System.Xml.Linq.XElement("Data");
                // Loop through Header,Body,
                // 2=>ChargesDeductions,3=>Summary,4=>Payments,5=>BillsAdjust,
                // 6=>StoneDetails,7=>Pendings  ]
                foreach (System.Xml.Linq.XElement dataDivisionEle in dataXEle.Elements())
                {
                    //Header
                    if (dataDivisionEle.Name.ToString() == "Header")
                    {
                        // The header is read only when requiredClear is true. Otherwise the
                        // current header stays, and the other sections are loaded against it.
                        if (requiredClear)
                            HeaderFillingValues(dataDivisionEle, editMode);
                    }
                    //Body
                    else if (dataDivisionEle.Name.ToString() == "Products")
                    {
                        // Production returns use their own body reader. Both readers get the fresh
                        // cost-centre element made for this data element and the NONE pending
                        // type. Footer totals are recomputed right after the rows are loaded.
                        if (_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PRODUCTION_RETURN))
                        {
                            BodyFillingValuesForPR(dataDivisionEle, CostCentreDataXEle, requiredClear, TalleTor.LandevelEnums.PendingType.NONE);
                            UpdateFooterData();
                        }
                        else
                        {
                            BodyFillingValues(dataDivisionEle, CostCentreDataXEle, requiredClear, TalleTor.LandevelEnums.PendingType.NONE, true);
                            UpdateFooterData();
                        }
                    }
                    //ChargesDeductions
                    else if (dataDivisionEle.Name.ToString() == "ChargesDeductions")
                    {
                        // Charge and deduction rows are loaded first, and then their summary is
                        // recomputed from them.
                        ChargesDeductionsFillingValues(dataDivisionEle);
                        UpdateChargedDeductionsSummary();
                    }
                    //Summary
                    else if (dataDivisionEle.Name.ToString() == "Summary")
                    {
                    }
                    //Payments
                    else if (dataDivisionEle.Name.ToString() == "Accounts")
                    {
                        // The "Accounts" section holds the payment rows; the payments summary is
                        // refreshed after they are loaded.
                        PaymentsDataFillingProcess(dataDivisionEle);
                        UpdatePaymentsSummary();
                    }
                    else if (dataDivisionEle.Name.ToString() == "BillsAdjusment")
                    {
                        // Bills adjustments are loaded and then summarised; the element name must
                        // match "BillsAdjusment" exactly as written here.
                        BillsAdjustmentFillingValues(dataDivisionEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    //Stone Details
                    else if (dataDivisionEle.Name.ToString() == "StoneDetails")
                    {
                    }
                    //Pendings
                    else if (dataDivisionEle.Name.ToString() == "Pendings")
                    {
                        // Pending ids are taken only in edit mode; in any other mode the Pendings
                        // section is matched but not read.
                        if (editMode)
                            FillingPendingIdForEdit(dataDivisionEle);
                    }
                }
            }
        }
        /// <summary>
        /// Entry point for the PV path; it passes its arguments unchanged to
        /// FillingValuesForServerForPV.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForPV(
             System.Xml.Linq.XElement editedDataXEle,
             bool requiredClear,
             bool editMode
             )
        {
            FillingValuesForServerForPV(editedDataXEle, requiredClear, editMode);
        }
        /// <summary>
        /// Same section dispatch as FillingValuesForServer, except that the header goes through
        /// HeaderFillingValuesForPV and Products always go through BodyFillingValues, whatever the
        /// menu item.
        /// </summary>
        public void FillingValuesForServerForPV(
            System.Xml.Linq.XElement editedDataXEle,
            bool requiredClear,
            bool editMode
            )
        {
            //Loop through all the Data Xelements
            foreach (System.Xml.Linq.XElement dataXEle in editedDataXEle.Elements())
            {
           
                //Bodydata Xelement 
                System.Xml.Linq.XElement CostCentreDataXEle = new System.Xml.Linq.XElement("Data");
                // Loop through Header,Body,
                // 2=>ChargesDeductions,3=>Summary,4=>Payments,5=>BillsAdjust,
                // 6=>StoneDetails,7=>Pendings  ]
                foreach (System.Xml.Linq.XElement dataDivisionEle in dataXEle.Elements())
                {
                    //Header
                    if (dataDivisionEle.Name.ToString() == "Header")
                    {
                        // As in the non-PV path, the header is read only when requiredClear is
                        // true.
                        if (requiredClear)
                            HeaderFillingValuesForPV(dataDivisionEle, editMode);
                    }
                    //Body
                    else if (dataDivisionEle.Name.ToString() == "Products")
                    {
                        // The body is read, then the footer totals are recomputed from the loaded
                        // rows.
                        BodyFillingValues(dataDivisionEle, CostCentreDataXEle, requiredClear, TalleTor.LandevelEnums.PendingType.NONE, true);
                        UpdateFooterData();
                    }

                    //ChargesDeductions
                    else if (dataDivisionEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataDivisionEle);
                        UpdateChargedDeductionsSummary();
                    }
                    //Summary
                    else if (dataDivisionEle.Name.ToString() == "Summary")
                    {
                    }
                    //Payments
                    else if (dataDivisionEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(dataDivisionEle);
                        UpdatePaymentsSummary();
                    }
                    else if (dataDivisionEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(dataDivisionEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    //Stone Details
                    else if (dataDivisionEle.Name.ToString() == "StoneDetails")
                    {
                    }
                    //Pendings
                    else if (dataDivisionEle.Name.ToString() == "Pendings")
                    {
                        if (editMode)
                            FillingPendingIdForEdit(dataDivisionEle);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the shared _bodyDataSource before walking the element's rows, so calling it
        /// removes any body rows already loaded.
        /// </summary>
        private void StoneDetailsDataFillingProcess(
            System.Xml.Linq.XElement StoneDetailsXEle
            )
        {
            _bodyDataSource.Clear();
            int sno = 0;
            foreach (System.Xml.Linq.XElement dataRowEle in StoneDetailsXEle.Elements())
            {
                sno++;
                // For StoneDetailsData
                if (dataRowEle.Name.ToString() == "StoneDetailsData")
                {
                    JewelleryOpeningStockBodyData bodyData = new JewelleryOpeningStockBodyData(this);
                    
                }
            }
        }
        /// <summary>
        /// Reads the header element's children into _headerData. Each child overwrites the same
        /// fields, so with several children the last one's values stand. Attributes read through
        /// .Value without a null check must be present, or a NullReferenceException is thrown.
        /// </summary>
        public void HeaderFillingValuesForPV(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            foreach (System.Xml.Linq.XElement ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the stored TransId and Date are kept. Otherwise TransId is
                    // reset to 0 and the date to the current time, so the loaded values are not
                    // tied to the stored voucher's id.
                    _transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0L;
                    _headerData.Date = DateTime.Now;
                }
                // Branch and party are looked up by id in the database and then passed through
                // ValidateWithGivenIdAndList against the lists this view model offers.
                PrivoLia.CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                _headerData.Location = lh.GetCommonMstData(ele.Attribute("LocationId").Value);
                PrivoLia.CommonMstData partyData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyData, PartyList);

                // DueDate, and the other dates and the exchange rate below, are parsed with
                // Convert, which follows the current culture's format.
                _headerData.DueDate = Convert.ToDateTime(ele.Attribute("DueDate").Value);
                long contraAccountId = Convert.ToInt64(ele.Attribute("ContraAccountId").Value);
                if (ele.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = ele.Attribute("TransactedUser").Value;
                }
                // A contra account id of 0 or less leaves the current contra account unchanged.
                if (contraAccountId > 0)
                {
                    PrivoLia.CommonMstData contraAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccountData, ContraAccountList);
                }
                // BinId is optional; without it the header keeps its previous storage bin, which
                // the stock builders then use.
                if (ele.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(ele.Attribute("BinId").Value);
                }
                if (ele.Attribute("ProjectId") != null) ;
                if (ele.Attribute("AreaId") != null) ;
                if (ele.Attribute("BeatId") != null) ;
                if (ele.Attribute("ServiceTaxAccountId") != null)
                {
                    PrivoLia.CommonMstData STAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ServiceTaxAccountId").Value);
                }
                if (ele.Attribute("VATAccountId") != null)
                {
                    PrivoLia.CommonMstData VATAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("VATAccountId").Value);
                }
                if (ele.Attribute("CSTAccountId") != null)
                {
                    PrivoLia.CommonMstData CSTAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("CSTAccountId").Value);
                }
                if (ele.Attribute("RoundoffAccountId") != null)
                {
                    PrivoLia.CommonMstData roundoffData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("RoundoffAccountId").Value);
                }
                // Tax class is set only when the attribute exists; otherwise the previous value
                // stays.
                if (ele.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(ele.Attribute("TaxClassId").Value);
                }
                if (ele.Attribute("TaxTypeId") != null) ;
                // PriceListId, TransporterId, VoucherTypeId and ExecutiveId are required
                // attributes and are read without a null check.
                _headerData.PriceList = lh.GetCommonMstData(ele.Attribute("PriceListId").Value);
                if (ele.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(ele.Attribute("AgentId").Value);
                }
                _headerData.Transporter = lh.GetCommonMstData(ele.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(ele.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                // Cost centre is optional and keeps its previous value when the attribute is
                // absent.
                if (ele.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(ele.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = ele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(ele.Attribute("RefBillDate").Value);
                // LR number, LR date, broker, waybill, vehicle and driver are each optional; an
                // absent attribute leaves the earlier value in place.
                if (ele.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = ele.Attribute("LRNo").Value;
                }
                if (ele.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(ele.Attribute("LRDate").Value);
                }
                if (ele.Attribute("Broker") != null)
                {
                    _headerData.Broker = ele.Attribute("Broker").Value;
                }
                if (ele.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = ele.Attribute("Waybill").Value;
                }
                if (ele.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = ele.Attribute("Vehicle").Value;
                }
                if (ele.Attribute("Driver") != null)
                {
                    _headerData.Driver = ele.Attribute("Driver").Value;
                }
                _headerData.Remarks = ele.Attribute("Remarks").Value;
                _headerData.Currency = lh.GetCommonMstData(ele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(ele.Attribute("ExchangeRateTypeId").Value);
                // This rate is the one the ledger and valuation builders multiply by, so it must
                // be loaded before they run.
                _headerData.ExchangeRate = Convert.ToDecimal(ele.Attribute("ExchangeRate").Value);

            }
        }
        /// <summary>
        /// Same header reading as HeaderFillingValuesForPV, plus the Account field, the bin id kept
        /// for editing, the tax accounts, the Inclusive flag from OrderVNoId and the MRV number.
        /// </summary>
        public void HeaderFillingValues(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            foreach (System.Xml.Linq.XElement ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0L;
                    _headerData.Date = DateTime.Now;
                }
                PrivoLia.CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);
                _headerData.Location = lh.GetCommonMstData(ele.Attribute("LocationId").Value);
                // AccountId is used twice: it is checked against AccountList for Account and
                // against PartyList for Party, so both fields come from the same id.
                PrivoLia.CommonMstData accountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("AccountId").Value);
                _headerData.Account = lh.ValidateWithGivenIdAndList(accountData, AccountList);
                PrivoLia.CommonMstData partyData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(partyData, PartyList);

                _headerData.DueDate = Convert.ToDateTime(ele.Attribute("DueDate").Value);
                long contraAccountId = Convert.ToInt64(ele.Attribute("ContraAccountId").Value);
                if (ele.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = ele.Attribute("TransactedUser").Value;
                }
                if (contraAccountId > 0)
                {
                    PrivoLia.CommonMstData contraAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccountData, ContraAccountList);
                }
                if (ele.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(ele.Attribute("BinId").Value);
                    // EditBinId records the loaded bin's id next to StorageBin.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (ele.Attribute("ProjectId") != null) ;
                if (ele.Attribute("AreaId") != null) ;
                if (ele.Attribute("BeatId") != null) ;
                if (ele.Attribute("ServiceTaxAccountId") != null)
                {
                    PrivoLia.CommonMstData STAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ServiceTaxAccountId").Value);
                    // Service tax, VAT and CST accounts are each checked against TaxClassList and
                    // set only when their attribute is present.
                    _headerData.STAccount = lh.ValidateWithGivenIdAndList(STAccountData, TaxClassList);
                }
                if (ele.Attribute("VATAccountId") != null)
                {
                    PrivoLia.CommonMstData VATAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("VATAccountId").Value);
                    _headerData.VATAccount = lh.ValidateWithGivenIdAndList(VATAccountData, TaxClassList);
                }
                if (ele.Attribute("CSTAccountId") != null)
                {
                    PrivoLia.CommonMstData CSTAccountData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("CSTAccountId").Value);
                    _headerData.CSTAccount = lh.ValidateWithGivenIdAndList(CSTAccountData, TaxClassList);
                }
                if (ele.Attribute("RoundoffAccountId") != null)
                {
                    PrivoLia.CommonMstData roundoffData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("RoundoffAccountId").Value);
                }
                if (ele.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(ele.Attribute("TaxClassId").Value);
                }
                if (ele.Attribute("TaxTypeId") != null) ;
                _headerData.PriceList = lh.GetCommonMstData(ele.Attribute("PriceListId").Value);
                if (ele.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(ele.Attribute("AgentId").Value);
                }
                _headerData.Transporter = lh.GetCommonMstData(ele.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(ele.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                if (ele.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(ele.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = ele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(ele.Attribute("RefBillDate").Value);
                if (ele.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = ele.Attribute("LRNo").Value;
                }
                if (ele.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(ele.Attribute("LRDate").Value);
                }
                if (ele.Attribute("OrderVNoId") != null)
                {
                    // Inclusive is true for a positive OrderVNoId, e.g. 42, and false for 0 or a
                    // negative value. Without the attribute it keeps its previous value.
                    if (Convert.ToInt64(ele.Attribute("OrderVNoId").Value) > 0)
                        _headerData.Inclusive = true;
                    else
                        _headerData.Inclusive = false;
                }
                if (ele.Attribute("Broker") != null)
                {
                    _headerData.Broker = ele.Attribute("Broker").Value;
                }
                if (ele.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = ele.Attribute("Waybill").Value;
                }
                if (ele.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = ele.Attribute("Vehicle").Value;
                }
                if (ele.Attribute("Driver") != null)
                {
                    _headerData.Driver = ele.Attribute("Driver").Value;
                }
                _headerData.Remarks = ele.Attribute("Remarks").Value;
                if (ele.Attribute("MRVNoId") != null)
                {
                    // The MRV number is stored as the raw attribute string, with no lookup or
                    // parsing.
                    _headerData.MrVNo = ele.Attribute("MRVNoId").Value;
                }
                // Currency, exchange-rate type and rate are required here, as in the PV reader.
                _headerData.Currency = lh.GetCommonMstData(ele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(ele.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(ele.Attribute("ExchangeRate").Value);

            }
        }
        #endregion



    }
}
