using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class GRNVouchersBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    

        private CommonMstData article = new CommonMstData();
        public CommonMstData Article
        {
            get { return article; }
            set { article = value; FirePropertyChanged("Article"); }
        }

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        private CommonMstData type = new CommonMstData();
        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        private decimal qty;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        private decimal pRate;
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        private decimal discRate;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        private decimal sMarginPercentage;
        public decimal SMarginPercentage
        {
            get { return sMarginPercentage; }
            set { sMarginPercentage = value; FirePropertyChanged("SMarginPercentage"); }
        }

        private decimal salesRate;
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        private decimal sDiscRate;
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }

        private decimal sDiscAmount;
        public decimal SDiscAmount
        {
            get { return sDiscAmount; }
            set { sDiscAmount = value; FirePropertyChanged("SDiscAmount"); }
        }

        private decimal netSRate;
        public decimal NetSRate
        {
            get { return netSRate; }
            set { netSRate = value; FirePropertyChanged("NetSRate"); }
        }

        private decimal mRPMargin;
        public decimal MRPMargin
        {
            get { return mRPMargin; }
            set { mRPMargin = value; FirePropertyChanged("MRPMargin"); }
        }

        private decimal mRPAmount;
        public decimal MRPAmount
        {
            get { return mRPAmount; }
            set { mRPAmount = value; FirePropertyChanged("MRPAmount"); }
        }

        private decimal wSPMargin;
        public decimal WSPMargin
        {
            get { return wSPMargin; }
            set { wSPMargin = value; FirePropertyChanged("WSPMargin"); }
        }

        private decimal wSPAmount;
        public decimal WSPAmount
        {
            get { return wSPAmount; }
            set { wSPAmount = value; FirePropertyChanged("WSPAmount"); }
        }

        private decimal tokenRate;
        public decimal TokenRate
        {
            get { return tokenRate; }
            set { tokenRate = value; FirePropertyChanged("TokenRate"); }
        }

        private decimal tokenAmount;
        public decimal TokenAmount
        {
            get { return tokenAmount; }
            set { tokenAmount = value; FirePropertyChanged("TokenAmount"); }
        }
    }
}
