/*
 * Provides a buy-back entry grid hosted in a custom window with Ok and Close buttons. Rows are
 * BuyBackData items in an observable collection that starts with one blank row and gains another
 * blank row whenever a row edit ends with every row complete. The colour, size, brand and category
 * columns get master lists loaded once in the constructor. Each row's product combo is filled when
 * it loads and while the user types, through ConfigurationHelper calls that share one ProductList
 * and, when party-wise products are enabled, are limited to the given party's products.
 */
using PrivoLia.TransactionsModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Helpers
{
    public partial class BuyBackWindowUC : UserControl
    {
        /// <summary>
        /// Bound to dgBody, so adding an item here adds a visible grid row.
        /// </summary>
        public ObservableCollection<BuyBackData> _bbDataSource;
        /// <summary>
        /// Starts empty and is passed to every ConfigurationHelper product call, which receives
        /// this same list each time.
        /// </summary>
        List<CommonMstData> ProductList;
        List<CommonMstData> SizeList, ColourList, BrandList, CatList;
        ListHelper lh;
        ConfigurationHelper ch;
        CommonMstData _party;
        public GarlaRex.ControlFactory.CustomWindow cwin;
        private bool constructorOpen = false;
        /// <summary>
        /// When party-wise products are enabled, party must be non-null, because the product
        /// handlers read its Id.
        /// </summary>
        public BuyBackWindowUC(CommonMstData party)
        {
            InitializeComponent();
            ProductList = new List<CommonMstData>();
            _party = party;
            SizeList = new List<CommonMstData>();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            cwin = new GarlaRex.ControlFactory.CustomWindow(this, "Ok", "Close", "Buy Back");
            cwin.Width = 1210;
            cwin.Height = 400;
            _bbDataSource = new ObservableCollection<BuyBackData>();
            // Seeds one blank row so the grid has a row to edit before anything is entered.
            _bbDataSource.Add(new BuyBackData());
            dgBody.ItemsSource = _bbDataSource;
            dgBody.LoadingRow += dgBuyBack_LoadingRow;
            dgBody.RowEditEnding += dgBuyBack_RowEditEnding;
            SizeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Size);
            ColourList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Colour);
            BrandList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Brand);
            CatList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Category);
            dgtcColour.ItemsSource = ColourList;
            dgtcSize.ItemsSource = SizeList;
            dgtcBrand.ItemsSource = BrandList;
            dgtcCategory.ItemsSource = CatList;
        }
        /// <summary>
        /// Appending only after validation means a new blank row appears only when the existing
        /// rows, including the one just edited, are all complete.
        /// </summary>
        void dgBuyBack_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (BBRowEditValidation())
            {
                _bbDataSource.Add(new BuyBackData());
            }
        }
        /// <summary>
        /// Each row must have a product Id above 0 and a Qty and Gross above zero, and the first
        /// failing row returns false. An empty collection also returns false. For example, rows {Id
        /// 5, Qty 2, Gross 100} and {Id 0} give false because of the blank second row.
        /// </summary>
        bool BBRowEditValidation()
        {
            bool result = false;
            if (_bbDataSource != null && _bbDataSource.Count() > 0)
            {
                int i = 0;

                foreach (var item in _bbDataSource)
                {
                    if (i <= _bbDataSource.Count() - 1)
                    {
                        if (item.Product.Id > 0 && item.Qty > decimal.Zero && item.Gross > decimal.Zero)
                        {
                            result = true;

                        }

                        else return false;
                    }
                    i++;
                }
            }
            return result;
        }

        /// <summary>
        /// Every row but the last is judged, and only when more than one row exists: with rows A, B
        /// and a trailing blank, A and B decide the result; with a single row the loop never checks
        /// it and the result is false.
        /// </summary>
        public bool bbValidation()
        {
            int i = 0;
            foreach (var item in _bbDataSource)
            {
                i++;
                if (i < _bbDataSource.Count)
                {
                    // This check requires Rate, whereas the row-edit check requires Gross.
                    if (item.Product.Id > 0 && item.Qty > decimal.Zero && item.Rate > decimal.Zero)
                    {

                        continue;
                    }
                    else
                        return false;

                }
            }
            return i > 1;
        }

        void dgBuyBack_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                BuyBackData obj = cb.DataContext as BuyBackData;
                if (obj != null)
                {
                    List<CommonMstData> tempproductslist = new List<CommonMstData>();

                    // Without party-wise products, the top 50 products are fetched only for a row
                    // that has no product yet. With the option on, the party-filtered list is
                    // always fetched. Otherwise the helper gets an empty list.
                    if (obj.Product.Id == 0 && !LoginUserOptions.EnablePartyWiseProducts)
                        tempproductslist = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Product, TalleTor.LandevelEnums.MasterType.Normal);
                    else if (LoginUserOptions.EnablePartyWiseProducts)
                        tempproductslist = lh.GetTop50MastersFromDataBaseBasedOnParty(TalleTor.LandevelEnums.MstTypeId.Product, TalleTor.LandevelEnums.MasterType.PartyProducts, _party);
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, obj.Product, ProductList, tempproductslist);

                }
                cb.KeyUp += cb_KeyUp;



            }
        }

        private void cb_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The party-wise branch passes the PartyProducts type and the party Id so that lookups
            // stay within that party's products. The other branch uses the plain overload.
            if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseProducts)
                ch.MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList, TalleTor.LandevelEnums.MasterType.PartyProducts, _party.Id);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }

            int ind = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This uses the same party-wise split as the text-input handler, so keyboard
            // navigation works against the same filtered list.
            if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseProducts)
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList, TalleTor.LandevelEnums.MasterType.PartyProducts, _party.Id);
            else
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
