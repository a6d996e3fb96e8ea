using System;
using System.ComponentModel;

namespace PrivoLia.DynamicReportsModel
{
    /// <summary>
    /// One product's row of the stock in/out report: opening, inputs, transfers in, outputs and closing, each as quantity, rate and value.
    /// </summary>
    public class StockInOutReportData : INotifyPropertyChanged
    {
        private int _rNo = 0;
        private string _product = string.Empty;
        private string _productAlias = string.Empty;
        private string _productHSN = string.Empty;
        private string _branch = string.Empty;
        private string _location = string.Empty;
        private string _storageBin = string.Empty;
        private string _productGroup = string.Empty;
        private string _productBrand = string.Empty;
        private string _productCategory = string.Empty;
        private string _productSubCategory = string.Empty;
        private string _productType = string.Empty;
        private string _productSubType = string.Empty;
        private string _productStyle = string.Empty;
        private string _productVariant = string.Empty;
        private string _code = string.Empty;
        private string _description = string.Empty;
        private decimal _openingQty = decimal.Zero;
        private decimal _openingRate = decimal.Zero;
        private decimal _openingValue = decimal.Zero;
        private decimal _inputQty = decimal.Zero;
        private decimal _inputRate = decimal.Zero;
        private decimal _inputValue = decimal.Zero;
        private decimal _transferInQty = decimal.Zero;
        private decimal _transferInRate = decimal.Zero;
        private decimal _transferInValue = decimal.Zero;
        private decimal _outputQty = decimal.Zero;
        private decimal _outputRate = decimal.Zero;
        private decimal _outputValue = decimal.Zero;
        private decimal _closingQty = decimal.Zero;
        private decimal _closingRate = decimal.Zero;
        private decimal _closingValue = decimal.Zero;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public int RNo { get { return _rNo; } set { _rNo = value; FirePropertyChanged("RNo"); } }
        public string Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string ProductAlias { get { return _productAlias; } set { _productAlias = value; FirePropertyChanged("ProductAlias"); } }
        public string ProductHSN { get { return _productHSN; } set { _productHSN = value; FirePropertyChanged("ProductHSN"); } }
        public string Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public string Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public string StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public string ProductGroup { get { return _productGroup; } set { _productGroup = value; FirePropertyChanged("ProductGroup"); } }
        public string ProductBrand { get { return _productBrand; } set { _productBrand = value; FirePropertyChanged("ProductBrand"); } }
        public string ProductCategory { get { return _productCategory; } set { _productCategory = value; FirePropertyChanged("ProductCategory"); } }
        public string ProductSubCategory { get { return _productSubCategory; } set { _productSubCategory = value; FirePropertyChanged("ProductSubCategory"); } }
        public string ProductType { get { return _productType; } set { _productType = value; FirePropertyChanged("ProductType"); } }
        public string ProductSubType { get { return _productSubType; } set { _productSubType = value; FirePropertyChanged("ProductSubType"); } }
        public string ProductStyle { get { return _productStyle; } set { _productStyle = value; FirePropertyChanged("ProductStyle"); } }
        public string ProductVariant { get { return _productVariant; } set { _productVariant = value; FirePropertyChanged("ProductVariant"); } }
        public string Code { get { return _code; } set { _code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
        public decimal OpeningQty { get { return _openingQty; } set { _openingQty = value; FirePropertyChanged("OpeningQty"); } }
        public decimal OpeningRate { get { return _openingRate; } set { _openingRate = value; FirePropertyChanged("OpeningRate"); } }
        public decimal OpeningValue { get { return _openingValue; } set { _openingValue = value; FirePropertyChanged("OpeningValue"); } }
        public decimal InputQty { get { return _inputQty; } set { _inputQty = value; FirePropertyChanged("InputQty"); } }
        public decimal InputRate { get { return _inputRate; } set { _inputRate = value; FirePropertyChanged("InputRate"); } }
        public decimal InputValue { get { return _inputValue; } set { _inputValue = value; FirePropertyChanged("InputValue"); } }
        public decimal TransferInQty { get { return _transferInQty; } set { _transferInQty = value; FirePropertyChanged("TransferInQty"); } }
        public decimal TransferInRate { get { return _transferInRate; } set { _transferInRate = value; FirePropertyChanged("TransferInRate"); } }
        public decimal TransferInValue { get { return _transferInValue; } set { _transferInValue = value; FirePropertyChanged("TransferInValue"); } }
        public decimal OutputQty { get { return _outputQty; } set { _outputQty = value; FirePropertyChanged("OutputQty"); } }
        public decimal OutputRate { get { return _outputRate; } set { _outputRate = value; FirePropertyChanged("OutputRate"); } }
        public decimal OutputValue { get { return _outputValue; } set { _outputValue = value; FirePropertyChanged("OutputValue"); } }
        public decimal ClosingQty { get { return _closingQty; } set { _closingQty = value; FirePropertyChanged("ClosingQty"); } }
        public decimal ClosingRate { get { return _closingRate; } set { _closingRate = value; FirePropertyChanged("ClosingRate"); } }
        public decimal ClosingValue { get { return _closingValue; } set { _closingValue = value; FirePropertyChanged("ClosingValue"); } }
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return _toDate; } set { _toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
