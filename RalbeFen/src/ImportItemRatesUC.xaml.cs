/*
 * Lets a user load item selling prices from the "Item Rates" sheet of an Excel workbook into an
 * editable grid. Each row's product name is checked against the item masters in the database, and
 * the rows are sent to a stored procedure as XML. Browse opens the workbook through Excel interop
 * and hands the sheet's used range to GetProductMasterData, which rebinds the grid to the view
 * model's collection. Row edits run VerifytheProduct, which marks bad rows with "*" and a tooltip,
 * and SaveMaster refuses to save while any row carries that mark. The collection is meant to end
 * in a blank entry row, and several paths add one back after changing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.LandevelEnums;
using System.Windows.Input;


namespace RalbeFen
{
    public partial class ImportItemRatesUC : UserControl, IImport
    {
        /// <summary>
        /// Holds _importMasterDataSource, the collection the grid shows. GetProductMasterData
        /// replaces that collection instance, so the grid's ItemsSource has to be set again there.
        /// </summary>
        public ItemMstSMViewModel _viewModel;
        private List<ItemMstSMData> _importMastersDataList;
        ListHelper lh;
        MSGHelper msh;
        GenerateSampleFile gsf = new GenerateSampleFile();
        ConfigurationHelper ch;
        DataConnHelper dch;
        MstHelper mh;
        ImportHelper ih;
        /// <summary>
        /// Number of rows VerifytheProduct marked with "*" in its latest pass. ClearAllControls
        /// resets it, and so does the deletion of invalid rows.
        /// </summary>
        int hasProductErrorsCount = 0;

        public ImportItemRatesUC()
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            _viewModel = new ItemMstSMViewModel();            
            _importMastersDataList = new List<ItemMstSMData>();
            ih = new ImportHelper();
            lh = new ListHelper();            
            msh = new MSGHelper();
            dch = new DataConnHelper();
            mh = new MstHelper();
            dgMaster.LoadingRow += dgMaster_LoadingRow;
            dgMaster.ItemsSource = _viewModel._importMasterDataSource;
            dgMaster.RowEditEnding += dgMaster_RowEditEnding;
        }

        #region Events

        void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        void dgMaster_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Both checks must pass before a blank row is added. VerifytheProduct's result
            // reflects only the last row it visits. CanAddNewRow fails while any row still has an
            // empty name and a zero price, so an untouched trailing row blocks adding another.
            if (VerifytheProduct() && CanAddNewRow())//Code Added for enabling the change of focus to new row after saving the first row to avoid error.
            {
                _viewModel._importMasterDataSource.Add(new ItemMstSMData());                
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }
        #region Save
        public int SaveMaster()
        {
            int ret = 0;
            // "*" is the error mark set by VerifytheProduct, and a single marked row blocks the
            // whole save.
            List<ItemMstSMData> tempList = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel == "*").ToList();
            if (tempList != null && tempList.Count > 0)
            {
                msh.MessageBox(MessageType.Information, "Errors are there, We could not Save the Masters");
            }
            else
            {
                // The controls are cleared only when SavingDataProcess reports success by
                // returning 1.
                ret = SavingDataProcess();
                if (ret > 0)
                    ClearAllControls();

            }
            return ret;
        }
       
        public int SavingDataProcess()
        {
            int ret = 0;            
            // The grid keeps a trailing blank row, so a count of 1 is treated as having nothing to
            // save.
            if (_viewModel._importMasterDataSource.Count > 1)
            {
                XElement ItemRatesSaveDataXML = _viewModel.PrepareItemRatestDataXElementForImport();
                string result = dch.GetResultFromDataBase(SPName.MstSP.ToString(), ItemRatesSaveDataXML, TransType.UpdateItemRatesImportData.ToString());
                // A null or empty reply from the stored procedure counts as success and yields 1.
                // Any returned text is treated as a failure and the method returns 0.
                if (string.IsNullOrEmpty(result))
                {
                    msh.MessageBox(MessageType.Information, "Item Rates Updated Successfully.");
                    ret = 1;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Import Valid Data.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data to save.");
            }
            return ret;
        }

        #endregion
        #region Browse
        public void Browse()
        {
            ImportFromExcelProcess();            
        }

        void ImportFromExcelProcess()
        {
            try
            {
                String Filepath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(Filepath))
                {
                    // The grid is cleared before reading, so rows from an earlier import do not
                    // stay if the workbook has no "Item Rates" sheet.
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application excelObj = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook currentWorkbook = null;
                    try
                    {
                    // Missing.Value fills every optional parameter of Workbooks.Open, so Excel
                    // uses its defaults for them.
                    currentWorkbook = excelObj.Workbooks.Open(Filepath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in currentWorkbook.Worksheets)
                    {                        
                        // Only a sheet named exactly "Item Rates" is read, and the loop stops at
                        // the first match. A workbook without it leaves only the blank row added
                        // by ClearAllControls.
                        if (sheet.Name == "Item Rates")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet range = (Microsoft.Office.Interop.Excel.Worksheet)currentWorkbook.Sheets["Item Rates"];
                            // UsedRange covers the block of cells that hold data on the sheet, and
                            // it is what GetDataFromExcel reads.
                            Microsoft.Office.Interop.Excel.Range usedRange = range.UsedRange;
                            GetProductMasterData(usedRange, Filepath, sheet.Name);
                            break;
                        }
                    }
                    }
                    finally
                    {
                    // Close(true) saves the workbook and Quit ends the Excel process started
                    // above. Both run even if reading throws.
                    if (currentWorkbook != null)
                    {
                        currentWorkbook.Close(true);
                    }
                    excelObj.Quit();
                    }
               }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, from Excel or from reading rows end here as an error
                // message. The finally block has already closed Excel by then.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Grid Display
        public void GetProductMasterData(Range range, string fileName, string sheetName)
        {            
            _viewModel._importMasterDataSource.Clear();
            List<ItemMstSMData> productList = new List<ItemMstSMData>();

            // ImportHelper maps the range into objects using ItemMstSMData as the template type,
            // and they are cast back to that type here.
            productList = (ih.GetDataFromExcel(fileName, range, dgMaster, new ItemMstSMData(), null, sheetName)).Cast<ItemMstSMData>().ToList();
            // Rows whose product did not resolve to an id above zero, or whose price is zero or
            // less, are dropped. For example, rows priced 12.5, 0 and -3 keep only the first. A
            // blank entry row is then appended.
            _viewModel._importMasterDataSource = new System.Collections.ObjectModel.ObservableCollection<ItemMstSMData>(productList.Where(x => x.Product.Id > 0 && x.SellingPrice > 0).ToList());
            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
            // ItemsSource is set to null first because the collection is a new instance. Resetting
            // it makes the grid bind to the new collection.
            dgMaster.ItemsSource = null;
            dgMaster.ItemsSource = _viewModel._importMasterDataSource;            
        }
        #endregion

        #region validations/Save/Sample
        public bool ValidateMaster()
        {
            bool result = true;
            
            return result;
        }

        private bool CanAddNewRow()
        {
            foreach (ItemMstSMData row in _viewModel._importMasterDataSource)
            {
                // A row counts as empty only when both its name is empty and its price is 0. A
                // named row with a zero price does not block a new row.
                if (string.IsNullOrEmpty(row.Name) && row.SellingPrice == 0)
                {
                    return false;
                }
            }
            return true;
        }

        bool VerifytheProduct()
        {
            // The counter is reset on every pass, so it reflects only the current marks.
            hasProductErrorsCount = 0;
            var count = 1;
            var VerifytheProductflag = false;
            List<ItemMstSMData> vendorList, tempList;
            foreach (ItemMstSMData _import in _viewModel._importMasterDataSource)
            {
                // Each row's product name is looked up in the database, with one query per row on
                // every call. On a match, the row takes the product of the first result.
                vendorList = ProductsListLoadingForSearch(_import.Product.Name);
                if (vendorList != null && vendorList.Count > 0)
                {
                    _import.Product = vendorList[0].Product;
                }


                // The duplicate test compares names case-insensitively and ignores surrounding
                // spaces, so " Pen" and "pen" match. The list includes the row itself, so a count
                // above 1 means another row shares the name.
                tempList = _viewModel._importMasterDataSource.Where(x => x.Product.Name.ToLower().Trim().Equals(_import.Product.Name.ToLower().Trim())).ToList();
                // The unknown-name test comes first, so a name that is both unknown and repeated
                // gets the "does not exist" tooltip.
                if (!string.IsNullOrEmpty(_import.Product.Name) && vendorList.Count == 0)
                {
                    VerifytheProductflag = false;
                    _import.ErrorLabel = "*";
                    _import.ToolTip = " Master Does Not Exists With this Short Desc";
                }
                else if (tempList.Count > 1)
                {
                    VerifytheProductflag = false;
                    _import.ErrorLabel = "*";
                    _import.ToolTip = "Duplicate master Exists With this Short Desc";
                }
                else
                {
                    VerifytheProductflag = true;
                    _import.ErrorLabel = "";
                    _import.ToolTip = "";
                }

                // Only the last row is checked for a price entered with no product name.
                if (count == _viewModel._importMasterDataSource.Count)
                {
                    if (string.IsNullOrEmpty(_import.Product.Name) && _import.SellingPrice > 0)
                    {
                        VerifytheProductflag = false;
                        _import.ErrorLabel = "*";
                        _import.ToolTip = "Product Name should not be Empty";
                    }
                }
                if (_import.ErrorLabel == "*")
                    hasProductErrorsCount += 1;
                count += 1;
            }

            // The returned flag is the one set for the last row visited. Errors on earlier rows
            // show through ErrorLabel and hasProductErrorsCount but do not change this result.
            return VerifytheProductflag;
        }

        public List<ItemMstSMData> ProductsListLoadingForSearch(string name)
        {
            List<ItemMstSMData> productsList = new List<ItemMstSMData>();
            // The request is a Mst root holding one MstData element, which carries the item type
            // id and the name to search for.
            XElement xElements = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", System.Convert.ToInt32(MstTypeId.Item)),
                                  new XAttribute("Name", name)));
            string mstSPResult = dch.GetResultFromDataBase(SPName.MstSP.ToString(), xElements, TransType.GetMstList.ToString());
            // An empty reply gives an empty list, which VerifytheProduct treats as an unknown
            // product when the name is not empty.
            if (!string.IsNullOrEmpty(mstSPResult))
            {
                XElement xe = XElement.Parse(mstSPResult);
                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xe2 in xe.Elements())
                    {
                        ItemMstSMData product = new ItemMstSMData();
                        // Each child element of the reply becomes one list entry. Its ProductId is
                        // resolved to the full master through ListHelper, and a child without that
                        // attribute is still added with its default Product.
                        if (xe2.Attribute("ProductId") != null)
                            product.Product = lh.GetMasterDataFromDataBaseUsingMstId(xe2.Attribute("ProductId").Value);                      
                        productsList.Add(product);
                    }
                }
            }
            return productsList;
        }
        
        public bool GenerateSampleFile()
        {
            // The sample workbook is built from the tab control under the sheet name "Item Rates",
            // the same name ImportFromExcelProcess looks for.
            gsf.GenerateMastersSampleFile(mastersTabControl, "Item Rates");
            return true;
        }

        public bool ConfigureImport()
        {
            return true;
        }
        #endregion

        public void ClearAllControls()
        {
            hasProductErrorsCount = 0;
            _viewModel.ClearingValues();
            // After the view model clears its values, a blank row is added so the grid has a row
            // to type into.
            _viewModel._importMasterDataSource.Add(new ItemMstSMData());            
            _importMastersDataList = new List<ItemMstSMData>();
        }

        #region Grid Actions

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            // Clicking a row number selects the whole row of the current cell.
            dgMaster.SelectedItem = dgMaster.CurrentCell.Item as ItemMstSMData;
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        private void DeleteRatesDataGridRowData()
        {
            DataGridCellInfo current_Cell = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                ItemMstSMData importData = dgMaster.CurrentCell.Item as ItemMstSMData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {

                    ItemMstSMData lastRow = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                    // When the deleted row is the last one, a fresh blank row takes its place so
                    // the grid still ends with an entry row. Otherwise the remaining row headers
                    // are renumbered.
                    if (importData == lastRow)
                    {                        
                        _viewModel._importMasterDataSource.Remove(importData);
                        _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                    }
                    else
                    {                        
                        _viewModel._importMasterDataSource.Remove(importData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);                       
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            // The cell selection unit is restored after the full-row selection used while
            // deleting.
            dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgMaster.Focus();
        }

        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo current_Cell = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;            
            dgMaster.SelectedItem = dgMaster.CurrentCell.Item as ItemMstSMData;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                int rowIndex = dgMaster.SelectedIndex;
                // The new blank row goes above the selected row. With no selection the index is -1
                // and nothing is inserted.
                if (rowIndex >= 0)
                {
                    _viewModel._importMasterDataSource.Insert(rowIndex, new ItemMstSMData());                    
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);
                }
            }
        }
        #endregion
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateMasterInvalidRows();
        }

        private void DeleteandGenerateMasterInvalidRows()
        {
            // The error file is optional. The deletion step runs whichever answer is given and
            // asks for its own confirmation.
            if (msh.MessageBox(MessageType.Information, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {                
                List<ItemMstSMData> errordetails = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(mastersTabItem, errordetails);
            }
            DeleteMastersInvalidRows();
        }

        private void DeleteMastersInvalidRows()
        {
            DataGridCellInfo currentCell = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The marked rows are copied to a separate list first, because removing items
                    // while enumerating the collection itself would throw.
                    var Mastersrowstodeleted = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (Mastersrowstodeleted.Count > 0)
                    {                        
                        foreach (ItemMstSMData importData in Mastersrowstodeleted)
                        {
                            if (importData.ErrorLabel == "*")
                            {                                
                                _viewModel._importMasterDataSource.Remove(importData);                                
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);
                        // Every marked row has been removed, so no errors remain to count.
                        hasProductErrorsCount = 0;                        
                        // If every row was removed, a blank row is added. Otherwise a blank row is
                        // appended only when the last row has both a BaseData.Name and a
                        // BaseData.TypeName.
                        if (_viewModel._importMasterDataSource.Count == 0)
                            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                        else
                        {
                        ItemMstSMData lastRow = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                        if (!string.IsNullOrEmpty(lastRow.BaseData.Name) && !string.IsNullOrEmpty(lastRow.BaseData.TypeName))
                        {
                            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                        }
                        }
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgMaster.Focus();
        }

        #endregion
    }
}
