/*
 * Holds one selectable row of a pick list: a Select check flag, date and voucher number as text,
 * party and product master records, quantity, rate and a reference bill number. It reports each
 * change through INotifyPropertyChanged, and every setter stores its value and raises an event
 * named after the property. Date is kept as a plain string, so no parsing or format check happens
 * here.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class LTIWindowData : INotifyPropertyChanged
    {
        #region DATA DECLARATION
        private bool select = false;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private CommonMstData party = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private decimal qty = 0;
        private decimal rate = 0;
        private string refBillNo = string.Empty;
        #endregion

        #region DATA BINDING
        public bool Select
        {
            get
            {
                return this.select;
            }
            set
            {
                this.select = value;
                FirePropertyChanged("Select");
            }
        }

        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }
        public CommonMstData Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
                FirePropertyChanged("Product");
            }
        }
        public CommonMstData Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
                FirePropertyChanged("Party");
            }
        }
        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                FirePropertyChanged("Rate");
            }
        }
        #endregion 

        #region INotify Interface Methords
        /// <summary>
        /// Unlike the two other data classes here, this event has no initial empty handler, so it
        /// is null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The whole body, including the null replacement for Product and Party, sits inside the
        /// null check on PropertyChanged. With no subscribers, nothing is raised and a null Product
        /// or Party stays null.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // When a subscriber exists, assigning null to Product or Party first raises
                    // the event for null. The setter is then called again with a new
                    // CommonMstData, raising a second event, and the nested call sees a non-null
                    // value and ends.
                    if (propertyName.Equals("Product"))
                    {
                        if (this.Product == null)
                        {
                            this.Product = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (this.Party == null)
                        {
                            this.Party = new CommonMstData();
                        }
                    }
                }
            }
        } 
        #endregion 
    }
}
