/*
 * Holds one row of a schedule report: an account name, old and new amounts, a bold flag and a row
 * number, as a bindable object. Every setter except the one for RNo stores the value and then
 * raises PropertyChanged with its name, provided a handler is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class Schedule6ReportData : INotifyPropertyChanged
    {
        private string accountName = string.Empty;
        /// <summary>
        /// Amounts start at 0 and accept any decimal, including negative values.
        /// </summary>
        private decimal oldAmount = 0;
        private decimal newAmount = 0;
        private bool isBold = false;
        private int rNo = 0;

        public Schedule6ReportData()
        {

        }

        /// <summary>
        /// Unlike the other setters, this one does not call FirePropertyChanged, so subscribers get
        /// no event when the row number changes.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }

        public string AccountName
        {
            get
            {
                return accountName;
            }
            set
            {
                accountName = value;
                FirePropertyChanged("AccountName");
            }
        }

        public decimal OldAmount
        {
            get
            {
                return oldAmount;
            }
            set
            {
                oldAmount = value;
                FirePropertyChanged("OldAmount");
            }
        }

        public decimal NewAmount
        {
            get
            {
                return newAmount;
            }
            set
            {
                newAmount = value;
                FirePropertyChanged("NewAmount");
            }
        }

        public bool IsBold
        {
            get
            {
                return isBold;
            }
            set
            {
                isBold = value;
                FirePropertyChanged("IsBold");
            }
        }

        #region NotifyChange Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion NotifyChange Member
    }
}
