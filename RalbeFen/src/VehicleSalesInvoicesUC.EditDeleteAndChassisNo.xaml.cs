/*
 * Loads, edits, reprints and deletes vehicle sales invoices by sending XML to named stored
 * procedures, and manages chassis-number selection for each vehicle row. Edit, reprint and delete
 * each fetch the voucher by series and number through UspGetTransactionDataForViewingAndEditing,
 * clear the screen, and refill the view model from the returned XML. An update validates and
 * saves, then deletes and reinserts chassis data through UspValidateUpdatedVoucherNo with
 * different transaction types. Chassis numbers are picked in a ChassisNoSalesUC dialog held in the
 * uc field, and its OK and Cancel handlers copy rows back into the current grid row. The methods
 * share state through editMode, editedVoucherSeries/editedVoucherNo, and _voucherSeries/voucherNo.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using RalbeFen.AutoModule;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using NewDeleteTransactionWindow = GarlaRex.NewDeleteTransactionWindow;
using System.Collections.Generic;
using System.Windows.Media;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    /// </summary>
    public partial class VehicleSalesInvoicesUC : UserControl, ITransaction
    {
        /// <summary>
        /// Opens an existing voucher for editing and returns the raw XML string from the database.
        /// An empty result shows a message, turns editMode off and calls EditTransaction again. Any
        /// exception shows its message and returns an empty string. On success the screen is
        /// cleared before the XML is applied, so nothing from the previous voucher is left behind.
        /// </summary>
        public string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement xeForEditVoucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));
                string res = dch.GetResultFromDataBase(SPName.UspGetTransactionDataForViewingAndEditing.ToString(), xeForEditVoucher, TransType.DataRetrievel.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    ClearingTheTransactionValues();
                    XElement InputXelement = XElement.Parse(res);
                    _viewModel._editXelement = InputXelement;
                    // editMode must be set before FillValuesOfTheTransactionForTheEditedVoucherNo,
                    // which receives it as an argument.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(InputXelement, true, editMode);
                    _viewModel.SetPartyBalance();
                    ReassigningPartyMstDataItemsSources();
                    editedVoucherNo = voucherNo_Edit;
                    // Runs after the fill because it walks the body rows that the fill has just
                    // loaded.
                    SetPendingDataForEdit();
                    // The VoucherNo attribute holds series and number together. The split below
                    // keeps only the series (index 0), while editedVoucherNo comes from the
                    // parameter.
                    string editedVoucherSeriesAndVoucherNo = InputXelement.Element("VoucherData").Attribute("VoucherNo").Value.ToString();
                    _viewModel._headerData.LastVNo = editedVoucherSeriesAndVoucherNo;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    string[] VoucherSeriesAndVoucherNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesAndVoucherNo);
                    editedVoucherSeries = VoucherSeriesAndVoucherNo[0];
                    // Has an effect only when isReposting is set.
                    TaxClassReFilling();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    editMode = false; ;
                    EditTransaction();
                }
                return res;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// During reposting, replaces the header tax class with the master record fetched again by
        /// its Id. An Id of 0 or less leaves the tax class as it is.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long taxClassId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(taxClassId);
                }
            }
        }

        /// <summary>
        /// Returns the Yes/No prompt's bool result unchanged.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Information, "Do you want to Repost the Transaction", "Yes", "No"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Rows with a PendingId of 0 or less are skipped. Every other row gets its pending details
        /// from the database.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (AutoSalesBodyData data in _viewModel._bodyDataSource)
            {
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }
        /// <summary>
        /// Fills one body row's pending fields from the pending record. If the result holds several
        /// elements, each one overwrites the same fields, so the last element wins. An empty result
        /// leaves the row untouched.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, AutoSalesBodyData data)
        {
            XElement xe = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));
            string res = dch.GetResultFromDataBase(SPName.UspGetTransactionDataByPendingId.ToString(), xe, TransType.GetDataByPendingId.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                XElement InputXelement = XElement.Parse(res);
                foreach (XElement element in InputXelement.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(element.Attribute("PendingTypeId").Value);
                    data.PendingVNo = element.Attribute("PendingVNo").Value;
                    data.PendingQty = Convert.ToDecimal(element.Attribute("PendingValue").Value);
                    decimal setOffValue = Convert.ToDecimal(element.Attribute("PendingSetoffValue").Value);
                    // The balance is PendingValue minus PendingSetoffValue plus the row's own
                    // QtyInBase. For example, pending 10, set-off 6 and QtyInBase 4 give 8.
                    data.PendingBalanceQty = data.PendingQty - setOffValue + data.QtyInBase;
                    // Rows from deliveries lock the model/color columns, storage bin, party,
                    // location and branch. Rows from orders lock only party, branch and the
                    // model/color columns. The matching flag is set in each case.
                    if (data.PendingTypeId == Convert.ToInt32(PendingType.Deliveries))
                    {
                        deliveriesDataFilled = true;
                        DisableVehicleModelAndColorComboColumns();
                        comboStorageBin.IsEnabled = false;
                        comboParty.IsEnabled = false;
                        comboLocation.IsEnabled = false;
                        comboBranch.IsEnabled = false;
                    }
                    else if (data.PendingTypeId == Convert.ToInt32(PendingType.Orders))
                    {
                        ordersDataFilled = true;
                        comboParty.IsEnabled = false;
                        comboBranch.IsEnabled = false;
                        DisableVehicleModelAndColorComboColumns();
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when ValidTransaction passes and the save procedure returns an empty
        /// string, which this code treats as success. The edit-insertion check runs before the save
        /// XML is built.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool isSaved = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.UspValidateUpdatedVoucherNo.ToString());
                XElement headerXelement = GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.UspSaveAndUpdateSalesInvoiceData.ToString(), headerXelement, TransType.Updation.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    if (LoginUserOptions.EnableShowroomToServiceIntegration)
                    {
                        SaveProcessForTheNewlyCreatedMst();
                    }
                    // Existing unique chassis data for the voucher is deleted
                    // (DataDeletionForUpdation) before the current chassis info is inserted.
                    XElement uniqueAutoChassisNosData = _viewModel.GetUniqueAutoChassisNosDataXElementAtEditMode();
                    string resultForUnqiueData = dch.GetResultFromDataBase(SPName.UspValidateUpdatedVoucherNo.ToString(), uniqueAutoChassisNosData, TransType.DataDeletionForUpdation.ToString());
                    XElement chasisNosInfoXelement = _viewModel.GetAutoChassisNoInfoDataXElement();
                    string resultForchasis = dch.GetResultFromDataBase(SPName.UspValidateUpdatedVoucherNo.ToString(), chasisNosInfoXelement, TransType.AutoChassisNosInfoInsertion.ToString());
                    // In print mode the edited series and number are copied into _voucherSeries
                    // and voucherNo, which PrintMechanism reads.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    isSaved = true;
                    _viewModel._transId = 0;
                    // When reposting, the success message and the SMS are both skipped.
                    if (!isReposting)
                    {
                        string transactionNo = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + transactionNo + "' updated successfully.");
                        if (sendSMS)
                        {
                            SMSHelper smsHelper = new SMSHelper();
                            smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                }
            }
            return isSaved;
        }

        /// <summary>
        /// Prints the current view model and returns the print helper's result. On success the
        /// screen is cleared and the footer recalculated.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            GetVehicleDetailsToHeader();
            bool isSave = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // Series and number come from the _voucherSeries and voucherNo fields, not from the
            // header's own values.
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            // Drops the last row of each body list before printing, so both lists must hold at
            // least one row. Payments and charges are trimmed only when non-empty. Bills
            // adjustments are passed untouched.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._autoBodyDataSource.RemoveAt(_viewModel._autoBodyDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            // The view model's collections themselves are handed over as ObjList, in the named
            // sections Body1, Body2, Charges Deductions, Payments and Bills Adjustments.
            List<PrintingDataObjects> dataObjectsList = new List<PrintingDataObjects>();
            dataObjectsList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            dataObjectsList.Add(new PrintingDataObjects() { Name = "Body2", ObjList = _viewModel._autoBodyDataSource });
            dataObjectsList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            dataObjectsList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
            dataObjectsList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
            isSave = printHelper.PrintProcess(_viewModel._headerData, dataObjectsList, _viewModel._footerData, true, printVariation);
            if (isSave)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return isSave;
        }

        /// <summary>
        /// Loads a voucher and prints it with variation 2, returning the print result. It returns
        /// false when the voucher is not found (after reopening the reprint prompt) or when an
        /// exception occurs.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xeForEditVoucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                string res = dch.GetResultFromDataBase(SPName.UspGetTransactionDataForViewingAndEditing.ToString(), xeForEditVoucher, TransType.DataRetrievel.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    ClearingTheTransactionValues();
                    XElement InputXelement = XElement.Parse(res);
                    string editedVoucherSeriesAndVoucherNo = InputXelement.Element("VoucherData").Attribute("VoucherNo").Value.ToString();
                    string[] VoucherSeriesAndVoucherNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesAndVoucherNo);
                    // Only the series is stored in _voucherSeries here. PrintMechanism takes the
                    // number from the voucherNo field.
                    _voucherSeries = VoucherSeriesAndVoucherNo[0];
                    // Filled with the edit flag true, the same as in DoEditMechanism, but editMode
                    // itself is not changed.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(InputXelement, true, true);
                    _viewModel.SetPartyBalance();
                    ReassigningPartyMstDataItemsSources();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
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
        /// Opens the transaction configuration window for this menu item with the transaction and
        /// user-role pickers disabled. If the user saved, the screen is reloaded.
        /// </summary>
        public void TransCofigForMultiDataGrid(LandevelMenuItemData fmData, UserControl uc, int saveAs)
        {
            Tools.TransConfigForMultiDataGrids transConfig = new Tools.TransConfigForMultiDataGrids();
            // Takes the first configuration whose MenuItemId matches; indexing [0] throws when no
            // entry matches.
            transConfig.hData.Transaction = transConfig.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            transConfig.hData.UserRole = new ConfigurationHelper().GetUserRoleData(transConfig.headerUserslist, transConfig.comboUserRole);
            transConfig.spTransaction.IsEnabled = false;
            transConfig.spUserRole.IsEnabled = false;
            transConfig.detailsTabItem.Header = "VehicleModel";
            transConfig.tbDataGrid1.Header = "Products";
            // A saveAs value of 2 hides the Save As button.
            if (saveAs == 2)
            {
                transConfig.btnSaveAs.Visibility = Visibility.Collapsed;
            }
            transConfig.tbDataGrid2.Visibility = Visibility.Collapsed;
            transConfig.btnClear.Visibility = Visibility.Collapsed;
            transConfig.dgHeaderConfig.MinHeight = 150;
            transConfig.dgBodyConfig.MinHeight = 150;
            transConfig.GettingConfigurationValuesOfSelectedTransaction(transConfig.hData.Transaction.MenuItemId, transConfig.hData.UserRole.Id);

            CustomWindow cwin = new CustomWindow(transConfig, string.Empty, "Close", "Transaction Configuration");
            cwin.Title = "Transaction Configuration";
            cwin.Height = 800;
            cwin.Width = 1200;
            cwin.ShowDialog();
            if (transConfig.saveClicked)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        /// <summary>
        /// Asks for a voucher to delete. The deletion runs only when OK was pressed and the chassis
        /// check returns "1". Otherwise a message says some chassis numbers were returned.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow ndtw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ndtw.txtVoucherNo.Focus();
            ndtw.cwin.ShowDialog();
            if (ndtw.cwin.OKClicked)
            {
                if (ChassisUpdationOrDeletionValid(ndtw.VoucherSeries, ndtw.VoucherNo))
                {
                    DeleteMechanism(ndtw.VoucherSeries, ndtw.VoucherNo);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "You cant delete this transaction because some of the Chassis Nos in this transaction are returned");
                }
            }
        }
        /// <summary>
        /// Returns true only when the procedure returns exactly "1". An empty result or any other
        /// text gives false.
        /// </summary>
        private bool ChassisUpdationOrDeletionValid(string deleteVoucherSeries, int deleteVoucherNo)
        {
            string deleteVoucherSeriesWithNo_delete = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
            XElement xelement = new XElement("VoucherData", new XAttribute("VoucherNo", deleteVoucherSeriesWithNo_delete), new XAttribute("MenuItemId", _fmData.MenuItemId));
            string result = dch.GetResultFromDataBase(SPName.UspGetTransactionDataByVoucherNo.ToString(), xelement, TransType.ChassisUpdationDeletionValidation.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Deletes a voucher. A number of 0 or less or an empty series reopens the delete dialog,
        /// and so does a deletion status of 3, through the parameterless overload. Any other status
        /// refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {

                XElement xeForEditVoucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", deleteVoucherSeries), new XAttribute("VN", deleteVoucherNo)));
                string res = dch.GetResultFromDataBase(SPName.UspGetTransactionDataForViewingAndEditing.ToString(), xeForEditVoucher, TransType.DataRetrievel.ToString());
                // Loading the voucher first puts its XML in _editXelement, which
                // GetUniqueAutoChassisNosDataXElementAtEditMode reads below. On an empty result,
                // _editXelement keeps whatever it held before.
                if (!string.IsNullOrEmpty(res))
                {
                    ClearingTheTransactionValues();
                    XElement InputXelement = XElement.Parse(res);
                    _viewModel._editXelement = InputXelement;
                }

                int valid = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.UspValidateUpdatedVoucherNo.ToString());
                if (valid == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    // Unique chassis data is removed only when the accounting deletion returned 1
                    // and the voucher's pending type is not deliveries.
                    if (valid == 1)
                    {
                        if (PendingTypeIsNotDeliveries(deleteVoucherSeries, deleteVoucherNo))
                        {
                            if (_viewModel._editXelement != null)
                            {
                                XElement uniqueAutoChassisNosData = _viewModel.GetUniqueAutoChassisNosDataXElementAtEditMode();
                                string resultForUnqiueData = dch.GetResultFromDataBase(SPName.UspValidateUpdatedVoucherNo.ToString(), uniqueAutoChassisNosData, TransType.DataDeletionForUpdation.ToString());
                            }
                        }
                    }
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        /// <summary>
        /// Returns false only when the procedure returns the deliveries pending-type id. An empty
        /// result gives true, and non-numeric text throws in Convert.ToInt32.
        /// </summary>
        private bool PendingTypeIsNotDeliveries(string VS, int VNo)
        {
            string VoucherSeriesWithNo_delete = vsnd.GetVoucherSeriesNoWithCharacter(VS, VNo);
            XElement xelement = new XElement("PendingTypeData", new XAttribute("VoucherNo", VoucherSeriesWithNo_delete), new XAttribute("MenuItemId", _fmData.MenuItemId));
            string result = dch.GetResultFromDataBase(SPName.UspGetPendingTypeIdByVoucherNoAuto.ToString(), xelement, TransType.PendingTypeForDeletion.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                if (Convert.ToInt32(result) == Convert.ToInt32(PendingType.Deliveries))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clears header and body and resets the Inclusive flag.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingBodyValues();
            _viewModel._headerData.Inclusive = false;
        }
        /// <summary>
        /// Clears the four date pickers, the text fields and the charges, payments and
        /// bills-adjustment collections.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            _viewModel._chargesDeductionDataSource.Clear();
            _viewModel._paymentsDataSource.Clear();
            _viewModel._billsAdjustmentsDataSource.Clear();
        }
        /// <summary>
        /// Rebinds both grids to the view model's collections after ClearBody. The body grid gets
        /// focus only when not editing.
        /// </summary>
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgBody1.ItemsSource = _viewModel._autoBodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }
        private void btnChassisNo_Loaded(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                btn.Focus();
            }
        }
        /// <summary>
        /// A storage bin must be selected (non-null, Id above 0) before the chassis dialog opens,
        /// because the dialog is built with its Id.
        /// </summary>
        private void btnChassisNo_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                AutoSalesBodyData data = btn.DataContext as AutoSalesBodyData;
                if (data != null)
                {
                    if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                    {
                        ChassisDetailsButtonClickProcess(data);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select The Storage Bin.");

                    }
                }
            }
        }
        /// <summary>
        /// The checks run in order. For example, model set, color 0 and Qty 0 give "Please Select
        /// Color." because color is checked before Qty. The combined message appears only when both
        /// model Id is 0 and Qty is below 1.
        /// </summary>
        public void ChassisDetailsButtonClickProcess(AutoSalesBodyData data)
        {
            if (data.VehicleModel.Id > 0 && data.Color.Id > 0 && data.Qty >= 1)
            {
                ChassisNoUCLoadingProcess(data);
            }
            else if (data.VehicleModel.Id == 0 && data.Qty < 1)
            {
                msh.MessageBox(MessageType.Information, "Please Select Vehicle Model, Color and Qty.");
            }
            else if (data.VehicleModel.Id == 0)
            {
                msh.MessageBox(MessageType.Information, "Please Select Vehicle Model.");
            }
            else if (data.Color.Id == 0)
            {
                msh.MessageBox(MessageType.Information, "Please Select Color.");
            }
            else if (data.Qty < 1)
            {
                msh.MessageBox(MessageType.Information, "Qty should not be less than One.");
            }
        }
        /// <summary>
        /// Keeps the dialog in the uc field so the OK and Cancel handlers can read its
        /// _bodyDataSource and _tempDataSource. The close button is wired to the cancel handler.
        /// The row's ChassisDataSource, the whole body list, the transaction id, editMode and the
        /// Import flag are passed in.
        /// </summary>
        public void ChassisNoUCLoadingProcess(AutoSalesBodyData data)
        {
            uc = new ChassisNoSalesUC(_fmData, data.VehicleModel.Id, data.Color.Id, _viewModel._headerData.StorageBin.Id, data.Qty, data.ChassisDataSource, _viewModel._bodyDataSource, _viewModel._transId, editMode, _viewModel._headerData.Import);
            uc.cwin.btnOk.Click += btnOk_Click;
            uc.cwin.btnCancel.Click += btnCancel_Click;
            uc.cwin.btnClose.Click += btnCancel_Click;
            uc.cwin.ShowDialog();
        }
        /// <summary>
        /// Rebuilds the grid's current row from the dialog's _tempDataSource snapshot and clears
        /// the dialog's own list. Each entry is copied field by field into a new ChassisData whose
        /// Rate comes from the row. LineInfo is then rebuilt.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            AutoSalesBodyData currentData = (dgBody.CurrentCell.Item as AutoSalesBodyData);
            if (currentData != null && currentData.ChassisDataSource != null)
            {
                uc._bodyDataSource.Clear();
                currentData.ChassisDataSource.Clear();
                currentData.LineInfo = string.Empty;
                foreach (ChassisData temp in uc._tempDataSource)
                {
                    ChassisData data = new ChassisData();
                    data.ChassisNo = temp.ChassisNo;
                    data.VoucherNo = temp.VoucherNo;
                    data.Date = temp.Date;
                    data.EngineNo = temp.EngineNo;
                    data.KeyNo = temp.KeyNo;
                    data.ManufacturingDate = temp.ManufacturingDate;
                    data.WheelType = temp.WheelType;
                    data.AutoStart = temp.AutoStart;
                    data.Disc = temp.Disc;
                    data.BatteryNo = temp.BatteryNo;
                    data.BatteryMake = temp.BatteryMake;
                    data.Narration = temp.Narration;
                    data.AgainstTransId = temp.AgainstTransId;
                    data.Rate = currentData.Rate;
                    data.TemporaryRegNo = temp.TemporaryRegNo;
                    data.MstId = temp.MstId;
                    data.CRMData = temp.CRMData;
                    currentData.ChassisDataSource.Add(data);
                }
                PlaceChassiNosInLineInfo(currentData);
            }
        }
        /// <summary>
        /// Acts only when the dialog reports OKClicked. The row's chassis list is cleared before
        /// the count check.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            AutoSalesBodyData currentData = (dgBody.CurrentCell.Item as AutoSalesBodyData);
            if (currentData != null && currentData.ChassisDataSource != null)
            {
                if (uc.cwin.OKClicked)
                {
                    currentData.ChassisDataSource.Clear();
                    // If the counts match, the rows are copied and the snapshot is cleared. For
                    // example, Qty 3 with 2 selected shows the message instead, which leaves the
                    // row with no chassis numbers and an empty LineInfo.
                    if (currentData.Qty == uc._bodyDataSource.Count)
                    {
                        uc._tempDataSource.Clear();
                        foreach (ChassisData temp in uc._bodyDataSource)
                        {
                            ChassisData data = new ChassisData();
                            data.ChassisNo = temp.ChassisNo;
                            data.VoucherNo = temp.VoucherNo;
                            data.Date = temp.Date;
                            data.EngineNo = temp.EngineNo;
                            data.KeyNo = temp.KeyNo;
                            data.ManufacturingDate = temp.ManufacturingDate;
                            data.WheelType = temp.WheelType;
                            data.AutoStart = temp.AutoStart;
                            data.Disc = temp.Disc;
                            data.BatteryNo = temp.BatteryNo;
                            data.BatteryMake = temp.BatteryMake;
                            data.Narration = temp.Narration;
                            data.AgainstTransId = temp.AgainstTransId;
                            data.Rate = currentData.Rate;
                            data.TemporaryRegNo = temp.TemporaryRegNo;
                            data.MstId = temp.MstId;
                            data.CRMData = temp.CRMData;
                            currentData.ChassisDataSource.Add(data);
                        }
                        uc.cwin.Close();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Enter Remaining ChassisNo's.");
                    }
                }
                PlaceChassiNosInLineInfo(currentData);
            }
        }
        /// <summary>
        /// Joins the row's chassis numbers with commas; for example, X and Y give "X,Y". An empty
        /// list gives an empty string.
        /// </summary>
        private void PlaceChassiNosInLineInfo(AutoSalesBodyData data)
        {
            data.LineInfo = string.Empty;
            int i = 0;
            foreach (ChassisData item in data.ChassisDataSource)
            {
                i += 1;
                if (i == 1)
                    data.LineInfo = item.ChassisNo;
                else
                    data.LineInfo = data.LineInfo + "," + item.ChassisNo;
            }
        }
        /// <summary>
        /// Loads the colors for the row's vehicle model into the shared ColorList each time the
        /// combo loads. A model Id of 0 leaves the items unchanged.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combobox = sender as ComboBox;
            if (combobox != null)
            {
                combobox.Focus();
                AutoSalesBodyData data = combobox.DataContext as AutoSalesBodyData;
                if (data != null)
                {
                    if (data.VehicleModel.Id > 0)
                    {
                        _viewModel.ColorList = lh.GetVehicleModelColorsListByVehicleModelId(data.VehicleModel.Id);
                        combobox.ItemsSource = _viewModel.ColorList;
                    }
                }
            }
        }
        /// <summary>
        /// Changing the color discards the current row's chosen chassis numbers. They are also
        /// removed from the view model's _tempDataSource.
        /// </summary>
        private void dgComboColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AutoSalesBodyData currentData = (dgBody.CurrentCell.Item as AutoSalesBodyData);
            if (currentData != null && currentData.ChassisDataSource != null && currentData.ChassisDataSource.Count > 0)
            {
                foreach (ChassisData data in currentData.ChassisDataSource)
                {
                    _viewModel._tempDataSource.Remove(data);
                }
                currentData.ChassisDataSource.Clear();
            }
        }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.VehicleSalesInvoices, _fmData);
            return 1;
        }

    }
}
