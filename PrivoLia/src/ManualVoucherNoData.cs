/*
 * Holds a voucher series and number for manual entry, with two public flags for whether save or
 * print was clicked. Only the two properties notify listeners, through FirePropertyChanges.
 * Changes to the flags are never announced.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace PrivoLia
{
    public class ManualVoucherNoData : INotifyPropertyChanged
    {
        private String voucherSeries = String.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// These are public fields, not properties, so a binding or listener is never told when
        /// saveClicked or printClicked changes. Both start as false.
        /// </summary>
        public bool saveClicked = false;
        public bool printClicked = false;

        public String VoucherSeries
        {
            get
            {
                return voucherSeries;

            }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        #region PropertyChanged

        /// <summary>
        /// The same guard as the other data classes: no event without a subscriber or with a null
        /// or empty name.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


    }
}
