/*
 * Saves, edits, reprints and validates medicine purchase-return vouchers for a WPF transaction
 * screen, and this code is one part of a partial user control. The import path drops the trailing
 * grid rows, groups the body rows by date, party, reference bill, remarks, voucher type, bill date
 * and executive, and sends each group as its own "Trans" XML document to a stored procedure. The
 * edit and reprint paths load a saved voucher by series and number and refill the view model. From
 * there, edit leaves the screen in edit mode and reprint goes straight to printing. The fields
 * editMode, _voucherSeries, voucherNo, editedVoucherSeries, editedVoucherNo and the view model's
 * _transId carry state between these steps, so the order in which they are set matters. Validation
 * runs a fixed chain of header, body, summary, amount, reference-bill and stock checks, and it
 * stops at the first failure with a message.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class MedicinesPurchaseReturnsUC : UserControl, ITransaction
    {
        #region Import Process

        /// <summary>
        /// Saves imported rows as one voucher per group and returns the result of the last group
        /// saved. It returns false as soon as any group fails, and groups saved before that failure
        /// are not rolled back here. With no groups it returns false. Document attachments are
        /// saved only after every group has been processed.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool isSaved = false;

            // The last row of each grid is removed before grouping so that it never reaches a
            // saved voucher. The body loses its last row whatever its count. The charges and
            // payments grids lose theirs only when they hold more than one row.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 1)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            if (_viewModel._paymentsDataSource.Count > 1)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            // Each group becomes a fresh body-data object that carries only the header-level
            // values. Party, voucher type and executive are reloaded from master data by id. For
            // example, three rows with the same date, party and ref bill "R1" but two different
            // executives produce two groups.
            var groups = _viewModel._bodyDataSource.GroupBy(t => new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id,
                                                                       refBillDate = t.RefBillDateAsString, executive = t.Executive.Id})
                                               .Select(grp => new MedicinesPurchaseVouchersBodyData(_viewModel)
                                               {
                                                   Date = Convert.ToDateTime(grp.Key.date),
                                                   Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                                   RefBillNo = grp.Key.refBillNo,
                                                   Remarks = grp.Key.remarks,
                                                   VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                                                   RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                                   Executive = lh.GetCommonMstData(grp.Key.executive)
                                               });

            // Materialising the query here makes the master-data lookups run once per group, not
            // each time the groups are enumerated.
            List<MedicinesPurchaseVouchersBodyData> groupBy = groups.ToList();
            if (groupBy != null && groupBy.Count > 0)
            {
                foreach (var bodyData in groupBy)
                {
                    // Gathers the group's rows back from the body. Dates are compared by day only,
                    // and party, voucher type and executive are compared by id.
                    List<MedicinesPurchaseVouchersBodyData> filterList = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(bodyData.Date).Date)
                                                                                                      && x.Party.Id.Equals(bodyData.Party.Id)
                                                                                                      && x.RefBillNo.Equals(bodyData.RefBillNo)
                                                                                                      && x.Remarks.Equals(bodyData.Remarks)
                                                                                                      && x.VoucherType.Id.Equals(bodyData.VoucherType.Id)
                                                                                                      && x.RefBillDate.Date.Equals(Convert.ToDateTime(bodyData.RefBillDate).Date)
                                                                                                      && x.Executive.Id.Equals(bodyData.Executive.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // The flag is overwritten for each group, so only the last group's outcome
                        // is returned unless an earlier one fails.
                        isSaved = SavingTransactionsProcess(filterList);

                        if (!isSaved)
                            return false;
                    }
                }

                //Document Attachments Data Fill
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            }
            return isSaved;
        }

        /// <summary>
        /// Runs import validation for one group, then fetches the pending id and the next
        /// transaction id for the header branch. It builds the XML, calls the insertion procedure
        /// and parses the returned text into the shared voucherNo field. If validation fails, it
        /// returns false without a message of its own.
        /// </summary>
        private bool SavingTransactionsProcess(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            bool isSaved = false;
            if (validationForImporting(filterList))
            {
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                // The next id is the current branch/user transaction id plus one. It must be set
                // before the XML is built, because the voucher element embeds _transId.
                _viewModel._transId = (ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id)) + 1;
                var transData = GetXElementForSave(filterList);
                string result = dch.GetResultFromDataBase(SPName.MED_InsertPurchaseReturnsTransExcelImport.ToString(), transData, TransType.Insertion.ToString());
                // Success only requires that the result parses as an integer. For example, "42"
                // sets voucherNo to 42 and returns true. A parsed value of zero or less also
                // returns true, but it updates neither the last-voucher display nor _fmData.
                isSaved = int.TryParse(result, out voucherNo);
                if (isSaved && voucherNo > 0)
                {
                    // Records the saved series and number both on screen and in _fmData.
                    // SetColorToTheLastVoucherNo later rebuilds the label from the values in
                    // _fmData.
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!isSaved)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return isSaved;
        }

        /// <summary>
        /// The barcode check runs only when the header's NegativeStock flag is set. Without that
        /// flag every group passes.
        /// </summary>
        private bool validationForImporting(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            if (_viewModel._headerData.NegativeStock)
            {
                if (OnSaveBarcodeValidation(filterList))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds the XML document for one group. The first row of the group supplies the date,
        /// party, executive and voucher type, so filterList must not be empty. Groups built by the
        /// caller always hold at least one row.
        /// </summary>
        private XElement GetXElementForSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement transData = new XElement("Trans");

            // The user is stamped only for new vouchers, so an edited voucher keeps its recorded
            // user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            //Get Voucher Series
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date,
                             _viewModel._headerData.Branch.VoucherSeriesText,
                             filterList[0].Party.VoucherSeriesText,
                             filterList[0].Executive.VoucherSeriesText,
                             filterList[0].VoucherType.VoucherSeriesText,
                             _viewModel._headerData.ContraAccount.VoucherSeriesText,
                             string.Empty,
                             _viewModel._headerData.ManualVoucher,
                             _voucherSeries);

            // The series must be resolved first, because the voucher element reads _voucherSeries.
            // The series resolver also receives the previous _voucherSeries as its last argument.
            XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement acceptedRejectedInfoData = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
            XElement productsData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement balanceData = _viewModel.GetPendingBalanceDataXElementPurchaseReturnsForImport(filterList);
            XElement setoffData = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges and payments are matched to the group by ref bill number alone. Two groups
            // that share a ref bill number but differ in another key field therefore receive the
            // same charge and payment rows.
            List<ChargesDeductionData> chargesDeductionList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> pymtList = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            XElement ledgerData = _viewModel.GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(filterList, chargesDeductionList, pymtList);
            XElement stockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(filterList);
            XElement stockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(filterList);
            XElement summaryData = _viewModel.GetSummaryDataXElementForImportSave(filterList);
            XElement billsAdjustmentData = _viewModel.GetBillsAdjustmentDataXElement();
            XElement taxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);

            // In edit mode the voucher-number element is left out. For new vouchers it goes first,
            // ahead of the accepted/rejected info and the header.
            if (editMode)
            {
                transData.Add(headerData, acceptedRejectedInfoData, productsData, balanceData, setoffData, chargesDeductionList,
                              pymtList, ledgerData, stockLedgerData, stockValuationData, summaryData, billsAdjustmentData, taxAccountsData);
            }
            else
            {
                transData.Add(voucherData, acceptedRejectedInfoData, headerData, productsData, balanceData, setoffData, chargesDeductionList,
                              pymtList, ledgerData, stockLedgerData, stockValuationData, summaryData, billsAdjustmentData, taxAccountsData);
            }

            //RMA Extra Tables
            if (LoginUserOptions.EnableRMA)
            {
                // With RMA enabled, either row-wise barcode option selects the multi-barcode
                // builder. Otherwise the plain barcode builder adds the barcode element.
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                {

                    XElement productsBarcodeData = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(filterList);

                    transData.Add(productsBarcodeData);
                }
                else
                {
                    XElement productsBarcodeData = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseImportSave(filterList);
                    transData.Add(productsBarcodeData);
                }
            }

            return transData;
        }
        #endregion Import Process

        #region NewTransaction
        /// <summary>
        /// Updates an edited voucher and returns 1 on success or 0 on failure. The row-edit-ending
        /// handler is called first, with null arguments, so that values still being typed in the
        /// grid are committed before validation.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            // Convert.ToInt32 maps true to 1 and false to 0.
            int val = Convert.ToInt32(UpdateMechanism(printMode));

            if (val > 0)
            {
                SetColorToTheLastVoucherNo();
                // The screen is refreshed only after a successful update, so a failed update keeps
                // the user's entries.
                RefreshTransaction();
            }
            return val;
        }

        /// <summary>
        /// After validation passes, the old series and number are recorded through the
        /// edit-insertion procedure before the new XML is built and sent as an update. Only an
        /// empty result counts as success. Any non-empty result returns false without a message
        /// here.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool val = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.MED_PurchaseTransEditInsertion.ToString());
                XElement transData = GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.MED_InsertPurchaseReturnsTransEntry.ToString(), transData, TransType.Updation.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    // In print mode, the edited series and number are copied into the fields that
                    // PrintMechanism reads, so the printout shows the voucher that was just
                    // updated.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    val = true;
                    // _transId is cleared only after RemoveBRSTransactionDetails has used it.
                    _viewModel._transId = 0;

                    string message = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                    msh.MessageBox(MessageType.Information, "Transaction '" + message + "' updated successfully.");

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Rebuilds the last-voucher label from the series and number stored in _fmData. It passes
        /// 0 to the display call, whereas EditProcess passes 1 after it loads a voucher.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        #endregion NewTransaction

        #region EditTransaction
        /// <summary>
        /// Shows a modal dialog for the voucher to edit and continues only when the dialog reports
        /// OK.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow _editWindow = new NewEditTransactionWindow(_fmData);
            _editWindow.txtVoucherNo.Focus();
            _editWindow.cwin.ShowDialog();

            if (_editWindow.cwin.OKClicked)
            {
                EditMechanism(_editWindow.VoucherSeries, _editWindow.VoucherNo);
            }
        }

        /// <summary>
        /// With an empty series or a number of zero or less, the edit dialog is reopened, and this
        /// repeats until the input is valid or the dialog is cancelled. Otherwise the voucher must
        /// pass, in order, the id check, the invoice check, the cancellation check, a zero count of
        /// executed pendings and the OTP step before it is loaded.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            string voucherSeries_Edit = editVoucherSeries;
            int voucherNo_Edit = editVoucherNo;

            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        // A true result lets editing continue, and a false result reports the
                        // voucher as cancelled.
                        if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                        {
                            int pendingsExecuted = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                            // When pendings have already been executed against this voucher, the
                            // linked-transaction window is created and the accounts body values
                            // are cleared instead of loading the voucher.
                            if (pendingsExecuted == 0)
                            {
                                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                {
                                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                }
                            }
                            else
                            {
                                string linkedVSVN = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                                GetLinkedTransactionWindowUC _getLinkedTransWin = new GetLinkedTransactionWindowUC(linkedVSVN, true, _fmData.MenuItemId);

                                _viewModel.ClearingAccountsBodyValues();
                            }
                        }
                        else
                        {
                            string message = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                            msh.MessageBox(MessageType.Information, "Transaction '" + message + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string linkedVSVN = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        GetLinkedTransactionWindowUC _getLinkedTransWin = new GetLinkedTransactionWindowUC(linkedVSVN, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string message = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Information, "Transaction '" + message + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// An empty result from EditProcess means no voucher was loaded. In that case editMode is
        /// reset and the edit dialog is shown again. Any exception is shown as an error message and
        /// does not propagate.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    EditTransaction();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Requests the full voucher by menu item id, series and number, and returns the raw XML
        /// text, which is empty when nothing was found. On success it clears the screen, switches
        /// to edit mode, refills the view model, locks the branch combo and records the edited
        /// series and number for the later update.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement voucherIds = new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("VS", voucherSeries_Edit),
                                            new XAttribute("VN", voucherNo_Edit)));

            string result = string.Empty;

            result = dch.GetResultFromDataBase(SPName.MED_GetAllTransactionDetailsFromVSVN.ToString(), voucherIds, TransType.Selection.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();

                XElement resultValue = XElement.Parse(result);

                // editMode must be true before the fill, because the fill receives it as an
                // argument.
                editMode = true;

                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultValue, true, editMode);
                ReassignPartyMstDataItemsSources();
                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;
                string lastVoucherNo = tvh.GetEditedVoucherVS(resultValue);
                _viewModel._headerData.LastVNo = lastVoucherNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                string[] voucherSeriesWithNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(lastVoucherNo);
                // The first element of the split label is the series. The number comes from the
                // argument rather than from the label.
                editedVoucherSeries = voucherSeriesWithNo[0];

                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;

                // Subtracts the loaded voucher's footer balance from the party balance. For
                // example, a party balance of 5000 and a footer balance of 1200 leave 3800.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;

                ExpiryDateForScanning();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Rebinds the branch, contra account and party combos to the view model's lists after a
        /// voucher has been loaded into it.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }
        #endregion EditTransaction

        #region PrintDesignTransaction

        /// <summary>
        /// Opens the print designer with empty header and body sample objects, a summary bound to
        /// the view model and a fixed paper mode.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper _printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.D110mmx210mm.ToString());
            _printDesignHelper.PrintDesignProcess(new PurchaseVouchersHeaderData(null), new MedicinesPurchaseVouchersBodyData(null), new MedicinesPurchaseVouchersSummaryData(_viewModel), PrintMode.D110mmx210mm.ToString());
        }
        #endregion PrintDesignTransaction

        #region PrintTransaction
        /// <summary>
        /// Saves a new voucher, or updates an edited one, and prints with variation 1 only if that
        /// step succeeded. The pending id is fetched before either step. A failed save or update
        /// returns false and prints nothing.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool printVariation = false;

            if (!editMode)
            {
                // Convert.ToBoolean treats any non-zero result as success.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printVariation = PrintMechanism(1);
                }
            }
            else
            {
                // Passing true makes the update copy the edited series and number into
                // _voucherSeries and voucherNo, which the print step reads.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printVariation = PrintMechanism(1);
                }
            }
            return printVariation;
        }

        /// <summary>
        /// Writes the current series and number into the header and prints the header, body and
        /// footer, with the email settings applied when sendEmail is set. Variation 1 comes from
        /// save or update and variation 2 comes from reprint. Only a successful print clears the
        /// screen and recalculates the footer and summary.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool valIfPrintTrue = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

            NewPrintHelper _printHelper = new NewPrintHelper(_menuItemId);

            // Drops the trailing row when one exists before the footer row count is taken. For
            // example, four rows in the grid give a RowCount of 3.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            if (sendEmail)
            {
                _printHelper._emailPrintHelper = true;
                _printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                _printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }

            valIfPrintTrue = _printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);

            if (valIfPrintTrue)
            {
                //After the Print Clear all the Values
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return valIfPrintTrue;
        }

        /// <summary>
        /// Returns true whether the dialog was confirmed or cancelled.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow _reprintWin = new ReprintWindow(_menuItemId);
            _reprintWin.txtVoucherSeries.Focus();
            _reprintWin.cwin.ShowDialog();

            if (_reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(_reprintWin.VoucherSeries, _reprintWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// voucherNo is set here, and the series is set inside DoReprintMechanism from the loaded
        /// data. The screen is refreshed after the attempt whatever its result. Invalid input
        /// reopens the reprint dialog.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            string voucherSeries_Reprint = reprintVoucherSeries;
            int voucherNo_Reprint = reprintVoucherNo;
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else ReprintTransaction();
        }

        /// <summary>
        /// Loads a saved voucher the same way EditProcess does, passing true as the edit flag to
        /// the fill without changing the editMode field, and then prints it with variation 2. When
        /// nothing is found it shows a message, reopens the dialog and returns false. Exceptions
        /// are shown as an error and also give false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement voucherIds = new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("VS", voucherSeries_Reprint),
                                            new XAttribute("VN", voucherNo_Reprint)));

                string result = string.Empty;

                result = dch.GetResultFromDataBase(SPName.MED_GetAllTransactionDetailsFromVSVN.ToString(), voucherIds, TransType.Selection.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();

                    XElement resultValue = XElement.Parse(result);
                    string lastVoucherNo = tvh.GetEditedVoucherVS(resultValue);
                    string[] voucherSeriesWithNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(lastVoucherNo);
                    // Only the series is taken from the loaded label, because the caller has
                    // already set voucherNo.
                    _voucherSeries = voucherSeriesWithNo[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultValue, true, true);

                    ReassignPartyMstDataItemsSources();

                    return PrintMechanism(2);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion PrintTransaction

        #region ConfigureTransaction
        /// <summary>
        /// Uses the two-argument configuration call when BaseMenuItemId is positive, and otherwise
        /// the overload with 1. It always returns true.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this); //Without Optional Variations
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1); //With Optional Variations
            }
            return true;
        }
        #endregion ConfigureTransaction

        #region ValidTransaction
        /// <summary>
        /// Each check runs only when the previous one passed: header model, required header fields,
        /// body model, required body fields, required summary fields, bill value, adjustment
        /// amount, ref bill number and finally negative stock. Each failure before the stock stage
        /// shows its own message and ends at the final false.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            bool valNo = _viewModel.DoHeaderTransactionValidation();//Header
            if (valNo)
            {
                bool val = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (val)
                {
                    bool valBody = _viewModel.DoBodyTransactionValidationForPurchaseReturn(); //BODY
                    if (valBody)
                    {
                        // The full body count is passed, so every row in the body source is
                        // checked against the user-required columns.
                        bool v = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                        if (v)
                        {
                            bool val2 = ch.DoUserRequiredHeaderValidation(wpSummary); //summry
                            if (val2)
                            {
                                bool valSummary = _viewModel.BillValueValidation(); //Summary
                                if (valSummary)
                                {
                                    bool valAdjustAmount = _viewModel.AmountValidation(); //Summary
                                    if (valAdjustAmount)
                                    {
                                        if (RefBillNoValidation())
                                        {
                                            List<NegativeBalancesData> negativeBalancesList = _viewModel.DoNotAllowNegativeStockValidation();

                                            // With no negative balances the transaction is valid.
                                            // When there are some and DoNotAllowNegativeStock is
                                            // set, the list window decides: a true result blocks
                                            // saving, and a false result moves on to the
                                            // duplicate-product check.
                                            if (negativeBalancesList.Count > 0)
                                            {
                                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                                {
                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, true)) { return false; } //For LimitStock
                                                    else
                                                    {
                                                        // The duplicate-product check runs only on this
                                                        // path. If it fails, its message is shown and
                                                        // validation returns false.
                                                        if (_viewModel.DoNotAllowDuplicateProducts()) { return true; }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                            return false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // In warning mode the window's result decides
                                                    // validity. When neither stock option is set,
                                                    // negative balances are accepted and the method
                                                    // falls through to the final true.
                                                    if (LoginUserOptions.EnableNegativeStockWarnings) { if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, false)) { return true; } else return false; }//For WarningLimitStock
                                                }
                                            }
                                            else
                                            {
                                                return true;
                                            }
                                            return true;
                                        }
                                        else
                                            msh.MessageBox(MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                    }
                                    else
                                        msh.MessageBox(MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                }
                                else
                                    msh.MessageBox(MessageType.Information, "Bill value should be greater than zero.");
                            }
                            else
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Summary.");
                        }
                        else
                            msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                    }
                    else
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                }
                else
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            }
            else
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");

            return false;
        }

        /// <summary>
        /// The duplicate ref bill check runs only when the option is enabled and the header ref
        /// bill number is not empty. In every other case the check passes. The current transaction
        /// id and editMode are passed along with the party and ref bill number.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool val = false;

            if ((LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase) && (!string.IsNullOrEmpty(_viewModel._headerData.RefBillNo)))
                val = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                val = true;

            return val;
        }

        #endregion ValidTransaction
    }
}
