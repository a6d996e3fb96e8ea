/*
 * Builds a form for entering scheme offers: a barcode header, normal, combo and bill scheme
 * panels, and seven data grids, each bound to a collection on one InfinitySchemesViewModel created
 * in the constructor. The constructor binds panels and grids, fills the scheme type and property
 * type combos from enums, hooks grid and combo events, and then preselects the entry with Id 1 in
 * each combo. When a grid row finishes editing, a CanAddNewRowFor method checks every row of that
 * grid, and a blank row is appended only if all of them are complete. Changing either combo
 * dispatches on the selected scheme type to a method that lays out the matching scheme body, while
 * the ValidationFor methods apply the same row rules but skip each grid's last row.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.FusilEnums;

namespace ZendaVan.InfinitySchemes
{
    public partial class InfinitySchemesNewUC : UserControl
    {
        #region Private Variables
        long _transId = 0;
        int _menuItemId = 0;

        bool editMode = false;
        int editedVoucherNo = 0;
        string editedVoucherSeries = string.Empty;
        System.Xml.Linq.XElement voucherEditXEle;

        #region  IDhelper classes and objects
        /// <summary>
        /// Single owner of all form state: the panel data objects, the combo lists and the grid
        /// collections. Every new grid row is constructed with a reference to it.
        /// </summary>
        InfinitySchemesViewModel _viewModel;
        ListHelper lh;
        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        #endregion
        #endregion

        #region Constructor and Private Methods

        public InfinitySchemesNewUC()
        {
            InitializeComponent();
            #region Initial Settings
            #region Initial Assignments
            // The view model must exist before anything below, since every binding, list and
            // handler reads from it.
            _viewModel = new InfinitySchemesViewModel();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            #endregion
            #region Search Assignment Control Settings
            _viewModel._userBranchesList = lh.GetTop50MastersFromDataBase(MstTypeId.AccountLedger, MasterType.AccountGroup);
            #endregion
            #region Data Assignment
            // Each panel gets its own data object, but the combos' selections are read from
            // _normalSchemesData, which AssignNormalQtyScheme writes and
            // ApplySchemeBodyBasedOnSchemeType reads.
            wpBarcode.DataContext = _viewModel._headerData;
            wpNormalSchemes.DataContext = _viewModel._normalSchemesData;
            wpComboSchemes.DataContext = _viewModel._comboSchemesData;
            wpBillSchemes.DataContext = _viewModel._billSchemesData;
            // Combo Sources Assignment
            _viewModel.schemeTypeList = new List<MstType>();
            _viewModel.schemeTypeList = GetSchemeTypeList();
            // Scheme type entries are MstType objects keyed by the enum's integer value, which is
            // what the Id comparisons in ApplySchemeBodyBasedOnSchemeType rely on.
            comboSchemeType.ItemsSource = _viewModel.schemeTypeList;

            _viewModel.schemePropertyTypeList = new List<MstType>();
            _viewModel.schemePropertyTypeList = GetSchemePropertyTypeList();
            comboSchemePropertyType.ItemsSource = _viewModel.schemePropertyTypeList;
            // Datagrid Assignment
            dgNSQty.ItemsSource = _viewModel._normalSchemesQtyDataSource;
            // The grids bind straight to the view model collections, so rows added by the
            // RowEditEnding handlers show up without rebinding.
            dgNSDiscount.ItemsSource = _viewModel._normalSchemesDiscountDataSource;
            dgNSQtyBase.ItemsSource = _viewModel._normalSchemesQtyBaseDataSource;
            dgNSLMRPD.ItemsSource = _viewModel._normalSchemesLMRPDataSource;
            dgNSFRD.ItemsSource = _viewModel._normalSchemesFRDataSource;
            dgCSDiscount.ItemsSource = _viewModel._comboSchemesDataSource;
            dgBSDiscount.ItemsSource = _viewModel._billSchemesDataSource;
            //Events Subscription
            dgNSQty.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgNSQty_LoadingRow);
            dgNSDiscount.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgNSDiscount_LoadingRow);
            dgNSQtyBase.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgNSQtyBase_LoadingRow);
            dgNSLMRPD.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgNSLMRPD_LoadingRow);
            dgNSFRD.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgNSFRD_LoadingRow);
            dgCSDiscount.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgCSDiscount_LoadingRow);
            dgBSDiscount.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBSDiscount_LoadingRow);

            // These handlers are what grow each grid: a blank row is appended only once every
            // existing row passes that grid's completeness check.
            dgNSQty.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgNSQty_RowEditEnding);
            dgNSDiscount.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgNSDiscount_RowEditEnding);
            dgNSQtyBase.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgNSQtyBase_RowEditEnding);
            dgNSLMRPD.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgNSLMRPD_RowEditEnding);
            dgNSFRD.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgNSFRD_RowEditEnding);
            dgCSDiscount.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgCSDiscount_RowEditEnding);
            dgBSDiscount.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBSDiscount_RowEditEnding);

            // Both combos share one dispatch, so changing the property type re-runs the layout
            // chosen by the current scheme type; the property type itself is not read there.
            comboSchemeType.SelectionChanged += comboSchemeType_SelectionChanged;
            comboSchemePropertyType.SelectionChanged += comboSchemePropertyType_SelectionChanged;
            #endregion
            #endregion

            // Must run after both combo lists are filled, because it looks up entries in them by
            // Id.
            AssignNormalQtyScheme();
            txtBarcode.Focus();
        }

        private void comboSchemePropertyType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplySchemeBodyBasedOnSchemeType();
        }
        /// <summary>
        /// Preselects the entry whose Id is 1 in each combo list. If no entry or more than one
        /// entry has that Id, the matching property is left as it was.
        /// </summary>
        private void AssignNormalQtyScheme()
        {
            List<MstType> mstSchemeType = _viewModel.schemeTypeList.Where(x => x.Id.Equals(1)).ToList();
            if (mstSchemeType != null && mstSchemeType.Count == 1)
            {
                // Clearing the property first means the next assignment always replaces null, so a
                // setter that ignores an unchanged value still sees a change.
                _viewModel._normalSchemesData.SchemeType = null;
                _viewModel._normalSchemesData.SchemeType = mstSchemeType[0];
            }
            List<MstType> propertyType = _viewModel.schemePropertyTypeList.Where(x => x.Id.Equals(1)).ToList();
            if (propertyType != null && propertyType.Count == 1)
            {
                _viewModel._normalSchemesData.SchemePropertyType = null;
                _viewModel._normalSchemesData.SchemePropertyType = propertyType[0];
            }
        }

        /// <summary>
        /// Appends a blank row only when every existing row is complete. An empty grid gets no row,
        /// because the check returns false on an empty collection.
        /// </summary>
        private void dgNSQty_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForNSQty())
            {
                _viewModel._normalSchemesQtyDataSource.Add(new InfinitySchemesData(_viewModel));
                // When the handler is invoked with a null argument, the row is still added but
                // focus is not moved.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Same pattern as the quantity grid, using the discount grid's collection and completeness
        /// rule.
        /// </summary>
        private void dgNSDiscount_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForNSDiscount())
            {
                _viewModel._normalSchemesDiscountDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        private void dgNSQtyBase_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForNSQtyBase())
            {
                _viewModel._normalSchemesQtyBaseDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Combo scheme grid; its rule requires an amount in Discount, and a percentage alone does
        /// not count.
        /// </summary>
        private void dgCSDiscount_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForCSDiscount())
            {
                _viewModel._comboSchemesDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Bill scheme grid; its rows carry value ranges rather than products.
        /// </summary>
        private void dgBSDiscount_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForBSDiscount())
            {
                _viewModel._billSchemesDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        private void dgNSLMRPD_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForNSLMRPD())
            {
                _viewModel._normalSchemesLMRPDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        private void dgNSFRD_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForNSFRD())
            {
                _viewModel._normalSchemesFRDataSource.Add(new InfinitySchemesData(_viewModel));
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Returns true only if the collection is non-empty and every row is complete; the first
        /// incomplete row returns false at once. For example, rows with Qty 2 and Qty 0 give false
        /// at the second row, and an empty grid gives false because canAdd never becomes true.
        /// </summary>
        private bool CanAddNewRowForNSQty()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._normalSchemesQtyDataSource)
            {
                // A row counts as complete when it has a product, Qty and FreeQty above zero, and
                // either IsSameProduct equal to 1 or a FreeProduct with Id above zero. FreeProduct
                // is only read when IsSameProduct is not 1, and like Product it is checked
                // for null first.
                if (item.Product != null && item.Product.Id > 0 &&
                    item.Qty > 0 && item.FreeQty > 0 && (item.IsSameProduct.Equals(1) || (item.FreeProduct != null && item.FreeProduct.Id > 0)))
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }
        /// <summary>
        /// A row is complete with a product, Qty above zero, and either DiscPercentage or Discount
        /// above zero.
        /// </summary>
        private bool CanAddNewRowForNSDiscount()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._normalSchemesDiscountDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 &&
                    item.Qty > 0 && (item.DiscPercentage > 0 || item.Discount > 0))
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }
        /// <summary>
        /// Uses the same rule as the normal discount grid, applied to the quantity-based
        /// collection.
        /// </summary>
        private bool CanAddNewRowForNSQtyBase()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._normalSchemesQtyBaseDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 &&
                    item.Qty > 0 && (item.DiscPercentage > 0 || item.Discount > 0))
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }
        /// <summary>
        /// A row needs a product, Qty above zero and Discount above zero; DiscPercentage is not
        /// considered.
        /// </summary>
        private bool CanAddNewRowForCSDiscount()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._comboSchemesDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 &&
                    item.Qty > 0 && item.Discount > 0)
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }
        /// <summary>
        /// No product is needed here: FromValue, ToValue and DiscPercentage must all be above zero.
        /// The relation between FromValue and ToValue is not checked, so 500 to 100 passes.
        /// </summary>
        private bool CanAddNewRowForBSDiscount()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._billSchemesDataSource)
            {
                if (item.FromValue > 0 && item.ToValue > 0 && item.DiscPercentage > 0)
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }

        /// <summary>
        /// A row needs a product and Qty above zero, plus at least one of FreeQty, Discount or
        /// DiscPercentage above zero.
        /// </summary>
        private bool CanAddNewRowForNSLMRPD()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._normalSchemesLMRPDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 &&
                    item.Qty > 0 && (item.FreeQty > 0 || item.Discount > 0 || item.DiscPercentage > 0))
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }

        /// <summary>
        /// A row needs a product, FromValue and ToValue above zero, and at least one of FixedRate,
        /// Discount or DiscPercentage above zero; Qty is not checked.
        /// </summary>
        private bool CanAddNewRowForNSFRD()
        {
            bool canAdd = false;
            foreach (var item in _viewModel._normalSchemesFRDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 &&
                    item.FromValue > 0 && item.ToValue > 0 && (item.FixedRate > 0 || item.Discount > 0 || item.DiscPercentage > 0))
                {
                    canAdd = true;
                }
                else
                    return false;
            }
            return canAdd;
        }

        /// <summary>
        /// Builds combo entries from SchemeOffersTypes in the order Enum.GetValues returns them,
        /// which is by underlying value. Members whose integer value is 3 or 4 are left out, so
        /// they never appear in the combo.
        /// </summary>
        public List<MstType> GetSchemeTypeList()
        {
            List<MstType> result = new List<MstType>();
            foreach (SchemeOffersTypes voucher in Enum.GetValues(typeof(SchemeOffersTypes)))
            {
                if (Convert.ToInt32(voucher) == 3 || Convert.ToInt32(voucher) == 4)
                    continue;

                // The integer value becomes the entry's Id and the enum description becomes its
                // display text.
                long voucherKey = Convert.ToInt32(voucher);
                string voucherValue = LoginUserSession.GetEnumDescription(voucher);
                MstType typeModel = new MstType(voucherKey, voucherValue);
                result.Add(typeModel);
            }
            return result;
        }

        /// <summary>
        /// Unlike the scheme type list, every SchemeOffersPropertyTypes member is included.
        /// </summary>
        public List<MstType> GetSchemePropertyTypeList()
        {
            List<MstType> result = new List<MstType>();
            foreach (SchemeOffersPropertyTypes voucher in Enum.GetValues(typeof(SchemeOffersPropertyTypes)))
            {
                long voucherKey = Convert.ToInt32(voucher);
                string voucherValue = LoginUserSession.GetEnumDescription(voucher);
                MstType typeModel = new MstType(voucherKey, voucherValue);
                result.Add(typeModel);
            }
            return result;
        }

        #region Scheme Type SelectionChanged
        private void comboSchemeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplySchemeBodyBasedOnSchemeType();
        }

        /// <summary>
        /// Does nothing unless a scheme type with Id above zero is selected on the normal scheme
        /// data. Otherwise it shows cblbl and calls the body method whose enum value equals the Id;
        /// an Id matching none of the five branches leaves only the label changed.
        /// </summary>
        private void ApplySchemeBodyBasedOnSchemeType()
        {
            if (_viewModel._normalSchemesData != null && _viewModel._normalSchemesData.SchemeType != null && _viewModel._normalSchemesData.SchemeType.Id > 0)
            {
                cblbl.Visibility = Visibility.Visible;
                // Ids are compared against the enum's integer value, matching how
                // GetSchemeTypeList built them.
                if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.Quantity)))
                {
                    GetNormalQtySchemeBody();
                }
                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.Discount)))
                {
                    GetNormalDiscountSchemeBody();
                }
                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.QtyBase)))
                {
                    GetNormalQtyBaseSchemeBody();
                }
                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.LMRPD)))
                {
                    GetNormalLMRPDSchemeBody();
                }
                else if (_viewModel._normalSchemesData.SchemeType.Id.Equals(Convert.ToInt32(SchemeOffersTypes.FRD)))
                {
                    GetNormalFRDSchemeBody();
                }
            }
        }

        #endregion

        #region Validation
        /// <summary>
        /// Checks every row except the last, which matches the spare row the RowEditEnding handlers
        /// append. With three rows, index reaches 1 and 2 for the first two rows, and the third is
        /// skipped because Count is no longer greater than index.
        /// </summary>
        private bool ValidationForNSQty()
        {
            bool isValid = false;
            int index = 0;
            foreach (var item in _viewModel._normalSchemesQtyDataSource)
            {
                index++;
                // A grid with a single row, or none, checks nothing and returns false, so at least
                // one completed row before the last is needed for true.
                if (_viewModel._normalSchemesQtyDataSource.Count > index)
                {
                    if (item.Product != null && item.Product.Id > 0 &&
                                            item.Qty > 0 && item.FreeQty > 0 && (item.IsSameProduct.Equals(1) || (item.FreeProduct != null && item.FreeProduct.Id > 0)))
                    {
                        isValid = true;
                    }
                    else
                        return false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Same skip-last-row scheme as ValidationForNSQty, with the discount grid's rule of
        /// product, Qty, and a percentage or amount.
        /// </summary>
        private bool ValidationForNSDiscount()
        {
            bool isValid = false;
            int index = 0;
            foreach (var item in _viewModel._normalSchemesDiscountDataSource)
            {
                index++;
                if (_viewModel._normalSchemesDiscountDataSource.Count > index)
                {
                    if (item.Product != null && item.Product.Id > 0 &&
                        item.Qty > 0 && (item.DiscPercentage > 0 || item.Discount > 0))
                    {
                        isValid = true;
                    }
                    else
                        return false;
                }

            }
            return isValid;
        }

        /// <summary>
        /// Validates the quantity-based grid with the discount rule, skipping the last row.
        /// </summary>
        private bool ValidationForQtyBaseDiscount()
        {
            bool isValid = false;
            int index = 0;
            foreach (var item in _viewModel._normalSchemesQtyBaseDataSource)
            {
                index++;
                if (_viewModel._normalSchemesQtyBaseDataSource.Count > index)
                {
                    if (item.Product != null && item.Product.Id > 0 &&
                        item.Qty > 0 && (item.DiscPercentage > 0 || item.Discount > 0))
                    {
                        isValid = true;
                    }
                    else
                        return false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Validates the combo grid, skipping the last row, and requires Discount above zero just
        /// as CanAddNewRowForCSDiscount does.
        /// </summary>
        private bool ValidationForCSDiscount()
        {
            bool isValid = false;
            int index = 0;
            foreach (var item in _viewModel._comboSchemesDataSource)
            {
                index++;
                if (_viewModel._comboSchemesDataSource.Count > index)
                {
                    if (item.Product != null && item.Product.Id > 0 &&
                        item.Qty > 0 && item.Discount > 0)
                    {
                        isValid = true;
                    }
                    else
                        return false;
                }
            }
            return isValid;
        }

        #endregion
        #endregion
    }
}
