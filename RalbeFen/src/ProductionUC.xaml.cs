/*
 * Hosts an editable grid of production lines, each a ProductionData holding a product group,
 * product, grade and quantity, bound through the _productionDataSource collection. The grid keeps
 * one blank entry row at the end: when a row edit ends and the last row has both a product and a
 * positive quantity, a fresh row is appended. Rows are removed either by the Delete key after a
 * row header has been clicked or by the context menu, each asking for confirmation and renumbering
 * the headers. The three combo boxes in each row cascade: picking a group can clear the product
 * and grade, and picking a product can clear a grade it does not offer. Lookup lists come from
 * ListHelper, while typing and key handling in the combos are handed to ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

using TalleTor.Constants;
using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using PrivoLia.ProductionModels;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionUC.xaml
    /// </summary> 
    public partial class ProductionUC : System.Windows.Controls.UserControl
    {
        //Objects
        public ObservableCollection<ProductionData> _productionDataSource;

        /// <summary>
        /// Lists handed to the ConfigurationHelper calls below as the backing list of each combo's
        /// lookup; ProductList serves the product combo when no group is chosen and
        /// GroupBasedProductList when one is.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();
        /// <summary>
        /// The first, empty row, which the main constructor puts into the collection.
        /// </summary>
        private ProductionData _data;
        public CustomWindow cwin;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;
        private Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// All Account Controls Initilaization
        /// </summary>
        public ProductionUC()
        {
            this.InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            // Seeding the collection with one empty row gives the grid an entry row before
            // anything is typed; CanAddNewRow later appends further rows after it.
            _data = new ProductionData();
            // The hosting CustomWindow is given a fixed size of 1210 by 400.
            cwin = new CustomWindow(this, "Add", "Close", "Payments");
            cwin.Width = 1210;
            cwin.Height = 400;
            _productionDataSource = new ObservableCollection<ProductionData>();
            _productionDataSource.Add(_data);
            userRequiredBodyDict = new Dictionary<string, string>();
            dgBody.ItemsSource = _productionDataSource;
            // Three grid handlers are wired here: row header numbering, appending a blank row
            // after an edit, and Delete-key removal.
            dgBody.LoadingRow += new EventHandler<System.Windows.Controls.DataGridRowEventArgs>(dgPayments_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<System.Windows.Controls.DataGridRowEditEndingEventArgs>(dgPayments_RowEditEnding);
            dgBody.PreviewKeyDown += dgPayments_PreviewKeyDown;
        }
        /// <summary>
        /// If forConfiguration is True  No Code Will be Executed 
        /// This condition is used to avoid error while loading this control in Controls Configuration.
        /// </summary>
        /// <param name="forConfiguration"></param>
        public ProductionUC(bool forConfiguration)
        {
            // Only the XAML tree is built: no helpers, no collection and no grid handlers are set,
            // so dgBody has no ItemsSource, although the field initializer lists are still
            // created.
            this.InitializeComponent();
        }
        /// <summary>
        /// Row No Number For DataGridRow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPayments_LoadingRow(object sender, EventArgs e)
        {
            ((e as DataGridRowEventArgs).Row).Header = ((e as DataGridRowEventArgs).Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// New Entry row Will add when it comes to last row of datagrid(RowHeader Of datagrod without any Controls)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPayments_RowEditEnding(object sender, EventArgs e)
        {
            // This runs whenever any row's edit ends, but CanAddNewRow looks only at the last
            // item, so editing an earlier row appends nothing while the trailing row is still
            // blank.
            if (CanAddNewRow())
            {
                ProductionData bData = new ProductionData();
                _productionDataSource.Add(bData);
            }
        }

        /// <summary>
        /// True only when the collection is non-empty and its last row has Product.Id above 0 and
        /// Qty above 0; for example, a last row with product 7 and Qty 2 returns true, while Qty 0
        /// returns false, so no second blank row is added.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_productionDataSource.Count > 0)
            {
                ProductionData vble = _productionDataSource[(_productionDataSource.Count) - 1];
                if (vble.Product.Id > 0 && vble.Qty > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Datagrid Delete Handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPayments_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes a row only in FullRow mode, which DataGridRNo_MouseLeftButtonUp sets
            // when a row header is clicked; in cell mode the key goes to DataGridHelper instead.
            if (e.Key == Key.Delete)
            {
                if ((dgBody as DataGrid).SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentCell = (dgBody as DataGrid).CurrentCell;
                    // With a single row left nothing is removed, so the grid never becomes empty
                    // and keeps its entry row.
                    if (_productionDataSource.Count > 1)
                    {
                        ProductionData cpd = (dgBody as DataGrid).CurrentCell.Item as ProductionData;
                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                        {
                            _productionDataSource.Remove(cpd);
                            // LoadingRow numbers rows only as they load, so after a removal the
                            // remaining headers are renumbered through DataGridHelper using the
                            // new count.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody as DataGrid, _productionDataSource.Count);
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Row deleted successfully.");
                        }
                    }
                    (dgBody as DataGrid).SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    // Selection returns to cell mode and focus goes back to the grid whether or
                    // not the row was removed.
                    dgBody.Focus();
                }
                else
                {
                    ProductionData cpd = (dgBody as DataGrid).CurrentCell.Item as ProductionData;
                    // In cell mode the key event is passed to the DataGridHelper routine that
                    // handles the last cell's key behaviour.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody as DataGrid, e);
                    (dgBody as DataGrid).SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            (dgBody as DataGrid).SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// Row Header Mouse Control For select an Entire Row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (dgBody as DataGrid).SelectionUnit = DataGridSelectionUnit.FullRow;
            (dgBody as DataGrid).SelectedItem = (dgBody as DataGrid).CurrentCell.Item as ProductionData;
        }

        /// <summary>
        /// Right Click Context menu Delete Command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = (dgBody as DataGrid).CurrentCell;
            // These are the same removal steps as the Delete key path, but FullRow mode is not
            // required; the item under the current cell is removed after a Yes answer.
            if (_productionDataSource.Count > 1)
            {
                ProductionData cpd = (dgBody as DataGrid).CurrentCell.Item as ProductionData;
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                {
                    _productionDataSource.Remove(cpd);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody as DataGrid, _productionDataSource.Count);
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Row deleted successfully.");
                }
            }
            (dgBody as DataGrid).SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Entry Data grid Body  Mandatory Controls Validation
        /// </summary>
        /// <returns></returns>
        public bool Validation()
        {
            // Rows are counted during the walk, so the trailing entry row (where i equals Count)
            // is never checked, and the method returns on the first row it checks; with rows
            // [product 5, Qty 3] plus a blank last row it returns true, while with only the blank
            // row (Count 1) no row passes the check and the result is false.
            int i = 0;
            foreach (ProductionData data in _productionDataSource)
            {
                i++;
                if (i < _productionDataSource.Count)
                {
                    if (data.Product.Id > 0 && data.Qty > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        #region "Product Group"
        /// <summary>
        /// Focusing on load lets the cell's editing template take keyboard input at once; when the
        /// row has no group yet (Id 0) the first 50 Production groups are fetched, otherwise an
        /// empty list is passed and the helper works from the row's current group and
        /// ProductGroupList.
        /// </summary>
        private void comboProductsGroup_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                cmbBox.Focus();
                ProductionData _dataTrxJobOrderUC = cmbBox.DataContext as ProductionData;
                if (_dataTrxJobOrderUC != null)
                {
                    List<MstType> _values = new List<MstType>();
                    if (_dataTrxJobOrderUC.ProductsGroupMstType.Id == 0)
                    {
                        _values = lh.GetTop50GroupList(TalleTor.LandevelEnums.MstTypeId.Production);
                    }
                    ch.GetProductsGroupListInGroupLoadedEvent(cmbBox, _dataTrxJobOrderUC.ProductsGroupMstType, ProductGroupList, _values);
                }
            }
        }
        /// <summary>
        /// Typing in the group combo is searched by ConfigurationHelper against ProductGroupList.
        /// </summary>
        private void comboProductsGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production, sender as ComboBox, e, ProductGroupList, TalleTor.LandevelEnums.MasterType.ProductsGroup);
        }

        private void comboProductsGroup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                ProductionData _dataTrxJobOrderUC = cmbBox.DataContext as ProductionData;
                if (_dataTrxJobOrderUC != null)
                {
                    if (_dataTrxJobOrderUC.ProductsGroupMstType != null && _dataTrxJobOrderUC.ProductsGroupMstType.Id > 0)
                    {
                        // Moving to a group that is not the current product's parent clears both
                        // product and grade, since the grade list depends on the product; for
                        // example, group 4 chosen while the product's ParentId is 9 resets both,
                        // while group 9 keeps them.
                        if (_dataTrxJobOrderUC.ProductsGroupMstType.Id != _dataTrxJobOrderUC.Product.ParentId)
                        {
                            _dataTrxJobOrderUC.Product = new CommonMstData();
                            _dataTrxJobOrderUC.Grade = new CommonMstData();
                        }

                    }
                }
            }
        }

        private void comboProductsGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation in the group combo is handled by ConfigurationHelper with
            // ProductGroupList.
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.Production, sender as ComboBox, e, ProductGroupList, TalleTor.LandevelEnums.MasterType.ProductsGroup);
        }
        #endregion

        #region "Product"
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                cmbBox.Focus();
                ProductionData _dataTrxJobOrderUC = cmbBox.DataContext as ProductionData;
                if (_dataTrxJobOrderUC != null)
                {
                    List<CommonMstData> _values = new List<CommonMstData>();
                    // The source is chosen as follows: with a group, the first 50 products under
                    // that group id; with no group and no product, the first 50 of all products;
                    // with no group but a product already set, an empty list, leaving the helper
                    // to show the current product.
                    if (_dataTrxJobOrderUC.ProductsGroupMstType.Id > 0)
                    {
                        _values = lh.GetTop50MastersFromDataBaseBasedOnParentId(TalleTor.LandevelEnums.MstTypeId.Production, TalleTor.LandevelEnums.MasterType.GroupHasProduct, _dataTrxJobOrderUC.ProductsGroupMstType.Id.ToString());
                    }
                    else
                    {
                        if (_dataTrxJobOrderUC.Product.Id == 0)
                        {
                            _values = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Production, TalleTor.LandevelEnums.MasterType.Products);
                        }
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmbBox, _dataTrxJobOrderUC.Product, ProductList, _values);
                }
            }
        }
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                ProductionData _dataTrxJobOrderUC = cmbBox.DataContext as ProductionData;
                // With a group chosen, typing searches only that group's products through
                // GroupBasedProductList and passes the group id; without a group it searches all
                // products through ProductList.
                if (_dataTrxJobOrderUC.ProductsGroupMstType.Id > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production, sender as ComboBox, e, GroupBasedProductList, TalleTor.LandevelEnums.MasterType.GroupHasProduct, _dataTrxJobOrderUC.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production, sender as ComboBox, e, ProductList, TalleTor.LandevelEnums.MasterType.Products);
                }
            }
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int TabIndex = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                ProductionData data = cmbBox.DataContext as ProductionData;
                if (data != null)
                {
                    // A chosen product keeps the row's grade only if that grade's Id is among the
                    // product's grades; for grades with Ids 1 and 3, a current grade Id 5 is
                    // replaced by an empty CommonMstData.
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        var result = lh.GetGradesListBasedOnProduct(data.Product);
                        if (result.Where(x => x.Id.Equals(data.Grade.Id)).Count() == 0)
                        {
                            data.Grade = new CommonMstData();
                        }
                    }
                    else
                    {
                        // Clearing the product also clears the grade, so a row never holds a grade
                        // without a product.
                        data.Grade = new CommonMstData();
                    }
                }
            }
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.Production, sender as ComboBox, e, ProductGroupList, TalleTor.LandevelEnums.MasterType.ProductsGroup);
        }
        #endregion

        #region "Grade"
        private void comboGrade_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                cmbBox.Focus();
                ProductionData data = cmbBox.DataContext as ProductionData;
                if (data != null)
                {
                    // The items are rebuilt on every load: the grades of the row's product when
                    // one is chosen, otherwise the GradeList field; a grade the product does not
                    // offer is cleared, matching comboProduct_SelectionChanged.
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        var result = lh.GetGradesListBasedOnProduct(data.Product);
                        cmbBox.ItemsSource = result;
                        if (result.Where(x => x.Id.Equals(data.Grade.Id)).Count() == 0)
                        {
                            data.Grade = new CommonMstData();
                        }
                    }
                    else
                    {
                        data.Grade = new CommonMstData();
                        cmbBox.ItemsSource = GradeList;
                    }
                }
                else
                {
                    // Without a ProductionData context the combo still gets GradeList as its
                    // items.
                    cmbBox.ItemsSource = GradeList;
                }
            }
        }
        private void comboGrade_PreviewTextInput(object sender, TextCompositionEventArgs e)
        { 
            // Typing in the grade combo is searched by ConfigurationHelper against GradeList,
            // using the MstTypeId and MasterType values given here.
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.EntryForItmForDgvLkp, sender as ComboBox, e, GradeList, TalleTor.LandevelEnums.MasterType.Products);
        }
        private void comboGrade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for grades goes through ComboMastersPreviewKeyDown with the same list
            // and type values as the typing handler above.
            ch.ComboMastersPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.EntryForItmForDgvLkp, sender as ComboBox, e, GradeList, TalleTor.LandevelEnums.MasterType.Products);
        }  
        #endregion         
    }
}
