using PrivoLia;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The barcodes of a serial, manual or batch barcode product in the size details: one row per
    /// barcode with its quantity and rates, starting with one row holding the product details'
    /// total quantity. Barcodes already on the voucher (lower-cased) come in to refuse repeats.
    /// </summary>
    public partial class MBProductSizeDetailsForGarmentsAndFootwearUC : UserControl
    {
        public ProductDetailsGarmentsHeaderData _headerData;
        public ObservableCollection<ProductDetailsBodyData> _bodyDataSource;
        List<string> _barcodeList;

        public MBProductSizeDetailsForGarmentsAndFootwearUC(OpeningStockAdvanceProductDetailsData productDetailsData, List<string> barcodeList)
        {
            InitializeComponent();
            _barcodeList = barcodeList ?? new List<string>();
            // Date, price list and unit go before the product, whose setter reads them for the rates.
            _headerData = new ProductDetailsGarmentsHeaderData();
            _headerData.Date = productDetailsData.Date;
            _headerData.PriceList = productDetailsData.PriceList;
            _headerData.AMLTSR = productDetailsData.AMLTSR;
            _headerData.SMarkUp = productDetailsData.SMarkUp;
            _headerData.Unit = productDetailsData.Unit;
            _headerData.Product = productDetailsData.Product;
            _headerData.FromSize = productDetailsData.FromSize;
            _headerData.TotalQty = productDetailsData.TotalQty;
            spHeader.DataContext = _headerData;
            _bodyDataSource = new ObservableCollection<ProductDetailsBodyData>();
            _bodyDataSource.Add(new ProductDetailsBodyData() { AMLTSR = _headerData.AMLTSR, SMarkUp = _headerData.SMarkUp, Qty = _headerData.TotalQty, MRP = _headerData.MRP, PurchaseRate = _headerData.Rate });
            dgBody.ItemsSource = _bodyDataSource;
        }

        /// <summary>Every row has a sales rate.</summary>
        public bool SaleRateValidation()
        {
            return _bodyDataSource.Count > 0 && _bodyDataSource.All(x => x.SalesRate > 0);
        }

        /// <summary>Every row has a barcode, none repeated and none already on the voucher.</summary>
        public bool BarcodeValidation()
        {
            List<string> barcodes = _bodyDataSource.Select(x => (x.Barcode ?? string.Empty).Trim().ToLower()).ToList();
            return barcodes.All(x => x.Length > 0 && !_barcodeList.Contains(x)) && barcodes.Distinct().Count() == barcodes.Count;
        }

        /// <summary>Every row has a quantity, and they add up to the total quantity.</summary>
        public bool QtyValidation()
        {
            return _bodyDataSource.All(x => x.Qty > 0) && _bodyDataSource.Sum(x => x.Qty) == _headerData.TotalQty;
        }
    }
}
