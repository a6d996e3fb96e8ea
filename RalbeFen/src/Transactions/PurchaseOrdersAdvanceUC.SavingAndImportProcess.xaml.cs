/*
 * Saves purchase vouchers from this control and builds the XML that the database insert receives.
 * SaveTransactionProcess is the entry point: it takes the update path in edit mode, or
 * TransSaveProcess for a new save, and then resets or refreshes the screen when the result is
 * positive. A new save takes one of two routes, chosen by the header's Import flag: SaveMechanism
 * writes one voucher, and the import route splits the body into one voucher per bill key and saves
 * each one through SavingTransactionsProcess. Both routes send a "Trans" element to
 * spAdvancedVoucherHDR as an Insert and parse the returned text into voucherNo. They share the
 * view model and the fields voucherNo, _voucherSeries, barcodeInstNo, pluMaxInstNo and editMode.
 */
using System.Linq;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
namespace RalbeFen.Transactions {
    public partial class PurchaseOrdersAdvanceUC : UserControl,ITransaction {
        #region AccountingBarcodes XElements
        /// <summary>
        /// Builds one AccountingBarcodes child for each RMA entry of each body row whose product
        /// passes the barcode-type check. The serial number sino keeps counting across rows, so two
        /// rows with 2 and 3 serials give children numbered 1 to 5.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForPurhaseVouchersForEdit()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xEle = new XElement("AccountingBarcodes");
            // recCount only limits how many rows are visited here. The row number written for each
            // child is bData.RNo.
            int recCount = 0, sino = 0;
            foreach (PurchaseVouchersBodyData bData in _viewModel._bodyDataSource)
            {
                // Visits only the first Count - 1 rows, so the final row is left out. With 3 rows,
                // recCount goes 0→1 and 1→2, and the third test (2 < 2) fails. With 0 or 1 rows,
                // nothing is visited.
                if (recCount < _viewModel._bodyDataSource.Count - 1)
                {
                    recCount++;
                    // checking the product has serial or manual barcode
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    // The base unit data of the product supplies IsSerialNoProduct, which the
                    // barcode-type check needs.
                    MstBaseUnitData baseUnitData = mph.GetMstBaseUnitDataByGivenId(bData.Product.Id);
                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rItem in bData.RMADataSource)
                        {
                            sino++;
                            // Passes the free quantity together with the ordered quantity (Qty +
                            // FreeQty) to GetRMAQty, and uses SalesRateInCC as the sales rate. The
                            // three trailing zeros are passed as fixed values.
                            XElement xEleAccountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _viewModel._transId, sino, bData.RNo, 
                                _viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.TransitBin.Id, rItem.SerialNo,
                                bData.Product.Id, bData.Color.Id, bData.Size.Id, bData.Brand.Id, bData.Category.Id, bData.SubCategory.Id, 0, _viewModel.GetRMAQty(bData.IsUnique, bData.Qty + bData.FreeQty, bData.Product),
                                0, bData.Rate, bData.ConsignmentNo, bData.PartNo2, bData.PRate, bData.RatioWithVAT, bData.RatioWithoutVAT, bData.SalesRateInCC, 
                                _viewModel._headerData.Currency.Id, _viewModel._headerData.CostingExchangeRate, bData.ExpiryDateAsString, bData.MRP, bData.Type.Id, 
                                bData.SubType.Id, bData.Style.Id, bData.Variant.Id, bData.MarginPercentage, bData.SaleDiscPercentage, bData.Rack.Id, bData.StyleNo, 0, 0, 0);
                            xEle.Add(xEleAccountingBarcodes);
                        }
                    }
                }
            }
            return xEle;
        }
        #endregion
        #region Saving Process
        /// <summary>
        /// Returns the save or update result. Any positive value counts as success and starts the
        /// barcode printing and the screen reset that follow.
        /// </summary>
        private int SaveTransactionProcess()
        {
            // The pending id is fetched again for the current header branch before every save or
            // update, so it follows any change of branch on the header.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (!editMode) { result = TransSaveProcess(); }
            else { result = TransUpdateProcess(false); }
            // A zero result leaves the grid, the ids and edit mode as they were, so the user can
            // correct the values and save again.
            if (result > 0)
            {
                #region Barcode File Generation And Printing
                // Barcode files are generated and printed from the body rows only after the
                // database call has succeeded.
                if (isBarcodeGenerate)
                {
                    PrintHelper ph = new PrintHelper();
                    ph.BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }
                #endregion
                // A transaction raised against another document is reloaded through
                // RefreshTransaction instead of being cleared.
                if (isAgainstTransaction)
                {
                    RefreshTransaction();
                }
                else
                {
                    ClearingTheTransactionValues();
                    _viewModel.UpdateFooterData();
                    _viewModel.UpdateSummaryValues();
                    // Setting _transId back to 0 and editMode back to false makes the next save a
                    // new insert and not an update.
                    _viewModel._transId = 0;
                    _viewModel._importCostsDataSource.Clear();
                    _viewModel._allocatedCostsDataSource.Clear();
                    _viewModel.UpdateAllocatedCostsSummaryData();
                    editMode = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns 1 or 0 for a manual save, the converted bool from ImportSaveProcess for an
        /// import, and 0 for any other Import value.
        /// </summary>
        private int TransSaveProcess()
        {
            int result = 0;
            // Runs the grid's row-edit-ending logic with a null argument first, so a row still
            // being edited is committed into the body collection before it is validated or saved.
            dgBodyRowEditEndingProcess(dgBody, null);
            // Import 0 saves the whole grid as one voucher. Import 1 splits the grid into several
            // vouchers by bill key.
            if (_viewModel._headerData.Import == 0)
                result = Convert.ToInt32(SaveMechanism());
            else if (_viewModel._headerData.Import == 1)
            {
                #region Barcode Auto Gen purpose
                // Barcodes are added before validation, so the checks below see the RMA entries
                // generated for the rows.
                if (LoginUserOptions.EnableRMA)
                {
                    GetBarcodesForAccountModule();
                }
                // Part numbers are generated only when both RMA and SM are enabled. The helper's
                // PLU counter is copied so that GetXElementForSave can add a PLU max element
                // later.
                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
                {
                    abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                    pluMaxInstNo = abh.pluMaxInstNo;
                }
                #endregion
                // Shows no success message when validation fails, because result stays 0.
                if (ImportValidation())
                {
                    result = Convert.ToInt32(ImportSaveProcess(false));
                    if (result > 0)
                    {
                        // On an import, LastVNo holds the voucher number of the last group saved,
                        // and only that number is displayed.
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                        msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }
            return result;
        }
        #endregion
        #region Save Mechanism
        /// <summary>
        /// Returns true only when every check passes and the stored procedure returns a positive
        /// number that parses as an integer. The parsed number is kept in the voucherNo field.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;
            #region Barcode Auto Gen purpose
            // Runs the same barcode and part-number generation as the import path, before the
            // transaction is validated.
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }
            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }
            #endregion
            if (ValidTransaction())
            {
                // The second argument is passed as 0, the same value the import path uses for each
                // group.
                if (ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, 0))
                {
                    // The automatic bill adjustment runs only when no adjustment has been entered.
                    // A sum of 0 over _billsAdjustmentsDataSource means, for example, that an
                    // entry of 0 + 0 triggers it, while any non-zero total skips it.
                    if (LoginUserOptions.EnableAutoPurchaseBillsAdjustment)
                    {
                        decimal sum = _viewModel._billsAdjustmentsDataSource.Sum(x => x.Adjustments);
                        if (sum == 0)
                        {  //AutoProcess in advance bill against
                            AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled();
                        }
                    }
                    // The new transaction id is the current id for the branch plus one.
                    // GetXElementForSave reads it when it builds the XML.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                    XElement saveXEle = GetXElementForSave();
                    // The insert returns its outcome as text, and the code reads that text as the
                    // new voucher number.
                    string saveResult = dch.GetResultFromDataBase(SPName.spAdvancedVoucherHDR.ToString(), saveXEle, TransType.Insert.ToString());
                    // If the text does not parse, TryParse sets voucherNo to 0, and the else
                    // branch below reports the error.
                    result = int.TryParse(saveResult, out voucherNo);
                    if (result && voucherNo > 0)
                    {
                        // The voucher number is shown with its series characters. _fmData keeps
                        // the raw series and number, which are used later as the last saved
                        // voucher.
                        _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;
                        // An SMS is sent only after a successful insert, using the form, header
                        // and footer data.
                        if (sendSMS)
                        {
                            SMSHelper sh = new SMSHelper();
                            sh.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    else
                    {
                        result = false;
                        msh.MessageBox(MessageType.Error, "Please Check The Entered Values.");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Adds barcodes through the helper and moves barcodeInstNo forward. The field never goes
        /// below its earlier value: if it was 40 and the helper reports 35, it stays 40. If the
        /// helper reports 45, it becomes 45.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool result = true;
            result = abh.AddingBarcodesAtSavingForAccountPurchaseVouchers(_viewModel, editMode);
            int beforeBarcodeInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < beforeBarcodeInstNo)
                barcodeInstNo = beforeBarcodeInstNo;
            return result;
        }
        #endregion
        #region ImportProcess
        /// <summary>
        /// Checks run in order (header, then body, then duplicate products), and the first failure
        /// stops the rest. The header and duplicate failures show their messages here, while body
        /// failures are handled inside ImportBodyValidation.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    // True from DoNotAllowDuplicateProducts means the body passes, so only a false
                    // result shows the duplicate message.
                    if (_viewModel.DoNotAllowDuplicateProducts())
                        return true;
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else
                    return false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }
        /// <summary>
        /// Needs more than one row, because the final row of the collection is never checked. With
        /// 4 rows, rows 1 to 3 are checked. The method returns false at the first row that fails.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool result = false;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int recCount = 0;
                foreach (PurchaseVouchersBodyData bData in _viewModel._bodyDataSource)
                {
                    recCount++;
                    // recCount is increased before the test, so the last row gives Count < Count,
                    // which is false, and that row is skipped.
                    if (recCount < _viewModel._bodyDataSource.Count)
                    {
                        // Party, product, contra account and a positive quantity are required on
                        // every checked row.
                        if (bData.Party.Id > 0 && bData.Product.Id > 0 && bData.Qty > 0 && bData.ContraAccount.Id > 0)
                        {
                            // checking the product has serial or manual barcode
                            MasterPropertiesHelper mph = new MasterPropertiesHelper();
                            MstBaseUnitData baseUnitData = mph.GetMstBaseUnitDataByGivenId(bData.Product.Id);
                            // RMA serial counts are checked only when RMA is enabled and the
                            // product passes the barcode-type check. Other rows need only the
                            // required fields.
                            if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                            {
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData.IsSerialNoProduct) && bData.IsUnique.Equals(1))
                                {
                                    #region (a) if unique
                                    // A unique serial or manual product needs one RMA entry per
                                    // unit, free units included. Qty 5 with FreeQty 1 needs
                                    // exactly 6 entries, and 5 entries returns false without a
                                    // message.
                                    if (bData.Qty + bData.FreeQty == bData.RMADataSource.Count)
                                        result = true;
                                    else
                                    {
                                        return false;
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // Products that are not unique, or other barcode types, must
                                    // carry exactly one RMA entry.
                                    if (bData.RMADataSource.Count == 1)
                                        result = true;
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            // A row that reaches this point passes whatever the RMA branch set, so
                            // result is true once any row has been checked.
                            result = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter at least one row in body.");
                return false;
            }
            return result;
        }
        /// <summary>
        /// The header passes only when a branch is selected and the branch, location and transit
        /// bin ids are all positive.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.TransitBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Saves the import one group at a time and stops at the first group that fails. Groups
        /// saved before the failure stay saved. If there are no groups, the result is false.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            // Removes the final body row before grouping, the same row that the validation above
            // skips.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Charges and payments lose their last row only when they have more than one row, so a
            // collection with a single row keeps it.
            if (_viewModel._chargesDeductionDataSource.Count > 1)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 1)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
            // Rows with the same date text, party, reference bill, remarks, voucher type,
            // reference bill date and executive form one voucher. Three rows where two share all
            // seven values give two groups.
            var billGroups = from t in _viewModel._bodyDataSource
                             group t by new
                             {
                                 date = t.DateAsString,
                                 party = t.Party.Id,
                                 refBillNo = t.RefBillNo,
                                 remarks = t.Remarks,
                                 voucherType = t.VoucherType.Id,
                                 refBillDate = t.RefBillDateAsString,
                                 executive = t.Executive.Id
                             } into grp
                             select new PurchaseVouchersBodyData(_viewModel)
                             {
                                 // Each group becomes a key-only row: the date texts are parsed
                                 // back into dates, and party, voucher type and executive are
                                 // loaded again by id.
                                 Date = Convert.ToDateTime(grp.Key.date),
                                 Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                 RefBillNo = grp.Key.refBillNo,
                                 Remarks = grp.Key.remarks,
                                 VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType),
                                 RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                 Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive)
                             };
            List<PurchaseVouchersBodyData> billGrps = billGroups.ToList();
            if (billGrps != null && billGrps.Count > 0)
            {
                foreach (PurchaseVouchersBodyData data in billGrps)
                {
                    // Finds the body rows of a group again by comparing the key values, with dates
                    // compared by their date part only.
                    var filterList = _viewModel._bodyDataSource.Where(x =>
                        x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo)
                        && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                        && x.Executive.Id.Equals(data.Executive.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // Every group is a separate insert with its own transaction id and voucher
                        // number.
                        result = SavingTransactionsProcess(filterList);
                        if (!result)
                            return result;
                    }
                }
                #region Document Attachment Save
                // Attachments are saved once, after all groups have been saved. A failed group
                // returns before this point.
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
                #endregion
            }
            return result;
        }
        /// <summary>
        /// Validates and inserts one group, then stamps the new voucher series and number onto that
        /// group's body rows. No message is shown on success; TransSaveProcess shows one after the
        /// last group.
        /// </summary>
        private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList)
        {
            bool result = false;
            if (ch.OnSaveBarcodeValidation(filterList, 0))
            {
                // Pending id and transaction id are fetched again for each group, because the
                // previous group's insert has already used the earlier ones.
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement saveXEle = GetXElementForSave(filterList);
                string saveResult = dch.GetResultFromDataBase(SPName.spAdvancedVoucherHDR.ToString(), saveXEle, TransType.Insert.ToString());
                // As in SaveMechanism, text that does not parse gives voucherNo 0, which takes the
                // error branch.
                result = int.TryParse(saveResult, out voucherNo);
                if (result && voucherNo > 0)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    foreach (PurchaseVouchersBodyData data in filterList)
                    {
                        // Select is used here only for its side effect of setting the series and
                        // number on each matching row, and ToList forces it to run. Because
                        // filterList comes from the body, each pass finds the same group rows
                        // again.
                        _viewModel._bodyDataSource.Where(x =>
                            x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo)
                            && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                            && x.Executive.Id.Equals(data.Executive.Id)).Select(x =>
                        {
                            x.VoucherSeries = _voucherSeries;
                            x.VoucherNo = voucherNo;
                            return x;
                        }).ToList();
                    }
                }
                else
                {
                    result = false;
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }
        #endregion
        #region Import Save Mechanism
        /// <summary>
        /// Builds the "Trans" element for one import group. Header, info, pending-balance and
        /// voucher-series values come from the group's first row, and the product, stock, tax,
        /// summary, pending and payment sections cover every row.
        /// </summary>
        private XElement GetXElementForSave(List<PurchaseVouchersBodyData> filterList)
        {
            XElement xEle = new XElement("Trans");
            // The transacting user is set only for a new save, so an edit keeps the user who saved
            // the voucher first.
            if (!editMode) _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The series is worked out from the first row's date, the series texts of the branch,
            // party, executive, voucher type and header contra account, and the manual voucher,
            // with the current series passed in as well. The result is stored in _voucherSeries,
            // and SavingTransactionsProcess later stamps it on the rows.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText,
                filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement advVoucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXEle = GetHeaderDataXElementForImportSave(filterList[0]);
            XElement infoDataXEle = _viewModel.GetInfoDataXElementForImport(filterList[0]);
            XElement accRejInfoXEle = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
            XElement productsDataXEle = GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement pendingDataXEle = _viewModel.GetPendingDataXElementForImportSave(PendingType.Pending, filterList);
            XElement pendingBalDataXEle = _viewModel.GetPendingBalanceDataXElementForFormsForImport(filterList[0]);
            XElement pendingSetoffDataXEle = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges are matched to the group by the first row's reference bill number, so groups
            // that share a bill number get the same charges.
            List<ChargesDeductionData> chargesDeductionList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> paymentsList = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            XElement inputDataXEle = GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
            XElement stockValDataXEle = GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);
            XElement bodyTAXEle = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);
            XElement summaryDataXEle = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);
            if (chargesDeductionList.Count > 1)
                chargesDeductionList.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1")); // to delete one blank row in cd table
            // The charges are written under the current transaction id, and the same list,
            // including the extra row added above, goes into the XML.
            XElement chargesDedDataXEle = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductionList);
            XElement paymentsDataXEle = _viewModel.GetPaymentsDataXElementForPurchaseVoucherImportSave(filterList);
            // Transactions Save & Edit Related
            if (editMode)
            {
                #region Add Data To xele on Edit Mode
                // In edit mode the advanced voucher element is left out, and all other sections
                // are added in the same order as for a new save.
                xEle.Add(headerDataXEle, infoDataXEle, productsDataXEle, pendingDataXEle, pendingBalDataXEle, pendingSetoffDataXEle, 
                         inputDataXEle, stockValDataXEle, bodyTAXEle, summaryDataXEle, chargesDedDataXEle, paymentsDataXEle);
                #endregion
            }
            else
            {
                #region Add Data To xele on Save Mode
                // For a new save the advanced voucher element comes first, ahead of the header and
                // the other sections.
                xEle.Add(advVoucherXEle, headerDataXEle, infoDataXEle, productsDataXEle, pendingDataXEle, pendingBalDataXEle, pendingSetoffDataXEle, 
                         inputDataXEle, stockValDataXEle, bodyTAXEle, summaryDataXEle, chargesDedDataXEle, paymentsDataXEle);
                #endregion
            }
            // The barcode sections and the instance-number maximum are sent only when RMA is
            // enabled.
            if (LoginUserOptions.EnableRMA)
            {
                XElement accBarcodesXEle = GetAccountingBarcodesDataXElementRowWiseForImportSave(filterList);
                XElement productBCAttribXEle = _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList);
                // Sends barcodeInstNo, the highest instance number so far as kept by
                // GetBarcodesForAccountModule.
                XElement maxInstXEle = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                XElement xEleProductBarcode = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(filterList);
                xEle.Add(accBarcodesXEle, maxInstXEle, productBCAttribXEle, xEleProductBarcode);
                // The PLU maximum is added only when part-number generation set a positive
                // counter.
                if (pluMaxInstNo > 0)
                {
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    XElement pluMaxInstXEle = mph.GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    xEle.Add(pluMaxInstXEle);
                }
            }
            return xEle;
        }
        /// <summary>
        /// Builds the AccountingBarcodes element for one import group. Serial numbers run across
        /// the group, and each child records the row's 1-based position within the group.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xEle = new XElement("AccountingBarcodes");
            int recCount = 0, sino = 0;
            foreach (PurchaseVouchersBodyData bData in filterList)
            {
                // recCount is always below the list count at this point, so every row of the group
                // is visited.
                if (recCount < filterList.Count)
                {
                    recCount++;
                    // checking the product has serial or manual barcode
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnitData = mph.GetMstBaseUnitDataByGivenId(bData.Product.Id);
                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rItem in bData.RMADataSource)
                        {
                            sino++;
                            // Unlike the edit variant, this passes recCount as the row number, Qty
                            // without FreeQty to GetRMAQty, and SalesRate as the sales rate.
                            XElement xEleAccountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _viewModel._transId, sino, recCount, 
                                _viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.TransitBin.Id, rItem.SerialNo, bData.Product.Id, 
                                bData.Color.Id, bData.Size.Id, bData.Brand.Id, bData.Category.Id, bData.SubCategory.Id, 0, _viewModel.GetRMAQty(bData.IsUnique, bData.Qty, bData.Product),
                                0, bData.Rate, bData.ConsignmentNo, bData.PartNo2, bData.PRate, bData.RatioWithVAT, bData.RatioWithoutVAT, 
                                bData.SalesRate, _viewModel._headerData.Currency.Id, _viewModel._headerData.CostingExchangeRate, bData.ExpiryDateAsString, 
                                bData.MRP, bData.Type.Id, bData.SubType.Id, bData.Style.Id, bData.Variant.Id, bData.MarginPercentage, bData.SaleDiscPercentage,
                                bData.Rack.Id, bData.StyleNo, 0, 0, 0); // pls if any modifications should update the same in Accounting Barcode XElements at Purchase Vchr Edit
                            xEle.Add(xEleAccountingBarcodes);
                        }
                    }
                }
            }
            return xEle;
        }
        #endregion
    }
}
