/*
 * Runs the print, reprint, validation, clearing, pending-voucher import, charges/deductions,
 * purchase history, product and party lookup and delete actions of a material receipts transaction
 * screen. All of them read and write the header, body and footer data held by _viewModel. Print
 * and reprint both end in PrintMechanism, which removes the last body row, prints, and clears the
 * form only when printing succeeds. Vouchers picked in PendingsWindow become XML, are resolved
 * into products and filled into the body. The flags editMode, ordersDataFilled,
 * materialReceiptsDataFilled and isAgainstTransaction carry state between these paths, and
 * DisableProductQtyBinAndPartyFields then locks fields for rows that came from pendings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor.DataModel;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using TalleTor.Constants;
using TalleTor.Rules;
using PrivoLia;
using ValdaVio;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Printing;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsPFWR_UC.xaml
    /// </summary>
    public partial class MaterialReceiptsPFWRUC : UserControl, ITransaction
    {
        #region Constructors and Functions

        /// <summary>
        /// Fetches the pending record for pendingId and copies its type, voucher number, optional
        /// date and reference-bill fields and its quantities into data. Each returned element
        /// overwrites the same fields, so when the result holds several elements the values of the
        /// last one remain.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, ProductionFENTAZAPurchaseBodyData data)
        {
            XElement xeVoucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));
            string resultScheme = dch.GetResultFromDataBase(SPName.SpSecPendOrdersGetOrderDetailsById.ToString(), xeVoucher, TransType.PendingTypeOrder.ToString());
            // A null or empty result leaves data unchanged and locks nothing.
            if (!string.IsNullOrEmpty(resultScheme))
            {
                XElement xmlResultScheme = XElement.Parse(resultScheme);
                foreach (XElement xePend in xmlResultScheme.Elements())
                {
                    // PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue are read
                    // without null checks, so these attributes must be present. The three
                    // attributes below are optional and are copied only when present.
                    data.PendingTypeId = Convert.ToInt32(xePend.Attribute("PendingTypeId").Value);
                    data.PendingVNo = xePend.Attribute("PendingVNo").Value;
                    data.PendingVNo = xePend.Attribute("PendingVNo").Value;
                    if (xePend.Attribute("PendingDate") != null) { data.PendingDate = xePend.Attribute("PendingDate").Value; }
                    if (xePend.Attribute("RefBillNo") != null) { data.PendingRefBillNo = xePend.Attribute("RefBillNo").Value; }
                    if (xePend.Attribute("RefBillDate") != null) { data.PendingRefBillDate = xePend.Attribute("RefBillDate").Value; }
                    data.PendingQty = Convert.ToDecimal(xePend.Attribute("PendingValue").Value);
                    decimal pendQty = Convert.ToDecimal(xePend.Attribute("PendingSetoffValue").Value);
                    // The balance adds this row's own QtyInBase back to what is still open. For
                    // example, PendingValue 100, PendingSetoffValue 60 and QtyInBase 20 give 100 -
                    // 60 + 20 = 60.
                    data.PendingBalanceQty = data.PendingQty - pendQty + data.QtyInBase;
                    // Rows that come from orders or material receipts lock the branch, party,
                    // product and quantity fields, and they set isAgainstTransaction.
                    if (data.PendingTypeId == Convert.ToInt32(PendingType.Orders) || data.PendingTypeId == Convert.ToInt32(PendingType.MaterialReceipts))
                    {
                        DisableProductQtyBinAndPartyFields();
                        isAgainstTransaction = true;
                    }
                }
            }
        }
        /// <summary>
        /// Print Design
        /// </summary>
        public void PrintDesignTransaction()
        {
            // Builds fresh header, body and summary objects from _viewModel and passes them to
            // NewPrintDesignHelper in PrintDesign mode. No save happens on this path.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            pdh.PrintDesignProcess(new ProductionFENTAZAPurchaseHeaderData(_viewModel), new ProductionFENTAZAPurchaseBodyData(_viewModel), new ProductionFENTAZAPurchaseSummaryData(_viewModel), PrintMode.PrintDesign.ToString());
        }
        /// <summary>
        /// Print
        /// Return Type:bool
        /// </summary>
        /// <returns>Printed:true Otherwise false </returns>
        public bool PrintTransaction()
        {
            // The pending id is fetched again for the header's branch before saving, so Branch
            // must not be null here.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool printed = false;
            // A new entry is saved and an edited one is updated. Printing follows only when that
            // step reports success, so a failed save or update returns false and prints nothing.
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printed = PrintMechanism((int)PrintMode.PrintInAttestTunnel);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // After an update succeeds, the last-voucher display is refreshed and editMode
                    // is cleared. The form is then treated as a new entry.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printed = PrintMechanism((int)PrintMode.PrintInAttestTunnel);
                }
            }
            return printed;
        }

        /// <summary>
        /// Copies the current voucher series and number into the header, prints, and on success
        /// resets the form. New prints and reprints both end here, differing only in
        /// printVariation.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printed = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // Joins the series and number with a space. For example, series "MR" and number 15
            // give "MR 15", which is also the label used for email.
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + ' ' + _viewModel._headerData.VoucherNo.ToString();
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            // Removes the last row from _bodyDataSource itself, not from a copy, so the form's
            // rows change even if printing fails. RowCount then counts the remaining rows; for
            // example, 4 rows become 3. DisableProductQtyBinAndPartyFields also skips the last
            // row.
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            // When sendEmail is set, the print helper is switched to email and given the voucher
            // label and the party's email address.
            if (sendEmail)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                nph._toMailId = _viewModel._headerData.PartyEmail;
            }
            printed = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            // Only a successful print clears the form and recomputes the footer and summary. After
            // a failure the form keeps its data, less the row removed above.
            if (printed)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return printed;
        }



        /// <summary>
        /// Reprint
        /// </summary>
        public bool ReprintTransaction()
        {
            // Opens the reprint dialog. Only OK leads to a reprint, and the method returns true
            // whatever the outcome.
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
        /// Re Print Mechanism
        /// </summary>
        /// <param name="reprintVoucherSeries">Voucher Series</param>
        /// <param name="reprintVoucherNo">Voucher Number</param>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // A number of zero or less, or an empty series, reopens the reprint dialog through
            // ReprintTransaction. This repeats until valid input is given or the dialog is not
            // confirmed.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                // The assignment inside the argument stores reprintVoucherNo in voucherNo first,
                // so PrintMechanism prints that number. RefreshTransaction then resets the screen,
                // whether or not printing succeeded.
                DoReprintMechanism(reprintVoucherSeries, voucherNo = reprintVoucherNo);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Loads a saved voucher by menu item, series and number, refills the view model from the
        /// result, and prints it in Reprint mode. It returns the print result, or false when the
        /// voucher is not found or an exception occurs.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xeVoucher = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                string resultScheme = string.Empty;
                resultScheme = dch.GetResultFromDataBase(SPName.SpSecFinTrailGetSynTransDetailsV13.ToString(), xeVoucher, TransType.Reprint.ToString());
                if (!string.IsNullOrEmpty(resultScheme))
                {
                    // The current values are cleared before loading so rows already on the form do
                    // not mix with the loaded voucher.
                    ClearingTheTransactionValues();
                    XElement xmlResultScheme = XElement.Parse(resultScheme);
                    // The voucher label from the result is split on spaces and only the first part
                    // is kept as the series. For example, "MR 15" gives "MR". The number was
                    // already set in voucherNo by the caller.
                    string SeriesNo = tvh.GetEditedVoucherVS(xmlResultScheme);
                    string[] sPlit = SeriesNo.Split(' ');
                    _voucherSeries = sPlit[0];
                    // Both true flags are passed to the view model's fill routine.
                    // ReassignPartyMstDataItemsSources runs after filling and before printing.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xmlResultScheme, true, true);
                    ReassignPartyMstDataItemsSources();
                    return PrintMechanism((int)PrintMode.Reprint);
                }
                else
                {
                    // An unknown voucher shows a message and reopens the reprint dialog. This call
                    // still returns false afterwards, even if the reopened dialog leads to a
                    // successful reprint.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user and false is returned.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Set Colors To every textblock while Saving
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            // The last voucher label is built from _fmData as series, space, number. It is then
            // passed to vsd.VoucherSeriesDisplay with 0.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + ' ' + _fmData.LastVoucherNo.ToString();
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        /// <summary>
        /// Configure Transaction
        /// </summary>
        public bool ConfigureTransaction()
        {

            // Which ConfigurationInTransactions overload is called depends on whether
            // _fmData.BaseMenuItemId is positive. When it is not, the extra argument 1 is passed.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(this._fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(this._fmData, this, 1);
            }
            return true;
        }
        /// <summary>
        /// Runs the checks in this order: view-model header, user-required header fields in
        /// wpHeader, view-model body, user-required body fields, bill value, reference bill number,
        /// then amount. It stops at the first failure, shows that check's message and returns
        /// false; it returns true only when every check passes.
        /// </summary>
        public bool ValidTransaction()
        {
            bool hValidation = _viewModel.DoHeaderTransactionValidation();
            if (hValidation)
            {
                bool userHValidation = ch.DoUserRequiredHeaderValidation(this.wpHeader);
                if (userHValidation)
                {
                    bool bValidation = _viewModel.DoBodyTransactionValidation();
                    if (bValidation)
                    {
                        // The full body row count, including the last row, is passed along with
                        // userRequiredBodyDict.
                        bool userBValidationNew = ch.DoUserRequiredBodyValidation(this.dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (userBValidationNew)
                        {
                            if (_viewModel.BillValueValidation())
                            {
                                if (RefBillNoValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else msh.MessageBox(MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Bill value should be greater than zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            }
            return false;
        }
        /// <summary>
        /// RefBillNo Validation
        /// </summary>
        /// <returns>true/false</returns>
        private bool RefBillNoValidation()
        {
            bool valid = false;
            // The duplicate reference-bill check runs only when the login option is on and
            // RefBillNo is not empty. Otherwise this check passes. The transaction id and editMode
            // are passed through to ch.RefBillNumberValidation.
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo)) valid = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else valid = true;
            return valid;
        }
        /// <summary>
        /// Refresh Transaction
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Clear Transaction
        /// </summary>
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }
        /// <summary>
        /// Clearing the transaction while Clear
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            // Body values are cleared before header values.
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        /// <summary>
        /// Clearing the transaction Header values
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            _viewModel._footerData.AfterTDS = 0;
            _viewModel._footerData.TDSAmounttoDeduct = 0;
            _viewModel._footerData.ICValue = 0;
            // atEditMode is reset together with the footer's discount, TDS and ICValue fields,
            // which are set to zero.
            atEditMode = false;
        }
        /// <summary>
        /// Clear the Account Body values
        /// </summary>
        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // Rebinds the grid to whatever collection _bodyDataSource holds after the view model
            // has cleared it.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            // Focus moves to the body grid only when the form is not in edit mode.
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(this.dgBody);
            }
        }

        #region Pendings
        /// <summary>
        /// Pending Orders
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Pending Receipts
        /// </summary>
        private void btnPendingReceipts_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Pendings Process
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {

            #region Pendings
            // Branch, party and currency ids must each be positive, checked in that order. The
            // first one missing gets a message and a combo box is focused.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        // Pendings are fetched for the header's party, branch and currency, the
                        // given menu item, and the header date in yyyyMMdd form.
                        ObservableCollection<PendingsData> pendingsDataCollection = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId,
                            _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pendingsDataCollection.Count > 0)
                        {
                            Transactions.PendingsWindow pw = new Transactions.PendingsWindow(pendingsDataCollection, pendingType.ToString());
                            pw.cwin.ShowDialog();
                            // Nothing changes if the user closes the window without choosing
                            // vouchers.
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // Each selected voucher number becomes a VoucherData child under
                                // one PendingVouchersData element tagged with menuItemId. For
                                // example, two selections give two VoucherData elements.
                                XElement xeVouchers = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string voucher in pw.SelectedVouchersList)
                                {
                                    XElement xeVoucher = new XElement("VoucherData", new XAttribute("VoucherNo", voucher));
                                    xeVouchers.Add(xeVoucher);
                                }
                                XElement xePendings = ph.GetProductsXElementByGivenPendingsXElement(xeVouchers, SPName.SpSecFinTrailGetReferenceReceiptDetails, TalleTor.LandevelEnums.TransType.MaterialReceiptsForPFWR);
                                // The body is cleared before filling unless the branch below
                                // decides to keep it. That decision is made only when the body
                                // holds more than one row.
                                bool clearBodyDatafirst = true;
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // The prompt appears only when one pending type is
                                        // imported while rows of the other type are already
                                        // filled. Answering No keeps the body but removes rows of
                                        // the type being imported, and then fills without clearing
                                        // first.
                                        if (((pendingType == PendingType.Orders && materialReceiptsDataFilled) || (pendingType == PendingType.MaterialReceipts && ordersDataFilled)))
                                        {
                                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                clearBodyDatafirst = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In edit mode there is no prompt. editMode is cleared and
                                        // the body is cleared before filling.
                                        editMode = false;
                                    }
                                }
                                XElement xeHelperData = new XElement("Data");
                                // The pending type is cast to the other PendingType enum by its
                                // integer value, so the two enums must have matching numbers.
                                _viewModel.BodyFillingValues(xePendings, xeHelperData, clearBodyDatafirst, (PrivoLia.PendingType)(int)pendingType);
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // Records which type has been filled. Only an orders import locks
                                // fields here; a material receipts import only sets its flag.
                                if (pendingType == PendingType.Orders)
                                {
                                    ordersDataFilled = true;
                                    DisableProductQtyBinAndPartyFields();
                                }
                                else if (pendingType == PendingType.MaterialReceipts)
                                {
                                    materialReceiptsDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
            #endregion
        }

        /// <summary>
        /// Disable product,quantity,bin and party fields in slip filling
        /// </summary>
        private void DisableProductQtyBinAndPartyFields()
        {
            // Locks the branch and party combo boxes. It then checks every body row except the
            // last whose PendingTypeId is Orders or MaterialReceipts and disables its product
            // cell. Material receipts rows also lock the quantity cell and the location and
            // storage-bin combo boxes.
            this.comboBranch.IsEnabled = false;
            this.comboParty.IsEnabled = false;
            int i = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in _viewModel._bodyDataSource)
            {
                if (i < _viewModel._bodyDataSource.Count() - 1)
                {
                    if (bodyData.PendingTypeId == Convert.ToInt32(PendingType.Orders) || bodyData.PendingTypeId == Convert.ToInt32(PendingType.MaterialReceipts))
                    {
                        if (bodyData.PendingTypeId == Convert.ToInt32(PendingType.MaterialReceipts))
                        {
                            this.comboLocation.IsEnabled = false;
                            this.comboStorageBin.IsEnabled = false;
                        }
                        // A row that is not realized yet has no container. Updating the layout and
                        // scrolling the row into view creates it before the lookup is retried.
                        var item1 = (this.dgBody.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
                        if (item1 == null)
                        {
                            this.dgBody.UpdateLayout();
                            this.dgBody.ScrollIntoView(this.dgBody.Items[i]);

                            item1 = (this.dgBody.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
                        }
                        if (item1 != null)
                        {
                            var presenter1 = GetVisualChild<DataGridCellsPresenter>(item1);
                            if (presenter1 == null)
                            {
                                // If the row's cells presenter is still missing, scrolling to the
                                // first column and searching again gives it a second chance.
                                this.dgBody.ScrollIntoView(i, this.dgBody.Columns[0]);  // bring the column into view
                                presenter1 = GetVisualChild<DataGridCellsPresenter>(item1);
                            }
                            if (presenter1 != null)
                            {
                                if (presenter1.Items != null)
                                {
                                    List<int> indexes = new List<int>();
                                    indexes.Add(this.dgBody.Columns.IndexOf(this.dgtmpProduct));
                                    if (bodyData.PendingTypeId == Convert.ToInt32(PendingType.MaterialReceipts))
                                    {
                                        indexes.Add(this.dgBody.Columns.IndexOf(this.dgtcQty));
                                    }
                                    foreach (var index in indexes)
                                    {
                                        // IndexOf returns -1 when the column is not in
                                        // dgBody.Columns, and such indexes are skipped. Cells
                                        // whose container is null are skipped as well.
                                        if (index >= 0)
                                        {
                                            var checkbx = presenter1.ItemContainerGenerator.ContainerFromIndex(index) as DataGridCell;
                                            if (checkbx != null)
                                            {
                                                // This disables only the cell's visual container.
                                                // The row data itself is not marked.
                                                checkbx.IsEnabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Get Visual Child
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        /// <summary>
        /// Clear Filled Pending Data
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            // Replaces _bodyDataSource with a new collection that leaves out rows of
            // pendingTypeId. The grid is not rebound here; DoPendingsProcess rebinds it after
            // filling.
            _viewModel._bodyDataSource = new ObservableCollection<ProductionFENTAZAPurchaseBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion


        /// <summary>
        /// ChargeDeductions Calculation
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The charges control is created with the header's exchange rate, date and tax class,
            // plus the string "1".
            ChargesDeductionsUC cd = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow cdWin = new CustomWindow(cd, "Ok", "Close", "Charges Deductions");
            cdWin.Width = 900;
            cdWin.Height = 400;
            // Existing charges are handed to the control. Setting ItemsSource to null first forces
            // its grid to rebind.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cd._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cd.dgBody.ItemsSource = null;
                cd.dgBody.ItemsSource = cd._chargesDeductionDataSource;
            }
            cdWin.ShowDialog();
            // On OK, the edited charges are adopted only if cd.Validation passes. The summary is
            // recomputed after any OK, even when the charges were not adopted.
            if (cdWin.OKClicked)
            {
                if (cd.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cd._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        /// <summary>
        /// History
        /// </summary>
        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            GetPurchaseHistoryData();
        }
        /// <summary>
        /// Get Purchase History Data
        /// </summary>
        private void GetPurchaseHistoryData()
        {
            // Branch, party and location must not be null, but only branch and party ids are
            // checked for positive values. When any of these is null, or no grid cell or body row
            // is selected, nothing happens and no message is shown.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    if (this.dgBody.CurrentCell != null)
                    {
                        if (this.dgBody.CurrentCell.Item != null)
                        {
                            if (this.dgBody.CurrentCell.Item is ProductionFENTAZAPurchaseBodyData)
                            {
                                ProductionFENTAZAPurchaseBodyData pbd = this.dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;
                                if (pbd.Product != null && pbd.Product.Id > 0)
                                {
                                    XElement xeHistory = new XElement("ReportData",
                                        new XElement("Options",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                        new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                        new XAttribute("ProductId", pbd.Product.Id)));
                                    // The lookup uses the menu item, branch, party account and the
                                    // selected row's product. A non-empty result is shown in
                                    // PurchaseHistory, together with that branch and product.
                                    string resultScheme = dch.GetResultFromDataBase(SPName.SpSecFinTrailGetPurchaseHistoryUnit.ToString(), xeHistory, TransType.PurchaseHistory.ToString());
                                    if (!string.IsNullOrEmpty(resultScheme))
                                    {
                                        XElement xmlResultScheme = XElement.Parse(resultScheme);
                                        Transactions.PurchaseHistory ph = new Transactions.PurchaseHistory(xmlResultScheme, _menuItemId, "Purchase History");
                                        ph._viewModel._headerData.Branch = _viewModel._headerData.Branch;
                                        ph._viewModel._headerData.Product = pbd.Product;
                                        ph.cwin.ShowDialog();
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "There is no History for this Product.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Please Select Product.");
                                }
                            }
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Branch,Location and Party.");
                }
            }
        }
        /// <summary>
        /// Generate Barcode
        /// </summary>
        private void btnBarcodeDesign_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region Masters
        /// <summary>
        /// The product list is filled only while constructorOpen is set and
        /// ProductComboBox.accoountWindowOpened is not. A location-wise top-50 list is used when
        /// the header has a location; otherwise the general top-50 list is loaded only when the
        /// row's product id is 0.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    ProductionFENTAZAPurchaseBodyData pbd = cb.DataContext as ProductionFENTAZAPurchaseBodyData;
                    if (pbd != null)
                    {
                        List<CommonMstData> lastProjectIdAndLocationWiseRawMaterialsList = new List<CommonMstData>();

                        if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                        {
                            lastProjectIdAndLocationWiseRawMaterialsList = lh.GetTop50ProductsAndLocationWiseRawMaterialsFromDataBase(_viewModel._headerData.Location.Id);
                        }
                        else
                        {
                            if (pbd.Product.Id == 0)
                            {
                                lastProjectIdAndLocationWiseRawMaterialsList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.None);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pbd.Product, _viewModel.ProductList, lastProjectIdAndLocationWiseRawMaterialsList);
                    }
                }
                // The KeyUp handler is attached again every time the combo box's Loaded event
                // fires.
                cb.KeyUp += comboProduct_KeyUp;
            }
        }
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text filters ProductList by the header location when one is set. Otherwise it
            // uses MasterType.Starts with id 0.
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.ProjectId_LocationidWise, _viewModel._headerData.Location.Id);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Starts, 0);
            }
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }
            int index1 = Convert.ToInt32((sender as ComboBox).TabIndex);
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Accounts Master Window Open
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Takes the first menu item whose id equals TypeId. Indexing with [0] throws when
                // no menu item matches.
                LandevelMenuItemData fmAdd = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanel mw = new MainWindowPanelHelper().GetMainWindow();
                if (mw != null)
                {
                    MenuItemHelper mh = new MenuItemHelper(mw);
                    mh.AddPage(fmAdd);
                    // Opens the page, disables the main window's MinimizeContainer, and stores
                    // TypeId in the static ProductComboBox.typeIdOfComboBox.
                    mw.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        #endregion
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter key input ("\r") is skipped. The option ShowOnlySuppliersInPurchase decides
            // which account group filters the party list.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.None, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.None, _viewModel._headerData.Branch);
                }
            }
        }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // isBarcodeGenerate is true only while the save call runs on a new TransactionWindow
            // built around this control. Code that reads the flag during that save sees it set.
            isBarcodeGenerate = true;
            TransactionWindow win = new TransactionWindow(_fmData.MenuItemCaption, this);
            win.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        public int DeleteTransaction()
        {
            // Returns 1 whatever the delete dialog leads to.
            DeleteMechanism();
            return 1;
        }
        private void DeleteMechanism()
        {
            // The delete dialog is opened with the header date and _fmData, and the voucher number
            // box is focused. Only OK proceeds.
            NewDeleteTransactionWindow delWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            delWin.txtVoucherNo.Focus();
            delWin.cwin.ShowDialog();
            if (delWin.cwin.OKClicked)
            {
                DeleteMechanism(delWin.VoucherSeries, delWin.VoucherNo);
            }
        }
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // For valid input, pendings are checked first. A non-zero result from
            // ch.CheckPendingsExecuted blocks the deletion and shows a message.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int pendingExecuted = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (pendingExecuted == 0)
                {
                    int deleted = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SpSecFinTrailDelStockEntry.ToString());
                    // If the deletion result equals TransType.Edit as an int, the delete dialog
                    // opens again; any other result refreshes the screen.
                    if (deleted == (int)TransType.Edit)
                    {
                        DeleteMechanism();
                    }
                    else RefreshTransaction();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Transaction '" + deleteVoucherSeries + ' ' + deleteVoucherNo + "' can not be deleted \n because of pendings executed.");
                }
            }
            else
            {
                // A number of zero or less, or an empty series, reopens the delete dialog.
                DeleteMechanism();
            }
        }
    }
}
