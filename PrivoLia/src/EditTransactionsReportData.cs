/*
 * Holds the filter and row values for a report on edited transactions (date range, voucher and
 * transaction details, formula texts, created and edited audit fields) as bindable properties.
 * Most setters store the value and then call FireProperyChanged so subscribers to PropertyChanged
 * can refresh. TransId, TransactionName and the created and edited user, date and time setters
 * only store the value. When a listener is attached, FireProperyChanged also puts a fresh object
 * back in place of a null TName or MenuItemData.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EditTransactionsReportData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Both range ends start at the current date and time of construction; the yyyy-MM-dd
        /// properties below drop the time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string transactionName = string.Empty;
        private string editedVNo = string.Empty;
        private string createdUser = string.Empty;
        private string createdDate = string.Empty;
        private string createdTime = string.Empty;
        private string editedUser = string.Empty;
        private string editedDate = string.Empty;
        private string editedTime = string.Empty;

        private string voucherNo = string.Empty;
        private string transType = string.Empty;
        private int select = 0;
        private string transId = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string vS = string.Empty;
        private Int64 vN = 0;
        private string date = string.Empty;
        /// <summary>
        /// Starts as a new instance rather than null; it is put back after a null assignment only
        /// when PropertyChanged has a subscriber.
        /// </summary>
        private MstType tName = new MstType();
        private string menuItemId = string.Empty;
        /// <summary>
        /// Same rule as tName: a null set here is replaced only if a listener is attached.
        /// </summary>
        private LandevelMenuItemData menuItemData = new LandevelMenuItemData();
        #endregion

        #region Property Declaration
        public string MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FireProperyChanged("MenuItemId"); }
        }
        public MstType TName
        {
            get { return tName; }
            set { tName = value; FireProperyChanged("TName"); }
        }
        public string Date
        {
            get { return date; }
            set { date = value; FireProperyChanged("Date"); }
        }
        public Int64 VN
        {
            get { return vN; }
            set { vN = value; FireProperyChanged("VN"); }
        }
        public string VS
        {
            get { return vS; }
            set { vS = value; FireProperyChanged("VS"); }
        }
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FireProperyChanged("Formula1"); }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FireProperyChanged("Formula2"); }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FireProperyChanged("Formula3"); }
        }
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FireProperyChanged("Formula4"); }
        }
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FireProperyChanged("Formula5"); }
        }

        /// <summary>
        /// Stores the value without raising PropertyChanged, so a bound view does not see later
        /// changes to it.
        /// </summary>
        public string TransId
        {
            get { return transId; }
            set { transId = value; }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FireProperyChanged("Select"); }
        }

        public string TransType
        {
            get { return transType; }
            set { transType = value; FireProperyChanged("TransType"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FireProperyChanged("VoucherNo"); }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }
        /// <summary>
        /// Computed from FromDate on each read; setting FromDate raises a change for "FromDate"
        /// only, never for this name, so a view bound here is not told to re-read it.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }
        /// <summary>
        /// Same as FromDateAsyyyyMMdd but for ToDate; it likewise gets no change event of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Of the audit properties from here to EditedTime, only EditedVNo raises PropertyChanged;
        /// the others just store the value.
        /// </summary>
        public string TransactionName
        {
            get { return transactionName; }
            set { transactionName = value; }
        }
        public string EditedVNo
        {
            get { return editedVNo; }
            set { editedVNo = value; FireProperyChanged("EditedVNo"); }
        }
        public string CreatedUser
        {
            get { return createdUser; }
            set { createdUser = value; }
        }
        public string CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }
        public string CreatedTime
        {
            get { return createdTime; }
            set { createdTime = value; }
        }
        public string EditedUser
        {
            get { return editedUser; }
            set { editedUser = value; }
        }
        public string EditedDate
        {
            get { return editedDate; }
            set { editedDate = value; }
        }
        public string EditedTime
        {
            get { return editedTime; }
            set { editedTime = value; }
        }

        public LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set { menuItemData = value; FireProperyChanged("MenuItemData"); }
        }
        #endregion

        #region Property Changed Event Handler
        /// <summary>
        /// Raises PropertyChanged for the given name and then repairs null TName or MenuItemData;
        /// the setters call it after they store the value.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the method does nothing at all, so a null TName or MenuItemData
            // stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The repair runs after the event, so handlers first see the null value.
                    // Assigning the new instance goes through the setter and re-enters this
                    // method, which raises a second "TName" event; that one sees a non-null value
                    // and stops.
                    if (propertyName.Equals("TName"))
                    {
                        if (TName == null) TName = new MstType();
                    }
                    else if (propertyName.Equals("MenuItemData"))
                    {
                        // Works like the TName branch: a null set gives two "MenuItemData" events,
                        // first with null and then with the new instance.
                        if (MenuItemData == null)
                        {
                            MenuItemData = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
