/*
 * Runs a WPF grid editor for importing product masters. Rows come from typing into dgProduct or
 * from an Excel sheet whose name matches the products tab header. They are marked with ErrorLabel
 * and ToolTip by validation, looked up one by one in the database to set a Status, and then sent
 * as one XML batch to a stored procedure. Every step works on the view model's
 * _checkProductDataSource, which keeps a trailing blank row for new input, and most loops treat
 * the last item as that row. The fields isCheckedProduct and hasProductErrorsCount decide whether
 * CreateDataProcess sends anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using GarlaRex;
using GarlaRex.ControlFactory;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Importing
{
    /// <summary>
    /// Interaction logic for CheckProducts.xaml
    /// </summary>
    public partial class CheckProducts : UserControl
    {
        //declaration of viewmidel 
        public ImportCheckProductsViewModel _viewModel;
        ConfigurationHelper ch;
        #region Private Variables
        //global declaration of import helper class
        ImportHelper ih;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        GenerateSampleFile gsf;
        /// <summary>
        /// Number of rows marked "*" by the most recent ValidateTheProduct or
        /// ValidatetheProductWithProperties run. Deleting invalid rows and ClearAllControls reset
        /// it to zero, and CreateDataProcess refuses to create while it is not zero.
        /// </summary>
        int hasProductErrorsCount = 0;
        /// <summary>
        /// Set true by the Check button and false when a row edit ends or rows are imported, so any
        /// change after a check means Check must be run again before Create.
        /// </summary>
        bool isCheckedProduct = false;

        /// <summary>
        /// Passed unchanged to the group combobox text-input helper on each keystroke.
        /// </summary>
        string text = string.Empty;
        /// <summary>
        /// Set at the end of the constructor; comboGroup_Loaded does nothing until it is true.
        /// </summary>
        bool constructorOpen = false;
        #endregion

        public CheckProducts()
        {
            InitializeComponent();
            _viewModel = new ImportCheckProductsViewModel();
            ih = new ImportHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            gsf = new GenerateSampleFile();
            // Set only after all helpers exist, because comboGroup_Loaded uses ch and _viewModel
            // once this flag is true.
            constructorOpen = true;
            // Binds the grid and attaches its handlers before the base unit column source is set.
            ProductEvents();
            // For single combobox dropdown list for all rows 
            dgComboBaseUnit.ItemsSource = _viewModel.BaseUnitList;
        }

        //this is events for product Data grid.
        void ProductEvents()
        {
            // The grid shows the view model's own collection, so every Add, Remove and Clear below
            // acts on what the grid displays.
            dgProduct.ItemsSource = _viewModel._checkProductDataSource;
            dgProduct.RowEditEnding += dgProduct_RowEditEnding;
            dgProduct.LoadingRow += dgProduct_LoadingRow;
            dgProduct.PreviewKeyDown += dgProduct_PreviewKeyDown;
        }

        //1.In this dgProduct prevewkeydown is used for delete rows data in grid based on delete key.
        //2.In Last column as group column, after entering all data in last cell when tab key pressed, it should add new row.
        private void dgProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the current row only while the grid is in FullRow selection mode. Any
            // other key goes to the last-cell Tab helper, and the selection mode then returns to
            // CellOrRowHeader.
            if (e.Key == Key.Delete)
            {
                if (dgProduct.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteMasterDataGridRowData();
                }
            }
            else
            {
                //Deactivate last cell Tab key behaviour
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour
                    (dgProduct, e);
                dgProduct.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        // For alignment of Row number
        private void dgProduct_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1". After a deletion,
            // RefreshingDataGridRowHeaderByRowDeletion renumbers the rows that remain.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        //when row editing ends, a new row is added if the entered products are valid.
        private void dgProduct_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // ValidatetheProductWithoutProperties returns true exactly when the last row has a
            // product. A new blank row is appended only then, so the grid keeps one empty entry
            // row at its end.
            if (ValidatetheProductWithoutProperties())
            {
                _viewModel._checkProductDataSource.Add(new CheckProductsData());
            }
            // Any edit invalidates the previous existence check.
            isCheckedProduct = false;
        }

        //this is for importing products from excel file.
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            Browse();
        }

        //CheckProductsareExistOrNot-------
        // After entering all the data in Grid, Need to check products are existing or not.
        private void btnCheck_Click(object sender, RoutedEventArgs e)
        {
            CheckProductsareExistOrNot();
            // The flag is set whatever the check found. Errors are counted separately in
            // hasProductErrorsCount.
            isCheckedProduct = true;
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // ValidatetheProductWithProperties returns true for any non-empty collection and
            // recounts the errors. CreateDataProcess then decides from isCheckedProduct and
            // hasProductErrorsCount.
            if (ValidatetheProductWithProperties())
            {
                CreateDataProcess();
            }
        }

        //for generate sample excel file that have data'sin grid and combobox columns's are used with seperate worksheet .
        private void btnGenerateSampleFile_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearAllControls();
        }

        private void DeleteProductMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteMasterDataGridRowData();
        }

        private void DeleteProductInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateProductMasterInvalidRows();
        }

        //the method is used for sample excel file generation.
        public bool GenerateSampleFile()
        {
            // Builds the sample workbook from the tab control's grids under the name "Products".
            // The result is always true.
            gsf.GenerateMastersSampleFile(ProductsTabControl, "Products");
            return true;
        }

        //Products-----------
        // Process of Browse in the Product Sub Form.
        private void Browse()
        {

            // A count of one means only the trailing entry row, so the grid is cleared without
            // asking. If the dialog then returns no file, nothing is added back and the grid is
            // left empty.
            if (_viewModel._checkProductDataSource.Count == 1)
            {
                _viewModel._checkProductDataSource.Clear();
                ImportFromExcelProcess();
            }
            else
            {
                // Yes discards all rows before importing. No keeps the existing rows and drops
                // only the last one, the blank entry row, so imported rows follow the kept ones
                // and GetProductMasterData appends a fresh blank row after them.
                if (msh.MessageBox(MessageType.Confirmation, "Do You Want To clear the Rows?", "Yes", "No"))
                {
                    ClearAllControls();
                    _viewModel._checkProductDataSource.Clear();
                    ImportFromExcelProcess();
                }
                else
                {
                    if (_viewModel._checkProductDataSource.Count > 0)
                        _viewModel._checkProductDataSource.RemoveAt(_viewModel._checkProductDataSource.Count - 1);
                    ImportFromExcelProcess();
                }
            }
            // Marks the imported rows at once, so errors show before the user presses Check.
            ValidateTheProduct();
        }

        //Validation for Name in Products DataGrid Before creating
        private bool ValidateTheProduct()
        {
            // Returns the flag left by the last row, not a combined result. Rows with an empty
            // product are not reset, so they keep any mark from an earlier run and count again.
            hasProductErrorsCount = 0;
            int i = 1;
            bool HasError = true;
            List<CheckProductsData> list;
            foreach (CheckProductsData _checkProductData in _viewModel._checkProductDataSource)
            {
                if (!string.IsNullOrEmpty(_checkProductData.Product))
                {
                    // Duplicates are found by comparing names lower-cased and trimmed across the
                    // whole grid, so "Bolt " and "bolt" give a list of two and both rows are
                    // marked.
                    list = _viewModel._checkProductDataSource.Where(x => x.Product.ToLower().Trim().Equals
                        (_checkProductData.Product.ToLower().Trim())).ToList();
                    if (string.IsNullOrEmpty(_checkProductData.BaseUnit.Name))
                    {
                        HasError = false;
                        _checkProductData.ErrorLabel = "*";
                        _checkProductData.ToolTip = "Baseunit should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_checkProductData.Group.Name))
                    {
                        HasError = false;
                        _checkProductData.ErrorLabel = "*";
                        _checkProductData.ToolTip = "Group should not be Empty";
                    }
                    else if (list.Count > 1)
                    {
                        HasError = false;
                        _checkProductData.ErrorLabel = "*";
                        _checkProductData.ToolTip = "Duplicate master Exists With this Name";
                    }
                    else
                    {
                        HasError = true;
                        _checkProductData.ErrorLabel = "";
                        _checkProductData.ToolTip = "";
                    }
                }
                else
                {
                    // A blank-product row sets the result to false but gets no mark here.
                    HasError = false;
                }
                // Extra checks for the last row, which is normally the blank entry row.
                if (i == _viewModel._checkProductDataSource.Count)
                {
                    // This holds whenever the last row has a base unit name. A trailing row with
                    // only a base unit is then marked for its missing product or group, while a
                    // fully blank trailing row skips the block and stays unmarked.
                    if (string.IsNullOrEmpty(_checkProductData.Product) && !string.IsNullOrEmpty(_checkProductData.BaseUnit.Name) ||
                        (!string.IsNullOrEmpty(_checkProductData.BaseUnit.Name)))
                    {
                        if (string.IsNullOrEmpty(_checkProductData.Product) && string.IsNullOrEmpty(_checkProductData.BaseUnit.Name))
                        {
                            HasError = false;
                            _checkProductData.ErrorLabel = "*";
                            _checkProductData.ToolTip = "Product and BaseUnit should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(_checkProductData.Product))
                        {
                            HasError = false;
                            _checkProductData.ErrorLabel = "*";
                            _checkProductData.ToolTip = "product should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(_checkProductData.BaseUnit.Name))
                        {
                            HasError = false;
                            _checkProductData.ErrorLabel = "*";
                            _checkProductData.ToolTip = "BaseUnit should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(_checkProductData.Group.Name))
                        {
                            HasError = false;
                            _checkProductData.ErrorLabel = "*";
                            _checkProductData.ToolTip = "Group should not be Empty";
                        }

                    }

                }
                // Counts every starred row, which is the count CreateDataProcess requires to be
                // zero.
                if (_checkProductData.ErrorLabel == "*")
                {
                    hasProductErrorsCount++;
                }

                i++;

            }
            return HasError;
        }

        //process of import the products excel and getting properties and assign to grid properties.
        private void ImportFromExcelProcess()
        {
            try
            {
                // The helper returns the chosen path, and an empty result means no file was picked
                // and nothing happens.
                var filename = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(filename))
                {
                    Excel.Application oXL = new Excel.Application();
                    Excel.Workbook oWB = oXL.Workbooks.Open(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // Only the worksheet named exactly like the products tab header is read; other
                    // sheets are ignored.
                    foreach (Excel.Worksheet ws in oWB.Worksheets)
                    {
                        if (ws.Name == productsTabItem.Header.ToString())
                        {
                            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Sheets[productsTabItem.Header.ToString()];
                            Excel.Range range = oSheet.UsedRange;
                            GetProductMasterData(range);
                        }

                    }
                    // The workbook is closed with its save flag set and Excel is quit, so no Excel
                    // process is left open after a successful import.
                    oWB.Close(true, Type.Missing, Type.Missing);
                    oXL.Quit();

                }
            }
            catch (Exception ex)
            {
                // Any Interop or file error is shown to the user instead of being thrown out of
                // the click handler.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        //import the excel file by using interop.
        private void GetProductMasterData(Excel.Range range)
        {
            // Column positions are found by header text within the used range, so the columns may
            // appear in any order.
            int product = ih.GetColumnIndex(range, "Product");
            int baseUnit = ih.GetColumnIndex(range, "BaseUnit");
            int group = ih.GetColumnIndex(range, "Group");
            int status = ih.GetColumnIndex(range, "Status");
            // Rows are read only when a Product column is found. Base unit and group values are
            // resolved against the view model's BaseUnitList and GroupList through the helpers.
            if (ih.validColumn(product, "Product"))
            {
                // Row 1 of the used range is the header, so a used range of 11 rows yields 10
                // products.
                for (int row = 2; row <= range.Rows.Count; row++)
                {
                    CheckProductsData _checkProductData = new CheckProductsData();
                    _checkProductData.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, row, product);
                    _checkProductData.BaseUnit = ih.GetCommonMstDataWithColumnIndexChecking(range, row, baseUnit, _viewModel.BaseUnitList);
                    _checkProductData.Group = ih.GetMstTypeWithColumnIndexChecking(range, row, group, _viewModel.GroupList);
                    _viewModel._checkProductDataSource.Add(_checkProductData);
                }
                isCheckedProduct = false;
            }
            // The blank entry row is appended even when the Product column is missing.
            _viewModel._checkProductDataSource.Add(new CheckProductsData());
        }

        private void DataGridProductRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        //deleting the invalid rows which are having errors and generating the Errors.
        private void DeleteandGenerateProductMasterInvalidRows()
        {
            // The errors file is optional. Deletion of invalid rows runs whatever the answer, with
            // its own confirmation.
            if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {
                List<CheckProductsData> list = _viewModel._checkProductDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(productsTabItem, list);
            }
            DeleteProductMstInvalidRows();
        }

        //when deleting  the invalid rows from datagrid.
        private void DeleteProductMstInvalidRows()
        {
            var tableCurrentCell = dgProduct.CurrentCell;
            // The grid is in FullRow mode while rows are removed, and CellOrRowHeader is restored
            // at the end.
            dgProduct.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._checkProductDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The starred rows are copied to a separate list, so removing them from the
                    // collection does not disturb the loop.
                    List<CheckProductsData> list = _viewModel._checkProductDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

                    if (list.Count > 0)
                    {
                        foreach (CheckProductsData item in list)
                        {
                            if (item.ErrorLabel == "*")
                            {
                                _viewModel._checkProductDataSource.Remove(item);
                            }

                        }

                        // Row headers are renumbered, because the rows after a deleted one shift
                        // up.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgProduct, _viewModel._checkProductDataSource.Count);

                        // All starred rows are gone, so the error count starts again from zero.
                        hasProductErrorsCount = 0;

                        msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
                        // If every row was invalid, a blank row is added back so the user still
                        // has an entry row.
                        if (_viewModel._checkProductDataSource.Count == 0)
                        {
                            _viewModel._checkProductDataSource.Add(new CheckProductsData());
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
                    }
                }
            }
            dgProduct.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgProduct.Focus();
        }

        //validation for entered product name.
        private bool ValidatetheProductWithoutProperties()
        {
            // Rows with a product are cleared and rows without one are marked "Enter the Product".
            // The last row is then cleared again if blank, because it is the entry row. The result
            // is taken from the last row only.
            bool HasError = true;
            int i = 0;
            foreach (CheckProductsData _checkProductData in _viewModel._checkProductDataSource)
            {
                if (!string.IsNullOrEmpty(_checkProductData.Product))
                {
                    HasError = true;
                    _checkProductData.ErrorLabel = "";
                    _checkProductData.ToolTip = "";
                }
                else
                {
                    HasError = false;
                    _checkProductData.ErrorLabel = "*";
                    _checkProductData.ToolTip = "Enter the Product";
                }
                i++;
                // i is incremented before this test, so it matches only on the final item.
                if (i == _viewModel._checkProductDataSource.Count)
                {
                    if (string.IsNullOrEmpty(_checkProductData.Product))
                    {
                        HasError = false;
                        _checkProductData.ErrorLabel = "";
                        _checkProductData.ToolTip = "";

                    }
                }
            }
            return HasError;
        }

        //validation for +import(UOM(BaseUnit) and +Import order(group))properties are exist or not in for grid and combobox values
        public bool ValidatetheProductWithProperties()
        {
            // Rows other than the last are marked for the first missing field among product, base
            // unit name and group name, and the marked rows are counted.
            hasProductErrorsCount = 0;
            bool HasError = false;
            int i = 0;
            foreach (CheckProductsData _checkProductData in _viewModel._checkProductDataSource)
            {
                if (string.IsNullOrEmpty(_checkProductData.Product))
                {
                    HasError = false;
                    _checkProductData.ErrorLabel = "*";
                    _checkProductData.ToolTip = "Product should not be Empty";
                }
                else if (string.IsNullOrEmpty(_checkProductData.BaseUnit.Name))
                {
                    HasError = false;
                    _checkProductData.ErrorLabel = "*";
                    _checkProductData.ToolTip = "Baseunit should not be Empty";
                }
                else if (string.IsNullOrEmpty(_checkProductData.Group.Name))
                {
                    HasError = false;
                    _checkProductData.ErrorLabel = "*";
                    _checkProductData.ToolTip = "Group should not be Empty";
                }
                else { HasError = false; }
                i++;
                // Both branches clear the last row and set the result to true. The trailing row is
                // therefore never counted, and any non-empty collection returns true.
                if (i == _viewModel._checkProductDataSource.Count)
                {
                    if (string.IsNullOrEmpty(_checkProductData.Product) && !string.IsNullOrEmpty(_checkProductData.BaseUnit.Name) &&
                        !string.IsNullOrEmpty(_checkProductData.Group.Name))
                    {
                        HasError = true;
                        _checkProductData.ErrorLabel = "";
                        _checkProductData.ToolTip = "";

                    }
                    else
                    {
                        HasError = true;
                        _checkProductData.ErrorLabel = "";
                        _checkProductData.ToolTip = "";
                    }
                }

                if (_checkProductData.ErrorLabel == "*")
                {
                    hasProductErrorsCount++;
                }

            }
            return HasError;
        }

        //Check produtcs method for checking exesting products and then trans status updation in datagrid and combobox.
        public void CheckProductsareExistOrNot()
        {
            int i = 0;
            foreach (CheckProductsData _checkProductData in _viewModel._checkProductDataSource)
            {
                i = i + 1;

                // The last row is skipped, so the blank entry row causes no database call.
                if (i < _viewModel._checkProductDataSource.Count)
                {
                    if (!string.IsNullOrEmpty(_checkProductData.Product))
                    {
                        // One stored-procedure call per row, with the product name and the
                        // products master type id as attributes of a Products element.
                        XElement SpParameters = new XElement("Products",
                                              new XAttribute("TypeId", Convert.ToInt32
                                              (MstTypeId.Products)),
                                              new XAttribute("Name", _checkProductData.Product)
                                              );

                        string Output = dch.GetResultFromDataBase(SPName.CrudMstSubTypes.ToString(), SpParameters,
                           TransType.CheckActiveName.ToString());

                        if (!string.IsNullOrEmpty(Output))
                        {
                            // "1" means the name is already active. Any other non-empty output
                            // means a new product, and an empty output leaves the Status as it
                            // was.
                            if (Output.Equals("1"))
                            {
                                _checkProductData.Status = "Existing Product";
                            }
                            else
                            {
                                _checkProductData.Status = "New Product";
                            }
                        }
                    }
                    else
                    {
                        // Blank rows are marked here, but hasProductErrorsCount is not updated.
                        _checkProductData.ErrorLabel = "*";
                        _checkProductData.ToolTip = "Product should not be Empty.";
                    }
                }
            }
        }

        //Right click delete row process data in grid.
        private void DeleteMasterDataGridRowData()
        {
            var tableCurrentCell = dgProduct.CurrentCell;
            // FullRow mode is set for the deletion and switched back to CellOrRowHeader
            // afterwards, so the keyboard Delete path only acts while this mode is on.
            dgProduct.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._checkProductDataSource.Count > 0)
            {
                // The row to delete is the item of the current cell, read before the confirmation
                // dialog takes focus.
                CheckProductsData _checkProductsData = (dgProduct.CurrentCell.Item as CheckProductsData);// checkProductData
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    //If there is only one data in table.
                    if (_viewModel._checkProductDataSource.Count == 1)
                    {
                        // When only one row exists, it is replaced by a new blank row so the grid
                        // is never left without an entry row.
                        _viewModel._checkProductDataSource.Remove(_checkProductsData);
                        _viewModel._checkProductDataSource.Add(new CheckProductsData());
                    }
                    //If Grid has more than one data.
                    else
                    {
                        _viewModel._checkProductDataSource.Remove(_checkProductsData);
                        // The remaining rows are renumbered after removal.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgProduct, _viewModel._checkProductDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
                }
            }
            dgProduct.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgProduct.Focus();
        }

        //Validate and create process when click on btncreate button.
        public void CreateDataProcess()
        {
            // Creation needs a Check since the last edit or import, zero marked rows from the last
            // validation, and at least one row whose Status is "New Product".
            if (isCheckedProduct)
            {
                if (hasProductErrorsCount == 0)
                {
                    // A new master id from the configuration helper is set on the view model
                    // before the import parameters are built.
                    _viewModel._checkProductsData.MstId = new ConfigurationHelper().GetMasterId();

                    List<CheckProductsData> list = _viewModel._checkProductDataSource.Where(x => x.Status.Equals
                        ("New Product")).ToList();

                    // More than one row is needed because the last is the blank entry row. If no
                    // row checked as new, nothing is sent.
                    if ((_viewModel._checkProductDataSource.Count) > 1 && list.Count > 0)
                    {
                        XElement SpParameters = _viewModel.GetImportingProductsData();
                        String Output = dch.GetResultFromDataBase(SPName.CrudMstSubTypes.ToString(), SpParameters,
                                        TransType.Products.ToString());

                        // An empty result from the procedure counts as success, and the grid is
                        // then cleared. Any other output is reported as invalid data.
                        if (string.IsNullOrEmpty(Output))
                        { msh.MessageBox(MessageType.Confirmation, "Products Created successfully."); ClearAllControls(); }
                        else { msh.MessageBox(MessageType.Confirmation, "Enter Valid Data."); }

                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "Already Products Existed that type of Name");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Enter Valid Data ");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Check the products.");
            }
        }

        //After create clear all the data in datagrid and properties, 
        public void ClearAllControls()
        {
            // The view model resets its values and the error count is zeroed; isCheckedProduct is
            // left as it is.
            _viewModel.ClearingValues();
            hasProductErrorsCount = 0;
        }



        private void comboGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text in a group combobox is passed to the configuration helper together with
            // the group list.
            ch.ProductGroupComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.GroupList, text);
        }

        private void comboGroup_Loaded(object sender, RoutedEventArgs e)
        {
            // Acts only after the constructor has run and while
            // ProductComboBox.accoountWindowOpened is false.
            if (constructorOpen)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    (sender as ComboBox).Focus();
                    ComboBox cb = sender as ComboBox;
                    // The combobox's DataContext is its grid row, and that row's current Group is
                    // passed with the group list so the helper can fill the box.
                    CheckProductsData Row = cb.DataContext as CheckProductsData;
                    ch.GetProductGroupsListInProductLoadedEvent(cb, Row.Group, _viewModel.GroupList);
                }
            }
        }
    }
}
