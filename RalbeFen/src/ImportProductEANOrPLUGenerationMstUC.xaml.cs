/*
 * Loads product rows from the "Masters" worksheet of an Excel workbook into an editable grid. It
 * checks them against the database, gives each row a PLU code that is free both in the database
 * and in the grid, and saves each row through a stored procedure, with optional label or report
 * printing afterwards. Every pass over the grid skips the last item, which is kept as a blank
 * entry row. SaveMaster and btnPrint_Click run VerifytheProduct, GetProductPropertiesByCode and
 * FindDuplicateValues in that order before saving. The barcodeInstNo counter is shared between the
 * PLU collision check and the save step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Office.Interop.Excel;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using ValdaVio;
using System.Xml.Linq;
using System;
namespace RalbeFen
{
    public partial class ImportProductEANOrPLUGenerationMstUC : UserControl, IImport
    {
        public ItemMstSMViewModel _viewModel;
        private List<ItemMstSMData> _importMastersDataList;
        private ListHelper lh = null;
        private MSGHelper msh;
        private GenerateSampleFile gsf = new GenerateSampleFile();
        private ConfigurationHelper ch = null;
        private DataConnHelper dch = null;
        private MstHelper mh = null;
        private ImportHelper ih = null;
        /// <summary>
        /// Number of rows marked with "*" as of the last VerifytheProduct pass; reset to zero
        /// whenever flagged rows are removed or the grid is cleared.
        /// </summary>
        int hasProductErrorsCount = 0;
        /// <summary>
        /// True only while btnBarcode_Click's call to SaveMaster runs, so SaveMaster prints barcode
        /// labels only on that path.
        /// </summary>
        bool isBarcodeGenerate = false;
        /// <summary>
        /// Current PLU candidate. It is reloaded from the maximum PLU before each row is saved,
        /// raised by one for every collision CheckNewPLUCodeExistsOrNot finds, and appended to the
        /// save XML when above zero.
        /// </summary>
        long barcodeInstNo = 0;
        public ImportProductEANOrPLUGenerationMstUC()
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            _viewModel = new ItemMstSMViewModel();
            _importMastersDataList = new List<ItemMstSMData>();
            ih = new ImportHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            mh = new MstHelper();
            this.dgMaster.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgMaster_LoadingRow);
            this.dgMaster.PreviewKeyDown += new KeyEventHandler(dgMaster_PreviewKeyDown);
            // The grid binds to this collection instance; GetProductMasterData later swaps the
            // instance and rebinds.
            this.dgMaster.ItemsSource = _viewModel._importMasterDataSource;
            this.dgMaster.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgMaster_RowEditEnding);
            this.dgMaster.CanUserResizeColumns = true;
        }
        /// <summary>
        /// Row headers show a 1-based position, so the row at index 0 is labelled "1".
        /// </summary>
        private void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = Convert.ToString(e.Row.GetIndex() + 1);
        }

        /// <summary>
        /// Delete removes a row only in full-row selection mode, which a row-header click turns on.
        /// Delete in cell mode is not intercepted here. Any other key goes through the tab helper
        /// and sets selection back to cell mode.
        /// </summary>
        private void dgMaster_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (this.dgMaster.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(this.dgMaster, e);
                this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        /// <summary>
        /// When the entry row is committed with a price, VerifytheProduct returns true and a new
        /// blank entry row is appended, with focus moved to its first cell.
        /// </summary>
        private void dgMaster_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            bool isValid = VerifytheProduct();
            if (isValid)
            {
                _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }
        /// <summary>
        /// Row-header click: switches to full-row mode and selects the clicked row, so a following
        /// Delete key press removes that row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgMaster.SelectedItem = this.dgMaster.CurrentCell.Item as ItemMstSMData;
        }
        public int MasterTypeId { get; set; }

        public string MasterTypeName { get; set; }
        void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }
        /// <summary>
        /// Removes the row under the current cell after a confirmation, then returns the grid to
        /// cell selection and gives it focus.
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            var currentCell = this.dgMaster.CurrentCell;
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                ItemMstSMData data = this.dgMaster.CurrentCell.Item as ItemMstSMData;
                bool isTrue = msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No");
                if (isTrue)
                {
                    // The last item is the blank entry row. If that row is deleted, a fresh blank
                    // row replaces it so the grid always ends with one.
                    ItemMstSMData obj = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                    if (data == obj)
                    {
                        _viewModel._importMasterDataSource.Remove(data);
                        _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                    }
                    else
                    {
                        _viewModel._importMasterDataSource.Remove(data);
                        // Deleting from the middle shifts later rows up, so the headers are
                        // renumbered to the new count.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, _viewModel._importMasterDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Warning, "Row deleted successfully");
                }
            }
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgMaster.Focus();
        }

        /// <summary>
        /// Inserts a blank row at the selected index, pushing the selected row down. For example,
        /// with index 2 selected the new row becomes index 2 and the old one index 3. Headers are
        /// then renumbered.
        /// </summary>
        void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = this.dgMaster.CurrentCell;
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgMaster.SelectedItem = this.dgMaster.CurrentCell.Item as ItemMstSMData;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                int data = this.dgMaster.SelectedIndex;
                if (data >= 0)
                {
                    _viewModel._importMasterDataSource.Insert(data, new ItemMstSMData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, _viewModel._importMasterDataSource.Count);
                }
            }
        }

        void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateMasterInvalidRows();
        }
        /// <summary>
        /// For Delete Invalid rows
        /// </summary>
        private void DeleteandGenerateMasterInvalidRows()
        {
            /// To Generate Errors file
            bool isTrue = this.msh.MessageBox(MessageType.Warning, "Doyou Want to Generate Errors File?", "Yes", "No");
            // Flagged rows are exported before deletion, because once deleted they can no longer
            // be written to the errors file.
            if (isTrue)
            {
                List<ItemMstSMData> errors = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                this.gsf.GenerateErrorsSampleFile(mastersTabItem, errors);
            }
            // Runs whether or not the errors file was generated, and asks for its own
            // confirmation.
            DeleteMastersInvalidRows();
        }
        /// <summary>
        /// For Delete Invalid rows
        /// </summary>
        private void DeleteMastersInvalidRows()
        {
            var currentCell = this.dgMaster.CurrentCell;
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                bool isTrue = msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Invalid Rows?", "Yes", "No");
                if (isTrue)
                {
                    // The flagged rows are copied into a separate list first because removing
                    // items from the ObservableCollection while enumerating it directly would
                    // throw.
                    List<ItemMstSMData> invalidData = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList<ItemMstSMData>();
                    if (invalidData.Count > 0)
                    {
                        foreach (ItemMstSMData data in invalidData)
                        {
                            if (data.ErrorLabel == "*")
                            {
                                _viewModel._importMasterDataSource.Remove(data);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, _viewModel._importMasterDataSource.Count);
                        // No flagged rows remain after the removal, so the error counter goes back
                        // to zero.
                        hasProductErrorsCount = 0;
                        // If no row is left, or the new last row holds a named product, a blank
                        // row is appended to restore the trailing entry row.
                        ItemMstSMData obj = _viewModel._importMasterDataSource.LastOrDefault();
                        if (obj == null || (!string.IsNullOrEmpty(obj.BaseData.Name) && !string.IsNullOrEmpty(obj.BaseData.TypeName)))
                        {
                            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
                        }

                        this.msh.MessageBox(MessageType.Warning, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Warning, "There is no Invalid Rows.");
                    }
                }
            }
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgMaster.Focus();
        }
        /// <summary>
        /// Validates the grid, then generates PLU codes and saves every data row. Nothing is saved
        /// while any row is flagged. Returns 1 on every path.
        /// </summary>
        public int SaveMaster()
        {
            // The order matters: VerifytheProduct clears ErrorLabel on rows that pass its checks,
            // so it must run before the two steps that only add flags, or their flags would be
            // erased.
            VerifytheProduct();
            GetProductPropertiesByCode();
            FindDuplicateValues();
            var products = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel == "*").ToList<ItemMstSMData>();
            if (products != null && products.Count > 0)
            {
                this.msh.MessageBox(MessageType.Warning, "Errors are there, We could not Save the Masters");
            }
            else
            {
                // A count of 1 means only the blank entry row is present, so there is nothing to
                // save.
                if (_viewModel._importMasterDataSource.Count > 1)
                {
                    int i = 0;
                    foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
                    {
                        // Skips the last item, the blank entry row.
                        if (i < _viewModel._importMasterDataSource.Count - 1)
                        {
                            i++;
                            // The counter restarts from the current maximum PLU for each row. Each
                            // row is saved before the next reload, so the reload sees that save.
                            barcodeInstNo = Convert.ToInt64(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew());
                            EliminatingDuplicatePLUCode(data);
                            // A row whose PLU was reassigned has its originals blanked, so it
                            // always counts as new here.
                            bool isNewData = NewDataOrNotValidation(data);
                            if (isNewData)
                            {
                                SaveProcessForTheNewlyCreatedMst(data);
                            }
                        }
                    }
                    msh.MessageBox(MessageType.Warning, "EAN/PLU Code Created Successfully.");
                    // The label list is read from the source before the grid is cleared.
                    var datas = _viewModel._importMasterDataSource.Where(x => x.Qty > 0).ToList<ItemMstSMData>();
                    ClearAllControls();
                    if (this.isBarcodeGenerate)
                    {
                        if (datas != null && datas.Count() > 0)
                            new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(null, datas, false);
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Warning, "There is no data to save.");
                }
            }
            // Callers get 1 whether the save succeeded, was refused because of errors, or found no
            // data.
            return 1;
        }

        private void EliminatingDuplicatePLUCode(ItemMstSMData data)
        {
            CheckNewPLUCodeExistsOrNot(data);
        }

        /// <summary>
        /// Returns true when the EAN or PLU differs from the imported originals. When both are
        /// unchanged it warns and the row is skipped, not saved.
        /// </summary>
        private bool NewDataOrNotValidation(ItemMstSMData data)
        {
            if (data.OriginalEAN != data.EAN || data.OriginalPLU != data.PLU)
            {
                return true;
            }
            else
            {
                this.msh.MessageBox(MessageType.Warning, "Same data exists so, duplication can not generated.");
                return false;
            }
        }

        /// <summary>
        /// Gives the row a free PLU by recursion. If the database reports the current PLU as taken,
        /// or it clashes with a value in the grid, the counter is raised by one, written into PLU,
        /// and the check repeats. For example, if the counter is 1000 and the database reports a
        /// clash, the row gets "1001" and is checked again. A row whose imported PLU passes both
        /// checks keeps it unchanged.
        /// </summary>
        private void CheckNewPLUCodeExistsOrNot(ItemMstSMData data)
        {
            // Request shape sent to the stored procedure: a Barcode root holding one BarcodeData
            // element with the product id, PLU, rates and EditMode 0.
            XElement barcode = new XElement("Barcode");
            XElement barcodeData = new XElement("BarcodeData",
                new XAttribute("ProductId", data.BaseData.Id),
                new XAttribute("PLUCode", data.PLU),
                new XAttribute("MRP", data.MRP),
                new XAttribute("DiscRate", data.Disc),
                new XAttribute("SalesRate", data.SellingPrice),
                new XAttribute("EditMode", 0));
            barcode.Add(barcodeData);
            var result = dch.GetResultFromDataBase(SPName.uspFinGetMstPLUCodeCheckingForPLUEANOrPLU.ToString(), barcode, TransType.ODSFetch.ToString());
            // A result of "1" is the database's signal that this PLU is already in use.
            if (result == "1")
            {
                barcodeInstNo = barcodeInstNo + 1;
                data.PLU = Convert.ToString(barcodeInstNo);
                // Blanking the originals makes NewDataOrNotValidation treat the reassigned row as
                // new.
                data.OriginalPLU = string.Empty;
                data.OriginalEAN = string.Empty;
                CheckNewPLUCodeExistsOrNot(data);
            }
            else
            {
                // Local clashes: the PLU equals the row's own product code or EAN; another row
                // shares the PLU but differs in product code or any of MRP, Disc or SellingPrice,
                // or has that PLU as its EAN; or a row with a different PLU has this PLU as its
                // product code or EAN. The row itself never matches the second test, because its
                // own code and rates are equal.
                if (data.BaseData.Code == data.PLU || data.EAN == data.PLU ||
                _viewModel._importMasterDataSource.Where(x => x.PLU.Equals(data.PLU) && (!(x.BaseData.Code.Equals(data.BaseData.Code) && x.MRP.Equals(data.MRP) && x.Disc.Equals(data.Disc) && x.SellingPrice.Equals(data.SellingPrice)
                    && !x.BaseData.Code.Equals(data.PLU)) || x.EAN.Equals(data.PLU))).Count() > 0
                    || _viewModel._importMasterDataSource.Where(x => !x.PLU.Equals(data.PLU) && (x.BaseData.Code.Equals(data.PLU) || x.EAN.Equals(data.PLU))).Count() > 0)
                {
                    barcodeInstNo = barcodeInstNo + 1;
                    data.PLU = Convert.ToString(barcodeInstNo);
                    data.OriginalPLU = string.Empty;
                    data.OriginalEAN = string.Empty;
                    CheckNewPLUCodeExistsOrNot(data);
                }
            }
        }

        /// <summary>
        /// Builds the product XML from the view model, appends the PLU counter node when the
        /// counter is positive, and runs the save procedure. The database result is ignored and 1
        /// is always returned.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMst(ItemMstSMData data)
        {
            int res = 1;
            XElement xdoc = _viewModel.PrepareProductMstDataXElementForImportEANPLUGeneration(data);
            if (barcodeInstNo > 0)
            {
                XElement node = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(barcodeInstNo);
                xdoc.Add(node);
            }
            new DataConnHelper().GetResultFromDataBase(SPName.uspFinMstProductForImportItemMstOK.ToString(), xdoc, TransType.Delete.ToString());
            return res;
        }

        public void Browse()
        {
            ImportFromExcelProcess();
        }

        public bool ValidateMaster()
        {
            VerifytheProduct();
            GetProductPropertiesByCode();
            FindDuplicateValues();
            msh.MessageBox(MessageType.Warning, "Validation Done.");
            return true;
        }

        /// <summary>
        /// The sample workbook gets a sheet named "Masters", the same name ImportFromExcelProcess
        /// reads.
        /// </summary>
        public bool GenerateSampleFile()
        {
            gsf.GenerateMastersSampleFile(this.mastersTabControl, "Masters");
            return true;
        }

        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Warning, "Work In Progress.");
            return false;
        }

        /// <summary>
        /// Resets the error counter and view model values, then appends a blank entry row so the
        /// grid keeps its trailing entry row.
        /// </summary>
        public void ClearAllControls()
        {
            hasProductErrorsCount = 0;
            _viewModel.ClearingValues();
            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
            _importMastersDataList = new List<ItemMstSMData>();
        }

        public bool ConfigureImport()
        {
            return true;
        }

        /// <summary>
        /// Nothing happens if the dialog returns no file name. Only a worksheet whose name is
        /// exactly "Masters" is read, and Excel is closed and quit afterwards. Any exception is
        /// shown to the user as an error message.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Workbook excelWorkbook = excelApp.Workbooks.Open(fileName);
                    foreach (Worksheet excelWorksheet in excelWorkbook.Worksheets)
                    {
                        if (excelWorksheet.Name == "Masters")
                        {
                            dynamic rangeObj = excelWorkbook.Sheets["Masters"];
                            // UsedRange covers only the cells that hold data, so blank margins of
                            // the sheet are not read.
                            Range excelRange = rangeObj.UsedRange;
                            GetProductMasterData(excelRange, fileName, excelWorksheet.Name);
                        }
                    }
                    ((_Workbook)excelWorkbook).Close(true);
                    excelApp.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the grid's collection with the rows read from the Excel range, cast to
        /// ItemMstSMData, and appends a blank entry row.
        /// </summary>
        public void GetProductMasterData(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._importMasterDataSource.Clear();
            _viewModel._importMasterDataSource = new ObservableCollection<ItemMstSMData>(ih.GetDataFromExcel(fileName, range, this.dgMaster, new ItemMstSMData(), null, sheetName).Cast<ItemMstSMData>().ToList());
            _viewModel._importMasterDataSource.Add(new ItemMstSMData());
            // The grid still points at the old collection instance, so ItemsSource is cleared and
            // set again to show the new one.
            this.dgMaster.ItemsSource = null;
            this.dgMaster.ItemsSource = _viewModel._importMasterDataSource;
        }
        /// <summary>
        /// Checks each data row: a zero selling price, or an EAN that matches another row's Code,
        /// marks the row with "*" and a tooltip. Otherwise the row's error is cleared. The entry
        /// row is checked only when it holds a Code or a price. The return value depends only on
        /// the entry row: true when it has a non-zero price.
        /// </summary>
        private bool VerifytheProduct()
        {
            hasProductErrorsCount = 0;
            // dss is the 1-based position used to spot the last item, while i counts the data rows
            // that were checked.
            int dss = 1;
            bool isValid = false;
            int i = 0;
            int obl;
            foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
            {
                if (i < _viewModel._importMasterDataSource.Count - 1)
                {
                    i++;
                    obl = 0;
                    // The comparison ignores case and surrounding spaces, so an EAN of "ab1 "
                    // matches a Code of "AB1". A row whose own Code equals its EAN counts too.
                    if (!string.IsNullOrEmpty(data.EAN))
                        obl = _viewModel._importMasterDataSource.Where(x => !x.Code.Equals(string.Empty) && x.Code.ToLower().Trim().Equals(data.EAN.ToLower().Trim())).Count();
                    // A missing price is reported ahead of the EAN clash, so a row with both
                    // problems shows the price message.
                    if (data.SellingPrice == 0)
                    {
                        isValid = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Please enter selling price.";
                    }
                    else if (obl > 0)
                    {
                        isValid = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Already SKU exists with this EAN.";
                    }
                    else
                    {
                        isValid = true;
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
                if (dss == _viewModel._importMasterDataSource.Count)
                {
                    if (!string.IsNullOrEmpty(data.Code) || data.SellingPrice > 0)
                    {
                        if (data.SellingPrice == 0)
                        {
                            isValid = false;
                            data.ErrorLabel = "*";
                            data.ToolTip = "Please enter selling price.";
                        }
                        else
                        {
                            isValid = true;
                            data.ErrorLabel = "";
                            data.ToolTip = "";
                        }
                    }
                }
                else
                {
                    // Every row except the last resets the result to false, so only the last
                    // item's outcome is returned.
                    isValid = false;
                }
                // Also counts a flag already present on the entry row when that row was not
                // re-evaluated.
                if (data.ErrorLabel == "*")
                {
                    hasProductErrorsCount++;
                }
                dss++;
            }
            return isValid;
        }
        /// <summary>
        /// First pass: looks up each data row that has an EAN and copies the product id, name,
        /// group, unit and description from the result onto the row. Second pass: flags every data
        /// row still without a product id, including rows with no EAN.
        /// </summary>
        private void GetProductPropertiesByCode()
        {
            int i = 0;
            foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
            {
                if (i < _viewModel._importMasterDataSource.Count - 1)
                {
                    i++;
                    if (!string.IsNullOrEmpty(data.EAN))
                    {
                        XElement x1 = new XElement("SearchData");
                        XElement tp1 = new XElement("Data",
                            new XAttribute("EANCode", '%' + data.EAN + '%'));
                        x1.Add(tp1);
                        string ean = dch.GetResultFromDataBase(SPName.uspFinGetProductDetailByNameORBarcode.ToString(), x1, TransType.NewLostfocus.ToString());
                        if (!string.IsNullOrEmpty(ean))
                        {
                            XElement x = XElement.Parse(ean);
                            // If the result holds several elements, each one overwrites the row's
                            // values, so the last element wins.
                            foreach (XElement ss in x.Elements())
                            {
                                if (ss.Attribute("Barcode") != null)
                                    data.Code = ss.Attribute("Barcode").Value;
                                // Runs even when no Barcode attribute is present, copying whatever
                                // Code the row already had.
                                data.BaseData.Code = data.Code;
                                if (ss.Attribute("ProductId") != null)
                                    data.BaseData.Id = Convert.ToInt64(ss.Attribute("ProductId").Value);
                                if (ss.Attribute("Name") != null)
                                    data.BaseData.Name = ss.Attribute("Name").Value;
                                if (ss.Attribute("Group") != null)
                                    data.BaseData.Group.Name = ss.Attribute("Group").Value;
                                if (ss.Attribute("UOM") != null)
                                    data.BaseUnit.Name = ss.Attribute("UOM").Value;
                                if (ss.Attribute("Description") != null)
                                    data.BaseData.Description = ss.Attribute("Description").Value;
                                data.Name = data.BaseData.Name;
                                data.Description = data.BaseData.Description;
                                data.GroupData.Name = data.BaseData.Group.Name;
                            }
                        }
                    }
                }
            }
            i = 0;
            foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
            {
                if (i < _viewModel._importMasterDataSource.Count - 1)
                {
                    if (data.BaseData.Id == 0)
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Invalid Product Name";
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Sends the product id, MRP, selling price and purchase rate of each data row in one
        /// request. A row is flagged when the reply lists its product id and any one of MRP,
        /// SalesRate or PurchaseRate is equal.
        /// </summary>
        private void FindDuplicateValues()
        {
            XElement xdoc = new XElement("PLU");
            int i = 0;
            foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
            {
                if (i < _viewModel._importMasterDataSource.Count - 1)
                {
                    i++;
                    XElement tp = new XElement("PLUData", new XAttribute("ProductId", data.BaseData.Id), new XAttribute("MRP", data.MRP), new XAttribute("SalesRate", data.SellingPrice), new XAttribute("PRate", data.PurchaseRate));
                    xdoc.Add(tp);
                }
            }
            string results = dch.GetResultFromDataBase(SPName.uspFinGetProductDetailByNameORBarcode.ToString(), xdoc, TransType.ImportItemMstBasedOnMrpShCat.ToString());
            if (!string.IsNullOrEmpty(results))
            {
                XElement rslt = XElement.Parse(results);
                if (rslt != null && rslt.HasElements)
                {
                    foreach (XElement data in rslt.Elements())
                    {
                        // Select runs its lambda only when enumerated, so the final ToList is what
                        // actually applies the flags. The filter runs over the whole collection,
                        // including the entry row.
                        _viewModel._importMasterDataSource.Where(x => x.BaseData.Id.ToString().Equals(data.Attribute("ProductId").Value)
                         && (x.MRP.Equals(Convert.ToDecimal(data.Attribute("MRP").Value))
                        || x.SalesRate.Equals(Convert.ToDecimal(data.Attribute("SalesRate").Value))
                         || x.PurchaseRate.Equals(Convert.ToDecimal(data.Attribute("PRate").Value)))).ToList().Select(x =>
                         {
                             x.ErrorLabel = "*";
                             x.ToolTip = "Already rates exists.";
                             return x;
                         }).ToList();
                    }
                }
            }
        }
        /// <summary>
        /// The flag is raised only for this call, so SaveMaster prints labels for rows with a
        /// positive Qty.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            this.isBarcodeGenerate = true;
            SaveMaster();
            this.isBarcodeGenerate = false;
        }

        /// <summary>
        /// Opens the label print designer for the EAN/PLU master type, passing empty items as
        /// placeholders.
        /// </summary>
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper((int)MstTypeId.EAN_PLU_Code, PrintMode.LabelPrint.ToString());
            pdh.PrintDesignProcess(new ItemMstSMData(), new ItemMstSMData(), new ItemMstSMData(), PrintMode.LabelPrint.ToString());
        }
        /// <summary>
        /// Prints the whole grid collection with the given variation and clears the grid only when
        /// printing reports success.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool res = false;
            NewPrintHelper ph = new NewPrintHelper((int)MstTypeId.EAN_PLU_Code);
            res = ph.PrintProcess(new ItemMstSMData(), _viewModel._importMasterDataSource, new ItemMstSMData(), true, printVariation);
            if (res)
            {
                ClearAllControls();
            }
            return res;
        }
        /// <summary>
        /// Same validation and save loop as SaveMaster, but it prints afterwards through
        /// PrintMechanism. k records whether any row was saved.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            int k = 0;
            VerifytheProduct();
            GetProductPropertiesByCode();
            FindDuplicateValues();
            var products = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel == "*").ToList<ItemMstSMData>();
            if (products != null && products.Count > 0)
            {
                this.msh.MessageBox(MessageType.Warning, "Errors are there, We could not Save the Masters");
            }
            else
            {
                // With only the entry row present the count is 1, the loop skips it, k stays 0,
                // and no message or print follows.
                if (_viewModel._importMasterDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
                    {
                        if (i < _viewModel._importMasterDataSource.Count - 1)
                        {
                            i++;
                            barcodeInstNo = Convert.ToInt64(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew());
                            EliminatingDuplicatePLUCode(data);
                            bool isNewData = NewDataOrNotValidation(data);
                            if (isNewData)
                            {
                                k = SaveProcessForTheNewlyCreatedMst(data);
                            }
                        }
                    }
                    if (k > 0)
                    {
                        msh.MessageBox(MessageType.Warning, "EAN/PLU Code Created Successfully.");
                        PrintMechanism(1);
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Warning, "There is no data to save.");
                }
            }
        }
        /// <summary>
        /// Checks data rows whose tooltip is empty or already "PLU alreaddy exists" against the
        /// database. It first clears their flags, so rows with other errors are left untouched. The
        /// reply lists 1-based row numbers separated by commas; each entry other than "0" flags the
        /// row at that number minus one, so "0,3" flags index 2. A reply without a comma sets the
        /// result to true and flags nothing. Any exception is swallowed and false is returned.
        /// </summary>
        public bool PLUCodeValidation()
        {
            bool isDone = false;
            try
            {
                XElement xdoc = new XElement("Barcode");
                int i = 0;
                foreach (ItemMstSMData data in _viewModel._importMasterDataSource)
                {
                    if (i < _viewModel._importMasterDataSource.Count - 1)
                    {
                        i++;
                        if (data.ToolTip == "PLU alreaddy exists" || data.ToolTip == string.Empty)
                        {
                            data.ErrorLabel = string.Empty;
                            data.ToolTip = string.Empty;
                            if (!string.IsNullOrEmpty(data.PLU))
                            {
                                XElement xelmt = new XElement("BarcodeData",
                                   new XAttribute("RNo", i),
                                   new XAttribute("PLUCode", data.PLU));
                                xdoc.Add(xelmt);
                            }
                        }
                    }
                }
                string result = dch.GetResultFromDataBase(SPName.uspFinGetProductPLUCodeDetail.ToString(), xdoc, TransType.Fetch.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result.Contains(','))
                    {
                        string[] results = result.Split(',');
                        foreach (string res in results)
                        {
                            if (res != "0")
                            {
                                _viewModel._importMasterDataSource[Convert.ToInt32(res) - 1].ErrorLabel = "*";
                                _viewModel._importMasterDataSource[Convert.ToInt32(res) - 1].ToolTip = "PLU alreaddy exists";
                            }
                        }
                    }
                    else
                    {
                        isDone = true;
                    }
                }
            }
            catch
            {
            }
            return isDone;
        }
        /// <summary>
        /// Setting Handled to true rejects the typed character.
        /// </summary>
        private void dpPLUCode_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = ValidationOnPLUCode(sender as CustomTextBox);
        }
        /// <summary>
        /// Accepts input while the text is shorter than 8 characters, or when text is selected and
        /// will be replaced. For example, "1234567" still accepts one more digit, but "12345678"
        /// blocks further typing. A sender that is not a CustomTextBox is always blocked.
        /// </summary>
        private bool ValidationOnPLUCode(CustomTextBox txtbx)
        {
            if (txtbx != null)
            {
                if (txtbx.Text.Length < 8)
                    return false;
                if (txtbx.SelectedText.Length > 0)
                    return false;
            }
            return true;
        }

    }
}
