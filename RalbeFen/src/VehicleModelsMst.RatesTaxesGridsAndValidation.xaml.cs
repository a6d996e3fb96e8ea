/*
 * Builds the vehicle model tree from a flat list, checks the rate and tax grid rows, and validates
 * and saves the master being edited. The tree is linked through ParentId: items with ParentId 0
 * are roots, and children are attached recursively under their parent. When a grid row edit ends,
 * a row checker marks each row with an "*" ErrorLabel and a ToolTip, and refreshes ratesErrorCount
 * or taxesErrorCount. CheckInvalidPropertiesData later reads those counts, so they reflect the
 * most recent row check rather than a fresh one. SaveMaster chooses between the validate-then-save
 * or update path and the import path, based on Import.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleModels.xaml
    /// </summary>
    public partial class VehicleModelsMst : UserControl, IMaster
    {
        #region Methods

        /// <summary>
        /// Clears the tree and adds every active root, then recursively attaches its active
        /// descendants. Font weight marks GroupId: 0 is normal, any other value is bold.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<VehicleMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                treeView.Items.Clear();
                // Roots are only the items whose ParentId equals 0; every other item can appear
                // only by being attached under a parent that was added.
                List<VehicleMstTreeViewItem> tempList = mstTreeViewList.Where(x => x.VehicleModelMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (VehicleMstTreeViewItem parentItem in tempList)
                {
                    // An inactive item (Inactive not 0) is skipped together with its whole
                    // subtree, because its children are looked up only after it has been added.
                    if (parentItem.VehicleModelMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        // Children are found by matching their ParentId against this item's Id,
                        // scanning the full list.
                        List<VehicleMstTreeViewItem> childList = mstTreeViewList.Where(x => x.VehicleModelMstData.BaseData.ParentId.Equals(parentItem.VehicleModelMstData.BaseData.Id)).ToList();
                        if(childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        if (parentItem.VehicleModelMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Bold;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the tree is shown as an exception message, and the
                // tree is left as far as it got.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }


        }

        /// <summary>
        /// Adds the active items of childList under parentItem, then recurses into each added item,
        /// using the full list to find that item's own children. The recursion depth follows the
        /// ParentId chain.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(VehicleMstTreeViewItem parentItem, List<VehicleMstTreeViewItem> childList, List<VehicleMstTreeViewItem> list)
        {
            try
            {
                // Clearing first means a repeated build does not leave duplicate children under
                // the same item.
                parentItem.Items.Clear();
                foreach (VehicleMstTreeViewItem item in childList)
                {
                    if (item.VehicleModelMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // For a leaf, this list is empty, so the recursive call only clears the
                        // leaf's Items and adds nothing.
                        List<VehicleMstTreeViewItem> missList = list.Where(x => x.VehicleModelMstData.BaseData.ParentId.Equals(item.VehicleModelMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, missList, list);
                        }
                        if (item.VehicleModelMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = System.Windows.FontWeights.Bold;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        #endregion
        #region Events
        #region dgRates
        /// <summary>
        /// Row headers show a 1-based position, so the row at index 0 shows "1".
        /// </summary>
        public void dgRates_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = ((int)(e.Row.GetIndex() + 1)).ToString();
        }

        public void dgRates_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgRatedRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// Appends a blank rate row only when the checker returns false, which reflects the last
        /// row being complete and unique. The helper then moves focus to the new row's first cell.
        /// </summary>
        private void dgRatedRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddRatesNewRow())
            {
                _viewModel._vehicleModelMstData.RatesDataSource.Add(new PrivoLia.ProductRatesData());

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Checks every rate row, sets its ErrorLabel and ToolTip, and recounts ratesErrorCount.
        /// The returned flag is overwritten on each pass, so only the last row's outcome is
        /// returned.
        /// </summary>
        private bool CanAddRatesNewRow()
        {


            // The count is rebuilt from zero on each call, so rows corrected since the last check
            // are no longer counted.
            ratesErrorCount = 0;
            bool sizeRequired = false;



            int rowCount = 0;
            foreach (var ratesData in _viewModel._vehicleModelMstData.RatesDataSource)
            {

                // Collects the rows that share this row's EffectiveFrom date (time of day ignored)
                // and price list Id. This row is itself in the result, so a unique row gives a
                // count of 1.
                List<PrivoLia.ProductRatesData> foundPriceListWithSameEffectiveFrom = _viewModel._vehicleModelMstData.RatesDataSource.Where
                    (x => x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) && x.PriceList.Id.Equals(ratesData.PriceList.Id)).ToList();
                // For imported data, a duplicate must also share MasterName, so rows of different
                // masters may repeat a date and price list.
                if (_viewModel._vehicleModelMstData.Import == 1)
                    foundPriceListWithSameEffectiveFrom = _viewModel._vehicleModelMstData.RatesDataSource.Where
                    (x => x.MasterName.Equals(ratesData.MasterName) && x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) && x.PriceList.Id.Equals(ratesData.PriceList.Id)).ToList();


                // A row is clean when it has a price list, a positive rate, and no other row with
                // the same date and price list.
                if (ratesData.PriceList.Id > 0 && ratesData.Rate > 0 && foundPriceListWithSameEffectiveFrom.Count <= 1)
                {
                    sizeRequired = false;
                    ratesData.ErrorLabel = "";
                    ratesData.ToolTip = "";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Rate <= 0)
                {
                    sizeRequired = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty & Rate should not be Zero";
                }
                else if (!(ratesData.PriceList.Id > 0))
                {
                    sizeRequired = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty";
                }
                else if (!(ratesData.Rate > 0))
                {
                    sizeRequired = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Rate should not be Zero";
                }
                else if (foundPriceListWithSameEffectiveFrom.Count > 1)
                {
                    // Finds the 1-based position of this row among its duplicates, in grid order.
                    int rowIndex = 0, tempIndex = 0;
                    foreach (var item in foundPriceListWithSameEffectiveFrom)
                    {
                        tempIndex++;
                        if (item == ratesData)
                            rowIndex = tempIndex;
                    }
                    // Only the first occurrence stays clean. For example, with three rows sharing
                    // a date and price list, the positions are 1, 2 and 3, and only rows 2 and 3
                    // get "*".
                    if (rowIndex > 1)
                    {

                        sizeRequired = true;
                        ratesData.ErrorLabel = "*";

                        ratesData.ToolTip = "There is same EffectiveFrom and same PriceList";

                    }
                    else
                    {
                        sizeRequired = false;
                        ratesData.ErrorLabel = "";
                        ratesData.ToolTip = "";
                    }
                }
                else if (!(ratesData.PriceList.Id > 0))
                {
                    sizeRequired = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty";
                }
                else if (ratesData.Rate <= 0)
                {
                    sizeRequired = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Rate should not be Zero";
                }
                else
                {
                    sizeRequired = true;
                }

                // After the last row is checked, a trailing row with no price list name, rate, MRP
                // or discount rate loses its marker. This is the blank row added for new entry.
                rowCount++;
                if (rowCount == _viewModel._vehicleModelMstData.RatesDataSource.Count)
                {
                    var temp = _viewModel._vehicleModelMstData.RatesDataSource[_viewModel._vehicleModelMstData.RatesDataSource.Count - 1];
                    // The flag from the earlier branch stays true, so a trailing blank row makes
                    // the method return true and no second blank row is appended.
                    if (String.IsNullOrEmpty(temp.PriceList.Name) && temp.Rate <= 0 && temp.MRP <= 0 && temp.DiscRate <= 0)
                    {
                        temp.ErrorLabel = "";
                        temp.ToolTip = "";
                    }
                }
                // Counting happens after the trailing-row reset, so a blank last row is not
                // counted as an error.
                if (ratesData.ErrorLabel == "*")
                {
                    ratesErrorCount++;
                }
            }
            return sizeRequired;

        }

        #endregion
        #region dgTaxes

        /// <summary>
        /// Delete removes taxes only when whole rows are selected. Any other key runs the last-cell
        /// Tab handling and returns selection to cells or row headers.
        /// </summary>
        private void dgTaxes_PreviewKeyDown(object sender, KeyEventArgs e)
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
                PrivoLia.ProductTaxesData mstTaxes = dgTaxes.CurrentCell.Item as PrivoLia.ProductTaxesData;
                // The helper receives the key event before the grid handles it, so it can change
                // what Tab does on the last cell.
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgTaxes, e);

                dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }


        /// <summary>
        /// Shows the same 1-based row numbering as the rates grid.
        /// </summary>
        private void dgTaxes_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = ((int)(e.Row.GetIndex() + 1)).ToString();
        }

        private void dgTaxes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgTaxesRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// Mirrors the rates flow: a blank tax row is appended and focused only when the taxes
        /// checker returns false.
        /// </summary>
        private void dgTaxesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {

            if (!VerifytheProductTaxes())
            {
                _viewModel._vehicleModelMstData.TaxesDataSource.Add(new PrivoLia.ProductTaxesData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }

        }

        /// <summary>
        /// Checks every tax row and sets ErrorLabel, ToolTip and taxesErrorCount, just like the
        /// rates check. The result again comes from the last row processed.
        /// </summary>
        public bool VerifytheProductTaxes()
        {
            taxesErrorCount = 0;
            bool sizeRequired = false;
            int rowCount = 0;
            foreach (var taxesData in _viewModel._vehicleModelMstData.TaxesDataSource)
            {
                // Duplicates share the EffectiveFrom date and TaxClass Id. The TaxRate value plays
                // no part in this match.
                List<PrivoLia.ProductTaxesData> foundTaxClassWithSameEffectiveFrom = _viewModel._vehicleModelMstData.TaxesDataSource.Where
                    (x => x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) && x.TaxClass.Id.Equals(taxesData.TaxClass.Id)).ToList();
                if (_viewModel._vehicleModelMstData.Import == 1)
                    foundTaxClassWithSameEffectiveFrom = _viewModel._vehicleModelMstData.TaxesDataSource.Where
                    (x => x.MasterName.Equals(taxesData.MasterName) && x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) && x.TaxClass.Id.Equals(taxesData.TaxClass.Id)).ToList();

                // A row is clean when it has a tax class, a tax rate, and no earlier row with the
                // same class and date.
                if (taxesData.TaxClass.Id > 0 && taxesData.TaxRate.Id > 0 && foundTaxClassWithSameEffectiveFrom.Count <= 1)
                {
                    sizeRequired = false;
                    taxesData.ErrorLabel = "";
                    taxesData.ToolTip = "";
                }
                else if (!(taxesData.TaxClass.Id > 0))
                {
                    sizeRequired = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Class should not be Empty";
                }
                else if (!(taxesData.TaxRate.Id > 0))
                {
                    sizeRequired = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Rate should not be Empty";
                }
                else if (foundTaxClassWithSameEffectiveFrom.Count > 1)
                {
                    // Only the first duplicate in grid order stays clean; later ones are marked
                    // "There is Same Taxes".
                    int rowIndex = 0, tempIndex = 0;
                    foreach (var item in foundTaxClassWithSameEffectiveFrom)
                    {
                        tempIndex++;
                        if (item == taxesData)
                            rowIndex = tempIndex;
                    }
                    if (rowIndex > 1)
                    {

                        sizeRequired = true;
                        taxesData.ErrorLabel = "*";

                        taxesData.ToolTip = "There is Same Taxes";
                    }
                    else
                    {
                        sizeRequired = false;
                        taxesData.ErrorLabel = "";
                        taxesData.ToolTip = "";
                    }
                }
                else
                {
                    sizeRequired = true;

                }
                rowCount++;
                // A trailing row dated today with no tax class and no tax rate is treated as the
                // blank entry row, so its marker is cleared.
                if (rowCount == _viewModel._vehicleModelMstData.TaxesDataSource.Count)
                {
                    var temp = _viewModel._vehicleModelMstData.TaxesDataSource[_viewModel._vehicleModelMstData.TaxesDataSource.Count - 1];
                    if (temp.EffectiveFrom.Date == DateTime.Today && !(temp.TaxClass.Id > 0) && !(temp.TaxRate.Id > 0))
                    {
                        temp.ErrorLabel = "";
                        temp.ToolTip = "";
                    }
                }
                if (taxesData.ErrorLabel == "*")
                {
                    taxesErrorCount++;
                }
            }
            // True when the last row is incomplete, duplicated or blank, which stops the row-edit
            // handler from appending another row.
            return sizeRequired;
        }

        #endregion
        #endregion

        public int MasterTypeId
        {
            get
            {
                return masterTypeId;
            }

            set
            {
                masterTypeId = value;
            }
        }

        /// <summary>
        /// Requires a non-empty trimmed name, then applies checks by GroupId. Each failure shows a
        /// message or moves focus before returning false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!String.IsNullOrEmpty(_viewModel._vehicleModelMstData.BaseData.Name.Trim()))
                {
                    // GroupId 0 needs a selected group, a name that is not a duplicate, and no
                    // counted grid errors.
                    if (_viewModel._vehicleModelMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._vehicleModelMstData.GroupData.Id > 0)
                        {


                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            else if (CheckInvalidPropertiesData())
                            {
                                return true;
                            }
                            else return false;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._vehicleModelMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Name should not be Empty");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {

                // An exception is shown to the user and falls through to return false.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Chains three checks: entered data, required header fields in wpMaster, then required
        /// body fields in the rates, taxes and colors collections. The first failure stops the
        /// chain.
        /// </summary>
        private bool DoMasterValidation()
        {
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(wpMaster))
                {
                    if (mch.DoUserRequiredBodyValidationMst(_viewModel._vehicleModelMstData.RatesDataSource, userRequiredBodyDict)
                        && mch.DoUserRequiredBodyValidationMst(_viewModel._vehicleModelMstData.TaxesDataSource, userRequiredBodyDict) && mch.DoUserRequiredBodyValidationMst(_viewModel._vehicleModelMstData.ColorsDataSource, userRequiredBodyDict))
                    {
                        return true;
                    }
                    else
                    {
                        // Only the body check shows its message here; the earlier checks show
                        // their own messages or none.
                        msh.MessageBox(MessageType.Message, "Please enter required fields in Body");
                    }
                }

            }

            return false;
        }
        /// <summary>
        /// Returns true only when all three counts are zero. Otherwise it shows a single message,
        /// checking rates first, then taxes, then colors.
        /// </summary>
        private bool CheckInvalidPropertiesData()
        {
            bool result = false;
            if (ratesErrorCount <= 0 && taxesErrorCount <= 0 && colorsErrorCount <= 0)
            {
                result = true;
            }
            else if (ratesErrorCount > 0)
            {
                msh.MessageBox(MessageType.Error, "Errors in Product Rates, Please Correct the Errors");
            }
            else if (taxesErrorCount > 0)
            {
                msh.MessageBox(MessageType.Error, "Errors in Product Taxes, Please Correct the Errors");
            }
            else if (colorsErrorCount > 0)
            {
                msh.MessageBox(MessageType.Error, "Errors in Product Alternative Units, Please Correct the Errors");
            }

            return result;
        }

        /// <summary>
        /// Passes the name, type, edit mode and Id to the duplicate lookup, so the result depends
        /// on whether an existing record is being edited.
        /// </summary>
        private bool MasterExists()
        {
            
            return new MstHelper().DuplicateMasterExists(_viewModel._vehicleModelMstData.BaseData.Name, _viewModel._vehicleModelMstData.BaseData.TypeId, editMode, _viewModel._vehicleModelMstData.BaseData.Id);
        }

        /// <summary>
        /// Returns true when no chassis prefix is chosen (Id 0 or less) or when no other tree item
        /// uses the chosen prefix.
        /// </summary>
        private bool ChassisPrefixValidation()
        {
            if (_viewModel._vehicleModelMstData.ChassisPrefix.Id > 0)
            {
                List<VehicleMstTreeViewItem> tempList = new List<VehicleMstTreeViewItem>();
                if (!editMode)
                {
                    tempList = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.ChassisPrefix.Id.Equals(_viewModel._vehicleModelMstData.ChassisPrefix.Id)).ToList();

                }
                else
                {
                    // In edit mode, items with the same name are excluded first. For example,
                    // editing "A" with prefix 5 ignores "A" itself and fails only if another item
                    // uses 5.
                    tempList = vehicleModelMstTreeViewItemList.Where(x => !x.VehicleModelMstData.BaseData.Name.Equals(_viewModel._vehicleModelMstData.BaseData.Name)).ToList();
                    tempList = tempList.Where(x => x.VehicleModelMstData.ChassisPrefix.Id.Equals(_viewModel._vehicleModelMstData.ChassisPrefix.Id)).ToList();
                }
                if (tempList != null && tempList.Count > 0 )
                {
                    return false;
                }

                else
                {
                    return true;
                }
            }
            else return true;
        }
        /// <summary>
        /// Returns true without reading any grid; body checks happen in DoMasterValidation.
        /// </summary>
        public bool BodyValidation()
        {
            return true;
        }

        /// <summary>
        /// When Import is 0, it runs full validation and then saves a new master or updates the
        /// edited one. Any other Import value goes through the import checks instead.
        /// </summary>
        public int SaveMaster()
        {

            if (_viewModel._vehicleModelMstData.Import == 0)
            {
                if (DoMasterValidation())
                {
                    if (!editMode)
                    {
                        SaveProcessForTheNewlyCreatedMst();

                    }
                    else
                    {
                        // Edit mode is cleared before the update, so the next save is treated as
                        // new unless edit mode is set again.
                        editMode = false;


                        UpdateProcessForTheEditedMst();

                    }
                }
            }
            else
            {
                // Imported data uses its own verification. On failure it asks the user to fix
                // errors and save again, without saving.
                if (VerifytheImportingMaster())
                {
                    SavingDataProcess();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please correct the Errors and Click Save Button");
                }
            }
            // Returns 1 on every path, whether or not validation passed.
            return 1;
        }
    }
}
