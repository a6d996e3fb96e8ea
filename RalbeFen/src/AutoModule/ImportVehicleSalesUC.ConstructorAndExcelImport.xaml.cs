using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using Excel = Microsoft.Office.Interop.Excel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// The import vehicle sales screen's fields, constructor, transaction members and the handlers
    /// that BuildLayout wires, as the vehicle sales invoice does them; the data lives in
    /// ImportAutoSalesViewModel. The rows of the import sheet (one vehicle a row, with its chassis)
    /// are saved as one sales voucher per bill.
    /// </summary>
    public partial class ImportVehicleSalesUC
    {
        #region Variables

        ImportAutoSalesViewModel _viewModel;
        LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        ImportHelper ih;
        MSGHelper msh;
        DataConnHelper dch;
        string _voucherSeries = string.Empty;

        public int TransID { get; set; }

        public string TransName { get; set; }

        #endregion

        #region Constructor

        public ImportVehicleSalesUC(LandevelMenuItemData fmData)
        {
            BuildLayout();
            // The controls take the names of their fields, as x:Name gives them in a view.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                FrameworkElement element = field.GetValue(this) as FrameworkElement;
                if (element != null)
                    element.Name = field.Name;
            }
            _fmData = fmData;
            ch = new ConfigurationHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            _viewModel = new ImportAutoSalesViewModel(_fmData.MenuItemId);
            _viewModel.BranchList = ch.GetBranchesListBranchWise();

            chbxBI.Content = "Import";
            btnGSF.Content = "GSF";
            btnBrowse.Content = "...";
            chbxMVS.Content = "MVS";
            chbxCSTD.Content = "CSTD";
            btnGSF.Visibility = Visibility.Collapsed;
            btnBrowse.Visibility = Visibility.Collapsed;
            VehicleModelTabItem.Header = "Vehicle Models";
            productsTabItem.Header = "Products";

            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            // Each header and summary field shows its name as caption and is bound to the
            // property of that name (txtRefBillNo to RefBillNo), as the vehicle sales view binds them.
            foreach (HorizontalStackPanel sp in wpHeader.Children.OfType<HorizontalStackPanel>().Concat(wpSummary.Children.OfType<HorizontalStackPanel>()))
            {
                CustomLabel caption = (CustomLabel)sp.Children[0];
                caption.Content = Regex.Replace(caption.Name.Substring(3), "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
                if (sp.Children.Count < 2)
                    continue;
                FrameworkElement editor = (FrameworkElement)sp.Children[1];
                string property = Regex.Replace(editor.Name, "^(combo|txt|dp)", string.Empty);
                property = property == "Financer" ? "FinancerAccount" : property == "VATAccount" ? "Account" : property == "CostCenter" ? "CostCentre" : property;
                if (editor is ComboBox)
                    editor.SetBinding(Selector.SelectedItemProperty, new Binding(property));
                else if (editor is DatePicker)
                    editor.SetBinding(DatePicker.SelectedDateProperty, new Binding(property));
                else
                    editor.SetBinding(TextBox.TextProperty, new Binding(property));
            }

            SetList(comboBranch, _viewModel.BranchList);
            SetList(comboLocation, _viewModel.LocationList);
            SetList(comboStorageBin, _viewModel.StorageBinList);
            SetList(comboParty, _viewModel.PartyList);
            SetList(comboFinancer, _viewModel.FinancerAccountList);
            SetList(comboContraAccount, _viewModel.ContraAccountList);
            SetList(comboVATAccount, _viewModel.AccountList);
            SetList(comboDisbursementAccount, _viewModel.DisbursementAccountList);
            SetList(comboVehicleGroup, _viewModel.VehicleGroupList);
            SetList(comboCustomerGroup, _viewModel.CustomerGroupList);
            SetList(comboTaxClass, _viewModel.TaxClassList);
            SetList(comboPriceList, _viewModel.PriceListList);
            SetList(comboVoucherType, _viewModel.VoucherTypeList);
            SetList(comboAgent, _viewModel.AgentList);
            SetList(comboTransporter, _viewModel.TransporterList);
            SetList(comboDivision, _viewModel.DivisionList);
            SetList(comboReason, _viewModel.ReasonList);
            SetList(comboCostCenter, _viewModel.CostCentreList);
            SetList(comboExecutive, _viewModel.ExecutiveList);
            SetList(comboRoundoffType, _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList());
            comboLocation.SelectionChanged += (s, e) =>
            {
                if (_viewModel._headerData.Location != null)
                    comboStorageBin.ItemsSource = _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            };

            SetColumn(dgtcVehicleModel, "Vehicle Model", "VehicleModel");
            SetColumn(dgtcVehicleCode, "Vehicle Code", "Code");
            SetColumn(dgtcDescription, "Description", "Description");
            SetColumn(dgtmpColor, "Color", "Color");
            SetColumn(dgComboSize, "Size", "Size");
            SetColumn(dgComboVehicleType, "Vehicle Type", "VehicleType");
            SetColumn(dgSalesAcc, "Sales Account", "ContraAccount");
            SetColumn(dgtcQty, "Qty", "Qty");
            SetColumn(dgtmpChassisNo, "Chassis No", string.Empty);
            SetColumn(dgtcRate, "Rate", "Rate");
            SetColumn(dgtcGross, "Gross", "Gross");
            SetColumn(dgtcDisc, "Disc", "Disc");
            SetColumn(dgtcAddlDisc, "Addl Disc", "AddlDisc");
            SetColumn(dgtcDisbursement, "Disbursement", "Disbursement");
            SetColumn(dgtcLoyalityBonus, "Loyality Bonus", "LoyalityBonus");
            SetColumn(dgtcCorDisc, "Cor Disc", "CorDisc");
            SetColumn(dgtcActualRate, "Actual Rate", "ActuvalRate");
            SetColumn(dgtcAssVal, "Ass Val", "AssVal");
            SetColumn(dgtcVAT, "VAT", "VAT");
            SetColumn(dgtcCST, "CST", "CST");
            SetColumn(dgtcNet, "Net", "Net");
            SetColumn(dgtcCharges, "Charges", "Charges");
            SetColumn(dgtcDeductions, "Deductions", "Deductions");
            SetColumn(dgtcRoundOff, "Round Off", "RoundOffAmount");
            SetColumn(dgtcLineInfo, "Line Info", "LineInfo");
            SetColumn(dgtcNarration, "Narration", "Narration");
            SetColumn(dgtcNarration2, "Narration2", "Narration2");
            SetColumn(dgtcNarration3, "Narration3", "Narration3");
            SetColumn(dgtcVariable1, "Variable1", "Variable1");
            SetColumn(dgtcVariable2, "Variable2", "Variable2");
            SetColumn(dgtcVariable3, "Variable3", "Variable3");
            SetColumn(dgtcVariable4, "Variable4", "Variable4");
            SetColumn(dgtcVariable5, "Variable5", "Variable5");
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboVehicleType.ItemsSource = _viewModel.VehicleTypeList;
            // The footer shows the totals UpdateFooterData keeps for the columns above; the lines'
            // charges and deductions total into BCharges and BDeductions.
            dgtcFtrQty.Binding = new Binding("Qty");
            dgtcFtrGross.Binding = new Binding("Gross");
            dgtcFtrDisc.Binding = new Binding("Disc");
            dgtcFtrAddlDisc.Binding = new Binding("AddlDisc");
            dgtcFtrDisbursement.Binding = new Binding("Disbursement");
            dgtcFtrLoyalityBonus.Binding = new Binding("LoyalityBonus");
            dgtcFtrAssVal.Binding = new Binding("AssVal");
            dgtcFtrVAT.Binding = new Binding("VAT");
            dgtcFtrCST.Binding = new Binding("CST");
            dgtcFtrNet.Binding = new Binding("Net");
            dgtcFtrCharges.Binding = new Binding("BCharges");
            dgtcFtrDeductions.Binding = new Binding("BDeductions");
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody1.ItemsSource = _viewModel._sparesBodyDataSource;
        }

        private static void SetList(ComboBox comboBox, IEnumerable list)
        {
            comboBox.ItemsSource = list;
            comboBox.DisplayMemberPath = list is IEnumerable<PartyMstData> ? "BaseData.Name" : "Name";
        }

        /// <summary>
        /// The caption (the heading of the column in the import sheet) and the row property of a
        /// grid column.
        /// </summary>
        private static void SetColumn(DataGridColumn column, string header, string property)
        {
            column.Header = header;
            column.SortMemberPath = property;
            if (string.IsNullOrEmpty(property))
                return;
            if (column is DataGridBoundColumn)
                ((DataGridBoundColumn)column).Binding = new Binding(property);
            else if (column is DataGridComboBoxColumn)
            {
                ((DataGridComboBoxColumn)column).SelectedItemBinding = new Binding(property);
                ((DataGridComboBoxColumn)column).DisplayMemberPath = "Name";
            }
        }

        #endregion

        #region ITransaction

        /// <summary>
        /// The imported rows are saved, one sales voucher per bill.
        /// </summary>
        public int SaveTransaction()
        {
            if (!ValidTransaction())
                return 0;
            int resultVal = Convert.ToInt32(ImportSaveProcess());
            if (resultVal > 0)
            {
                msh.MessageBox(MessageType.Critical, "Transactions saved successfully.");
                RefreshTransaction();
            }
            return resultVal;
        }

        public bool ValidTransaction()
        {
            if (!_viewModel.DoHeaderTransactionValidation())
            {
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Header.");
                return false;
            }
            // The last row is the empty entry row.
            if (_viewModel._bodyDataSource.Count < 2)
            {
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
                return false;
            }
            return true;
        }

        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
        }

        public bool PrintTransaction()
        {
            return false;
        }

        public bool ReprintTransaction()
        {
            return false;
        }

        public bool ConfigureTransaction()
        {
            return false;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            return 0;
        }

        public int DeleteTransaction()
        {
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {
        }

        public int ManualVoucherTransaction()
        {
            return 0;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        #endregion

        #region Import

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Import = 1;
            _viewModel.ClearBody();
            // The header fields that each imported row may carry become body columns.
            ch.AddHeaderFieldsToBodyWhenImportingForAuto(wpHeader, dgBody, dgFooter);
            ch.SetHeaderFieldsVisibilityCollapsedWhenImportingForAuto(wpHeader);
            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Import = 0;
            RefreshTransaction();
        }

        private void chbxCSTD_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.CSTD = 0;
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            new GenerateSampleFile().GenerateSampleFileForTransactionsWithTabs(new List<DataGrid> { dgBody }, "Import Vehicle Sales");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void ImportFromExcelProcess()
        {
            try
            {
                string filePath = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(filePath))
                    return;
                Excel._Application excelObj = new Excel.Application();
                Excel.Workbook excelWorkBook = excelObj.Workbooks.Open(filePath);
                // The rows are on the sheet named after the body grid, as the sample file writes it.
                foreach (Excel.Worksheet worksheet in excelWorkBook.Worksheets)
                {
                    if (worksheet.Name == dgBody.Name)
                        FillingValuesToBody(worksheet.UsedRange);
                }
                excelWorkBook.Close(false, Type.Missing, Type.Missing);
                excelObj.Quit();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Each sheet row is one vehicle: the body columns and, under the chassis window's
        /// headings, its chassis. A row starts with the header's party, sales account, location and
        /// executive; only rows with a vehicle model and a quantity of 1 are kept.
        /// </summary>
        private void FillingValuesToBody(Excel.Range range)
        {
            DataGrid chassisGrid = new ChassisNoSalesUC(true).dgBody;
            List<ImportAutoSalesBodyData> bodyList = new List<ImportAutoSalesBodyData>();
            for (int row = 2; row <= range.Rows.Count; row++)
            {
                ImportAutoSalesBodyData data = new ImportAutoSalesBodyData(_viewModel);
                data.Party = _viewModel._headerData.Party;
                data.ContraAccount = _viewModel._headerData.ContraAccount;
                data.Location = _viewModel._headerData.Location;
                data.Executive = _viewModel._headerData.Executive;
                if (ih.GetImportColumnsData(range, dgBody, data, row) == null)
                    continue;
                ImportChassisData chassis = (ImportChassisData)ih.GetImportColumnsData(range, chassisGrid, new ImportChassisData(), row);
                if (chassis != null && !string.IsNullOrEmpty(chassis.ChassisNo))
                {
                    data.ChassisDataSource.Add(chassis);
                    data.LineInfo = chassis.ChassisNo;
                }
                bodyList.Add(data);
            }

            _viewModel._bodyDataSource = new ObservableCollection<ImportAutoSalesBodyData>(bodyList.Where(x => x.VehicleModel.Id > 0 && x.Qty == 1));
            _viewModel._bodyDataSource.Add(new ImportAutoSalesBodyData(_viewModel));
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Rows of one date, party, bill, remarks, voucher type, bill date and executive make one
        /// voucher. Saving stops at the first voucher that fails.
        /// </summary>
        private bool ImportSaveProcess()
        {
            bool saveStatus = false;
            List<ImportAutoSalesBodyData> rows = _viewModel._bodyDataSource.Take(_viewModel._bodyDataSource.Count - 1).ToList();
            foreach (var bill in rows.GroupBy(x => new { x.Date.Date, party = x.Party.BaseData.Id, x.RefBillNo, x.Remarks, voucherType = x.VoucherType.Id, refBillDate = x.RefBillDate.Date, executive = x.Executive.Id }))
            {
                saveStatus = SavingTransactionsProcess(bill.ToList());
                if (!saveStatus)
                    break;
            }
            return saveStatus;
        }

        private bool SavingTransactionsProcess(List<ImportAutoSalesBodyData> filterList)
        {
            long branchId = _viewModel._headerData.Branch.BaseData.Id;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(branchId);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(branchId) + 1;

            string result = dch.GetResultFromDataBase(SPName.spSaveVehicleSalesDetails.ToString(), GetXElementForSaveForImport(filterList), PrivoLia.TransType.INSERT.ToString());
            // The procedure returns the new voucher number.
            int voucherNo;
            bool saved = int.TryParse(result, out voucherNo);
            if (saved && voucherNo > 0)
            {
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!saved)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return saved;
        }

        private XElement GetXElementForSaveForImport(List<ImportAutoSalesBodyData> filterList)
        {
            ImportAutoSalesBodyData bill = filterList[0];
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, bill.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                bill.Party.VoucherSeriesText, bill.Executive.VoucherSeriesText, bill.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, _voucherSeries);

            return new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, 0, 0, false, _viewModel._transId),
                _viewModel.GetHeaderDataXElementForImportSave(bill),
                _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList),
                _viewModel.GetPendingBalanceDataXElementForImportSave(filterList),
                _viewModel.GetPendingSetoffDataXElementForImportSave(filterList),
                _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList),
                _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList),
                _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList),
                _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList),
                _viewModel.GetSummaryDataXElementForImportSave(filterList),
                _viewModel.GetVehicleChasssisDataXElementForImportSave(filterList));
        }

        #endregion

        #region Header combos

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branches, sender as ComboBox, e, _viewModel.BranchList, MasterType.OnlyMaster);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboFinancer_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, _viewModel.FinancerAccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.INV_ACCSTYP_TRADEDEBTORS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.INV_ACCSTYP_TRADEDEBTORS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// The VAT account combo searches the accounts list.
        /// </summary>
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.INV_ACCSTYP_SUNDRYCREDITORS, sender as ComboBox, e, _viewModel.AccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.INV_ACCSTYP_SUNDRYCREDITORS, sender as ComboBox, e, _viewModel.AccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboVATAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboDisbursementAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, _viewModel.DisbursementAccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboDisbursementAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, _viewModel.DisbursementAccountList, MasterType.WithLedgersAlso, _viewModel._headerData.Branch.BaseData);
        }

        private void comboDisbursementAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion
    }
}
