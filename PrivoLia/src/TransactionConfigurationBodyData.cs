/*
 * Holds the settings for one column of a transaction body: display settings such as widths,
 * caption and flags; formatting values (operator, two values, colour); and the master records and
 * lists a column can select from. Most reference-typed and several scalar properties raise
 * PropertyChanged through one private helper. For six of them the helper also replaces an assigned
 * null with an empty instance, but only while a handler is attached. The other properties, and
 * three public XElement list fields, are plain storage with no notification. Every backing field
 * starts with a non-null or zero value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Properties that notify: Operator, Value1, Value2, Color, FP, CType, BindingMember, the four
    /// SectionSelectionCommonMstData lists, ComboTypeId, BodyGroupMstList,
    /// BodyGroupMstListProducts, BodyGroupMst, GroupMstList, GroupMst, ParentName, CommonMst and
    /// CommonMstList. All others store silently.
    /// </summary>
    public class TransactionConfigurationBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stores without notification, unlike the Operator/Value/Color setters that follow.
        /// </summary>
        public int ColumnTypeId
        {
            get { return columnTypeId; }
            set { columnTypeId = value; }
        }

        /// <summary>
        /// Operator, Value1, Value2 and Color notify but have no null fallback, so an assigned null
        /// is kept and passed on to listeners as-is.
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; FirePropertyChanges("Operator"); }
        }

        public string Value1
        {
            get { return value1; }
            set { value1 = value; FirePropertyChanges("Value1"); }
        }

        public string Value2
        {
            get { return value2; }
            set { value2 = value; FirePropertyChanges("Value2"); }
        }

        public string Color
        {
            get { return color; }
            set { color = value; FirePropertyChanges("Color"); }
        }

        /// <summary>
        /// Height and DesignHeight store without notification, like Width and DesignWidth below.
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public int DesignHeight
        {
            get { return designHeight; }
            set { designHeight = value; }
        }

        public int FP
        {
            get { return fP; }
            set { fP = value; FirePropertyChanges("FP"); }
        }

        public string CType
        {
            get { return cType; }
            set { cType = value; FirePropertyChanges("CType"); }
        }

        public string BindingMember
        {
            get { return bindingMember; }
            set { bindingMember = value; FirePropertyChanges("BindingMember"); }
        }

        /// <summary>
        /// These four selection lists notify on replacement but have no null fallback in
        /// FirePropertyChanges. An assigned null stays null even with a handler attached.
        /// </summary>
        public List<SectionSelectionCommonMstData> HeaderAccountGroupsList
        {
            get { return headerAccountGroupsList; }
            set { headerAccountGroupsList = value; FirePropertyChanges("HeaderAccountGroupsList"); }
        }


        public List<SectionSelectionCommonMstData> HeaderSelectedAccountGroupsList
        {
            get { return headerSelectedAccountGroupsList; }
            set { headerSelectedAccountGroupsList = value; FirePropertyChanges("HeaderSelectedAccountGroupsList"); }
        }
       

        public List<SectionSelectionCommonMstData> SelectedAccountGroupsList
        {
            get { return selectedAccountGroupsList; }
            set { selectedAccountGroupsList = value; FirePropertyChanges("SelectedAccountGroupsList"); }
        }

        public List<SectionSelectionCommonMstData> AllAccountsGroupsList
        {
            get { return allAccountsGroupsList; }
            set { allAccountsGroupsList = value; FirePropertyChanges("AllAccountsGroupsList"); }
        }

        public int ComboTypeId
        {
            get { return comboTypeId; }
            set { comboTypeId = value; FirePropertyChanges("ComboTypeId"); }
        }

        /// <summary>
        /// Has no null fallback, unlike BodyGroupMstListProducts right below it.
        /// </summary>
        public List<CommonMstData> BodyGroupMstList
        {
            get { return bodyGroupMstList; }
            set { bodyGroupMstList = value; FirePropertyChanges("BodyGroupMstList"); }
        }
        /// <summary>
        /// Backed by bodyGroupMstList1, which is a separate list from bodyGroupMstList. The two
        /// properties never share items unless a caller assigns the same list object to both, which
        /// their differing element types rule out.
        /// </summary>
        public List<ItemMstData> BodyGroupMstListProducts
        {
            get { return bodyGroupMstList1; }
            set { bodyGroupMstList1 = value; FirePropertyChanges("BodyGroupMstListProducts"); }
        }
        /// <summary>
        /// A null assigned here is replaced with a new CommonMstData when a handler is attached,
        /// raising "BodyGroupMst" twice.
        /// </summary>
        public CommonMstData BodyGroupMst
        {
            get { return bodyGroupMst; }
            set { bodyGroupMst = value; FirePropertyChanges("BodyGroupMst"); }
        }

        

        public List<CommonMstData> GroupMstList
        {
            get { return groupMstList; }
            set { groupMstList = value; FirePropertyChanges("GroupMstList"); }
        }

        public CommonMstData GroupMst
        {
            get { return groupMst; }
            set { groupMst = value; FirePropertyChanges("GroupMst"); }
        }
        
        /// <summary>
        /// Notifies but, being a string with no fallback branch, keeps null if null is assigned.
        /// </summary>
        public string ParentName
        {
            get { return parentName; }
            set { parentName = value; FirePropertyChanges("ParentName"); }
        }

        public CommonMstData CommonMst
        {
            get { return commonMst; }
            set { commonMst = value; FirePropertyChanges("CommonMst"); }
        }

        public List<CommonMstData> CommonMstList
        {
            get { return commonMstList; }
            set { commonMstList = value; FirePropertyChanges("CommonMstList"); }
        }
              
        /// <summary>
        /// From ColumnName through ConfigTypeId the setters only store the value; none raises
        /// PropertyChanged.
        /// </summary>
        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        private string columnType = string.Empty;
        public string ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }

        private int typeId = 0;
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        private int width = 0;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        private int designWidth = 0;
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }

        private int rNoPosition = 0;
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }

        private string caption = string.Empty;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        private string defaultValue = string.Empty;
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        private bool isHidden = false;
        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        private bool isReadOnly = false;
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        private bool isRequired = false;
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        /// <summary>
        /// IsLable and CheckWithDB are plain flags defaulting to false with no notification.
        /// </summary>
        private bool isLable = false;
        public bool IsLable
        {
            get { return isLable; }
            set { isLable = value; }
        }

        private bool checkWithDB = false;
        public bool CheckWithDB
        {
            get { return checkWithDB; }
            set { checkWithDB = value; }
        }

        private int configTypeId = 0;
        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }

        /// <summary>
        /// Backing fields for the notifying properties are declared here, after the properties;
        /// each is initialized so reads before any assignment return an empty object or list rather
        /// than null.
        /// </summary>
        private CommonMstData commonMst = new CommonMstData();
        
        private string parentName = string.Empty;
        private CommonMstData groupMst = new CommonMstData();
        private CommonMstData bodyGroupMst = new CommonMstData();
        private List<CommonMstData> bodyGroupMstList = new List<CommonMstData>();

        /// <summary>
        /// Public fields rather than properties: callers read, fill or replace these lists
        /// directly, and no change event is raised for them.
        /// </summary>
        public List<XElement> ColorXElementList = new List<XElement>();
        private int comboTypeId = 0;
        private string bindingMember = string.Empty;
        private string cType = string.Empty;
        private int fP = 0;
        private int height = 0;
        private int designHeight = 0;
        private string _operator = string.Empty;
        private string value1 = string.Empty;
        private string value2 = string.Empty;
        private string color = string.Empty;
        /// <summary>
        /// Like ColorXElementList, these start empty and are never touched by FirePropertyChanges.
        /// </summary>
        public List<XElement> FormulaXElementList = new List<XElement>();
        public List<XElement> ColumnTypeXElementList = new List<XElement>();
        private int columnTypeId = 0;
        /// <summary>
        /// Raised only from FirePropertyChanges.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
          
        /// <summary>
        /// Initialized empty so a fresh instance exposes usable lists without a prior assignment.
        /// </summary>
        private List<SectionSelectionCommonMstData> headerAccountGroupsList = new List<SectionSelectionCommonMstData>();
        private List<SectionSelectionCommonMstData> headerSelectedAccountGroupsList = new List<SectionSelectionCommonMstData>();
        private List<SectionSelectionCommonMstData> selectedAccountGroupsList = new List<SectionSelectionCommonMstData>();
        private List<SectionSelectionCommonMstData> allAccountsGroupsList = new List<SectionSelectionCommonMstData>();
        private List<ItemMstData> bodyGroupMstList1 = new List<ItemMstData>();
        private List<CommonMstData> groupMstList = new List<CommonMstData>();
        private List<CommonMstData> commonMstList = new List<CommonMstData>();

        /// <summary>
        /// Raises PropertyChanged for the name, then, for six names (CommonMst, CommonMstList,
        /// GroupMstList, GroupMst, BodyGroupMst, BodyGroupMstListProducts), swaps a null current
        /// value for an empty one via the property setter.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber nothing happens at all, including the null replacement, so a null
            // assigned before any binding exists is kept.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event precedes the fallback, so subscribers first see the null value and
                    // then the replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("CommonMst"))
                    {
                        if (this.CommonMst == null)
                        {
                            // Goes back through the setter, which calls this method again. On that
                            // nested call CommonMst is non-null, so it only raises the event and
                            // stops.
                            this.CommonMst = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CommonMstList"))
                    {
                        if (this.CommonMstList == null)
                        {
                            this.CommonMstList = new List<CommonMstData>();
                        }
                    }
                    else if (propertyName.Equals("GroupMstList"))
                    {
                        if (this.GroupMstList == null)
                        {
                            this.GroupMstList = new List<CommonMstData>();
                        }
                    }
                    else if (propertyName.Equals("GroupMst"))
                    {
                        if (this.GroupMst == null)
                        {
                            this.GroupMst = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("BodyGroupMst"))
                    {
                        if (this.BodyGroupMst == null)
                        {
                            this.BodyGroupMst = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("BodyGroupMstListProducts"))
                    {
                        // The fallback type is List<ItemMstData>, matching
                        // BodyGroupMstListProducts, not the List<CommonMstData> used for
                        // BodyGroupMstList.
                        if (this.BodyGroupMstListProducts == null)
                        {
                            this.BodyGroupMstListProducts = new List<ItemMstData>();
                        }
                    }
                }
            }
        }

    }
}
