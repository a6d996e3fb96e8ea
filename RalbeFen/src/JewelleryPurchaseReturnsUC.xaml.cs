/*
 * Saves, edits, validates, prints and reprints purchase-return vouchers for jewellery, passing XML
 * built from the shared view model to database procedures through the dch helper. Editing loads a
 * stored voucher into _viewModel and sets editMode, editedVoucherSeries and editedVoucherNo, which
 * the update path then uses to rewrite the same voucher. Printing reads _voucherSeries and
 * voucherNo, so the save, update and reprint paths set those two fields before PrintMechanism
 * runs. The import path builds one save XML per group of body rows: validationForImporting checks
 * the group first, then GetXElementForSave builds its XML. Validation runs as a chain of checks,
 * and most failures show a message box.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class JewelleryPurchaseReturnsUC : UserControl, ITransaction
    {
        #region Methods

        #region TransSaveProcess

        /// <summary>
        /// Runs the barcode check only when the header's NegativeStock flag is on; with the flag
        /// off, every imported group passes.
        /// </summary>
        private bool validationForImporting(List<JewelleryOpeningStockBodyData> filterList)
        {
            if (_viewModel._headerData.NegativeStock)
            {
                if (OnSaveBarcodeValidation(filterList))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return true;
        }

        /// <summary>
        /// Builds the "Trans" XML for one imported group, whose rows share a reference bill.
        /// filterList must hold at least one row, because the date, party, executive, voucher type
        /// and reference bill number are all read from filterList[0]. Charges and payments are
        /// taken from the view model's full lists, keeping only the entries whose RefBillNo equals
        /// the first row's.
        /// </summary>
        private XElement GetXElementForSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            //For save

            XElement transXElement = new XElement("Trans"); //Variables

            // An edited voucher keeps the user recorded when it was first saved; only a new
            // voucher is stamped with the logged-in user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The voucher series is worked out again for each group from the branch, party,
            // executive, voucher type and contra account. The current _voucherSeries is passed in,
            // and the result is stored back into it.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries); // getting voucher series

            XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement headerDataXElement = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);

            XElement acceptedRejectedInfoDataXml = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);

            XElement productsDataXml = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);

            XElement pendingDataXml = _viewModel.GetPendingBalanceDataXElementPurchaseReturnsForImport(filterList);

            XElement pendingSetoffDataXml = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);

            // Keeps only the charges and payments whose RefBillNo matches this group's, so entries
            // for other bills in the same import stay out of this voucher's ledger XML.
            List<ChargesDeductionData> chargesDeductionDataList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            List<PaymentsData> paymentsDataList = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            XElement ledgerDataXml = _viewModel.GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(filterList, chargesDeductionDataList, paymentsDataList);

            XElement stockLedgerDataXml = _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(filterList);

            XElement stockValuationDataXml = _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(filterList);

            XElement summaryDataXml = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);

            XElement billsAdjustmentsDataXml = _viewModel.GetBillsAdjustmentDataXElement();

            XElement taxAccountsDataXml = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);

            // In edit mode the voucher-number element is left out, because the voucher already
            // exists. A new voucher puts it first, with the accepted/rejected info ahead of the
            // header.
            if (editMode)
            {
                transXElement.Add(new object[] { headerDataXElement, acceptedRejectedInfoDataXml, productsDataXml, pendingDataXml, pendingSetoffDataXml,
                chargesDeductionDataList, paymentsDataList, ledgerDataXml, stockLedgerDataXml, stockValuationDataXml, summaryDataXml, billsAdjustmentsDataXml, taxAccountsDataXml});
            }
            else
            {
                transXElement.Add(new object[] { voucherDataXElement, acceptedRejectedInfoDataXml, headerDataXElement, productsDataXml, pendingDataXml, pendingSetoffDataXml,
                chargesDeductionDataList, paymentsDataList, ledgerDataXml, stockLedgerDataXml, stockValuationDataXml, summaryDataXml, billsAdjustmentsDataXml, taxAccountsDataXml});
            }

            // Per-barcode product data is added only when the EnableRMA option is on.
            if (LoginUserOptions.EnableRMA)
            {
                XElement productsBarcodeDataXml = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseImportSave(filterList);
                transXElement.Add(productsBarcodeDataXml);
            }

            return transXElement;
        }

        /// <summary>
        /// Commits any row still being edited in the body grid before updating, so its values reach
        /// the view model. Convert.ToInt32 turns the bool from UpdateMechanism into 1 on success or
        /// 0 on failure. Only on success is the last voucher number shown again and the screen
        /// refreshed.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);

            int result = Convert.ToInt32(UpdateMechanism(printMode));

            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return result;
        }

        /// <summary>
        /// Rewrites an existing voucher. It runs ValidTransaction first, then calls
        /// VoucherEditInsertionProcess with the edited series and number, and then sends the
        /// rebuilt XML to the update procedure. An empty string from the database means the update
        /// succeeded.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;

            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spForTransEditInsertion.ToString());

                XElement transXElement = GetXElementForSave();

                string errorMsg = dch.GetResultFromDataBase(SPName.spForTransUpdation.ToString(), transXElement, TransType.TransUpdated.ToString());

                if (string.IsNullOrEmpty(errorMsg))
                {
                    // When printing follows, the edited series and number go into _voucherSeries
                    // and voucherNo, because PrintMechanism reads those fields.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }

                    ch.RemoveBRSTransactionDetails(_viewModel._transId);

                    result = true;
                    // Resets the transaction id once the update has succeeded, so later work does
                    // not act on the old voucher's id.
                    _viewModel._transId = 0;
                    string voucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Message, "Transaction '" + voucherSeriesNo + "' updated successfully.");
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Shows the form's last voucher series and number at the top of the screen. The display
        /// flag here is 0, while EditProcess shows the voucher being edited with flag 1.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region EditTransactionProcess
        /// <summary>
        /// Opens the voucher-number dialog and starts the edit checks only when the user confirms
        /// with OK.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow newEditTransactionWindow = new NewEditTransactionWindow(_fmData);
            newEditTransactionWindow.txtVoucherNo.Focus();

            newEditTransactionWindow.cwin.ShowDialog();

            if (newEditTransactionWindow.cwin.OKClicked)
            {
                EditMechanism(newEditTransactionWindow.VoucherSeries, newEditTransactionWindow.VoucherNo);
            }
        }

        #region EditMechanism

        /// <summary>
        /// Runs a series of checks before a voucher may be edited. The voucher must be a valid id
        /// for this menu item, valid against its invoice, not cancelled, and have no pending
        /// entries already carried out; an OTP step must also succeed. A zero number or an empty
        /// series skips the checks and goes to EditTransaction.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                // to check whether the given Voucher no & VS are valid
                bool isValid = ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);

                if (isValid)
                {
                    bool isValidAgainstInvoice = ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);

                    if (isValidAgainstInvoice)
                    {
                        // A true result lets the edit go on; false means the voucher is cancelled,
                        // and the user is told so.
                        if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                        {
                            // A count above zero means pending entries of this voucher have
                            // already been used, so the linked-transaction window is built with
                            // the voucher number and the accounts body values are cleared instead
                            // of editing.
                            int pendingExecutedCount = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);

                            if (pendingExecutedCount == 0)
                            {
                                // to get OTP for editing
                                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                {
                                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                }
                            }
                            else
                            {
                                string msg = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                                GetLinkedTransactionWindowUC linkedTransactionWindow = new GetLinkedTransactionWindowUC(msg, true, _fmData.MenuItemId);
                                _viewModel.ClearingAccountsBodyValues();
                            }
                        }
                        else
                        {
                            string msg = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                            msh.MessageBox(MessageType.Message, "Transaction '" + msg + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string msg = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        GetLinkedTransactionWindowUC linkedTransactionWindow = new GetLinkedTransactionWindowUC(msg, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string msg = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Message, "Transaction '" + msg + "' can not be edited");
                    return;
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// EditProcess returns the loaded voucher XML, not an error text. A non-empty value means
        /// the voucher was loaded and edit mode stays on. An empty value turns edit mode off and
        /// reopens EditTransaction. Any exception is shown to the user as an error message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // for EditProcess
                string msg = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                if (!string.IsNullOrEmpty(msg))
                {
                    return;
                }
                else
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
        /// Asks the database for the stored voucher by menu item, series and number, using the
        /// update procedure with the TransToView type. A non-empty reply is the voucher as XML,
        /// which fills the view model; an empty reply means the number was not found.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement editVoucherDataRequestXml = new XElement("Voucher", // Root
                                                new XElement("VoucherData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("VS", voucherSeries_Edit),
                                                new XAttribute("VN", voucherNo_Edit)
                                                ));
            string errorMessage = string.Empty;

            // Get the transaction
            errorMessage = dch.GetResultFromDataBase(SPName.spForTransUpdation.ToString(), editVoucherDataRequestXml, TransType.TransToView.ToString());

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // Clears the screen before filling it, so rows from the previous transaction do
                // not mix with the loaded voucher.
                ClearingTheTransactionValues();
                XElement editVoucherDataResponseXml = XElement.Parse(errorMessage);

                // Assigning the values to the controls
                editMode = true;
                // editMode is set true just before this call because it is passed in as an
                // argument and controls how the values are filled.
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editVoucherDataResponseXml, true, editMode);

                // Assigning itemsources
                ReassignPartyMstDataItemsSources();

                // The branch is locked while editing, so the voucher cannot be moved to another
                // branch.
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;

                // setting last voucher number to top right.
                string assignedVoucherSeries = tvh.GetEditedVoucherVS(editVoucherDataResponseXml);
                _viewModel._headerData.LastVNo = assignedVoucherSeries;
                // to show the assignedVoucherSeries to the user
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // The loaded series and number are split apart, and element 0 is the series.
                // Together with editedVoucherNo, this gives the update path the voucher to
                // overwrite.
                string[] spiltedVsAndVno = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(assignedVoucherSeries);
                editedVoucherSeries = spiltedVsAndVno[0];

                //storage bin
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // Takes this voucher's own balance out of the displayed party balance. For
                // example, a party balance of 5000 with a voucher balance of 1200 shows 3800 while
                // the voucher is being edited.
                _viewModel._headerData.PartyBalance -= _viewModel._footerData.Balance;
                ExpiryDateForScanning();
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");
                editMode = false;
            }

            return errorMessage;
        }
        #endregion

        /// <summary>
        /// Points the branch, contra-account and party combo boxes back at the view model's lists
        /// after a voucher is loaded, so the loaded selections match items in those lists.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        #endregion

        #region PrintDesignTransactionProcess

        /// <summary>
        /// Opens the print designer in Developer mode with one empty sample object for each
        /// section. The five section names match the ones PrintMechanism passes, so a layout
        /// designed here fits the real print.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId);

            List<PrintingDataObjects> dataObjects = new List<PrintingDataObjects>();
            dataObjects.Add(new PrintingDataObjects { Name = "Jewellery Purchase Voucher", Obj = new JewelleryOpeningStockBodyData(_viewModel) });
            dataObjects.Add(new PrintingDataObjects { Name = "Stone Details", Obj = new StoneDeatilsData() });
            dataObjects.Add(new PrintingDataObjects { Name = "Bills Adjustments", Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel()) });
            dataObjects.Add(new PrintingDataObjects { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            dataObjects.Add(new PrintingDataObjects { Name = "Payments", Obj = new PaymentsData() });

            newPrintDesignHelper.PrintDesignProcess(new JewelleryOpeningStockHeaderData(_viewModel), dataObjects, new JewelleryOpeningStockSummaryData(), PrintMode.Developer.ToString());
        }

        #endregion

        #region PrintTransactionProcess

        /// <summary>
        /// Loads the pending id for the header branch before saving. A new voucher is saved and
        /// then printed. An edited voucher is updated with print mode on, edit mode is turned off,
        /// and it is then printed. Nothing prints if the save or update fails.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool result = false;

            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }

            return result;
        }

        /// <summary>
        /// printVariation is 1 when printing straight after a save or update and 2 for a reprint.
        /// The header series, number and combined series-number are filled from _voucherSeries and
        /// voucherNo, so those fields must be set before the call. After a successful print the
        /// screen is cleared and the footer and summary are worked out again.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

            NewPrintHelper newPrintHelper = new NewPrintHelper(_fmData.MenuItemId);

            // removing the empty entry rows before printing
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            // When the voucher is being emailed, the print helper gets the email flag and the
            // combined series-number.
            if (sendEmail)
            {
                newPrintHelper._emailPrintHelper = true;
                newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
            }

            SetStoneDetailsListForPrinting();

            List<PrintingDataObjects> dataObjects = new List<PrintingDataObjects>();
            dataObjects.Add(new PrintingDataObjects { Name = "Jewellery Purchase Voucher", ObjList = _viewModel._bodyDataSource });
            dataObjects.Add(new PrintingDataObjects { Name = "Stone Details", ObjList = stoneDatalist });
            dataObjects.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            dataObjects.Add(new PrintingDataObjects { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
            dataObjects.Add(new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource });

            result = newPrintHelper.PrintProcess(_viewModel._headerData, dataObjects, _viewModel._footerData, true, printVariation);

            if (result)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }

            return result;
        }

        /// <summary>
        /// Rebuilds stoneDatalist from every body row and writes each row's StoneDetailsListStr.
        /// Only stones whose Stone is set with an Id above 0 are used. Each entry is name, weight,
        /// charge and total. Entries are separated by ", " and the last one ends with ";". With
        /// three stones that gives "a, b, c;", and with one stone "a;".
        /// </summary>
        public void SetStoneDetailsListForPrinting()
        {
            string qtyFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            // With 2 amount decimal places this builds the format "N2", so 1234.5 prints as
            // 1,234.50 with the current culture's separators.
            string amountFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();

            // The shared list is cleared first, so calling this more than once does not repeat
            // stones.
            stoneDatalist.Clear();

            foreach (JewelleryOpeningStockBodyData bodyData in _viewModel._bodyDataSource)
            {
                bodyData.StoneDetailsListStr = string.Empty;

                List<StoneDeatilsData> stones = bodyData.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0).ToList();

                if (stones != null && stones.Count > 0)
                {
                    int index = 0;
                    foreach (StoneDeatilsData stone in stones)
                    {
                        index++;
                        string separator = index < stones.Count ? ", " : ";";

                        bodyData.StoneDetailsListStr = bodyData.StoneDetailsListStr + stone.Stone.Name + " " + stone.StoneWeight.ToString(qtyFormat) + " " + stone.StoneCharge.ToString(amountFormat) + " " + stone.TotalValue.ToString(amountFormat) + separator;

                        // Each stone is tagged with its row's product, so the flat stone list
                        // printed as its own section still shows which product each stone belongs
                        // to.
                        stone.Product = bodyData.Product;
                        stoneDatalist.Add(stone);
                    }
                }
            }
        }

        #endregion

        #region ReprintTransactionProcess

        /// <summary>
        /// Opens the reprint dialog and reprints only on OK. The method returns true whether or not
        /// anything was printed.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_menuItemId);
            reprintWindow.txtVoucherSeries.Focus();

            reprintWindow.cwin.ShowDialog();

            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }

            return true;
        }

        /// <summary>
        /// voucherNo is set before the reprint because PrintMechanism reads it, and
        /// DoReprintMechanism sets _voucherSeries from the database reply. The screen is refreshed
        /// afterwards. An empty series or a zero number goes to ReprintTransaction instead.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;

                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Fetches the stored voucher through the reprint procedure. A non-empty reply is parsed as
        /// XML, loaded into the view model in edit form and printed with variation 2. An empty
        /// reply shows a message, calls ReprintTransaction and returns false. Exceptions are shown
        /// to the user and also return false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement reprintVoucherDataRequestXml = new XElement("Voucher", // Root
                                                    new XElement("VoucherData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("VS", voucherSeries_Reprint),
                                                    new XAttribute("VN", voucherNo_Reprint)
                                                    ));
                string result = string.Empty;

                result = dch.GetResultFromDataBase(SPName.spForTransReprint.ToString(), reprintVoucherDataRequestXml, TransType.TransToView.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    XElement reprintVoucherDataResponseXml = XElement.Parse(result);

                    string assignedVoucherSeries = tvh.GetEditedVoucherVS(reprintVoucherDataResponseXml);
                    string[] spiltedVsAndVno = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(assignedVoucherSeries);
                    _voucherSeries = spiltedVsAndVno[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reprintVoucherDataResponseXml, true, true);
                    ReassignPartyMstDataItemsSources();

                    return PrintMechanism(2);
                }

                MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                ReprintTransaction();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }

        #endregion

        #region ConfigureTransactionProcess

        /// <summary>
        /// Hands the form data and this control to the configuration helper, which handles the
        /// group filtering set up for this transaction.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        #endregion

        #region ValidTransactionProcess
        /// <summary>
        /// Checks run in this order: header, user-required header fields, body, user-required body
        /// columns, user-required summary fields, bill value, amounts, reference bill number, then
        /// negative stock. The first failing check shows its own message. The negative-stock step
        /// depends on the DoNotAllowNegativeStock and EnableNegativeStockWarnings options.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            bool headerValid = _viewModel.DoHeaderTransactionValidationForPV();
            if (headerValid)
            {
                bool userRequiredHeader = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (userRequiredHeader)
                {
                    // Body Transaction Validation.
                    var bodyValid = _viewModel.DoBodyTransactionValidationForPurchaseReturn();
                    if (bodyValid)
                    {
                        // For User Required Control Column Validations.
                        bool userRequiredBody = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                        if (userRequiredBody)
                        {
                            bool userRequiredSummary = ch.DoUserRequiredHeaderValidation(wpSummary);

                            if (userRequiredSummary)
                            {
                                // Validation for Bill Amount
                                bool isBillAmountValid = _viewModel.BillValueValidation();
                                if (isBillAmountValid)
                                {
                                    //Validation for Amounts
                                    bool isAmountsValid = _viewModel.AmountValidation();
                                    if (isAmountsValid)
                                    {
                                        //Validation for RefBillNo
                                        if (RefBillNoValidation())
                                        {
                                            // New Negative Balances.
                                            var negativeBalancesList = _viewModel.DoNotAllowNegativeStockValidation();
                                            // If no product would go below zero stock, the
                                            // transaction passes at once.
                                            if (negativeBalancesList.Count > 0)
                                            {
                                                // When negative stock is not allowed, a true result
                                                // from the balances window blocks the save.
                                                // Otherwise the body is also checked for duplicate
                                                // products.
                                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                                {
                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, true))
                                                    {
                                                        return false;
                                                    }
                                                    if (_viewModel.DoNotAllowDuplicateProducts())
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Message, "Duplicate Products exists in Body, please give another Products.");
                                                    }
                                                }
                                                else
                                                {
                                                    // When only warnings are on, the window's answer
                                                    // decides the result. When both options are off, the
                                                    // transaction passes even with negative balances.
                                                    if (LoginUserOptions.EnableNegativeStockWarnings)
                                                    {
                                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, false))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                return true;
                                            }
                                            return true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Message, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Message, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Message, "Bill value should be greater than zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Please enter the required fields in Summary.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter the required fields in Header.");
            }

            return false;
        }

        /// <summary>
        /// The reference bill number is checked for the party only when the option is on and a
        /// number has been entered. The transaction id and editMode are passed to the check along
        /// with the party and number. Otherwise the check passes.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool stat = false;

            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                stat = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                stat = true;

            return stat;
        }

        #endregion

        /// <summary>
        /// Checks each row's barcode against the database when EnableRMA is on; with the option
        /// off, the rows pass at once. Rows whose duplicates are found are collected, shown
        /// together in DuplicateBarcodesWindow, and the method returns false. With no duplicates it
        /// returns true.
        /// </summary>
        public bool OnSaveBarcodeValidation(List<JewelleryOpeningStockBodyData> bodyObj)
        {
            List<CheckBarcodeExistsData> dupBarcodeList = new List<CheckBarcodeExistsData>();

            if (LoginUserOptions.EnableRMA)
            {
                int i = 0;
                foreach (JewelleryOpeningStockBodyData obj in bodyObj)
                {
                    i++;
                    if (i > bodyObj.Count())
                    {
                        break;
                    }

                    // The product is read through reflection on the property named "Product" and
                    // cast to CommonMstData, so a row without that property would throw here.
                    CommonMstData Product = (CommonMstData)obj.GetType().GetProperty("Product").GetValue(obj, null);

                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                    // The product's serial-number flag decides whether this row's barcode goes
                    // through the check.
                    bool status = new BarcodesValidationHelper().ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct);

                    if (status)
                    {
                        XElement transXml = new XElement("Barcode");
                        // MRP carries the row's Gold value and SDiscRate is fixed at 0, as the
                        // existing notes say. StyleNo and UPLUG are also sent as 0.
                        XElement barcodeData = new XElement("BarcodeData",
                            new XAttribute("Barcode", obj.LineInfo),
                            new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                            new XAttribute("ColorId", obj.Color.Id),
                            new XAttribute("SizeId", obj.Size.Id),
                            new XAttribute("PRate", obj.PRate),
                            new XAttribute("SalesRate", obj.SalesRate),
                            new XAttribute("MRP", obj.Gold),        // To store Gold in Report MRP just we used, bcs there is no extra field.
                            new XAttribute("ExpiryDate", obj.ExpiryDate),
                            new XAttribute("MarginRate", obj.MarginPercentage),
                            new XAttribute("SDiscRate", 0),         // To store S.Disc in Report SDisc just we used, bcs there is no extra field.
                            new XAttribute("RackId", obj.Rack.Id),
                            new XAttribute("StyleNo", 0),
                            new XAttribute("UPLUG", 0),
                            new XAttribute("ProductId", Product.Id)
                            );

                        if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                            transXml.Add(barcodeData);
                        else
                        {
                            // When duplicate barcodes are allowed in general, the check request
                            // lists five menu items: barcode creation, trials, expense, sales and
                            // RMA receipt. The row's barcode data is added after them.
                            XElement productBarcodeCheckMenuItemId = new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductBarcodeCreation)));
                            transXml.Add(productBarcodeCheckMenuItemId);

                            XElement productTrialCheckMenuItemId = new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BarcodeTrials)));
                            transXml.Add(productTrialCheckMenuItemId);

                            XElement productExpense = new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductBarcodeExpense)));
                            transXml.Add(productExpense);

                            XElement productSalesCheckMenuItemId = new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BarcodeSales)));
                            transXml.Add(productSalesCheckMenuItemId);

                            XElement productRMAReceiptCheckMenuItemId = new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RMAReceipt)));
                            transXml.Add(productRMAReceiptCheckMenuItemId);

                            transXml.Add(barcodeData);

                            string errormsg = dch.GetResultFromDataBase(SPName.spForCheckBarcodeExists.ToString(), transXml, TransType.BarcodeCheck.ToString());

                            // An empty reply from the barcode check procedure is treated as a
                            // found barcode, and the row's product name and barcode are recorded
                            // for the duplicates window.
                            if (string.IsNullOrEmpty(errormsg))
                            {
                                CheckBarcodeExistsData cBCEData = new CheckBarcodeExistsData();
                                cBCEData.Product = obj.Product.Name;        //Product.Name <- here we cannot assign obj.Product directly becx we will get exception (Object type unable to IEnumarable type).
                                cBCEData.Barcode = obj.LineInfo;
                                dupBarcodeList.Add(cBCEData);
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }

            if (dupBarcodeList.Count > 0)
            {
                DuplicateBarcodesWindow(dupBarcodeList);
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}
