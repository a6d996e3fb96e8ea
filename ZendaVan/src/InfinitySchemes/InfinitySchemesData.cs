using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// One scheme row (or the scheme header) of the schemes screen, made by its view model: the
    /// product, the scheme property type and the products of the row's product check-box list.
    /// </summary>
    public class InfinitySchemesData : INotifyPropertyChanged
    {
        private InfinitySchemesViewModel _viewModel;
        private CommonMstData product;
        private MstType schemePropertyType;
        private List<CommonMstData> comboCheckBoxProductList = new List<CommonMstData>();
        private int selectAll;
        private decimal qty;
        private MstType schemeType;
        private DateTime fromDate;
        private DateTime toDate;
        private decimal discount;
        private decimal discPercentage;
        private decimal discRate;
        private decimal fixedRate;
        private decimal freeQty;
        private decimal fromValue;
        private decimal toValue;
        private decimal sRate;
        private CommonMstData freeProduct = new CommonMstData();
        private string freeProductBarocde = string.Empty;
        private int isFreeProductBarcodeWise;
        private int isSameProduct;
        private int isBarcodeWise;
        private int isBillWiseProduct;
        private string barcode;
        private string sKUCode = string.Empty;
        private string pLUCode = string.Empty;
        private string eANCode = string.Empty;
        private long branchId;
        private List<InfinitySchemesData> _selectedBranchList = new List<InfinitySchemesData>();
        private List<InfinitySchemesData> _selectedCSBranchList = new List<InfinitySchemesData>();
        private List<InfinitySchemesData> _selectedBSBranchList = new List<InfinitySchemesData>();

        public InfinitySchemesData(InfinitySchemesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public MstType SchemePropertyType { get { return schemePropertyType; } set { schemePropertyType = value; FirePropertyChanged("SchemePropertyType"); } }
        public List<CommonMstData> ComboCheckBoxProductList { get { return comboCheckBoxProductList; } set { comboCheckBoxProductList = value; FirePropertyChanged("ComboCheckBoxProductList"); } }
        public int SelectAll { get { return selectAll; } set { selectAll = value; FirePropertyChanged("SelectAll"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public MstType SchemeType { get { return schemeType; } set { schemeType = value; FirePropertyChanged("SchemeType"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public decimal Discount { get { return discount; } set { discount = value; FirePropertyChanged("Discount"); } }
        public decimal DiscPercentage { get { return discPercentage; } set { discPercentage = value; FirePropertyChanged("DiscPercentage"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal FixedRate { get { return fixedRate; } set { fixedRate = value; FirePropertyChanged("FixedRate"); } }
        public decimal FreeQty { get { return freeQty; } set { freeQty = value; FirePropertyChanged("FreeQty"); } }
        public decimal FromValue { get { return fromValue; } set { fromValue = value; FirePropertyChanged("FromValue"); } }
        public decimal ToValue { get { return toValue; } set { toValue = value; FirePropertyChanged("ToValue"); } }
        public decimal SRate { get { return sRate; } set { sRate = value; FirePropertyChanged("SRate"); } }
        public CommonMstData FreeProduct { get { return freeProduct; } set { freeProduct = value; FirePropertyChanged("FreeProduct"); } }
        public string FreeProductBarocde { get { return freeProductBarocde; } set { freeProductBarocde = value; FirePropertyChanged("FreeProductBarocde"); } }
        public int IsFreeProductBarcodeWise { get { return isFreeProductBarcodeWise; } set { isFreeProductBarcodeWise = value; FirePropertyChanged("IsFreeProductBarcodeWise"); } }
        public int IsSameProduct { get { return isSameProduct; } set { isSameProduct = value; FirePropertyChanged("IsSameProduct"); } }
        public int IsBarcodeWise { get { return isBarcodeWise; } set { isBarcodeWise = value; FirePropertyChanged("IsBarcodeWise"); } }
        public int IsBillWiseProduct { get { return isBillWiseProduct; } set { isBillWiseProduct = value; FirePropertyChanged("IsBillWiseProduct"); } }
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        public string SKUCode { get { return sKUCode; } set { sKUCode = value; FirePropertyChanged("SKUCode"); } }
        public string PLUCode { get { return pLUCode; } set { pLUCode = value; FirePropertyChanged("PLUCode"); } }
        public string EANCode { get { return eANCode; } set { eANCode = value; FirePropertyChanged("EANCode"); } }
        public long BranchId { get { return branchId; } set { branchId = value; FirePropertyChanged("BranchId"); } }
        public List<InfinitySchemesData> selectedBranchList { get { return _selectedBranchList; } set { _selectedBranchList = value; FirePropertyChanged("selectedBranchList"); } }
        public List<InfinitySchemesData> selectedCSBranchList { get { return _selectedCSBranchList; } set { _selectedCSBranchList = value; FirePropertyChanged("selectedCSBranchList"); } }
        public List<InfinitySchemesData> selectedBSBranchList { get { return _selectedBSBranchList; } set { _selectedBSBranchList = value; FirePropertyChanged("selectedBSBranchList"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
