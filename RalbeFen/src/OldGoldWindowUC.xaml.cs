/*
 * Shows and edits a grid of old gold entries inside a custom dialog window. The data constructor
 * copies the caller's rows into the view model, loads the product list, binds the grid and applies
 * saved body configuration, then hooks row loading, edit ending and key events. When the last row
 * has product, quantity and gold set, a blank row is appended after it, so the grid keeps a
 * trailing empty row. Deleting or inserting a row asks for confirmation, then refreshes the footer
 * totals and row numbers. Validation checks every row except the last. The stone button opens a
 * nested dialog, copies its rows back and sums them onto the current row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

using GarlaRex.Helpers;
using TalleTor.Helpers;
using RalbeFen.Jewellery;

using GarlaRex;
using TalleTor.FusilEnums;
using PrivoLia.JewelleryModel;
using TalleTor.Constants;
using MasterType = TalleTor.LandevelEnums.MasterType;

using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for OldGoldWindowUC.xaml
    /// </summary>
    public partial class OldGoldWindowUC : UserControl
    {
        #region Variable Declaration Area
        public PrivoLia.JewelleryModel.OldGoldDetailsViewModel _viewModel;
        MSGHelper msh;
        /// <summary>
        /// Hosting dialog built in the data constructor; its size is fixed there at 1100 by 350.
        /// </summary>
        public GarlaRex.ControlFactory.CustomWindow cwin;
        GarlaRex.Helpers.ConfigurationHelper ch;
        ListHelper lh;
        /// <summary>
        /// Set to true only by the data constructor; comboProduct_Loaded checks it, so a control
        /// built with the configuration constructor never focuses or fills product combos.
        /// </summary>
        bool constructorOpen = false;
        #endregion
        /// <summary>
        /// Passed by ref to the configuration helper, so it is created before ApplyingConfiguration
        /// runs.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict;

        public OldGoldWindowUC(ObservableCollection<OldGoldDetailsBodyData> oldGoldDataSource)
        {
            InitializeComponent();
            _viewModel = new PrivoLia.JewelleryModel.OldGoldDetailsViewModel();

            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new MSGHelper();
            lh = new ListHelper();

            constructorOpen = true;
            this.cwin = new GarlaRex.ControlFactory.CustomWindow(this, "Ok", "Close", "Old Gold Details");
            this.cwin.Width = 1100;
            this.cwin.Height = 350;


            // The product list is cached before the rows are loaded, so product combos that load
            // afterwards can read _viewModel._productList.
            ComboBoxesLists();
            GetOldGoldDetailsData(oldGoldDataSource);
            userRequiredBodyDict = new Dictionary<string, string>();
            // Rebinding here also covers a null or empty input, where GetOldGoldDetailsData binds
            // nothing and the view model's own collection is shown unchanged.
            dgBody.ItemsSource = _viewModel._oldGoldDataSource;
            ApplyingConfiguration();


            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
        }

        /// <summary>
        /// Only builds the visual tree: no view model, helpers or window are created, and
        /// constructorOpen stays false.
        /// </summary>
        public OldGoldWindowUC(bool forConfiguration)
        {
            this.InitializeComponent();
        }

        #region ApplyingConfiguration Area

        void ApplyingConfiguration()
        {
            // The key is the same title given to the window; a null result means no saved layout,
            // and the grid keeps its XAML setup.
            XElement accountXElement = this.ch.GetApplyingConfiguraionXElementForCustomWindows("Old Gold Details");

            if (accountXElement != null)
            {
                foreach (var item in accountXElement.Elements())
                {
                    // Only the "Body" child is applied, and only to dgBody; any other child
                    // element is ignored.
                    if (item.Name.ToString().Equals("Body"))
                    {
                        this.ch.ApplyingAdvancedBodyConfiguration(this.dgBody, null, null, item, ref userRequiredBodyDict);
                    }

                }
            }
        }
        #endregion

        #region DataGrid Events
        /// <summary>
        /// In full-row mode, which a click on the row number turns on, Delete removes the current
        /// row after a prompt. It refuses when only one row remains, so the grid never goes empty.
        /// In cell mode the key goes to the shared last-cell handler.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (dgBody.CurrentCell != null)
                    {
                        if (_viewModel._oldGoldDataSource.Count > 1)
                        {
                            OldGoldDetailsBodyData oldGoldDetailsBodyData = dgBody.CurrentCell.Item as OldGoldDetailsBodyData;

                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._oldGoldDataSource.Remove(oldGoldDetailsBodyData);
                                // The view model recalculates its rows first, then the footer
                                // totals are rebuilt from what is left.
                                _viewModel.RowAddingProcess();
                                _viewModel.UpdateFooterData();

                                // Rows that are already loaded keep their old headers, so the
                                // numbers are rebuilt for the new count.
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._oldGoldDataSource.Count);
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                            }
                        }
                    }


                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Runs for every key, so any key press drops the grid out of full-row mode.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Footer totals are refreshed on every row edit end. A blank row is appended only when the
        /// last row is complete. Example: last row with Product.Id 5, Qty 2, Gold 10.5 adds a row;
        /// with Qty 0 nothing is added.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (CanAddNewRow()) //Creating a new row
            {
                OldGoldDetailsBodyData oldGoldDetailsBodyData = new OldGoldDetailsBodyData(_viewModel);
                _viewModel._oldGoldDataSource.Add(oldGoldDetailsBodyData);
                // With a null e the row is still added, but focus does not move into it.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Only the last row is tested, and RawWeight is not required here, unlike in Validation.
        /// An empty collection returns false, so an empty grid never gets a row from this path.
        /// </summary>
        bool CanAddNewRow()
        {
            if (_viewModel._oldGoldDataSource.Count > 0)
            {
                OldGoldDetailsBodyData oldGoldDetailsBodyData = _viewModel._oldGoldDataSource[_viewModel._oldGoldDataSource.Count - 1];

                if (
                    oldGoldDetailsBodyData.Product.Id > 0 &&
                    oldGoldDetailsBodyData.Qty > 0 &&
                    oldGoldDetailsBodyData.Gold > 0
                    )

                    return true;
            }
            return false;
        }


        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The header is 1-based, so index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Masters Area

        void ComboBoxesLists()
        {
            // Caches up to the first 50 products; combo loading and text input fall back to this
            // list when no group filter is set.
            this._viewModel._productList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Product);
        }

        #endregion

        #region Other Method Area

        void GetOldGoldDetailsData(ObservableCollection<OldGoldDetailsBodyData> oldGoldDataSource)
        {
            // A null or empty input leaves the view model's collection as it was.
            if (oldGoldDataSource != null && oldGoldDataSource.Count > 0)
            {
                _viewModel._oldGoldDataSource.Clear();
                foreach (OldGoldDetailsBodyData item in oldGoldDataSource)
                {
                    // The caller's own item objects are added, not copies, so grid edits change
                    // the caller's instances.
                    _viewModel._oldGoldDataSource.Add(item);
                }
                dgBody.ItemsSource = _viewModel._oldGoldDataSource;

                _viewModel.UpdateFooterData();
                // With the RMA option on, the helper marks some body fields of these loaded rows
                // as non-editable.
                if (LoginUserOptions.EnableRMA)
                    new RalbeFen.Helpers.AccountBarcodeHelper().SetNonEditableFieldsInBodyOfOldGoldData(_viewModel._oldGoldDataSource, dgBody);
            }
        }

        #endregion

        #region RowHeader Events
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            // Selecting the whole row puts the grid in the full-row state that the Delete key path
            // needs.
            dgBody.SelectedItem = dgBody.CurrentCell.Item as OldGoldDetailsBodyData;
        }

        /// <summary>
        /// Same delete flow as the Delete key in full-row mode, including the one-row floor and the
        /// prompts.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                if (_viewModel._oldGoldDataSource.Count > 1)
                {
                    OldGoldDetailsBodyData oldGoldDetailsBodyData = dgBody.CurrentCell.Item as OldGoldDetailsBodyData;

                    if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._oldGoldDataSource.Remove(oldGoldDetailsBodyData);
                        _viewModel.RowAddingProcess();
                        _viewModel.UpdateFooterData();

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._oldGoldDataSource.Count);

                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            RowInsertProcess();
        }

        /// <summary>
        /// Puts a blank row above the current row. Example: rows [A, B, blank] with B current at
        /// index 1 places the new row at index 1 and moves B to 2. The grid needs more than one
        /// row, and the current item must be in the collection.
        /// </summary>
        void RowInsertProcess()
        {
            if (dgBody.CurrentCell != null)
            {
                if (_viewModel._oldGoldDataSource.Count > 1)
                {
                    OldGoldDetailsBodyData oldGoldDetailsBodyData = dgBody.CurrentCell.Item as OldGoldDetailsBodyData;

                    if (_viewModel._oldGoldDataSource.Contains(oldGoldDetailsBodyData) && msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                    {

                        OldGoldDetailsBodyData oldGoldDataSource = new OldGoldDetailsBodyData(_viewModel);

                        _viewModel._oldGoldDataSource.Insert(_viewModel._oldGoldDataSource.IndexOf(oldGoldDetailsBodyData), oldGoldDataSource);

                        // The deletion helper is reused here only to renumber headers for the new
                        // count.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._oldGoldDataSource.Count);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row Inserted successfully.");
                    }
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Return true if the mandatory fields are having data else false
        /// </summary>
        public bool Validation()
        {
            // Each item is counted as it is visited, so the last row, normally the trailing blank
            // one, is never checked. Every earlier row needs product, quantity, raw weight and
            // gold above zero. The result needs at least one row besides the last. Example: three
            // rows with the first two complete gives true; a single row gives false.
            int count = 0;
            foreach (OldGoldDetailsBodyData item in _viewModel._oldGoldDataSource)
            {
                count++;
                if (count < _viewModel._oldGoldDataSource.Count)
                {
                    if (item.Product.Id > 0 &&
                        item.Qty > 0 &&
                        item.RawWeight > 0 &&
                        item.Gold > 0 
                        )
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return count > 1;
        }

        #endregion

        #region Product ComboBox


        /// <summary>
        /// Fires as each product combo loads. It works only for a data-constructed control and
        /// while ProductComboBox.accoountWindowOpened is false.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<long> GroupIdList = GetBodyProductParentIdList();
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !GarlaRex.ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();

                    OldGoldDetailsBodyData oldGoldDetailsData = (cb.DataContext as OldGoldDetailsBodyData);

                    if (oldGoldDetailsData != null)
                    {
                        List<CommonMstData> GroupIdProducts = new List<CommonMstData>();
                        // Candidates are fetched only for a row with no product yet: products of
                        // the configured groups if any, else the top 50. A row that already has a
                        // product passes an empty list.
                        if (oldGoldDetailsData.Product.Id == 0)
                        {

                            if (GroupIdList != null && GroupIdList.Count > 0)
                            {
                                List<int> comboRefTypeIds = new List<int>();
                                comboRefTypeIds.Add(Convert.ToInt32(MstTypeId.Product));

                                GroupIdProducts = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(comboRefTypeIds, MasterType.Group, "%", GroupIdList);
                            }
                            else
                                GroupIdProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Product);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(
                           cb,
                            oldGoldDetailsData.Product,
                            _viewModel._productList,
                            GroupIdProducts
                            );
                    }
                }
            }

        }

        /// <summary>
        /// Splits the column's comma-separated GroupId into numbers, for example "3,7" becomes [3,
        /// 7]. An empty GroupId gives an empty list. Convert.ToInt64 throws FormatException for any
        /// part that is not a number.
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            List<long> GroupIdList = new List<long>();
            if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] GroupIds = dgtmpProduct.GroupId.Split(',');
                if (GroupIds != null && GroupIds.Count() > 0)
                {
                    foreach (var item in GroupIds)
                    {
                        GroupIdList.Add(Convert.ToInt64(item));
                    }
                }
            }
            return GroupIdList;
        }

        /// <summary>
        /// Typed text is matched against the configured groups when there are any, otherwise
        /// against the cached product list.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> GroupIdList = GetBodyProductParentIdList();
            if (GroupIdList != null && GroupIdList.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group, GroupIdList);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel._productList, MasterType.Product, 0);
        }


        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForBodyProductCB(sender, e);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }


        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion Product ComboBox

        #region Dynamically added ComboBoxes PreviewKeyDown and GotFocus Events



        /// <summary>
        /// Key handling is passed on only when group ids are configured; otherwise this handler
        /// does nothing.
        /// </summary>
        private void PreviewKeyDownForBodyProductCB(object sender, KeyEventArgs e)
        {
            List<long> GroupIdList = GetBodyProductParentIdList();
            if (GroupIdList != null && GroupIdList.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group, GroupIdList);

        }

        #endregion Dynamically added ComboBoxes PreviewKeyDown and GotFocus Events

        #region StoneDetails

        /// <summary>
        /// Opens the stone dialog on the current row's stones. On Cancel the row is left as it was.
        /// On OK the row's stones are cleared first and refilled only if the stone dialog
        /// validates, so a failed validation leaves no stones and zero totals.
        /// </summary>
        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
            OldGoldDetailsBodyData oldGoldDetailsBodyData = dgBody.CurrentCell.Item as OldGoldDetailsBodyData;

            RalbeFen.Jewellery.StoneDeatilsWindowUC stoneUC = new Jewellery.StoneDeatilsWindowUC(oldGoldDetailsBodyData.StonesDataSource);
            stoneUC.cwin.ShowDialog();

            if (stoneUC.cwin.OKClicked)
            {
                oldGoldDetailsBodyData.StonesDataSource.Clear();

                if (stoneUC.Validation())//validation
                {
                    if (stoneUC._viewModel._stonesDataSource != null && stoneUC._viewModel._stonesDataSource.Count > 0)
                    {
                        foreach (StoneDeatilsData item in stoneUC._viewModel._stonesDataSource)
                        {
                            StoneDeatilsData newData = StoneDetailsDataFilling(item, stoneUC);
                            oldGoldDetailsBodyData.StonesDataSource.Add(newData);
                        }
                    }

                }

                stoneUC._viewModel.UpdateFooterData();

                // Totals are summed from the copied list, for example stones of 0.5 and 0.3 carat
                // give a StoneCarat of 0.8.
                oldGoldDetailsBodyData.StoneCarat = oldGoldDetailsBodyData.StonesDataSource.Sum(x => x.StoneCarat);
                oldGoldDetailsBodyData.StonesWeight = oldGoldDetailsBodyData.StonesDataSource.Sum(x => x.StoneWeight);
                oldGoldDetailsBodyData.StonesCharges = oldGoldDetailsBodyData.StonesDataSource.Sum(x => x.TotalValue);
            }
        }

        /// <summary>
        /// Makes a new stone object tied to the dialog's view model and copies six values into it:
        /// stone, carat, CF, weight, charge and total value.
        /// </summary>
        StoneDeatilsData StoneDetailsDataFilling(StoneDeatilsData data, RalbeFen.Jewellery.StoneDeatilsWindowUC uc)
        {
            StoneDeatilsData newData = new StoneDeatilsData(uc._viewModel);

            newData.Stone = data.Stone;
            newData.StoneCarat = data.StoneCarat;
            newData.StoneCF = data.StoneCF;
            newData.StoneWeight = data.StoneWeight;
            newData.StoneCharge = data.StoneCharge;
            newData.TotalValue = data.TotalValue;

            return newData;
        }
        #endregion Stone Details
    }
}
