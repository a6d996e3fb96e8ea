namespace PrivoLia
{
    /// <summary>
    /// Bindable tax class record. Every property setter except GSTDataSource's raises
    /// PropertyChanged under the property's own name. FirePropertyChanged matches those names as
    /// literal strings, so renaming a property means updating both places.
    /// </summary>
    public class TaxClassMstData : System.ComponentModel.INotifyPropertyChanged
    {
        private TalleTor.Constants.CommonMstData baseData;
        private TalleTor.Constants.MstType groupData = new TalleTor.Constants.MstType();
        private TalleTor.Constants.MstType taxType = new TalleTor.Constants.MstType();
        /// <summary>
        /// All rates start at zero, and nothing in this class limits their range or sign.
        /// </summary>
        private decimal customsDutyRate = decimal.Zero, bedRate = decimal.Zero, serviceTaxRate = decimal.Zero, edCessRate = decimal.Zero, shEdCessRate = decimal.Zero, vatRate = decimal.Zero, cstRate = decimal.Zero, addlDutyRate = decimal.Zero;
        private bool doesNotPostToPurchaseAccount = false, doesNotPostToSalesAccount = false;
        /// <summary>
        /// Every account starts as an empty PartyMstData, so none is null on a new instance. A null
        /// assigned later is replaced only when a handler is attached.
        /// </summary>
        private TalleTor.Constants.PartyMstData customsDutyAccountForPurchase = new TalleTor.Constants.PartyMstData(), bedAccountForPurchase = new TalleTor.Constants.PartyMstData(), serviceTaxAccountForPurchase = new TalleTor.Constants.PartyMstData(), edCessAccountForPurchase = new TalleTor.Constants.PartyMstData(), shedCessAccountForPurchase = new TalleTor.Constants.PartyMstData(), vatAccountForPurchase = new TalleTor.Constants.PartyMstData(), cstAccountForPurchase = new TalleTor.Constants.PartyMstData(), addlDutyAccountForPurchase = new TalleTor.Constants.PartyMstData();
        private TalleTor.Constants.PartyMstData customsDutyAccountForSales = new TalleTor.Constants.PartyMstData(), bedAccountForSales = new TalleTor.Constants.PartyMstData(), serviceTaxAccountForSales = new TalleTor.Constants.PartyMstData(), edCessAccountForSales = new TalleTor.Constants.PartyMstData(), shedCessAccountForSales = new TalleTor.Constants.PartyMstData(), vatAccountForSales = new TalleTor.Constants.PartyMstData(), cstAccountForSales = new TalleTor.Constants.PartyMstData(), addlDutyAccountForSales = new TalleTor.Constants.PartyMstData();
        private int addToCost = 0;
        private bool onMRP = false;
        /// <summary>
        /// The field is public and the property setter raises no notification. Replacing the
        /// collection, even with null, is therefore not seen by existing bindings. Only changes
        /// inside the collection are reported, through its own events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.TaxClassGstData> gstDataSource = new System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.TaxClassGstData>();

        public System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.TaxClassGstData> GSTDataSource
        {
            get { return gstDataSource; }
            set { gstDataSource = value; }
        }

        public bool OnMRP
        {
            get { return onMRP; }
            set { onMRP = value; FirePropertyChanged("OnMRP"); }
        }

        public int AddToCost
        {
            get { return addToCost; }
            set { addToCost = value; FirePropertyChanged("AddToCost"); }
        }

        public TalleTor.Constants.CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public TalleTor.Constants.MstType TaxType
        {
            get { return taxType; }
            set { taxType = value; FirePropertyChanged("TaxType"); }
        }
        public TalleTor.Constants.MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }
        public decimal CustomsDutyRate
        {
            get { return customsDutyRate; }
            set { customsDutyRate = value; FirePropertyChanged("CustomsDutyRate"); }
        }
        public decimal BEDRate
        {
            get { return bedRate; }
            set { bedRate = value; FirePropertyChanged("BEDRate"); }
        }
        public decimal ServiceTaxRate
        {
            get { return serviceTaxRate; }
            set { serviceTaxRate = value; FirePropertyChanged("ServiceTaxRate"); }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }
        public decimal AddlDutyRate
        {
            get { return addlDutyRate; }
            set { addlDutyRate = value; FirePropertyChanged("AddlDutyRate"); }
        }
        public bool DoesNotPostToPurchaseAccount
        {
            get { return doesNotPostToPurchaseAccount; }
            set { doesNotPostToPurchaseAccount = value; FirePropertyChanged("DoesNotPostToPurchaseAccount"); }
        }
        public bool DoesNotPostToSalesAccount
        {
            get { return doesNotPostToSalesAccount; }
            set { doesNotPostToSalesAccount = value; FirePropertyChanged("DoesNotPostToSalesAccount"); }
        }
        public TalleTor.Constants.PartyMstData CustomsDutyAccountForPurchase
        {
            get { return customsDutyAccountForPurchase; }
            set { customsDutyAccountForPurchase = value; FirePropertyChanged("CustomsDutyAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData BEDAccountForPurchase
        {
            get { return bedAccountForPurchase; }
            set { bedAccountForPurchase = value; FirePropertyChanged("BEDAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData ServiceTaxAccountForPurchase
        {
            get { return serviceTaxAccountForPurchase; }
            set { serviceTaxAccountForPurchase = value; FirePropertyChanged("ServiceTaxAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData EdCessAccountForPurchase
        {
            get { return edCessAccountForPurchase; }
            set { edCessAccountForPurchase = value; FirePropertyChanged("EdCessAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData SHEdCessAccountForPurchase
        {
            get { return shedCessAccountForPurchase; }
            set { shedCessAccountForPurchase = value; FirePropertyChanged("SHEdCessAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData VATAccountForPurchase
        {
            get { return vatAccountForPurchase; }
            set { vatAccountForPurchase = value; FirePropertyChanged("VATAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData CSTAccountForPurchase
        {
            get { return cstAccountForPurchase; }
            set { cstAccountForPurchase = value; FirePropertyChanged("CSTAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData AddlDutyAccountForPurchase
        {
            get { return addlDutyAccountForPurchase; }
            set { addlDutyAccountForPurchase = value; FirePropertyChanged("AddlDutyAccountForPurchase"); }
        }
        public TalleTor.Constants.PartyMstData CustomsDutyAccountForSales
        {
            get { return customsDutyAccountForSales; }
            set { customsDutyAccountForSales = value; FirePropertyChanged("CustomsDutyAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData BEDAccountForSales
        {
            get { return bedAccountForSales; }
            set { bedAccountForSales = value; FirePropertyChanged("BEDAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData ServiceTaxAccountForSales
        {
            get { return serviceTaxAccountForSales; }
            set { serviceTaxAccountForSales = value; FirePropertyChanged("ServiceTaxAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData EdCessAccountForSales
        {
            get { return edCessAccountForSales; }
            set { edCessAccountForSales = value; FirePropertyChanged("EdCessAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData SHEdCessAccountForSales
        {
            get { return shedCessAccountForSales; }
            set { shedCessAccountForSales = value; FirePropertyChanged("SHEdCessAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData VATAccountForSales
        {
            get { return vatAccountForSales; }
            set { vatAccountForSales = value; FirePropertyChanged("VATAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData CSTAccountForSales
        {
            get { return cstAccountForSales; }
            set { cstAccountForSales = value; FirePropertyChanged("CSTAccountForSales"); }
        }
        public TalleTor.Constants.PartyMstData AddlDutyAccountForSales
        {
            get { return addlDutyAccountForSales; }
            set { addlDutyAccountForSales = value; FirePropertyChanged("AddlDutyAccountForSales"); }
        }

        /// <summary>
        /// Both constructors create BaseData, so it stays non-null until a caller assigns null.
        /// </summary>
        public TaxClassMstData()
        {
            baseData = new TalleTor.Constants.CommonMstData();
        }
        /// <summary>
        /// The id and name go only into BaseData, and every other member keeps its field default.
        /// </summary>
        public TaxClassMstData(long id, string name)
        {
            baseData = new TalleTor.Constants.CommonMstData(id, name);
        }

        #region NotifyChanges
        /// <summary>
        /// This raises PropertyChanged, then swaps a null value for a new empty instance for
        /// TaxType, GroupData and every purchase or sales account. All of this runs only when a
        /// handler is attached. With no subscribers, a null assigned to any property stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the null check, so a listener first sees the null
                    // value. Then the setter calls back into this method and raises a second
                    // notification for the same name, carrying the empty replacement. The
                    // recursion stops after one step because the replacement is never null.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // BaseData, the rates, the two flags, AddToCost and OnMRP have no branch here,
                    // so a null BaseData is kept as assigned.
                    if (propertyName == "TaxType")
                    {
                        if (TaxType == null) TaxType = new TalleTor.Constants.MstType();
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null) GroupData = new TalleTor.Constants.MstType();
                    }
                    else if (propertyName == "CustomsDutyAccountForPurchase")
                    {
                        if (CustomsDutyAccountForPurchase == null) CustomsDutyAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "BEDAccountForPurchase")
                    {
                        if (BEDAccountForPurchase == null) BEDAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "AddlDutyAccountForPurchase")
                    {
                        if (AddlDutyAccountForPurchase == null) AddlDutyAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "ServiceTaxAccountForPurchase")
                    {
                        if (ServiceTaxAccountForPurchase == null) ServiceTaxAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "EdCessAccountForPurchase")
                    {
                        if (EdCessAccountForPurchase == null) EdCessAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "SHEdCessAccountForPurchase")
                    {
                        if (SHEdCessAccountForPurchase == null) SHEdCessAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "VATAccountForPurchase")
                    {
                        if (VATAccountForPurchase == null) VATAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "CSTAccountForPurchase")
                    {
                        if (CSTAccountForPurchase == null) CSTAccountForPurchase = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "CustomsDutyAccountForSales")
                    {
                        if (CustomsDutyAccountForSales == null) CustomsDutyAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "AddlDutyAccountForSales")
                    {
                        if (AddlDutyAccountForSales == null) AddlDutyAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "BEDAccountForSales")
                    {
                        if (BEDAccountForSales == null) BEDAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "ServiceTaxAccountForSales")
                    {
                        if (ServiceTaxAccountForSales == null) ServiceTaxAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "EdCessAccountForSales")
                    {
                        if (EdCessAccountForSales == null) EdCessAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "SHEdCessAccountForSales")
                    {
                        if (SHEdCessAccountForSales == null) SHEdCessAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "VATAccountForSales")
                    {
                        if (VATAccountForSales == null) VATAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                    else if (propertyName == "CSTAccountForSales")
                    {
                        if (CSTAccountForSales == null) CSTAccountForSales = new TalleTor.Constants.PartyMstData();
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
    }

    /// <summary>
    /// Bindable user record. Setters raise PropertyChanged by literal name, and FirePropertyChanged
    /// keys its BaseData and MaxDiscountRate rules off those same strings.
    /// </summary>
    public class UserMstData : System.ComponentModel.INotifyPropertyChanged
    {
        private TalleTor.Constants.CommonMstData baseData;
        private string password = string.Empty;
        /// <summary>
        /// UserRole starts empty, but unlike BaseData, a null assigned to it later is never
        /// replaced.
        /// </summary>
        private TalleTor.Constants.CommonMstData userRole = new TalleTor.Constants.CommonMstData();
        private string voucherSeriesText = string.Empty;
        private System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.UserRoleApplicableBranchesData> appBranchesDataSource = new System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.UserRoleApplicableBranchesData>();
        private int userCodeId = 0;
        private decimal maxDiscountRate = decimal.Zero;

        public int UserCodeId
        {
            get { return userCodeId; }
            set { userCodeId = value; FirePropertyChanged("UserCodeId"); }
        }

        public string Password
        {
            get { return password; }
            set { password = value; FirePropertyChanged("Password"); }
        }
        public string VoucherSeriesText
        {
            get { return voucherSeriesText; }
            set { voucherSeriesText = value; FirePropertyChanged("VoucherSeriesText"); }
        }
        public TalleTor.Constants.CommonMstData UserRole
        {
            get { return userRole; }
            set { userRole = value; FirePropertyChanged("UserRole"); }
        }
        public TalleTor.Constants.CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public decimal MaxDiscountRate
        {
            get { return maxDiscountRate; }
            set { maxDiscountRate = value; FirePropertyChanged("MaxDiscountRate"); }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so a new collection assigned here is not picked up
        /// by existing bindings. A null value is stored as given.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TalleTor.DataModel.UserRoleApplicableBranchesData> AppBranchesDataSource
        {
            get { return appBranchesDataSource; }
            set { appBranchesDataSource = value; }
        }

        #region NotifyChanges
        /// <summary>
        /// This follows the same pattern as the tax class. The event is raised first, then BaseData
        /// gets a new empty instance if it is null, and MaxDiscountRate is range-checked. None of
        /// it runs unless a handler is attached.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null) BaseData = new TalleTor.Constants.CommonMstData();
                    }
                    else if (propertyName.Equals("MaxDiscountRate"))
                    {
                        // A rate above 99 is reset to zero rather than clamped. For example, 120
                        // becomes 0, 99.5 becomes 0, and 99 is kept. Negative values pass through
                        // unchanged. Listeners get the out-of-range value first, then a second
                        // MaxDiscountRate notification carrying zero.
                        if (MaxDiscountRate != decimal.Zero)
                        {
                            if (MaxDiscountRate > 99) MaxDiscountRate = decimal.Zero;
                        }
                    }
                }
            }
        }

        public UserMstData()
        {
            baseData = new TalleTor.Constants.CommonMstData();
        }
        /// <summary>
        /// The id and name go only into BaseData. The password, voucher series text and branch list
        /// keep their empty defaults.
        /// </summary>
        public UserMstData(long id, string name)
        {
            baseData = new TalleTor.Constants.CommonMstData(id, name);
        }

        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
    }

}
