/*
 * Holds one line for a status-update view as a bindable object: each property setter stores its
 * value and, except for RNo, raises PropertyChanged. Raising a notification also repairs a null
 * Product or Room by putting an empty CommonMstData in its place.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class KOTStatusUpdationData : INotifyPropertyChanged
    {

        private long transid = 0;
        private string kotNo = string.Empty;
        private string tableNo = string.Empty;
        private string waiter = string.Empty;
        private string orderTime = string.Empty;
        /// <summary>
        /// Product and Room start as empty instances, so they are null only after a caller assigns
        /// null.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private decimal qty = 0;
        private string delayTime = string.Empty;
        private int status = 0;
        private int rNo = 0;
        private string lineInfo = string.Empty;

        public KOTStatusUpdationData()
        {
        }


        #region Public Properties
        

        public long TransId
        {
            get { return transid; }
            set
            {
                transid = value;
                FirePropertyChanged("TransId");
            }
        }


        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }


        public string KOTNo
        {
            get { return kotNo; }
            set
            {
                kotNo = value;
                FirePropertyChanged("KOTNo");
            }
        }

        public int Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }


        /// <summary>
        /// Unlike the other properties, setting RNo raises no notification, so a bound view is not
        /// told of its changes.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Has no initial handler, so with no subscribers FirePropertyChanged does nothing,
        /// including the null repairs below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The repair runs after any property's notification, not only Product's or
                    // Room's, and fixes one field per call. If both are null, installing the new
                    // Product re-enters this method, which then finds Room null and replaces it
                    // too.
                    if (Product == null)
                    {
                        Product = new CommonMstData();
                    }
                    else if (Room == null)
                    {
                        Room = new CommonMstData();
                    }
                }
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }

        #endregion
    }
}
