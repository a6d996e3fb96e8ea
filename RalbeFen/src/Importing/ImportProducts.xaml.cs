/*
 * Imports product masters and six kinds of related rows (rates, taxes, alternative units,
 * preferences, attributes and reorder levels) from an Excel workbook or from typing into the
 * grids, checks them, and sends them to the database as one XML request. Each grid is bound to an
 * ObservableCollection on the view model. The loaders and the delete handlers leave a blank row at
 * the end of each grid for new entry. A row that fails a check gets an ErrorLabel of "*" and a
 * ToolTip message, and one counter per grid holds the number of such rows; saving is allowed only
 * when every counter is zero. The expected order is Browse (load the workbook and check every
 * grid), then ValidateMaster (recheck the products and lock the master grid), then SaveMaster,
 * which applies option-driven checks, assigns PLU codes when EnableSM is set and saves;
 * ClearAllControls starts the cycle again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PrivoLia;
using PrivoLia.ImportModel;
using System.Windows.Controls.Primitives;
using GarlaRex;
using GarlaRex.ControlFactory;
using System.Xml.Linq;
using System.Collections.ObjectModel;

using Microsoft.Office.Interop.Excel;
using System.Windows.Threading;
using GarlaRex.Helpers;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen.Importing
{
  /// <summary>
  /// Interaction logic for ImportProducts.xaml
  /// </summary>
  public partial class ImportProducts : UserControl, IImport
  {
    /// <summary>
    /// To store the existing UI DataContext
    /// </summary>
    public ImportProductsViewModel _viewModel;
    /// <summary>
    /// To store the existing UI DataContext as list
    /// </summary>
    List<ImportProductMstData> _importProductMstDataList;

    /// <summary>
    /// Instance for MSGHelper from GarlaRex Dll
    /// </summary>
    MSGHelper msh;

    /// <summary>
    /// Number of master rows left with an ErrorLabel of "*". VerifytheProduct recounts it from
    /// zero; CodeValidationNew and DoNotCreateProductMasterWithoutRatesAndTaxes add to it;
    /// DeleteProductMstInvalidRows sets it back to zero. SaveMaster saves only when this counter
    /// and the other seven below are all zero.
    /// </summary>
    int hasProductErrorsCount = 0;
    /// <summary>
    /// Set to zero by CodeValidationNew and tested by ValidateMaster and SaveMaster together with
    /// the product counter. The code and barcode clashes that CodeValidationNew finds are added to
    /// hasProductErrorsCount, not to this field.
    /// </summary>
    int hasCodeErrorsCount = 0;
    /// <summary>
    /// The counters for the other six grids all work the same way. Each Verify method sets its own
    /// counter to zero and adds one for every row it leaves marked "*", and the matching
    /// invalid-row delete sets the counter back to zero.
    /// </summary>
    int hasRatesErrorsCount = 0;
    int hasTaxesErrorsCount = 0;
    int hasPreferencesErrorsCount = 0;
    int hasAttributesErrorsCount = 0;
    int hasAlternativeUnitsErrorsCount = 0;
    int hasReorderErrorsCount = 0;
    /// <summary>
    /// Highest PLU number issued so far. PLUAutoGeneration seeds it from the stored maximum and
    /// adds one for each new code, PLUExistOrNot adds one for each clash it resolves, and
    /// SavingDataProcess sends it with the import whenever it is above zero.
    /// </summary>
    long barcodeInstNo = 0;
    /// <summary>
    /// Raised in the constructor. comboGroup_Loaded loads group lists only while this flag is true.
    /// </summary>
    bool constructorOpen = false;
    /// <summary>
    /// True only after ValidateMaster finds no product or code errors. SaveMaster will not save
    /// while it is false, and ClearAllControls resets it, so every freshly loaded set of rows must
    /// be validated before it can be saved.
    /// </summary>
    bool isValidationDone = false;
    /// <summary>
    /// Helpers created in the constructor. gsf writes the errors and sample files, ch drives the
    /// group combo boxes, ih reads the Excel ranges and the file dialog, and dch calls stored
    /// procedures with XML arguments.
    /// </summary>
    GarlaRex.Helpers.GenerateSampleFile gsf;
    GarlaRex.Helpers.ConfigurationHelper ch;
    GarlaRex.Helpers.ImportHelper ih;
    TalleTor.Helpers.DataConnHelper dch;

    /// <summary>
    /// Passed unchanged to the configuration helper on each keystroke typed into a group combo box.
    /// </summary>
    string text = string.Empty;

    /// <summary>
    /// ImportProducts UserControl
    /// </summary>
    public ImportProducts()
    {
      // InitializeComponent must run first so that the named grids and columns exist. The view
      // model and the helpers are created next, before any grid is set up, because each *Data
      // method binds a grid to a view model collection and attaches handlers that use msh, gsf, ch
      // and dch.
      InitializeComponent();
      _viewModel = new ImportProductsViewModel();
      _importProductMstDataList = new List<ImportProductMstData>();
      ih = new GarlaRex.Helpers.ImportHelper();
      ch = new GarlaRex.Helpers.ConfigurationHelper();
      dch = new TalleTor.Helpers.DataConnHelper();
      gsf = new GarlaRex.Helpers.GenerateSampleFile();
      msh = new MSGHelper();
      
      // Raised here so that comboGroup_Loaded, which tests this flag, loads its list for group
      // combos that are loaded after construction.
      constructorOpen = true;
      // Each call attaches one grid's RowEditEnding, PreviewKeyDown and LoadingRow handlers and
      // binds the grid to its view model collection. AssigningPropertiesDataContext then points
      // the combo columns at the view model's lookup lists.
      ProductsData();
      RatesData();
      TaxesData();
      AlternativeUnitsData();
      PreferencesData();
      AttributesData();
      ReorderData();
      AssigningPropertiesDataContext();

      this.dgMaster.CanUserResizeColumns = true;
      this.dgRates.CanUserResizeColumns = true;
      this.dgTaxes.CanUserResizeColumns = true;
      this.dgAttributes.CanUserResizeColumns = true;
      this.dgPreferences.CanUserResizeColumns = true;
      this.dgAlternativeUnits.CanUserResizeColumns = true;
      this.dgReorder.CanUserResizeColumns = true;

      // Column visibility follows the login options: the PLU, EAN and pricing columns depend on
      // EnableSM, and the alias column depends on EnableMasterAlias.
      PLUAndEANVisiblity();

      if (TalleTor.Constants.LoginUserOptions.EnableMasterAlias == true)
      {
        this.dgtcAlias.Visibility = System.Windows.Visibility.Visible;
      }
      else
        this.dgtcAlias.Visibility = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Shows or hides the PLU, EAN and related columns of the Product data grid
    /// </summary>
    private void PLUAndEANVisiblity()
    {
      // Nine master-grid columns (PLU, EAN, consignment, style, expiry, purchase rate, sales rate,
      // MRP and margin) are shown only when EnableSM is set. The same option switches on the
      // database check in CodeValidationNew and the PLU generation in SavingDataProcess.
      if (TalleTor.Constants.LoginUserOptions.EnableSM == true)
      {
        dgtcPLUCode.Visibility = System.Windows.Visibility.Visible;
        dgtcEAN.Visibility = System.Windows.Visibility.Visible;
        dgtcConsignmentNo.Visibility = System.Windows.Visibility.Visible;
        dgtcStyleNo.Visibility = System.Windows.Visibility.Visible;
        dgtcExpiryDate.Visibility = System.Windows.Visibility.Visible;
        dgtPRate.Visibility = System.Windows.Visibility.Visible;
        dgtPSalesRate.Visibility = System.Windows.Visibility.Visible;
        dgtPMRP.Visibility = System.Windows.Visibility.Visible;
        dgtMarginPercentage.Visibility = System.Windows.Visibility.Visible;
      }
      else
      {
        dgtcPLUCode.Visibility = System.Windows.Visibility.Collapsed;
        dgtcEAN.Visibility = System.Windows.Visibility.Collapsed;
        dgtcConsignmentNo.Visibility = System.Windows.Visibility.Collapsed;
        dgtcStyleNo.Visibility = System.Windows.Visibility.Collapsed;
        dgtcExpiryDate.Visibility = System.Windows.Visibility.Collapsed;
        dgtPRate.Visibility = System.Windows.Visibility.Collapsed;
        dgtPSalesRate.Visibility = System.Windows.Visibility.Collapsed;
        dgtPMRP.Visibility = System.Windows.Visibility.Collapsed;
        dgtMarginPercentage.Visibility = System.Windows.Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Getting List of Groups to load/set it to the ViewModel or DataContext of Import Products UserControl's
    /// </summary>
    /// <returns></returns>
    public List<MstType> GetGroupList()
    {
      // Builds a request of the form <Mst><MstData TypeId=group type id/></Mst> and sends it to
      // spActionMstImportItemsAndRelated with the GetBaseInfoWithTypeId action. Each child element
      // of the reply becomes one MstType, built from its MstId and Name attributes.
      List<MstType> lstMstType = new List<MstType>();
      XElement xeRoot = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32((int)MstTypeId.Group))));

      string result = dch.GetResultFromDataBase(SPName.spActionMstImportItemsAndRelated.ToString(), xeRoot, TransType.GetBaseInfoWithTypeId.ToString());

      // A null or empty reply gives an empty list instead of a parse error. A child element with
      // no MstId or Name attribute makes the .Value access throw a NullReferenceException, and a
      // non-numeric MstId makes Convert.ToInt64 throw.
      if (!string.IsNullOrEmpty(result))
      {
        XElement xElementResult = XElement.Parse(result);
        foreach (XElement item in xElementResult.Elements())
        {
          MstType mType = new MstType();
          mType.Id = Convert.ToInt64(item.Attribute("MstId").Value);
          mType.Name = item.Attribute("Name").Value;
          lstMstType.Add(mType);
        }
      }

      return lstMstType;
    }

    /// <summary>
    /// Method to assign the properties of lists to their respective ItemSourse's of ComboBox of Multiple DGrid's
    /// </summary>
    public void AssigningPropertiesDataContext()
    {
      // Each combo column receives the list object the view model holds at the moment of this
      // call. The lists must therefore be filled before the call, and replacing a list property on
      // the view model later does not rebind the column.
      dgComboBaseUnit.ItemsSource = _viewModel.BaseUnitList;
      dgComboPriceList.ItemsSource = _viewModel.PriceListList;
      dgComboUnit.ItemsSource = _viewModel.UnitList;
      dgComboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
      dgComboPurchaseAccount.ItemsSource = _viewModel.PurchaseAccountList;
      dgComboSalesUnit.ItemsSource = _viewModel.SalesUnitList;
      dgComboPurchaseUnit.ItemsSource = _viewModel.PurchaseUnitList;
      dgComboBrand.ItemsSource = _viewModel.BrandList;
      dgComboCategory.ItemsSource = _viewModel.CategoryList;
      dgComboSubCategory.ItemsSource = _viewModel.SubCategoryList;
      dgComboType.ItemsSource = _viewModel.TypeList;
      dgComboSubType.ItemsSource = _viewModel.SubTypeList;
      dgComboStyle.ItemsSource = _viewModel.StyleList;
      dgComboVariant.ItemsSource = _viewModel.VariantList;
      dgComboAlternativeUnit.ItemsSource = _viewModel.AlternativeUnitList;
      dgComboTaxClass.ItemsSource = _viewModel.TaxClassList;
      dgComboTaxRate.ItemsSource = _viewModel.TaxRateList;
      dgComboBranch.ItemsSource = _viewModel.BranchList;
      dgComboLocation.ItemsSource = _viewModel.LocationList;
      // The barcode type column uses IsSerialNoProductList, the same list GetProductMasterData
      // passes to the helper when it reads the Barcode Type cell into SerialNoType.
      dgComboBarCodeType.ItemsSource = _viewModel.IsSerialNoProductList;
      dgComboVendor.ItemsSource = _viewModel.VendorList;

    }

    /// <summary>
    /// Method for the dgMaster DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void ProductsData()
    {
      // The handlers are attached with +=, and the constructor calls this method once; a second
      // call would attach every handler again, so each event would run its handler twice.
      dgMaster.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgMaster_RowEditEnding);
      dgMaster.PreviewKeyDown += new KeyEventHandler(dgMaster_PreviewKeyDown);
      dgMaster.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgMaster_LoadingRow);
      dgMaster.ItemsSource = _viewModel._importProductMstDataSource;
    }

    /// <summary>
    /// DataRowEditEnding Event for Product data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgMaster_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A blank row is added only when three checks pass, in this order: VerifytheProduct (its
      // result reflects the final row), CodeValidationNew (the database clash check when EnableSM
      // is on), and the view model's CanAddProductNewRow. RowEditEnding is raised when an edit is
      // committed and also when it is cancelled, and e.EditAction is not tested, so the checks
      // also run after Escape.
      if (VerifytheProduct())
      {
        if (CodeValidationNew())
        {
          if (_viewModel.CanAddProductNewRow())

            _viewModel._importProductMstDataSource.Add(new ImportProductMstData());
        }
      }
    }

    /// <summary>
    /// DataGrid Product PriviewKeyDown Event of the Column automatically adjusting the Row when pressed Delete key and navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgMaster_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // The Delete key calls the confirmed row delete only when the grid is in full-row selection.
      // DataGridMasterRNo_MouseLeftButtonUp switches on full-row selection when the row-number
      // cell is clicked. e.Handled is not set on either path.
      if (e.Key == Key.Delete)
      {
        if (dgMaster.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
          DeleteMasterDataGridRowData();
        }
      }
      else
      {
        // Any other key goes to the shared helper for the Tab/Enter behaviour on the last cell.
        // The grid then returns to cell selection, so Delete no longer reaches
        // DeleteMasterDataGridRowData until the row number is clicked again.
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgMaster, e);
        dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataGrid Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      // The row header shows a 1-based position; for example the item at index 0 shows "1". WPF
      // raises LoadingRow only when a row container is prepared, so after a removal the helper
      // RefreshingDataGridRowHeaderByRowDeletion renumbers the rows already on screen.
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataGrid RNo MouseLeftButtonUp Event of Product
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DataGridMasterRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Puts the grid into full-row selection and selects the row under the current cell. This is
      // what makes the Delete branch in dgMaster_PreviewKeyDown act.
      dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgMaster.SelectedItem = (dgMaster.CurrentCell.Item as ImportProductMstData);
    }
    /// <summary>
    /// DataGrid DeleteMasterMenuItem Event of Product Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteMasterMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteMasterDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteMasterDataGridRowData()
    {
      // The row to delete is the current cell's item, read before the Yes/No prompt. If the user
      // answers No, nothing changes. In every case the grid returns to cell selection and takes
      // focus at the end.
      var CurrentColumn = dgMaster.CurrentCell;
      dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductMstDataSource.Count > 0)
      {

        ImportProductMstData currentRowValue = (dgMaster.CurrentCell.Item as ImportProductMstData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          // When the only remaining row is deleted, a new blank row replaces it so the grid is not
          // left empty. When there are more rows, the item is removed and the helper renumbers the
          // headers, which LoadingRow does not do for rows already shown.
          if (_viewModel._importProductMstDataSource.Count == 1)
          {
            _viewModel._importProductMstDataSource.Remove(currentRowValue);
            _viewModel._importProductMstDataSource.Add(new ImportProductMstData());

          }
          else
          {
            _viewModel._importProductMstDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importProductMstDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgMaster.Focus();
    }
    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Product data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductMasterInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductMasterInvalidRows()
    {
      // The errors-file question and the delete question are separate. Answering No here skips
      // only the file; DeleteProductMstInvalidRows still asks before it removes anything. Rows are
      // chosen by an ErrorLabel of "*" at the moment of the call, so the file holds whatever rows
      // the most recent checks marked.
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductMstData> errorRows = _viewModel._importProductMstDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
        // The helper receives the tab item together with the rows. Every grid uses this same
        // helper, each with its own tab item and row type.
        gsf.GenerateErrorsSampleFile(productsTabItem, errorRows);
      }
      DeleteProductMstInvalidRows();
    }

    void DeleteProductMstInvalidRows()
    {
      var CurrentColumn = dgMaster.CurrentCell;
      dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductMstDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          // The marked rows are first copied into a separate list by ToList. Removing items from
          // the ObservableCollection while enumerating that same collection would throw an
          // InvalidOperationException.
          List<ImportProductMstData> errorRows = _viewModel._importProductMstDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          // When no row is marked, the user is told so and the counter keeps its value. Otherwise
          // the counter is set straight to zero after the removal, since every row that carried
          // "*" is gone.
          if (errorRows.Count > 0)
          {
            foreach (ImportProductMstData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductMstDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importProductMstDataSource.Count);
            hasProductErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            // If every row was invalid the collection is now empty, so one blank row is added back
            // for entry.
            if (_viewModel._importProductMstDataSource.Count == 0)
            {
              _viewModel._importProductMstDataSource.Add(new ImportProductMstData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgMaster.Focus();
    }

    /// <summary>
    /// Method for the dgRates DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void RatesData()
    {
      dgRates.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgRates_RowEditEnding);
      dgRates.PreviewKeyDown += new KeyEventHandler(dgRates_PreviewKeyDown);
      dgRates.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgRates_LoadingRow);
      dgRates.ItemsSource = _viewModel._importProductRatesDataSource;
    }

    /// <summary>
    /// DataRowEditEnding Event for Rates data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgRates_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // The EnableProductWiseLCFunctionalityInJI option chooses the rule set; with it, a rate row
      // may carry NLC in place of Rate. There is no separate can-add test as on the master grid,
      // so every successful check on a row edit appends a blank row.
      if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
      {
        if (this.VerifytheRatesForAutoWhenLCFunctionalityInJIEnabled())
        {
          _viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
        }
      }
      else
      {
        if (this.VerifytheRates())
        {
          _viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
        }
      }
    }
    /// <summary>
    /// DataGrid Rates PriviewKeyDown Event of the Column automatically adjusting the Row when pressed Delete key and navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgRates_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // The Delete and other-key handling is the same as on the master grid, applied to dgRates
      // and DeleteRatesDataGridRowData.
      if (e.Key == Key.Delete)
      {
        if (dgRates.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
          DeleteRatesDataGridRowData();
        }
      }
      else
      {
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgRates, e);
        dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataGrid RNo MouseLeftButtonUp Event of Rates
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DataGridRatesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgRates.SelectedItem = (dgRates.CurrentCell.Item as ImportProductRatesData);
    }
    /// <summary>
    /// DataGrid Rates Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgRates_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataGrid DeleteRatesMenuItem Event of Product Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteRatesMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteRatesDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteRatesDataGridRowData()
    {
      var CurrentColumn = dgRates.CurrentCell;
      dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductRatesDataSource.Count > 0)
      {

        // As on the master grid, the current cell's item is the row to delete. In the single-row
        // case a blank row replaces it, and then the view model's CanAddRatesNewRow is called.
        ImportProductRatesData currentRowValue = (dgRates.CurrentCell.Item as ImportProductRatesData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductRatesDataSource.Count == 1)
          {
            _viewModel._importProductRatesDataSource.Remove(currentRowValue);
            _viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
            _viewModel.CanAddRatesNewRow();
          }
          else
          {
            _viewModel._importProductRatesDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._importProductRatesDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgRates.Focus();
    }


    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Rates data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteRatesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductRatesInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductRatesInvalidRows()
    {
      // Same two steps as on the master grid: an optional errors file for the rates tab, then the
      // confirmed removal in DeleteProductRatesInvalidRows.
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductRatesData> errorRows = _viewModel._importProductRatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(ratesTabItem, errorRows);
      }
      DeleteProductRatesInvalidRows();
    }

    void DeleteProductRatesInvalidRows()
    {
      var CurrentColumn = dgRates.CurrentCell;
      dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductRatesDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductRatesData> errorRows = _viewModel._importProductRatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductRatesData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductRatesDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._importProductRatesDataSource.Count);
            // Removing the marked rate rows sets hasRatesErrorsCount to zero, so SaveMaster no
            // longer counts rate errors without VerifytheRates being run again.
            hasRatesErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductRatesDataSource.Count == 0)
            {
              _viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgRates.Focus();
    }

    /// <summary>
    /// Method for the dgTaxes DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void TaxesData()
    {
      dgTaxes.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgTaxes_RowEditEnding);
      dgTaxes.PreviewKeyDown += new KeyEventHandler(dgTaxes_PreviewKeyDown);
      dgTaxes.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgTaxes_LoadingRow);
      dgTaxes.ItemsSource = _viewModel._importProductTaxesDataSource;
    }

    /// <summary>
    /// DataGrid Taxes Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgTaxes_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataRowEditEnding Event for Taxes data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgTaxes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A blank tax row is appended whenever VerifytheTaxes returns true. That happens when the
      // final row in the grid names a product and passes every check, so editing an earlier row
      // while a blank row is still at the end does not add another.
      if (this.VerifytheTaxes())
      {
        _viewModel._importProductTaxesDataSource.Add(new ImportProductTaxesData());
      }
    }
    /// <summary>
    /// DataGrid Taxes PriviewKeyDown Event of the Column automatically adjusting the Row when pressed Delete key and navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgTaxes_PreviewKeyDown(object sender, KeyEventArgs e)
    {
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
    /// DataGrid RNo MouseLeftButtonUp Event of Taxes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Clicking the row-number cell puts the taxes grid into full-row selection. This makes the
      // Delete key in dgTaxes_PreviewKeyDown call DeleteTaxesDataGridRowData.
      dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgTaxes.SelectedItem = (dgTaxes.CurrentCell.Item as ImportProductTaxesData);
    }
    /// <summary>
    /// DataGrid DeleteTaxesMenuItem Event of Product Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteTaxesDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteTaxesDataGridRowData()
    {
      var CurrentColumn = dgTaxes.CurrentCell;
      dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductTaxesDataSource.Count > 0)
      {

        ImportProductTaxesData currentRowValue = (dgTaxes.CurrentCell.Item as ImportProductTaxesData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductTaxesDataSource.Count == 1)
          {
            _viewModel._importProductTaxesDataSource.Remove(currentRowValue);
            // In the single-row case the new blank row is also stored in the view model's
            // _importProductTaxesData field before it is added. CanAddVatNewRow is then called on
            // the view model.
            _viewModel._importProductTaxesData = new ImportProductTaxesData();
            _viewModel._importProductTaxesDataSource.Add(_viewModel._importProductTaxesData);
            _viewModel.CanAddVatNewRow();
          }
          else
          {
            _viewModel._importProductTaxesDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._importProductTaxesDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgTaxes.Focus();
    }
    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Taxes data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteTaxesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductTaxesInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductTaxesInvalidRows()
    {
      // Same two steps as the other grids: an optional errors file for the taxes tab, then the
      // confirmed removal of the rows marked "*".
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductTaxesData> errorRows = _viewModel._importProductTaxesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(taxesTabItem, errorRows);
      }
      DeleteProductTaxesInvalidRows();
    }

    void DeleteProductTaxesInvalidRows()
    {
      var CurrentColumn = dgTaxes.CurrentCell;
      dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductTaxesDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductTaxesData> errorRows = _viewModel._importProductTaxesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductTaxesData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductTaxesDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._importProductTaxesDataSource.Count);
            hasTaxesErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductTaxesDataSource.Count == 0)
            {
              _viewModel._importProductTaxesDataSource.Add(new ImportProductTaxesData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgTaxes.Focus();
    }

    /// <summary>
    /// Method for the dgPreferences DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void PreferencesData()
    {
      dgPreferences.ItemsSource = _viewModel._importProductPreferencesDataSource;
      dgPreferences.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgPreferences_RowEditEnding);
      dgPreferences.PreviewKeyDown += new KeyEventHandler(dgPreferences_PreviewKeyDown);
      dgPreferences.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgPreferences_LoadingRow);

    }

    /// <summary>
    /// DataGrid Preferences Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgPreferences_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataGrid RNo MouseLeftButtonUp Event of Preferences
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclPreferences_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      dgPreferences.SelectionUnit = DataGridSelectionUnit.FullRow;
      // Switches the preferences grid to full-row selection and selects the row under the current
      // cell.
      dgPreferences.SelectedItem = (dgPreferences.CurrentCell.Item as ImportProductPreferencesData);
    }
    /// <summary>
    /// DataGrid Preferences PriviewKeyDown Event of the Column navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgPreferences_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Delete)
      {
        if (dgPreferences.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
        }
      }
      else
      {
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgPreferences, e);
        dgPreferences.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataRowEditEnding Event for Preferences data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgPreferences_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A preferences row needs two tests before a blank row is added: VerifythePreferences over
      // the whole grid, then CanAddPreferencesNewRow on the last row.
      if (this.VerifythePreferences())
      {
        if (this.CanAddPreferencesNewRow())
        {
          _viewModel._importProductPreferencesDataSource.Add(new ImportProductPreferencesData());
        }
      }
    }

    /// <summary>
    /// Method to CanAdd Preferences new Row
    /// </summary>
    /// <returns></returns>
    bool CanAddPreferencesNewRow()
    {
      // Looks only at the last row. The row qualifies when it names a product and has an account,
      // unit, quantity or rate set (id or value above zero), or has an MRP above zero. For
      // example, Product "Tea" with only SalesQty 5 qualifies, but Product "Tea" with every field
      // zero or unset does not. Vendor and LeadDays are not tested. An empty collection returns
      // false.
      if (this._viewModel._importProductPreferencesDataSource.Count > 0)
      {
        ImportProductPreferencesData importFirstPreferencesDataElement = _viewModel._importProductPreferencesDataSource[_viewModel._importProductPreferencesDataSource.Count - 1];

        if (!string.IsNullOrEmpty(importFirstPreferencesDataElement.Product) && ((!(importFirstPreferencesDataElement.SalesAccount.BaseData.Id <= 0 && importFirstPreferencesDataElement.PurchaseAccount.BaseData.Id <= 0 && importFirstPreferencesDataElement.SalesUnit.Id <= 0 && importFirstPreferencesDataElement.PurchaseUnit.Id <= 0 && importFirstPreferencesDataElement.SalesQty <= 0 && importFirstPreferencesDataElement.PurchaseQty <= 0 && importFirstPreferencesDataElement.SalesRate <= 0 && importFirstPreferencesDataElement.PurchaseRate <= 0)) || importFirstPreferencesDataElement.MRP > 0))
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// DataGrid DeletePreferencesMenuItem Event of Preferences Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeletePreferencesMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeletePreferencesDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeletePreferencesDataGridRowData()
    {
      var CurrentColumn = dgPreferences.CurrentCell;
      dgPreferences.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductPreferencesDataSource.Count > 0)
      {

        // Same single-row rule as the master grid: the last remaining preferences row is replaced
        // by a blank one rather than leaving the grid empty.
        ImportProductPreferencesData currentRowValue = (dgPreferences.CurrentCell.Item as ImportProductPreferencesData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductPreferencesDataSource.Count == 1)
          {
            _viewModel._importProductPreferencesDataSource.Remove(currentRowValue);
            _viewModel._importProductPreferencesDataSource.Add(new ImportProductPreferencesData());

          }
          else
          {
            _viewModel._importProductPreferencesDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPreferences, _viewModel._importProductPreferencesDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgPreferences.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgPreferences.Focus();
    }

    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Preferences data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeletePreferencesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductPreferencesInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductPreferencesInvalidRows()
    {
      // Same two steps as the other grids: an optional errors file for the preferences tab, then
      // the confirmed removal of the rows marked "*".
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductPreferencesData> errorRows = _viewModel._importProductPreferencesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(preferencesTabItem, errorRows);
      }
      DeleteProductPreferencesInvalidRows();
    }

    void DeleteProductPreferencesInvalidRows()
    {
      var CurrentColumn = dgPreferences.CurrentCell;
      dgPreferences.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductPreferencesDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductPreferencesData> errorRows = _viewModel._importProductPreferencesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductPreferencesData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductPreferencesDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPreferences, _viewModel._importProductPreferencesDataSource.Count);
            hasPreferencesErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductPreferencesDataSource.Count == 0)
            {
              _viewModel._importProductPreferencesDataSource.Add(new ImportProductPreferencesData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgPreferences.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgPreferences.Focus();
    }



    /// <summary>
    /// Method for the dgAttributes DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void AttributesData()
    {
      dgAttributes.ItemsSource = _viewModel._importProductAttributesDataSource;
      dgAttributes.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgAttributes_RowEditEnding);
      dgAttributes.PreviewKeyDown += new KeyEventHandler(dgAttributes_PreviewKeyDown);
      dgAttributes.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgAttributes_LoadingRow);
    }
    /// <summary>
    /// DataGrid Attributes Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgAttributes_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataGrid RNo MouseLeftButtonUp Event of Attributes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclAttributes_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      dgAttributes.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgAttributes.SelectedItem = (dgAttributes.CurrentCell.Item as ImportProductAttributesData);
    }
    /// <summary>
    /// DataGrid Attributes PriviewKeyDown Event of the Column navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgAttributes_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Delete)
      {
        if (dgAttributes.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
        }
      }
      else
      {
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgAttributes, e);
        dgAttributes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataRowEditEnding Event for Attributes data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgAttributes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A blank attributes row is appended each time VerifytheAttributes succeeds, that is, when
      // the final row names a product and passes its checks.
      if (this.VerifytheAttributes())
      {
        _viewModel._importProductAttributesDataSource.Add(new ImportProductAttributesData());
      }
    }

    /// <summary>
    /// Method to CanAdd Attributes new Row
    /// </summary>
    /// <returns></returns>
    bool CanAddAttributesNewRow()
    {
      if (this._viewModel._importProductAttributesDataSource.Count > 0)
      {

        ImportProductAttributesData importFirstAttributesDataElement = _viewModel._importProductAttributesDataSource[_viewModel._importProductAttributesDataSource.Count - 1];

        if (!string.IsNullOrEmpty(importFirstAttributesDataElement.Product) && ((importFirstAttributesDataElement.Brand.Id > 0 || importFirstAttributesDataElement.Category.Id > 0 || importFirstAttributesDataElement.SubCategory.Id > 0 || importFirstAttributesDataElement.Type.Id > 0 || importFirstAttributesDataElement.SubType.Id > 0 || importFirstAttributesDataElement.Style.Id > 0) || importFirstAttributesDataElement.Variant.Id > 0))
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// DataGrid DeleteAttributesMenuItem Event of Attributes Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteAttributesMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteAttributesDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteAttributesDataGridRowData()
    {
      var CurrentColumn = dgAttributes.CurrentCell;
      dgAttributes.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductAttributesDataSource.Count > 0)
      {

        ImportProductAttributesData currentRowValue = (dgAttributes.CurrentCell.Item as ImportProductAttributesData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductAttributesDataSource.Count == 1)
          {
            _viewModel._importProductAttributesDataSource.Remove(currentRowValue);
            _viewModel._importProductAttributesDataSource.Add(new ImportProductAttributesData());

          }
          else
          {
            _viewModel._importProductAttributesDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAttributes, _viewModel._importProductAttributesDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgAttributes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgAttributes.Focus();
    }

    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Attributes data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteAttributesInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductAttributesInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductAttributesInvalidRows()
    {
      // Same two steps as the other grids: an optional errors file for the attributes tab, then
      // the confirmed removal of the rows marked "*".
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductAttributesData> errorRows = _viewModel._importProductAttributesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(attributesTabItem, errorRows);
      }
      DeleteProductAttributesInvalidRows();
    }

    void DeleteProductAttributesInvalidRows()
    {
      var CurrentColumn = dgAttributes.CurrentCell;
      dgAttributes.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductAttributesDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductAttributesData> errorRows = _viewModel._importProductAttributesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductAttributesData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductAttributesDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAttributes, _viewModel._importProductAttributesDataSource.Count);
            hasAttributesErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductAttributesDataSource.Count == 0)
            {
              _viewModel._importProductAttributesDataSource.Add(new ImportProductAttributesData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgAttributes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgAttributes.Focus();
    }

    /// <summary>
    /// Method for the dgAlternativeUnits DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void AlternativeUnitsData()
    {
      dgAlternativeUnits.ItemsSource = _viewModel._importProductAlternativeUnitsDataSource;
      dgAlternativeUnits.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgAlternativeUnits_RowEditEnding);
      dgAlternativeUnits.PreviewKeyDown += new KeyEventHandler(dgAlternativeUnits_PreviewKeyDown);
      dgAlternativeUnits.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgAlternativeUnits_LoadingRow);
    }

    /// <summary>
    /// DataGrid AlternativeUnits Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgAlternativeUnits_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataGrid RNo MouseLeftButtonUp Event of AlternativeUnits
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclAlternativeUnits_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgAlternativeUnits.SelectedItem = (dgAlternativeUnits.CurrentCell.Item as ImportProductAlternativeUnitsData);
    }
    /// <summary>
    /// DataGrid AlternativeUnits PriviewKeyDown Event of the Column automatically adjusting the Row when pressed Delete key and navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgAlternativeUnits_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Delete)
      {
        if (dgAlternativeUnits.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
          DeleteAlternativeUnitsDataGridRowData();
        }
      }
      else
      {
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgAlternativeUnits, e);
        dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataRowEditEnding Event for AlternativeUnits data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void dgAlternativeUnits_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A blank alternative-units row is appended whenever VerifytheAlternativeUnits succeeds,
      // which depends on the final row naming a product and passing its checks.
      if (this.VerifytheAlternativeUnits())
      {
        _viewModel._importProductAlternativeUnitsDataSource.Add(new ImportProductAlternativeUnitsData());
      }
    }

    /// <summary>
    /// Method to CanAdd AlternativeUnits new Row
    /// </summary>
    /// <returns></returns>
    bool CanAddAlternativeUnitsNewRow()
    {
      if (this._viewModel._importProductAlternativeUnitsDataSource.Count > 0)
      {

        ImportProductAlternativeUnitsData importFirstAlternativeUnitsDataElement = _viewModel._importProductAlternativeUnitsDataSource[_viewModel._importProductAlternativeUnitsDataSource.Count - 1];

        if (importFirstAlternativeUnitsDataElement.AlternativeUnit.Id > 0 && importFirstAlternativeUnitsDataElement.ConversionFactor > 0)
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// DataGrid DeleteAlternativeUnitsMenuItem Event of AlternativeUnits Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteAlternativeUnitsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteAlternativeUnitsDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteAlternativeUnitsDataGridRowData()
    {
      var CurrentColumn = dgAlternativeUnits.CurrentCell;
      dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductAlternativeUnitsDataSource.Count > 0)
      {

        // Same single-row rule as the master grid: deleting the only alternative-units row puts a
        // blank row in its place; otherwise the headers are renumbered.
        ImportProductAlternativeUnitsData currentRowValue = (dgAlternativeUnits.CurrentCell.Item as ImportProductAlternativeUnitsData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductAlternativeUnitsDataSource.Count == 1)
          {
            _viewModel._importProductAlternativeUnitsDataSource.Remove(currentRowValue);
            _viewModel._importProductAlternativeUnitsDataSource.Add(new ImportProductAlternativeUnitsData());

          }
          else
          {
            _viewModel._importProductAlternativeUnitsDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAlternativeUnits, _viewModel._importProductAlternativeUnitsDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgAlternativeUnits.Focus();
    }

    /// <summary>
    /// DataGrid DeleteInvalidRow Event of AlternativeUnits data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteAlternativeUnitsInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductAlternativeUnitsInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductAlternativeUnitsInvalidRows()
    {
      // Same two steps as the other grids: an optional errors file for the alternative units tab,
      // then the confirmed removal of the rows marked "*".
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductAlternativeUnitsData> errorRows = _viewModel._importProductAlternativeUnitsDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(alternativeUnitsTabItem, errorRows);
      }
      DeleteProductAlternativeUnitsInvalidRows();
    }

    void DeleteProductAlternativeUnitsInvalidRows()
    {
      var CurrentColumn = dgAlternativeUnits.CurrentCell;
      dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductAlternativeUnitsDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductAlternativeUnitsData> errorRows = _viewModel._importProductAlternativeUnitsDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductAlternativeUnitsData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductAlternativeUnitsDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAlternativeUnits, _viewModel._importProductAlternativeUnitsDataSource.Count);
            hasAlternativeUnitsErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductAlternativeUnitsDataSource.Count == 0)
            {
              _viewModel._importProductAlternativeUnitsDataSource.Add(new ImportProductAlternativeUnitsData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgAlternativeUnits.Focus();
    }

    /// <summary>
    /// Method for the dgReorder DataGrid Collection with Events to bind the ObservableCollection for Import Products
    /// </summary>
    void ReorderData()
    {
      dgReorder.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgReorder_RowEditEnding);
      dgReorder.PreviewKeyDown += new KeyEventHandler(dgReorder_PreviewKeyDown);
      dgReorder.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReorder_LoadingRow);
      dgReorder.ItemsSource = _viewModel._importProductReorderDataSource;
    }
    /// <summary>
    /// DataGrid Reorder Row Loading Event of Product for Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgReorder_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = (e.Row.GetIndex() + 1).ToString();
    }
    /// <summary>
    /// DataRowEditEnding Event for Reorder data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgReorder_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      // A blank reorder row is appended whenever VerifytheReorder succeeds, which depends on the
      // final row naming a product and passing its checks.
      if (this.VerifytheReorder())
      {
        _viewModel._importProductReorderDataSource.Add(new ImportProductReorderData());
      }
    }
    /// <summary>
    /// DataGrid Reorder PriviewKeyDown Event of the Column automatically adjusting the Row when pressed Delete key and navigating to Next column when pressed Enter or tab key.
    ///  It is default from GarlaRex dll, returning false if nothing idenfied from the key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void dgReorder_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Delete)
      {
        if (dgReorder.SelectionUnit == DataGridSelectionUnit.FullRow)
        {
          DeleteReorderDataGridRowData();
        }
      }
      else
      {
        DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgReorder, e);
        dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      }
    }
    /// <summary>
    /// DataGrid Reorder MouseLeftButtonUp Event of Reorder
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclReorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      dgReorder.SelectionUnit = DataGridSelectionUnit.FullRow;
      dgReorder.SelectedItem = (dgReorder.CurrentCell.Item as ImportProductReorderData);
    }
    /// <summary>
    /// DataGrid DeleteReorderMenuItem Event of Product Row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteReorderMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteReorderDataGridRowData();
    }
    /// <summary>
    /// Method to Automatically Adjusts the Product Row when pressed delete key and shows Message 'Row Deleted Succefully' if deleted ok
    /// </summary>
    void DeleteReorderDataGridRowData()
    {
      var CurrentColumn = dgReorder.CurrentCell;
      dgReorder.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductReorderDataSource.Count > 0)
      {

        // As in the other grids, the current cell's item is the row to delete. In the single-row
        // case the replacement blank row is also stored in the view model's
        // _importProductReorderData field.
        ImportProductReorderData currentRowValue = (dgReorder.CurrentCell.Item as ImportProductReorderData);

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
        {
          if (_viewModel._importProductReorderDataSource.Count == 1)
          {
            _viewModel._importProductReorderDataSource.Remove(currentRowValue);
            _viewModel._importProductReorderData = new ImportProductReorderData();
            _viewModel._importProductReorderDataSource.Add(_viewModel._importProductReorderData);
            _viewModel.CanAddVatNewRow();
          }
          else
          {
            _viewModel._importProductReorderDataSource.Remove(currentRowValue);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgReorder, _viewModel._importProductReorderDataSource.Count);
          }
          msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
        }
      }
      dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgReorder.Focus();
    }
    /// <summary>
    /// DataGrid DeleteInvalidRow Event of Reorder data grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteReorderInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
    {
      DeleteandGenerateProductReorderInvalidRows();
    }
    /// <summary>
    /// Method to Generate Error file to DeleteInvalidRows and Process of Thowing Confirmatation message and Shows Respective Msg to the User.
    /// </summary>
    void DeleteandGenerateProductReorderInvalidRows()
    {
      // Same two steps as the other grids: an optional errors file for the reorder tab, then the
      // confirmed removal of the rows marked "*".
      if (msh.MessageBox(MessageType.Confirmation, "Doyou Want to Generate Errors File?", "Yes", "No"))
      {
        List<ImportProductReorderData> errorRows = _viewModel._importProductReorderDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

        gsf.GenerateErrorsSampleFile(reorderTabItem, errorRows);
      }
      DeleteProductReorderInvalidRows();
    }

    void DeleteProductReorderInvalidRows()
    {
      var CurrentColumn = dgReorder.CurrentCell;
      dgReorder.SelectionUnit = DataGridSelectionUnit.FullRow;
      if (_viewModel._importProductReorderDataSource.Count > 0)
      {

        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
        {

          List<ImportProductReorderData> errorRows = _viewModel._importProductReorderDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();

          if (errorRows.Count > 0)
          {
            foreach (ImportProductReorderData dr in errorRows)
            {
              if (dr.ErrorLabel == "*")
              {
                _viewModel._importProductReorderDataSource.Remove(dr);
              }
            }
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgReorder, _viewModel._importProductReorderDataSource.Count);
            hasReorderErrorsCount = 0;
            msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
            if (_viewModel._importProductReorderDataSource.Count == 0)
            {
              _viewModel._importProductReorderDataSource.Add(new ImportProductReorderData());
            }
          }
          else
          {
            msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
          }
        }
      }
      dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
      dgReorder.Focus();
    }


    /// <summary>
    /// TO Verify the Unique Product to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheProduct()
    {
      // Rechecks every master row on each call and recounts hasProductErrorsCount from zero.
      // isSuccess is overwritten row by row, so the value returned is the outcome of the last row
      // in the collection. It is true only when that row names a product and passes every check.
      // This is what lets dgMaster_RowEditEnding add a blank row after a completed final row, but
      // not after an edit to an earlier row while a blank row is still at the end.
      hasProductErrorsCount = 0;
      // 1-based position of the current row, used below to recognise the final row.
      int ListRecordCount = 1;
      bool isSuccess = true;
      int cnt;
      int totalCount;
      foreach (ImportProductMstData data in _viewModel._importProductMstDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          cnt = 0;
          totalCount = 0;
          // cnt is the number of rows whose EAN equals this row's EAN, ignoring case and
          // surrounding spaces. The row itself is included, so a value of 2 or more means the EAN
          // appears at least twice in the grid.
          if (!string.IsNullOrEmpty(data.EAN))
            cnt = _viewModel._importProductMstDataSource.Where(x => x.EAN.ToLower().Trim().Equals(data.EAN.ToLower().Trim())).Count();
          if (!string.IsNullOrEmpty(data.Code))
            totalCount = _viewModel._importProductMstDataSource.Where(x => x.EAN.ToLower().Trim().Equals(data.Code.ToLower().Trim())).Count();
          // Three lookups decide whether the name is already taken: the session's master list
          // (case-insensitive, with the grid value trimmed), the product search helper, and this
          // grid. The grid list includes the row itself, so a count above one means another row
          // has the same name; for example "Rice" and " rice " give a count of 2. The search
          // helper is called once for each row that has a product.
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          // The checks run in a fixed order and only the first failure is reported: missing base
          // unit, missing group, name already a master, name repeated in the grid, then the EAN
          // and code duplicate checks. A row that passes all of them has its mark and tooltip
          // cleared, which is how a corrected row loses an earlier error.
          if (string.IsNullOrEmpty(data.BaseUnit.Name))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Baseunit should not be Empty";
          }
          else if (string.IsNullOrEmpty(data.Group.Name))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Group should not be Empty";
          }
          else if (((_existingProdList != null && _existingProdList.Count > 0) || (_existingProdSearchList != null && _existingProdSearchList.Count > 0)))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Already master Exists With this Name";
          }
          else if (_importProdList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate master Exists With this Name";
          }
          else if (cnt > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate EAN Exists With this EAN";
          }
          else if (totalCount > 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate EAN Exists With this Code";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          // A row without a product makes the result false but keeps whatever ErrorLabel it
          // already had, so an earlier mark on such a row is still counted below.
          isSuccess = false;
        }
        // The final row gets one more check. When it has no product but some other field is filled
        // (base unit, code, description, IsNonInventory of 1, a positive weight or EDM rate, or
        // IsSerialNoProduct above zero), it is marked. For example, a last row holding only Code
        // "X1" is marked "Product and BaseUnit should not be Empty", and a last row with a base
        // unit but no product is marked "product should not be Empty".
        if (ListRecordCount == _viewModel._importProductMstDataSource.Count)
        {
          if (string.IsNullOrEmpty(data.Product) && (!(string.IsNullOrEmpty(data.BaseUnit.Name) && string.IsNullOrEmpty(data.BaseUnit.Name) && string.IsNullOrEmpty(data.Code) && string.IsNullOrEmpty(data.Description) && data.IsNonInventory != 1 && data.Weight <= 0 && data.EDMRate <= 0) || data.IsSerialNoProduct > 0))
          {
            if (string.IsNullOrEmpty(data.Product) && string.IsNullOrEmpty(data.BaseUnit.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Product and BaseUnit should not be Empty";
            }
            else if (string.IsNullOrEmpty(data.Product))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "product should not be Empty";
            }
            else if (string.IsNullOrEmpty(data.BaseUnit.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "BaseUnit should not be Empty";
            }
            else if (string.IsNullOrEmpty(data.Group.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Group should not be Empty";
            }
          }
        }
        // Counting happens after all the checks, so each marked row adds exactly one to the
        // counter, however many checks it failed.
        if (data.ErrorLabel == "*")
        {
          hasProductErrorsCount = hasProductErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }
    /// <summary>
    /// Method to Code Validation for the DataGrid
    /// </summary>
    /// <returns></returns>
    public bool CodeValidationNew()
    {
      // Runs the database clash check only when EnableSM is set and VerifytheProduct left no
      // product errors. In every other case it returns true without touching any row.
      bool isSuccess = true;
      if (TalleTor.Constants.LoginUserOptions.EnableSM)
      {
        if (hasProductErrorsCount == 0)
        {
          hasCodeErrorsCount = 0;
          // Each non-empty EAN and Code in the grid becomes its own <MstData Barcode=.../> child
          // of one <Mst> request. A row with both values therefore sends two entries, and all rows
          // are checked in a single call.
          XElement xeMstCode = new XElement("Mst");
          XElement xeMstDataCode;
          foreach (ImportProductMstData data in _viewModel._importProductMstDataSource)
          {
            if (!string.IsNullOrEmpty(data.EAN))
            {
              xeMstDataCode = new XElement("MstData", new XAttribute("Barcode", data.EAN));
              xeMstCode.Add(xeMstDataCode);
            }
            if (!string.IsNullOrEmpty(data.Code))
            {
              xeMstDataCode = new XElement("MstData", new XAttribute("Barcode", data.Code));
              xeMstCode.Add(xeMstDataCode);
            }
          }
          // The reply lists the values that already exist in the database, each as an element with
          // an SKUCode attribute. A null or empty reply, or one with no child elements, means
          // there are no clashes.
          string result = new DataConnHelper().GetResultFromDataBase(SPName.spGetRecordCount.ToString(), xeMstCode, TransType.GetCodeOrBarcode.ToString());
          if (!string.IsNullOrEmpty(result))
          {
            XElement Alreadyresult = XElement.Parse(result);
            if (Alreadyresult != null && Alreadyresult.HasElements)
            {
              foreach (XElement xe in Alreadyresult.Elements())
              {
                // Each returned value adds one to hasProductErrorsCount, whether it matches one
                // grid row, several rows or none.
                hasProductErrorsCount = hasProductErrorsCount + 1;
                // The marking is done inside Select, and ToList is what forces the query to run;
                // without it the lambdas would never execute and no row would be marked. Grid
                // values are lower-cased and trimmed and compared with the lower-cased returned
                // value, so an EAN of " ab12 " matches SKUCode "AB12".
                List<ImportProductMstData> existingCodeBarcode = _viewModel._importProductMstDataSource.Where(x => x.EAN.ToLower().Trim().Equals(xe.Attribute("SKUCode").Value.ToLower())).Select(x =>
                {
                  x.ErrorLabel = "*";
                  x.ToolTip = "Already EAN code exist.";
                  return x;
                }).ToList();


                // The same returned value is then compared with the Code column, so a row is
                // marked whether the value was sent as its EAN or as its Code. A row that matches
                // on both ends up with the code message.
                existingCodeBarcode = _viewModel._importProductMstDataSource.Where(x => x.Code.ToLower().Trim().Equals(xe.Attribute("SKUCode").Value.ToLower())).Select(x =>
                {
                  x.ErrorLabel = "*";
                  x.ToolTip = "Already code exist.";
                  return x;
                }).ToList();

              }
              // Any returned element makes the result false, which stops dgMaster_RowEditEnding
              // from adding a blank row.
              isSuccess = false;
            }
          }
        }
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique Rates to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheRates()
    {
      // Recounts hasRatesErrorsCount from zero. As in VerifytheProduct, isSuccess is overwritten
      // for each row, so the result is the outcome of the last row only.
      hasRatesErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductRatesData data in _viewModel._importProductRatesDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          // The product must already exist, either as a master (session list or search helper) or
          // as a name in this import's master grid. This lets rates be entered for products
          // created in the same import.
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          // Duplicates are rows with the same product (ignoring case and outer spaces), the same
          // EffectiveFrom date with the time ignored, the same price list name and the same unit
          // name. The row itself is counted, so both of two matching rows are marked. A second
          // rate for the same product from a later date is allowed.
          List<ImportProductRatesData> _importRatesList = _viewModel._importProductRatesDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())
            && x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.PriceList.Name.Equals(data.PriceList.Name) && x.Unit.Name.Equals(data.Unit.Name)).ToList();
          // When price list, rate and unit are all missing, one combined message is set. The next
          // branch handles a row that is missing only some of them.
          if (!string.IsNullOrEmpty(data.Product) && (string.IsNullOrEmpty(data.PriceList.Name) && data.Rate == 0 && (string.IsNullOrEmpty(data.Unit.Name))))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "PriceList, Rate and Unit should not be Empty";
          }
          else if (!(!string.IsNullOrEmpty(data.PriceList.Name) && data.Rate != 0) || string.IsNullOrEmpty(data.Unit.Name))
          {
            // In this branch the price list and rate checks form an if/else-if chain, but the unit
            // check is a separate if, so a missing unit overwrites the earlier tooltip. For
            // example, PriceList "Retail", Rate 0 and no unit ends with "Unit should not be
            // Empty". A row with a price list and a rate but no unit also lands here.
            if (string.IsNullOrEmpty(data.PriceList.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "PriceList should not be Empty";
            }
            else if (data.Rate == 0)
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Rate should not be Empty";
            }
            if (string.IsNullOrEmpty(data.Unit.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Unit should not be Empty";
            }
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importRatesList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with this name";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        // ListRecordCount never exceeds the collection count inside this loop, so this check
        // covers every row: a row with a price list or a positive rate but no product is marked.
        if (ListRecordCount <= _viewModel._importProductRatesDataSource.Count)
        {
          if (string.IsNullOrEmpty(data.Product) && (!string.IsNullOrEmpty(data.PriceList.Name) || data.Rate > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasRatesErrorsCount = hasRatesErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }
    /// <summary>
    /// To Verify the Unique Rates to proceed further in DataGrid when LC Functionality In JI Enabled
    /// </summary>
    /// <returns></returns>
    bool VerifytheRatesForAutoWhenLCFunctionalityInJIEnabled()
    {
      // Same structure as VerifytheRates, except that NLC also counts as a value: the value check
      // passes when either Rate or NLC is non-zero. For example, price list "Retail", unit "Nos",
      // Rate 0 and NLC 12.5 passes, while Rate 0 with NLC 0 gets "Rate or NLC should be greater
      // than zero.".
      hasRatesErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductRatesData data in _viewModel._importProductRatesDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          List<ImportProductRatesData> _importRatesList = _viewModel._importProductRatesDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())
            && x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.PriceList.Name.Equals(data.PriceList.Name) && x.Unit.Name.Equals(data.Unit.Name)).ToList();
          // The combined message here also requires NLC to be zero. A row with only NLC set falls
          // through to the next branch, which reports its missing price list and unit.
          if (!string.IsNullOrEmpty(data.Product) && (string.IsNullOrEmpty(data.PriceList.Name) && data.Rate == 0 && (string.IsNullOrEmpty(data.Unit.Name))) && (data.NLC == 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "PriceList, Unit and Rate or NLC should not be Empty";
          }
          else if (!(!string.IsNullOrEmpty(data.PriceList.Name) && (data.Rate != 0 || data.NLC != 0)) || string.IsNullOrEmpty(data.Unit.Name))
          {
            if (string.IsNullOrEmpty(data.PriceList.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "PriceList should not be Empty";
            }
            else if (data.Rate == 0 && data.NLC == 0)
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Rate or NLC should be greater than zero.";
            }
            if (string.IsNullOrEmpty(data.Unit.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "Unit should not be Empty";
            }
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importRatesList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with this name";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        if (ListRecordCount <= _viewModel._importProductRatesDataSource.Count)
        {
          // Covers every row: a row without a product is marked when any of price list, rate or
          // NLC is filled.
          if (string.IsNullOrEmpty(data.Product) && (!string.IsNullOrEmpty(data.PriceList.Name) || data.Rate > 0 || data.NLC > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasRatesErrorsCount = hasRatesErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique Taxes to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheTaxes()
    {
      // Recounts hasTaxesErrorsCount and returns the outcome of the last row. Tax class and tax
      // rate are tested by id, so a value counts as chosen only when its id is above zero,
      // whatever its name.
      hasTaxesErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductTaxesData data in _viewModel._importProductTaxesDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          // Duplicates share the product, the EffectiveFrom date, the tax class id and the tax
          // rate id. One product may therefore have several tax rows that differ in date or class.
          List<ImportProductTaxesData> _importTaxesList = _viewModel._importProductTaxesDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())
            && x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.TaxClass.Id.Equals(data.TaxClass.Id) && x.TaxRate.Id.Equals(data.TaxRate.Id)).ToList();
          if (!(data.TaxClass.Id > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Tax Class should not be Empty";
          }
          else if (!(data.TaxRate.Id > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Tax Rate should not be Empty";
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importTaxesList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with the same Effective From";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        // Covers every row: a tax row with a class or a rate chosen but no product is marked.
        if (ListRecordCount <= _viewModel._importProductTaxesDataSource.Count)
        {
          if (string.IsNullOrEmpty(data.Product) && (data.TaxClass.Id > 0 || data.TaxRate.Id > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasTaxesErrorsCount = hasTaxesErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique Preferences to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifythePreferences()
    {
      // Recounts hasPreferencesErrorsCount and returns the outcome of the last row. A product may
      // have only one preferences row, because a second row with the same name gets both rows
      // marked.
      hasPreferencesErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductPreferencesData data in _viewModel._importProductPreferencesDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          List<ImportProductPreferencesData> _importPerList = _viewModel._importProductPreferencesDataSource.Where(x => (x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim()))).ToList();

          // A row that names a product but has every preference field empty or zero (accounts,
          // vendor, units, quantities, rates, MRP and lead days) is marked as having nothing to
          // import.
          if (!string.IsNullOrEmpty(data.Product) && (string.IsNullOrEmpty(data.SalesAccount.BaseData.Name) && string.IsNullOrEmpty(data.PurchaseAccount.BaseData.Name) && string.IsNullOrEmpty(data.SalesUnit.Name) && string.IsNullOrEmpty(data.Vendor.BaseData.Name)
            && string.IsNullOrEmpty(data.PurchaseUnit.Name) && data.SalesQty == 0 && data.PurchaseQty == 0 && data.SalesRate == 0 && data.PurchaseRate == 0 && data.MRP == 0 && data.LeadDays == 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "please fill the fields";
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importPerList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with this name";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        // On the final row the last element is read again by index; here it is the same object as
        // data. It is marked when it has no product but has an account, unit or quantity filled,
        // or an MRP above zero. Vendor, rates and lead days are not tested in this check.
        if (ListRecordCount == _viewModel._importProductPreferencesDataSource.Count)
        {
          ImportProductPreferencesData importFirstPreferencesDataElement = _viewModel._importProductPreferencesDataSource[_viewModel._importProductPreferencesDataSource.Count - 1];
          if (string.IsNullOrEmpty(importFirstPreferencesDataElement.Product) && (!(string.IsNullOrEmpty(importFirstPreferencesDataElement.SalesAccount.BaseData.Name) && string.IsNullOrEmpty(importFirstPreferencesDataElement.PurchaseAccount.BaseData.Name) && string.IsNullOrEmpty(importFirstPreferencesDataElement.SalesUnit.Name)
             && string.IsNullOrEmpty(importFirstPreferencesDataElement.PurchaseUnit.Name) && importFirstPreferencesDataElement.SalesQty <= 0 && importFirstPreferencesDataElement.PurchaseQty <= 0) || importFirstPreferencesDataElement.MRP > 0))
          {
            isSuccess = false;
            importFirstPreferencesDataElement.ErrorLabel = "*";
            importFirstPreferencesDataElement.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasPreferencesErrorsCount = hasPreferencesErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique Attributes to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheAttributes()
    {
      // Recounts hasAttributesErrorsCount and returns the outcome of the last row. As with
      // preferences, each product may appear in only one attributes row.
      hasAttributesErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductAttributesData data in _viewModel._importProductAttributesDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          List<ImportProductAttributesData> _importAttList = _viewModel._importProductAttributesDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();

          // A row that names a product but has all seven attribute names empty (brand, category,
          // sub category, type, sub type, style and variant) is marked.
          if (!string.IsNullOrEmpty(data.Product) && (string.IsNullOrEmpty(data.Brand.Name) && string.IsNullOrEmpty(data.Category.Name) && string.IsNullOrEmpty(data.SubCategory.Name)
            && string.IsNullOrEmpty(data.Type.Name) && string.IsNullOrEmpty(data.SubType.Name) && string.IsNullOrEmpty(data.Style.Name) && string.IsNullOrEmpty(data.Variant.Name)))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "please fill the fields";
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importAttList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with this name";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        // The final row is marked when it has no product but any attribute name is filled. Variant
        // is tested separately, but with the same effect.
        if (ListRecordCount == _viewModel._importProductAttributesDataSource.Count)
        {
          ImportProductAttributesData importFirstAttributesDataElement = _viewModel._importProductAttributesDataSource[_viewModel._importProductAttributesDataSource.Count - 1];
          if (string.IsNullOrEmpty(importFirstAttributesDataElement.Product) && (!(string.IsNullOrEmpty(importFirstAttributesDataElement.Brand.Name) && string.IsNullOrEmpty(importFirstAttributesDataElement.Category.Name) && string.IsNullOrEmpty(importFirstAttributesDataElement.SubCategory.Name)
             && string.IsNullOrEmpty(importFirstAttributesDataElement.Type.Name) && string.IsNullOrEmpty(importFirstAttributesDataElement.SubType.Name) && string.IsNullOrEmpty(importFirstAttributesDataElement.Style.Name)) || !string.IsNullOrEmpty(importFirstAttributesDataElement.Variant.Name)))
          {
            isSuccess = false;
            importFirstAttributesDataElement.ErrorLabel = "*";
            importFirstAttributesDataElement.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasAttributesErrorsCount = hasAttributesErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique AlternativeUnits to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheAlternativeUnits()
    {
      // Recounts hasAlternativeUnitsErrorsCount and returns the outcome of the last row. A product
      // may have several alternative units, but each unit name only once per product.
      hasAlternativeUnitsErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductAlternativeUnitsData data in _viewModel._importProductAlternativeUnitsDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          List<ImportProductAlternativeUnitsData> _importAltList = _viewModel._importProductAlternativeUnitsDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim()) && x.AlternativeUnit.Name.Equals(data.AlternativeUnit.Name)).ToList();

          // When both are missing, one combined message is set; otherwise the first missing one of
          // AlternativeUnit and ConversionFactor is reported. A ConversionFactor counts as missing
          // only when it is exactly zero.
          if (!string.IsNullOrEmpty(data.Product) && (string.IsNullOrEmpty(data.AlternativeUnit.Name) && data.ConversionFactor == 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "AlternativeUnit and ConversionFactor should not be Empty";
          }
          else if (string.IsNullOrEmpty(data.AlternativeUnit.Name) || data.ConversionFactor == 0)
          {
            if (string.IsNullOrEmpty(data.AlternativeUnit.Name))
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "AlternativeUnit should not be Empty";
            }
            else if (data.ConversionFactor == 0)
            {
              isSuccess = false;
              data.ErrorLabel = "*";
              data.ToolTip = "ConversionFactor should not be Empty";
            }
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importAltList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with the same AlternativeUnit ";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        // Covers every row: a row with a unit or a positive conversion factor but no product is
        // marked.
        if (ListRecordCount <= _viewModel._importProductAlternativeUnitsDataSource.Count)
        {
          if (string.IsNullOrEmpty(data.Product) && (!string.IsNullOrEmpty(data.AlternativeUnit.Name) || data.ConversionFactor > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasAlternativeUnitsErrorsCount = hasAlternativeUnitsErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// TO Verify the Unique Reorder to proceed further in DataGrid
    /// </summary>
    /// <returns></returns>
    bool VerifytheReorder()
    {
      // Recounts hasReorderErrorsCount and returns the outcome of the last row. Duplicates are
      // judged by product name alone, so one product cannot have reorder rows for two branches or
      // two locations in the same import.
      hasReorderErrorsCount = 0;
      bool isSuccess = true;
      int ListRecordCount = 1;

      foreach (ImportProductReorderData data in _viewModel._importProductReorderDataSource)
      {
        if (!string.IsNullOrEmpty(data.Product))
        {
          List<CommonMstData> _existingProdList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(data.Product.ToLower().Trim())).ToList();
          List<ItemMstData> _existingProdSearchList = new ListHelper().ProductsListLoadingForSearch(data.Product);
          List<ImportProductMstData> _importProdList = _viewModel._importProductMstDataSource.Where(x => x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();
          List<ImportProductReorderData> _importRetList = _viewModel._importProductReorderDataSource.Where(x => x.Product != null && x.Product.ToLower().Trim().Equals(data.Product.ToLower().Trim())).ToList();

          // Branch, location and a non-zero reorder level are required, tested in that order.
          // Branch and location count as chosen only when their ids are above zero.
          if (!(data.Branch.BaseData.Id > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Branch should not be Empty";
          }
          else if (!(data.Location.Id > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Location should not be Empty";
          }
          else if (data.ReorderLevel == 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Reorder Level should not be Zero";
          }
          else if ((_existingProdList != null && _existingProdList.Count <= 0) && (_existingProdSearchList != null && _existingProdSearchList.Count <= 0) && _importProdList.Count <= 0)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Master doesnot exist with this name";
          }
          else if (_importRetList.Count > 1)
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Duplicate Master exists with the same Reorder";
          }
          else
          {
            isSuccess = true;
            data.ErrorLabel = "";
            data.ToolTip = "";
          }
        }
        else
        {
          isSuccess = false;
        }
        if (ListRecordCount <= _viewModel._importProductReorderDataSource.Count)
        {
          // Covers every row: a row without a product is marked when any of branch, location,
          // reorder level or min level is set, or when max level is above zero.
          if (string.IsNullOrEmpty(data.Product) && (!(data.Branch.BaseData.Id <= 0 && data.Location.Id <= 0 && data.ReorderLevel <= 0 && data.MinLevel <= 0) || data.MaxLevel > 0))
          {
            isSuccess = false;
            data.ErrorLabel = "*";
            data.ToolTip = "Product should not be Empty";
          }
        }
        if (data.ErrorLabel == "*")
        {
          hasReorderErrorsCount = hasReorderErrorsCount + 1;
        }
        ListRecordCount = ListRecordCount + 1;
      }
      return isSuccess;
    }

    /// <summary>
    /// To Generate/Process importing from Excel Process when clicking Import from excel from Ribbon's Home Tab
    /// </summary>
    void ImportFromExcelProcess()
    {
      // An empty path leaves everything as it was. Otherwise all grids and counters are cleared
      // before the workbook is read, so grids whose sheet is absent stay as ClearAllControls left
      // them.
      try
      {
        string filePath = ih.OpenDialogBox();
        if (!string.IsNullOrEmpty(filePath))
        {
          ClearAllControls();
          // Excel is started through COM interop, and the workbook is opened with Type.Missing for
          // each optional parameter of Workbooks.Open.
          Microsoft.Office.Interop.Excel.Application excelapp = new Microsoft.Office.Interop.Excel.Application();
          Workbook workbook = excelapp.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
          var worksheets = workbook.Worksheets;
          // Sheets are matched by exact, case-sensitive name, and any other sheet is skipped. Each
          // matched sheet is read through its UsedRange by the loader for that grid.
          foreach (Worksheet sheet in worksheets)
          {
            Worksheet worksheet;
            switch (sheet.Name)
            {
              case "Products":
                worksheet = (Worksheet)workbook.Sheets["Products"];
                var xlRangeMaster = worksheet.UsedRange;
                GetProductMasterData(xlRangeMaster);
                break;
              case "Rates":
                worksheet = (Worksheet)workbook.Sheets["Rates"];
                var xlRangeRates = worksheet.UsedRange;
                GetProductRatesData(xlRangeRates);
                break;
              case "Taxes":
                worksheet = (Worksheet)workbook.Sheets["Taxes"];
                var xlRangeTaxes = worksheet.UsedRange;
                GetProductTaxesData(xlRangeTaxes);
                break;
              case "Alternative Units":
                worksheet = (Worksheet)workbook.Sheets["Alternative Units"];
                var xlRangeAlt = worksheet.UsedRange;
                GetProductAlternativeUnitsData(xlRangeAlt);
                break;
              case "Preferences":
                worksheet = (Worksheet)workbook.Sheets["Preferences"];
                var xlRangePreferences = worksheet.UsedRange;
                GetProductPreferencesData(xlRangePreferences);
                break;
              case "Attributes":
                worksheet = (Worksheet)workbook.Sheets["Attributes"];
                var xlRangeAttr = worksheet.UsedRange;
                GetProductAttributeData(xlRangeAttr);
                break;
              case "Reorder":
                worksheet = (Worksheet)workbook.Sheets["Reorder"];
                var xlRangeRet = worksheet.UsedRange;
                GetProductReorderData(xlRangeRet);
                break;
            }
          }
          // Close(true) passes SaveChanges as true, so the workbook is saved on close before Excel
          // quits.
          workbook.Close(true);
          excelapp.Quit();
        }
      }
      catch (Exception ex)
      {
        // Any error while opening or reading is shown to the user as a message. The catch block
        // returns normally, so Browse goes on to run its checks.
        msh.MessageBox(MessageType.Error, ex.Message);
      }
    }


    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductMasterData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Clears the grid, then finds each column by its header text through the import helper. Only
      // Product, BaseUnit and Group are required; any other missing column gives whatever the
      // helper returns for a missing index.
      _viewModel._importProductMstDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PRGroupCol = ih.GetColumnIndex(range, "Group");
      int PRBaseUnitCol = ih.GetColumnIndex(range, "BaseUnit");
      int PRWeightCol = ih.GetColumnIndex(range, "Weight");
      int PREdmCol = ih.GetColumnIndex(range, "EDM Rate");
      int PRBarCodeTypeCol = ih.GetColumnIndex(range, "Barcode Type");
      int PRCodeCol = ih.GetColumnIndex(range, "Code");
      int PRDescriptionCol = ih.GetColumnIndex(range, "Description");
      int PRAliasCol = ih.GetColumnIndex(range, "Alias");
      int PREANCol = ih.GetColumnIndex(range, "EAN");
      int PRPLUCol = ih.GetColumnIndex(range, "PLU");
      int PRIsInventoryCol = ih.GetColumnIndex(range, "IsNonInventory");
      int PRHSNCol = ih.GetColumnIndex(range, "HSN");
      int PRConsignmentNoCol = ih.GetColumnIndex(range, "Cnsgmt No");
      int PRStyleNoCol = ih.GetColumnIndex(range, "Style No");
      int PRExpiryDateCol = ih.GetColumnIndex(range, "Expiry Date");
      int PRMRPCol = ih.GetColumnIndex(range, "MRP");
      int PRPRateCol = ih.GetColumnIndex(range, " PRate");
      int PRSalesRateCol = ih.GetColumnIndex(range, "Sale Rate");
      int PRMarginPercentageCol = ih.GetColumnIndex(range, "Margin %");

      // If a required column is missing, no row is read, but the blank row at the end is still
      // added.
      if (ih.validColumn(PRPrdtNameCol, "Product") && ih.validColumn(PRBaseUnitCol, "BaseUnit") && ih.validColumn(PRGroupCol, "Group"))
      {
        // Row 1 of the used range is the header row, so data starts at row 2 and runs to the last
        // used row. For a used range of 11 rows, rows 2 to 11 give 10 products.
        for (int ProductRowCount = 2; ProductRowCount <= range.Rows.Count; ProductRowCount++)
        {
          ImportProductMstData _productImportProductDataElement = new ImportProductMstData();
          _productImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, ProductRowCount, PRPrdtNameCol);
          // Group, base unit and barcode type are looked up through the helper in the view model
          // lists that also feed the grid's combo columns.
          _productImportProductDataElement.Group = ih.GetMstTypeWithColumnIndexChecking(range, ProductRowCount, PRGroupCol, this._viewModel.AllGroupList);
          _productImportProductDataElement.BaseUnit = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRBaseUnitCol, this._viewModel.BaseUnitList);
          _productImportProductDataElement.Weight = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PRWeightCol);
          _productImportProductDataElement.EDMRate = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PREdmCol);
          _productImportProductDataElement.SerialNoType = ih.GetMstSerialNumberTypeWithColumnIndexChecking(range, ProductRowCount, PRBarCodeTypeCol, this._viewModel.IsSerialNoProductList);
          _productImportProductDataElement.Code = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRCodeCol);
          _productImportProductDataElement.Description = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRDescriptionCol);
          _productImportProductDataElement.Alias = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRAliasCol);
          _productImportProductDataElement.EAN = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PREANCol);
          _productImportProductDataElement.PLU = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRPLUCol);
          _productImportProductDataElement.IsNonInventory = ih.GetIntegerValueWithColumnIndexChecking(range, ProductRowCount, PRIsInventoryCol);
          _productImportProductDataElement.HSN = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRHSNCol);
          _productImportProductDataElement.ConsignmentNo = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRConsignmentNoCol);
          _productImportProductDataElement.StyleNo = ih.GetStringValuesWithColumnIndexChecking(range, ProductRowCount, PRStyleNoCol);
          _productImportProductDataElement.ExpiryDate = ih.GetExpiryDateValueWithColumnIndexChecking(range, ProductRowCount, PRExpiryDateCol);
          _productImportProductDataElement.MRP = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PRMRPCol);
          _productImportProductDataElement.PRate = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PRPRateCol);
          _productImportProductDataElement.SalesRate = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PRSalesRateCol);
          _productImportProductDataElement.MarginPercentage = ih.GetDecimalValueWithColumnIndexChecking(range, ProductRowCount, PRMarginPercentageCol);
          this._viewModel._importProductMstDataSource.Add(_productImportProductDataElement);
          // Each row is also appended to _importProductMstDataList, which this method does not
          // clear.
          this._importProductMstDataList.Add(_productImportProductDataElement);
        }
      }
      this._viewModel._importProductMstDataSource.Add(new ImportProductMstData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductRatesData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Product, Effective From, Price List and Rate are the required headers. Unit is looked up
      // but not required here, although VerifytheRates marks rows that have no unit.
      _viewModel._importProductRatesDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PREffectiveFromCol = ih.GetColumnIndex(range, "Effective From");
      int PRPriceListCol = ih.GetColumnIndex(range, "Price List");
      int PRUnitCol = ih.GetColumnIndex(range, "Unit");
      int PRRateCol = ih.GetColumnIndex(range, "Rate");
      int PRMaxRateCol = ih.GetColumnIndex(range, "Max Rate");
      int PRMinRateCol = ih.GetColumnIndex(range, "Min Rate");
      int PRNLCCol = ih.GetColumnIndex(range, "NLC");
      int PRMRPCol = ih.GetColumnIndex(range, "MRP");
      int PRDiscountRateCol = ih.GetColumnIndex(range, "Discount Rate");
      int PRDiscountCol = ih.GetColumnIndex(range, "Discount");
      if (ih.validColumn(PRPrdtNameCol, "Product") && ih.validColumn(PREffectiveFromCol, "Effective From") && ih.validColumn(PRPriceListCol, "Price List") && ih.validColumn(PRRateCol, "Rate"))
      {
        for (int RatesRowCount = 2; RatesRowCount <= range.Rows.Count; RatesRowCount++)
        {
          ImportProductRatesData _rtsImportProductDataElement = new ImportProductRatesData();
          _rtsImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, RatesRowCount, PRPrdtNameCol);
          _rtsImportProductDataElement.EffectiveFrom = ih.GetDateValueWithColumnIndexChecking(range, RatesRowCount, PREffectiveFromCol);
          _rtsImportProductDataElement.PriceList = ih.GetCommonMstDataWithColumnIndexChecking(range, RatesRowCount, PRPriceListCol, this._viewModel.PriceListList);
          _rtsImportProductDataElement.Unit = ih.GetCommonMstDataWithColumnIndexChecking(range, RatesRowCount, PRUnitCol, this._viewModel.UnitList);
          _rtsImportProductDataElement.Rate = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRRateCol);
          _rtsImportProductDataElement.MinRate = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRMinRateCol);
          _rtsImportProductDataElement.MaxRate = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRMaxRateCol);
          _rtsImportProductDataElement.NLC = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRNLCCol);
          _rtsImportProductDataElement.MRP = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRMRPCol);
          _rtsImportProductDataElement.DiscRate = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRDiscountRateCol);
          _rtsImportProductDataElement.Disc = ih.GetDecimalValueWithColumnIndexChecking(range, RatesRowCount, PRDiscountCol);
          this._viewModel._importProductRatesDataSource.Add(_rtsImportProductDataElement);
        }
      }
      this._viewModel._importProductRatesDataSource.Add(new ImportProductRatesData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductTaxesData(Microsoft.Office.Interop.Excel.Range range)
    {
      // All four columns are required. Tax class and tax rate names are looked up in TaxClassList
      // and TaxRateList.
      _viewModel._importProductTaxesDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PREffectiveFromCol = ih.GetColumnIndex(range, "Effective From");
      int PRTaxClassCol = ih.GetColumnIndex(range, "Tax Class");
      int PRTaxRateCol = ih.GetColumnIndex(range, "Tax Rate");
      if (ih.validColumn(PRPrdtNameCol, "Product") && ih.validColumn(PREffectiveFromCol, "Effective From") && ih.validColumn(PRTaxClassCol, "Tax Class") && ih.validColumn(PRTaxRateCol, "Tax Rate"))
      {
        for (int TaxesRowCount = 2; TaxesRowCount <= range.Rows.Count; TaxesRowCount++)
        {
          ImportProductTaxesData _tsImportProductDataElement = new ImportProductTaxesData();
          _tsImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, TaxesRowCount, PRPrdtNameCol);
          _tsImportProductDataElement.EffectiveFrom = ih.GetDateValueWithColumnIndexChecking(range, TaxesRowCount, PREffectiveFromCol);
          _tsImportProductDataElement.TaxClass = ih.GetCommonMstDataWithColumnIndexChecking(range, TaxesRowCount, PRTaxClassCol, this._viewModel.TaxClassList);
          _tsImportProductDataElement.TaxRate = ih.GetCommonMstDataWithColumnIndexChecking(range, TaxesRowCount, PRTaxRateCol, this._viewModel.TaxRateList);
          this._viewModel._importProductTaxesDataSource.Add(_tsImportProductDataElement);
        }
      }
      this._viewModel._importProductTaxesDataSource.Add(new ImportProductTaxesData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductAlternativeUnitsData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Product, Alternative Unit and CF are required. Barcode is optional and is read the same
      // way as the product name.
      _viewModel._importProductAlternativeUnitsDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PRAlternativeUnitCol = ih.GetColumnIndex(range, "Alternative Unit");
      int PRCFCol = ih.GetColumnIndex(range, "CF");
      int PRBarcodeCol = ih.GetColumnIndex(range, "Barcode");

      if (ih.validColumn(PRPrdtNameCol, "Product") && ih.validColumn(PRAlternativeUnitCol, "Alternative Unit") && ih.validColumn(PRCFCol, "CF"))
      {
        for (int AltRowCount = 2; AltRowCount <= range.Rows.Count; AltRowCount++)
        {
          ImportProductAlternativeUnitsData _AltImportProductDataElement = new ImportProductAlternativeUnitsData();
          _AltImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, AltRowCount, PRPrdtNameCol);
          _AltImportProductDataElement.AlternativeUnit = ih.GetCommonMstDataWithColumnIndexChecking(range, AltRowCount, PRAlternativeUnitCol, this._viewModel.AlternativeUnitList);
          _AltImportProductDataElement.ConversionFactor = ih.GetDecimalValueWithColumnIndexChecking(range, AltRowCount, PRCFCol);
          _AltImportProductDataElement.Barcode = ih.GetEmptyStringDataFromExcellByColumnIndex(range, AltRowCount, PRBarcodeCol);
          this._viewModel._importProductAlternativeUnitsDataSource.Add(_AltImportProductDataElement);
        }
      }
      this._viewModel._importProductAlternativeUnitsDataSource.Add(new ImportProductAlternativeUnitsData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductPreferencesData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Only Product is required. Accounts and vendor are read as party entries, and units as
      // common entries.
      _viewModel._importProductPreferencesDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PRSalesAccountCol = ih.GetColumnIndex(range, "Sales Account");
      int PRPurchaseAccountCol = ih.GetColumnIndex(range, "Purchase Account");
      int PRVendorCol = ih.GetColumnIndex(range, "Vendor");
      int PRLeaddaysCol = ih.GetColumnIndex(range, "Lead Days");
      int PRSalesUnitCol = ih.GetColumnIndex(range, "Sales Unit");
      int PRPurchaseUnitCol = ih.GetColumnIndex(range, "Purchase Unit");
      int PRSalesQtyCol = ih.GetColumnIndex(range, "Sales Qty");
      int PRPurchaseQtyCol = ih.GetColumnIndex(range, "Purchase Qty");
      int PRSalesRateCol = ih.GetColumnIndex(range, "Sales Rate");
      int PRPurchaseRateCol = ih.GetColumnIndex(range, "Purchase Rate");
      int PRMRPCol = ih.GetColumnIndex(range, "MRP");
      if (ih.validColumn(PRPrdtNameCol, "Product"))
      {
        for (int PerRowCount = 2; PerRowCount <= range.Rows.Count; PerRowCount++)
        {
          ImportProductPreferencesData _perImportProductDataElement = new ImportProductPreferencesData();
          _perImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, PerRowCount, PRPrdtNameCol);
          _perImportProductDataElement.SalesAccount = ih.GetPartyMstDataWithColumnIndexChecking(range, PerRowCount, PRSalesAccountCol, this._viewModel.SalesAccountList);
          _perImportProductDataElement.PurchaseAccount = ih.GetPartyMstDataWithColumnIndexChecking(range, PerRowCount, PRPurchaseAccountCol, this._viewModel.PurchaseAccountList);
          _perImportProductDataElement.SalesUnit = ih.GetCommonMstDataWithColumnIndexChecking(range, PerRowCount, PRSalesUnitCol, this._viewModel.SalesUnitList);
          _perImportProductDataElement.PurchaseUnit = ih.GetCommonMstDataWithColumnIndexChecking(range, PerRowCount, PRPurchaseUnitCol, this._viewModel.PurchaseUnitList);
          _perImportProductDataElement.Vendor = ih.GetPartyMstDataWithColumnIndexChecking(range, PerRowCount, PRVendorCol, this._viewModel.VendorList);
          _perImportProductDataElement.LeadDays = ih.GetIntegerValueWithColumnIndexChecking(range, PerRowCount, PRLeaddaysCol);
          _perImportProductDataElement.SalesQty = ih.GetDecimalValueWithColumnIndexChecking(range, PerRowCount, PRSalesQtyCol);
          _perImportProductDataElement.PurchaseQty = ih.GetDecimalValueWithColumnIndexChecking(range, PerRowCount, PRPurchaseQtyCol);
          _perImportProductDataElement.SalesRate = ih.GetDecimalValueWithColumnIndexChecking(range, PerRowCount, PRSalesRateCol);
          _perImportProductDataElement.PurchaseRate = ih.GetDecimalValueWithColumnIndexChecking(range, PerRowCount, PRPurchaseRateCol);
          _perImportProductDataElement.MRP = ih.GetDecimalValueWithColumnIndexChecking(range, PerRowCount, PRMRPCol);
          this._viewModel._importProductPreferencesDataSource.Add(_perImportProductDataElement);
        }
      }
      this._viewModel._importProductPreferencesDataSource.Add(new ImportProductPreferencesData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductAttributeData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Only Product is required. Each attribute column is looked up in its own view model list.
      _viewModel._importProductAttributesDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PRBrandCol = ih.GetColumnIndex(range, "Brand");
      int PRCategoryCol = ih.GetColumnIndex(range, "Category");
      int PRSubCategoryCol = ih.GetColumnIndex(range, "Sub Category");
      int PRTypeCol = ih.GetColumnIndex(range, "Type");
      int PRSubTypeCol = ih.GetColumnIndex(range, "Sub Type");
      int PRStyleCol = ih.GetColumnIndex(range, "Style");
      int PRVariantCol = ih.GetColumnIndex(range, "Variant");

      if (ih.validColumn(PRPrdtNameCol, "Product"))
      {
        for (int ProductRowCount = 2; ProductRowCount <= range.Rows.Count; ProductRowCount++)
        {
          ImportProductAttributesData _prdtImportProductDataElement = new ImportProductAttributesData();
          _prdtImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, ProductRowCount, PRPrdtNameCol);
          _prdtImportProductDataElement.Brand = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRBrandCol, this._viewModel.BrandList);
          _prdtImportProductDataElement.Category = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRCategoryCol, this._viewModel.CategoryList);
          _prdtImportProductDataElement.SubCategory = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRSubCategoryCol, this._viewModel.SubCategoryList);
          _prdtImportProductDataElement.Type = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRTypeCol, this._viewModel.TypeList);
          _prdtImportProductDataElement.SubType = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRSubTypeCol, this._viewModel.SubTypeList);
          _prdtImportProductDataElement.Style = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRStyleCol, this._viewModel.StyleList);
          _prdtImportProductDataElement.Variant = ih.GetCommonMstDataWithColumnIndexChecking(range, ProductRowCount, PRVariantCol, this._viewModel.VariantList);
          this._viewModel._importProductAttributesDataSource.Add(_prdtImportProductDataElement);
        }
      }
      this._viewModel._importProductAttributesDataSource.Add(new ImportProductAttributesData());
    }

    /// <summary>
    /// To Assign the Excel data to the ViewModel properties by Excel worksheet point of view
    /// </summary>
    /// <param name="range"></param>
    void GetProductReorderData(Microsoft.Office.Interop.Excel.Range range)
    {
      // Product, Branch, Location and Reorder Level are required; Min Level and Max Level are
      // optional.
      _viewModel._importProductReorderDataSource.Clear();
      int PRPrdtNameCol = ih.GetColumnIndex(range, "Product");
      int PRBranchCol = ih.GetColumnIndex(range, "Branch");
      int PRLocationCol = ih.GetColumnIndex(range, "Location");
      int PRReorderLevelCol = ih.GetColumnIndex(range, "Reorder Level");
      int PRMinLevelCol = ih.GetColumnIndex(range, "Min Level");
      int PRMaxLevelCol = ih.GetColumnIndex(range, "Max Level");

      if (ih.validColumn(PRPrdtNameCol, "Product") && ih.validColumn(PRBranchCol, "Branch") && ih.validColumn(PRLocationCol, "Location") && ih.validColumn(PRReorderLevelCol, "Reorder Level"))
      {
        for (int ReorderRowCount = 2; ReorderRowCount <= range.Rows.Count; ReorderRowCount++)
        {
          ImportProductReorderData _retImportProductDataElement = new ImportProductReorderData();
          _retImportProductDataElement.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, ReorderRowCount, PRPrdtNameCol);
          _retImportProductDataElement.Branch = ih.GetPartyMstDataWithColumnIndexChecking(range, ReorderRowCount, PRBranchCol, this._viewModel.BranchList);
          _retImportProductDataElement.Location = ih.GetCommonMstDataWithColumnIndexChecking(range, ReorderRowCount, PRLocationCol, this._viewModel.LocationList);
          _retImportProductDataElement.ReorderLevel = ih.GetDecimalValueWithColumnIndexChecking(range, ReorderRowCount, PRReorderLevelCol);
          _retImportProductDataElement.MinLevel = ih.GetDecimalValueWithColumnIndexChecking(range, ReorderRowCount, PRMinLevelCol);
          _retImportProductDataElement.MaxLevel = ih.GetDecimalValueWithColumnIndexChecking(range, ReorderRowCount, PRMaxLevelCol);
          this._viewModel._importProductReorderDataSource.Add(_retImportProductDataElement);
        }
      }
      this._viewModel._importProductReorderDataSource.Add(new ImportProductReorderData());
    }

    /// <summary>
    /// Getting and setting the Import Master Property for IBaseMaster
    /// </summary>
    public int MasterTypeId { get; set; }

    /// <summary>
    /// Getting and setting the Import Master Property for IBaseMaster
    /// </summary>
    public string MasterTypeName { get; set; }

    /// <summary>
    /// Method for the Saving Master data
    /// </summary>
    /// <returns></returns>
    public int SaveMaster()
    {
      // Saving requires an earlier successful ValidateMaster. The rates/taxes and product-code
      // checks run first because they can add to hasProductErrorsCount; after that, all eight
      // counters must be zero.
      if (isValidationDone == true)
      {
        DoNotCreateProductMasterWithoutRatesAndTaxes();
        if (hasProductErrorsCount == 0 && hasRatesErrorsCount == 0 && hasTaxesErrorsCount == 0 && hasPreferencesErrorsCount == 0 && hasAttributesErrorsCount == 0 && hasAlternativeUnitsErrorsCount == 0 && hasReorderErrorsCount == 0 && hasCodeErrorsCount == 0)
        {
          SavingDataProcess();
        }
        else
        {
          msh.MessageBox(MessageType.Confirmation, "Please correct the Errors and Click Save Button");
        }
      }
      else
      {
        msh.MessageBox(MessageType.Confirmation, "Please Do Validate before Saving.");
      }
      // Returns 1 whatever happened; the outcome is reported only through message boxes.
      return 1;
    }

    private void DoNotCreateProductMasterWithoutRatesAndTaxes()
    {
      // With DoNotCreateProductMasterWithoutRatesAndTaxes on, every master row needs at least one
      // rates row and one taxes row with exactly the same product name. This comparison is
      // case-sensitive, unlike the Verify methods, so "Rice" and "rice" do not match.
      if (LoginUserOptions.DoNotCreateProductMasterWithoutRatesAndTaxes)
      {
        foreach (ImportProductMstData _data in _viewModel._importProductMstDataSource)
        {
          List<ImportProductRatesData> _importRatesList = _viewModel._importProductRatesDataSource.Where(x => x.Product.Equals(_data.Product)).ToList();
          List<ImportProductTaxesData> _importTaxesList = _viewModel._importProductTaxesDataSource.Where(x => x.Product.Equals(_data.Product)).ToList();

          if ((_importRatesList != null && _importRatesList.Count <= 0) || (_importTaxesList != null && _importTaxesList.Count <= 0))
          {
            hasProductErrorsCount = hasProductErrorsCount + 1;
            _data.ToolTip = "Please enter Rates and Taxes for the Products";
            _data.ErrorLabel = "*";
          }
          else if (_data.ToolTip == "Please enter Rates and Taxes for the Products" && _data.ErrorLabel == "*")
          {
            // A row that this same check marked earlier is cleared, and the counter reduced, once
            // its rates and taxes exist. Rows marked for other reasons keep their mark, because
            // only this exact tooltip is undone.
            _data.ToolTip = "";
            _data.ErrorLabel = "";
            hasProductErrorsCount = hasProductErrorsCount - 1;
          }
        }
      }
      // With EnableAutoGenerationOfProductCode on, each row that has a product and a code sends
      // the code to spActionMstBarCodePLU. A reply of exactly "1" marks the row and adds one to
      // the counter.
      if (LoginUserOptions.EnableAutoGenerationOfProductCode)
      {
        foreach (ImportProductMstData _data in _viewModel._importProductMstDataSource)
        {
          if (!string.IsNullOrEmpty(_data.Product) && !string.IsNullOrEmpty(_data.Code))
          {
            XElement xeRoot1 = new XElement("Mst", new XAttribute("EditMode", 0));

            XElement xeRootData1 = new XElement("MstData", new XAttribute("Barcode", _data.Code));

            xeRoot1.Add(xeRootData1);

            string result1 = dch.GetResultFromDataBase(SPName.spActionMstBarCodePLU.ToString(), xeRoot1, TransType.GetCodeOrBarcode.ToString());

            if (result1 == "1")
            {
              hasProductErrorsCount = hasProductErrorsCount + 1;
              _data.ToolTip = "Already code or barcode exist.";
              _data.ErrorLabel = "*";
            }
          }
        }
      }
    }

    /// <summary>
    /// Method for saving data and to show the Message from DB to the UI.
    /// </summary>
    public void SavingDataProcess()
    {
      // A new master id from the configuration helper is stored on the view model's current master
      // record before the XML is built.
      _viewModel._importProductMstData.MstId = new GarlaRex.Helpers.ConfigurationHelper().GetMasterId();

      // With EnableSM, PLU codes are filled in and checked against the database before the data is
      // serialised, so the generated codes are part of the XML that is sent.
      if (TalleTor.Constants.LoginUserOptions.EnableSM)
      {
        BarcodeValidation();
      }

      // Saving happens only when some grid has more than one row. The loaders and delete handlers
      // leave a blank row at the end, so a single row in every grid is treated as nothing to
      // import.
      if ((this._viewModel._importProductMstDataSource.Count > 1) || (this._viewModel._importProductRatesDataSource.Count > 1) || (this._viewModel._importProductTaxesDataSource.Count > 1) || (this._viewModel._importProductPreferencesDataSource.Count > 1)
        || ((this._viewModel._importProductAttributesDataSource.Count > 1) || (this._viewModel._importProductAlternativeUnitsDataSource.Count > 1)) || (this._viewModel._importProductReorderDataSource.Count > 1))
      {
        XElement xeRoot = _viewModel.GetImportingProductsData();

        // When PLU numbers were issued, an element built from the highest one is added to the
        // request.
        if (this.barcodeInstNo > 0)
        {
          XElement existingPlu = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(this.barcodeInstNo);
          xeRoot.Add(existingPlu);
        }

        string result = dch.GetResultFromDataBase(SPName.spActionMstImportItemsAndRelated.ToString(), xeRoot, TransType.ImportProduct.ToString());

        // An empty reply from the procedure means success, and the screen is cleared. Otherwise
        // the reply text is searched for SQL Server constraint messages to choose the message
        // shown; any other text gets a generic prompt.
        if (string.IsNullOrEmpty(result))
        {
          msh.MessageBox(MessageType.Confirmation, "Products Created successfully.");
          this.ClearAllControls();
        }
        else if (result.Contains("Violation of UNIQUE KEY constraint"))
        {
          msh.MessageBox(MessageType.Confirmation, "Given Name already exists. Please change the Name.");
        }
        else if (result.Contains("Violation of PRIMARY KEY constraint"))
        {
        }
        else
        {
          msh.MessageBox(MessageType.Confirmation, "Import Valid Data.");
        }

      }

    }

    /// <summary>
    /// To Clear all the controls
    /// </summary>
    public void ClearAllControls()
    {
      // Resets the view model data and unlocks the master grid that ValidateMaster made read-only.
      // Seven counters are set to zero; hasCodeErrorsCount and barcodeInstNo keep their values.
      this._viewModel.ClearingValues();

      isValidationDone = false;
      this.dgMaster.IsReadOnly = false;
      this.hasProductErrorsCount = 0;
      this.hasRatesErrorsCount = 0;
      this.hasTaxesErrorsCount = 0;
      this.hasPreferencesErrorsCount = 0;
      this.hasAttributesErrorsCount = 0;
      this.hasAlternativeUnitsErrorsCount = 0;
      this.hasReorderErrorsCount = 0;
    }

    /// <summary>
    /// DataGrid Attributes RNo MouseLeftButtonUp click event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgclAttributesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {

    }

    /// <summary>
    /// Method for Browse the Excel sheet
    /// </summary>
    public void Browse()
    {
      // Loads the workbook and then runs every grid's checks, so errors are shown right after
      // import. The checks run even when the import failed or no file was chosen, and their return
      // values are ignored; ValidateMaster and SaveMaster use the counters they set.
      ImportFromExcelProcess();
      VerifytheProduct();
      CodeValidationNew();
      // The rates check follows the same option as dgRates_RowEditEnding, so imported rows and
      // typed rows are judged by the same rules.
      if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
      {
        VerifytheRatesForAutoWhenLCFunctionalityInJIEnabled();
      }
      else
      {
        VerifytheRates();
      }
      VerifytheTaxes();
      VerifythePreferences();
      VerifytheAttributes();
      VerifytheAlternativeUnits();
      VerifytheReorder();
      
    }

    /// <summary>
    /// Method to Validate the Master items in the DataGrid
    /// </summary>
    /// <returns></returns>
    public bool ValidateMaster()
    {
      // Rows whose product is an empty string are removed first so they are not judged, for
      // example a blank row at the end when its Product is an empty string. One blank row is added
      // back after the checks.
      bool isSucccess = true;
      List<ImportProductMstData> emptyRows = _viewModel._importProductMstDataSource.Where(x => x.Product.Equals(string.Empty)).ToList();
      if (emptyRows != null && emptyRows.Count > 0)
      {
        foreach (ImportProductMstData emptyrow in emptyRows)
        {
          _viewModel._importProductMstDataSource.Remove(emptyrow);
        }
      }
      // Only the master grid is checked again here. The other grids keep the counters from their
      // last checks, and SaveMaster still requires those counters to be zero.
      VerifytheProduct();
      CodeValidationNew();
      _viewModel._importProductMstDataSource.Add(new ImportProductMstData());
      if (hasProductErrorsCount > 0 || hasCodeErrorsCount > 0)
      {
        isSucccess = false;
        msh.MessageBox(MessageType.Confirmation, "Errors are there, Please Resolve it before saving.");
      }
      else
      {
        // On success the master grid becomes read-only until ClearAllControls, so the validated
        // rows cannot be changed before saving.
        isValidationDone = true;
        this.dgMaster.IsReadOnly = true;
        msh.MessageBox(MessageType.Confirmation, "Successfully Validated.");
      }
      return isSucccess;
    }

    /// <summary>
    /// Method to Generate Sample File
    /// </summary>
    /// <returns></returns>
    public bool GenerateSampleFile()
    {
      // Gives productsTabControl and the name "Products" to the sample-file helper, and returns
      // true in every case.
      GarlaRex.Helpers.GenerateSampleFile gs = new GarlaRex.Helpers.GenerateSampleFile();
      gs.GenerateMastersSampleFile(productsTabControl, "Products");
      return true;
    }

    private void comboGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Typing in a group combo is handled by the configuration helper, using the view model's
      // GroupList.
      ch.ProductGroupComboBox_PreviewTextInput(sender as System.Windows.Controls.ComboBox, e, _viewModel.GroupList, text);
    }

    private void comboGroup_Loaded(object sender, RoutedEventArgs e)
    {
      // Runs only after the constructor has raised constructorOpen, and only while
      // ProductComboBox.accoountWindowOpened is false. It focuses the combo, then has the helper
      // load the group list for the row's current Group. The row is taken from the combo's
      // DataContext, so the combo must sit in a master-grid row.
      if (constructorOpen && !ProductComboBox.accoountWindowOpened)
      {
        (sender as System.Windows.Controls.ComboBox).Focus();
        System.Windows.Controls.ComboBox rCombo = sender as System.Windows.Controls.ComboBox;
        ImportProductMstData item = rCombo.DataContext as ImportProductMstData;
        ch.GetProductGroupsListInProductLoadedEvent(rCombo, item.Group, _viewModel.GroupList);
      }
    }

    /// <summary>
    /// To Resolve interface ConfigureImport
    /// </summary>
    /// <returns></returns>
    public bool ConfigureImport()
    {
      return true;
    }

    private void dpPLUCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Setting e.Handled to true blocks the typed character; ValidationOnPLUCode decides whether
      // to block it.
      e.Handled = ValidationOnPLUCode(sender as CustomTextBox);
    }

    private bool ValidationOnPLUCode(CustomTextBox txtbx)
    {
      // Input is allowed while the text is shorter than 8 characters, or while some text is
      // selected so that typing replaces it; otherwise it is blocked. For example, with "1234567"
      // a character is accepted, but with "12345678" and no selection it is refused. A sender that
      // is not a CustomTextBox gets true, so its input is blocked.
      if (txtbx != null)
      {
        if (txtbx.Text.Length < 8)
          return false;
        if (txtbx.SelectedText.Length > 0)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Method to generate the missing PLU codes and resolve PLU codes that already exist
    /// </summary>
    public void BarcodeValidation()
    {
      // PLU codes are generated first and then checked, so clashes with stored codes, including
      // clashes of newly generated codes, are resolved before saving.
      PLUAutoGeneration();
      PLUExistOrNot(this._viewModel._importProductMstDataSource);
    }

    private void PLUAutoGeneration()
    {
      // The starting number is the highest stored PLU from the properties helper. Each row of the
      // four listed barcode types, or with no type (id 0), that has a product but no PLU takes the
      // next number. For example, with a stored maximum of 100 and two such rows, the rows get
      // "101" and "102" and barcodeInstNo ends at 102.
      this.barcodeInstNo = Convert.ToInt64(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew());
      foreach (ImportProductMstData item in this._viewModel._importProductMstDataSource)
      {
        if ((item.SerialNoType.Id == Convert.ToInt64(BarcodeTypeId.Metal) || item.SerialNoType.Id == Convert.ToInt64(BarcodeTypeId.Diamond) || item.SerialNoType.Id == Convert.ToInt64(BarcodeTypeId.Gents) || item.SerialNoType.Id == Convert.ToInt64(BarcodeTypeId.Colouredstones)) || item.SerialNoType.Id == 0)
        {
          if (!string.IsNullOrEmpty(item.Product))
          {
            if (string.IsNullOrEmpty(item.PLU))
            {
              this.barcodeInstNo = this.barcodeInstNo + 1;
              item.PLU = this.barcodeInstNo.ToString();
            }
          }
        }
      }
    }

    private void PLUExistOrNot(ObservableCollection<ImportProductMstData> list)
    {
      // Every non-empty PLU is sent in one <Barcode> request. Each sent row's IsDuplicate is first
      // set to false, so only the clashes found in this round are marked.
      XElement Barcodedata = new XElement("Barcode");
      foreach (ImportProductMstData item in list)
      {
        if (!string.IsNullOrEmpty(item.PLU))
        {
          XElement xebarcode = new XElement("BarcodeData", new XAttribute("PLUCode", item.PLU));
          Barcodedata.Add(xebarcode);
          item.IsDuplicate = false;
        }
      }

      // The reply lists PLU codes that already exist in the database, each with a PLUCode
      // attribute. For each one the next number is issued and given to the grid rows holding that
      // code, which are marked IsDuplicate. Continuing the earlier example, if "101" already
      // exists, the row holding it becomes "103".
      string result = dch.GetResultFromDataBase(SPName.spGetRecordCount.ToString(), Barcodedata, TransType.GetBarCodeCount.ToString());
      if (!string.IsNullOrEmpty(result))
      {
        XElement xeBarcode = XElement.Parse(result);
        if (xeBarcode != null && xeBarcode.HasElements)
        {
          foreach (XElement xe in xeBarcode.Elements())
          {
            this.barcodeInstNo = this.barcodeInstNo + 1;
            // Matching is exact string equality on PLU. ToList forces the Select, whose lambda
            // does the reassignment; without it nothing would change.
            List<ImportProductMstData> aa = ((_viewModel._importProductMstDataSource.Where(x => x.PLU.Equals(xe.Attribute("PLUCode").Value)).Select(x =>
            {
              x.PLU = this.barcodeInstNo.ToString();
              x.IsDuplicate = true;
              return x;
            }).ToList()));
          }
        }
      }
      // If any row was given a new number, the whole list is checked again, since a newly issued
      // number may also be taken. The recursion stops when a round reports no clashes.
      if (_viewModel._importProductMstDataSource.Where(x => x.IsDuplicate.Equals(true)).Count() > 0) PLUExistOrNot(this._viewModel._importProductMstDataSource);
    }
  }
}
