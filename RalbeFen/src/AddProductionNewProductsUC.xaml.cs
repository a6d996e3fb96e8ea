/*
 * A WPF user control, shown inside a CustomWindow with Ok and Cancel buttons, that lets the user
 * enter a list of products in an editable grid. The grid starts with one blank row. When a row
 * edit ends and every row has a product chosen, another blank row is appended and focus moves to
 * its first cell. The product combo boxes draw on a product list loaded once in the constructor.
 * Deleting asks for confirmation and never removes the last remaining row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AddProductionNewProductsUC.xaml
    /// </summary>
    public partial class AddProductionNewProductsUC : UserControl
    {
        private AddProductionNewProducts _data;
        /// <summary>
        /// Backing collection of the body grid; each entry is one product row, and it always holds
        /// at least one row.
        /// </summary>
        public ObservableCollection<AddProductionNewProducts> _dataSource;
        private ObservableCollection<AddProductionNewProducts> _ftrDataSource;
        string text = string.Empty;
        //Products Mst Data
        List<ItemMstData> ProductList = null;
        ConfigurationHelper ch = new ConfigurationHelper();
        AutoServiceHelper ah = new AutoServiceHelper();

        MSGHelper msh = new MSGHelper();

        public CustomWindow win;

        /// <summary>
        /// default constructor
        /// </summary>
        public AddProductionNewProductsUC()
        {
            InitializeComponent();

            _data = new AddProductionNewProducts();
            _dataSource = new ObservableCollection<AddProductionNewProducts>();
            // The window hosts this control; a Width of NaN lets WPF size the window to its
            // content.
            win = new CustomWindow(this, "Ok", "Cancel", "Products");
            win.Height = 500;
            win.Width = double.NaN;

            // Seed row so the grid opens with one blank line to edit.
            _dataSource.Add(_data);
            _ftrDataSource = new ObservableCollection<AddProductionNewProducts>();

            dgBody.ItemsSource = _dataSource;
            dgFooter.ItemsSource = _ftrDataSource;

            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);

            ProductList = new ListHelper().GetTop50ItemMstDataList(MstTypeId.Product);

            ComboBox comboProduct = dgtmpProduct.CellEditingTemplate.LoadContent() as ComboBox;
            comboProduct.ItemsSource = ProductList;
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // A row is added only when every existing row has a product chosen. For example, with
            // row Ids 5 and 0 nothing is added, so at most one blank row exists at a time.
            if (CanAddNewRow())
            {
                AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// add new data to the datagrid
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            AddProductionNewProducts data = new AddProductionNewProducts();
            _dataSource.Add(data);
        }

        private bool CanAddNewRow()
        {
            foreach (AddProductionNewProducts item in _dataSource)
            {
                // An Id below 1 is treated as no product selected yet.
                if (item.Product.BaseData.Id < 1)
                {
                    return false;
                }
            }

            return true;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgBody.CurrentCell;
            // Keeps at least one row: with a single row, no prompt is shown and nothing is
            // removed.
            if (_dataSource.Count > 1)
            {
                AddProductionNewProducts packdetailRmvAll = dgBody.CurrentCell.Item as AddProductionNewProducts;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _dataSource.Remove(packdetailRmvAll);
                    // The remaining rows keep the headers set when they loaded, so they are
                    // renumbered here to close the gap.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _dataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            // Reset whether or not a row was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboProduct = sender as ComboBox;
            if (comboProduct != null)
            {
                // Focusing on load lets typing reach the combo as soon as the cell enters edit
                // mode.
                comboProduct.Focus();
                AddProductionNewProducts data = comboProduct.DataContext as AddProductionNewProducts;
                if (ProductList != null)
                {
                    // The helper receives the row's current product and the cached list to fill
                    // this combo.
                    ch.GetProductsListInProductLoadedEvent(comboProduct, data.Product, ProductList);
                }
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Each keystroke is passed to the helper together with the cached product list and the
            // shared text field.
            ch.ProductComboBox_PreviewTextInput(sender as ComboBox, e, ProductList, text);
        }
    }
}
