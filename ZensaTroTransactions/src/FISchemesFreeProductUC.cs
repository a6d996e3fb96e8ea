using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using FreeProductsBodyData = PrivoLia.AccountingGiftProductsBodyData;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// The transaction designer's free-product dialog of a product-wise quantity scheme, as the
    /// point of sale's schemes dialog does it: one row per free product of the scheme entries,
    /// with the free quantity the bill is eligible for (the scheme's FreeQty per Qty of the
    /// product sold, counting the scanned quantity and the bill's lines of the product, at least
    /// one unit, less the free units the bill already holds). The user enters the free quantity
    /// given on each row; OK selects the rows given and closes only when a row gets its full
    /// eligible quantity and none gets more.
    /// </summary>
    public class FISchemesFreeProductUC : UserControl
    {
        public bool validClick = false;
        public bool _okClicked = false;
        public CustomWindow cwin;
        public FreeProductsBodyData _giftData = new FreeProductsBodyData();
        public ObservableCollection<FreeProductsBodyData> _giftDataSource = new ObservableCollection<FreeProductsBodyData>();
        protected ListHelper lh = new ListHelper();
        protected ObservableCollection<FTransDynamicData> _bodyDataSource;
        DataGrid dgBody;

        public FISchemesFreeProductUC(List<XElement> freeProductsList, FTransFeaturesData configData, decimal qty) : this(configData)
        {
            FillFreeQtyProducts(freeProductsList, qty, "IsQtyProductWiseApply", x => x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(_giftData.Product.Id));
        }

        protected FISchemesFreeProductUC(FTransFeaturesData configData)
        {
            _bodyDataSource = new FIDevExpHelper().GetBodyDataSource(new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData)) ?? new ObservableCollection<FTransDynamicData>();
            dgBody = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, ItemsSource = _giftDataSource };
            dgBody.Columns.Add(new DataGridTextColumn { Header = "Free Product", Binding = new Binding("Product.Name"), IsReadOnly = true });
            dgBody.Columns.Add(new DataGridTextColumn { Header = "Barcode", Binding = new Binding("Barcode"), IsReadOnly = true });
            dgBody.Columns.Add(new DataGridTextColumn { Header = "Eligible Free Qty", Binding = new Binding("EligFreeQty"), IsReadOnly = true });
            dgBody.Columns.Add(new DataGridTextColumn { Header = "Given Free Qty", Binding = new Binding("Qty") });
            Content = dgBody;
            cwin = new CustomWindow(this, "OK", "Cancel", "Schemes", true);
            cwin.Width = 600;
            cwin.Height = 450;
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += (s, e) => cwin.Close();
        }

        /// <summary>
        /// Adds a row per scheme entry. The first entry names the scheme's product; sold counts
        /// the bill's lines that match and are not free lines of this scheme kind (flag), given
        /// the free lines of this kind of the row's product.
        /// </summary>
        protected void FillFreeQtyProducts(List<XElement> freeProductsList, decimal qty, string flag, Func<FTransDynamicData, bool> matches)
        {
            foreach (var e in freeProductsList)
            {
                if (_giftDataSource.Count == 0 && e.Attribute("ProductId") != null)
                    _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("ProductId").Value);
                FreeProductsBodyData data = new FreeProductsBodyData();
                if (e.Attribute("IsSameProduct") != null && Convert.ToInt32(e.Attribute("IsSameProduct").Value) == 1)
                {
                    data.Product = _giftData.Product;
                    if (e.Attribute("EANCode") != null) data.Barcode = e.Attribute("EANCode").Value;
                    if (e.Attribute("IsBarcodeWise") != null) data.Apply = Convert.ToInt32(e.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (e.Attribute("FreeProduct") != null) data.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("FreeProduct").Value);
                    if (e.Attribute("FreeProductBarcode") != null) data.Barcode = e.Attribute("FreeProductBarcode").Value;
                    if (e.Attribute("IsFreeProductBarcodeWise") != null) data.Apply = Convert.ToInt32(e.Attribute("IsFreeProductBarcodeWise").Value);
                }
                if (e.Attribute("FreeQty") != null) data.FreeQty = Convert.ToDecimal(e.Attribute("FreeQty").Value);
                decimal sold = qty + _bodyDataSource.Where(x => matches(x) && !x.GetBooleanTValue(flag)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                decimal given = _bodyDataSource.Where(x => x.GetBooleanTValue(flag) && x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(data.Product.Id)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                data.EligFreeQty = EligibleFreeQty(data.FreeQty, Convert.ToDecimal(e.Attribute("Qty").Value), sold, given);
                data.Qty = 0;
                _giftDataSource.Add(data);
            }
        }

        /// <summary>
        /// Whole free units for sold units at freeQty per schemeQty (at least one), less those given.
        /// </summary>
        internal static decimal EligibleFreeQty(decimal freeQty, decimal schemeQty, decimal sold, decimal given)
        {
            decimal units = Math.Truncate(freeQty * sold / schemeQty);
            return (units == 0 ? 1 : units) - given;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            dgBody.CommitEdit(DataGridEditingUnit.Row, true);
            if (_giftDataSource.Any(x => x.Qty < 0 || x.Qty > x.EligFreeQty) || !_giftDataSource.Any(x => x.Qty > 0 && x.Qty == x.EligFreeQty))
            {
                new GarlaRex.MSGHelper().MessageBox(MessageType.Information, "Please check the given free qty.");
                return;
            }
            foreach (var data in _giftDataSource.Where(x => x.Qty > 0))
            {
                data.Select = 1;
                data.GivenFreeQty = data.Qty;
                data.FreeProduct = _giftData.Product;
            }
            _okClicked = true;
            validClick = true;
            cwin.OKClicked = true;
            cwin.Close();
        }
    }
}
