/*
 * Loads, validates, prints and clears medicine return vouchers on a form whose data lives in a
 * shared view model. Edit, reprint and multi-voucher print all call one database procedure by
 * voucher series and number, get XML back, clear the form, and spread the XML sections into the
 * view model's header, body and footer. Pending rows and invoice details are then filled from that
 * data. The fields editMode, _voucherSeries and voucherNo are shared between these steps, and
 * printing reads them, so they must be set before a print runs. Saving runs the validation chain,
 * then prints and clears the form.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewReturnsUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        /// <summary>
        /// Runs an existing voucher through a chain of server checks before loading it for editing.
        /// Each failure ends the chain at its own point, with a stop message, the
        /// linked-transaction view, or nothing more. A zero number or an empty series skips every
        /// check and calls EditTransaction instead.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string DelVS = editVoucherSeries;
                int DelVN = editVoucherNo;

                // If the voucher id is not valid for this menu item, the outer else shows "can not
                // be edited".
                if (ch.GivenIdIsValid(DelVS, DelVN, _fmData.MenuItemId))
                {
                    // A voucher that fails the against-invoice check goes to the
                    // linked-transaction view in the matching else branch, not to a message.
                    if (ch.GivenIdIsValidAgainstInvoice(DelVS, DelVN, _fmData.MenuItemId))
                    {
                        // This returns true when the voucher is not cancelled. A false result
                        // leads to the "is Cancelled" message.
                        if (ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                        {

                            // When this returns false, it has already shown any message that
                            // applies, so this branch adds nothing.
                            if (ValidationForAccountingInputQtyEditAndDelete(editVoucherSeries, editVoucherNo, "edit"))
                            {
                                // Zero means no pending entries of this voucher have been acted
                                // on. Any other value shows the linked transactions and clears the
                                // body, so the edit stops.
                                int pendingsExecutedCheckReturn = ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId);

                                if (pendingsExecutedCheckReturn == 0)
                                {
                                    // The voucher is loaded only when this OTP step returns true.
                                    // It receives the current header and footer data.
                                    if (ch.GenerateOTPForDeletionOrEditionProcess(DelVS, DelVN, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                    {
                                        DoEditMechanism(editVoucherSeries, editVoucherNo);
                                    }
                                }
                                else
                                {
                                    // Builds the display form of the series and number, which is
                                    // used to open the linked transactions.
                                    string VoucherSeriesNumberWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                    GetLinkedTransactionWindowUC gltwUC = new GetLinkedTransactionWindowUC(VoucherSeriesNumberWithCharacter, true, _fmData.MenuItemId);
                                    // Clears the body so no rows stay on the form after the edit
                                    // has been refused.
                                    _viewModel.ClearBody();
                                }
                            }
                        }
                        else
                        {
                            string VoucherSeriesNumberWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            msh.MessageBox(MessageType.Stop, "Transaction " + "'" + VoucherSeriesNumberWithCharacter + "'" + " is Cancelled");
                        }
                    }
                    else
                    {
                        string VoucherSeriesNumberWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        GetLinkedTransactionWindowUC gltwUC = new GetLinkedTransactionWindowUC(VoucherSeriesNumberWithCharacter, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string VoucherSeriesNumberWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                    msh.MessageBox(MessageType.Stop, "Transaction " + "'" + VoucherSeriesNumberWithCharacter + "'" + " can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Asks the database whether stock from this voucher has already been sold or used. The
        /// verb passed in ("edit" here) is placed in the refusal message. The result "1" refuses
        /// with a message. Any other non-empty result allows the action. An empty result refuses
        /// without any message.
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            // The procedure receives the display form of the voucher number, not the bare series
            // and number separately.
            string vsn = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);

            XElement dataToSend = new XElement("Voucher"
                                                , new XElement("VoucherData",
                                                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                    new XAttribute("VoucherNo", vsn))
                                              );

            string result2 = string.Empty;
            // When EnableRMA is set, the check runs on barcodes through one procedure. Otherwise
            // it runs on products through another. The rules for reading the result are the same
            // in both branches.
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                result2 = dch.GetResultFromDataBase(SPName.SelectAccountingInputsCheckedForMedicinesSales.ToString(),
                                                    dataToSend, TransType.ValidationForBarcodesForAccounting.ToString());
                if (!string.IsNullOrEmpty(result2))
                {
                    if (result2 == "1")
                    {
                        msh.MessageBox(MessageType.Stop, "You can't " + delOredit + " this transaction " + vsn + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                result2 = dch.GetResultFromDataBase(SPName.SelectAccountingInputsCheckedHspMedicineSales.ToString(),
                                                    dataToSend, TransType.ValidationForProductsForAccounting.ToString());
                if (!string.IsNullOrEmpty(result2))
                {
                    if (result2 == "1")
                    {
                        msh.MessageBox(MessageType.Stop, "You can't " + delOredit + " this transaction " + vsn + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Loads the voucher through EditProcess and catches any exception to show it as an error
        /// message. An empty result turns edit mode off and prompts for a voucher number again.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string xml = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(xml))
                {
                    #region Getting Edited XML to parse and fill the corresponding values to their fields via binding

                    #endregion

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
        /// Fetches the voucher's XML and rebuilds the whole form from it in edit mode. The raw
        /// result is returned so the caller can tell whether anything was loaded. The order of
        /// steps matters: clearing runs first, and pending rows and invoice details can only be
        /// filled once the body and header hold the loaded data.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement dataToSend = new XElement("Voucher"
                                                , new XElement("VoucherData",
                                                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                    new XAttribute("VS", voucherSeries_Edit),
                                                    new XAttribute("VN", voucherNo_Edit)
                                              ));

            string result2 = dch.GetResultFromDataBase(SPName.SelectMedicinesReturnForEdit.ToString(), dataToSend, TransType.MedicineRetGridLoad.ToString());

            if (!string.IsNullOrEmpty(result2))
            {
                // Clearing runs before editMode is set. ClearingBodyValues therefore sees the
                // previous mode when it decides whether to focus the grid.
                ClearingTheTransactionValues();

                XElement EditXEle = XElement.Parse(result2);

                // editMode is set before filling, so the header and collections sections are read
                // as an edit, and pending ids are taken from the Pendings section.
                editMode = true;

                _viewModel.isInvoice = true;

                FillValuesOfTheTransactionForTheEditedVoucherNo(EditXEle, true, editMode);

                // Binds the branch, contra account and party combos again to the view model's
                // lists once the header has been filled.
                ReassignPartyMstDataItemsSources();

                if (_viewModel._headerData.StorageBin != null) _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;

                comboBranch.IsEnabled = false;

                // Kept for later use when the edited voucher is updated.
                editedVoucherNo = voucherNo_Edit;

                // Must follow the fill. It matches body rows by their PendingId and, for
                // against-invoice returns, sets InvNo, which FillingInvoiceDetails reads below.
                SetPendingDataForEdit();

                // AgainstInvNo has just come from the loaded header, because clearing reset it to
                // false.
                if (_viewModel._headerData.AgainstInvNo) SetAgainstInvNoConfiguration();

                string voucherSeriesWithNo = tvh.GetEditedVoucherVS(EditXEle);
                _viewModel._headerData.LastVNo = voucherSeriesWithNo;

                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // The series is element 0 of the split voucher string, for example "AB" from a
                // series-and-number string for series AB.
                string[] words = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeriesWithNo);
                editedVoucherSeries = words[0];

                SelectionChangesOfNameAndRegId(1);

                // Adds the voucher's footer balance back to the party balance, so the balance
                // shown does not already count this voucher. For example, a party balance of 1000
                // and a footer balance of 250 give 1250.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;

                FillingInvoiceDetails();

                // Called here for its effect on the loaded rows. The result is ignored, and
                // duplicates are checked again during validation.
                _viewModel.DoNotAllowDuplicateProductsInSales();

                //for getting expiry date for scanning
                ExpiryDateForScanning();

                TaxClassReFilling();
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please enter valid Voucher No.");
                editMode = false;
            }

            return result2;
        }

        /// <summary>
        /// When reposting, reloads the header tax class from master data by its id. An id of zero
        /// or below leaves the tax class unchanged.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long headerTaxClassId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(headerTaxClassId);
                }
            }
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// Fills the invoice date, reference bill number and reference bill date for the invoice
        /// this return is against. Nothing happens when InvNo is empty.
        /// </summary>
        public void FillingInvoiceDetails()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo))
            {
                string[] words = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);
                int voucherNoAgainstInvoice = 0;
                // If the number part does not parse, voucherNoAgainstInvoice stays 0 and is still
                // sent to GetInvoiceNoData.
                bool VNoAgainstInvoice = Int32.TryParse(words[1], out voucherNoAgainstInvoice);

                string xml = GetInvoiceNoData(words[0], voucherNoAgainstInvoice);

                if (!string.IsNullOrEmpty(xml))
                {
                    XElement invoiceDataXEle = XElement.Parse(xml);

                    // The XML is read two levels down to its Header elements. Each child of a
                    // Header overwrites the three fields, so the last child wins.
                    foreach (XElement xEle in invoiceDataXEle.Elements())
                    {
                        foreach (XElement dataXEle in xEle.Elements())
                        {
                            if (dataXEle.Name.ToString().Equals("Header"))
                            {
                                foreach (XElement headerXEle in dataXEle.Elements())
                                {
                                    // Date, RefBillNo and RefBillDate must all be present on each
                                    // child, because reading .Value from a missing attribute
                                    // throws. The dates are formatted as short dates in the
                                    // current culture.
                                    _viewModel._headerData.InvDate = Convert.ToDateTime(headerXEle.Attribute("Date").Value).ToShortDateString();
                                    _viewModel._headerData.InvRefBillNo = headerXEle.Attribute("RefBillNo").Value;
                                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(headerXEle.Attribute("RefBillDate").Value).ToShortDateString();
                                }
                            }
                        }
                    }
                }
            }
        }

        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Spreads each section of the loaded voucher XML into the view model. The XML is expected
        /// as root, then data elements, then named sections. When requiredClear is false, the
        /// Header, AcceptedRejectedInfo and Collections sections are skipped, and products,
        /// charges, summary, accounts, bills, documents and pendings are still filled.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                // Reset for each data element. It stays an empty "Data" element unless an
                // AcceptedRejectedInfo section is read before Products in the same data element.
                XElement additionalInfos = new XElement("Data");

                foreach (XElement xEle in dataXEle.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            // After the header is filled, the patient search window is loaded from
                            // the header's BaseData id.
                            _viewModel.HeaderFillingValues(xEle, editMode);
                            patientsSearchWin.GettingPatientsDataUsingMstId(_viewModel._headerData.BaseData.Id);
                        }
                    }
                    // This chain is separate from the Header check. One element name can match
                    // only one branch, so a Header element matches none of these.
                    if (xEle.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            _viewModel.AcceptedRejectedInfoFillingValues(xEle, editMode);
                            additionalInfos = xEle;
                        }
                    }
                    else if (xEle.Name.ToString() == "Products")
                    {
                        // Body rows are filled as open pendings. The accepted/rejected info
                        // gathered so far is passed in with them. Footer totals are then
                        // recomputed from the new rows.
                        _viewModel.BodyFillingValues(xEle, additionalInfos, requiredClear, PendingType.Open, true);
                        _viewModel.UpdateFooterData();
                    }
                    else if (xEle.Name.ToString() == "ChargesDeductions")
                    {
                        _viewModel.ChargesDeductionsFillingValues(xEle);

                        _viewModel.UpdateChargedDeductionsSummary();
                    }
                    else if (xEle.Name.ToString() == "Summary")
                    {
                        _viewModel.SummaryFillingValues(xEle);
                    }

                    // A second, independent chain covers the payment-side sections. The documents
                    // section clears existing attachments before filling, so attachments do not
                    // pile up between loads.
                    if (xEle.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            _viewModel.CollectionsFillingValues(xEle, editMode);
                        }
                    }
                    else if (xEle.Name.ToString() == "Accounts")
                    {
                        _viewModel.PaymentsDataFillingProcess(xEle);
                        _viewModel.UpdatePaymentsSummary();
                    }
                    else if (xEle.Name.ToString() == "BillsAdjusment")
                    {
                        _viewModel.BillsAdjustmentFillingValues(xEle);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                    else if (xEle.Name.ToString() == "VoucherDocuments")
                    {
                        _viewModel.DocumentAttachmentClearProcess();

                        _viewModel.DocumentAttachmentFillingProcess(xEle);
                    }
                    else if (xEle.Name.ToString() == "Pendings")
                    {
                        // Pending ids are taken only in edit mode. Reprint and multi-print pass
                        // true here as well.
                        if (editMode)
                        {
                            _viewModel.FillingPendingIdForEdit(xEle);
                        }
                    }
                }//End For to fill values to each and every element
            }// End For of the XML
        }

        private void SetPendingDataForEdit()
        {
            SetRowPendingDataByPendingId();
        }

        /// <summary>
        /// For returns against an invoice, asks the server for the invoice rows the return draws
        /// on. It sets InvNo and copies invoice and returned quantities onto body rows whose
        /// PendingId matches each row's RNo. Nothing is done for other returns.
        /// </summary>
        private void SetRowPendingDataByPendingId()
        {
            if (_viewModel._headerData.AgainstInvNo)
            {
                // SRMenuItemId is this form's menu item. MenuItemId is fixed to the MR enum value,
                // and TransId is the header's MrVNo.
                XElement voucherData = new XElement("Voucher",
                                     new XAttribute("SRMenuItemId", _fmData.MenuItemId),
                                     new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.MR)),
                                     new XAttribute("TransId", _viewModel._headerData.MrVNo)
                                    );

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SelectAgainstInvoiceReturnRows.ToString(),
                                                        voucherData, TalleTor.LandevelEnums.TransType.Pending.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement selectedRows = XElement.Parse(result);

                    foreach (XElement dataXEle in selectedRows.Elements())
                    {

                        // Each row that carries VoucherNo overwrites InvNo, so the last such row
                        // decides it.
                        if (dataXEle.Attribute("VoucherNo") != null)
                        {
                            _viewModel._headerData.InvNo = dataXEle.Attribute("VoucherNo").Value;
                        }

                        if (dataXEle.Attribute("RNo") != null)
                        {
                            // Matching compares PendingId as a string with RNo. Only the first
                            // matching row is updated, and RNo values with no match are ignored.
                            List<HSPMedicinesReturnsNewBodyData> selectedRow = _viewModel._bodyDataSource.Where(x => x.PendingId.ToString().Equals(dataXEle.Attribute("RNo").Value)).ToList();

                            if (selectedRow != null && selectedRow.Count > 0)
                            {
                                selectedRow[0].InvQty = Convert.ToDecimal(dataXEle.Attribute("InvQty").Value);
                                // The return quantity excludes this voucher's own row quantity.
                                // For example, RetQty 5 and a row Qty of 2 give ReturnQty 3.
                                selectedRow[0].ReturnQty = Convert.ToDecimal(dataXEle.Attribute("RetQty").Value) - selectedRow[0].Qty;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Opens the print design process in no-print mode, using header, body and footer objects
        /// built with null arguments in place of a loaded voucher.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.WithoutPrinting.ToString());
            HSPMedicinesReturnsNewHeaderData headerData = new HSPMedicinesReturnsNewHeaderData(null);
            HSPMedicinesReturnsNewBodyData bodyData = new HSPMedicinesReturnsNewBodyData(null);
            HSPMedicinesReturnsSummaryData footerData = new HSPMedicinesReturnsSummaryData(null);

            pdh.PrintDesignProcess(headerData, bodyData, footerData, PrintMode.WithoutPrinting.ToString());
        }

        /// <summary>
        /// Saves a new voucher, or updates the one being edited, and prints it with variation 1
        /// only when the save succeeds. A failed save returns false without printing. The pending
        /// id for the header branch is fetched first, before either save.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;

            if (!editMode)
            {
                if (System.Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                // After a successful update, edit mode is turned off before printing, so the form
                // clears into new-entry mode.
                if (System.Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();

                    editMode = false;

                    result = PrintMechanism(1);
                }
            }
            return result;
        }


        /// <summary>
        /// Prints the current form using the _voucherSeries and voucherNo fields, which the save or
        /// reprint path must have set first. A successful print clears the form and recomputes the
        /// footer and summary values.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;

            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);

            //Remove Empty Row Data from collection before print to avoid annoying columns in print
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // RowCount is taken before rows with zero quantity are filtered out. For example, 4
            // rows become 3 after the removal, so RowCount is 3, and if one of those has Qty 0,
            // only 2 rows are printed.
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            IEnumerable<object> bodyCollection = _viewModel._bodyDataSource.Where(x => x.Qty > 0).ToList();

            // For email, the print helper gets the voucher display number and the party's email
            // address.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }

            result = printHelper.PrintProcess(_viewModel._headerData, bodyCollection, _viewModel._footerData, true, printVariation);

            if (result)
            {
                ClearingTheTransactionValues();

                _viewModel.UpdateFooterData();

                _viewModel.UpdateSummaryValues();
            }

            return result;
        }

        /// <summary>
        /// Shows the reprint dialog with focus in the series box and reprints when OK is clicked.
        /// It returns true whatever the outcome.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            (reprintWin.txtVoucherSeries as TextBox).Focus();
            (reprintWin.cwin as Window).ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }

            return true;
        }

        /// <summary>
        /// A valid series and number set voucherNo first, because PrintMechanism reads that field.
        /// The form is refreshed afterwards. Invalid input calls ReprintTransaction instead.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string VS = reprintVoucherSeries;
                int VN = reprintVoucherNo;
                voucherNo = VN;

                DoReprintMechanism(VS, VN);

                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Loads a voucher the same way as edit, but only to print it with variation 2. The
        /// editMode field is not changed: true is passed to the fill only. It returns the print
        /// result, or false when nothing is found or an exception is shown.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement dataToSend = new XElement("Voucher"
                                                    , new XElement("VoucherData",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("VS", voucherSeries_Reprint),
                                                        new XAttribute("VN", voucherNo_Reprint)
                                                  ));

                string result2 = dch.GetResultFromDataBase(SPName.SelectMedicinesReturnForEdit.ToString(), dataToSend, TransType.MedicineRetGridLoad.ToString());

                if (!string.IsNullOrEmpty(result2))
                {
                    ClearingTheTransactionValues();

                    XElement EditXEle = XElement.Parse(result2);

                    string voucherSeriesWithNo = tvh.GetEditedVoucherVS(EditXEle);
                    string[] words = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeriesWithNo);
                    // Only the series is taken from the loaded voucher here. The number comes from
                    // the voucherNo that the caller has already set.
                    _voucherSeries = words[0];

                    // Marks that the form contents come from a reprint.
                    reprintClicked = true;

                    FillValuesOfTheTransactionForTheEditedVoucherNo(EditXEle, true, true);

                    SetPendingDataForEdit();

                    FillingInvoiceDetails();

                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Loads and prints each selected voucher in turn with the chosen print designs. Vouchers
        /// that return no data are skipped without a message. The try wraps the whole loop, so an
        /// exception stops the remaining vouchers after showing its message.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (MultiVoucherPrintingData item in selectedVoucherList)
                    {
                        XElement dataToSend = new XElement("Voucher"
                                                    , new XElement("VoucherData",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("VS", item.VS),
                                                        new XAttribute("VN", Convert.ToInt32(item.VN))
                                                  ));

                        string result2 = dch.GetResultFromDataBase(SPName.SelectMedicinesReturnForEdit.ToString(), dataToSend, TransType.MedicineRetGridLoad.ToString());

                        if (!string.IsNullOrEmpty(result2))
                        {
                            ClearingTheTransactionValues();

                            XElement EditXEle = XElement.Parse(result2);

                            string voucherSeriesWithNo = tvh.GetEditedVoucherVS(EditXEle);
                            string[] words = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeriesWithNo);
                            _voucherSeries = words[0];
                            // Both series and number are taken from the loaded voucher string. A
                            // number part that is not numeric throws and ends the loop.
                            voucherNo = Convert.ToInt32(words[1]);

                            FillValuesOfTheTransactionForTheEditedVoucherNo(EditXEle, true, true);

                            SetPendingDataForEdit();

                            FillingInvoiceDetails();

                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Like PrintMechanism, it sets the voucher fields and drops the last body row. It then
        /// passes the whole body, including rows with zero quantity, to the design-based print. The
        /// form is not cleared afterwards, because the next voucher's load does that.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;

            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);

            //Remove Empty Row Data from collection before print to avoid annoying columns in print
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            printHelper.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, printVariation);
        }


        private bool ConfigureTransactionProcess()
        {
            ConfigHelperForTrans confighelper = new ConfigHelperForTrans();
            // Hands this control and the form data to the helper, which loads the configuration
            // for group filtering.
            return confighelper.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Runs header, body, summary and business checks in order. The first failure shows its own
        /// message and returns false. Both header checks share one message.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool headerValidStatus = _viewModel.DoHeaderTransactionValidation();

            if (headerValidStatus)
            {
                bool userRequiredHeaderValidation = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (userRequiredHeaderValidation)
                {
                    bool bodyValidStatus = false;

                    if (_viewModel._headerData.AgainstInvNo)
                    {
                        // Against-invoice returns use their own body check, which takes edit mode
                        // into account.
                        bodyValidStatus = _viewModel.DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(editMode);
                    }
                    else
                    {
                        bodyValidStatus = _viewModel.DoBodyTransactionValidation();
                    }


                    //validate the data which are entered to serialize the Products.
                    bool bodyBarCodeGenreationStatus = _viewModel.DoBodyBarcodeGenrationValidation();

                    // The non-short-circuit & means both the body check and the barcode check have
                    // already run and shown their results before this test.
                    if (bodyValidStatus & bodyBarCodeGenreationStatus)
                    {
                        // Required-column checks get the grid, its rows, their count and the
                        // dictionary of required body columns.
                        bool userRequiredBodyValidStatus = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                        if (userRequiredBodyValidStatus)
                        {
                            // The summary panel is checked with the same required-field routine as
                            // the header.
                            bool userRequiredSummaryValidation = ch.DoUserRequiredHeaderValidation(wpSummary);

                            if (userRequiredSummaryValidation)
                            {

                                if (_viewModel.BillValueValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        if (RefBillNoValidation())
                                        {
                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Stop, @"Duplicate Products exists in Body, please give another Products.");
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Stop, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Stop, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Stop, "Bill Value should be greater than zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Stop, "Please enter the required fields in Summary.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Stop, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Stop, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Returns true when the voucher passes the reference bill number check. The check runs
        /// only when the login option forbids duplicates and a RefBillNo is entered, and otherwise
        /// the result is true. The server check receives the edit flag.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool sameRefBillNoExists = false;

            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales &&

                 !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))

                sameRefBillNoExists = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);

            else
                sameRefBillNoExists = true;

            return sameRefBillNoExists;


        }

        /// <summary>
        /// Clears the patient search, then the body, then the header. Edit, reprint, multi-print
        /// and a successful print all call this before loading or after printing.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            patientsSearchWin._viewModel.ClearProcess();
            ClearingBodyValues();
            ClearingHeaderValues();
        }


        /// <summary>
        /// Resets header fields to their configured defaults. Party and agent are first set to
        /// null, then each configured default with an id above zero is restored.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel._headerData.Party = null;
            _viewModel._headerData.Agent = null;

            if (_viewModel._headerData.PartyForConfiguration != null && _viewModel._headerData.PartyForConfiguration.Id > 0)
                _viewModel._headerData.Party = _viewModel._headerData.PartyForConfiguration;

            if (_viewModel._headerData.CurrencyForConfiguration != null && _viewModel._headerData.CurrencyForConfiguration.Id > 0)
                _viewModel._headerData.Currency = _viewModel._headerData.CurrencyForConfiguration;

            if (_viewModel._headerData.BranchForConfiguration != null && _viewModel._headerData.BranchForConfiguration.Id > 0)
                _viewModel._headerData.Branch = _viewModel._headerData.BranchForConfiguration;

            if (_viewModel._headerData.LocationForConfiguration != null && _viewModel._headerData.LocationForConfiguration.Id > 0)
                _viewModel._headerData.Location = _viewModel._headerData.LocationForConfiguration;

            if (_viewModel._headerData.StorageBinForConfiguration != null && _viewModel._headerData.StorageBinForConfiguration.Id > 0)
                _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBinForConfiguration;

            // The configured tax class is applied only when the configured party has id 0.
            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0 && _viewModel._headerData.PartyForConfiguration.Id == 0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;

            if (_viewModel._headerData.AgentForConfiguration != null && _viewModel._headerData.AgentForConfiguration.Id > 0)
                _viewModel._headerData.Agent = _viewModel._headerData.AgentForConfiguration;

            _viewModel._footerData.BillDisc = 0;
            // The bill discount is set to zero, and the discount rate goes back to its configured
            // default rather than zero.
            _viewModel._footerData.BillDiscRate = _viewModel._footerData.BillDiscRateConfigDefaultValue;

            txtCopyVNo.Clear();
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();

            _viewModel.ClearingTextFields();

            _viewModel._headerData.InvNo = string.Empty;
            _viewModel._headerData.InvDate = string.Empty;
            _viewModel._headerData.InvRefBillNo = string.Empty;
            _viewModel._headerData.InvRefBillDate = string.Empty;
            // Leaving against-invoice mode here is why EditProcess can rely on the loaded header
            // to set AgainstInvNo again.
            _viewModel._headerData.AgainstInvNo = false;
            _viewModel._footerData.AmountReturn = 0;

            atEditMode = false;

            _viewModel._headerData.FillBalance = _viewModel._headerData.FillBalanceForConfiguration;
        }



        /// <summary>
        /// Clears the body and binds the grid again to the collection _bodyDataSource now holds.
        /// The grid gets focus only outside edit mode.
        /// </summary>
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }


        /// <summary>
        /// Asks for a voucher to cancel. A voucher that is not yet cancelled goes to the
        /// CancelMechanism overload that takes its series and number. An already cancelled voucher
        /// gives a stop message. Invalid input opens the dialog again through recursion, and
        /// closing without OK does nothing.
        /// </summary>
        private void CancelMechanism()
        {
            GarlaRex.NewEditTransactionWindow cancelWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            (cancelWin.txtVoucherNo as TextBox).Focus();
            (cancelWin.cwin as Window).ShowDialog();

            if (cancelWin.cwin.OKClicked)
            {
                if (cancelWin.VoucherNo > 0 && !string.IsNullOrEmpty(cancelWin.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(cancelWin.VoucherSeries, cancelWin.VoucherNo, _fmData.MenuItemId))
                    {
                        CancelMechanism(cancelWin.VoucherSeries, cancelWin.VoucherNo);
                    }
                    else
                    {
                        string VoucherSeriesNumberWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(cancelWin.VoucherSeries, cancelWin.VoucherNo);
                        msh.MessageBox(MessageType.Stop, "Transaction " + "'" + VoucherSeriesNumberWithCharacter + "'" + " Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
    }
}
