/*
 * Holds one body row of a voucher: a product record, quantity, rate, net value, final quantity and
 * net, row number, transaction id and voucher number. Each setter stores its value and raises
 * PropertyChanged under its own name. No property is computed from another, so Net, FinalQty and
 * FinalNet hold whatever callers assign.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public class AccountingPOSMCPVNOBodyData:INotifyPropertyChanged
    {
        /// <summary>
        /// Product starts as an empty CommonMstData, so a new row holds a non-null product, though
        /// the setter still accepts null.
        /// </summary>
        CommonMstData product = new CommonMstData();
        decimal qty = 0.00m;
        decimal rate= 0.00m;
        decimal net = 0.00m;
        /// <summary>
        /// RNo and TransId start at 0; nothing here checks them for range or uniqueness.
        /// </summary>
        int rNo= 0;
        long transId = 0;
        string voucherNo = string.Empty;
        decimal finalQty = 0.00m;
        decimal finalNet = 0.00m;

        public decimal FinalQty
        {
            get { return finalQty; }
            set { finalQty = value; FirePropertyChanged("FinalQty"); }
        }

        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }   

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        /// <summary>
        /// No default handler is attached, so the event is null until a listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Because this method is public, outside code can raise a notification for any name, for
        /// example after changing fields inside Product, which this class does not watch.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
