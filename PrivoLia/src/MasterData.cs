/*
 * Two bindable master-data records, one for a tax class and one for a user, that each raise
 * PropertyChanged from every setter except the collection properties. Each setter stores the new
 * value and then calls a private FirePropertyChanged, which raises the event and, for some
 * properties, writes a corrected value back through the same setter. That write-back re-enters
 * FirePropertyChanged, so a corrected assignment produces two notifications: one with the raw
 * value and one with the replacement. Corrections run only while at least one PropertyChanged
 * handler is attached; with no subscriber, every value is kept exactly as assigned.
 */
namespace PrivoLia
{
    /// <summary>
    /// Tax class record holding eight duty or tax rates, two posting flags, and a purchase and a
    /// sales ledger account for each of the eight rate kinds, plus a GST collection, a tax type, a
    /// group and shared base data.
    /// </summary>
    public class TaxClassMstData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Not initialised here; both constructors create it, so it is non-null after construction
        /// unless a caller later assigns null, which this class never replaces.
        /// </summary>
        private PrivoLia.CommonMstData baseData;
        /// <summary>
        /// Starts as an empty MstType, so a reader can walk into GroupData and TaxType without a
        /// null check until a caller assigns null.
        /// </summary>
        private PrivoLia.MstType groupData = new PrivoLia.MstType();
        private PrivoLia.MstType taxType = new PrivoLia.MstType();
        /// <summary>
        /// All eight rates start at zero, and their setters accept any decimal, including
        /// negatives, with no range check or rounding.
        /// </summary>
        private decimal customsDutyRate = decimal.Zero, bedRate = decimal.Zero, serviceTaxRate = decimal.Zero, edCessRate = decimal.Zero, shEdCessRate = decimal.Zero, vatRate = decimal.Zero, cstRate = decimal.Zero, addlDutyRate = decimal.Zero;
        private bool doesNotPostToPurchaseAccount = false, doesNotPostToSalesAccount = false;
        /// <summary>
        /// Every purchase account starts as an empty PartyMstData rather than null; the matching
        /// FirePropertyChanged branches restore an empty one when null is assigned and a handler is
        /// attached.
        /// </summary>
        private PrivoLia.PartyMstData customsDutyAccountForPurchase = new PrivoLia.PartyMstData(), bedAccountForPurchase = new PrivoLia.PartyMstData(), serviceTaxAccountForPurchase = new PrivoLia.PartyMstData(), edCessAccountForPurchase = new PrivoLia.PartyMstData(), shedCessAccountForPurchase = new PrivoLia.PartyMstData(), vatAccountForPurchase = new PrivoLia.PartyMstData(), cstAccountForPurchase = new PrivoLia.PartyMstData(), addlDutyAccountForPurchase = new PrivoLia.PartyMstData();
        /// <summary>
        /// Sales accounts mirror the purchase accounts one for one, in the same order of rate
        /// kinds, and get the same empty-object default and null fallback.
        /// </summary>
        private PrivoLia.PartyMstData customsDutyAccountForSales = new PrivoLia.PartyMstData(), bedAccountForSales = new PrivoLia.PartyMstData(), serviceTaxAccountForSales = new PrivoLia.PartyMstData(), edCessAccountForSales = new PrivoLia.PartyMstData(), shedCessAccountForSales = new PrivoLia.PartyMstData(), vatAccountForSales = new PrivoLia.PartyMstData(), cstAccountForSales = new PrivoLia.PartyMstData(), addlDutyAccountForSales = new PrivoLia.PartyMstData();
        /// <summary>
        /// Stored as an int and set without validation, so any integer value is accepted.
        /// </summary>
        private int addToCost = 0;
        private bool onMRP = false;
        /// <summary>
        /// The public field and the GSTDataSource property refer to the same collection, so code
        /// may reach it either way.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PrivoLia.TaxClassGstData> gstDataSource = new System.Collections.ObjectModel.ObservableCollection<PrivoLia.TaxClassGstData>();

        /// <summary>
        /// The setter raises no PropertyChanged, so replacing the whole collection is not announced
        /// to bindings; adding or removing items is reported only through the collection's own
        /// change events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PrivoLia.TaxClassGstData> GSTDataSource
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

        /// <summary>
        /// In this class, assigning null here is passed on as null, because FirePropertyChanged has
        /// no BaseData branch.
        /// </summary>
        public PrivoLia.CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public PrivoLia.MstType TaxType
        {
            get { return taxType; }
            set { taxType = value; FirePropertyChanged("TaxType"); }
        }
        public PrivoLia.MstType GroupData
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
        public PrivoLia.PartyMstData CustomsDutyAccountForPurchase
        {
            get { return customsDutyAccountForPurchase; }
            set { customsDutyAccountForPurchase = value; FirePropertyChanged("CustomsDutyAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData BEDAccountForPurchase
        {
            get { return bedAccountForPurchase; }
            set { bedAccountForPurchase = value; FirePropertyChanged("BEDAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData ServiceTaxAccountForPurchase
        {
            get { return serviceTaxAccountForPurchase; }
            set { serviceTaxAccountForPurchase = value; FirePropertyChanged("ServiceTaxAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData EdCessAccountForPurchase
        {
            get { return edCessAccountForPurchase; }
            set { edCessAccountForPurchase = value; FirePropertyChanged("EdCessAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData SHEdCessAccountForPurchase
        {
            get { return shedCessAccountForPurchase; }
            set { shedCessAccountForPurchase = value; FirePropertyChanged("SHEdCessAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData VATAccountForPurchase
        {
            get { return vatAccountForPurchase; }
            set { vatAccountForPurchase = value; FirePropertyChanged("VATAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData CSTAccountForPurchase
        {
            get { return cstAccountForPurchase; }
            set { cstAccountForPurchase = value; FirePropertyChanged("CSTAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData AddlDutyAccountForPurchase
        {
            get { return addlDutyAccountForPurchase; }
            set { addlDutyAccountForPurchase = value; FirePropertyChanged("AddlDutyAccountForPurchase"); }
        }
        public PrivoLia.PartyMstData CustomsDutyAccountForSales
        {
            get { return customsDutyAccountForSales; }
            set { customsDutyAccountForSales = value; FirePropertyChanged("CustomsDutyAccountForSales"); }
        }
        public PrivoLia.PartyMstData BEDAccountForSales
        {
            get { return bedAccountForSales; }
            set { bedAccountForSales = value; FirePropertyChanged("BEDAccountForSales"); }
        }
        public PrivoLia.PartyMstData ServiceTaxAccountForSales
        {
            get { return serviceTaxAccountForSales; }
            set { serviceTaxAccountForSales = value; FirePropertyChanged("ServiceTaxAccountForSales"); }
        }
        public PrivoLia.PartyMstData EdCessAccountForSales
        {
            get { return edCessAccountForSales; }
            set { edCessAccountForSales = value; FirePropertyChanged("EdCessAccountForSales"); }
        }
        public PrivoLia.PartyMstData SHEdCessAccountForSales
        {
            get { return shedCessAccountForSales; }
            set { shedCessAccountForSales = value; FirePropertyChanged("SHEdCessAccountForSales"); }
        }
        public PrivoLia.PartyMstData VATAccountForSales
        {
            get { return vatAccountForSales; }
            set { vatAccountForSales = value; FirePropertyChanged("VATAccountForSales"); }
        }
        public PrivoLia.PartyMstData CSTAccountForSales
        {
            get { return cstAccountForSales; }
            set { cstAccountForSales = value; FirePropertyChanged("CSTAccountForSales"); }
        }
        public PrivoLia.PartyMstData AddlDutyAccountForSales
        {
            get { return addlDutyAccountForSales; }
            set { addlDutyAccountForSales = value; FirePropertyChanged("AddlDutyAccountForSales"); }
        }

        /// <summary>
        /// Gives the record an empty CommonMstData, so BaseData is non-null from the start.
        /// </summary>
        public TaxClassMstData()
        {
            baseData = new PrivoLia.CommonMstData();
        }
        /// <summary>
        /// Builds the base data from the given id and name; no other field is set from them.
        /// </summary>
        public TaxClassMstData(long id, string name)
        {
            baseData = new PrivoLia.CommonMstData(id, name);
        }

        #region NotifyChanges
        /// <summary>
        /// Raises PropertyChanged for the named property, then applies a null fallback for TaxType,
        /// GroupData and the sixteen account properties. For example, setting VATAccountForSales to
        /// null with a handler attached fires the event with null, finds the property null, assigns
        /// a new PartyMstData, which fires the event again with the empty object; that second pass
        /// sees a non-null value and stops.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without subscribers the method does nothing, so the null fallbacks below are skipped
            // and a null assigned during object setup, before binding, stays null.
            if (PropertyChanged != null)
            {
                // Every setter passes a literal name, so this only guards against calls with a
                // null or empty name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before any fallback, so handlers briefly observe the null
                    // value and must tolerate it.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Matching uses ordinal, case-sensitive string equality, so each branch's
                    // literal must equal the name passed by the setter. Rates, flags, OnMRP,
                    // AddToCost and BaseData have no branch and receive only the notification.
                    if (propertyName == "TaxType")
                    {
                        // Assigning through the property rather than the field is what triggers
                        // the second notification carrying the replacement object.
                        if (TaxType == null) TaxType = new PrivoLia.MstType();
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null) GroupData = new PrivoLia.MstType();
                    }
                    else if (propertyName == "CustomsDutyAccountForPurchase")
                    {
                        if (CustomsDutyAccountForPurchase == null) CustomsDutyAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "BEDAccountForPurchase")
                    {
                        if (BEDAccountForPurchase == null) BEDAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "AddlDutyAccountForPurchase")
                    {
                        if (AddlDutyAccountForPurchase == null) AddlDutyAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "ServiceTaxAccountForPurchase")
                    {
                        if (ServiceTaxAccountForPurchase == null) ServiceTaxAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "EdCessAccountForPurchase")
                    {
                        if (EdCessAccountForPurchase == null) EdCessAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "SHEdCessAccountForPurchase")
                    {
                        if (SHEdCessAccountForPurchase == null) SHEdCessAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "VATAccountForPurchase")
                    {
                        if (VATAccountForPurchase == null) VATAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "CSTAccountForPurchase")
                    {
                        if (CSTAccountForPurchase == null) CSTAccountForPurchase = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "CustomsDutyAccountForSales")
                    {
                        if (CustomsDutyAccountForSales == null) CustomsDutyAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "AddlDutyAccountForSales")
                    {
                        if (AddlDutyAccountForSales == null) AddlDutyAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "BEDAccountForSales")
                    {
                        if (BEDAccountForSales == null) BEDAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "ServiceTaxAccountForSales")
                    {
                        if (ServiceTaxAccountForSales == null) ServiceTaxAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "EdCessAccountForSales")
                    {
                        if (EdCessAccountForSales == null) EdCessAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "SHEdCessAccountForSales")
                    {
                        if (SHEdCessAccountForSales == null) SHEdCessAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "VATAccountForSales")
                    {
                        if (VATAccountForSales == null) VATAccountForSales = new PrivoLia.PartyMstData();
                    }
                    else if (propertyName == "CSTAccountForSales")
                    {
                        if (CSTAccountForSales == null) CSTAccountForSales = new PrivoLia.PartyMstData();
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised from every setter except the collection properties; subscribing is also what
        /// switches on the corrections in FirePropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
    }

    /// <summary>
    /// User record holding login text, a role, a voucher series, a discount cap, a user code and
    /// the applicable branches, with its own correction rules for BaseData and MaxDiscountRate.
    /// </summary>
    public class UserMstData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Set by both constructors; later replaced with an empty CommonMstData if null is assigned
        /// while a handler is attached.
        /// </summary>
        private PrivoLia.CommonMstData baseData;
        private string password = string.Empty;
        /// <summary>
        /// Starts as an empty CommonMstData; unlike BaseData, a null assigned later is kept, since
        /// FirePropertyChanged has no UserRole branch.
        /// </summary>
        private PrivoLia.CommonMstData userRole = new PrivoLia.CommonMstData();
        private string voucherSeriesText = string.Empty;
        /// <summary>
        /// Starts as an empty collection, so callers can add branches immediately without creating
        /// one.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PrivoLia.UserRoleApplicableBranchesData> appBranchesDataSource = new System.Collections.ObjectModel.ObservableCollection<PrivoLia.UserRoleApplicableBranchesData>();
        private int userCodeId = 0;
        /// <summary>
        /// Defaults to zero, which FirePropertyChanged treats as a valid value and never corrects.
        /// </summary>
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
        public PrivoLia.CommonMstData UserRole
        {
            get { return userRole; }
            set { userRole = value; FirePropertyChanged("UserRole"); }
        }
        public PrivoLia.CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        /// <summary>
        /// Values above 99 are reset to zero after notification, but only while a handler is
        /// attached; without one, any decimal is stored as assigned.
        /// </summary>
        public decimal MaxDiscountRate
        {
            get { return maxDiscountRate; }
            set { maxDiscountRate = value; FirePropertyChanged("MaxDiscountRate"); }
        }

        /// <summary>
        /// As with the tax class collection, replacing this collection raises no PropertyChanged;
        /// item changes surface only through the collection's own events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PrivoLia.UserRoleApplicableBranchesData> AppBranchesDataSource
        {
            get { return appBranchesDataSource; }
            set { appBranchesDataSource = value; }
        }

        #region NotifyChanges
        /// <summary>
        /// Raises PropertyChanged, then restores an empty BaseData if it became null, or clears
        /// MaxDiscountRate if it exceeds 99. Either correction goes through the property setter, so
        /// it re-enters this method and sends a second notification with the corrected value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, neither the BaseData fallback nor the discount cap is applied.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Matching uses ordinal string comparison, the same as the Equals call in the
                    // next branch, so the setters' literal names must match exactly.
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null) BaseData = new PrivoLia.CommonMstData();
                    }
                    else if (propertyName.Equals("MaxDiscountRate"))
                    {
                        // Zero skips the cap check; this is also what ends the recursion after a
                        // reset, because the reset writes zero back through the setter.
                        if (MaxDiscountRate != decimal.Zero)
                        {
                            // Trace: assigning 120 fires the event with 120, then sets zero, which
                            // fires again with 0 and stops at the zero check. Assigning 99 is
                            // kept, 99.01 becomes zero, and negative values such as -5 pass
                            // unchanged because only the upper bound is tested.
                            if (MaxDiscountRate > 99) MaxDiscountRate = decimal.Zero;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the user an empty CommonMstData; the other fields keep their declared defaults.
        /// </summary>
        public UserMstData()
        {
            baseData = new PrivoLia.CommonMstData();
        }
        /// <summary>
        /// Builds the base data from the given id and name; password, role and the other fields
        /// stay at their defaults.
        /// </summary>
        public UserMstData(long id, string name)
        {
            baseData = new PrivoLia.CommonMstData(id, name);
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Subscribing here enables the BaseData fallback and the MaxDiscountRate cap applied in
        /// FirePropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
    }

}
