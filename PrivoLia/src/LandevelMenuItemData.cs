/*
 * Holds one menu item's settings as a plain mutable record. It carries the item's identity and
 * parent link, its name and caption, a row of int permission values, voucher numbering state,
 * module names, an arbitrary tag and two XML blocks. Every property simply reads or writes its
 * backing field with no checks and no change notification. Callers may therefore fill and read it
 * in any order, and a fresh instance already carries the defaults set on the fields.
 */
using System;
using System.Xml.Linq;

namespace PrivoLia
{
    //Purpose of this class is to Store Complete Menu details in a Single Entity.
    public class LandevelMenuItemData
    {
        #region Private Variables
      
        /// <summary>
        /// Identifiers start at 0, so an item that was never filled reports 0 for its own id, base
        /// id, type and parent.
        /// </summary>
        private int menuItemId=0;
        private int baseMenuItemId=0;
        private string menuItemName = string.Empty;
        private string menuItemCaption = string.Empty;
        private int menuItemTypeId = 0;
        /// <summary>
        /// The parent link exists only as this number: the class keeps no child list and does not
        /// check that an item with this id exists.
        /// </summary>
        private int menuItemParentId = 0;
        /// <summary>
        /// The permission values from CanView through CanPrintPreview, plus CanCancel, are held as
        /// int rather than bool, and each defaults to 0; nothing here limits them to 0 or 1 or
        /// gives other values a meaning.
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
        /// <summary>
        /// Voucher and module strings start empty rather than null, so reading them on an unfilled
        /// item does not yield null unless a caller has assigned null.
        /// </summary>
        private string voucherSeries = string.Empty;
        private string lastVoucherSeries = string.Empty;
        /// <summary>
        /// LastVoucherNo is the only counter that starts at 1 instead of 0; the class never
        /// increments it, so it changes only when a caller sets it.
        /// </summary>
        private int lastVoucherNo = 1;
        private int mode = 0;
        private int menuItemHide = 0;
        private int canCancel = 0;
        private int lockDays = 0;
        private int deleteAuth = 0;
        private int editAuth = 0;
        private string module = string.Empty;
        private string subModule = string.Empty;
               
        /// <summary>
        /// Tag holds any object alongside the item and is null until set; a reader must cast it
        /// back to whatever type was stored.
        /// </summary>
        private object tag;

        /// <summary>
        /// These two XML blocks are public fields, not properties, and stay null until assigned, so
        /// readers must check for null before navigating them.
        /// </summary>
        public XElement PrintFormatData;
        public XElement TransactionConfigData;
       
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor does no work; every default comes from the field initialisers above.
        /// </summary>
        public LandevelMenuItemData()
        {

        }
        #endregion

        #region Public Properties
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId=value; }
        }

        public int BaseMenuItemId
        {
            get { return baseMenuItemId; }
            set { baseMenuItemId = value; }
        }

        public string MenuItemName
        {
            get { return menuItemName; }
            set { menuItemName=value; }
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
            set { menuItemParentId=value; }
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
            set { voucherSeries=value; }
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
            set { lockDays=value; }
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
        #endregion

       
    }
}
