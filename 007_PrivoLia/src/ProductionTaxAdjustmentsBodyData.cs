using System;
using System.ComponentModel;
using PrivoLia.ProductionModels;

namespace PrivoLia
{
    /// <summary>
    /// One line of a production tax adjustment.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class ProductionTaxAdjustmentsBodyData : INotifyPropertyChanged
    {
        private ProductionTaxAdjustmentsViewModel _viewModel;

        private CommonMstData account = new CommonMstData();
        private decimal addlDutyAdjust = decimal.Zero;
        private decimal addlDutyAmount = decimal.Zero;
        private decimal assValue = decimal.Zero;
        private decimal bEDAdjust = decimal.Zero;
        private decimal bEDAmount = decimal.Zero;
        private decimal billValue = decimal.Zero;
        private decimal cGBEDAdjust = decimal.Zero;
        private decimal cGBEDAmount = decimal.Zero;
        private decimal cGEdCessAdjust = decimal.Zero;
        private decimal cGEdCessAmount = decimal.Zero;
        private decimal cGShEdCessAdjust = decimal.Zero;
        private decimal cGShEdCessAmount = decimal.Zero;
        private DateTime date = DateTime.Now;
        private CommonMstData division = new CommonMstData();
        private decimal edCessAdjust = decimal.Zero;
        private decimal edCessAmount = decimal.Zero;
        private string lineInfo = string.Empty;
        private long pendingId = 0;
        private decimal pendingValue = decimal.Zero;
        private string productGroup = string.Empty;
        private decimal sTAdjust = decimal.Zero;
        private decimal sTBEDAdjust = decimal.Zero;
        private decimal sTBEDAmount = decimal.Zero;
        private decimal sTEdCessAdjust = decimal.Zero;
        private decimal sTEdCessAmount = decimal.Zero;
        private decimal sTShEdCessAdjust = decimal.Zero;
        private decimal sTShEdCessAmount = decimal.Zero;
        private int select = 0;
        private decimal shEdCessAdjust = decimal.Zero;
        private decimal shEdCessAmount = decimal.Zero;
        private string tin = string.Empty;
        private decimal totTaxes = decimal.Zero;
        private int voucherNo = 0;

        public ProductionTaxAdjustmentsBodyData(ProductionTaxAdjustmentsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public decimal AddlDutyAdjust
        {
            get { return addlDutyAdjust; }
            set { addlDutyAdjust = value; FirePropertyChanged("AddlDutyAdjust"); }
        }

        public decimal AddlDutyAmount
        {
            get { return addlDutyAmount; }
            set { addlDutyAmount = value; FirePropertyChanged("AddlDutyAmount"); }
        }

        public decimal AssValue
        {
            get { return assValue; }
            set { assValue = value; FirePropertyChanged("AssValue"); }
        }

        public decimal BEDAdjust
        {
            get { return bEDAdjust; }
            set { bEDAdjust = value; FirePropertyChanged("BEDAdjust"); }
        }

        public decimal BEDAmount
        {
            get { return bEDAmount; }
            set { bEDAmount = value; FirePropertyChanged("BEDAmount"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public decimal CGBEDAdjust
        {
            get { return cGBEDAdjust; }
            set { cGBEDAdjust = value; FirePropertyChanged("CGBEDAdjust"); }
        }

        public decimal CGBEDAmount
        {
            get { return cGBEDAmount; }
            set { cGBEDAmount = value; FirePropertyChanged("CGBEDAmount"); }
        }

        public decimal CGEdCessAdjust
        {
            get { return cGEdCessAdjust; }
            set { cGEdCessAdjust = value; FirePropertyChanged("CGEdCessAdjust"); }
        }

        public decimal CGEdCessAmount
        {
            get { return cGEdCessAmount; }
            set { cGEdCessAmount = value; FirePropertyChanged("CGEdCessAmount"); }
        }

        public decimal CGShEdCessAdjust
        {
            get { return cGShEdCessAdjust; }
            set { cGShEdCessAdjust = value; FirePropertyChanged("CGShEdCessAdjust"); }
        }

        public decimal CGShEdCessAmount
        {
            get { return cGShEdCessAmount; }
            set { cGShEdCessAmount = value; FirePropertyChanged("CGShEdCessAmount"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public CommonMstData Division
        {
            get { return division; }
            set { division = value; FirePropertyChanged("Division"); }
        }

        public decimal EdCessAdjust
        {
            get { return edCessAdjust; }
            set { edCessAdjust = value; FirePropertyChanged("EdCessAdjust"); }
        }

        public decimal EdCessAmount
        {
            get { return edCessAmount; }
            set { edCessAmount = value; FirePropertyChanged("EdCessAmount"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        public decimal PendingValue
        {
            get { return pendingValue; }
            set { pendingValue = value; FirePropertyChanged("PendingValue"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public decimal STAdjust
        {
            get { return sTAdjust; }
            set { sTAdjust = value; FirePropertyChanged("STAdjust"); }
        }

        public decimal STBEDAdjust
        {
            get { return sTBEDAdjust; }
            set { sTBEDAdjust = value; FirePropertyChanged("STBEDAdjust"); }
        }

        public decimal STBEDAmount
        {
            get { return sTBEDAmount; }
            set { sTBEDAmount = value; FirePropertyChanged("STBEDAmount"); }
        }

        public decimal STEdCessAdjust
        {
            get { return sTEdCessAdjust; }
            set { sTEdCessAdjust = value; FirePropertyChanged("STEdCessAdjust"); }
        }

        public decimal STEdCessAmount
        {
            get { return sTEdCessAmount; }
            set { sTEdCessAmount = value; FirePropertyChanged("STEdCessAmount"); }
        }

        public decimal STShEdCessAdjust
        {
            get { return sTShEdCessAdjust; }
            set { sTShEdCessAdjust = value; FirePropertyChanged("STShEdCessAdjust"); }
        }

        public decimal STShEdCessAmount
        {
            get { return sTShEdCessAmount; }
            set { sTShEdCessAmount = value; FirePropertyChanged("STShEdCessAmount"); }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        public decimal ShEdCessAdjust
        {
            get { return shEdCessAdjust; }
            set { shEdCessAdjust = value; FirePropertyChanged("ShEdCessAdjust"); }
        }

        public decimal ShEdCessAmount
        {
            get { return shEdCessAmount; }
            set { shEdCessAmount = value; FirePropertyChanged("ShEdCessAmount"); }
        }

        public string Tin
        {
            get { return tin; }
            set { tin = value; FirePropertyChanged("Tin"); }
        }

        public decimal TotTaxes
        {
            get { return totTaxes; }
            set { totTaxes = value; FirePropertyChanged("TotTaxes"); }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
