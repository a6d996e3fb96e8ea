/*
 * Saves, updates and reloads Material Receipt vouchers for this screen, and implements the
 * ITransaction commands by passing each one to a private process. A save begins in
 * SaveTransactionProcess, which picks insert or update from editMode. TransSaveProcess then
 * chooses between a single on-screen voucher (SaveMechanism) and an imported grid
 * (ImportSaveProcess), where rows are grouped and each group is saved as its own voucher. Both
 * paths build a "Trans" XElement from the shared _viewModel and send it to a stored procedure.
 * They share voucherNo, _voucherSeries, _viewModel._transId, pluMaxInstNo and editMode as fields,
 * so each value must be set before the XML is built.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra.Helpers;
using ZendaVan.Tools;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions {
    public partial class MaterialReceiptsUC : UserControl, ITransaction {
        /// <summary>
        /// Fits the header panel's height to the number of visible columns, in bands of four. For
        /// example, 30 columns falls in 29–32 and gives 280, and 10 columns gives 120. A count of
        /// 45 or more matches no band, so the current MaxHeight is kept.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount) {
            if (visibleColumnCount > 40 && visibleColumnCount < 45) {
                wpHeader.MaxHeight = 380;
            }
            if (visibleColumnCount > 36 && visibleColumnCount < 41) {
                wpHeader.MaxHeight = 350;
            }
            if (visibleColumnCount > 32 && visibleColumnCount < 37) {
                wpHeader.MaxHeight = 320;
            }
            if (visibleColumnCount > 28 && visibleColumnCount < 33) {
                wpHeader.MaxHeight = 280;
            }
            if (visibleColumnCount > 24 && visibleColumnCount < 29) {
                wpHeader.MaxHeight = 250;
            }
            if (visibleColumnCount > 20 && visibleColumnCount < 25) {
                wpHeader.MaxHeight = 210;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21) {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17) {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13) {
                wpHeader.MaxHeight = 120;
            }
        }
        private void LoadingProcess() {
            // Shows the last voucher number, then moves focus into the header.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            // When the grid already has rows, focus goes to the product cell of the last row, at
            // index Count - 1.
            int bodyItemCount = _viewModel._bodyDataSource.Count;
            if (bodyItemCount > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, bodyItemCount - 1);

            // The session flag asks for an edit opened from a report. The local
            // editTransactionFromReport field makes sure this runs only once for this control.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport) {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// Reopens a voucher chosen from a report. The helper returns series, number and action in
        /// positions 0, 1 and 2.
        /// </summary>
        private void ScreenLoadingFromReport() {
            ReportHelper reportHelper = new ReportHelper();
            List<string> transData = reportHelper.ScreenLoadingFromReport(_fmData);
            // Fewer than three items, or null, means nothing was requested. Position 1 must be
            // numeric, or Convert.ToInt32 throws. An action other than the four handled here does
            // nothing.
            if (transData != null && transData.Count > 2) {
                if (transData[2] == "Edit") {
                    EditMechanism(transData[0], Convert.ToInt32(transData[1]));
                }
                else if (transData[2] == "View") {
                    ViewMechanism(transData[0], Convert.ToInt32(transData[1]));
                    // View mode also hides the save and edit commands, so the voucher shown cannot
                    // be changed.
                    reportHelper.HideSaveAndEditTransactionOnView(this);
                }
                else if (transData[2] == "Print") {
                    ReprintMechanism(transData[0], Convert.ToInt32(transData[1]));
                }
                else if (transData[2] == "Delete") {
                    DeleteMechanism(transData[0], Convert.ToInt32(transData[1]));
                }
            }
        }

        #region Save/Edit Process
        public int TransID { get; set; }
        public string TransName { get; set; }

        #region ITransaction implementation
        /// <summary>
        /// Save Transactions
        /// </summary>
        public int SaveTransaction() {
            return SaveTransactionProcess();
        }

        /// <summary>
        /// Edit Transactions
        /// </summary>
        public void EditTransaction() {
            EditTransactionProcess();
        }

        /// <summary>
        /// Print Transactions
        /// </summary>
        public void PrintDesignTransaction() {
            PrintDesignTransactionProcess();
        }
        public bool PrintTransaction() {
            return PrintTransactionProcess();
        }

        /// <summary>
        /// Reprint Transactions
        /// </summary>
        public bool ReprintTransaction() {
            return ReprintTransactionProcess();
        }

        /// <summary>
        /// Config Transaction
        /// </summary>
        public bool ConfigureTransaction() {
            return ConfigureTransactionProcess();
        }

        /// <summary>
        /// Refresh Transactions
        /// </summary>
        public void RefreshTransaction() {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Clear Transactions
        /// </summary>
        public void ClearTransaction() {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Cancel Transactions
        /// </summary>
        public int CancelTransaction() {
            // Returns 1 whatever CancelMechanism does. The same fixed 1 is returned by
            // DeleteTransaction, ImportTransaction and GenerateStatementOfTransaction.
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Delete Transactions
        /// </summary>
        public int DeleteTransaction() {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Import Transactions
        /// </summary>
        public int ImportTransaction() {
            ImportFromExcelProcess();
            return 1;
        }

        /// <summary>
        /// Generate Statement of Required Transaction
        /// </summary>
        public int GenerateStatementOfTransaction() {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.MaterialReceipts, _fmData);
            return 1;
        }
        public void ViewTransaction() {
            ViewTransactionProcess();
        }

        /// <summary>
        /// Manual Voucher Entry Transaction
        /// </summary>
        public int ManualVoucherTransaction() {
            return ManualVoucherTransactionProcess();

        }

        /// <summary>
        /// Getting Transaction Date and Lock days
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays) {
            // Gives the caller the menu's lock-day count through the out parameter, together with
            // the header date, so the caller can check the date against the lock period.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion

        #endregion

        #region Common Process
        private int SaveTransactionProcess() {
            // The pending id is fetched again for the header branch before each insert or update,
            // so it matches the branch currently selected.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (!editMode) {
                result = TransSaveProcess();
            }
            else {
                result = TransUpdateProcess();
            }

            // Only a positive result clears the screen and resets the transaction id and edit
            // mode. On 0 the entered data is kept so the user can correct it.
            if (result > 0) {
                // Barcode labels are generated and printed after the save, from body rows that
                // have not yet been cleared.
                if (isBarcodeGenerate) {
                    PrintHelper ph = new PrintHelper();
                    ph.BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }

                ClearingTheTransactionValues();
                ClearingOtherTabsValues();
                _viewModel.UpdateFooterData();
                _viewModel._transId = 0;
                editMode = false;
            }
            return result;
        }

        private int TransSaveProcess() {
            int result = 0;
            // Ends any row still being edited, so its last typed values reach the body data source
            // before validation.
            dgBodyRowEditEndingProcess(dgBody, null);

            // Import 0 is a normal on-screen voucher and Import 1 is an imported grid. Any other
            // value saves nothing and returns 0. Convert.ToInt32 on a bool gives 1 or 0.
            if (_viewModel._headerData.Import == 0) {
                result = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1) {
                if (LoginUserOptions.EnableRMA) {
                    GetBarcodesForAccountModule();
                }

                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM) {
                    // With both RMA and SM on, part numbers are generated. The helper's max
                    // instance number is kept in pluMaxInstNo, which later adds a product PLU
                    // element to the save XML.
                    abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                    pluMaxInstNo = abh.pluMaxInstNo;
                }

                if (ImportValidation()) {
                    result = Convert.ToInt32(ImportSaveProcess(false));
                    if (result > 0) {
                        // A single success message is shown here for all imported vouchers,
                        // because SavingTransactionsProcess shows none per voucher.
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                        msh.MessageBox(MessageType.Warning, "Transactions saved successfully.");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the checks in order (header, then body, then duplicate products) and stops at the
        /// first failure, showing one warning for that stage. When the body check fails, its
        /// warning is shown here as well as any message ImportBodyValidation has already shown.
        /// </summary>
        private bool ImportValidation() {
            if (ImportHeaderValidation()) {
                if (ImportBodyValidation()) {
                    if (_viewModel.DoNotAllowDuplicateProducts()) {
                        return true;
                    }
                    else {
                        msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else {
                    msh.MessageBox(MessageType.Warning, "Please enter required fields in Body.");
                }
            }
            else {
                msh.MessageBox(MessageType.Warning, "Please enter required fields in Header.");
            }
            return false;
        }
        private bool ImportBodyValidation() {
            bool isValid = false;
            // Needs more than one row, because the last row is the empty entry row. That row is
            // skipped by the rowNumber < Count test and removed in ImportSaveProcess.
            if (_viewModel._bodyDataSource.Count > 1) {
                int rowNumber = 0;
                foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource) {
                    rowNumber++;
                    if (rowNumber < _viewModel._bodyDataSource.Count) {
                        // A row missing party, product or a positive quantity fails the whole
                        // import at once.
                        if (data.Party.Id > 0 && data.Product.Id > 0 && data.Qty > 0) {
                            // Accepted plus rejected must equal the quantity, for example 10 = 7 +
                            // 3. A row where they differ is passed over without setting isValid.
                            if ((data.AcceptedQty + data.RejectedQty) == data.Qty) {
                                MstBaseUnitData productProperties = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(productProperties.IsSerialNoProduct)) {
                                    // Serial or manual barcode products marked unique need one RMA
                                    // entry per unit: Qty 5 needs exactly 5 entries. Other barcode
                                    // products need exactly one entry. Any mismatch returns false
                                    // without a message.
                                    if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productProperties.IsSerialNoProduct) && data.IsUnique.Equals(1)) {
                                        if (data.Qty == data.RMADataSource.Count) {
                                            isValid = true;
                                        }
                                        else {
                                            return false;
                                        }
                                    }
                                    else {
                                        if (data.RMADataSource.Count == 1) {
                                            isValid = true;
                                        }
                                        else {
                                            return false;
                                        }
                                    }
                                }
                                // Reached once a row passes its barcode checks, or when RMA rules
                                // do not apply. So at least one row must get here for the body to
                                // be valid.
                                isValid = true;
                            }
                        }
                        else {
                            msh.MessageBox(MessageType.Warning, "Please enter required fields in body.");
                            return false;
                        }

                    }
                }
            }
            else {
                msh.MessageBox(MessageType.Warning, "Please enter at least one row in body.");
                return false;
            }
            return isValid;
        }

        private bool ImportHeaderValidation() {
            if (_viewModel._headerData.Branch != null) {
                // Branch, location, accepted bin and rejected bin must all be picked (ids above
                // 0). A null branch fails before its id is read.
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.AcceptedBin.Id > 0 && _viewModel._headerData.RejectedBin.Id > 0) {
                    return true;
                }
            }
            return false;
        }

        private bool SaveMechanism() {
            bool result = false;
            if (LoginUserOptions.EnableRMA) {
                // Barcodes for the body are gathered before validation, so the barcode checks and
                // the XML see them.
                GetBarcodesForAccountModule();
            }

            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM) {
                abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            if (ValidTransaction()) {
                // Returns the body barcodes that already exist. Only an empty list lets the save
                // go ahead.
                List<CheckBarcodeExistsData> _checkBarcodeExistsData = ch.OnSaveBarcodeValidationNew(_viewModel._bodyDataSource);
                if (_checkBarcodeExistsData != null && _checkBarcodeExistsData.Count == 0) {
                    // The new transaction id is the current id for the branch plus one. It must be
                    // set before GetXElementForSave, which writes it into the voucher element.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                    XElement transactionData = GetXElementForSave();

                    string result1 = dch.GetResultFromDataBase(SPName.spSaveVouchers.ToString(), transactionData, TransType.MaterialReceipts.ToString());

                    // The stored procedure returns the new voucher number as text. A parse failure
                    // leaves result false, and the error branch below shows a message.
                    result = Int32.TryParse(result1, out voucherNo);

                    if (result && voucherNo > 0) {
                        // Stores the formatted series-and-number for display, and records series
                        // and number on the menu data as the last voucher.
                        _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;
                        if (sendSMS) {
                            SMSHelper sms = new SMSHelper();
                            sms.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    else if (result && !(voucherNo > 0)) {
                    }
                    else {
                        msh.MessageBox(MessageType.Error, "Please check the entered values.");
                    }
                }
                else {
                    // Conflicting barcodes stop this attempt. Any retry made inside
                    // ClearDuplicateBarcodes is separate, and this call still returns false.
                    ClearDuplicateBarcodes(_checkBarcodeExistsData, _viewModel, editMode);
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Decides how to handle barcodes that already exist. Conflicts on manually barcoded lines
        /// are shown to the user. If every conflict is on a generated barcode, the generated
        /// barcodes are cleared and the save is tried again.
        /// </summary>
        private bool ClearDuplicateBarcodes(List<CheckBarcodeExistsData> list, PurchaseVouchersViewModel viewModel, bool editMode) {
            bool result = false;
            if (viewModel._bodyDataSource != null && viewModel._bodyDataSource.Count > 0) {
                int lineNumberToRemove = 0;
                foreach (var data in viewModel._bodyDataSource) {
                    var productProperties = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(productProperties.IsSerialNoProduct)) {
                        foreach (var rmaData in data.RMADataSource) {
                            // The match ignores case, so "ab12" in the list conflicts with serial
                            // "AB12". The count goes up only when the line has ManualBarcode 1.
                            var barcodeList = list.Where(x => x.Barcode.ToLower().Equals(rmaData.SerialNo.ToLower())).ToList();
                            if (barcodeList != null && barcodeList.Count > 0) {
                                if (data.ManualBarcode == 1)
                                    lineNumberToRemove++;
                            }
                        }
                    }
                }
                // No conflict on a manual line: serial and batch lines with ManualBarcode 0 lose
                // their RMA entries and line info. SaveMechanism then runs again from the start,
                // which again calls GetBarcodesForAccountModule when RMA is on.
                if (lineNumberToRemove == 0) {
                    foreach (var data in viewModel._bodyDataSource) {
                        var productProperties = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        if (bvh.ValidationForSerialAndBatchBarcodeTypes(productProperties.IsSerialNoProduct) && data.ManualBarcode.Equals(0)) {
                            data.RMADataSource.Clear();
                            data.LineInfo = string.Empty;
                        }
                    }
                    result = SaveMechanism();
                }
                else {
                    // At least one manual barcode clashes, so the conflicting list is shown and
                    // nothing is saved.
                    ch.DuplicateBarcodesWindow(list);
                }
            }

            return result;
        }

        private bool ImportSaveProcess(bool printMode) {
            bool result = false;
            // Removes the last grid row, the empty entry row, from the bound data source itself.
            // The grid therefore changes even if no voucher is saved later.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Rows that share date, party, ref bill no, remarks, voucher type, ref bill date and
            // executive make one voucher. Five rows for two parties, with the other fields equal,
            // give two vouchers.
            var resGrp = _viewModel._bodyDataSource.GroupBy(t => new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id })
          .Select(grp => new PurchaseVouchersBodyData(_viewModel) {
              Date = Convert.ToDateTime(grp.Key.date),
              Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
              RefBillNo = grp.Key.refBillNo,
              Remarks = grp.Key.remarks,
              VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
              RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
              Executive = lh.GetCommonMstData(grp.Key.executive)

          });

            List<PurchaseVouchersBodyData> filterList = resGrp.ToList();
            if (filterList != null && filterList.Count > 0) {
                foreach (var data in filterList) {
                    // Finds the rows of each group again by comparing the same fields. Dates are
                    // compared by calendar day only.
                    var list = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id)).ToList();
                    if (list != null && list.Count > 0) {
                        // Each group is saved on its own. The first failure returns false, and
                        // vouchers already saved for earlier groups stay saved.
                        result = SavingTransactionsProcess(list);
                        if (!result) {
                            return false;
                        }
                    }
                }
                // Attachments are saved once, after every group has been saved.
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            }
            return result;
        }

        private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList) {
            bool result = false;
            // A failed barcode check returns false here without a message.
            if (ch.OnSaveBarcodeValidation(filterList)) {
                // Pending id and transaction id are fetched again for every group, because each
                // group becomes a separate voucher with the next transaction id.
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement transactionData = GetXElementForSave(filterList);

                string result1 = dch.GetResultFromDataBase(SPName.spSaveVouchers.ToString(), transactionData, TransType.MaterialReceipts.ToString());

                result = Int32.TryParse(result1, out voucherNo);
                if (result && voucherNo > 0) {
                    // The last voucher number is updated after each group, so after the loop it
                    // holds the final voucher saved.
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (result && !(voucherNo > 0)) {
                }
                else {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }

            }
            return result;
        }

        /// <summary>
        /// Builds the save XML for one imported group. The group's first row supplies date, party,
        /// executive and voucher type for choosing the voucher series, and the header still
        /// supplies branch and contra account.
        /// </summary>
        private XElement GetXElementForSave(List<PurchaseVouchersBodyData> filterList) {
            XElement _transaction = new XElement("Trans");
            // The transacting user is stamped only on new vouchers, so an edit keeps the original
            // user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The previous _voucherSeries is passed as the last argument, and the result replaces
            // the field that later save and print code reads.
            _voucherSeries = new TalleTor.Helpers.VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText,
               filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement _Voucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement _header = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement _AcceptedRejectedInfo = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
            XElement _products = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement _pending = _viewModel.GetPendingDataXElementForImportSave(PendingType.PurchaseAgainstMaterialReceipts, filterList);
            XElement _pendingSetOff = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            XElement _stockLedger = _viewModel.GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptsForImportSave(filterList);
            XElement _stockValuation = _viewModel.GetStockValuationDataXElementRowWiseForInputForMRForImportSave(filterList);
            XElement _othercosts = _viewModel.GetLinewiseOtherCostsDataXEleForImportSave(filterList);
            XElement _addToCost = _viewModel.GetAddToCostValuesDataXEle();
            XElement _summary = _viewModel.GetSummaryDataXElementForImportSave(filterList);

            // An edit leaves out the voucher element, so the voucher number and series are not
            // issued again. A new voucher puts it first in the XML.
            if (editMode) {
                _transaction.Add(
                    _header,
                    _AcceptedRejectedInfo,
                    _products,
                    _pending,
                    _pendingSetOff,
                    _stockLedger,
                    _stockValuation,
                    _othercosts,
                    _addToCost,
                    _summary);
            }
            else {
                _transaction.Add(
             _Voucher,
             _header,
             _AcceptedRejectedInfo,
             _products,
             _pending,
             _pendingSetOff,
             _stockLedger,
             _stockValuation,
             _othercosts,
             _addToCost,
             _summary);
            }

            if (LoginUserOptions.EnableRMA) {
                XElement _acntBarcodes = _viewModel.GetAccountingBarcodesDataXElementRowWiseForMRImportSave(filterList);
                XElement _barcodeAttributes = _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList);
                // Passes the barcode instance number from the barcode gathering step to the
                // procedure.
                XElement _maxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                _transaction.Add(_acntBarcodes, _barcodeAttributes, _maxInstNoData);

                // The PLU element is added only when part-number generation set pluMaxInstNo above
                // 0.
                if (pluMaxInstNo > 0) {
                    XElement _productPLU = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    _transaction.Add(_productPLU);
                }
            }

            return _transaction;
        }

        /// <summary>
        /// Builds the save XML for the on-screen voucher from the header and body. Unlike the
        /// import version, it also includes charges and deductions, other costs and document
        /// attachments.
        /// </summary>
        private XElement GetXElementForSave() {
            XElement _transaction = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            _voucherSeries = new TalleTor.Helpers.VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement Voucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement header = _viewModel.GetHeaderDataXElementForMR();
            XElement products = _viewModel.GetProductsDataXElementRowWiseForMaterialReceipts(editMode);
            XElement acceptedRejectedInfo = _viewModel.GetAcceptedRejectedInfoDataXElement(editMode);
            XElement pending = _viewModel.GetPendingDataXElementForMR(PendingType.PurchaseAgainstMaterialReceipts);
            XElement pendingSetOff = _viewModel.GetPendingSetoffDataXElement();
            XElement stockLedger = _viewModel.GetStockLedgerDataXElementRowWiseForInputForMaterialReceipts(editMode);
            XElement stockValuation = _viewModel.GetStockValuationDataXElementRowWiseForInputForMR();
            XElement othercosts = _viewModel.GetLinewiseOtherCostsDataXEle();
            XElement addToCost = _viewModel.GetAddToCostValuesDataXEle();
            XElement chargesDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement otherCosts = _viewModel.GetOtherCostsXElement();
            XElement summary = _viewModel.GetSummaryDataXElement();
            XElement documentAttachments = _viewModel.GetDocumentAttachmentsDataXElement();
            // Attachments are saved while the XML is built, before the stored procedure runs, so
            // they are kept even if the voucher save fails.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);

            if (editMode) {
                _transaction.Add(
                    header,
                    acceptedRejectedInfo,
                    products,
                    pending,
                    pendingSetOff,
                    stockLedger,
                    stockValuation,
                    othercosts,
                    addToCost,
                    chargesDeduction,
                    otherCosts,
                    summary,
                    documentAttachments);
            }
            else {
                _transaction.Add(
             Voucher,
             header,
             acceptedRejectedInfo,
             products,
             pending,
             pendingSetOff,
             stockLedger,
             stockValuation,
             othercosts,
             addToCost,
             chargesDeduction,
             otherCosts,
             summary,
             documentAttachments);
            }

            if (LoginUserOptions.EnableRMA) {
                XElement accountingBarcodes = new XElement("Barcode");
                // New and edited vouchers take their accounting barcodes from different view model
                // methods. The empty "Barcode" element is always replaced.
                if (!editMode)
                    accountingBarcodes = _viewModel.GetAccountingBarcodesDataXElementRowWiseForMaterialReceipts();
                else
                    accountingBarcodes = _viewModel.GetAccountingBarcodesDataXElementRowWiseForMaterialReceiptsForEditMode();
                XElement barcodeAttributes = _viewModel.GetBarcodeAttributesDataXElement();
                XElement productsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers();
                XElement allocatedCostsData = _viewModel.GetAllocatedCostsXElement();
                XElement importCostsData = _viewModel.GetImportCostsXElement();
                XElement maxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                _transaction.Add(accountingBarcodes, barcodeAttributes, productsBarcodeData, allocatedCostsData, importCostsData, maxInstNoData);

                if (pluMaxInstNo > 0) {
                    XElement _productPLU = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    _transaction.Add(_productPLU);
                }
            }

            return _transaction;
        }

        /// <summary>
        /// Updates an edited voucher. It repeats the save preparation, records the old voucher
        /// through the edit-insertion procedure, then sends the rebuilt XML to the update
        /// procedure.
        /// </summary>
        private bool UpdateMechanism(bool printMode) {
            bool result = false;
            // The RMA edit check must pass before anything else, or the method returns false and
            // does nothing more.
            if (EditModeRMAValidation()) {
                if (LoginUserOptions.EnableRMA) {
                    GetBarcodesForAccountModule();
                }

                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM) {
                    abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                    pluMaxInstNo = abh.pluMaxInstNo;
                }

                if (ValidTransaction()) {
                    // The transaction id is passed to the barcode check together with the body
                    // rows.
                    if (ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId)) {
                        // Called before the XML is built and the update runs, so it acts on the
                        // voucher as stored before the change.
                        ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spTransactionsEditInsertion.ToString());
                        XElement transactionData = GetXElementForSave();


                        string result1 = dch.GetResultFromDataBase(SPName.spUpdateVouchers.ToString(), transactionData,
                                                    TransType.PurchaseVouchers.ToString());
                        // Success is an empty result string here, while the insert path expects a
                        // numeric voucher number.
                        if (string.IsNullOrEmpty(result1)) {
                            // In print mode the edited series and number are copied into the
                            // fields read for printing, so the voucher printed is the one just
                            // updated.
                            if (printMode) {
                                _voucherSeries = editedVoucherSeries;
                                voucherNo = editedVoucherNo;
                            }
                            result = true;
                            _viewModel._transId = 0;
                            string voucherSeriesNoWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                            msh.MessageBox(MessageType.Warning, "Transaction '" + voucherSeriesNoWithCharacter + "' updated successfully.");
                            if (sendSMS) {
                                SMSHelper sms = new SMSHelper();
                                sms.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                            }
                        }
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
