/*
 * Holds the settings and permission values for one menu entry as a mutable object. Each property
 * reads and writes its own private backing field directly, with no validation, conversion or
 * change notification, so a caller gets back exactly what was set. Public fields sit alongside the
 * properties and are read and written without any wrapper. No member depends on another, so values
 * can be set in any order after construction.
 */
using TalleTor.DataModel;
using System.Security;
using System.Xml.Linq;

namespace TalleTor.Constants
{
    public class LandevelMenuItemData
    {
        /// <summary>
        /// Starts at 0 and is read and written directly, with no property wrapper.
        /// </summary>
        public int UserReportId = 0;

        /// <summary>
        /// Numeric fields start at 0, so an object nobody has filled in reads as 0 for every id and
        /// flag rather than failing.
        /// </summary>
        private int menuItemId = 0;
        private int baseMenuItemId = 0;
        /// <summary>
        /// Strings start empty rather than null, so reading them before any set gives "". A setter
        /// given null still stores null, and the getter then returns null.
        /// </summary>
        private string menuItemName = string.Empty;
        private string menuItemCaption = string.Empty;
        private int menuItemTypeId = 0;
        private int menuItemParentId = 0;
        /// <summary>
        /// Permission values are held as int, not bool. The setters accept any int, including
        /// negatives or values above 1, so code that tests them must decide how such values count.
        /// </summary>
        private int canView = 0;
        private int canSave = 0;
        private int canEdit = 0;
        private int canPrintDesign = 0;
        private int canPrint = 0;
        private int canReprint = 0;
        private int canConfiguration = 0;
        private int canDelete = 0;
        private int canExport = 0;
        private int canEmail = 0;
        private int canPrintPreview = 0;
        private string voucherSeries = string.Empty;
        private string lastVoucherSeries = string.Empty;
        /// <summary>
        /// Unlike the other counters, this starts at 1, so a fresh object reports a last voucher
        /// number of 1 before anything is assigned.
        /// </summary>
        private int lastVoucherNo = 1;
        /// <summary>
        /// Has no initializer, but as an int field it still starts at 0, the same as the fields
        /// around it.
        /// </summary>
        private int mode;
        private int menuItemHide = 0;
        private int canCancel = 0;
        private int lockDays = 0;
        private int deleteAuth = 0;
        private int editAuth = 0;

        private string module = string.Empty;
        private string subModule = string.Empty;

        public bool UserReports = false;
        public bool UserTransaction = false;
        public int WithoutPostings = 0;

        /// <summary>
        /// Both XElement fields are null until assigned, so code reading them from a fresh object
        /// must check for null first.
        /// </summary>
        public XElement PrintFormatData;
        public XElement TransactionConfigData;

        /// <summary>
        /// Does nothing itself; every starting value comes from the field initializers above.
        /// </summary>
        public LandevelMenuItemData()
        {
        }

        /// <summary>
        /// Can hold any object and is null until set. Callers must cast it back to whatever type
        /// they stored.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// This is a string that starts as "0", not an empty string or a number, so comparisons
        /// against it must use the string form.
        /// </summary>
        public string ExistingTransactionId = "0";

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        public int BaseMenuItemId
        {
            get { return baseMenuItemId; }
            set { baseMenuItemId = value; }
        }

        public string MenuItemName
        {
            get { return menuItemName; }
            set { menuItemName = value; }
        }

        public string MenuItemCaption
        {
            get { return menuItemCaption; }
            set { menuItemCaption = value; }
        }

        public int MenuItemTypeId
        {
            get { return menuItemTypeId; }
            set { menuItemTypeId = value; }
        }

        public int MenuItemParentId
        {
            get { return menuItemParentId; }
            set { menuItemParentId = value; }
        }

        public int CanView
        {
            get { return canView; }
            set { canView = value; }
        }

        public int CanSave
        {
            get { return canSave; }
            set { canSave = value; }
        }

        public int CanEdit
        {
            get { return canEdit; }
            set { canEdit = value; }
        }


        public int CanPrintDesign
        {
            get { return canPrintDesign; }
            set { canPrintDesign = value; }
        }

        public int CanPrint
        {
            get { return canPrint; }
            set { canPrint = value; }
        }

        public int CanReprint
        {
            get { return canReprint; }
            set { canReprint = value; }
        }

        public int CanConfiguration
        {
            get { return canConfiguration; }
            set { canConfiguration = value; }
        }

        public int CanDelete
        {
            get { return canDelete; }
            set { canDelete = value; }
        }

        public int CanExport
        {
            get { return canExport; }
            set { canExport = value; }
        }
        public int CanEmail
        {
            get { return canEmail; }
            set { canEmail = value; }
        }
        public int CanPrintPreview
        {
            get { return canPrintPreview; }
            set { canPrintPreview = value; }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }

        public string LastVoucherSeries
        {
            get { return lastVoucherSeries; }
            set { lastVoucherSeries = value; }
        }

        public int LastVoucherNo
        {
            get { return lastVoucherNo; }
            set { lastVoucherNo = value; }
        }

        public int Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public int MenuItemHide
        {
            get { return menuItemHide; }
            set { menuItemHide = value; }
        }

        public int CanCancel
        {
            get { return canCancel; }
            set { canCancel = value; }
        }

        public int LockDays
        {
            get { return lockDays; }
            set { lockDays = value; }
        }

        public int DeleteAuth
        {
            get { return deleteAuth; }
            set { deleteAuth = value; }
        }

        public int EditAuth
        {
            get { return editAuth; }
            set { editAuth = value; }
        }

        /// <summary>
        /// Like the other string fields, this returns "" until set and passes any value, including
        /// null, straight through.
        /// </summary>
        public string Module
        {
            get { return module; }
            set { module = value; }
        }

        public string SubModule
        {
            get { return subModule; }
            set { subModule = value; }
        }
    }
}
