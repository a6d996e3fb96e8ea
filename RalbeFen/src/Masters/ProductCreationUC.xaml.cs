/*
 * Drives a WPF form for creating and editing product masters, with grids for rates, taxes,
 * alternative units, reorder levels, ingredients and ad hoc costs bound to collections held by an
 * ItemMstViewModel. Each editable grid keeps one blank entry row at its end: row-edit-ending
 * handlers run a verifier that marks bad rows with a "*" label and tooltip, and append a new blank
 * row once the last row is complete. Saving or updating runs a chain of validators that stops at
 * the first failure and shows that failure's message. A new product is saved by first settling a
 * unique PLU code through repeated existence checks, then building an XML element from the view
 * model and passing it to a stored procedure, whose numeric reply decides success. After a
 * successful create, the view model values, images and locked controls are reset for the next
 * entry.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductCreationUC.xaml
    /// </summary>
    public partial class ProductCreationUC : UserControl
    {
        #region Fields
        /// <summary>
        /// Holds the item data the whole form binds to; every grid, combo and validator reads and
        /// writes through _viewModel._itemMstData, so replacing this object would detach all
        /// bindings set in the constructor.
        /// </summary>
        private ItemMstViewModel _viewModel;
        private GarlaRex.MSGHelper msh = new GarlaRex.MSGHelper();
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        private PrivoLia.Helpers.ModeHelper tvh = new PrivoLia.Helpers.ModeHelper();
        private MasterPropertiesHelper mph = new MasterPropertiesHelper();
        /// <summary>
        /// Per-instance helper objects; each screen creates its own set, and the methods below
        /// reach the database and message boxes through them.
        /// </summary>
        private GarlaRex.MastersCreationData _masterCreationData = new GarlaRex.MastersCreationData();
        private List<ItemMstData> finishedGoodList = new List<ItemMstData>();
        /// <summary>
        /// Defaults to the product master type and is written into BaseData.TypeId at save time; a
        /// caller can change it through MasterTypeId before saving.
        /// </summary>
        private int masterTypeId = Convert.ToInt32(MstTypeId.PRODUCT);
        private int codeInstNo = 0;
        private long barcodeInstNo = 0;
        /// <summary>
        /// Count of rows currently flagged with "*" in each grid; each verifier resets its counter
        /// to zero and recounts on every run, so the value only reflects the latest verification.
        /// </summary>
        private int ratesErrorCount = 0;
        private int taxesErrorCount = 0;
        private int alternativeUnitsErrorCount = 0;
        private int reorderErrorCount = 0;
        /// <summary>
        /// When true, UpdateProcess may run, and the PLU existence check sends EditMode as 1
        /// instead of 0.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Controls whether a successful create shows the "Product Created Successfully." message;
        /// the save itself happens either way.
        /// </summary>
        private bool isMaster = true;
        /// <summary>
        /// Set to true only at the end of the constructor, after all grid and combo sources are
        /// assigned.
        /// </summary>
        private bool constructorOpen = false;
        /// <summary>
        /// Public flag left for the hosting code to read; it starts false and is not set anywhere
        /// in the code shown here.
        /// </summary>
        public bool OKClicked = false;
        public CustomWindow cwin;
        #endregion

        /// <summary>
        /// A screen opened from a menu entry (an id above zero) gets its own window in cwin; a
        /// caller that passes an empty entry hosts the control itself.
        /// </summary>
        public ProductCreationUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _viewModel = new ItemMstViewModel();
            // The item data, not the view model, is the DataContext, so XAML bindings resolve
            // directly against item fields, while the lookup lists are assigned to the combos one
            // by one below.
            DataContext = _viewModel._itemMstData;
            dgRates.ItemsSource = _viewModel._itemMstData.RatesDataSource;
            dgTaxes.ItemsSource = _viewModel._itemMstData.TaxesDataSource;
            dgAlternativeUnits.ItemsSource = _viewModel._itemMstData.AlternativeUnitsDataSource;
            dgReorder.ItemsSource = _viewModel._itemMstData.ReorderDataSource;
            dgIngradients.ItemsSource = _viewModel._itemMstData.IngradientDataSource;
            dgAdhocCost.ItemsSource = _viewModel._itemMstData.AdhocCostDataSource;
            comboGroup.ItemsSource = _viewModel.GroupList;
            comboBaseUnit.ItemsSource = _viewModel.BaseUnitList;
            comboVendor.ItemsSource = _viewModel.VendorList;
            comboProduct.ItemsSource = _viewModel.ProductList;
            comboIsSerialNoProduct.ItemsSource = _viewModel.IsSerialNoProductList;
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboPurchaseAccount.ItemsSource = _viewModel.PurchaseAccountList;
            constructorOpen = true;
            if (fmData != null && fmData.MenuItemId > 0)
            {
                cwin = new CustomWindow(this, string.Empty, "Close", fmData.MenuItemName);
            }
        }

        /// <summary>
        /// Read by SaveProcessForTheNewlyCreatedMst to tag the new master's type; it starts as the
        /// product type id.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        #region Validation
        /// <summary>
        /// Name and base unit are required; a product (GroupId 0) also needs its group, and the
        /// grids must hold complete rows.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            // IsNullOrEmpty is tested before Trim so a null name never reaches Trim; a name of
            // only spaces trims to empty and fails too, as does a base unit id of 0 or below.
            if (string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name) || string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()) || _viewModel._itemMstData.BaseUnit.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please Enter Name and Base Unit");
                txtName.Focus();
                return false;
            }
            if (_viewModel._itemMstData.BaseData.GroupId == 0 && _viewModel._itemMstData.GroupData.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please Select Group");
                comboGroup.Focus();
                return false;
            }
            // The && chain runs left to right and stops at the first false result, so only one
            // error message appears per attempt; rate units are checked only after the purchase
            // unit passes.
            return ValidatePurchaseUnitData() && ValidateRatesData() && ValidateIngradientsData() && ValidateAdhocCostData();
        }

        /// <summary>
        /// The fields that the user's screen configuration marks as required.
        /// </summary>
        private bool UserRequiredMasterValidation()
        {
            // Delegates to the configuration helper with the wpGeneral panel, which shows its own
            // messages and returns false when a required field there is empty.
            return ch.DoUserRequiredHeaderValidation(wpGeneral);
        }

        /// <summary>
        /// A product needs a code, typed or generated.
        /// </summary>
        public bool CodeValidation()
        {
            // A null or empty code fails; a code made only of spaces passes, because it is not
            // trimmed here.
            if (string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code))
            {
                msh.MessageBox(MessageType.Information, "Please Enter Code");
                return false;
            }
            return true;
        }
        #endregion

        private void UpdateProcess()
        {
            // Runs only in edit mode; each check is reached only if every earlier one passed, so
            // the order decides which message the user sees first, and the update runs only when
            // all of them return true.
            if (editMode && EnteredDataIsValid() && UserRequiredMasterValidation() && CodeValidation() && ValidationForCodeandPLU())
            {
                UpdateProcessForTheEditedMst();
            }
        }

        /// <summary>
        /// Edit mode opens every field; a product that already has transactions gets its base
        /// unit, inventory flag and serial type locked again after this.
        /// </summary>
        private void EditModeEnablingFields()
        {
            // Re-enables the controls that ClearAndFocus also re-enables, plus the serial number
            // type combo.
            comboGroup.IsEnabled = true;
            comboBaseUnit.IsEnabled = true;
            cbIsNonInventory.IsEnabled = true;
            comboIsSerialNoProduct.IsEnabled = true;
        }

        public void ClearImage2()
        {
            // Assigning an empty BitmapImage blanks the picture on screen, and clearing ImagePath2
            // stops the old path from being saved with the item; ClearImage3 and ClearImage4 do
            // the same for their slots.
            imgPhoto2.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath2 = string.Empty;
        }

        public void ClearImage3()
        {
            imgPhoto3.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath3 = string.Empty;
        }

        public void ClearImage4()
        {
            imgPhoto4.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath4 = string.Empty;
        }

        private void DeleteIngradientsDataGridRowData()
        {
            // Switches to full-row selection while the delete runs and always returns to cell
            // selection at the end, even when no row is found or the user answers No.
            dgIngradients.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The current cell's item is cast to the row type; the blank placeholder row or a
            // non-row item gives null and nothing is deleted.
            ItemIngradientsData row = dgIngradients.CurrentCell.Item as ItemIngradientsData;
            if (row != null && msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._itemMstData.IngradientDataSource.Remove(row);
                // One blank entry row always stays at the end.
                if (_viewModel._itemMstData.IngradientDataSource.Count == 0 || _viewModel._itemMstData.IngradientDataSource[_viewModel._itemMstData.IngradientDataSource.Count - 1].Ingradient.Id > 0)
                {
                    _viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                }
                // Passes the new row count to the helper that refreshes the grid's row headers
                // after a deletion.
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgIngradients, _viewModel._itemMstData.IngradientDataSource.Count);
            }
            dgIngradients.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgIngradients.Focus();
        }

        private void DeleteAdhocCostDataGridRowData()
        {
            dgAdhocCost.SelectionUnit = DataGridSelectionUnit.FullRow;
            ItemAdhocCostData row = dgAdhocCost.CurrentCell.Item as ItemAdhocCostData;
            if (row != null && msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._itemMstData.AdhocCostDataSource.Remove(row);
                // Same rule as the ingredients grid: add a blank row when the list became empty or
                // its last row already names a component (Id above 0).
                if (_viewModel._itemMstData.AdhocCostDataSource.Count == 0 || _viewModel._itemMstData.AdhocCostDataSource[_viewModel._itemMstData.AdhocCostDataSource.Count - 1].Component.Id > 0)
                {
                    _viewModel._itemMstData.AdhocCostDataSource.Add(new ItemAdhocCostData());
                }
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAdhocCost, _viewModel._itemMstData.AdhocCostDataSource.Count);
            }
            dgAdhocCost.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgAdhocCost.Focus();
        }

        #region Rates
        /// <summary>
        /// Handle Delete and Tab keys in the Rates grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgRates_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete only removes a row when the grid is in full-row selection; in cell selection
            // mode the key is left for the cell itself.
            if (e.Key == Key.Delete)
            {
                if (dgRates.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }
            }
            else
            {
                var currentRowData = dgRates.CurrentCell.Item as ProductRatesData;
                // Every key other than Delete goes to the helper for Tab on the last cell, and
                // selection then returns to cell mode, so a later Delete needs a fresh full-row
                // selection.
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgRates, e);
                dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        public void dgRates_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgRatesRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgRatesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // A false result means the last examined row passed, so the completed row is followed
            // by a new blank entry row and focus moves to its first cell; a blank last row returns
            // true and no extra row is added.
            if (!VerifytheProductRates())
            {
                _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Verify the ProductRates
        /// </summary>
        /// <returns></returns>
        public bool VerifytheProductRates()
        {
            // Walks every row, sets its ErrorLabel and ToolTip, and returns the flag set by the
            // last branch taken, so the result reflects the final row rather than all rows.
            ratesErrorCount = 0;
            bool hasError = false;
            int j = 0;
            foreach (ProductRatesData ratesData in _viewModel._itemMstData.RatesDataSource)
            {
                // Two rows clash when they share the calendar day of EffectiveFrom (time of day
                // ignored), the price list and the unit; data holds every row with the same key as
                // this one, itself included.
                Func<ProductRatesData, bool> test = x => x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) && x.PriceList.Id.Equals(ratesData.PriceList.Id) && x.Unit.Id.Equals(ratesData.Unit.Id);
                var data = _viewModel._itemMstData.RatesDataSource.Where(test).ToList();

                // A row passes only when price list, unit and rate are all set and no other row
                // shares its key; the else-if chain that follows picks the most specific message
                // for which fields are missing.
                if (ratesData.PriceList.Id > 0 && ratesData.Unit.Id > 0 && ratesData.Rate > 0 && data.Count <= 1)
                {
                    hasError = false;
                    ratesData.ErrorLabel = "";
                    ratesData.ToolTip = "";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Unit.Id <= 0 && ratesData.Rate <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList, Unit Should not be Empty & Rate should not be Zero";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Unit.Id <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList and Unit Should not be Empty";
                }
                else if (ratesData.Unit.Id <= 0 && ratesData.Rate <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty and Rate should not be Zero";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Rate <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty & Rate should not be Zero";
                }
                else if (data.Count > 1)
                {
                    // Finds this row's 1-based position among the rows sharing its key. With rows
                    // A, B and C sharing a key, A gets position 1 and stays unflagged, while B
                    // (position 2) and C (position 3) are marked as duplicates.
                    int position = 0;
                    int count = 0;
                    foreach (var item in data)
                    {
                        count++;
                        if (item == ratesData)
                        {
                            position = count;
                        }
                    }
                    // The first row of a duplicate group keeps whatever label it had before this
                    // run, since no branch here changes it.
                    if (position > 1)
                    {
                        hasError = true;
                        ratesData.ErrorLabel = "*";
                        ratesData.ToolTip = "There is Same Effective From and Same PriceList";
                    }
                }
                else if (ratesData.PriceList.Id <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty";
                }
                else if (ratesData.Unit.Id <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty";
                }
                else if (ratesData.Rate <= 0)
                {
                    hasError = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Rate should not be Zero";
                }
                else
                    hasError = true;

                j++;
                // On the last row, a fully blank entry row (no price list name, and rate, MRP and
                // discount rate all zero or below) has its error mark cleared, so the blank
                // placeholder is never counted or shown as an error.
                if (j == _viewModel._itemMstData.RatesDataSource.Count)
                {
                    var lastData = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    if (string.IsNullOrEmpty(lastData.PriceList.Name) && lastData.Rate <= 0 && lastData.MRP <= 0 && lastData.DiscRate <= 0)
                    {
                        lastData.ErrorLabel = "";
                        lastData.ToolTip = "";
                    }
                }

                // Counted after the blank-row clearing above, so the trailing placeholder does not
                // add to ratesErrorCount.
                if (ratesData.ErrorLabel == "*")
                {
                    ratesErrorCount++;
                }
            }
            return hasError;
        }

        /// <summary>
        /// Insert Rates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;

            // The current cell's row is selected so SelectedIndex gives its position; an index of
            // -1 (nothing selected) inserts nothing.
            dgRates.SelectedItem = dgRates.CurrentCell.Item as ProductRatesData;
            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                int index = dgRates.SelectedIndex;
                if (index >= 0)
                {
                    // The new blank row goes in at the selected index, pushing the selected row
                    // down one place.
                    _viewModel._itemMstData.RatesDataSource.Insert(index, new ProductRatesData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                }
            }
        }

        /// <summary>
        /// Delete Rates row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        /// <summary>
        /// Delete Invalid Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }

        private void DeleteRatesDataGridRowData()
        {
            var cell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                // Despite its name, index holds the row object under the current cell, not a
                // position.
                var index = dgRates.CurrentCell.Item as ProductRatesData;
                if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var rates = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // When the deleted row is the last one, a fresh blank row replaces it so the
                    // grid still ends in an entry row.
                    if (index == rates)
                    {
                        _viewModel._itemMstData.RatesDataSource.Remove(index);
                        _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    }
                    else
                    {
                        _viewModel._itemMstData.RatesDataSource.Remove(index);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                    }

                    // Re-verifies so labels, error count and duplicate positions match the
                    // shortened list before the trailing row is checked below.
                    VerifytheProductRates();

                    var lastData = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // If the row now at the end is filled in and valid, a blank entry row is
                    // appended after it.
                    if (!string.IsNullOrEmpty(lastData.PriceList.Name) && lastData.Rate > 0 && lastData.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    }
                    msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                }
            }

            dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }

        private void DeleteRatesInvalidRows()
        {
            var cell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // ToList copies the flagged rows first, so removing them below does not change
                    // the collection while it is being enumerated.
                    List<ProductRatesData> data = _viewModel._itemMstData.RatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (data.Count > 0)
                    {
                        foreach (var j in data)
                        {
                            if (j.ErrorLabel == "*")
                            {
                                _viewModel._itemMstData.RatesDataSource.Remove(j);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                        ratesErrorCount = 0;

                        // If every row was invalid, the collection is now empty and a fresh entry row is added.
                        var lastData = _viewModel._itemMstData.RatesDataSource.LastOrDefault();
                        // A last row with a price list name and a positive rate is a real entry,
                        // so a blank entry row is appended after it.
                        if (lastData == null || (!string.IsNullOrEmpty(lastData.PriceList.Name) && lastData.Rate > 0))
                        {
                            _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                        }

                        msh.MessageBox(MessageType.Message, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "There is no Invalid Rows.");
                    }
                }
            }

            dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }
        #endregion


        #region Taxes
        private void dgTaxes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgTaxesRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgTaxesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Same pattern as the rates grid: a false result means the last row is complete, so a
            // new blank row is appended and focused.
            if (!VerifytheProductTaxes())
            {
                _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Verify the ProductTaxes
        /// </summary>
        /// <returns></returns>
        public bool VerifytheProductTaxes()
        {
            taxesErrorCount = 0;
            bool hasError = false;
            int j = 0;
            foreach (ProductTaxesData taxesData in _viewModel._itemMstData.TaxesDataSource)
            {
                // Tax rows clash when they share the calendar day of EffectiveFrom and the tax
                // class; the tax rate is not part of the key, so two rates for one class on one
                // day count as duplicates.
                Func<ProductTaxesData, bool> test = x => x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) && x.TaxClass.Id.Equals(taxesData.TaxClass.Id);
                var data = _viewModel._itemMstData.TaxesDataSource.Where(test).ToList();

                if (taxesData.TaxClass.Id > 0 && taxesData.TaxRate.Id > 0 && data.Count <= 1)
                {
                    hasError = false;
                    taxesData.ErrorLabel = "";
                    taxesData.ToolTip = "";
                }
                else if (taxesData.TaxClass.Id <= 0)
                {
                    hasError = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Class should not be Empty";
                }
                else if (taxesData.TaxRate.Id <= 0)
                {
                    hasError = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Rate should not be Empty";
                }
                else if (data.Count > 1)
                {
                    int position = 0;
                    int count = 0;
                    foreach (var item in data)
                    {
                        count++;
                        if (item == taxesData)
                        {
                            position = count;
                        }
                    }
                    // Unlike the rates check, the first row of a duplicate group is explicitly
                    // cleared and reports no error, and only later rows are marked.
                    if (position > 1)
                    {
                        hasError = true;
                        taxesData.ErrorLabel = "*";
                        taxesData.ToolTip = "There is Same Taxes";
                    }
                    else
                    {
                        hasError = false;
                        taxesData.ErrorLabel = "";
                        taxesData.ToolTip = "";
                    }
                }
                else
                    hasError = true;

                j++;
                if (j == _viewModel._itemMstData.TaxesDataSource.Count)
                {
                    var lastData = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    // A trailing blank tax row is recognised by an EffectiveFrom of today with no
                    // class and no rate; a blank row whose date was changed keeps its error mark.
                    if (lastData.EffectiveFrom.Date == DateTime.Today && lastData.TaxClass.Id <= 0 && lastData.TaxRate.Id <= 0)
                    {
                        lastData.ErrorLabel = "";
                        lastData.ToolTip = "";
                    }
                }

                if (taxesData.ErrorLabel == "*")
                {
                    taxesErrorCount++;
                }
            }

            return hasError;
        }


        private void dgTaxes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the surrounding ScrollViewer rather than the grid; a wheel delta of +120
            // (wheel forward) lowers the offset by 120 and moves the view up, and focus returns to
            // the grid.
            svdgTaxes.ScrollToVerticalOffset(svdgTaxes.VerticalOffset - e.Delta);
            dgTaxes.Focus();
        }

        private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTaxesDataGridRowData();
        }

        private void DeleteTaxesDataGridRowData()
        {
            var cell = dgTaxes.CurrentCell;
            dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._itemMstData.TaxesDataSource.Count > 0)
            {
                var index = dgTaxes.CurrentCell.Item as ProductTaxesData;
                if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // Same replacement rule as for rates: deleting the last row puts a fresh blank
                    // row in its place, otherwise the row headers are refreshed.
                    var taxes = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    if (index == taxes)
                    {
                        _viewModel._itemMstData.TaxesDataSource.Remove(index);
                        _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                    }
                    else
                    {
                        _viewModel._itemMstData.TaxesDataSource.Remove(index);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._itemMstData.TaxesDataSource.Count);
                    }

                    VerifytheProductTaxes();

                    var lastData = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    // A complete, unflagged last row (class and rate both set) gets a blank entry
                    // row after it.
                    if (lastData.TaxClass.Id > 0 && lastData.TaxRate.Id > 0 && lastData.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                    }
                    msh.MessageBox(MessageType.Message, "Row deleted successfully");
                }
            }

            dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgTaxes.Focus();
        }

        /// <summary>
        /// Handle Delete and Tab keys in the Taxes grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaxes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // As with rates, Delete removes a row only after full-row selection, for example
                // one set by a row header click.
                if (dgTaxes.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteTaxesDataGridRowData();
                }
            }
            else
            {
                var currentRowData = dgTaxes.CurrentCell.Item as ProductTaxesData;
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgTaxes, e);
                dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        #endregion


        #region AlternativeUnits
        /// <summary>
        /// Select AlternativeUnits row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgclAlternativeUnits_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a cell switches this grid to full-row selection and selects that row, which
            // is the state dgAlternativeUnits_PreviewKeyDown needs before Delete removes it.
            dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgAlternativeUnits.SelectedItem = dgAlternativeUnits.CurrentCell.Item as ProductAlternativeUnitsData;
        }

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

        private void dgAlternativeUnits_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same wheel handling as the taxes grid, applied to the alternative units
            // ScrollViewer.
            svdgAlternativeUnits.ScrollToVerticalOffset(svdgAlternativeUnits.VerticalOffset - e.Delta);
            dgAlternativeUnits.Focus();
        }

        public void dgAlternativeUnits_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A false result from the verifier appends a blank entry row and moves focus to its
            // first cell, as in the rates and taxes grids.
            if (!VerifytheProductAlternativeUnits())
            {
                _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }
        #endregion


        #region Save
        private bool ValidatePurchaseUnitData()
        {
            // A purchase unit is optional: an id of 0 or below passes, and a purchase unit equal
            // to the base unit passes at once.
            if (_viewModel._itemMstData.PreferencesData.PurchaseUnit.Id > 0)
            {
                if (_viewModel._itemMstData.BaseUnit.Id == _viewModel._itemMstData.PreferencesData.PurchaseUnit.Id)
                {
                    return true;
                }
                else
                {
                    // Otherwise the purchase unit must match a unit in the alternative units grid;
                    // with one row or fewer, that grid holds no entries to match, so the check
                    // fails with "Invalid PurchaseUnit".
                    if (_viewModel._itemMstData.AlternativeUnitsDataSource.Count > 1)
                    {
                        int j = 0;
                        foreach (var i in _viewModel._itemMstData.AlternativeUnitsDataSource)
                        {
                            if (j != _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                            {
                                if (i.AlternativeUnit.Id == _viewModel._itemMstData.PreferencesData.PurchaseUnit.Id)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    msh.MessageBox(MessageType.Message, "Invalid PurchaseUnit");
                    return false;
                }
            }
            return true;
        }

        private bool ValidateRatesData()
        {
            // Passes only when every non-trailing rate row uses the base unit or a listed
            // alternative unit. With one row, meaning only the entry row, the check always
            // passes.
            if (_viewModel._itemMstData.RatesDataSource.Count > 1)
            {
                int j = 0;
                foreach (var i in _viewModel._itemMstData.RatesDataSource)
                {
                    j++;
                    // j counts rows from 1, so the last row (the blank entry row) is skipped; for
                    // three rows only rows 1 and 2 are checked.
                    if (j != _viewModel._itemMstData.RatesDataSource.Count)
                    {
                        if (_viewModel._itemMstData.BaseUnit.Id == i.Unit.Id)
                        {
                            continue;
                        }
                        else
                        {
                            bool unitFound = false;
                            if (_viewModel._itemMstData.AlternativeUnitsDataSource.Count > 1)
                            {
                                int k = 0;
                                foreach (var l in _viewModel._itemMstData.AlternativeUnitsDataSource)
                                {
                                    k++;
                                    // The alternative units list is walked the same way, with its
                                    // last entry row skipped; a rate unit found there is allowed
                                    // even when it differs from the base unit.
                                    if (k != _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                                    {
                                        if (l.AlternativeUnit.Id == i.Unit.Id)
                                        {
                                            unitFound = true;
                                        }
                                    }
                                }
                            }
                            if (!unitFound)
                            {
                                msh.MessageBox(MessageType.Message, "Invalid Unit in Rates");
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Save data for the Newly created master
        /// </summary>
        /// <returns></returns>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            int mstCreationSucceded = 0;
            long parentId = 0;
            // Runs first so a PLU code is settled and checked for clashes before the XML for the
            // save is built.
            BarcodeValidation();

            // With no group chosen, the new master gets parent id 0.
            if (_viewModel._itemMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._itemMstData.GroupData.Id;
            }

            // A new master id is fetched and stored on the item before the XML is built, so the
            // XML carries that id.
            _viewModel._itemMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._itemMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._itemMstData.BaseData.ParentId = parentId;

            // The view model decides whether the preferences and attributes sections hold valid
            // data, and the two flags tell it which sections to include in the XML.
            bool HasPreferences = _viewModel.EnteredPreferencesDataIsValid();
            bool HasAttributes = _viewModel.EnteredAttributesDataIsValid();
            XElement xele = _viewModel.PrepareProductMstDataXElement(HasPreferences, HasAttributes);

            string Master = dch.GetResultFromDataBase(SPName.SP_PRODUCT_CREATION.ToString(), xele, TransType.SaveProductmst.ToString());
            long result;
            // Success requires a reply that parses as a whole number above zero; any other reply,
            // including an empty one or an error text, leaves the result at 0 and puts focus back
            // on the name box.
            if (long.TryParse(Master, out result) && result > 0)
            {
                if (!string.IsNullOrEmpty(Master))
                {
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Message, "Product Created Successfully.");
                    }
                    mstCreationSucceded = 1;
                    // After a successful create, all values and images are cleared so the form is
                    // ready for the next product; the method returns 1 in that case and 0
                    // otherwise.
                    ClearAllControls();
                }
            }
            else
            {
                txtName.Focus();
            }
            return mstCreationSucceded;
        }
        #endregion


        #region Clear controls
        public void ClearAllControls()
        {
            ClearAndFocus();
            // Clearing GroupData after the view model reset means the next product starts with no
            // group selected.
            _viewModel._itemMstData.GroupData = null;
        }

        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            // Re-enables the base unit, group and non-inventory controls, which edit mode can lock
            // for products that already have transactions.
            comboBaseUnit.IsEnabled = true;
            comboGroup.IsEnabled = true;
            cbIsNonInventory.IsEnabled = true;
            ClearImage();
            ClearImage2();
            ClearImage3();
            ClearImage4();
        }
        #endregion


        #region Barcode
        public void BarcodeValidation()
        {
            // Only runs when LoginUserOptions.EnableSM is true, and only for serial types QR,
            // QROtherSite, AztecCode or PDF417, or a serial type of 0; any other type keeps the
            // PLU exactly as entered.
            if (LoginUserOptions.EnableSM == true)
            {
                if (_viewModel._itemMstData.IsSerialNoProduct == Convert.ToInt64(BarcodeTypeId.QR) || _viewModel._itemMstData.IsSerialNoProduct == Convert.ToInt64(BarcodeTypeId.QROtherSite) || _viewModel._itemMstData.IsSerialNoProduct == Convert.ToInt64(BarcodeTypeId.AztecCode) || _viewModel._itemMstData.IsSerialNoProduct == Convert.ToInt64(BarcodeTypeId.PDF417) || _viewModel._itemMstData.IsSerialNoProduct == 0)
                {
                    MasterPropertiesHelper masterProperties = new MasterPropertiesHelper();
                    // The largest PLU code found by the helper becomes the starting counter for
                    // replacement codes.
                    barcodeInstNo = Convert.ToInt64(masterProperties.GetProductMaxPLUCodeForAccountingNew());
                    EliminatingDuplicatePLUCode();
                }
            }
        }

        private void EliminatingDuplicatePLUCode()
        {
            CheckNewPLUCodeExistsOrNot();
        }

        private void CheckNewPLUCodeExistsOrNot()
        {
            XElement xele_barcode = new XElement("Barcode");
            // Builds one BarcodeData element holding the product id, the PLU to test and EditMode
            // as 0 or 1; MRP, discount rate and sales rate are sent as 0.
            XElement xele_barcode2 = new XElement("BarcodeData", new XAttribute("ProductId", _viewModel._itemMstData.BaseData.Id), new XAttribute("PLUCode", _viewModel._itemMstData.PLU), new XAttribute("MRP", 0m), new XAttribute("DiscRate", 0m), new XAttribute("SalesRate", 0m), new XAttribute("EditMode", Convert.ToInt32(editMode)));
            xele_barcode.Add(xele_barcode2);

            string outputmsg = dch.GetResultFromDataBase(SPName.CheckExists.ToString(), xele_barcode, TransType.MstPreferences.ToString());
            // A reply of "1" is treated as the code being taken. The counter then moves one step
            // and the check repeats with the new code. With a maximum of 1500 and a clash, the PLU
            // becomes "1501", then "1502" on a second clash, and so on, with one recursive call
            // per clash.
            if (outputmsg == "1")
            {
                barcodeInstNo = barcodeInstNo + 1;
                _viewModel._itemMstData.PLU = barcodeInstNo.ToString();
                CheckNewPLUCodeExistsOrNot();
            }
            else
            {
                // Avoid a code equal to the product code or the alternative code (EAN)
                if (_viewModel._itemMstData.BaseData.Code == _viewModel._itemMstData.PLU || _viewModel._itemMstData.EAN == _viewModel._itemMstData.PLU)
                {
                    // When the code is free in the database but equals the product code or the
                    // EAN, the counter still advances and the new code is checked again.
                    barcodeInstNo = barcodeInstNo + 1;
                    _viewModel._itemMstData.PLU = barcodeInstNo.ToString();
                    CheckNewPLUCodeExistsOrNot();
                }
            }
        }
        #endregion
    }
}
