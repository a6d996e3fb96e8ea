using PrivoLia;
using PrivoLia.ProductionFENTAZAModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The production stock transfer to branch screen's transaction commands and the handlers its
    /// view wires: the data lives in ProductionFENTAZAInterBranchViewModel, and save, edit, print,
    /// delete, view and the header lists work as on the stock transfer to branch screen
    /// (Transactions/StockTransferToBranchUC).
    /// </summary>
    public partial class StockTransferToBranchPFWRUC
    {
        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = editMode ? TransUpdateProcess(false) : TransSaveProcess();
            if (result > 0)
                AfterSaveClearing();
            return result;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData);
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
                EditMechanism(window.VoucherSeries, window.VoucherNo);
        }

        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper((MenuItemId)_fmData.MenuItemId, ValdaVio.PrintMode.DesignMode.ToString());
            printDesignHelper.PrintDesignProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, ValdaVio.PrintMode.DesignMode.ToString());
        }

        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved = editMode ? TransUpdateProcess(true) > 0 : TransSaveProcess() > 0;
            if (!saved)
                return false;
            editMode = false;
            _viewModel._transId = 0;
            return PrintMechanism();
        }

        public bool ReprintTransaction()
        {
            ReprintWindow window = new ReprintWindow(Convert.ToInt32(_fmData.MenuItemId));
            window.txtVoucherSeries.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
                ReprintMechanism(window.VoucherSeries, window.VoucherNo);
            return true;
        }

        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, new StockTransferToBranchPFWRUC(true));
            else
                ch.ConfigurationInTransactions(_fmData, new StockTransferToBranchPFWRUC(true), 1);
            return true;
        }

        /// <summary>Header, user-required header fields, rows and user-required columns, as the stock transfer checks them.</summary>
        public bool ValidTransaction()
        {
            if (!HeaderValid())
                return false;
            if (!ch.DoUserRequiredHeaderValidation(wpHeader))
            {
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                return false;
            }
            if (!BodyValid() || !ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
            {
                msh.MessageBox(MessageType.Warning, "Please enter required fields in the body.");
                return false;
            }
            return true;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.StockTransferToBranchStatement, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData, "View Transaction");
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
                ViewMechanism(window.VoucherSeries, window.VoucherNo);
            else
                RefreshTransaction();
        }

        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            var manuVoucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, voucherNo);
            if ((manuVoucherData.saveClicked || manuVoucherData.printClicked) && manuVoucherData.VoucherNo > 0)
            {
                voucherNo = manuVoucherData.VoucherNo;
                _voucherSeries = manuVoucherData.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (manuVoucherData.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }
        #endregion

        #region Save, update and print
        private XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            XElement transXElement = new XElement("Trans");
            XElement headerXElement = _viewModel.GetHeaderDataXElementForStockTransferToBranch();
            XElement productXElement = _viewModel.GetProductsDataXElementRowWiseForStockTransfersToBranch();
            XElement pendingXElement = editMode ? _viewModel.GetPendingDataXElementForSTBAtUpdate((PendingType)PrivoLia.PendingType.PendingForStockTransfer) : _viewModel.GetPendingDataXElementForSTB((PendingType)PrivoLia.PendingType.PendingForStockTransfer);
            XElement stockLedgerXElement = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // An update keeps its voucher number, so only a new save carries the advanced voucher.
            if (!editMode)
                transXElement.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            transXElement.Add(headerXElement, productXElement, pendingXElement, stockLedgerXElement);
            return transXElement;
        }

        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction())
                return 0;
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            string dbResult = dch.GetResultFromDataBase(SPName.StockTransferToBranchSave.ToString(), GetXElementForSave(), TransType.Insert.ToString());
            if (!int.TryParse(dbResult, out voucherNo))
            {
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                return 0;
            }
            if (voucherNo <= 0)
                return 0;
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
            new TransAuthHelper().SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.Qty, _viewModel._footerData.Qty);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            return 1;
        }

        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction())
                return 0;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.StockTransferToBranchSave.ToString());
            string result = dch.GetResultFromDataBase(SPName.StockTransferToBranchSave.ToString(), GetXElementForSave(), TransType.Update.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                return 0;
            }
            if (printMode)
            {
                _voucherSeries = editedVoucherSeries;
                voucherNo = editedVoucherNo;
            }
            msh.MessageBox(MessageType.OkOption, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
            SetColorToTheLastVoucherNo();
            return 1;
        }

        private void AfterSaveClearing()
        {
            ClearingTheTransactionValues();
            comboBranch.IsEnabled = true;
            comboLocation.IsEnabled = true;
            comboStorageBin.IsEnabled = true;
            _viewModel.UpdateFooterData();
            _viewModel._transId = 0;
            _viewModel._pendingId = 0;
            _viewModel._pendingMRData = false;
            editMode = false;
        }

        private bool PrintMechanism()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            // The trailing blank entry row is not printed.
            if (_viewModel._bodyDataSource.Count > 0 && (_viewModel._bodyDataSource.Last().Product == null || _viewModel._bodyDataSource.Last().Product.Id == 0))
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            bool result = new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, 1);
            AfterSaveClearing();
            return result;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        #endregion

        #region Edit, view, reprint and delete
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo <= 0 || string.IsNullOrEmpty(editVoucherSeries))
            {
                EditTransaction();
                return;
            }
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
            if (!ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherSeriesNo + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(voucherSeriesNo, true, _fmData.MenuItemId);
            else if (string.IsNullOrEmpty(DoEditMechanism(editVoucherSeries, editVoucherNo)))
                EditTransaction();
        }

        /// <summary>Loads the voucher into the screen in edit mode; returns the loaded data (empty when not found).</summary>
        private string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string result = GetVoucherData(voucherSeries_Edit, voucherNo_Edit);
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.OkOption, "Please enter valid Voucher No.");
                editMode = false;
                return result;
            }
            ClearingTheTransactionValues();
            XElement dataXElement = XElement.Parse(result);
            editMode = true;
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(dataXElement, true, editMode);
            editedVoucherNo = voucherNo_Edit;
            _viewModel._headerData.LastVNo = tvH.GetEditedVoucherVS(dataXElement);
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.LastVNo)[0];
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            comboBranch.IsEnabled = false;
            comboLocation.IsEnabled = false;
            comboStorageBin.IsEnabled = false;
            return result;
        }

        private string GetVoucherData(string voucherSeries, int voucherNo)
        {
            XElement xElement = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries),
                new XAttribute("VN", voucherNo)));
            return dch.GetResultFromDataBase(SPName.t_Sel_GetPrintDataForReprint.ToString(), xElement, TransType.Transaction.ToString());
        }

        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                    RefreshTransaction();
            }
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo <= 0 || string.IsNullOrEmpty(reprintVoucherSeries))
            {
                ReprintTransaction();
                return;
            }
            string result = GetVoucherData(reprintVoucherSeries, reprintVoucherNo);
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                return;
            }
            ClearingTheTransactionValues();
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement.Parse(result), true, true);
            _voucherSeries = reprintVoucherSeries;
            voucherNo = reprintVoucherNo;
            PrintMechanism();
            voucherNo = 0;
            RefreshTransaction();
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow window = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                if (ch.CheckPendingsExecuted(window.VoucherSeries, window.VoucherNo, _fmData.MenuItemId) == 0)
                    DeleteMechanism(window.VoucherSeries, window.VoucherNo);
                else
                    new GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(window.VoucherSeries, window.VoucherNo), true, _fmData.MenuItemId);
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.t_Upt_SpTrailCancelValidation.ToString()) == 3)
                    DeleteMechanism();
                else
                    RefreshTransaction();
            }
            else
                DeleteMechanism();
        }
        #endregion

        #region Validation and clearing
        private bool HeaderValid()
        {
            CommonMstData[] required = { _viewModel._headerData.Branch, _viewModel._headerData.ToBranch, _viewModel._headerData.Location, _viewModel._headerData.StorageBin, _viewModel._headerData.TransitBin };
            if (required.Any(x => x == null || x.Id <= 0))
            {
                msh.MessageBox(MessageType.Warning, "Please enter required fields in the header.");
                return false;
            }
            if (_viewModel._headerData.Branch.Id == _viewModel._headerData.ToBranch.Id)
            {
                msh.MessageBox(MessageType.Warning, "Please enter valid ToBranch in the header.");
                return false;
            }
            return true;
        }

        /// <summary>Every row but the trailing blank one has a product and a quantity; the last row stays blank.</summary>
        private bool BodyValid()
        {
            int count = _viewModel._bodyDataSource.Count;
            if (count < 2)
                return false;
            for (int i = 0; i < count; i++)
            {
                ProductionFENTAZAInterBranchBodyDataNew item = _viewModel._bodyDataSource[i];
                bool filled = item.Product != null && item.Product.Id > 0;
                if (i < count - 1 ? !(filled && item.Qty > 0) : (filled || item.Qty > 0))
                    return false;
            }
            return true;
        }

        private void ClearingTheTransactionValues()
        {
            dpDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            txtCopyVNo.Clear();
            _viewModel.ClearingTextFields();
            _viewModel.ClearingBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        private void ApplyingScreenConfiguration()
        {
            XElement configXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            XElement headerElement = configXElement != null ? configXElement.Element("Header") : null;
            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerElement != null ? headerElement.Elements().ToList() : new List<XElement>(), _viewModel._headerData, wpHeader);
            if (headerElement != null)
                ch.GetTopFieldsConfiguraion(headerElement.Elements().ToList(), wpVoucherDisplay);
            ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, configXElement != null ? configXElement.Element("Body") : null, ref userRequiredBodyDict);
        }
        #endregion

        #region Header lists and unit cost
        /// <summary>The unit cost of each row's product at the header's branch, location and bin; rows without a product get 0.</summary>
        private void GetUnitCostOfTheProduct()
        {
            foreach (ProductionFENTAZAInterBranchBodyDataNew item in _viewModel._bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0)
                {
                    if (_viewModel._headerData.Branch == null || _viewModel._headerData.Location == null || _viewModel._headerData.StorageBin == null)
                        continue;
                    XElement xele1 = new XElement("BranchData", new XAttribute("BranchId", _viewModel._headerData.Branch.Id), new XAttribute("LocationId", _viewModel._headerData.Location.Id), new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id), new XAttribute("ProductId", item.Product.Id));
                    string result = dch.GetResultFromDataBase(SPName.BranchWithLocationWithUnitCost.ToString(), xele1, TalleTor.LandevelEnums.TransType.IBAChart.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement first = XElement.Parse(result).Elements().FirstOrDefault();
                        if (first != null)
                            item.UnitCost = Convert.ToDecimal(first.Attribute("UnitCost").Value);
                    }
                }
                else
                    item.UnitCost = 0;
            }
        }

        /// <summary>The transit bins of the header's location; the list is kept when branch or location is not chosen.</summary>
        private void TransitBinsList()
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0 || _viewModel._headerData.Location == null || _viewModel._headerData.Location.Id <= 0)
                return;
            List<CommonMstData> transitBinList = new List<CommonMstData>();
            XElement xele1 = new XElement("Location", new XElement("LocationData", new XAttribute("LocationId", _viewModel._headerData.Location.Id)));
            string result = dch.GetResultFromDataBase(SPName.GetTransitStorageBinsOfLocation.ToString(), xele1, TalleTor.LandevelEnums.TransType.LASI.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement xele in XElement.Parse(result).Elements())
                    transitBinList.Add(lh.GetCommonMstData(xele.Attribute("MstId").Value));
            }
            _viewModel.TransitBinList = transitBinList;
            comboTransitBin.ItemsSource = _viewModel.TransitBinList;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Voucher_Compound);
        }

        private void comboToBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.ToBranchList, MasterType.Voucher_Compound_Pair);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }
        #endregion

        #region Body grid
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>Updates the totals and adds a blank row once every row has a product and a quantity.</summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();
                if (_viewModel._bodyDataSource.All(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0))
                {
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            catch (Exception e1)
            {
                msh.MessageBox(MessageType.Error, e1.Message);
            }
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete)
                return;
            if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                miDelete_Click(sender, e);
                dgBody.Focus();
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductionFENTAZAInterBranchBodyDataNew;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // The last remaining row cannot be deleted.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                ProductionFENTAZAInterBranchBodyDataNew selectedBodyData = dgBody.CurrentCell.Item as ProductionFENTAZAInterBranchBodyDataNew;
                if (selectedBodyData != null && msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(selectedBodyData);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>A blank row with the header's values goes in above the current row.</summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            ProductionFENTAZAInterBranchBodyDataNew current = dgBody.CurrentCell.Item as ProductionFENTAZAInterBranchBodyDataNew;
            int index = current != null ? _viewModel._bodyDataSource.IndexOf(current) : -1;
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            if (index >= 0)
                _viewModel._bodyDataSource.Move(_viewModel._bodyDataSource.Count - 1, index);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo == null)
                return;
            if (constructorOpen && !ProductComboBox.accoountWindowOpened)
            {
                cbo.Focus();
                ProductionFENTAZAInterBranchBodyDataNew item = cbo.DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (item != null)
                {
                    List<CommonMstData> lst = new List<CommonMstData>();
                    if (item.Product.Id == 0)
                        lst = lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Master);
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, item.Product, _viewModel.ProductList, lst);
                }
            }
        }

        /// <summary>Typed search lists the location's products when a location is chosen, else all products.</summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductLite, sender as ComboBox, e, _viewModel.ProductList, MasterType.locationId, _viewModel._headerData.Location.Id);
            else
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductLite, sender as ComboBox, e, _viewModel.ProductList, MasterType.Id, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetUnitCostOfTheProduct();
        }

        /// <summary>A packs-wise line takes its number of packs and not its quantity; other lines the reverse.</summary>
        private void DisableQtyOrNoofPacksColumns(ProductionFENTAZAInterBranchBodyDataNew data)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            if (index < 0)
                return;
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            DataGridCellsPresenter presenter = row != null ? GetVisualChild<DataGridCellsPresenter>(row) : null;
            if (presenter == null)
                return;
            if (data.IsPacksWiseOrder != 1)
                data.NoofPacks = 0;
            DataGridCell qtyCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(dgBody.Columns.IndexOf(dgtcQty));
            DataGridCell packsCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(dgBody.Columns.IndexOf(dgtcNoofPacks));
            if (qtyCell != null)
                qtyCell.IsEnabled = data.IsPacksWiseOrder != 1;
            if (packsCell != null)
                packsCell.IsEnabled = data.IsPacksWiseOrder == 1;
        }
        #endregion
    }
}
