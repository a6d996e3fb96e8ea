using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.ControlFactory.CustomControls;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using PrintMode = ValdaVio.PrintMode;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The stock transfer to branch screen's edit, update, print and product-adding members that no
    /// other piece holds, written as the deliveries screen does them. A voucher is read back for
    /// editing as the reprint reads it (t_Sel_GetPrintDataForReprint), and an update goes through
    /// the save procedure with the Update type, answering empty when it succeeds.
    /// </summary>
    public partial class StockTransferToBranchUC
    {
        /// <summary>The result codes of ConfigurationHelper's cancellation and deletion: 1 done, 3 no voucher found.</summary>
        static class WindowResult
        {
            public const int OK = 1;
            public const int Yes = 3;
        }

        ImportHelper ih;

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData);
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
                EditMechanism(window.VoucherSeries, window.VoucherNo);
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo <= 0 || string.IsNullOrEmpty(editVoucherSeries))
            {
                EditTransaction();
                return;
            }
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
            if (!ch.GivenIdIsValid(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherSeriesNo + "' can not be edited");
            else if (!ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherSeriesNo + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(voucherSeriesNo, true, _fmData.MenuItemId);
            else if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, null, null)
                && string.IsNullOrEmpty(DoEditMechanism(editVoucherSeries, editVoucherNo)))
                EditTransaction();
        }

        /// <summary>Loads the voucher for editing; returns the voucher read, or empty when none was found.</summary>
        private string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xElement = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.t_Sel_GetPrintDataForReprint.ToString(), xElement, TransType.Transaction.ToString());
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

        /// <summary>Returns 1 when the edited voucher was updated.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction() || !OnSaveBarcodeValidation())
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
            NewExchangeRateUpdationProcess();
            return 1;
        }

        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.DesignMode.ToString());
            printDesignHelper.PrintDesignProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, PrintMode.DesignMode.ToString());
        }

        /// <summary>Saves (or updates) the voucher, then prints it.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved = editMode ? TransUpdateProcess(true) > 0 : TransSaveProcess() > 0;
            if (!saved)
                return false;
            editMode = false;
            _viewModel._transId = 0;
            return PrintMechanism();
        }

        /// <summary>Prints the voucher on the screen (series and number of the last save) and clears the screen.</summary>
        private bool PrintMechanism()
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            if (_viewModel._bodyDataSource.Count > 0 && (_viewModel._bodyDataSource.Last().Product == null || _viewModel._bodyDataSource.Last().Product.Id == 0))
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            bool result = new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, 1);
            ClearingTheTransactionValues();
            comboBranch.IsEnabled = true;
            comboLocation.IsEnabled = true;
            comboStorageBin.IsEnabled = true;
            _viewModel.UpdateFooterData();
            return result;
        }

        /// <summary>The header's new exchange rate is written into the saved rows; it is cleared once the voucher is saved.</summary>
        private void NewExchangeRateUpdationProcess()
        {
            _viewModel._headerData.NewExchangeRate = 0;
        }

        /// <summary>With barcodes (RMA) in use, every filled row of a barcoded product must carry its barcode.</summary>
        private bool OnSaveBarcodeValidation()
        {
            if (!LoginUserOptions.EnableRMA)
                return true;
            int rowNo = 0;
            foreach (InterBranchBodyData data in _viewModel._bodyDataSource)
            {
                rowNo++;
                if (data.Product == null || data.Product.Id <= 0 || data.Qty <= 0)
                    continue;
                var baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                if (new BarcodesValidationHelper().ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct) && string.IsNullOrEmpty(data.LineInfo))
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the barcodes of row " + rowNo + ".");
                    return false;
                }
            }
            return true;
        }

        /// <summary>Asks for the quantity of a scanned or chosen product; 0 when the window is cancelled.</summary>
        private decimal GetQtybyQtyWindow()
        {
            CustomUpdationWindow win = new CustomUpdationWindow(0, 1, 1);
            decimal qty;
            if (win._cwin.OKClicked && decimal.TryParse(win.txtQty.Text, out qty) && qty > 0)
                return qty;
            return 0;
        }

        /// <summary>Adds the header's product with the quantity asked for in the quantity window.</summary>
        private void AddProductDataToDataGridNew()
        {
            CommonMstData product = _viewModel._headerData.Product;
            decimal qty = GetQtybyQtyWindow();
            if (qty <= 0)
                return;
            _viewModel.AddProductDatatoDataGrid();
            InterBranchBodyData row = _viewModel._bodyDataSource.LastOrDefault(x => x.Product != null && x.Product.Id == product.Id);
            if (row != null)
                row.Qty = row.Qty - 1 + qty;
            _viewModel.UpdateFooterData();
        }

        /// <summary>Saves one voucher holding the distribution rows of every branch (IsBSD).</summary>
        private bool SaveMechanismForBranchStockDistribution(List<InterBranchBodyData> finalList)
        {
            if (finalList == null || finalList.Count == 0)
                return false;
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement transXElement = new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher),
                _viewModel.GetHeaderDataXElementForStockTransferToBranch(finalList),
                _viewModel.GetProductsDataXElementRowWiseForStockTransfers(finalList),
                _viewModel.GetPendingDataXElementForSTB(PrivoLia.PendingType.PendingForStockTransfer, finalList),
                _viewModel.GetStockLedgerDataXElementRowWiseForOutputSTB(finalList),
                _viewModel.GetStockValuationDataXElementRowWiseForOutputSTB(finalList));
            if (LoginUserOptions.EnableRMA)
                transXElement.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForSTB(finalList));
            string dbResult = dch.GetResultFromDataBase(SPName.StockTransferToBranchSave.ToString(), transXElement, TransType.Insert.ToString());
            bool isSaved = int.TryParse(dbResult, out voucherNo) && voucherNo > 0;
            if (isSaved)
            {
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            return isSaved;
        }

        /// <summary>A scan is taken only for products of the chosen product group (none: every group).</summary>
        private void comboProductGroupPS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CommonMstData group = comboProductGroupPS.SelectedItem as CommonMstData;
            groupId = group != null ? group.Id : 0;
        }

        /// <summary>The distribution button of a row is enabled once the row holds a product.</summary>
        private void btnBSD_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            InterBranchBodyData data = button != null ? button.DataContext as InterBranchBodyData : null;
            if (button != null)
                button.IsEnabled = data != null && data.Product != null && data.Product.Id > 0;
        }

        /// <summary>Opens the row's branch stock distribution: a branch and a quantity a line.</summary>
        private void btnBSD_Click(object sender, RoutedEventArgs e)
        {
            InterBranchBodyData data = (sender as FrameworkElement)?.DataContext as InterBranchBodyData;
            if (data == null)
                return;
            if (data.BSDDataSource == null)
                data.BSDDataSource = new System.Collections.ObjectModel.ObservableCollection<BranchStockDistributionData>();
            DataGrid grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = true, ItemsSource = data.BSDDataSource };
            grid.Columns.Add(new DataGridComboBoxColumn { Header = "Branch", ItemsSource = _viewModel.ToBranchList, DisplayMemberPath = "Name", SelectedItemBinding = new Binding("Branch") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Qty", Binding = new Binding("Qty") });
            CustomWindow window = new CustomWindow(new UserControl { Content = grid }, "Ok", "Cancel", "Branch Stock Distribution");
            window.Width = 400;
            window.Height = 300;
            window.ShowDialog();
        }
    }
}
