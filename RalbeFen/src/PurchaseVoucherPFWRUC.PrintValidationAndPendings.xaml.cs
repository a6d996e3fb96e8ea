/*
 * Drives a purchase voucher screen's save-and-print, reprint, validation, pending-order import,
 * charges, purchase history and delete actions. The shared view model's header, body, footer and
 * charges data carry all state, and database calls through dch take an XElement request and return
 * an XML string that is parsed back with XElement. Printing a new or edited voucher first saves or
 * updates it, and reprinting first loads a stored voucher into the view model; both then go
 * through PrintMechanism, which trims the grid's blank row and clears the screen after a
 * successful print. Importing pendings fills body rows from the chosen pending vouchers and then
 * locks branch, party and some body cells. The fields editMode, voucherNo, _voucherSeries,
 * ordersDataFilled and materialReceiptsDataFilled carry state between these flows.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PurchaseVoucherPFWRUC.xaml
    /// </summary>
    public partial class PurchaseVoucherPFWRUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Transaction Events

        #region 1. Filling the Fields
        /// <summary>
        /// Looks up one pending entry by id and copies its type, number, dates, reference bill and
        /// quantities onto the given body row. A null or empty result leaves the row as it was. If
        /// the result holds several elements, each one overwrites the same fields, so the last one
        /// wins. PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue are read without
        /// null checks, so the result is expected to carry them. The three optional attributes keep
        /// their old values when they are absent.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, ProductionFENTAZAPurchaseBodyData data)
        {
            XElement PE =
              new XElement("Voucher",
                  new XElement("VoucherData",
                      new XAttribute("PendingId", pendingId)));
            string Result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.data_diplaydata.ToString(), PE, TalleTor.LandevelEnums.TransType.MethodToGetDataFromSPInDatabase.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                XElement result = XElement.Parse(Result);
                foreach (XElement XE in result.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(XE.Attribute("PendingTypeId").Value);
                    data.PendingVNo = XE.Attribute("PendingVNo").Value;
                    data.PendingVNo = XE.Attribute("PendingVNo").Value;
                    if (XE.Attribute("PendingDate") != null)
                    {
                        data.PendingDate = XE.Attribute("PendingDate").Value;
                    }
                    if (XE.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = XE.Attribute("RefBillNo").Value;
                    }
                    if (XE.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = XE.Attribute("RefBillDate").Value;
                    }
                    data.PendingQty = Convert.ToDecimal(XE.Attribute("PendingValue").Value);
                    decimal setOffValue = Convert.ToDecimal(XE.Attribute("PendingSetoffValue").Value);
                    // The balance adds the row's own base quantity back to what is left after the
                    // set-off. For example, PendingValue 100, PendingSetoffValue 60 and QtyInBase
                    // 20 give 100 - 60 + 20 = 60.
                    data.PendingBalanceQty = data.PendingQty - setOffValue + data.QtyInBase;
                    // A row that comes from a PO or SO pending locks branch, party and the
                    // pending-bound cells, and marks the screen as an against-transaction entry.
                    if (data.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PO) || data.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SO))
                    {
                        this.DisableProductQtyBinAndPartyFields();
                        this.isAgainstTransaction = true;
                    }
                }
            }
        }
        #endregion

        #region 2. Print Transaction
        public void PrintDesignTransaction()
        {
            // Runs the print designer in Study mode. It hands over fresh header, body and summary
            // data objects, each built from the current view model.
            GarlaRex.Helpers.NewPrintDesignHelper printHelper = new GarlaRex.Helpers.NewPrintDesignHelper(this._menuItemId, ValdaVio.PrintMode.Study.ToString());
            printHelper.PrintDesignProcess(new ProductionFENTAZAPurchaseHeaderData(this._viewModel), new ProductionFENTAZAPurchaseBodyData(this._viewModel), new ProductionFENTAZAPurchaseSummaryData(this._viewModel), ValdaVio.PrintMode.Study.ToString());
        }

        public bool PrintTransaction()
        {
            // The pending id is fetched again for the selected branch before saving, so the save
            // uses the value for the current branch.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool res = false;
            // A new voucher is saved and an edited one is updated, and printing runs only when
            // that step reports success. A failed save or update returns false and prints nothing.
            // After an update, the last-voucher display is refreshed and edit mode is left before
            // printing.
            if (!this.editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    res = this.PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    this.editMode = false;
                    res = this.PrintMechanism(1);
                }
            }
            return res;
        }

        /// <summary>
        /// Stamps the current series and number onto the header and prints header, body rows and
        /// footer. The combined label is the series, a space and the number, so series "PV" and
        /// number 15 give "PV 15". printVariation is 1 when called from PrintTransaction and 2 when
        /// called from a reprint.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool retValue = false;
            this._viewModel._headerData.VoucherSeries = this._voucherSeries;
            this._viewModel._headerData.VoucherNo = this.voucherNo;
            this._viewModel._headerData.VoucherSeriesNo = this._viewModel._headerData.VoucherSeries + " " + this._viewModel._headerData.VoucherNo;
            NewPrintHelper printHelper = new NewPrintHelper(this._menuItemId);

            // The body grid keeps a trailing blank entry row, and it is dropped here so it is
            // neither printed nor counted in RowCount. This runs before printing, and the last row
            // is dropped only while it has no product chosen.
            if (this._viewModel._bodyDataSource.Count > 0 && (this._viewModel._bodyDataSource[this._viewModel._bodyDataSource.Count - 1].Product == null || this._viewModel._bodyDataSource[this._viewModel._bodyDataSource.Count - 1].Product.Id == 0)) this._viewModel._bodyDataSource.RemoveAt(this._viewModel._bodyDataSource.Count - 1);
            // RowCount is set after the trim, so it counts only real rows.
            this._viewModel._footerData.RowCount = this._viewModel._bodyDataSource.Count;

            // When sendEmail is set, the print helper is switched to email output, with the
            // voucher label as the reference and the party's email as the recipient.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = this._viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = this._viewModel._headerData.PartyEmail;
            }

            retValue = printHelper.PrintProcess(this._viewModel._headerData, this._viewModel._bodyDataSource, this._viewModel._footerData, true, printVariation);
            // The screen is cleared and the footer and summary are recomputed only after a
            // successful print. A failed print leaves the entered data in place so it can be
            // retried.
            if (retValue)
            {
                this.ClearingTheTransactionValues();
                this._viewModel.UpdateFooterData();
                this._viewModel.UpdateSummaryValues();
            }
            return retValue;
        }

        /// <summary>
        /// Asks for a series and number and reprints that voucher when OK is pressed. It returns
        /// true whether the dialog was confirmed or cancelled.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(this._menuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// The number must be above zero and the series must be non-empty. Otherwise the reprint
        /// dialog opens again, and this repeats until valid input is given or the dialog is
        /// cancelled.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string str = reprintVoucherSeries;
                int num2 = reprintVoucherNo;
                // voucherNo is set before reprinting because PrintMechanism copies it into the
                // header. The screen is refreshed once the reprint is done.
                this.voucherNo = num2;
                this.DoReprintMechanism(str, num2);
                this.RefreshTransaction();
            }
            else
            {
                this.ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the stored voucher for this menu item, series and number, fills the view model
        /// from it and prints it with variation 2. An empty result shows a message, reopens the
        /// reprint dialog and returns false. Any exception is shown as a message and also returns
        /// false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement XE =
                  new XElement("Voucher",
                      new XElement("VoucherData",
                          new XAttribute("MenuItemId", this._menuItemId),
                          new XAttribute("VS", voucherSeries_Reprint),
                          new XAttribute("VN", voucherNo_Reprint)));

                string Result = string.Empty;
                Result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.data_voucher_reprint.ToString(), XE, TalleTor.LandevelEnums.TransType.EditData.ToString());
                if (!string.IsNullOrEmpty(Result))
                {
                    // The screen is cleared before filling, so rows from the previous entry do not
                    // mix with the reprinted voucher.
                    ClearingTheTransactionValues();

                    XElement result = XElement.Parse(Result);

                    // Only the text before the first space of the stored label is kept as the
                    // series; for example "PV 15" gives "PV". PrintMechanism then rebuilds the
                    // label from this value and voucherNo.
                    string vsn = tvh.GetEditedVoucherVS(result);
                    string[] vsnAr = vsn.Split(' ');
                    _voucherSeries = vsnAr[0];
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(result, true, true);

                    // The party list sources are reassigned after filling, so the party combo
                    // shows the loaded voucher's party.
                    this.ReassignPartyMstDataItemsSources();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    this.ReprintTransaction();
                    return false;
                }
            }
            catch (Exception exception)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, exception.Message);
            }
            return false;
        }

        /// <summary>
        /// Builds the last-voucher label from the form data as series, space and number, and passes
        /// it to the series display with 0.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            this._viewModel._headerData.LastVNo = (this._fmData.LastVoucherSeries + " " + this._fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(this._viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Applies the screen configuration. When BaseMenuItemId is positive it calls the overload
        /// without the extra argument, and otherwise it passes 1. It always returns true.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (this._fmData.BaseMenuItemId > 0)
            {
                this.ch.ConfigurationInTransactions(this._fmData, this);
            }
            else
            {
                this.ch.ConfigurationInTransactions(this._fmData, this, 1);
            }
            return true;
        }
        #endregion

        #region 3. Transaction Validation
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing a single
        /// message and returning false. The order is: view-model header, user-required header
        /// fields, view-model body, user-required body fields, bill value above zero, duplicate
        /// reference bill number, and adjustments not above the bill value. The two header checks
        /// share one message, and so do the two body checks.
        /// </summary>
        public bool ValidTransaction()
        {
            bool res = _viewModel.DoHeaderTransactionValidation();
            if (res)
            {
                bool userRequiredFields = ch.DoUserRequiredHeaderValidation(this.wpHeader);
                if (userRequiredFields)
                {
                    bool bodyEntry = _viewModel.DoBodyTransactionValidation();
                    if (bodyEntry)
                    {
                        bool valid = ch.DoUserRequiredBodyValidation(this.dgBody, this._viewModel._bodyDataSource, this._viewModel._bodyDataSource.Count, this.userRequiredBodyDict);
                        if (valid)
                        {
                            if (_viewModel.BillValueValidation())
                            {
                                if (this.RefBillNoValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Bill value should be greater than zero.");
                            }

                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Body.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// The duplicate reference-bill check runs only when the user option forbids duplicates and
        /// a reference number was entered; otherwise this check passes. The lookup receives the
        /// menu item, the current transaction id, the party, the number and the edit-mode flag.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool operationalValidation = false;
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                operationalValidation = ch.RefBillNumberValidation(this._fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, this.editMode);
            else operationalValidation = true;
            return operationalValidation;
        }
        #endregion

        /// <summary>
        /// Refreshing the screen is handed to the shared helper, which receives the form data.
        /// </summary>
        public void RefreshTransaction()
        {
            this.ch.NewMenuCallingWhenRefreshTransaction(this._fmData);
        }

        /// <summary>
        /// Clearing the screen is handed to the shared helper, which receives the form data.
        /// </summary>
        public void ClearTransaction()
        {
            this.ch.NewMenuCallingWhenClearTransaction(this._fmData);
        }

        /// <summary>
        /// Resets the screen for the next entry by clearing the body rows and charges first, then
        /// the header text fields and footer discounts.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            this.ClearingAccountsBodyValues();
            this.ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            this._viewModel.ClearingTextFields();
            // The footer's bill discount, discount rate, TDS and IC values are zeroed, and
            // atEditMode is turned off.
            this._viewModel._footerData.BillDisc = decimal.Zero;
            this._viewModel._footerData.BillDiscRate = decimal.Zero;
            this._viewModel._footerData.AfterTDS = decimal.Zero;
            this._viewModel._footerData.TDSAmounttoDeduct = decimal.Zero;
            this._viewModel._footerData.ICValue = decimal.Zero;

            this.atEditMode = false;
        }

        private void ClearingAccountsBodyValues()
        {
            this._viewModel.ClearingAccountsBodyValues();
            // The grid is pointed at _bodyDataSource again because the view model's collection can
            // be a new instance, as ClearTheFilledPendingData creates one. Without this the grid
            // would keep showing the old rows.
            this.dgBody.ItemsSource = this._viewModel._bodyDataSource;
            this._viewModel._chargesDeductionDataSource.Clear();
            // Focus moves to the body grid only for a new entry, not while editing.
            if (!this.editMode)
            {
                this.ch.GotFocusToBodyDataGrid(this.dgBody);
            }
        }

        #region Button operations in main transaction window
        #region Button PendingOrders & PendingReceipts
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The pending receipts button imports PO pendings using a fixed menu item id.
        /// </summary>
        private void btnPendingReceipts_Click(object sender, RoutedEventArgs e)
        {
            this.DoPendingsProcess(TalleTor.LandevelEnums.PendingType.PO, (int)TalleTor.LandevelEnums.MenuItemId.PFWR_P_2802807);
        }

        /// <summary>
        /// Imports rows from pending vouchers the user picks for the selected branch, party and
        /// currency at the header date. Branch, party and currency ids must each be above zero and
        /// are checked in that order. Each failure shows a message and moves focus.
        /// </summary>
        private void DoPendingsProcess(TalleTor.LandevelEnums.PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (this._viewModel._headerData.Currency.Id > 0)
                    {
                        TalleTor.Helpers.PendingsHelper ph = new TalleTor.Helpers.PendingsHelper();
                        var data = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, this._viewModel._headerData.Currency.Id, this._viewModel._headerData.DateAsyyyyMMdd);
                        // An empty pending list only shows a message naming the pending type and
                        // the party.
                        if (data.Count > 0)
                        {
                            RalbeFen.Transactions.PendingsWindow pendingWindow = new Transactions.PendingsWindow(data, pendingType.ToString());
                            pendingWindow.cwin.ShowDialog();
                            if (pendingWindow.SelectedVouchersList.Count > 0)
                            {
                                // The selected voucher numbers become one PendingVouchersData
                                // element holding the menu item id, with one VoucherData child per
                                // selection; for example, two picks give two children. The
                                // database turns this into the product rows to add.
                                XElement pendingXE =
                                       new XElement("PendingVouchersData",
                                           new XAttribute("MenuItemId", menuItemId));
                                foreach (string voucherNum in pendingWindow.SelectedVouchersList)
                                {
                                    XElement voucherXE =
                                    new XElement("VoucherData",
                                         new XAttribute("VoucherNo", voucherNum));
                                    pendingXE.Add(voucherXE);
                                }
                                XElement resultXE = ph.GetProductsXElementByGivenPendingsXElement(pendingXE, TalleTor.LandevelEnums.SPName.PFWRProductsXEByGivenPendingsXE_20200829_v465, TalleTor.LandevelEnums.TransType.PendingTypes);
                                bool binAssignForTheBody = true;
                                // More than one row means at least one real row besides the
                                // trailing blank row. While editing, no prompt is shown and edit
                                // mode is simply switched off.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // The prompt appears only when the other pending type was
                                        // imported earlier. SO checks materialReceiptsDataFilled,
                                        // which only a PO import sets, and PO checks
                                        // ordersDataFilled, which only an SO import sets.
                                        if ((pendingType == TalleTor.LandevelEnums.PendingType.SO && this.materialReceiptsDataFilled) || (pendingType == TalleTor.LandevelEnums.PendingType.PO && this.ordersDataFilled))
                                        {
                                            // When the message call returns false, rows whose
                                            // PendingTypeId equals the type being imported are
                                            // removed, and bin assignment for the new rows is
                                            // turned off.
                                            if (!msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                binAssignForTheBody = false;
                                                this.ClearTheFilledPendingData((int)pendingType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }
                                XElement XE = new XElement("Data");
                                // The pending type is converted to the other enum through its
                                // number, so the two enums must use the same numeric values.
                                _viewModel.BodyFillingValues(resultXE, XE, binAssignForTheBody, (PrivoLia.PendingType)(int)pendingType);
                                // The grid is bound again because ClearTheFilledPendingData may
                                // have replaced the collection.
                                this.dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // After an SO import the fields are locked at once; after a PO
                                // import only the flag is set here.
                                if (pendingType == TalleTor.LandevelEnums.PendingType.SO)
                                {
                                    this.ordersDataFilled = true;
                                    this.DisableProductQtyBinAndPartyFields();
                                }
                                else if (pendingType == TalleTor.LandevelEnums.PendingType.PO)
                                    this.materialReceiptsDataFilled = true;
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + this._viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }
        /// <summary>
        /// Disables the branch and party combos, then locks cells in rows that come from PO or SO
        /// pendings. The product cell is locked for both types. PO rows also lock the quantity cell
        /// and disable the location and storage-bin combos. The last row, the blank entry row, is
        /// skipped, so with 4 rows only indexes 0 to 2 are checked.
        /// </summary>
        private void DisableProductQtyBinAndPartyFields()
        {
            this.comboBranch.IsEnabled = false;
            this.comboParty.IsEnabled = false;
            int index = 0;
            foreach (var item in this._viewModel._bodyDataSource)
            {
                if (index < this._viewModel._bodyDataSource.Count() - 1)
                {
                    if (item.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PO) ||
                        item.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SO))
                    {
                        if (item.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PO))
                        {
                            this.comboLocation.IsEnabled = false;
                            this.comboStorageBin.IsEnabled = false;
                        }
                        // A row outside the visible area may have no container yet, so the grid's
                        // layout is updated and the row is scrolled into view before the lookup is
                        // tried again. Rows still without a container are skipped.
                        DataGridRow selectedRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
                        if (selectedRow == null)
                        {
                            this.dgBody.UpdateLayout();
                            this.dgBody.ScrollIntoView(this.dgBody.Items[index]);
                            selectedRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
                        }
                        if (selectedRow != null)
                        {
                            DataGridCellsPresenter presenter = PurchaseVoucherPFWRUC.GetVisualChild<DataGridCellsPresenter>(selectedRow);
                            // When the cells presenter is not found, the grid is scrolled with the
                            // first column and the search is tried once more.
                            if (presenter == null)
                            {
                                this.dgBody.ScrollIntoView(index, this.dgBody.Columns[0]);
                                presenter = PurchaseVoucherPFWRUC.GetVisualChild<DataGridCellsPresenter>(selectedRow);
                            }
                            if (presenter != null)
                            {
                                if (presenter.Items != null)
                                {
                                    // IndexOf returns -1 for a column that is not in the grid, and
                                    // the i >= 0 check skips it. Cells with no generated container
                                    // are also skipped.
                                    List<int> idx = new List<int>();
                                    idx.Add(this.dgBody.Columns.IndexOf(this.dgtmpProduct));
                                    if (item.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PO))
                                    {                                        
                                        idx.Add(this.dgBody.Columns.IndexOf(this.dgtcQty));
                                    }
                                    foreach (int i in idx)
                                    {
                                        if (i >= 0)
                                        {
                                            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                                            if (cell != null)
                                            {
                                                cell.IsEnabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                index++;
            }
        }
        /// <summary>
        /// Searches depth-first for the first descendant of type T. Each child is tested before the
        /// search goes into its own children and before it moves to the next sibling. It returns
        /// null when nothing matches, including when the parent has no children.
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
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
        /// Replaces the body collection with a new one that leaves out rows of the given pending
        /// type. Because the instance changes, the caller must bind the grid to it again.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            this._viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<ProductionFENTAZAPurchaseBodyData>(this._viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion


        #region Button ChargesDeductions
        /// <summary>
        /// Opens the charges and deductions editor in a 900 by 400 window, passing the exchange
        /// rate, date and tax class from the header. Any existing charges are handed to the editor,
        /// and its grid source is set to null and back to force a fresh bind. On OK, the editor's
        /// charges are taken only when its validation passes. The summary is recomputed on every
        /// OK.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesUC = new ChargesDeductionsUC(this._viewModel._headerData.ExchangeRate, this._viewModel._headerData.Date, this._viewModel._headerData.TaxClass, "1");
            GarlaRex.ControlFactory.CustomWindow cwin = new GarlaRex.ControlFactory.CustomWindow(chargesUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (this._viewModel._chargesDeductionDataSource.Count > 0)
            {
                chargesUC._chargesDeductionDataSource = this._viewModel._chargesDeductionDataSource;
                chargesUC.dgBody.ItemsSource = null;
                chargesUC.dgBody.ItemsSource = chargesUC._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                if (chargesUC.Validation())
                {
                    this._viewModel._chargesDeductionDataSource = chargesUC._chargesDeductionDataSource;
                }
                this._viewModel.UpdateChargedDeductionsSummary();
            }
        }
        #endregion

        #region Button History
        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            GetPurchaseHistoryData();
        }

        /// <summary>
        /// Shows purchase history for the product in the grid's current row for the selected branch
        /// and party. Nothing happens when branch, party or location is null or when the current
        /// row is not a body row. The id check covers only branch and party, even though the
        /// message mentions location too.
        /// </summary>
        private void GetPurchaseHistoryData()
        {
            if (this._viewModel._headerData.Branch != null && this._viewModel._headerData.Party != null && this._viewModel._headerData.Location != null)
            {
                if (this._viewModel._headerData.Branch.Id > 0 && this._viewModel._headerData.Party.Id > 0)
                {
                    ProductionFENTAZAPurchaseBodyData data = this.dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;
                    if (data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            XElement XE =
                               new XElement("ReportData",
                                   new XElement("Options",
                                       new XAttribute("MenuItemId", this._menuItemId),
                                       new XAttribute("BranchId", this._viewModel._headerData.Branch.Id),
                                       new XAttribute("AccountId", this._viewModel._headerData.Party.Id),
                                       new XAttribute("ProductId", data.Product.Id)));


                            // An empty result means no history and shows a message. Otherwise the
                            // history window gets the branch and product before it opens.
                            string Result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.data_purchase_history.ToString(), XE, TalleTor.LandevelEnums.TransType.MethodToGetDataFromSPInDatabase.ToString());
                            if (!string.IsNullOrEmpty(Result))
                            {
                                XElement result = XElement.Parse(Result);
                                RalbeFen.Transactions.PurchaseHistory ph = new RalbeFen.Transactions.PurchaseHistory(result, this._menuItemId, "Purchase History");
                                ph._viewModel._headerData.Branch = _viewModel._headerData.Branch;
                                ph._viewModel._headerData.Product = data.Product;
                                ph.cwin.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "There is no History for this Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Product.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Branch,Location and Party.");
                }
            }
        }
        #endregion

        #region Button BarcodeDesign
        private void btnBarcodeDesign_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Button NewBillDetail
        /// <summary>
        /// While the screen is being built and no account window is open, the combo takes focus and
        /// is filled with a short starting list. With a location chosen, that list is the
        /// location-wise products and raw materials. Without one, it is the top 50 products, but
        /// only when the row has no product yet; otherwise the list is empty. The KeyUp handler is
        /// attached whether or not that filling ran.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (this.constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    ProductionFENTAZAPurchaseBodyData data = comboBox.DataContext as ProductionFENTAZAPurchaseBodyData;
                    if (data != null)
                    {
                        List<PrivoLia.CommonMstData> resultSecond = new List<PrivoLia.CommonMstData>();
                        if (this._viewModel._headerData.Location != null && this._viewModel._headerData.Location.Id > 0)
                        {
                            resultSecond = this.lh.GetTop50ProductsAndLocationWiseRawMaterialsFromDataBase(this._viewModel._headerData.Location.Id);
                        }
                        else
                        {
                            if (data.Product.Id == 0)
                            {
                                resultSecond = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Product_Product_1119, TalleTor.LandevelEnums.MasterType.Master_List_1);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, data.Product, this._viewModel.ProductList, resultSecond);
                    }
                }
                comboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        /// <summary>
        /// Typed text searches products for the chosen location, or searches all products with
        /// location 0 when none is chosen.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (this._viewModel._headerData.Location != null && this._viewModel._headerData.Location.Id > 0)
            {
                this.ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Product_Product_1119, sender as ComboBox, e, this._viewModel.ProductList, TalleTor.LandevelEnums.MasterType.ProductProduct_Location_SP_List_16, this._viewModel._headerData.Location.Id);
            }
            else
            {
                this.ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Product_Product_1119, sender as ComboBox, e, this._viewModel.ProductList, TalleTor.LandevelEnums.MasterType.ProductProduct_SP_List_14, 0);
            }
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int tabIndex = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the master page whose menu item id equals the combo's TypeId inside the main
        /// window. While that page is open, the minimize container is disabled and the combo's type
        /// is kept in a static field. A matching menu item must exist, because the first element is
        /// read by index. Nothing happens when TypeId is not positive or no main window is found.
        /// </summary>
        private void AccountsMasterWindowOpen(GarlaRex.ControlFactory.ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                TalleTor.Constants.LandevelMenuItemData LandevelMenuItemData = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                GarlaRex.MainWindowPanel mw = new GarlaRex.Helpers.MainWindowPanelHelper().GetMainWindow();
                if (mw != null)
                {
                    MenuItemHelper mih = new MenuItemHelper(mw);
                    mih.AddPage(LandevelMenuItemData);
                    mw.MinimizeContainer.IsEnabled = false;
                    GarlaRex.ControlFactory.ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        #endregion
        #endregion

        #region Control Events

        #region Control PreviewTextInput
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The Enter key is excluded, so pressing it does not start a party search.
            if (e.Text != "\r")
            {
                // A user option picks whether the list holds only suppliers or all parties; both
                // also include cash, bank and OD accounts, filtered by the header branch.
                if (TalleTor.Constants.LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    this.ch.comboCommonMstPreviewTextInput(new PrivoLia.MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, this._viewModel.PartyList, TalleTor.LandevelEnums.MasterType.Master_List_1, this._viewModel._headerData.Branch);
                }
                else
                {
                    this.ch.comboCommonMstPreviewTextInput(new PrivoLia.MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, this._viewModel.PartyList, TalleTor.LandevelEnums.MasterType.Master_List_1, this._viewModel._headerData.Branch);
                }
            }
        }
        #endregion

        #region BarCode Triggering Save Button
        /// <summary>
        /// Runs the normal save through a transaction window that wraps this control.
        /// isBarcodeGenerate is true only for the length of that save call.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            this.isBarcodeGenerate = true;
            GarlaRex.ControlFactory.TransactionWindow tw = new GarlaRex.ControlFactory.TransactionWindow(this._fmData.MenuItemCaption, this);
            tw.btnSave_Click(sender, e);
            this.isBarcodeGenerate = false;
        }
        #endregion
        #endregion

        #region 5. Delete Transaction
        /// <summary>
        /// Runs the delete dialog and returns 1 whether or not anything was deleted.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        /// <summary>
        /// Asks for the voucher to delete, showing the header date, and on OK passes the chosen
        /// series and number to the two-argument overload.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(this._viewModel._headerData.DateAsString, this._fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
            }
        }
        #endregion
    }
}
#endregion
