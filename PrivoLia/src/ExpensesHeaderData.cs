/*
 * Holds the header of an expense voucher for binding: voucher series and number, last voucher
 * number, date, branch, remarks and user. Date, Branch, LastVNo, Remarks and TransactedUser notify
 * through FirePropertyChanges. The three voucher properties are plain auto-properties, and
 * DateAsString is derived from the date field. Branch starts as a fresh CommonMstData.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ExpensesHeaderData : INotifyPropertyChanged
    {
        #region Members
        private DateTime date = DateTime.Now;
        private CommonMstData branch;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        private string transactedUser = string.Empty;
        #endregion
        #region Properties

        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get { return this.lastVNo; }
            set { this.lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        public DateTime Date { get { return this.date; } set { this.date = value; FirePropertyChanges("Date"); } }

        /// <summary>
        /// Reads the field rather than the property, and the Date setter raises only Date, so a
        /// view bound here is not told when the formatted text changes.
        /// </summary>
        public string DateAsString { get { return this.date.ToString("yyyy-MM-dd"); } }

        public CommonMstData Branch
        {
            get { return this.branch; }
            set { this.branch = value; FirePropertyChanges("Branch"); }
        }

        public string Remarks { get { return this.remarks; } set { this.remarks = value; FirePropertyChanges("Remarks"); } }

        public string TransactedUser { get { return this.transactedUser; } set { this.transactedUser = value; FirePropertyChanges("TransactedUser"); } }
        #endregion Properties

        public ExpensesHeaderData()
        {
            this.branch = new CommonMstData();
        }

        #region Event Handler
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null Branch is replaced only when a handler is attached, because this code
                    // runs inside the subscriber check. The reassignment re-enters this method and
                    // raises Branch a second time, then stops because Branch is no longer null.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
