/*
 * Holds one party account for data binding. It is built around a CommonMstData base record with an
 * id and a name, and adds lookup references such as type, group, zone and assessment type,
 * sub-records for address, preferences, bank and similar details, and several ObservableCollection
 * lists. The setters of BaseData, Type, GroupData, AssessType, BranchZone, ConsiderforMRP,
 * BranchCodeId, Alias, ImagePath, VoucherSeriesText and PartyBillDiscountsData raise
 * PropertyChanged through FirePropertyChanged. That method also puts a fresh empty object back
 * when one of the five reference-typed lookups is set to null while a listener is attached. The
 * class's other setters store the value without notifying. The file also defines XML attribute
 * name constants and PartyDiscountsData, a row holding a dated bill discount rate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;

namespace PrivoLia
{
    public class PartyMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// baseData has no initialiser; both constructors assign it, so it is non-null right after
        /// construction.
        /// </summary>
        private CommonMstData baseData;

        /// <summary>
        /// Lookup fields start as new empty objects rather than null, so code reading through them
        /// on a fresh instance does not hit null.
        /// </summary>
        private CommonMstData assessType = new CommonMstData();
        public CommonMstData AssessType
        {
            get { return assessType; }
            set
            {
                assessType = value;
                FirePropertyChanged("AssessType");
            }
        }
        
        private CommonMstData branchZone = new CommonMstData();
        public CommonMstData BranchZone
        {
            get { return branchZone; }
            set
            {
                branchZone = value;
                FirePropertyChanged("BranchZone");
            }
        }
        
        private CustomerAccountsProductTypeData productTypeData = new CustomerAccountsProductTypeData();
        
        private string voucherSeriesText = string.Empty;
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
        /// Returns the taxesDataSource field declared further down. C# runs field initialisers in
        /// textual order before any constructor body, so the collection already exists when a
        /// constructor runs. Replacing the whole collection raises no PropertyChanged, although
        /// changes inside it are reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ProductTaxesData> TaxesDataSource
        {
            get { return taxesDataSource; }
            set { taxesDataSource = value; }
        }
        private string alias = string.Empty;
        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                FirePropertyChanged("Alias");
            }
        }
        private string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        private MstTypeAccountsData type = new MstTypeAccountsData();
        public MstTypeAccountsData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }
        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }
        /// <summary>
        /// The sub-records from AddressData through CustomerCRMInfoData start as new empty objects,
        /// and their setters do not notify, so swapping in a whole new sub-record is not announced
        /// to bound views.
        /// </summary>
        private AccountAddressData addressData = new AccountAddressData();
        public AccountAddressData AddressData
        {
            get { return addressData; }
            set { addressData = value; }
        }
        private AccountAddressData deliveryAddressData = new AccountAddressData();
        public AccountAddressData DeliveryAddressData
        {
            get { return deliveryAddressData; }
            set { deliveryAddressData = value; }
        }
        private AccountPreferencesData preferencesData = new AccountPreferencesData();
        public AccountPreferencesData PreferencesData
        {
            get { return preferencesData; }
            set { preferencesData = value; }
        }
        private AccountVehicleData vehicleData = new AccountVehicleData();
        public AccountVehicleData VehicleData
        {
            get { return vehicleData; }
            set { vehicleData = value; }
        }
        private AccountRegistrationInfoData registrationInfoData = new AccountRegistrationInfoData();
        public AccountRegistrationInfoData RegistrationInfoData
        {
            get { return registrationInfoData; }
            set { registrationInfoData = value; }
        }
        private AccountPersonalInfoData personalInfoData = new AccountPersonalInfoData();
        public AccountPersonalInfoData PersonalInfoData
        {
            get { return personalInfoData; }
            set { personalInfoData = value; }
        }
        private AccountWebLoginInfoData webLoginInfoData = new AccountWebLoginInfoData();
        public AccountWebLoginInfoData WebLoginInfoData
        {
            get { return webLoginInfoData; }
            set { webLoginInfoData = value; }
        }
        private AccountBankInfoData bankInfoData = new AccountBankInfoData();
        public AccountBankInfoData BankInfoData
        {
            get { return bankInfoData; }
            set { bankInfoData = value; }
        }
        private CustomerCRMInfoData customerCRMInfoData = new CustomerCRMInfoData();
        public CustomerCRMInfoData CustomerCRMInfoData
        {
            get { return customerCRMInfoData; }
            set { customerCRMInfoData = value; }
        }

        /// <summary>
        /// Bill discounts use a plain List, which raises no collection events: rows added or
        /// removed are not reported, and only reassigning the property raises PropertyChanged.
        /// </summary>
        List<PartyDiscountsData> partyBillDiscountsData = new List<PartyDiscountsData >();
        
        public List<PartyDiscountsData> PartyBillDiscountsData
        {
            get { return partyBillDiscountsData; }
            set { partyBillDiscountsData = value;
            FirePropertyChanged("PartyBillDiscountsData");
            }
        }        

        private ObservableCollection<ApplicableVoucherTypeData> aplicableVoucherTypeDataSource = new ObservableCollection<ApplicableVoucherTypeData>();
        public ObservableCollection<ApplicableVoucherTypeData> ApplicableVoucherTypeDataSource
        {
            get
            {
                return aplicableVoucherTypeDataSource;
            }
            set
            {
                aplicableVoucherTypeDataSource = value;
            }
        }        
        private bool considerForMRP = false;
        public bool ConsiderforMRP
        {
            get { return considerForMRP; }
            set
            {
                considerForMRP = value;
                FirePropertyChanged("ConsiderforMRP");
            }
        }
        int branchCodeId = 0;
        decimal balance = 0;
        public int BranchCodeId
        {
        get { return branchCodeId; }
            set
            {
                branchCodeId = value;
                FirePropertyChanged("BranchCodeId");
            }
        }

        private ObservableCollection<ProductTaxesData> taxesDataSource = new ObservableCollection<ProductTaxesData>();

        /// <summary>
        /// Each collection below starts empty rather than null, and its matching property replaces
        /// it without raising PropertyChanged.
        /// </summary>
        private ObservableCollection<AccountsMstApplicableBranchesData> applicableBranchesDataSource =
            new ObservableCollection<AccountsMstApplicableBranchesData>();

        private ObservableCollection<PayModesData> payModesDataSource = new ObservableCollection<PayModesData>();

        private ObservableCollection<CustomerAccountsStoresData> storesDataSource =
            new ObservableCollection<CustomerAccountsStoresData>();

        private ObservableCollection<CustomerAccountsProductsData> productsDataSource =
            new ObservableCollection<CustomerAccountsProductsData>();

        private ObservableCollection<CommissionsData> commissionsDataSource =
            new ObservableCollection<CommissionsData>();

        private ObservableCollection<CustomerAccountsProductTypeData> productTypeDataSource =
            new ObservableCollection<CustomerAccountsProductTypeData>();

        public PartyMstData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Builds the base record from the given id and name; the parameterless constructor above
        /// uses CommonMstData's parameterless constructor instead.
        /// </summary>
        public PartyMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        #region Public Properties
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
       
        /// <summary>
        /// The setter stores the new balance without raising PropertyChanged, unlike the BaseData
        /// setter just above.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
             
            }
        }
        
        public ObservableCollection<AccountsMstApplicableBranchesData> ApplicableBranchesDataSource
        {
            get { return applicableBranchesDataSource; }
            set { applicableBranchesDataSource = value; }
        }

      
        public ObservableCollection<PayModesData> PayModesDataSource
        {
            get { return payModesDataSource; }
            set
            {
                payModesDataSource = value;
            }
        }

        public ObservableCollection<CustomerAccountsStoresData> StoresDataSource
        {
            get { return storesDataSource; }
            set
            {
                storesDataSource = value;
            }
        }

        public ObservableCollection<CustomerAccountsProductsData> ProductsDataSource
        {
            get { return productsDataSource; }
            set
            {
                productsDataSource = value;
            }
        }

        public ObservableCollection<CommissionsData> CommissionsDataSource
        {
            get { return commissionsDataSource; }
            set
            {
                commissionsDataSource = value;
            }
        }

        public ObservableCollection<CustomerAccountsProductTypeData> ProductTypeDataSource
        {
            get { return productTypeDataSource; }
            set
            {
                productTypeDataSource = value;
            }
        }
        public CustomerAccountsProductTypeData ProductTypeData
        {
            get { return productTypeData; }
            set
            {
                productTypeData = value;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty. Otherwise it
        /// raises the event first, then, for the five lookup names, replaces a null value with a
        /// new empty object through the property setter. Example: with a listener attached, setting
        /// Type = null raises "Type", finds Type null and assigns a new MstTypeAccountsData, which
        /// raises "Type" a second time. On that pass Type is not null, so the recursion stops after
        /// two events. With no listener, the null is kept.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    //Fire Property Chnaged for Nested Properties also. This is required to Update Nested Properties in UI.
                    if (propertyName == "Type")
                    {
                        // Listeners get the first event while the value is still null, so they
                        // must handle null before the replacement event arrives.
                        if (Type == null)
                            Type = new MstTypeAccountsData();                        
                    }
                    else if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                            BaseData = new CommonMstData();                        
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                            GroupData = new MstType();
                    }
                    else if (propertyName == "AssessType")
                    {
                        if (AssessType == null)
                            AssessType = new CommonMstData();   
                    }
                    else if (propertyName == "BranchZone")
                    {
                        if (BranchZone == null)
                            BranchZone = new CommonMstData();  
                    }
                }

            }
        }

        #endregion

        #region XML attribute names
        // Names of the attributes of a table list row (KOTBillCollections reads them by these).
        public const string MstId = "MstId";
        /// <summary>
        /// These are compile-time constants, so code that uses them embeds the string when it is
        /// compiled; changing a value here takes effect there only after that code is rebuilt.
        /// </summary>
        public const string Name = "Name";
        public const string TypeId = "TypeId";
        public const string Code = "Code";
        public const string Description = "Description";
        public const string Inactive = "Inactive";
        public const string PriceListId = "PriceListId";
        public const string TemporaryTable = "TemporaryTable";
        public const string DivisionId = "DivisionId";
        #endregion
    }
    /// <summary>
    /// Holds one dated bill discount rate keyed by a master id; its properties are plain
    /// pass-throughs with no notification.
    /// </summary>
    public class PartyDiscountsData
    {
        long mstId = 0;

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; }
        }
        /// <summary>
        /// EffectiveFrom defaults to the local clock time at construction, time of day included, so
        /// two rows created at different moments differ unless the caller sets it.
        /// </summary>
        DateTime effectiveFrom = DateTime.Now;

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; }
        }
        /// <summary>
        /// Starts at 0 with no range check; the class itself does not define whether the rate is a
        /// percentage or an amount.
        /// </summary>
        decimal billDiscRate = 0;

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; }
        }

        public PartyDiscountsData()
        {

        }
    }
}
