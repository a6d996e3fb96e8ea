/*
 * Bindable models for a scheme or offer editor. SchemesAndOffersData holds one scheme's dates,
 * product and free product, rates, value range, code fields and scheme types. BillSchemesData is a
 * product-and-quantity row kept in its BillSchemesList. Each setter stores the value and calls
 * FirePropertyChanges, which raises PropertyChanged and then applies follow-up rules keyed on the
 * property name. Those rules replace null products and types with empty objects, recompute
 * Discount from the two rates, and let some flags clear dependent data. A record built with a view
 * model also hands a newly chosen product with a positive Id back to that view model for a branch
 * and category lookup.
 */
using System.Collections.ObjectModel;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia.SchemesAndOffers
{
    /// <summary>
    /// A single line of a bill-wise scheme, holding a product and its quantity. Its event starts
    /// out null, so the null reset in FirePropertyChanges happens only while some handler is
    /// attached; with no handler, Product can stay null.
    /// </summary>
    public class BillSchemesData:INotifyPropertyChanged
    {
        private CommonMstData product = new CommonMstData();
        private decimal qty = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Listeners first see the null Product. Assigning an empty object then
                    // re-enters this method and raises "Product" a second time. The recursion
                    // stops there because the new value is not null.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                }
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

    }

    public class SchemesAndOffersData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the view-model constructor. When it is null, choosing a product triggers no
        /// branch lookup.
        /// </summary>
        private SchemesAndOffersViewModel _viewModel;
        /// <summary>
        /// Both dates default to the moment of construction, so a fresh scheme covers a range of
        /// zero length until edited.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        CommonMstData product = new CommonMstData();
        decimal qty = 0;
        /// <summary>
        /// A 0/1 flag stored as int. FirePropertyChanges reacts only when IsSameProduct becomes 1
        /// or IsBillWiseProduct becomes 0, so any other value changes nothing else.
        /// </summary>
        int isSameProduct = 0;
        CommonMstData freeProduct = new CommonMstData();
        decimal freeQty = 0;

        decimal discPercentage = 0;

        decimal sRate = 0;
        decimal discRate = 0;
        /// <summary>
        /// Recomputed as SRate - DiscRate whenever either rate is set, overwriting any value
        /// assigned to Discount directly.
        /// </summary>
        decimal discount = 0;

        decimal fromValue = 0;
        decimal toValue = 0;

        int isBillWiseProduct = 0;
        /// <summary>
        /// A public field, not a property, so replacing the collection raises no notification. Its
        /// contents are cleared in place when IsBillWiseProduct becomes 0.
        /// </summary>
        public ObservableCollection<BillSchemesData> BillSchemesList = new ObservableCollection<BillSchemesData>();

        string barcode = string.Empty;
        string pluCode = string.Empty;
        string skuCode = string.Empty;
        string eanCode = string.Empty;


        int isBarcodeWise = 0;

        int isFreeProductBarcodeWise = 0;

        /// <summary>
        /// Three lists of this same type. As plain fields they raise no notification when replaced
        /// or when items are added.
        /// </summary>
        public List<SchemesAndOffersData> selectedBranchList = new List<SchemesAndOffersData>();
        public List<SchemesAndOffersData> selectedCSBranchList = new List<SchemesAndOffersData>();
        public List<SchemesAndOffersData> selectedBSBranchList = new List<SchemesAndOffersData>();

        List<CommonMstData> comboCheckBoxProductList = new List<CommonMstData>();
        bool select = false;
        long branchId = 0;
        string branch = string.Empty;
        int selectAll = 1;

        MstType schemeType = new MstType();
        MstType schemePropertyType = new MstType();

        decimal fixedRate = 0;
        CommonMstData chkProduct = new CommonMstData();
        string freeBarcode = string.Empty;
        string freeProductBarocde = string.Empty;

        public string FreeBarcode
        {
            get { return freeBarcode; }
            set { freeBarcode = value; FirePropertyChanges("FreeBarcode"); }
        }
        public CommonMstData ChkProduct
        {
            get { return chkProduct; }
            set { chkProduct = value; FirePropertyChanges("ChkProduct"); }
        }
        /// <summary>
        /// Replacing the list raises "ComboCheckBoxProductList". Adding or removing items in it
        /// does not, since List&lt;T&gt; has no change events.
        /// </summary>
        public List<CommonMstData> ComboCheckBoxProductList
        {
            get { return comboCheckBoxProductList; }
            set { comboCheckBoxProductList = value; FirePropertyChanges("ComboCheckBoxProductList"); }
        }
        public decimal FixedRate
        {
            get { return fixedRate; }
            set { fixedRate = value; FirePropertyChanges("FixedRate"); }
        }
        public MstType SchemeType
        {
            get { return schemeType; }
            set { schemeType = value; FirePropertyChanges("SchemeType"); }
        }
       
        public MstType SchemePropertyType
        {
            get { return schemePropertyType; }
            set { schemePropertyType = value; FirePropertyChanges("SchemePropertyType"); }
        }

        public int SelectAll
        {
            get { return selectAll; }
            set { selectAll = value; FirePropertyChanges("SelectAll"); }
        }

        public long BranchId
        {
            get { return branchId; }
            set { branchId = value; FirePropertyChanges("BranchId"); }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanges("Branch"); }
        }

        public bool Select
        {
            get { return select; }
            set { select = value; FirePropertyChanges("Select"); }
        }

        public int IsFreeProductBarcodeWise
        {
            get { return isFreeProductBarcodeWise; }
            set { isFreeProductBarcodeWise = value; FirePropertyChanges("IsFreeProductBarcodeWise"); }
        }
        public string FreeProductBarocde
        {
            get { return freeProductBarocde; }
            set { freeProductBarocde = value; FirePropertyChanges("FreeProductBarocde"); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanges("FromDate"); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanges("ToDate"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }
        public int IsSameProduct
        {
            get { return isSameProduct; }
            set { isSameProduct = value; FirePropertyChanges("IsSameProduct"); }
        }
        public CommonMstData FreeProduct
        {
            get { return freeProduct; }
            set { freeProduct = value; FirePropertyChanges("FreeProduct"); }
        }

        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanges("FreeQty"); }
        }
        public decimal DiscPercentage
        {
            get { return discPercentage; }
            set { discPercentage = value; FirePropertyChanges("DiscPercentage"); }
        }
        public decimal SRate
        {
            get { return sRate; }
            set { sRate = value; FirePropertyChanges("SRate"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanges("DiscRate"); }
        }
        public decimal Discount
        {
            get { return discount; }
            set { discount = value; FirePropertyChanges("Discount"); }
        }
        public decimal FromValue
        {
            get { return fromValue; }
            set { fromValue = value; FirePropertyChanges("FromValue"); }
        }
        public decimal ToValue
        {
            get { return toValue; }
            set { toValue = value; FirePropertyChanges("ToValue"); }
        }

        public int IsBillWiseProduct
        {
            get { return isBillWiseProduct; }
            set { isBillWiseProduct = value; FirePropertyChanges("IsBillWiseProduct"); }
        }

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanges("Barcode"); }
        }
        public string PLUCode
        {
            get { return pluCode; }
            set { pluCode = value; FirePropertyChanges("PLUCode"); }
        }
        public string SKUCode
        {
            get { return skuCode; }
            set { skuCode = value; FirePropertyChanges("SKUCode"); }
        }
        public string EANCode
        {
            get { return eanCode; }
            set { eanCode = value; FirePropertyChanges("EANCode"); }
        }
        public int IsBarcodeWise
        {
            get { return isBarcodeWise; }
            set { isBarcodeWise = value; FirePropertyChanges("IsBarcodeWise"); }
        }

        /// <summary>
        /// Starts with a no-op handler that outside code cannot unsubscribe. So the null check in
        /// FirePropertyChanges passes, and the follow-up rules run even when nothing is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) =>
        {
           
        };

        /// <summary>
        /// The parameterless constructor leaves _viewModel null, so only records made through this
        /// one call back for the branch lookup.
        /// </summary>
        public SchemesAndOffersData(SchemesAndOffersViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public SchemesAndOffersData()
        {
            
        }


        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                        // The lookup runs only for a product with a positive Id and only when a
                        // view model is attached. The current record itself is passed in.
                        if (Product.Id > 0)
                        {
                            if (_viewModel != null) _viewModel.GetBranchAndCategoryWiselist(this);
                        }
                    }
                    else if (propertyName == "FreeProduct")
                    {
                        if (FreeProduct == null)
                        {
                            FreeProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ChkProduct")
                    {
                        if (ChkProduct == null) 
                        {
                            ChkProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IsSameProduct")
                    {
                        // When the flag becomes 1, any free product already chosen is replaced by
                        // an empty one, which raises "FreeProduct" in turn. Setting it back to 0
                        // restores nothing.
                        if (IsSameProduct.Equals(1))
                        {
                            FreeProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SRate" || propertyName == "DiscRate")
                    {
                        // Example: SRate 120 and DiscRate 100 give Discount 20, and if DiscRate
                        // exceeds SRate the result is negative. Setting Discount raises
                        // "Discount", which matches no branch, so there is no loop.
                        Discount = SRate - DiscRate;
                    }
                    else if (propertyName == "IsBillWiseProduct")
                    {
                        if (IsBillWiseProduct.Equals(0))
                        {
                            // Turning the flag off empties the bill scheme rows. Turning it on
                            // keeps whatever rows are already there.
                            BillSchemesList.Clear();
                        }
                    }
                    else if (propertyName == "SchemeType")
                    {
                        // Same null reset as for the products, so readers of SchemeType and
                        // SchemePropertyType can rely on an object being present once a handler is
                        // attached.
                        if (SchemeType == null)
                        {
                            SchemeType = new MstType();
                        }
                    }
                    else if (propertyName == "SchemePropertyType")
                    {
                        if (SchemePropertyType == null)
                        {
                            SchemePropertyType = new MstType();
                        }
                    }
                }
            }
        }
    }
}
