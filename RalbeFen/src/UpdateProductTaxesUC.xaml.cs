/*
 * Provides a WPF screen for bulk-changing the tax class and tax rate of products. Rows come either
 * from the "dgTaxes" sheet of an Excel workbook or from a database fill that matches a current tax
 * class and rate, and they are shown in the dgTaxes grid bound to the view model's row collection.
 * The header record supplies the current and new tax choices and the effective date that Fill
 * uses. Before saving, VerifytheTaxes marks each invalid row with a "*" label and a tooltip, and
 * SaveMaster sends rows to the database only when that pass succeeds. Invalid rows can be exported
 * to an errors file and removed, and the grid switches between whole-row and cell selection to
 * decide when the Delete key removes a row.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor;
using FenlaTra;
using RalbeFen;
using ZendaVan;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class UpdateProductTaxesUC : UserControl, IImport
    {
        /// <summary>
        /// Holds both the header record bound to wpHeader and the row collection bound to dgTaxes;
        /// the methods below read, clear and replace rows through it.
        /// </summary>
        UpdateProductTaxesViewModel _viewModel;
        GenerateSampleFile gsf;
        ImportHelper ih;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Number of rows carrying the "*" error label after the latest VerifytheTaxes pass; it is
        /// reset to zero whenever rows are cleared or invalid rows are deleted.
        /// </summary>
        int hasTaxesErrorsCount = 0;
        public UpdateProductTaxesUC()
        {
            InitializeComponent();
            _viewModel = new UpdateProductTaxesViewModel();
            ih = new ImportHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gsf = new GenerateSampleFile();
            lh = new ListHelper();
            msh = new MSGHelper();
            wpHeader.DataContext = _viewModel._importProductTaxesData;
            // The current and new combo boxes share the same class and rate lists, so each pair
            // offers identical choices.
            AssignComboBoxItemsSources();
            TaxesData();
            dgTaxes.CanUserResizeColumns = true;
        }

        private void AssignComboBoxItemsSources()
        {
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboTaxRate.ItemsSource = _viewModel.TaxRateList;
            comboNewTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboNewTaxRate.ItemsSource = _viewModel.TaxRateList;
        }

        private void TaxesData()
        {
            dgTaxes.PreviewKeyDown += dgTaxes_PreviewKeyDown;
            dgTaxes.LoadingRow += dgTaxes_LoadingRow;
            // The row collection is cleared before binding so the grid starts empty.
            _viewModel._importProductTaxesDataSource.Clear();
            dgTaxes.ItemsSource = _viewModel._importProductTaxesDataSource;
        }

        public void dgTaxes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes a row only in whole-row mode, which is entered by clicking a
            // row-number header; any other key returns the grid to cell editing.
            if (e.Key == Key.Delete)
            {
                if (dgTaxes.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteTaxesDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgTaxes, e);
                dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }

        }
        /// <summary>
        /// Clicking the row-number header selects the row under the current cell as a whole, so a
        /// following Delete key press removes it.
        /// </summary>
        private void DataGridTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgTaxes.SelectedItem = (dgTaxes.CurrentCell.Item as UpdateProductTaxesData);
        }
        private void dgTaxes_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, e.g. the row at index 0 shows "1" and index 4
            // shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTaxesDataGridRowData();
        }

        private void DeleteTaxesDataGridRowData()
        {
            dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            // On an empty grid nothing is asked or removed; only the selection mode is restored
            // below.
            if (_viewModel._importProductTaxesDataSource.Count > 0)
            {
                // The row removed is the one holding the current cell, which may differ from the
                // highlighted row.
                var dataRow = dgTaxes.CurrentCell.Item as UpdateProductTaxesData;
                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // With a single row left there are no remaining headers to renumber, so the
                    // refresh is skipped.
                    if (_viewModel._importProductTaxesDataSource.Count == 1)
                    {
                        _viewModel._importProductTaxesDataSource.Remove(dataRow);
                    }
                    else
                    {
                        _viewModel._importProductTaxesDataSource.Remove(dataRow);
                        // Renumbers the remaining headers so they stay consecutive after a row is
                        // removed from the middle.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._importProductTaxesDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Warning, "Row deleted successfully");
                }
            }
            // Returns to cell selection so ordinary editing keys no longer trigger deletion.
            dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgTaxes.Focus();
        }

        private void DeleteTaxesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateProductTaxesInvalidRows();
        }

        private void DeleteandGenerateProductTaxesInvalidRows()
        {
            // The errors file is optional; the deletion step runs whatever the answer and asks its
            // own confirmation.
            if (msh.MessageBox(MessageType.Warning, "Do you Want to Generate Errors File?", "Yes", "No"))
            {
                // Only rows labelled "*" by the latest verification are exported, so rows never
                // verified are left out.
                var errorRows = _viewModel._importProductTaxesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(dgTaxes, errorRows,"Products Taxes");
            }
            DeleteProductTaxesInvalidRows();
        }
        private void DeleteProductTaxesInvalidRows()
        {
            dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importProductTaxesDataSource.Count > 0)
            {
                if(msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // ToList takes a snapshot, letting rows be removed from the observable
                    // collection while the loop runs over the copy.
                    var aErrorRows = _viewModel._importProductTaxesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (aErrorRows.Count > 0)
                    {
                        foreach (var eRow in aErrorRows)
                        {
                            if (eRow.ErrorLabel == "*")
                            {
                                _viewModel._importProductTaxesDataSource.Remove(eRow);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._importProductTaxesDataSource.Count);
                        hasTaxesErrorsCount = 0;
                        msh.MessageBox(MessageType.Warning, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "There is no Invalid Rows.");
                    }
                }
            }
            dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgTaxes.Focus();
        }
        /// <summary>
        /// Checks every row, sets its ErrorLabel and ToolTip, counts flagged rows, and returns
        /// false if any row is invalid. For a row with a product, the checks run in a fixed order
        /// and only the first failing one sets the tooltip. Missing new class comes first, then
        /// missing new rate, then an unknown product name, then a duplicate. A row passing all of
        /// them has its label and tooltip cleared.
        /// </summary>
        private bool VerifytheTaxes()
        {
            hasTaxesErrorsCount = 0;
            bool hasValidEntries;
            hasValidEntries = true; int row = 1;
            foreach (var data in _viewModel._importProductTaxesDataSource)
            {
                if (data.Item != null)
                {
                    // The product name is looked up in two places: the session's master list,
                    // compared case-insensitively, and a product search by name.
                    var mstDatas = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Item.Name.ToLower().Trim())).ToList();
                    var masterDatas = lh.ProductsListLoadingForSearch(data.Item.Name);
                    // Finds every row with the same product name, ignoring case and spaces, the
                    // same effective date and the same new class and rate; the row itself is
                    // always among them.
                    var existingData = _viewModel._importProductTaxesDataSource.Where(x => (x.Item != null) && x.Item.Name.ToLower().Trim().Equals(data.Item.Name.ToLower().Trim())
                                         && x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date)
                                         && x.NewTaxClass.Id.Equals(data.NewTaxClass.Id)
                                         && x.NewTaxRate.Id.Equals(data.NewTaxRate.Id)).ToList();

                    if (data.NewTaxClass.Id <= 0)
                    {
                        hasValidEntries = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Tax Class should not be Empty";
                    }
                    else if (data.NewTaxRate.Id <= 0)
                    {
                        hasValidEntries = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Tax Rate should not be Empty";
                    }
                    else if ((mstDatas != null && mstDatas.Count <= 0) && (masterDatas != null && masterDatas.Count <= 0))
                    {
                        hasValidEntries = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Master does not exist with this name";
                    }
                    else if ((existingData.Count > 1))
                    {
                        hasValidEntries = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Duplicate Master exists with the same Effective From";
                    }
                    else
                    {
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
                else
                {
                    // A row without a product gets no label here; the product check that follows
                    // labels it.
                    hasValidEntries = false;
                }
                if (row <= _viewModel._importProductTaxesDataSource.Count)
                {
                    // This check runs after the ones above and overrides their tooltip. It flags a
                    // row with no product, or with a product whose Id is 0 while a new class or
                    // rate has been chosen.
                    if (data.Item == null || (data.Item.Id == 0 && (data.NewTaxClass.Id>0 || data.NewTaxRate.Id>0)))
                    {
                        hasValidEntries = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Product should not be Empty";
                    }
                }
                // The count covers labels set in this pass, including those from the product
                // check.
                if (data.ErrorLabel == "*")
                {
                    hasTaxesErrorsCount = hasTaxesErrorsCount + 1;
                }
                row = row + 1;
            }
            return hasValidEntries;
        }

        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty file name means the dialog was cancelled; the grid is then left
                // untouched.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // The grid and header are cleared before reading, so the imported rows replace
                    // anything already shown.
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application excelApp;
                    excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook wb = excelApp.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    //Looping over all worksheets in a workbook
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in wb.Worksheets)
                    {
                        var workSheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Sheets[dgTaxes.Name.ToString()];
                        Range range = workSheet.UsedRange;
                        // Only a sheet named "dgTaxes" is read; any other sheet is skipped.
                        if (sheet.Name == "dgTaxes")
                        {
                            workSheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Sheets["dgTaxes"];
                            range = workSheet.UsedRange;
                            // The used range of that sheet is turned into grid rows; other sheets
                            // contribute nothing.
                            GetProductTaxesData(range, fileName, sheet.Name);
                        }
                    }
                    // Closing with true saves the workbook, and Quit ends the Excel instance
                    // started above.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excelApp.Quit();
                }
            }
            catch (Exception e)
            {
                // Any failure while opening or reading the workbook is reported as an error
                // message instead of being thrown.
                msh.MessageBox(MessageType.Error, e.Message);
            }
        }

        private void GetProductTaxesData(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._importProductTaxesDataSource.Clear();
            var aExcel = new List<UpdateProductTaxesData>();

            // The helper maps the used range onto the grid's columns as UpdateProductTaxesData
            // rows, resolving masters by the products type id.
            aExcel = ih.GetDataFromExcelBranchWise(fileName, range, dgTaxes, new UpdateProductTaxesData(), null, sheetName, null, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Products_5)).Cast<UpdateProductTaxesData>().ToList();

            if (aExcel != null && aExcel.Count > 0)
            {
                // The collection is replaced only when rows were read; otherwise it stays empty
                // from the clear above.
                _viewModel._importProductTaxesDataSource = new System.Collections.ObjectModel.ObservableCollection<UpdateProductTaxesData>(aExcel.ToList());
            }

            // The grid is rebound because the collection instance may have been replaced, and the
            // grid would otherwise keep showing the old one.
            dgTaxes.ItemsSource = null;
            dgTaxes.ItemsSource = _viewModel._importProductTaxesDataSource;
        }

        public int MasterTypeId { get; set; }
        public string MasterTypeName { get; set; }

        /// <summary>
        /// Returns 1 whether or not anything was saved; the outcome reaches the user only through
        /// the messages.
        /// </summary>
        public int SaveMaster()
        {
            if (validation())
            {
                SavingDataProcess();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Import valid data.");
            }
            return 1;
        }

        public void SavingDataProcess()
        {
            if (_viewModel._importProductTaxesDataSource.Count > 0)
            {
                // The view model turns the rows into XML, which is sent to the TblMstProduct
                // procedure with the Alter transaction type.
                XElement xml = _viewModel.GetImportingProductsTaxesData();
                string aResStr = dch.GetResultFromDataBase(SPName.TblMstProduct.ToString(), xml, TransType.Alter.ToString());
                // An empty result string means success; any returned text is treated as a failure
                // message.
                if (string.IsNullOrEmpty(aResStr))
                {
                    msh.MessageBox(MessageType.Warning, "Taxes Updated successfully.");
                    ClearAllControls();
                }
                else
                {
                    // A unique-key violation in the returned text gets its own message; every
                    // other failure gets a generic one.
                    if (aResStr.Contains("Violation of UNIQUE KEY constraint"))
                    {
                        msh.MessageBox(MessageType.Warning, "Given Name already exists. Please change the Name.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please do validation.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Body should not be empty.");
            }
        }

        public void ClearAllControls()
        {
            // Resets the header to today's date with no tax choices and empties the grid.
            _viewModel._importProductTaxesData.EffectiveFrom = DateTime.Now;
            _viewModel._importProductTaxesData.TaxClass = null;
            _viewModel._importProductTaxesData.TaxRate = null;
            _viewModel._importProductTaxesData.NewTaxClass = null;
            _viewModel._importProductTaxesData.NewTaxRate = null;
            _viewModel._importProductTaxesDataSource.Clear();
            hasTaxesErrorsCount = 0;
        }
        public void Browse()
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Always reports success; the real row checks happen in validation.
        /// </summary>
        public bool ValidateMaster()
        {
            return true;
        }

        public bool validation()
        {
            // Besides returning the result, this call rewrites every row's error label and
            // tooltip.
            bool hasValidEntries = VerifytheTaxes();
           
            return hasValidEntries;
        }

        public bool GenerateSampleFile()
        {
            // A new local generator is used here, shadowing the field of the same name.
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dgs = new List<DataGrid>();
            dgs.Add(dgTaxes);
            gsf.GenerateSampleFileForTransactionsWithTabsReadOnlyAllow(dgs,"Products Taxes");
            return true;
        }

        public bool ConfigureImport()
        {
            return true;
        }

        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            // Fill runs only when all four header choices are set; otherwise FillValidation has
            // already shown a message.
            if(FillValidation())
            {
                _viewModel._importProductTaxesDataSource.Clear();
                // Sends the current class and rate ids as attributes, e.g. <TaxesData TaxClass="3"
                // TaxRate="7" /> for ids 3 and 7, using the FILL transaction type.
                XElement xml = new XElement("TaxesData",
                        new XAttribute("TaxClass", _viewModel._importProductTaxesData.TaxClass.Id),
                        new XAttribute("TaxRate", _viewModel._importProductTaxesData.TaxRate.Id));
                string aResStr = dch.GetResultFromDataBase(SPName.TblMstProduct.ToString(), xml, TransType.FILL.ToString());
                // An empty response leaves the grid empty after the clear above.
                if (!string.IsNullOrEmpty(aResStr))
                {
                    XElement buildXMLResult = XElement.Parse(aResStr);
                    if (buildXMLResult != null && buildXMLResult.HasElements)
                    {
                        foreach (XElement container in buildXMLResult.Elements())
                        {
                            var aImportProductTaxesData = new UpdateProductTaxesData();
                            // An element without an MstId attribute still adds a row, but with no
                            // product; VerifytheTaxes later flags it as "Product should not be
                            // Empty".
                            if (container.Attribute("MstId") != null)
                            {
                                aImportProductTaxesData.Item = lh.GetMasterDataFromDataBaseUsingMstId(container.Attribute("MstId").Value);
                            }
                            // Each filled row takes the new class, new rate and effective date
                            // chosen in the header.
                            aImportProductTaxesData.NewTaxClass = _viewModel._importProductTaxesData.NewTaxClass;
                            aImportProductTaxesData.NewTaxRate = _viewModel._importProductTaxesData.NewTaxRate;
                            aImportProductTaxesData.EffectiveFrom = _viewModel._importProductTaxesData.EffectiveFrom;
                            _viewModel._importProductTaxesDataSource.Add(aImportProductTaxesData);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the current class, current rate, new class and new rate in that order. A choice
        /// counts as missing when it is null or has an Id of 0 or less. Checking stops at the first
        /// missing one, so only a single message is shown.
        /// </summary>
        private bool FillValidation()
        {
            if (_viewModel._importProductTaxesData.TaxClass != null && _viewModel._importProductTaxesData.TaxClass.Id>0)
            {
                if(_viewModel._importProductTaxesData.TaxRate!=null && _viewModel._importProductTaxesData.TaxRate.Id > 0)
                {
                    if (_viewModel._importProductTaxesData.NewTaxClass != null && _viewModel._importProductTaxesData.NewTaxClass.Id > 0)
                    {
                        if (_viewModel._importProductTaxesData.NewTaxRate != null && _viewModel._importProductTaxesData.NewTaxRate.Id > 0)
                        {
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please Select the New Tax Rate.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select the New Tax Class.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select the Tax Rate.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select the Tax Class.");
            }
            return false;
        }
    }
}
