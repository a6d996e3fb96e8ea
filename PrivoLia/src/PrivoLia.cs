/*
 * Holds the data objects that screens and data code fill and bind for master records, tax rates,
 * branch stock splits, transaction settings, period locks, dashboard settings, barcode checks, ad
 * hoc item costs and customer stores. Most of the classes implement INotifyPropertyChanged: each
 * notifying setter stores its value and then calls a private raise helper with the property name.
 * Several helpers also replace a null reference property with a fresh empty object by assigning it
 * through its own setter, so bound views get a second notification carrying the non-null value.
 * That repair, and the cost calculation in ItemAdhocCostData, run inside each helper's subscriber
 * check, so they happen only while a handler is attached. CommonMstData is the shared reference
 * type that most of the other classes embed or inherit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel;

using System.Data.SqlClient;

using System.Xml.Serialization;


using System.Runtime.CompilerServices;

using System.Reflection;

using System.Windows.Documents;
using System.Windows.Controls;

using BrivaVio;


namespace PrivoLia
{
    /// <summary>
    /// Plain tax-rate record with public fields and no change notification, so nothing bound to it
    /// refreshes when a field is assigned. The rates and account ids start at zero and the flags at
    /// false. The GST list starts empty rather than null, so callers can add to it without a null
    /// check.
    /// </summary>
    public class TaxRatesData
    {
        /// <summary>
        /// BaseData starts as an empty CommonMstData. Its setter accepts null without replacing it,
        /// unlike the notifying classes further down.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
            }
        }
        
        private CommonMstData baseData = new CommonMstData();

        public int TaxTypeId;
        public List<TaxClassGstData> GSTList = new List<TaxClassGstData>();

        public decimal CustomsDutyRate = 0;
        public decimal BEDRate = 0;
        public decimal STRate = 0;
        public decimal EdCessRate = 0;
        public decimal SHEdCessRate = 0;
        public decimal AddlDutyRate = 0;

        public decimal VATRate = 0;
        public decimal CSTRate = 0;

        public bool DoesNotPostToPurchaseAccount = false;
        public bool DoesNotPostToSalesAccount = false;

        public bool OnMRP = false;

        /// <summary>
        /// Each tax has a purchase-side and a sales-side ledger account id, and zero is the default
        /// until one is assigned.
        /// </summary>
        public long CustomsDutyAccountIdForPurchase = 0;
        public long CustomsDutyAccountIdForSales = 0;

        public long BEDAccountIdForPurchase = 0;
        public long BEDAccountIdForSales = 0;

        public long ServiceTaxAccountIdForPurchase = 0;
        public long ServiceTaxAccountIdForSales = 0;

        public long EdCessAccountIdForPurchase = 0;
        public long EdCessAccountIdForSales = 0;

        public long SHEdCessAccountIdForPurchase = 0;
        public long SHEdCessAccountIdForSales = 0;

        public long AddlDutyAccountIdForPurchase = 0;
        public long AddlDutyAccountIdForSales = 0;

        public long VATAccountIdForPurchase = 0;
        public long VATAccountIdForSales = 0;

        public long CSTAccountIdForPurchase = 0;
        public long CSTAccountIdForSales = 0;

    }

    /// <summary>
    /// One row of a branch-wise quantity split, with ErrorLabel and ToolTip carrying per-row
    /// validation text for the view.
    /// </summary>
    public class BranchStockDistributionData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// RNo is an auto-property and raises no change event, so a view bound to it does not see
        /// later changes.
        /// </summary>
        public int RNo { get; set; }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        CommonMstData branch = new CommonMstData();
        decimal qty = 0;

        string errorLabel = string.Empty;
        string toolTip = string.Empty;

        public BranchStockDistributionData()
        {
        }

        /// <summary>
        /// The null repair for Branch relies on re-entry. Setting Branch to null raises "Branch",
        /// the check finds null and assigns a new CommonMstData, and that setter raises "Branch"
        /// again. On the second pass Branch is non-null, so the recursion stops. With no
        /// subscribers nothing is raised, and a null Branch stays null.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null) Branch = new CommonMstData();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-transaction, per-user-role settings such as the tab name, module, and SMS and email
    /// switches. It is held as a bindable object whose Transaction, UserRole and Module do not stay
    /// null while a handler is attached.
    /// </summary>
    public class TransactionConfigurationHeaderData : INotifyPropertyChanged
    {

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Tag is an untyped slot with no change event, and the code here never reads it.
        /// </summary>
        public object Tag { get; set; }
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each branch repairs one property the same way: assigning through the setter
                    // raises the same name once more, and the second pass finds a value and falls
                    // through. For example, Module = null notifies "Module" with null, becomes
                    // string.Empty, then notifies "Module" again. Other names, such as "SendSMS",
                    // raise only the one event.
                    if (propertyName == "Transaction")
                    {
                        if (Transaction == null) Transaction = new FusilMenuItemData();
                    }
                    else if (propertyName == "UserRole")
                    {
                        if (UserRole == null) UserRole = new CommonMstData();
                    }
                    else if (propertyName == "Module")
                    {
                        if (Module == null) Module = string.Empty;
                    }
                }
            }
        }
        #endregion

        public int SendSMS
        {
            get { return sendSMS; }
            set
            {
                sendSMS = value;
                FirePropertyChanges("SendSMS");
            }
        }

        public int SendEmail
        {
            get { return sendEmail; }
            set
            {
                sendEmail = value;
                FirePropertyChanges("SendEmail");
            }
        }

        public string Module
        {
            get { return module; }
            set
            {
                module = value;
                FirePropertyChanges("Module");
            }
        }

        public string TabName
        {
            get { return tabName; }
            set
            {
                tabName = value;
                FirePropertyChanges("TabName");
            }
        }

        public FusilMenuItemData Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                FirePropertyChanges("Transaction");
            }
        }

        public CommonMstData UserRole
        {
            get { return userRole; }
            set
            {
                userRole = value;
                FirePropertyChanges("UserRole");
            }
        }

        FusilMenuItemData transaction = new FusilMenuItemData();
        CommonMstData userRole = new CommonMstData();
        string tabName = string.Empty;
        string module = string.Empty;
        int sendSMS = 0;
        int sendEmail = 0;
    }

    /// <summary>
    /// A locked date range with PeriodLock as an integer switch. FromDateStr and ToDateStr are
    /// separate stored strings that the code does not keep in step with FromDate and ToDate.
    /// </summary>
    public class PeriodLockingData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Computed on every read as a two-digit day, two-digit month and four-digit year joined by
        /// hyphens. Setting FromDate raises only "FromDate", so a view bound to this string is not
        /// told to refresh. ToDateAsString behaves the same way.
        /// </summary>
        public string FromDateAsString
        {
            get
            {
                return FromDate.ToString("dd-MM-yyyy");
            }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public string ToDateAsString
        {
            get
            {
                return ToDate.ToString("dd-MM-yyyy");
            }
        }

        public int PeriodLock
        {
            get { return periodLock; }
            set
            {
                periodLock = value;
                FirePropertyChanged("PeriodLock");
            }
        }

        public string FromDateStr
        {
            get { return fromDateStr; }
            set
            {
                fromDateStr = value;
                FirePropertyChanged("FromDateStr");
            }
        }

        public string ToDateStr
        {
            get { return toDateStr; }
            set
            {
                toDateStr = value;
                FirePropertyChanged("ToDateStr");
            }
        }

        /// <summary>
        /// Both dates default to the moment the object is constructed. Because DateTime.Now
        /// includes the time of day, the range is not aligned to day boundaries.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private int periodLock = 0;
        string fromDateStr = string.Empty;
        string toDateStr = string.Empty;
    }

    /// <summary>
    /// Dashboard settings for one user and period type: per-period targets with their From and To
    /// texts, display switches, ordering, and a key/value pair. PeriodType and User are kept
    /// non-null by the raise helper while a handler is attached.
    /// </summary>
    public class DashBoardConfigurationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null PeriodType becomes a new MstType and a null User becomes a new
                    // CommonMstData. Assigning through the setter raises the same name a second
                    // time, and that pass stops because the value is no longer null.
                    if (propertyName == "PeriodType")
                    {
                        if (PeriodType == null) PeriodType = new MstType();
                    }
                    else if (propertyName == "User")
                    {
                        if (User == null) User = new CommonMstData();
                    }
                }
            }
        }

        public int SortByName
        {
            get { return sortByName; }
            set
            {
                sortByName = value;
                FireProperyChanged("SortByName");
            }
        }

        public int BRANELORShow
        {
            get { return branelorShow; }
            set
            {
                branelorShow = value;
                FireProperyChanged("BRANELORShow");
            }
        }

        public int ValueShow
        {
            get { return valueShow; }
            set
            {
                valueShow = value;
                FireProperyChanged("ValueShow");
            }
        }

        public int CommissionShow
        {
            get { return commissionShow; }
            set
            {
                commissionShow = value;
                FireProperyChanged("CommissionShow");
            }
        }



        /// <summary>
        /// Values, Commission and Users have plain setters that raise no change event. Bound views
        /// pick up their values only when they read them afresh.
        /// </summary>
        public decimal Values
        {
            get { return values; }
            set
            {
                values = value;
            }
        }

        public decimal Commission
        {
            get { return commission; }
            set
            {
                commission = value;
            }
        }

        public string Users
        {
            get { return users; }
            set
            {
                users = value;
            }
        }

        /// <summary>
        /// The From and To texts are stored as given, and nothing here parses them or checks that
        /// From comes before To.
        /// </summary>
        public string DailyFrom
        {
            get { return dailyFrom; }
            set { dailyFrom = value; FireProperyChanged("DailyFrom"); }
        }

        public string DailyTo
        {
            get { return dailyTo; }
            set { dailyTo = value; FireProperyChanged("DailyTo"); }
        }

        public string WeeklyFrom
        {
            get { return weeklyFrom; }
            set { weeklyFrom = value; FireProperyChanged("WeeklyFrom"); }
        }

        public string WeeklyTo
        {
            get { return weeklyTo; }
            set { weeklyTo = value; FireProperyChanged("WeeklyTo"); }
        }

        public string MonthlyFrom
        {
            get { return monthlyFrom; }
            set { monthlyFrom = value; FireProperyChanged("MonthlyFrom"); }
        }

        public string MonthlyTo
        {
            get { return monthlyTo; }
            set { monthlyTo = value; FireProperyChanged("MonthlyTo"); }
        }

        public string YearlyFrom
        {
            get { return yearlyFrom; }
            set { yearlyFrom = value; FireProperyChanged("YearlyFrom"); }
        }

        public string YearlyTo
        {
            get { return yearlyTo; }
            set { yearlyTo = value; FireProperyChanged("YearlyTo"); }
        }

        public decimal Daily
        {
            get { return daily; }
            set
            {
                daily = value;
                FireProperyChanged("Daily");
            }
        }

        public decimal Weekly
        {
            get { return weekly; }
            set
            {
                weekly = value;
                FireProperyChanged("Weekly");
            }
        }

        public decimal Monthly
        {
            get { return monthly; }
            set
            {
                monthly = value;
                FireProperyChanged("Monthly");
            }
        }

        public decimal Yearly
        {
            get { return yearly; }
            set
            {
                yearly = value;
                FireProperyChanged("Yearly");
            }
        }

        public int TypeId
        {
            get { return typeId; }
            set
            {
                typeId = value;
                FireProperyChanged("TypeId");
            }
        }

        public MstType PeriodType
        {
            get { return periodType; }
            set
            {
                periodType = value;
                FireProperyChanged("PeriodType");
            }
        }

        public int Sequence
        {
            get { return sequence; }
            set
            {
                sequence = value;
                FireProperyChanged("Sequence");
            }
        }

        public CommonMstData User
        {
            get { return user; }
            set
            {
                user = value;
                FireProperyChanged("User");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FireProperyChanged("Balance");
            }
        }

        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                FireProperyChanged("Key");
            }
        }

        /// <summary>
        /// The backing field is named value. In the getter, value means the field; in the setter,
        /// value is the incoming argument, so the setter needs this.value to reach the field.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                // Without this., the assignment would copy the argument onto itself and the field
                // would keep its old value.
                this.value = value;
                FireProperyChanged("Value");
            }
        }

        private CommonMstData user = new CommonMstData();
        private string key = string.Empty;
        private int value = 0;
        decimal balance = 0;
        int sequence = 0;
        MstType periodType = new MstType();
        int typeId = 0;

        decimal daily = 0;
        decimal monthly = 0;
        decimal weekly = 0;
        decimal yearly = 0;

        string dailyFrom = string.Empty;
        string dailyTo = string.Empty;

        string weeklyFrom = string.Empty;
        string weeklyTo = string.Empty;

        string monthlyFrom = string.Empty;
        string monthlyTo = string.Empty;

        string yearlyFrom = string.Empty;
        string yearlyTo = string.Empty;

        string users = string.Empty;

        decimal values = 0;
        decimal commission = 0;

        int branelorShow = 0;
        /// <summary>
        /// ValueShow and CommissionShow default to 1 while BRANELORShow and SortByName default to 0.
        /// </summary>
        int valueShow = 1;
        int commissionShow = 1;
        int sortByName = 0;
    }

    /// <summary>
    /// Barcode lookup result with no change notification. The strings start empty and the
    /// quantities at zero, and nothing here compares Qty with AvailQty.
    /// </summary>
    public class CheckBarcodeExistsData
    {
        public string Product
        {
            get { return product; }
            set { product = value; }

        }

        public decimal AvailQty
        {
            get { return availQty; }
            set { availQty = value; }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        private string barcode = string.Empty;
        decimal qty = 0;
        decimal availQty = 0;
        string product = string.Empty;
    }

    /// <summary>
    /// Generic id-and-name master record, used in this file for branches, stores, roles, users and
    /// cost components, and implementing IAutoComplete. Most setters raise change events, but
    /// RegistrationId, TypeIds, Alias and the Tag slots do not. Group is the only property the
    /// raise helper repairs.
    /// </summary>
    public class CommonMstData : IAutoComplete, INotifyPropertyChanged
    {
        private long id = 0;
        private string name = string.Empty;
        private int typeId = 0;
        private string typeName = string.Empty;
        private long parentId = 0;
        private string code = string.Empty;
        private string description = string.Empty;
        private int inactive = 0;
        /// <summary>
        /// group has no initializer, so only the constructors set it, and the one taking a selected
        /// flag leaves it null.
        /// </summary>
        private MstType group;
        private int groupId = 0;
        private int roleId = 0;
        private string typeIds = string.Empty;
        private long registrationId = 0;
        private bool selected = false;

        private string voucherSeriesText = string.Empty;

        public object Tag { get; set; }
        public object HLTag { get; set; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                FirePropertyChanged("Selected");
            }
        }

        /// <summary>
        /// RegistrationId and TypeIds are set without notification, so bound views are not told
        /// when they change.
        /// </summary>
        public long RegistrationId
        {
            get { return registrationId; }
            set
            {
                registrationId = value;
            }
        }

        public string TypeIds
        {
            get { return typeIds; }
            set
            {
                typeIds = value;
            }
        }

        public long Id
        {
            get { return id; }
            set
            {
                id = value;

                FirePropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public int TypeId
        {
            get { return typeId; }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }

        public string TypeName
        {
            get { return typeName; }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }

        public long ParentId
        {
            get { return parentId; }
            set
            {
                parentId = value;
                FirePropertyChanged("ParentId");
            }
        }

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public int Inactive
        {
            get { return inactive; }
            set
            {
                inactive = value;
                FirePropertyChanged("Inactive");
            }
        }

        public MstType Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }

        public int GroupId
        {
            get { return groupId; }
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
        }

        public int RoleId
        {
            get { return roleId; }
            set
            {
                roleId = value;
                FirePropertyChanged("RoleId");
            }
        }

        public string VoucherSeriesText
        {
            get { return voucherSeriesText; }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanged("VoucherSeriesText");
            }
        }

        /// <summary>
        /// Creates an empty MstType group so Group is non-null from the start.
        /// </summary>
        public CommonMstData()
        {
            group = new MstType();
        }

        /// <summary>
        /// Id and Name go through their setters, which raise events, but only the empty default
        /// handler exists at this point. The group is built from the same id and name and assigned
        /// to the field directly, so no "Group" event is raised.
        /// </summary>
        public CommonMstData(long id, string name)
        {
            Id = id;
            Name = name;

            group = new MstType(id, name);
        }

        /// <summary>
        /// Unlike the other two constructors, this one does not create a group, so Group reads null
        /// until assigned. Assigning null through the Group setter later is repaired to an empty
        /// MstType.
        /// </summary>
        public CommonMstData(long id, string name, bool selected)
        {
            Id = id;
            Name = name;
            Selected = selected;
        }

        /// <summary>
        /// The event starts with an empty handler, so the null check in the helper passes even with
        /// no subscribers, and the Group repair works from construction on. For example, new
        /// CommonMstData { Group = null } ends with a new empty MstType in Group.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Group")
                    {
                        if (Group == null) Group = new MstType();
                    }
                }
            }
        }
        /// <summary>
        /// Alias is an auto-property that starts empty and raises no change event.
        /// </summary>
        public string Alias { get; set; } = string.Empty;
    }

    /// <summary>
    /// A size within a size set. It inherits the master record fields and adds an order position
    /// and a separate BaseData reference, neither of which raises change events.
    /// </summary>
    public class SizeSetSizesData : CommonMstData
    {
        int sequence;
        CommonMstData baseData;

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; }
        }

        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }

        /// <summary>
        /// Only this constructor creates BaseData. The id-and-name overload leaves it null and sets
        /// the inherited Id, Name and Group instead.
        /// </summary>
        public SizeSetSizesData()
        {
            baseData = new CommonMstData();
        }

        public SizeSetSizesData(long mstId, string mstName)
            : base(mstId, mstName)
        {
        }
    }

    /// <summary>
    /// Ad hoc cost line for an item component, whose Cost is derived from WeightLoss and
    /// StackHeight inside the raise helper.
    /// </summary>
    public class ItemAdhocCostData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private long mstId;

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public CommonMstData Component
        {
            get { return component; }
            set
            {
                component = value;
                FirePropertyChanged("Component");
            }
        }

        public decimal WeightLoss
        {
            get { return weightLoss; }
            set
            {
                weightLoss = value;
                FirePropertyChanged("WeightLoss");
            }
        }

        public decimal StackHeight
        {
            get { return stackHeight; }
            set
            {
                stackHeight = value;
                FirePropertyChanged("StackHeight");
            }
        }

        /// <summary>
        /// Cost can also be set directly, but a later change to WeightLoss or StackHeight
        /// overwrites it with the derived value.
        /// </summary>
        public decimal Cost
        {
            get { return cost; }
            set
            {
                cost = value;

                FirePropertyChanged("Cost");
            }
        }

        /// <summary>
        /// CalcOnUnit is an integer switch stored and notified as given, and nothing here uses it
        /// in the cost.
        /// </summary>
        public int CalcOnUnit
        {
            get { return calcOnUnit; }
            set
            {
                calcOnUnit = value;
                FirePropertyChanged("CalcOnUnit");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        CommonMstData component = new CommonMstData();
        decimal weightLoss = 0;
        decimal stackHeight = 0;
        decimal cost = 0;

        int calcOnUnit = 0;

        string errorLabel = string.Empty;
        string toolTip = string.Empty;

        public ItemAdhocCostData()
        {
        }

        /// <summary>
        /// Cost is recalculated only from this helper, so it updates only while a handler is
        /// attached. Without one, WeightLoss and StackHeight change but Cost keeps its last value.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Component")
                    {
                        if (Component == null) Component = new CommonMstData();
                    }
                    else if (propertyName == "WeightLoss" || propertyName == "StackHeight")
                    {
                        // Both inputs must be positive before dividing, which also keeps a zero
                        // StackHeight out of the division. For example, WeightLoss 5 and
                        // StackHeight 2 give Cost 2.5, while WeightLoss 5 and StackHeight 0 give
                        // Cost 0. Setting Cost raises "Cost", which matches no branch here, so the
                        // recursion stops.
                        if (weightLoss > 0 && stackHeight > 0)
                        {
                            Cost = weightLoss / stackHeight;
                        }
                        else
                        {
                            Cost = 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One store linked to a customer account, with ErrorLabel and ToolTip carrying row validation
    /// text. Store is kept non-null both by the constructor and by the raise helper.
    /// </summary>
    public class CustomerAccountsStoresData : INotifyPropertyChanged
    {
        CommonMstData store;

        public CommonMstData Store
        {
            get { return store; }
            set
            {
                store = value;
                FirePropertyChanged("Store");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        string errorLabel = string.Empty;
        string tooltip = string.Empty;

        /// <summary>
        /// The field has no initializer, so this constructor is what gives Store its starting empty
        /// record.
        /// </summary>
        public CustomerAccountsStoresData()
        {
            store = new CommonMstData();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The same re-entry as in the other helpers: a null Store is replaced with a
                    // new CommonMstData through the setter. That setter raises "Store" a second
                    // time with the new value, but only while a handler is attached.
                    if (propertyName == "Store")
                    {
                        if (Store == null) Store = new CommonMstData();
                    }
                }
            }
        }
    }

}
