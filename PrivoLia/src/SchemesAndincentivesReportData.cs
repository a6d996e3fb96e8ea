namespace PrivoLia
{
    /// <summary>
    /// Holds the date range, voucher number and menu item for the schemes and incentives report.
    /// </summary>
    public class SchemesAndincentivesReportData
    {
        #region PROPERTIES

        /// <summary>
        /// Dates are kept as strings and default to empty, so an empty value means no date has been
        /// chosen.
        /// </summary>
        private string fromDate = string.Empty;
        /// <summary>
        /// This is common fromDate property accessable for all menuitem ids.
        /// </summary>
        public string FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        private string toDate = string.Empty;
        /// <summary>
        /// This is common toDate property accessable for all menuitem ids.
        /// </summary>
        public string ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

        private string voucherNo = string.Empty;
        /// <summary>
        /// This is common Voucher No property accessable for all menuitem ids.
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        /// <summary>
        /// Defaults to 0 until a menu item is assigned.
        /// </summary>
        private int menuItemId = 0;
        /// <summary>
        /// This is common MenuItem Id property accessable for all menuitem ids.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        #endregion

        #region FUNCTIONS

        #endregion
    }
}
