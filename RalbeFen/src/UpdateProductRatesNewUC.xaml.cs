/*
 * Loads product rate rows (item, effective date, price list, unit and several rate figures) from
 * an Excel workbook into the editable grid dgRates, checks them, and sends them to the database as
 * XML. Browse opens the file and fills the view model's rates collection, which the grid is bound
 * to. SaveMaster runs the row check, which stamps each row with an error marker and tooltip, and
 * saves only when every row passes; ValidateMaster sends item, date and price list keys to a
 * database check and marks the rows it returns as duplicates. Grid keys and menu items delete
 * single rows or all marked rows and can write the marked rows to an errors workbook.
 */
using PrivoLia;
using PrivoLia.ImportModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for UpdateProductRatesNewUC.xaml
    /// </summary>
    public partial class UpdateProductRatesNewUC : UserControl, IImport
    {
        #region Private Variables

        /// <summary>
        /// Owns the rates collection that dgRates displays; every load, check, delete and save in
        /// this control reads or replaces that collection.
        /// </summary>
        public ImportProductsViewModel _viewModel;
        private List<ImportProductMstData> _importProductMstDataList;
        /// <summary>
        /// Number of rows last marked "*" by VerifytheRates; it is reset to 0 when invalid rows are
        /// deleted or the controls are cleared.
        /// </summary>
        private int hasRatesErrorsCount;
        private GenerateSampleFile gsf;
        private ImportHelper ih;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        private readonly DataConnHelper dch;
        private string text;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before RatesData and the margin setup, because both touch
        /// the XAML elements dgRates and chbxReplace, which do not exist before it.
        /// </summary>
        public UpdateProductRatesNewUC()
        {
            hasRatesErrorsCount = 0;
            text = string.Empty;
            InitializeComponent();
            _viewModel = new ImportProductsViewModel();
            _importProductMstDataList = new List<ImportProductMstData>();
            ih = new ImportHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            gsf = new GenerateSampleFile();
            RatesData();
            dgRates.CanUserResizeColumns = true;
            SetMarginForReplaceCheckBoxByScreenSize();
        }

        #endregion

        #region DataGridFunctions

        /// <summary>
        /// Hooks the grid's key and row-loading handlers, then binds the grid to the view model's
        /// rates collection after emptying it, so the grid starts with no rows.
        /// </summary>
        private void RatesData()
        {
            this.dgRates.PreviewKeyDown += new KeyEventHandler(dgRates_PreviewKeyDown);
            this.dgRates.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgRates_LoadingRow);
            _viewModel._importProductRatesDataSource.Clear();
            dgRates.ItemsSource = _viewModel._importProductRatesDataSource;
        }

        /// <summary>
        /// Delete removes a row only when the grid is in full-row selection, which a left click on
        /// a row number turns on; any other key goes to the shared tab-key helper and puts the grid
        /// back into cell selection.
        /// </summary>
        public void dgRates_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (this.dgRates.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }

            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(this.dgRates, e);
                dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }


        /// <summary>
        /// A click on the row-number column switches to full-row selection and selects the row
        /// under the current cell, arming the Delete key for that row.
        /// </summary>
        private void DataGridRatesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgRates.SelectedItem = this.dgRates.CurrentCell.Item as ImportProductRatesData;
        }

        /// <summary>
        /// Shows a 1-based row number in each row header, so the row at index 0 is labelled "1" and
        /// index 4 is labelled "5".
        /// </summary>
        private void dgRates_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void DeleteRatesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        /// <summary>
        /// Removes the row under the current cell after the user confirms. When more than one row
        /// is left, the remaining headers are renumbered; with a single row there is nothing left
        /// to number. Whatever the answer, the grid ends back in cell selection and takes focus.
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            DataGridCellInfo c = this.dgRates.CurrentCell;
            this.dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importProductRatesDataSource.Count > 0)
            {
                ImportProductRatesData objImportProductRawData = dgRates.CurrentCell.Item as ImportProductRatesData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._importProductRatesDataSource.Count == 1)
                    {
                        _viewModel._importProductRatesDataSource.Remove(objImportProductRawData);
                    }
                    else
                    {
                        _viewModel._importProductRatesDataSource.Remove(objImportProductRawData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._importProductRatesDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            this.dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }

        private void DeleteRatesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateProductRatesInvalidRows();
        }



        /// <summary>
        /// Offers an errors workbook built from the rows currently marked "*" before deleting those
        /// rows, which needs a second confirmation; the file is written even if the user then
        /// declines the deletion.
        /// </summary>
        private void DeleteandGenerateProductRatesInvalidRows()
        {
            if (msh.MessageBox(MessageType.Information, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {
                List<ImportProductRatesData> runningRates = _viewModel._importProductRatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(dgRates, runningRates, "Products Rates");
            }
            DeleteProductRatesInvalidRows();
        }

        /// <summary>
        /// Deletes every row marked "*" after confirmation, then renumbers the headers and zeroes
        /// the error count. It runs on an empty grid without asking anything.
        /// </summary>
        private void DeleteProductRatesInvalidRows()
        {
            DataGridCellInfo c = this.dgRates.CurrentCell;
            this.dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importProductRatesDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The marked rows are copied to a separate list first, because removing items
                    // from the ObservableCollection while a foreach is enumerating that same
                    // collection would throw.
                    List<ImportProductRatesData> invalidRatesData = _viewModel._importProductRatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (invalidRatesData.Count > 0)
                    {
                        foreach (ImportProductRatesData objImportProductRateData in invalidRatesData)
                        {
                            if (objImportProductRateData.ErrorLabel == "*")
                                _viewModel._importProductRatesDataSource.Remove(objImportProductRateData);
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._importProductRatesDataSource.Count);
                        hasRatesErrorsCount = 0;
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            this.dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }

        #endregion

        #region Local Helper Functions

        /// <summary>
        /// Positions the Replace check box for the session's screen size; Medium and any other
        /// value, including null, get the same margin.
        /// </summary>
        private void SetMarginForReplaceCheckBoxByScreenSize()
        {
            string appScreeenSizeNameValue = LoginUserSession._appScreenSize;
            if (appScreeenSizeNameValue == "Small")
            {
                chbxReplace.Margin = new Thickness(458, -23, 0, 1);
            }
            else if (appScreeenSizeNameValue == "Large")
            {
                chbxReplace.Margin = new Thickness(528, -23, 0, 0);
            }
            else if (appScreeenSizeNameValue == "Medium")
            {
                chbxReplace.Margin = new Thickness(472, -23, 0, 1);
            }
            else
            {
                chbxReplace.Margin = new Thickness(472, -23, 0, 1);
            }
        }

        /// <summary>
        /// Checks every row and stamps each one with ErrorLabel "*" and a ToolTip, or clears both
        /// when the row is complete. The returned value is true only when every row passed. An
        /// empty grid returns false.
        /// hasRatesErrorsCount ends up as the number of rows marked "*".
        /// </summary>
        private bool VerifytheRates()
        {
            // The branches below are tried in order and only the first match sets the tooltip. For
            // example, Item 5, PriceList 0, Rate 0, Unit 3 skips the earlier branches and reports
            // "PriceList and Rate should not be Empty". A row with Item, PriceList and Rate all 0
            // but a Unit also lands there, because no three-field branch covers that case. Since
            // the all-valid branch is followed by one single-field check per field, every row with
            // non-null references gets either a marker or a cleared label.
            hasRatesErrorsCount = 0;
            bool result = false;
            int count = 1;
            foreach (ImportProductRatesData item in _viewModel._importProductRatesDataSource)
            {
                // A null Item, PriceList or Unit skips all field checks and marks the row "Invalid
                // Data". Rate is compared only with 0, so a negative rate counts as filled.
                if (item.Item != null && item.PriceList != null && item.Unit != null)
                {
                    if (item.Item.Id == 0 && item.PriceList.Id == 0 && item.Rate == 0 && item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Itemm,PriceList, Rate and Unit should not be Empty";
                    }
                    else if(item.PriceList.Id == 0 && item.Rate == 0 && item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "PriceList, Rate and Unit should not be Empty";
                    }
                    else if (item.Rate == 0 && item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Rate and Unit should not be Empty";
                    }
                    else if (item.PriceList.Id == 0 && item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "PriceList and Unit should not be Empty";
                    }
                    else if (item.PriceList.Id == 0 && item.Rate == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "PriceList and Rate should not be Empty";

                    }
                    else if (item.Item.Id == 0 && item.PriceList.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Itemm and PriceList should not be Empty";

                    }
                    else if (item.Item.Id == 0 && item.Rate == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Itemm and Rate should not be Empty";

                    }
                    else if (item.Item.Id == 0 && item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Itemm and Unit should not be Empty";

                    }
                    else if (item.Item.Id != 0 && item.PriceList.Id != 0 && item.Rate != 0 && item.Unit.Id != 0)
                    {
                        result = true;
                        item.ErrorLabel = "";
                        item.ToolTip = "";

                    }
                    else if (item.PriceList.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "PriceList should not be Empty";
                    }
                    else if (item.Rate == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Rate should not be Empty";
                    }
                    else if (item.Unit.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Unit should not be Empty";
                    }
                    else if (item.Item.Id == 0)
                    {
                        result = false;
                        item.ErrorLabel = "*";
                        item.ToolTip = "Item should not be Empty";
                    }
                }
                else
                {
                    result = false;
                    item.ErrorLabel = "*";
                    item.ToolTip = "Invalid Data";
                }
                if (item.ErrorLabel == "*")
                {
                    hasRatesErrorsCount = hasRatesErrorsCount + 1;
                }
                count = count + 1;
            }
            // result holds only the last row's outcome; the error count is what makes any earlier
            // failing row fail the whole check. An empty grid returns false because result never
            // leaves its starting value.
            return result && hasRatesErrorsCount == 0;
        }

        /// <summary>
        /// Asks for a file, clears the grid and the Replace box, and starts Excel only to look at
        /// the workbook's sheets. The break at the end of the loop body means only the first
        /// worksheet is examined. When it is named "dgRates" its rows are read through OLE DB, not
        /// through Excel. Any exception is shown as an error message, and the finally block closes
        /// the workbook without saving and quits Excel if either is still open.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Microsoft.Office.Interop.Excel.Application app = null;
            Workbook excelBook = null;
            try
            {
                string getFile = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(getFile))
                {
                    ClearAllControls();
                    app = new Microsoft.Office.Interop.Excel.Application();
                    excelBook = app.Workbooks.Open(getFile);
                    foreach (Worksheet excelWorkSheet in excelBook.Worksheets)
                    {
                        if (excelWorkSheet.Name == "dgRates")
                        {
                            #region Excel OleDB

                            // The Jet 4.0 provider with "Excel 8.0" properties reads the file as
                            // an .xls workbook; the query reads the whole "dgRates" sheet, whose
                            // first row supplies the column names used below.
                            OleDbConnection cn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @getFile + ";Extended Properties = Excel 8.0;");

                            DataSet ds;
                            OleDbDataAdapter da = new OleDbDataAdapter("select * from[dgRates$]", cn);
                            ds = new DataSet();
                            da.Fill(ds, "ExcelInfo");
                            _viewModel._importProductRatesDataSource.Clear();
                            cn.Close();
                            // Field<double> throws when the Rate cell is empty (DBNull) or a numeric
                            // cell holds text; other empty numeric cells are read as 0. The catch
                            // below shows that as a message, and any rows added
                            // before the failure stay in the grid.
                            var results = from r in ds.Tables["ExcelInfo"].AsEnumerable()
                                          select new
                                          {
                                              Itemname = r.Field<string>("Item"),
                                              effectiveFrom = r.Field<string>("Effective From"),
                                              priceList = (r.Field<string>("Price List")),
                                              unit = (r.Field<string>("Unit")),
                                              nlc = r.Field<double?>("NLC"),
                                              MinRate = r.Field<double?>("Min Rate"),
                                              MaxRate = r.Field<double?>("Max Rate"),
                                              Rate = r.Field<double>("Rate"),
                                              MRP = r.Field<double?>("MRP"),
                                              DiscRate = r.Field<double?>("Discount Rate"),

                                          };
                            foreach (var item in results)
                            {
                                // The assignments below set only names on Item, PriceList and
                                // Unit, so they rely on a new ImportProductRatesData already
                                // holding those three objects; a null one would throw and end the
                                // import through the catch.
                                ImportProductRatesData objImportProductRatesData = new ImportProductRatesData();
                                objImportProductRatesData.Item.Name = item.Itemname ;
                                objImportProductRatesData.EffectiveFromAsString = item.effectiveFrom;
                                objImportProductRatesData.PriceList.Name = item.priceList;
                                objImportProductRatesData.Unit.Name = item.unit;
                                objImportProductRatesData.NLC = Convert.ToDecimal(item.nlc);
                                objImportProductRatesData.MinRate = Convert.ToDecimal(item.MinRate);
                                objImportProductRatesData.MaxRate = Convert.ToDecimal(item.MaxRate);
                                objImportProductRatesData.Rate = Convert.ToDecimal(item.Rate);
                                objImportProductRatesData.MRP = Convert.ToDecimal(item.MRP);
                                objImportProductRatesData.DiscRate = Convert.ToDecimal(item.DiscRate);
                                _viewModel._importProductRatesDataSource.Add(objImportProductRatesData);
                            }
                            // Setting ItemsSource to null and back makes the grid rebind and
                            // redraw against the refilled collection.
                            dgRates.ItemsSource = null;
                            dgRates.ItemsSource = _viewModel._importProductRatesDataSource;
                            #endregion
                        }
                        else
                        {
                            // When the first sheet has a different name, nothing is loaded: the
                            // workbook is closed with SaveChanges set to true and Excel is quit,
                            // and both references are nulled so the finally block does not close
                            // or quit them again.
                            excelBook.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            app.Quit();
                            excelBook = null;
                            app = null;
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            finally
            {
                if (excelBook != null)
                {
                    excelBook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                }
                if (app != null)
                {
                    app.Quit();
                }
            }
        }

        /// <summary>
        /// Builds one rate row for each sheet row from row 2 to the last used row, since row 1
        /// holds the headers. Only the Item (reported as "Product"), Effective From, Price List and
        /// Rate columns are checked before reading. Price list and unit are resolved through the
        /// helper against the view model's PriceListList and UnitList, not just stored as text.
        /// </summary>
        private void GetProductRatesData(Range range)
        {
            _viewModel._importProductRatesDataSource.Clear();
            int itemColumnIndex = ih.GetColumnIndex(range, "Item");
            int effectiveFromColumnIndex = ih.GetColumnIndex(range, "Effective From");
            int priceListColumnIndex = ih.GetColumnIndex(range, "Price List");
            int unitIndex = ih.GetColumnIndex(range, "Unit");
            int rateColumnIndex = ih.GetColumnIndex(range, "Rate");
            int maxRateColumnIndex = ih.GetColumnIndex(range, "Max Rate");
            int minRateColumnIndex = ih.GetColumnIndex(range, "Min Rate");            
            int nlcColumnIndex = ih.GetColumnIndex(range, "NLC");
            int mrpColumnIndex = ih.GetColumnIndex(range, "MRP");
            int discRateColumnIndex = ih.GetColumnIndex(range, "Discount Rate");
            int discColumnIndex = ih.GetColumnIndex(range, "Discount");
            if (ih.validColumn(itemColumnIndex, "Product")
                                            && ih.validColumn(effectiveFromColumnIndex, "Effective From")
                                            && ih.validColumn(priceListColumnIndex, "Price List")
                                            && ih.validColumn(rateColumnIndex, "Rate")
                                            )
            {
                for (int Row = 2; Row <= range.Rows.Count; Row++)
                {
                    ImportProductRatesData objImportProductRateData = new ImportProductRatesData();
                    objImportProductRateData.Item.Name = ih.GetEmptyStringDataFromExcellByColumnIndex(range, Row, itemColumnIndex);
                    objImportProductRateData.EffectiveFrom = ih.GetDateValueWithColumnIndexChecking(range, Row, effectiveFromColumnIndex);
                    objImportProductRateData.PriceList = ih.GetCommonMstDataWithColumnIndexChecking(range, Row, priceListColumnIndex, _viewModel.PriceListList);
                    objImportProductRateData.Unit = ih.GetCommonMstDataWithColumnIndexChecking(range, Row, unitIndex, _viewModel.UnitList);
                    objImportProductRateData.Rate = ih.GetDecimalValueWithColumnIndexChecking(range, Row, rateColumnIndex);
                    objImportProductRateData.MinRate = ih.GetDecimalValueWithColumnIndexChecking(range, Row, minRateColumnIndex);
                    objImportProductRateData.MaxRate = ih.GetDecimalValueWithColumnIndexChecking(range, Row, maxRateColumnIndex);
                    objImportProductRateData.NLC = ih.GetDecimalValueWithColumnIndexChecking(range, Row, nlcColumnIndex);
                    objImportProductRateData.MRP = ih.GetDecimalValueWithColumnIndexChecking(range, Row, mrpColumnIndex);
                    objImportProductRateData.DiscRate = ih.GetDecimalValueWithColumnIndexChecking(range, Row, discRateColumnIndex);
                    objImportProductRateData.Disc = ih.GetDecimalValueWithColumnIndexChecking(range, Row, discColumnIndex);

                    _viewModel._importProductRatesDataSource.Add(objImportProductRateData);
                }
            }
            // A blank row is always appended at the end, even when the required columns are
            // missing.
            _viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
        }

        /// <summary>
        /// Gets the rows from the shared branch-wise Excel reader. Its result must be a
        /// List&lt;object&gt; of ImportProductRatesData, or the casts throw.
        /// </summary>
        private void GetProductRatesData(Range range, string fileName, string sheetName)
        {
            _viewModel._importProductRatesDataSource.Clear();
            List<ImportProductRatesData> ratesCollection = new List<ImportProductRatesData>();
            ratesCollection = ((List<object>)(ih.GetDataFromExcelBranchWise(fileName, range, dgRates, new ImportProductRatesData(), null, sheetName, null, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Person)))).Cast<ImportProductRatesData>().ToList();
            if (ratesCollection != null && ratesCollection.Count > 0)
            {
                // A non-empty result replaces the collection object itself, so the grid would
                // still show the old, cleared collection unless it is rebound, which the next two
                // lines do; an empty result leaves the grid bound to the cleared collection.
                _viewModel._importProductRatesDataSource = new ObservableCollection<ImportProductRatesData>(ratesCollection.ToList());
            }
            dgRates.ItemsSource = null;
            dgRates.ItemsSource = _viewModel._importProductRatesDataSource;
        }

        #endregion

        #region Methods on Save, Clear, Browse And Generate Sample File
        #region IMaster Interface Members
        public int MasterTypeId { get; set; }

        public string MasterTypeName { get; set; }

        /// <summary>
        /// Saves only when every row passes VerifytheRates, which also stamps the failing rows so
        /// the user can see them in the grid. The method returns 1 whether or not anything was
        /// saved.
        /// </summary>
        public int SaveMaster()
        {
            if (validation())       // if all the validations are true save button will fire.            
            {
                SavingDataProcess();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "please Import valid data.");
            }
            return 1;
        }

        /// <summary>
        /// Sends all rows as XML to the save procedure under the ImportProduct transaction type. An
        /// empty string back means success and clears the screen; any other text is treated as an
        /// error, with unique-key violations getting their own message.
        /// </summary>
        public void SavingDataProcess()
        {
            _viewModel._importProductMstData.MstId = new ConfigurationHelper().GetMasterId();
            // At least one row is required. With no rows there is nothing to save.
            if (_viewModel._importProductRatesDataSource.Count > 0)
            {
                // Convert.ToInt32 on the check box's bool? gives 1 when Replace is ticked and 0
                // when it is unticked or null; that flag goes into the XML built by the view
                // model.
                var productRatesXmlData = _viewModel.GetImportingProductsRatesData(Convert.ToInt32(chbxReplace.IsChecked));
                var resultFromDB = dch.GetResultFromDataBase(SPName.SP_SAVE.ToString(), productRatesXmlData, TransType.ImportProduct.ToString());

                if (string.IsNullOrEmpty(resultFromDB))
                {
                    msh.MessageBox(MessageType.Information, "Products Created successfully.");
                    ClearAllControls();
                }
                else
                {
                    if (resultFromDB.Contains("Violation of UNIQUE KEY constraint"))
                    {
                        msh.MessageBox(MessageType.Information, "Given Name already exists. Please change the Name.");
                    }
                    else
                        msh.MessageBox(MessageType.Information, "please do validation.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Body should not be empty.");
            }
        }


        /// <summary>
        /// Clears the bound collection in place, so the grid empties without rebinding, and resets
        /// the Replace box and the error count.
        /// </summary>
        public void ClearAllControls()
        {
            _viewModel._importProductRatesDataSource.Clear();
            chbxReplace.IsChecked = false;
            hasRatesErrorsCount = 0;
        }


        public void Browse()
        {
            ImportFromExcelProcess();
        }


        /// <summary>
        /// Builds a Mst element with one MstData child per row (ProductId, EffectiveFrom as
        /// yyyy-MM-dd, PriceListId) and runs the product-rates check procedure. Each element the
        /// database returns is matched back to rows by item id, exact EffectiveFrom DateTime and
        /// price list id. Matching rows are stamped "Duplicate Data" and added to the error list,
        /// which the user may then export. The method returns true even when errors are found.
        /// </summary>
        public bool ValidateMaster()
        {
            List<ImportProductRatesData> runningRatesErrorMessage = _viewModel._importProductRatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
            if (!(runningRatesErrorMessage.Count > _viewModel._importProductRatesDataSource.Count))
            {
                var data = new XElement("Mst");
                foreach (var item in _viewModel._importProductRatesDataSource)
                {
                    var ClassElement = new XElement("MstData",
                        new XAttribute("ProductId", item.Item.Id),                        
                        new XAttribute("EffectiveFrom", item.EffectiveFrom.ToString("yyyy-MM-dd")),
                        new XAttribute("PriceListId", item.PriceList.Id));
                    data.Add(ClassElement);
                }
                var resultFromDB = dch.GetResultFromDataBase(SPName.SP_CHECK_PRODUCT_RATES.ToString(), data, TransType.UpdateProductRates.ToString());
                if (!string.IsNullOrEmpty(resultFromDB))
                {
                    var xelementFromDB = XElement.Parse(resultFromDB);
                    if (xelementFromDB != null && xelementFromDB.HasElements)
                    {
                        foreach (var itemInXElement in xelementFromDB.Elements())
                        {
                            // The returned elements are read through a "Product" attribute, not
                            // the "ProductId" name that was sent, so the procedure's output must
                            // use that attribute name or Value throws on a null attribute.
                            Int64 ItemId = Convert.ToInt64(itemInXElement.Attribute("Product").Value);                          
                            DateTime effectiveFrom = Convert.ToDateTime(itemInXElement.Attribute("EffectiveFrom").Value);
                            Int64 PriceListId = Convert.ToInt64(itemInXElement.Attribute("PriceListId").Value);

                            List<ImportProductRatesData> duplicatesCollection = _viewModel._importProductRatesDataSource.Where(x => x.Item.Id.Equals(ItemId) 
                            && x.EffectiveFrom.Equals(effectiveFrom) && x.PriceList.Id.Equals(PriceListId)).ToList();
                            if (duplicatesCollection != null && duplicatesCollection.Count > 0)
                            {
                                // Select is used only for its side effect of stamping each match;
                                // ToList forces the lazy query to run so the changes actually
                                // happen.
                                duplicatesCollection.Select(x => { x.ToolTip = "Duplicate Data"; x.ErrorLabel = "*"; return x; }).ToList();
                                runningRatesErrorMessage.AddRange(duplicatesCollection);
                            }
                        }
                    }
                }
            }
            if (runningRatesErrorMessage.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, runningRatesErrorMessage.Count.ToString() + " Error(s) Found Doyou Want to Generate Errors File?", "Yes", "No"))
                {
                    gsf.GenerateErrorsSampleFile(dgRates, runningRatesErrorMessage, "Products Rates");
                }
            }
            return true;
        }

        /// <summary>
        /// validation
        /// </summary>
        /// <returns>true or false</returns>
        public bool validation()
        {
            return (VerifytheRates());
        }

        /// <summary>
        /// Writes a template workbook from the dgRates layout, titled "Products Rates", using its
        /// own new generator instead of the gsf field.
        /// </summary>
        public bool GenerateSampleFile()
        {
            GenerateSampleFile gen = new GenerateSampleFile();
            List<DataGrid> elements = new List<DataGrid>();
            elements.Add(dgRates);
            gen.GenerateSampleFileForTransactionsWithTabsReadOnlyAllow(elements, "Products Rates");
            return true;
        }

        /// <summary>
        /// No setup is needed before an import, so this always reports success.
        /// </summary>
        public bool ConfigureImport()
        {
            return true;
        }
        #endregion
        #endregion
    }
}
