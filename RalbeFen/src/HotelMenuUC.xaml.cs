/*
 * A WPF user control that edits a list of menu rows in a data grid, each row holding a selected
 * product, and is hosted in a 300 by 400 window with Ok and Close buttons. The grid keeps one
 * trailing empty row: after a row edit ends, a new blank row is appended once the last row has a
 * product. The product combo box handlers share ProductList with the ch helper, which fills and
 * filters each combo box. Deleting a row asks for confirmation and renumbers the row headers, and
 * Validation reports whether the menu's first row has a product.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MasterType = TalleTor.LandevelEnums.MasterType;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HotelMenuUC.xaml
    /// </summary>
    public partial class HotelMenuUC : UserControl
    {
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;
        public ObservableCollection<HotelMenuData> _hotelMenuSource;
        HotelMenuData _data;
        /// <summary>
        /// Product list passed to every product combo box handler below, so the loaded, typing and
        /// key-down helpers all work on the same list.
        /// </summary>
        List<CommonMstData> ProductList;

        public CustomWindow cwin;

        #region Constructors

        public HotelMenuUC()
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = default(MSGHelper);
            // The control passes itself as the window's content, so callers show the menu through
            // cwin.
            cwin = new CustomWindow(this, "Ok", "Close", "Menu");
            cwin.Width = 300;
            cwin.Height = 400;
            _data = new HotelMenuData();
            _hotelMenuSource = new ObservableCollection<HotelMenuData>();
            // Starts the grid with one empty row, so there is always a row to type a product into.
            _hotelMenuSource.Add(_data);
            ProductList = new List<CommonMstData>();
            dgBody.ItemsSource = _hotelMenuSource;
            dgBody.LoadingRow += dgPayments_LoadingRow;
            dgBody.RowEditEnding += dgPayments_RowEditEnding;
            
        }
        #endregion

        #region  Generated Events

        #region Row Operations

        private void dgPayments_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row numbers are one-based, so index 0 shows "1" and index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgPayments_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }


        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // A blank row is added only when the last row already has a product, so repeated edits
            // never leave more than one empty row at the end.
            if (CanAddNewRow())
            {
                var _d = new HotelMenuData();
                _hotelMenuSource.Add(_d);
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        private bool CanAddNewRow()
        {
            if (_hotelMenuSource.Count > 0)
            {
                HotelMenuData _md = _hotelMenuSource[_hotelMenuSource.Count - 1];
                // An Id of 0 means no product has been chosen for the row yet.
                if (_md.Product.Id > 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region Methods

        #region Event Methods
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to full-row selection and selects the item under the current cell, so the
            // whole row is highlighted.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = ((dgBody.CurrentCell.Item as HotelMenuData));
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;

            // With a single row nothing is deleted, so the grid always keeps at least one row.
            if (this._hotelMenuSource.Count > 1)
            {
                HotelMenuData _d = (dgBody.CurrentCell.Item as HotelMenuData);
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _hotelMenuSource.Remove(_d);
                    // Headers are set only when rows load, so the remaining rows are renumbered
                    // here; for example, deleting row 2 of 4 turns row 3's header into "2".
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _hotelMenuSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            // Restores cell selection, undoing the full-row mode set when a row number is clicked.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion
        #region  Entry methods
        /// <summary>
        /// This method is to validate that the first menu row has a product.
        /// </summary>
        /// <returns></returns>
        public bool Validation()
        {
            int cou = 0;
            foreach (var a in _hotelMenuSource)
            {
                cou = cou + 1;
                // The last row is the trailing blank entry row and is never checked. With three
                // rows only row 0 is tested, and with a single row the condition fails, so the
                // method returns false.
                if (cou < _hotelMenuSource.Count)
                {
                    if (a.Product.Id > 0)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }

        #endregion
        #endregion

        #endregion

        #region Combobox Events

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                // While this flag is set, the combo box is neither focused nor refilled.
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cmb.Focus();
                    HotelMenuData _m = cmb.DataContext as HotelMenuData;
                    if (_m != null)
                    {
                        List<CommonMstData> _list = new List<CommonMstData>();
                        // A product list is fetched only for rows with no product yet; a row that
                        // already has one gets an empty list.
                        if (_m.Product.Id == 0)
                        { _list = lh.GetTop50MastersFromDataBase(MstTypeId.ConfSharePayCode, MasterType.Product); }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, _m.Product, ProductList, _list);

                    }

                }
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing and key presses both pass the same type arguments and ProductList, so search
            // and navigation work on the same product source.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ConfSharePayCode, sender as ComboBox, e, ProductList, MasterType.Product, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ConfSharePayCode, sender as ComboBox, e, ProductList, MasterType.Product, 0);
        }
        #endregion
    }
}
