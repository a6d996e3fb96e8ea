using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket purchase return's fields, constructor and the members its other pieces and
    /// its view (SM_GTransaction) call, as the supermarket purchase voucher (SMPurchaseVouchersUC)
    /// does them over the same view model: a voucher is saved with SavingTransactionsProcess.
    /// </summary>
    public partial class SMPurchaseReturnsUC
    {
        FusilMenuItemData _fmData;
        public SMPurchaseVouchersViewModel _viewModel;
        int voucherNo = 0, editedVoucherNo = 0, barcodeInstNo = 0;
        string _voucherSeries = string.Empty;
        bool editMode = false, sendEmail = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ListHelper lh;
        ImportHelper ih;
        DataConnHelper dch;
        ConfigurationHelper ch;
        SMTransactionHelper sth;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;

        public SMPurchaseReturnsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            lh = new ListHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            sth = new SMTransactionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();
            _viewModel = new SMPurchaseVouchersViewModel(_fmData.MenuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
            AssignComboBoxesItemsSource();
            ApplyingScreenConfiguration();
            _viewModel.SetRoundoffAccountByLoginUserSession();
            SetColorToTheLastVoucherNo();
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            Loaded += (s, e) => ch.ControlFocusApplying(wpHeader);

            if (_fmData.CanSave == 0) spSave.Visibility = Visibility.Collapsed;
            if (_fmData.CanEdit == 0) spEditTransaction.Visibility = Visibility.Collapsed;
            if (_fmData.CanPrintDesign == 0) spPrintDesign.Visibility = Visibility.Collapsed;
            if (_fmData.CanPrint == 0) spPrint.Visibility = Visibility.Collapsed;
            if (_fmData.CanReprint == 0) spRePrint.Visibility = Visibility.Collapsed;
            if (_fmData.CanConfiguration == 0) spConfiguration.Visibility = Visibility.Collapsed;
            if (_fmData.CanDelete == 0) spDelete.Visibility = Visibility.Collapsed;
        }

        #region Screen

        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.branch, MasterType.master);
            comboBranch.ItemsSource = _viewModel.BranchList;
            _viewModel.LocationList = lh.GetCommonMstDataList(MstTypeId.location);
            comboLocation.ItemsSource = _viewModel.LocationList;
            _viewModel.StorageBinList = lh.GetCommonMstDataList(MstTypeId.storage);
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.account, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.purchaseAccount, MasterType.account, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            _viewModel.CurrencyList = lh.GetCommonMstDataList(MstTypeId.currency);
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            _viewModel.TaxClassList = lh.GetCommonMstDataList(MstTypeId.taxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            _viewModel.ExecutiveList = lh.GetCommonMstDataList(MstTypeId.executive);
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            _viewModel.VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.voucherType);
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            _viewModel.AgentList = lh.GetCommonMstDataList(MstTypeId.agent);
            comboAgent.ItemsSource = _viewModel.AgentList;
            _viewModel.TransporterList = lh.GetCommonMstDataList(MstTypeId.transporter);
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;
            _viewModel.ProductsList = lh.GetTop50MastersFromDataBase(Convert.ToInt32(MstTypeId.products), MasterType.account);
            comboShortDesc.ItemsSource = _viewModel.ProductsList;
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.purchaseAccount);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.currency);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.taxClass);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.voucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.executive);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.transporter);
        }

        /// <summary>The saved layout of this menu item and role, as the purchase voucher applies it.</summary>
        private void ApplyingScreenConfiguration()
        {
            XElement valueForOthers = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (valueForOthers != null && valueForOthers.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(valueForOthers.Attribute("SendEmail").Value));
            List<XElement> headerRows = new List<XElement>();
            XElement body = null;
            if (valueForOthers != null && valueForOthers.HasElements)
            {
                foreach (XElement item in valueForOthers.Elements())
                {
                    if (item.Name.ToString() == "Header")
                        headerRows = item.Elements().ToList();
                    else if (item.Name.ToString() == "Body")
                        body = item;
                }
            }
            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerRows, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerRows, _viewModel._barcodePrpertiesData, wpCalculation);
            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerRows, _viewModel._footerData, wpSummary);
            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerRows, null, wpButtons);
            ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, body, ref userRequiredBodyDict);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(x => x.Visibility == Visibility.Visible));
        }

        /// <summary>The header's height by the number of visible header fields, as on the purchase voucher.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18)
                wpHeader.MaxHeight = 250d;
            else if (visibleColumnCount > 15)
                wpHeader.MaxHeight = 220d;
            else if (visibleColumnCount > 12)
                wpHeader.MaxHeight = 180d;
            else if (visibleColumnCount > 9)
                wpHeader.MaxHeight = 150d;
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.LocationList = _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 ? ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id) : new List<CommonMstData>();
            comboLocation.ItemsSource = _viewModel.LocationList;
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location == null)
                return;
            _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.master);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.master, 0);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.purchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.account, _viewModel._headerData.Branch);
        }

        #endregion

        #region Barcode panel

        private void comboShortDesc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.cmbShortDesc, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Product, 0);
            CommonMstData product = comboShortDesc.SelectedItem as CommonMstData;
            if (e.Key == Key.Return && product != null && product.Id > 0)
            {
                _viewModel._barcodePrpertiesData.CShortDesc = product;
                _viewModel._barcodePrpertiesData.Product = product;
                txtLongDesc.Focus();
            }
        }

        private void comboShortDesc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.cmbShortDesc, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Product, 0);
        }

        private void comboShortDesc_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void txtLongDesc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                txtPLUCode.Focus();
        }

        /// <summary>As on the purchase voucher, a PLU code takes at most 8 characters.</summary>
        private void txtPLUCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            CustomTextBox txtbx = sender as CustomTextBox;
            e.Handled = txtbx == null || (txtbx.Text.Length >= 8 && txtbx.SelectedText.Length == 0);
        }

        /// <summary>Enter on the SKU/PLU/EAN box takes the code's barcode row in the header's bin into the panel.</summary>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            string code = txtSKUPLUEANCode.Text.Trim();
            XElement mstXEle = string.IsNullOrEmpty(code) ? null : sth.BarcodeDataAddedtoBodyByEnteringSerialNo(code, _viewModel._headerData.StorageBin, _fmData.MenuItemId);
            if (mstXEle == null || !mstXEle.HasAttributes)
            {
                msh.MessageBox(MessageType.Information, "Barcode does not exist.");
                txtSKUPLUEANCode.Text = string.Empty;
                return;
            }
            SMPurchaseVouchersBarcodePropertiesData data = _viewModel._barcodePrpertiesData;
            Func<string, decimal?> dec = name => mstXEle.Attribute(name) == null ? (decimal?)null : Convert.ToDecimal(mstXEle.Attribute(name).Value);
            data.Barcode = code;
            if (mstXEle.Attribute("ProductId") != null) data.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("ProductId").Value);
            if (mstXEle.Attribute("BaseUnitId") != null) data.Unit = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("BaseUnitId").Value);
            if (mstXEle.Attribute("ENCode") != null) data.ENCode = mstXEle.Attribute("ENCode").Value;
            if (mstXEle.Attribute("PLUCode") != null) data.PLUCode = mstXEle.Attribute("PLUCode").Value;
            if (mstXEle.Attribute("ExpiryDate") != null) data.ExpiryDate = Convert.ToDateTime(mstXEle.Attribute("ExpiryDate").Value);
            data.BasicCost = dec("BasicCost") ?? data.BasicCost;
            data.MRP = dec("MRP") ?? data.MRP;
            data.SalesPrice = dec("SalesRate") ?? data.SalesPrice;
            data.WSPrice = dec("WSPrice") ?? data.WSPrice;
            txtRecdQty.Focus();
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._barcodePrpertiesData.BtnNewClicked = true;
        }

        /// <summary>The panel's line goes to the body, as on the purchase voucher (a barcode or New, a product and a quantity).</summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SMPurchaseVouchersBarcodePropertiesData panel = _viewModel._barcodePrpertiesData;
            if ((string.IsNullOrEmpty(panel.Barcode) && !panel.BtnNewClicked) || panel.Product == null || panel.Product.Id <= 0 || panel.Qty + panel.FreeQty <= 0)
            {
                msh.MessageBox(MessageType.Information, "(SKU Code or Click Button 'New') , Product and (Received Qty or Free Qty) should be mandatory.");
                txtRecdQty.Focus();
                return;
            }
            SMPurchaseVouchersBodyData row = new SMPurchaseVouchersBodyData(_viewModel)
            {
                Barcode = panel.Barcode, Product = panel.Product, HSN = panel.HSN, Unit = panel.Unit, IsSerialNoProduct = panel.IsSerialNoProduct,
                PLUCode = panel.PLUCode, ENCode = panel.ENCode, BasicCost = panel.BasicCost, CostPrice = panel.CostPrice, MRP = panel.MRP,
                SalesDiscount = panel.SalesDiscount, SalesPrice = panel.SalesPrice, ExpiryDate = panel.ExpiryDate, WSPrice = panel.WSPrice,
                Qty = panel.Qty, FreeQty = panel.FreeQty, CPValue = panel.CPValue, Disc1Percentage = panel.Disc1Percentage,
                Disc2Percentage = panel.Disc2Percentage, CDPercentage = panel.CDPercentage, Disc1 = panel.Disc1, Disc2 = panel.Disc2,
                CashDisc = panel.CashDisc, VATRate = panel.VATRate, VAT = panel.VAT, CSTRate = panel.CSTRate, CST = panel.CST, Net = panel.Net,
                Narration = panel.Remarks, BtnNewClicked = panel.BtnNewClicked, ContraAccount = _viewModel._headerData.ContraAccount
            };
            _viewModel._bodyDataSource.Add(row);
            _viewModel.UpdateSummaryData();
            ClearBarcodePropertiesPanel();
            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(row));
            txtSKUPLUEANCode.Text = string.Empty;
        }

        #endregion

        #region Body buttons

        private void btnDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            SMPurchaseVouchersBodyData row = dgBody.SelectedItem as SMPurchaseVouchersBodyData;
            if (row != null && msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Remove(row);
                _viewModel.UpdateSummaryData();
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
            }
        }

        private void btnDeleteAllRows_Click(object sender, RoutedEventArgs e)
        {
            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete all rows?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel.UpdateSummaryData();
            }
        }

        private void btnRemoveZeroQty_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The selected line in the SM row modify window; OK writes its values back.</summary>
        private void btnModifyRow_Click(object sender, RoutedEventArgs e)
        {
            SMPurchaseVouchersBodyData row = dgBody.SelectedItem as SMPurchaseVouchersBodyData;
            if (row == null)
                return;
            SMPurchaseVouchersBarcodePropertiesData data = new SMPurchaseVouchersBarcodePropertiesData(_viewModel)
            {
                Product = row.Product, Barcode = row.Barcode, PLUCode = row.PLUCode, ENCode = row.ENCode, ExpiryDate = row.ExpiryDate,
                Qty = row.Qty, FreeQty = row.FreeQty, BasicCost = row.BasicCost, CostPrice = row.CostPrice, MRP = row.MRP,
                Disc1Percentage = row.Disc1Percentage, Disc2Percentage = row.Disc2Percentage, SalesPrice = row.SalesPrice,
                SalesDiscount = row.SalesDiscount, WSPrice = row.WSPrice, CDPercentage = row.CDPercentage, CashDisc = row.CashDisc,
                Remarks = row.Remarks, Net = row.Net
            };
            data.SetTaxRates();
            SMRowModifyUC modify = new SMRowModifyUC(data, _viewModel);
            CustomWindow modifyWin = new CustomWindow(modify, "Save", "Cancel", "Modify Window");
            modifyWin.ShowDialog();
            if (modifyWin.OKClicked)
            {
                SMPurchaseVouchersBarcodePropertiesData m = modify._barcodePrpertiesData;
                row.Qty = m.Qty; row.FreeQty = m.FreeQty; row.BasicCost = m.BasicCost; row.CostPrice = m.CostPrice; row.MRP = m.MRP;
                row.Disc1Percentage = m.Disc1Percentage; row.Disc2Percentage = m.Disc2Percentage; row.SalesPrice = m.SalesPrice;
                row.SalesDiscount = m.SalesDiscount; row.WSPrice = m.WSPrice; row.CDPercentage = m.CDPercentage; row.CashDisc = m.CashDisc;
                row.ExpiryDate = m.ExpiryDate; row.Remarks = m.Remarks;
                _viewModel.UpdateSummaryData();
            }
        }

        private void btnChargesAndDeductions_Click(object sender, RoutedEventArgs e)
        {
            SMChargesAndDeductionsUC uc = new SMChargesAndDeductionsUC(1m, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow win = new CustomWindow(uc, "Ok", "Close", "Charges Deductions");
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                uc._SMChargesAndDeductionsDataSource = _viewModel._chargesDeductionDataSource;
                uc.dgBody.ItemsSource = uc._SMChargesAndDeductionsDataSource;
            }
            win.ShowDialog();
            if (win.OKClicked && uc.Validation())
            {
                _viewModel._chargesDeductionDataSource = uc._SMChargesAndDeductionsDataSource;
            }
            _viewModel.UpdateChargedDeductionsSummary();
        }

        private SMChargesAndDeductionsUC GetSMChargesAndDeductionsUC()
        {
            SMChargesAndDeductionsUC uc = new SMChargesAndDeductionsUC(true);
            uc.dgBody.Columns.Add(new DataGridTextColumn { Header = "Ref Bill No", Width = 100, Binding = new System.Windows.Data.Binding("RefBillNo") { Mode = System.Windows.Data.BindingMode.TwoWay } });
            return uc;
        }

        /// <summary>The body sheet (named as the grid) and the charges sheet ("dgBody1") of a workbook, as the purchase voucher imports them.</summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(fileName))
                    return;
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel._Workbook workBook = excelApp.Workbooks.Open(fileName);
                foreach (Microsoft.Office.Interop.Excel._Worksheet ws in workBook.Worksheets)
                {
                    if (ws.Name == dgBody.Name)
                    {
                        List<SMPurchaseVouchersBodyData> rows = ih.GetDataFromExcelBranchWise(fileName, ws.UsedRange, dgBody, new SMPurchaseVouchersBodyData(_viewModel), new[] { _viewModel }, ws.Name, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.cmbParty)).Cast<SMPurchaseVouchersBodyData>().ToList();
                        _viewModel._bodyDataSource = new ObservableCollection<SMPurchaseVouchersBodyData>(rows.Where(x => x.Party.Id > 0 && x.Product.Id > 0 && x.Qty + x.FreeQty != 0).Select(SetContraAccount).ToList());
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        _viewModel.UpdateSummaryData();
                    }
                    else if (ws.Name == "dgBody1")
                    {
                        object[] defaults = { DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty };
                        List<SMChargesAndDeductionsData> charges = ih.GetDataFromExcel(fileName, ws.UsedRange, GetSMChargesAndDeductionsUC().dgBody, new SMChargesAndDeductionsData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "1"), defaults, ws.Name).Cast<SMChargesAndDeductionsData>().ToList();
                        _viewModel._chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>(charges.Select(PrepareChargeRow).Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
                        _viewModel.UpdateChargedDeductionsSummary();
                    }
                }
                workBook.Close(false);
                excelApp.Quit();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region Transaction buttons

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (TransSaveProcess())
                RefreshTransaction();
        }

        /// <summary>
        /// An import saves one voucher per bill; an entered return is saved as one bill, the
        /// header's values taken on its lines as the import's lines carry them.
        /// </summary>
        private bool TransSaveProcess()
        {
            if (chbxImport.IsChecked == true)
                return ImportValidation() && ImportSaveProcess(false);
            if (!_viewModel.DoHeaderTransactionValidation() || !ch.DoUserRequiredHeaderValidation(wpHeader))
            {
                msh.MessageBox(MessageType.Validation, "Please enter required fields in Header.");
                return false;
            }
            if (!_viewModel.DoBodyTransactionValidation() || !ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
            {
                msh.MessageBox(MessageType.Validation, "Please enter the required fields in body.");
                return false;
            }
            SMPurchaseVouchersHeaderData h = _viewModel._headerData;
            foreach (SMPurchaseVouchersBodyData row in _viewModel._bodyDataSource)
            {
                row.Date = h.Date; row.Party = h.Party; row.RefBillNo = h.RefBillNo; row.RefBillDate = h.RefBillDate;
                row.Remarks = h.Remarks; row.VoucherType = h.VoucherType; row.Executive = h.Executive;
            }
            if (!editMode)
                return SavingTransactionsProcess(_viewModel._bodyDataSource.ToList());
            // An edited return keeps its TransId and number; the save XML then carries no new voucher.
            string result = dch.GetResultFromDataBase(SPName.fhsp_Purc_InsUpd_VchDocuments.ToString(), GetXElementForSave(_viewModel._bodyDataSource.ToList()), TransType.Save.ToString());
            if (!int.TryParse(result, out voucherNo))
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
                return false;
            }
            return true;
        }

        private void btnEditTransaction_Click(object sender, RoutedEventArgs e)
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_voucherSeries, true);
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked && ValidationForSuperMarketInputQtyEditAndDelete(editWin.VoucherSeries, editWin.VoucherNo, "edit") && LoadVoucher(editWin.VoucherSeries, editWin.VoucherNo, true))
            {
                editedVoucherNo = editWin.VoucherNo;
                comboBranch.IsEnabled = false;
            }
        }

        private void btnRePrint_Click(object sender, RoutedEventArgs e)
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked && LoadVoucher(reprintWin.VoucherSeries, reprintWin.VoucherNo, editMode))
            {
                _voucherSeries = reprintWin.VoucherSeries;
                voucherNo = reprintWin.VoucherNo;
                PrintMechanism(2);
            }
        }

        /// <summary>A saved voucher (spTVouchers) into the screen, as the purchase voucher loads one.</summary>
        private bool LoadVoucher(string voucherSeries, int voucherNo, bool forEdit)
        {
            XElement voucher = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries), new XAttribute("VN", voucherNo)));
            string data = dch.GetResultFromDataBase(SPName.spTVouchers.ToString(), voucher, TransType.Select.ToString());
            if (string.IsNullOrEmpty(data))
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                return false;
            }
            ClearingTheTransactionValues();
            editMode = forEdit;
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(data), true, editMode);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            return true;
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            PrintDesignTransaction();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintTransaction();
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, this);
            else
                ch.ConfigurationInTransactions(_fmData, this, 1);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteMechanism();
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>Saves, then prints the voucher's barcodes, as the purchase voucher's barcode button does.</summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            if (TransSaveProcess())
            {
                new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(_viewModel._headerData, _viewModel._bodyDataSource, false);
                RefreshTransaction();
            }
        }

        private void btnIMC_Click(object sender, RoutedEventArgs e)
        {
            new ItemsMst(1);
        }

        #endregion
    }
}
