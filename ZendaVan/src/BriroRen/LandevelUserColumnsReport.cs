/*
 * Defines four data holders whose properties each store a value and then raise PropertyChanged
 * under the property's own name, so bound views can follow changes through INotifyPropertyChanged.
 * The classes share no state. Each has its own private OnPropertyChanged, which fires only when a
 * handler is attached and the name is non-empty. Three of the classes also check, after notifying,
 * whether certain reference properties were set to null and replace them with a fresh object (or
 * with string.Empty for two tab names); that assignment re-enters the setter and raises a second
 * notice. Because the reset lives inside the notifier, it runs only while something is subscribed,
 * and an unsubscribed instance keeps the null.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using MessageBox = System.Windows.MessageBox;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Holds one report column's settings as notifying properties. Its notifier has no reset
    /// branches, so assigning null to MstType, Function or any string property leaves null in
    /// place, and the getter returns it whether or not a handler is attached.
    /// </summary>
    public class LandevelUserColumnsReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at string.Empty, zero or a new object, so a newly built instance
        /// returns no nulls until a caller assigns one.
        /// </summary>
        private string caption = string.Empty;
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                // The field is written before the notice is raised, so a handler that reads
                // Caption during the event already sees the new value. No comparison with the old
                // value is made, so assigning the same caption twice raises two notices.
                OnPropertyChanged("Caption");
            }
        }

        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        private long columnId = 0;
        public long ColumnId
        {
            get { return columnId; }
            set
            {
                columnId = value;
                OnPropertyChanged("ColumnId");
            }
        }

        private string columnType = string.Empty;
        public string ColumnType
        {
            get { return columnType; }
            set
            {
                columnType = value;
                OnPropertyChanged("ColumnType");
            }
        }

        private string dataType = string.Empty;
        public string DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        private string tableName = string.Empty;
        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        private string tableColumnName = string.Empty;
        public string TableColumnName
        {
            get { return tableColumnName; }
            set
            {
                tableColumnName = value;
                OnPropertyChanged("TableColumnName");
            }
        }

        private string formula = string.Empty;
        public string Formula
        {
            get { return formula; }
            set
            {
                formula = value;
                OnPropertyChanged("Formula");
            }
        }

        /// <summary>
        /// Defaults to a new MstType instance rather than null.
        /// </summary>
        private MstType mstType = new MstType();
        public MstType MstType
        {
            get { return mstType; }
            set
            {
                mstType = value;
                OnPropertyChanged("MstType");
            }
        }

        /// <summary>
        /// Held as a string here, whereas UserAssigningColumnsData keeps a property of the same
        /// name as an int.
        /// </summary>
        private string nonPostingColumn = string.Empty;
        public string NonPostingColumn
        {
            get { return nonPostingColumn; }
            set
            {
                nonPostingColumn = value;
                OnPropertyChanged("NonPostingColumn");
            }
        }

        private string mstTypeName = string.Empty;
        public string MstTypeName
        {
            get { return mstTypeName; }
            set
            {
                mstTypeName = value;
                OnPropertyChanged("MstTypeName");
            }
        }

        /// <summary>
        /// Defaults to a new FunctionData instance, and like MstType above it is never reset if
        /// null is assigned later.
        /// </summary>
        private FunctionData function = new FunctionData();
        public FunctionData Function
        {
            get { return function; }
            set
            {
                function = value;
                OnPropertyChanged("Function");
            }
        }

        /// <summary>
        /// With no subscriber attached, every setter still stores its value, but OnPropertyChanged
        /// returns at once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied into a local before the null check, so a subscriber removed
            // on another thread between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Every caller in this class passes a non-empty literal, so this guard never
                // blocks a notice here. An empty name, which listeners conventionally read as
                // meaning that all properties changed, would simply be dropped.
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    // The event args carry the literal name, which must match the property name
                    // exactly for listeners to act on it. Renaming a property without updating its
                    // string leaves bound views stale.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }

    /// <summary>
    /// Links a transaction menu item to a module and a sub-module, with Position, WithoutPostings
    /// and a default voucher series. With a handler attached, its notifier keeps Transaction,
    /// Module and SubModule from remaining null after an assignment.
    /// </summary>
    public class LandevelUserTransData : INotifyPropertyChanged
    {

        /// <summary>
        /// Starts as a new LandevelMenuItemData. A null assigned later is swapped for a new one
        /// only if a PropertyChanged handler is attached at that moment.
        /// </summary>
        private LandevelMenuItemData transaction = new LandevelMenuItemData();
        public LandevelMenuItemData Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                OnPropertyChanged("Transaction");
            }
        }

        private MstType module = new MstType();
        public MstType Module
        {
            get { return module; }
            set
            {
                module = value;
                OnPropertyChanged("Module");
            }
        }

        private MstType subModule = new MstType();
        public MstType SubModule
        {
            get { return subModule; }
            set
            {
                subModule = value;
                OnPropertyChanged("SubModule");
            }
        }

        private int position = 0;
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// A plain int with no range check. Any value, including a negative one, is stored and
        /// notified as given.
        /// </summary>
        private int withoutPostings = 0;
        public int WithoutPostings
        {
            get { return withoutPostings; }
            set
            {
                withoutPostings = value;
                OnPropertyChanged("WithoutPostings");
            }
        }

        private string menuItemName = string.Empty;
        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                OnPropertyChanged("MenuItemName");
            }
        }

        /// <summary>
        /// MenuItemName and DefaultVoucherSeries have no reset branch, so a null assigned to either
        /// of them stays null.
        /// </summary>
        private string defaultVoucherSeries = string.Empty;
        public string DefaultVoucherSeries
        {
            get { return defaultVoucherSeries; }
            set
            {
                defaultVoucherSeries = value;
                OnPropertyChanged("DefaultVoucherSeries");
            }
        }

        /// <summary>
        /// A public field rather than a property. Writing it raises no PropertyChanged, so bound
        /// views are not told when it changes.
        /// </summary>
        public int EntityId = 0;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Trace for Module = null with one handler: the setter stores null and calls this method,
        /// and the handler runs while Module is still null. The Module branch then assigns a new
        /// MstType, which re-enters the setter and this method and raises a second Module notice.
        /// On that pass Module is not null, so the recursion stops after one level.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    // Handlers run synchronously. If a handler throws, the exception leaves this
                    // method before the null check below, and the property keeps the null.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                    // string.Equals(string) compares ordinally and is case-sensitive, so each
                    // branch matches only the exact literal its setter passes.
                    if (propertyName.Equals("Module"))
                    {
                        if (Module == null)
                        {
                            // The new object is assigned through the property rather than the
                            // field, which is what raises the second notice. Writing the field
                            // directly would leave handlers holding the null they last saw.
                            Module = new MstType();
                        }
                    }
                    else if (propertyName.Equals("SubModule"))
                    {
                        if (SubModule == null)
                        {
                            SubModule = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Transaction"))
                    {
                        if (Transaction == null)
                        {
                            Transaction = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Placement of a menu item under a module and sub-module, with MoveSubModule as a second
    /// sub-module value. MenuType, Module, SubModule, Menu and MoveSubModule get the same null
    /// reset as in LandevelUserTransData, and only while a handler is subscribed. The string
    /// members, including the order and hide values, are kept exactly as assigned, null included.
    /// </summary>
    public class SubMenuData : INotifyPropertyChanged
    {
        /// <summary>
        /// Like the other EntityId members, a plain public field whose writes raise no notice.
        /// </summary>
        public int EntityId = 0;

        private string moduleName = string.Empty;
        public string ModuleName
        {
            get { return moduleName; }
            set
            {
                moduleName = value;
                OnPropertyChanged("ModuleName");
            }
        }

        /// <summary>
        /// Each MstType property gets its own new instance, so MenuType, Module, SubModule and
        /// MoveSubModule start as four separate objects rather than one shared object.
        /// </summary>
        private MstType menuType = new MstType();
        public MstType MenuType
        {
            get { return menuType; }
            set
            {
                menuType = value;
                OnPropertyChanged("MenuType");
            }
        }

        private MstType module = new MstType();
        public MstType Module
        {
            get { return module; }
            set
            {
                module = value;
                OnPropertyChanged("Module");
            }
        }

        private MstType subModule = new MstType();
        public MstType SubModule
        {
            get { return subModule; }
            set
            {
                subModule = value;
                OnPropertyChanged("SubModule");
            }
        }

        private LandevelMenuItemData menu = new LandevelMenuItemData();
        public LandevelMenuItemData Menu
        {
            get { return menu; }
            set
            {
                menu = value;
                OnPropertyChanged("Menu");
            }
        }

        /// <summary>
        /// Independent of SubModule: setting one never changes or notifies the other.
        /// </summary>
        private MstType moveSubModule = new MstType();
        public MstType MoveSubModule
        {
            get { return moveSubModule; }
            set
            {
                moveSubModule = value;
                OnPropertyChanged("MoveSubModule");
            }
        }

        private string subMenu = string.Empty;
        public string SubMenu
        {
            get { return subMenu; }
            set
            {
                subMenu = value;
                OnPropertyChanged("SubMenu");
            }
        }

        private string menuItemName = string.Empty;
        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                OnPropertyChanged("MenuItemName");
            }
        }

        private string menuItemTypeId = string.Empty;
        public string MenuItemTypeId
        {
            get { return menuItemTypeId; }
            set
            {
                menuItemTypeId = value;
                OnPropertyChanged("MenuItemTypeId");
            }
        }

        private string menuItemParentId = string.Empty;
        public string MenuItemParentId
        {
            get { return menuItemParentId; }
            set
            {
                menuItemParentId = value;
                OnPropertyChanged("MenuItemParentId");
            }
        }

        /// <summary>
        /// Stored as free text with no parsing or validation. A value that is not a number is kept
        /// and notified as given.
        /// </summary>
        private string menuItemOrder = string.Empty;
        public string MenuItemOrder
        {
            get { return menuItemOrder; }
            set
            {
                menuItemOrder = value;
                OnPropertyChanged("MenuItemOrder");
            }
        }

        private string menuItemHide = string.Empty;
        public string MenuItemHide
        {
            get { return menuItemHide; }
            set
            {
                menuItemHide = value;
                OnPropertyChanged("MenuItemHide");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same rules as in LandevelUserTransData. Nothing is raised for an empty name, the reset
        /// runs only with a subscriber, and each reset raises a second notice after the one
        /// carrying null.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));

                    // Only the branch matching the name just raised is checked, so one call
                    // repairs at most one property. A null stored while no handler was attached is
                    // not repaired when a handler subscribes later; only the next assignment to
                    // that property triggers the reset.
                    if (propertyName.Equals("MenuType"))
                    {
                        if (MenuType == null)
                        {
                            MenuType = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Module"))
                    {
                        if (Module == null)
                        {
                            Module = new MstType();
                        }
                    }
                    else if (propertyName.Equals("SubModule"))
                    {
                        if (SubModule == null)
                        {
                            SubModule = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Menu"))
                    {
                        if (Menu == null)
                        {
                            Menu = new LandevelMenuItemData();
                        }
                    }
                    else if (propertyName.Equals("MoveSubModule"))
                    {
                        if (MoveSubModule == null)
                        {
                            MoveSubModule = new MstType();
                        }
                    }
                }   
            }
        }
    }

    /// <summary>
    /// Groups a column assignment's query strings, tab names, key, position and width with
    /// FToolMstData, CommonMstData, MstType and LandevelMenuItemData references. Its notifier has
    /// the longest reset list here, covering nine object properties and two string properties.
    /// </summary>
    public class UserAssigningColumnsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Key, GettingQuery, FillingQuery and ColumnName have no reset branch, so a null assigned
        /// to any of them persists even while a handler is attached.
        /// </summary>
        private string key = string.Empty;
        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                OnPropertyChanged("Key");
            }
        }

        private int doNotFillTopOne = 0;
        public int DoNotFillTopOne
        {
            get { return doNotFillTopOne; }
            set
            {
                doNotFillTopOne = value;
                OnPropertyChanged("DoNotFillTopOne");
            }
        }

        public int EntityId = 0;

        /// <summary>
        /// Defaults to a new CommonMstData instance. It is the only property in this file of that
        /// type.
        /// </summary>
        private CommonMstData pendingCategory = new CommonMstData();
        public CommonMstData PendingCategory
        {
            get { return pendingCategory; }
            set
            {
                pendingCategory = value;
                OnPropertyChanged("PendingCategory");
            }
        }

        private LandevelMenuItemData otherTabs = new LandevelMenuItemData();
        public LandevelMenuItemData OtherTabs
        {
            get { return otherTabs; }
            set
            {
                otherTabs = value;
                OnPropertyChanged("OtherTabs");
            }
        }

        /// <summary>
        /// FillingQueryId, PendingSetoffPosting, PendingType and Column each start with their own
        /// FToolMstData instance, and none of them shares an object with another by default.
        /// </summary>
        private ZendaVan.RenreZaldefen.Tool.FToolMstData fillingQueryId = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
        public ZendaVan.RenreZaldefen.Tool.FToolMstData FillingQueryId
        {
            get { return fillingQueryId; }
            set
            {
                fillingQueryId = value;
                OnPropertyChanged("FillingQueryId");
            }
        }

        private ZendaVan.RenreZaldefen.Tool.FToolMstData pendingSetoffPosting = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
        public ZendaVan.RenreZaldefen.Tool.FToolMstData PendingSetoffPosting
        {
            get { return pendingSetoffPosting; }
            set
            {
                pendingSetoffPosting = value;
                OnPropertyChanged("PendingSetoffPosting");
            }
        }

        private ZendaVan.RenreZaldefen.Tool.FToolMstData pendingType = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
        public ZendaVan.RenreZaldefen.Tool.FToolMstData PendingType
        {
            get { return pendingType; }
            set
            {
                pendingType = value;
                OnPropertyChanged("PendingType");
            }
        }

        private ZendaVan.RenreZaldefen.Tool.FToolMstData column = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
        public ZendaVan.RenreZaldefen.Tool.FToolMstData Column
        {
            get { return column; }
            set
            {
                column = value;
                OnPropertyChanged("Column");
            }
        }

        private int userColumnId = 0;
        public int UserColumnId
        {
            get { return userColumnId; }
            set
            {
                userColumnId = value;
                OnPropertyChanged("UserColumnId");
            }
        }

        private int nonPostingColumn = 0;
        public int NonPostingColumn
        {
            get { return nonPostingColumn; }
            set
            {
                nonPostingColumn = value;
                OnPropertyChanged("NonPostingColumn");
            }
        }

        private string gettingQuery = string.Empty;
        public string GettingQuery
        {
            get { return gettingQuery; }
            set
            {
                gettingQuery = value;
                OnPropertyChanged("GettingQuery");
            }
        }

        private string fillingQuery = string.Empty;
        public string FillingQuery
        {
            get { return fillingQuery; }
            set
            {
                fillingQuery = value;
                OnPropertyChanged("FillingQuery");
            }
        }

        private string fillingTabName = string.Empty;
        public string FillingTabName
        {
            get { return fillingTabName; }
            set
            {
                fillingTabName = value;
                OnPropertyChanged("FillingTabName");
            }
        }

        private string tabName = string.Empty;
        public string TabName
        {
            get { return tabName; }
            set
            {
                tabName = value;
                OnPropertyChanged("TabName");
            }
        }

        private LandevelMenuItemData transaction = new LandevelMenuItemData();
        public LandevelMenuItemData Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                OnPropertyChanged("Transaction");
            }
        }

        private MstType module = new MstType();
        public MstType Module
        {
            get { return module; }
            set
            {
                module = value;
                OnPropertyChanged("Module");
            }
        }

        private MstType subModule = new MstType();
        public MstType SubModule
        {
            get { return subModule; }
            set
            {
                subModule = value;
                OnPropertyChanged("SubModule");
            }
        }

        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        private int position = 0;
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// Width and Position accept any int, including zero or a negative value. Nothing clamps
        /// them before the notice is raised.
        /// </summary>
        private int width = 0;
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                OnPropertyChanged("Width");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With a handler attached, the reset branches keep eleven properties from holding null
        /// once an assignment returns normally: nine objects are replaced with new instances, and
        /// TabName and FillingTabName with string.Empty. Example: TabName = null raises TabName
        /// while the value is null, then sets string.Empty and raises TabName again. A later
        /// TabName = string.Empty raises once, and the branch finds nothing to do.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));

                    // For Column = null with a subscriber, the result is two Column notices and a
                    // new FToolMstData in place. With no subscriber, the Column getter returns
                    // null afterward.
                    if (propertyName.Equals("Column"))
                    {
                        if (Column == null)
                        {
                            Column = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
                        }
                    }
                    else if (propertyName.Equals("PendingType"))
                    {
                        if (PendingType == null)
                        {
                            PendingType = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
                        }
                    }
                    else if (propertyName.Equals("FillingQueryId"))
                    {
                        if (FillingQueryId == null)
                        {
                            FillingQueryId = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
                        }
                    }
                    else if (propertyName.Equals("PendingSetoffPosting"))
                    {
                        if (PendingSetoffPosting == null)
                        {
                            PendingSetoffPosting = new ZendaVan.RenreZaldefen.Tool.FToolMstData();
                        }
                    }
                    else if (propertyName.Equals("PendingCategory"))
                    {
                        if (PendingCategory == null)
                        {
                            PendingCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Module"))
                    {
                        if (Module == null)
                        {
                            Module = new MstType();
                        }
                    }
                    else if (propertyName.Equals("SubModule"))
                    {
                        if (SubModule == null)
                        {
                            SubModule = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Transaction"))
                    {
                        if (Transaction == null)
                        {
                            Transaction = new LandevelMenuItemData();
                        }
                    }
                    else if (propertyName.Equals("TabName"))
                    {
                        if (TabName == null)
                        {
                            // Because these two properties are strings, they are reset to
                            // string.Empty rather than to a new object. A whitespace-only value is
                            // not null and is kept as it is.
                            TabName = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("FillingTabName"))
                    {
                        if (FillingTabName == null)
                        {
                            FillingTabName = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("OtherTabs"))
                    {
                        // OtherTabs is the last branch. A property added to this class that should
                        // get the same null reset needs its own branch here, matched by the exact
                        // literal its setter passes.
                        if (OtherTabs == null)
                        {
                            OtherTabs = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }
    }
}
