/*
 * Handles editing, updating, printing, reprinting, multi-voucher printing, configuration,
 * validation and clearing for the opening stock screen, as one part of the control's class. Edit,
 * reprint and multi-print all load a stored voucher the same way: they send a Voucher/VoucherData
 * element with MenuItemId, VS and VN attributes to SaveTransactionValuesIntoDataBase with
 * TransType.S, convert the returned string to an XElement and fill the view model from it. The
 * fields editMode, editedVoucherSeries, editedVoucherNo, _voucherSeries and voucherNo carry state
 * between these steps. EditProcess must load a voucher before UpdateMechanism runs, because the
 * update saves with the edited series and number that the load stored. The print paths read
 * _voucherSeries and voucherNo, so the caller must set both before printing.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen.Transactions
{
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        #region EditTransaction

        /// <summary>
        /// Returns true only when validation, the barcode check on save and the save itself all
        /// pass, and the save returns an empty string. With printMode set, the edited series and
        /// number are copied into _voucherSeries and voucherNo so that a later PrintMechanism
        /// prints the updated voucher.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool transactionStatus = false;
            // Barcodes are gathered and part numbers generated before ValidTransaction runs, so
            // validation and the save XML see the generated values.
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }
            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForOpeningStock(_viewModel);
                // The instance number is read back from abh after the generation call, because
                // that call is what sets it.
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            if (ValidTransaction())
            {
                if (ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId))
                {
                    // The edit insertion step runs with the edited series and number and the
                    // current _transId before the save XML is built from the view model.
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SPAccountSaveTransactions.ToString());
                    XElement inputXML = GetXElementForSave();
                    string transationResult = dch.GetResultFromDataBase(SPName.SaveTransactionValuesIntoDataBase.ToString(), inputXML, TransType.D.ToString());

                    // Any non-empty result leaves transactionStatus false and shows nothing here.
                    // Only an empty result counts as success.
                    if (string.IsNullOrEmpty(transationResult))
                    {
                        if (printMode)
                        {
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }
                        transactionStatus = true;
                        // _transId is reset to 0 after a successful update, so the next save does
                        // not reuse the edited transaction's id.
                        _viewModel._transId = 0;
                        string msgFormat = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                        msh.MessageBox(MessageType.Infomation, "Transaction '" + msgFormat + "' updated successfully.");
                    }
                }
            }
            return transactionStatus;
        }

        /// <summary>
        /// Shows the last saved voucher from _fmData in the header, passing 0 to
        /// VoucherSeriesDisplay. EditProcess passes 1 when it shows the edited voucher.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            // The dialog is modal. The edit goes ahead only when OK was clicked, and a cancel
            // leaves the screen as it was.
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                EditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
        }

        /// <summary>
        /// Checks run in this order: the number is positive and the series is non-empty, the id is
        /// valid for the menu item, the cancellation check returns true, and OTP generation
        /// succeeds. Each failure stops the edit. A number of 0 or an empty series calls
        /// EditTransaction again instead of showing a message. A false OTP result shows no message
        /// here.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    // A false result from the cancellation check is treated as a cancelled voucher
                    // and is reported as such.
                    if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                        {
                            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                        }
                    }
                    else
                    {
                        string msgFormat = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        msh.MessageBox(MessageType.Infomation, "Transaction '" + msgFormat + "' is Cancelled");
                    }
                }
                else
                {
                    string msgFormat = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Infomation, "Transaction '" + msgFormat + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }
        /// <summary>
        /// EditProcess returns the raw database result. An empty result means no voucher was found
        /// and a message has already been shown, so editMode is cleared and EditTransaction is
        /// called again. A non-empty result leaves the loaded voucher on screen in edit mode.
        /// Exceptions are shown as error messages.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string editResult = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (string.IsNullOrEmpty(editResult))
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
        /// Loads the stored voucher for editing and returns the database string unchanged. Callers
        /// treat an empty string as not found.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXML = new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VS", voucherSeries_Edit),
                                            new XAttribute("VN", voucherNo_Edit)));
            string transationResult = dch.GetResultFromDataBase(SPName.SaveTransactionValuesIntoDataBase.ToString(), inputXML, TransType.S.ToString());

            if (!string.IsNullOrEmpty(transationResult))
            {

                // The screen is cleared before the stored values are filled in, so rows and header
                // values from the previous voucher do not mix with the loaded ones.
                ClearingTheTransactionValues();
                if (LoginUserOptions.EnableRMA)
                {
                    // With RMA enabled, the maximum RNo and barcode RNo are read for this voucher,
                    // so numbers generated later continue from the stored maximums.
                    _viewModel._maxBarcodeRNo = 0;
                    _viewModel._maxRNo = ch.GetMaxRNoandBarcodeRNo
                        (voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId, out _viewModel._maxBarcodeRNo);
                }
                XElement stockElem = cmh.ConvertStringToXElement(transationResult);
                // If the string does not convert to an element with children, nothing is filled
                // in, but the non-empty string is still returned.
                if ((stockElem != null) && stockElem.HasElements)
                {
                    // editMode is set before the fill because the fill receives it as an argument.
                    editMode = true;

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(stockElem, true, editMode);
                    // Previous quantities are computed after the fill, because they are derived
                    // from the loaded body rows.
                    SetBarcodePreviousQtyAtEditing();

                    // Combo sources are reassigned after the fill so each combo shows the lists
                    // the fill produced.
                    ReassgingpartyMstDataItemSource();

                    comboBranch.ItemsSource = _viewModel.BranchList; comboBranch.IsEnabled = false;// to avoid voucher series change at editing of voucher
                    // editedVoucherNo comes from the caller's argument, while editedVoucherSeries
                    // comes from the first part of the VS string that the database returned.
                    // UpdateMechanism uses both.
                    editedVoucherNo = voucherNo_Edit;
                    string editedVoucherVS = tvh.GetEditedVoucherVS(stockElem);
                    _viewModel._headerData.LastVNo = editedVoucherVS;

                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                    editedVoucherSeries = voucherSeriesAndVoucherNo[0];
                    // With RMA enabled, barcode rows of the loaded voucher are locked except for
                    // the QtyToPrint cell.
                    if (LoginUserOptions.EnableRMA) SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);

                }
            }
            else
            {
                msh.MessageBox(MessageType.Infomation, "Please enter valid Voucher No.");
                editMode = false;
            }
            return transationResult;
        }

        /// <summary>
        /// Points every header combo, the grid's executive combo, the cost centre combo and the WS
        /// product combo at the view model's current lists.
        /// </summary>
        private void ReassgingpartyMstDataItemSource()
        {

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // For grid control
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }
        /// <summary>
        /// For each RMA entry, PreviousQty is the sum over all body rows that hold the same product
        /// and at least one entry with the same SerialNo. Under Garments, SM or Footwear, the rows
        /// must also match on margin, MRP, PRate, sales rate, sale discount and expiry date. Each
        /// matching row adds GetRMAQty once for every entry with that serial. For example, two rows
        /// of one product that each hold serial S once, with GetRMAQty of 5 and 3, give every S
        /// entry a PreviousQty of 8.
        /// </summary>
        private void SetBarcodePreviousQtyAtEditing()
        {
            foreach (OpeningStockAdvanceBodyData bodyData in _viewModel._bodyDataSource)
            {
                foreach (RMAData rData in bodyData.RMADataSource)
                {
                    //To Calculate the Previous Qty
                    if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableSM || LoginUserOptions.EnableFootwear)
                    {
                        rData.PreviousQty = _viewModel._bodyDataSource.
                            Where(x => x.Product.Id.Equals(bodyData.Product.Id) && x.MarginPercentage.Equals(bodyData.MarginPercentage)
                                && x.MRP.Equals(bodyData.MRP) && x.PRate.Equals(bodyData.PRate) && x.SalesRate.Equals(bodyData.SalesRate)
                                && x.SaleDiscPercentage.Equals(bodyData.SaleDiscPercentage) && x.ExpiryDate.Date.Equals(bodyData.ExpiryDate.Date)
                                && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList() != null
                                && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Count > 0).Sum(
                          x => x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Sum(
                              y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                    }
                    else
                    {
                        rData.PreviousQty = _viewModel._bodyDataSource.
                            Where(x => x.Product.Id.Equals(bodyData.Product.Id)
                                && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList() != null
                                && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Count > 0).Sum(
                          x => x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Sum(
                              y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                    }
                }
            }
        }

        /// <summary>
        /// For rows whose product passes the barcode-type check, disables every cell except the
        /// QtyToPrint column and clears IsBarcodeEditable. rowIndex advances for every item,
        /// including skipped ones, so the body collection must be in the same order as
        /// dgBody.Items.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<OpeningStockAdvanceBodyData> _bodyDataSource, DataGrid dgBody)
        {
            int rowIndex = 0;
            foreach (OpeningStockAdvanceBodyData _stockData in _bodyDataSource)
            {
                MstBaseUnitData productData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_stockData.Product.Id);
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct))
                {
                    // With row virtualization, off-screen rows have no container, so the grid is
                    // laid out and scrolled to the row before trying again. A row that is still
                    // missing is skipped.
                    DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                    /* For Virtualization */
                    if (row == null)
                    {
                        dgBody.UpdateLayout();

                        dgBody.ScrollIntoView(dgBody.Items[rowIndex]);

                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                    }
                    /* For Virtualization End */

                    if (row != null)
                    {
                        // The cells presenter is found by a depth-first search of the row's visual
                        // tree.
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

                        /* For Virtualization */
                        if (presenter == null)
                        {
                            // Scrolling to the row's first column generates the cell containers if
                            // none exist yet. The search then runs again.
                            dgBody.ScrollIntoView(rowIndex, dgBody.Columns[0]);

                            presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }
                        /* For Virtualization End */

                        if (presenter != null)
                        {
                            //for getting the total columns count
                            int cellcount = dgBody.Columns.Count();
                            for (int j = 0; j <= (cellcount - 1); j++)
                            {
                                // Cells that have no container yet are left unchanged.
                                DataGridCell _cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(j);
                                if (_cell != null)
                                {
                                    if (_cell.Column.SortMemberPath.Equals("QtyToPrint"))
                                    {
                                        // For Custom Focusing
                                        _cell.IsEnabled = true;
                                    }
                                    else
                                    {
                                        _cell.IsEnabled = false;
                                    }
                                }
                            }
                            // The row is marked non-editable only when its presenter was found.
                            _stockData.IsBarcodeEditable = false;
                        }
                    }
                }
                rowIndex++;
            }
        }

        /// <summary>
        /// Searches depth-first and returns the first descendant of type T, checking each child
        /// before its own children. The parent itself is not checked. Returns null when no
        /// descendant matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int childCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childCount; i++)
            {
                Visual visual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = visual as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(visual);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        #endregion
        #region PrintTransaction
        private void PrintDesignTransactionProcess()
        {

            // Opens the print design for Transaction mode with empty header, body and summary
            // instances as the sample data.
            NewPrintDesignHelper printDesignObj = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Transaction.ToString());
            printDesignObj.PrintDesignProcess(new OpeningStockAdvanceHeaderData(null), new OpeningStockAdvanceBodyData(null), new OpeningStockAdvanceSummaryData(), PrintMode.Transaction.ToString());
        }


        /// <summary>
        /// A new voucher is saved and then printed with variation 1. An edited voucher is updated,
        /// the last-voucher display is refreshed and edit mode is left before printing.
        /// Convert.ToBoolean accepts only "True" or "False" in any case, returns false for null and
        /// throws FormatException for any other string.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool printStatus = false;
            if (!editMode)
            {
                string VoucherNo = TransSaveProcess();
                if (Convert.ToBoolean(VoucherNo))
                {
                    printStatus = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printStatus = PrintMechanism(1);
                }
            }
            return printStatus;
        }

        /// <summary>
        /// Copies _voucherSeries and voucherNo into the header, removes the last body row and
        /// prints. For example, a body with 4 rows prints 3 rows with RowCount 3. The screen is
        /// cleared and the footer updated only when printing succeeds. The removed row stays
        /// removed on failure.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool _status = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper printObj = new NewPrintHelper(_fmData.MenuItemId);
            // RowCount is set after the removal so that the summary matches the printed rows.
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            _status = printObj.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, true, printVariation);
            if (_status)
            {
                ClearingTheTransactionValues();

                _viewModel.UpdateFooterData();
            }
            return _status;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            // Returns true whether or not OK was clicked.
            return true;
        }

        /// <summary>
        /// voucherNo is set from the input before the load, because DoReprintMechanism takes only
        /// the series from the database result. The screen is refreshed after the attempt whether
        /// or not printing succeeded. Invalid input calls ReprintTransaction again.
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
        /// Loads the voucher as EditProcess does, but leaves editMode and the edited fields
        /// unchanged, then prints with variation 2. Returns false when the voucher is not found,
        /// when the result has no children, or on an exception. A direct caller must set voucherNo
        /// first.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement inputXML = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Reprint),
                    new XAttribute("VN", voucherNo_Reprint)));
                string transationResult = dch.GetResultFromDataBase(SPName.SaveTransactionValuesIntoDataBase.ToString(), inputXML, TransType.S.ToString());

                if (!string.IsNullOrEmpty(transationResult))
                {

                    ClearingTheTransactionValues();

                    XElement stockElem = cmh.ConvertStringToXElement(transationResult);

                    if ((stockElem != null) && stockElem.HasElements)
                    {
                        string editedVoucherVS = tvh.GetEditedVoucherVS(stockElem);
                        string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                        _voucherSeries = voucherSeriesAndVoucherNo[0];

                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(stockElem, true, true);

                        comboBranch.ItemsSource = _viewModel.BranchList;
                        return PrintMechanism(2);

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Infomation, "Please enter valid Voucher No.");
                    // When the voucher is not found, the message is followed by a fresh reprint
                    // prompt.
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
        /// Loads and prints each selected voucher in turn with the chosen designs. Here voucherNo
        /// is taken from the second part of the returned VS string, converted with Convert.ToInt32.
        /// A voucher with an empty result is skipped without a message. Because the try block wraps
        /// the whole loop, one exception stops the remaining vouchers.
        /// </summary>
        public  void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (MultiVoucherPrintingData voucher in selectedVoucherList)
                    {
                        XElement inputXML = new XElement("Voucher",
                            new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("VS", voucher.VS),
                                new XAttribute("VN", Convert.ToInt32(voucher.VN))));
                        string transationResult = dch.GetResultFromDataBase(SPName.SaveTransactionValuesIntoDataBase.ToString(), inputXML, TransType.S.ToString());

                        if (!string.IsNullOrEmpty(transationResult))
                        {

                            ClearingTheTransactionValues();

                            XElement stockElem = cmh.ConvertStringToXElement(transationResult);

                            if ((stockElem != null) && stockElem.HasElements)
                            {
                                string editedVoucherVS = tvh.GetEditedVoucherVS(stockElem);
                                string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                                _voucherSeries = voucherSeriesAndVoucherNo[0];
                                voucherNo = Convert.ToInt32(voucherSeriesAndVoucherNo[1]);

                                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(stockElem, true, true);

                                MultiVoucherPrintMechanism(2, list, printOptionsDataSource);

                            }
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
        /// Works like PrintMechanism by removing the last row, setting RowCount and printing, but
        /// it prints to the chosen designs, returns no status and does not clear the screen
        /// afterwards.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper printObj = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            printObj.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, printVariation);
           
        }
        #endregion

        #region ConfigureTransaction
        /// <summary>
        /// Passes a new instance of this control, built with true, to the configuration helper. The
        /// extra argument 1 is added only when BaseMenuItemId is 0 or less. Always returns true.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {

                ch.ConfigurationInTransactions(_fmData, new OpeningStockAdvanceUC(true));

            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, new OpeningStockAdvanceUC(true), 1);
            }

            return true;
        }

        #endregion

        #region TransactionValidation
        private bool ValidTransactionProcess()
        {
            //check for valid transaction
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks in this order: view model header, user-required header fields in
        /// wpHeader, integrated inventory, view model body, user-required body cells, then
        /// edit-mode quantities. The first failure stops the chain. The inventory and edit-mode
        /// checks show their own messages. The other failures show the generic header or body
        /// message.
        /// </summary>
        private bool DoTransactionValidation()
        {
            // Header Validation
            bool headerValid = _viewModel.DoHeaderTransactionValidation();
            if (headerValid)
            {
                if (ch.DoUserRequiredHeaderValidation(wpHeader))
                {
                    if (InteratedInventoryValidation())
                    {
                        // Body Validation
                        bool bodyValid = _viewModel.DoBodyTransactionValidationForOpeningStock();
                        if (bodyValid)
                        {
                            // The full body count is passed, including the last row.
                            if (ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
                            {
                                if (EditModeValidations())
                                {
                                    return true;
                                }
                            }
                            else
                            {

                                msh.MessageBox(MessageType.Infomation, "Please enter the required fields in Body.");
                            }

                        }
                        else
                        {
                            msh.MessageBox(MessageType.Infomation, "Please enter the required fields in Body.");

                        }
                    }
                }
                else
                {

                    msh.MessageBox(MessageType.Infomation, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Infomation, "Please enter the required fields in Header.");

            }
            return false;
        }

        /// <summary>
        /// Outside edit mode this always passes. In edit mode the last row is skipped: with 3 rows,
        /// only rows 1 and 2 are checked. The result starts false, so when no row is checked, as
        /// with a single row, false is returned without a message.
        /// </summary>
        private bool EditModeValidations()
        {
            bool bodyData = false;
            //Body grid validation
            if (editMode)
            {
                int rowIndex = 0;
                foreach (OpeningStockAdvanceBodyData _stockData in _viewModel._bodyDataSource)
                {
                    rowIndex++;
                    if (rowIndex < _viewModel._bodyDataSource.Count)
                    {

                        if (_stockData.RMADataSource != null && _stockData.RMADataSource.Count > 0)
                        {
                            foreach (RMAData rmaData in _stockData.RMADataSource)
                            {
                                // If the available quantity is at or below the previous quantity,
                                // the shortfall has been sold. For example, PreviousQty 10 and
                                // ValidAvailableQty 4 mean 6 were sold, so the row's barcode
                                // quantity must be at least 6.
                                if (rmaData.ValidAvailableQty > rmaData.PreviousQty)
                                {
                                    bodyData = true;
                                }
                                else
                                {
                                    if (_viewModel.GetRMAQty(_stockData.IsUnique, _stockData.Qty, _stockData.Product) >= (rmaData.PreviousQty - rmaData.ValidAvailableQty))
                                    {
                                        bodyData = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Infomation, "Some of the Qty of the Barcode " + rmaData.SerialNo + " in the Row No" + rowIndex.ToString()
                                                      + " was sold .So the barcode qty should be greater than or equal to " + (rmaData.PreviousQty - rmaData.ValidAvailableQty) + ".");
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Rows without barcode entries are checked against sold stock only
                            // when negative stock is not allowed. Otherwise they pass.
                            if (LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                if (_stockData.ValidAvailableQty > _stockData.PreviousQty)
                                {
                                    bodyData = true;
                                }
                                else
                                {
                                    // The same sold-quantity rule applies to the row's Qty. The
                                    // figure in the message is rounded to 2 decimals.
                                    if (_stockData.Qty >= (_stockData.PreviousQty - _stockData.ValidAvailableQty))
                                    {
                                        bodyData = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Infomation, "Some of the Qty of the product " + _stockData.Product.Name + " in the Row No" + rowIndex.ToString()
                                            + " was sold .So the qty should be greater than or equal to " + Math.Round((_stockData.PreviousQty - _stockData.ValidAvailableQty), 2) + ".");
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                bodyData = true;
                            }
                        }
                    }
                }
            }

            else
            {
                return true;
            }
            return bodyData;
        }
        /// <summary>
        /// When integrated inventory is enabled, both Account and ContraAccount must be set and
        /// have an Id above 0. Otherwise the check always passes.
        /// </summary>
        private bool InteratedInventoryValidation()
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                if (_viewModel._headerData.Account != null && _viewModel._headerData.Account.Id > 0
                    && _viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Infomation, "Account or Contra Account should not be empty.");
                    return false;
                }

            }
            return true;

        }

        #endregion

        #region Clear The Transaction Values

        /// <summary>
        /// The header is cleared first, then the body rows.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingProductsBodyValues();
        }

        private void ClearingHeaderValues()
        {
            // All three date pickers are cleared before the view model resets its text fields.
            dpDate.ClearSelDate();
            dpExpiryDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();

            _viewModel.ClearingTextFields();


        }

        #endregion


    }



}
