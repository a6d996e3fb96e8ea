/*
 * Turns the rows of several account-import grids into one XML tree. The grids are masters,
 * preferences, primary and secondary addresses, registration info, vehicles and products. Each
 * grid is backed by an ObservableCollection that the constructor seeds with one row object. The
 * constructor also fills lookup lists by filtering the logged-in session's master data.
 * GetImportingAccountsData calls one builder per grid, plus EditedMasterData, and nests each
 * result under an ImportAccounts root. Every grid builder leaves out the last row of its
 * collection. EditedMasterData lists account names that appear in the detail grids but not among
 * the master rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// Holds the grid sources and lookup lists for importing customer accounts, and serializes them
    /// on demand. Builders read the collections at call time, so rows added or edited after
    /// construction are reflected in the XML.
    /// </summary>
    public class ImportAccountsViewModel
    {
        /// <summary>
        /// Set once in the constructor from MenuItemId.CustomerMaster. Most builders write it into
        /// both MenuItemId and TransId; the vehicle and product builders differ.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Each of these single row objects is the first item added to its matching collection
        /// below. GetAccountMastersXElementFromAccountsDataGrid reads _importMasterData.MstId as
        /// the first generated id.
        /// </summary>
        public ImportMastersData _importMasterData;
        public ImportAccountPreferencesData _importAccountPreferencesData;
        public ImportAccountAddressData _importAccountAddressData;
        public ImportAccountAddressData _importAccountSecAddressData;
        public ImportAccountRegistrationInfoData _importAccountRegistrationInfoData;
        public ImportAccountCRMInfoData _importAccountCRMInfoData;
        public ImportCustomerAccountVehicleData _importAccountVehicleData;
        public CustomerAccountsProductsData _importCustomerAccountsProductsData;

        /// <summary>
        /// Grid sources read by the builders and by EditedMasterData. Each holds exactly one seeded
        /// row after construction, and ClearingValues empties most of them.
        /// </summary>
        public ObservableCollection<ImportMastersData> _importMasterDataSource;
        public ObservableCollection<ImportAccountPreferencesData> _importAccountPreferencesDataSource;
        public ObservableCollection<ImportAccountAddressData> _importAccountAddressDataSource;
        public ObservableCollection<ImportAccountAddressData> _importAccountSecAddressDataSource;
        public ObservableCollection<ImportAccountRegistrationInfoData> _importAccountRegistrationInfoDataSource;
        public ObservableCollection<ImportAccountCRMInfoData> _importAccountCRMInfoDataSource;
        public ObservableCollection<ImportCustomerAccountVehicleData> _importAccountVehicleDataSource;
        public ObservableCollection<CustomerAccountsProductsData> _importCustomerAccountsProductsDataSource;
        /// <summary>
        /// The constructor does not assign TypeList or GroupList, so they stay null until something
        /// sets them.
        /// </summary>
        public List<MstTypeWithGroupListData> TypeList { get; set; }
        public List<CommonMstData> PriceListList { get; set; }
        public List<CommonMstData> ModelList { get; set; }
        public List<CommonMstData> ColorList { get; set; }
        public List<CommonMstData> VarientList { get; set; }
        public List<CommonMstData> CurrencyList { get; set; }
        public List<CommonMstData> AgentList { get; set; }
        public List<CommonMstData> TransporterList { get; set; }
        public List<CommonMstData> DiscStructureList { get; set; }
        public List<CommonMstData> GroupList { get; set; }
        public List<CommonMstData> ExecutiveList { get; set; }
        /// <summary>
        /// Unlike the lookup properties above, this starts as an empty list and the constructor
        /// never fills it.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        /// <summary>
        /// Creates the row objects, then the collections, then loads the lookup lists, and only
        /// then seeds each collection with its row. The constructor's seeded row is then the only
        /// and last item, so every builder emits nothing until more rows are added.
        /// </summary>
        public ImportAccountsViewModel()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.CustomerMaster);
            _importMasterData = new ImportMastersData();
            _importAccountPreferencesData = new ImportAccountPreferencesData();
            _importAccountAddressData = new ImportAccountAddressData();
            _importAccountSecAddressData = new ImportAccountAddressData();
            _importAccountRegistrationInfoData = new ImportAccountRegistrationInfoData();

            _importMasterDataSource = new ObservableCollection<ImportMastersData>();
            _importAccountPreferencesDataSource = new ObservableCollection<ImportAccountPreferencesData>();
            _importAccountAddressDataSource = new ObservableCollection<ImportAccountAddressData>();
            _importAccountSecAddressDataSource = new ObservableCollection<ImportAccountAddressData>();
            _importAccountRegistrationInfoDataSource = new ObservableCollection<ImportAccountRegistrationInfoData>();
            _importAccountCRMInfoDataSource = new ObservableCollection<ImportAccountCRMInfoData>();
            _importAccountCRMInfoData = new ImportAccountCRMInfoData();

            _importAccountVehicleDataSource = new ObservableCollection<ImportCustomerAccountVehicleData>();
            _importAccountVehicleData = new ImportCustomerAccountVehicleData();

            _importCustomerAccountsProductsData = new CustomerAccountsProductsData();
            _importCustomerAccountsProductsDataSource = new ObservableCollection<CustomerAccountsProductsData>();
            // Each lookup is a separate List snapshot taken from
            // LoginUserSession._LoginMstDataList at construction. Entries added to the session
            // afterwards do not appear here.
            PriceListList = GetPriceListList();
            ModelList = GetModelList();
            ColorList = GetColorList();
            VarientList = GetVarientList();
            AgentList = GetAgentList();
            TransporterList = GetTransporterList();
            CurrencyList = GetCurrencyList();
            DiscStructureList = GetDiscStructureList();
            ExecutiveList = GetExecutiveList();

            // Adding the same instances held in the single row fields keeps field and row in sync.
            // Editing the grid row edits the field as well, for as long as that row stays in the
            // collection.
            _importMasterDataSource.Add(_importMasterData);
            _importAccountPreferencesDataSource.Add(_importAccountPreferencesData);
            _importAccountAddressDataSource.Add(_importAccountAddressData);
            _importAccountSecAddressDataSource.Add(_importAccountSecAddressData);
            _importAccountRegistrationInfoDataSource.Add(_importAccountRegistrationInfoData);
            _importAccountCRMInfoDataSource.Add(_importAccountCRMInfoData);
            _importAccountVehicleDataSource.Add(_importAccountVehicleData);
            _importCustomerAccountsProductsDataSource.Add(_importCustomerAccountsProductsData);
        }

        /// <summary>
        /// Every lookup getter uses the same filter: matching TypeId, Inactive equal to 0 and
        /// GroupId equal to 0. Only active, ungrouped entries of one master type come through, and
        /// an empty session list yields an empty list, not null.
        /// </summary>
        private List<CommonMstData> GetModelList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Vehicle)) && x.Inactive == 0 &&
                          x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter as GetModelList, keyed on MstTypeId.Color.
        /// </summary>
        private List<CommonMstData> GetColorList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Color)) && x.Inactive == 0 && x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.VehicleType; the result feeds VarientList.
        /// </summary>
        private List<CommonMstData> GetVarientList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.VehicleType)) && x.Inactive == 0 &&
                          x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.Agent.
        /// </summary>
        private List<CommonMstData> GetAgentList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Agent)) && x.Inactive == 0 && x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.Transporter.
        /// </summary>
        private List<CommonMstData> GetTransporterList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Transporter)) && x.Inactive == 0 &&
                          x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.Currency.
        /// </summary>
        private List<CommonMstData> GetCurrencyList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                    where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Currency)) && x.Inactive == 0 && x.GroupId == 0
                    select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.DisStructure; the result feeds DiscStructureList.
        /// </summary>
        private List<CommonMstData> GetDiscStructureList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                where x.TypeId.Equals(Convert.ToInt32(MstTypeId.DisStructure)) && x.Inactive == 0 && x.GroupId == 0
                select x).ToList();
        }

        /// <summary>
        /// Same filter, keyed on MstTypeId.PriceStructre; the result feeds PriceListList.
        /// </summary>
        private List<CommonMstData> GetPriceListList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                where x.TypeId.Equals(Convert.ToInt32(MstTypeId.PriceStructre)) && x.Inactive == 0 && x.GroupId == 0
                select x).ToList();
        }

        /// <summary>
        /// Same filter as the private getters, keyed on MstTypeId.Executive. This one is public, so
        /// callers can rebuild the executive list without a new view model.
        /// </summary>
        public List<CommonMstData> GetExecutiveList()
        {
            return (from x in LoginUserSession._LoginMstDataList
                where x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive == 0 && x.GroupId == 0
                select x).ToList();
        }

        /// <summary>
        /// Builds all sections from the current collection contents and returns a new tree on each
        /// call. The CRM source is not serialized here.
        /// </summary>
        public XElement GetImportingAccountsData()
        {
            XElement importAccountsXElement = new XElement("ImportAccounts");
            XElement accountMastersXElement = GetAccountMastersXElementFromAccountsDataGrid();
            XElement preferencesXElement = GetPreferenceXElementFromPreferenceDataGrid();
            XElement addressXElement = GetAddressXElementFromAddressDataGrid();
            XElement secaddressXElement = GetAddressXElementFromSecAddressDataGrid();
            XElement registrationInfoXElement = GetRegistrationInfoXElementFromRegistrationInfoDataGrid();
            XElement vehicleInfoXElement = GetVehicleXElementFromVehicleDataGrid();
            // EditedMasterData is computed after the vehicle section but added before it. The
            // child order under ImportAccounts is therefore AccountMasters, Preferences, Address,
            // SecAddress, RegistrationInfo, MstEdited, Vehicle, Product.
            XElement mastersEditedData = EditedMasterData();
            XElement productNfoXElement =GetProductsXElementFromProductsDataGrid();
            importAccountsXElement.Add(accountMastersXElement, preferencesXElement, addressXElement, secaddressXElement,
                registrationInfoXElement,mastersEditedData, vehicleInfoXElement, productNfoXElement);
            return importAccountsXElement;
        }
       

        /// <summary>
        /// Turns master rows into master-data elements through ListHelper, with optional alias
        /// elements placed straight after their account in the same parent.
        /// </summary>
        public XElement GetAccountMastersXElementFromAccountsDataGrid()
        {
            XElement accountMasterXElement = new XElement("AccountMasters");
            var slNo = 0;
            // Ids come from the seeded row's MstId and rise by one per emitted row. With MstId 100
            // and three rows, the first two rows get 100 and 101 and the third is skipped. The
            // seed is read from the field, not from the first collection item.
            long masterId = _importMasterData.MstId;
            foreach (var importAccount in _importMasterDataSource)
            {
                slNo++;
                // slNo is 1-based, so the test is false only for the final item. With Count 3,
                // rows 1 and 2 pass and row 3 is skipped. With the single seeded row, nothing is
                // emitted.
                if (slNo < _importMasterDataSource.Count)
                {
                    // Type and Group must be non-null on each emitted row, because their Id is
                    // read directly. The group id goes into ParentId.
                    var mstData = new CommonMstData
                    {
                        Id = masterId++,
                        Name = importAccount.Name,
                        TypeId = importAccount.Type.Id,
                        ParentId = importAccount.Group.Id,
                        Code = importAccount.Code,
                        Description = importAccount.Description
                    };

                    var accountXElement = new ListHelper().GetMasterDataXElement(mstData);
                    accountMasterXElement.Add(accountXElement);

                    // An alias is written only when the session option EnableMasterAlias is on and
                    // the row's Alias is non-empty. It links the trimmed account name to the alias
                    // code, and the master TypeId is used for both TypeId and RoleId.
                    if (LoginUserOptions.EnableMasterAlias && !string.IsNullOrEmpty(importAccount.Alias))
                    {
                        var alias = new XElement("AliasData",
                            new XAttribute("AccountName", importAccount.Name.Trim()),
                            new XAttribute("TypeId", mstData.TypeId),
                            new XAttribute("RoleId", mstData.TypeId),
                            new XAttribute("Code", importAccount.Alias));
                        accountMasterXElement.Add(alias);
                    }
                }
            }

            return accountMasterXElement;
        }

        /// <summary>
        /// Emits one VehicleData element per vehicle row except the last, tied to its account by
        /// name.
        /// </summary>
        private XElement GetVehicleXElementFromVehicleDataGrid()
        {
            XElement vehiclesXElement = new XElement("Vehicle");
            var slNo = 0;
            foreach (var vehicle in _importAccountVehicleDataSource)
            {
                slNo++;
                if (slNo < _importAccountVehicleDataSource.Count)
                {
                    // MenuItemId is the literal 1003 while TransId carries _menuItemId. Varient,
                    // Model and Color must be set on each emitted row. Every other vehicle
                    // attribute is a fixed empty string or 0, apart from DateOfRegistration.
                    var vehicleXElement = new XElement("VehicleData",
                        new XAttribute("MenuItemId", 1003),
                        new XAttribute("TransId", _menuItemId),
                        new XAttribute("AccountName", vehicle.Account),
                        new XAttribute("VehicleTypeId", vehicle.Varient.Id),
                        new XAttribute("EngNo", string.Empty),
                        new XAttribute("ChassisNo", string.Empty),
                        new XAttribute("ManufacturerId", 0),
                        new XAttribute("ModelId", vehicle.Model.Id),
                        new XAttribute("CustomerId", 0),
                        new XAttribute("SubName", string.Empty),
                        new XAttribute("ColorId", vehicle.Color.Id),
                        new XAttribute("YearOfManufacture", string.Empty),
                        new XAttribute("LocationOfRTA", string.Empty),
                        new XAttribute("VehicleKey", string.Empty),
                        new XAttribute("Hypothecation", string.Empty),
                        new XAttribute("CubicCapacity", string.Empty),
                        new XAttribute("FuelUsed", string.Empty),
                        new XAttribute("DateOfRegistration", DateTime.Now.ToString("yyyy-MM-dd")
                        ));
                    vehiclesXElement.Add(vehicleXElement);
                }
            }
            return vehiclesXElement;
        }



        /// <summary>
        /// Emits one PreferencesData element per preference row except the last. PriceList, Agent,
        /// Transporter, Executive, DiscStructure and Currency must all be set on each emitted row.
        /// </summary>
        public XElement GetPreferenceXElementFromPreferenceDataGrid()
        {
            XElement preferencesXElement = new XElement("Preferences");
            var slNo = 0;
            foreach (var importAccountPf in _importAccountPreferencesDataSource)
            {
                slNo++;
                if (slNo < _importAccountPreferencesDataSource.Count)
                {
                    // Several grid values go out under other attribute names. CreditDays becomes
                    // DueDays, DiscStructure.Id becomes PurchaseUnitId and BillDiscRate becomes
                    // SalesQty. Whatever reads this XML must use those names. The other sales and
                    // purchase fields are fixed at 0.
                    var preferenceXElement = new XElement("PreferencesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _menuItemId),
                        new XAttribute("AccountName", importAccountPf.Account),
                        new XAttribute("PriceListId", importAccountPf.PriceList.Id),
                        new XAttribute("AgentId", importAccountPf.Agent.Id),
                        new XAttribute("TransporterId", importAccountPf.Transporter.Id),
                        new XAttribute("ExecutiveId", importAccountPf.Executive.Id),
                        new XAttribute("CreditLimit", importAccountPf.CreditLimit),
                        new XAttribute("DueDays", importAccountPf.CreditDays),
                        new XAttribute("LeadDays", importAccountPf.LeadDays),
                        new XAttribute("SalesAccountId", 0),
                        new XAttribute("PurchaseAccountId", 0),
                        new XAttribute("SalesUnitId", 0),
                        new XAttribute("PurchaseUnitId", importAccountPf.DiscStructure.Id),
                        new XAttribute("SalesQty", importAccountPf.BillDiscRate),
                        new XAttribute("PurchaseQty", 0),
                        new XAttribute("SalesRate", 0),
                        new XAttribute("PurchaseRate", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("CurrencyId", importAccountPf.Currency.Id));
                    preferencesXElement.Add(preferenceXElement);
                }
            }
            return preferencesXElement;
        }


        /// <summary>
        /// Emits one AddressData element per primary address row except the last. Every address
        /// field is copied as-is under an attribute of the same name.
        /// </summary>
        public XElement GetAddressXElementFromAddressDataGrid()
        {
            XElement addressesXElement = new XElement("Address");
            var slNo = 0;
            foreach (var importAccountAddress in _importAccountAddressDataSource)
            {
                slNo++;
                if (slNo < _importAccountAddressDataSource.Count)
                {
                    var addressXElement = new XElement("AddressData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _menuItemId),
                        new XAttribute("AccountName", importAccountAddress.Account),
                        new XAttribute("Address1", importAccountAddress.Address1),
                        new XAttribute("Address2", importAccountAddress.Address2),
                        new XAttribute("City", importAccountAddress.City),
                        new XAttribute("PIN", importAccountAddress.PIN),
                        new XAttribute("MobileNo", importAccountAddress.MobileNo),
                        new XAttribute("AltMobileNo", importAccountAddress.AltMobileNo),
                        new XAttribute("OfficeNo", importAccountAddress.OfficeNo),
                        new XAttribute("ResidenceNo", importAccountAddress.ResidenceNo),
                        new XAttribute("ContactPerson", importAccountAddress.ContactPerson),
                        new XAttribute("Email", importAccountAddress.Email),
                        new XAttribute("AltEmail", importAccountAddress.AltEmail),
                        new XAttribute("Address3", importAccountAddress.Address3),
                        new XAttribute("State", importAccountAddress.State),
                        new XAttribute("Country", importAccountAddress.Country)
                    );
                    addressesXElement.Add(addressXElement);
                }
            }
            return addressesXElement;
        }


        /// <summary>
        /// Same as the primary address builder, but reads the secondary source and writes
        /// SecAddress and SecAddressData elements. The two stay distinguishable in the combined
        /// XML.
        /// </summary>
        public XElement GetAddressXElementFromSecAddressDataGrid()
        {
            XElement addressesXElement = new XElement("SecAddress");
            var slNo = 0;
            foreach (var importAccountAddress in _importAccountSecAddressDataSource)
            {
                slNo++;
                if (slNo < _importAccountSecAddressDataSource.Count)
                {
                    var addressXElement = new XElement("SecAddressData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _menuItemId),
                        new XAttribute("AccountName", importAccountAddress.Account),
                        new XAttribute("Address1", importAccountAddress.Address1),
                        new XAttribute("Address2", importAccountAddress.Address2),
                        new XAttribute("City", importAccountAddress.City),
                        new XAttribute("PIN", importAccountAddress.PIN),
                        new XAttribute("MobileNo", importAccountAddress.MobileNo),
                        new XAttribute("AltMobileNo", importAccountAddress.AltMobileNo),
                        new XAttribute("OfficeNo", importAccountAddress.OfficeNo),
                        new XAttribute("ResidenceNo", importAccountAddress.ResidenceNo),
                        new XAttribute("ContactPerson", importAccountAddress.ContactPerson),
                        new XAttribute("Email", importAccountAddress.Email),
                        new XAttribute("AltEmail", importAccountAddress.AltEmail),
                        new XAttribute("Address3", importAccountAddress.Address3),
                        new XAttribute("State", importAccountAddress.State),
                        new XAttribute("Country", importAccountAddress.Country)
                    );
                    addressesXElement.Add(addressXElement);
                }
            }
            return addressesXElement;
        }

        /// <summary>
        /// Emits one RegistrationInfoData element per registration row except the last. Aadhaar and
        /// DisableTCS are fixed values, not taken from the grid.
        /// </summary>
        public XElement GetRegistrationInfoXElementFromRegistrationInfoDataGrid()
        {
            XElement registrationsInfoXElement = new XElement("RegistrationInfo");
            var slNo = 0;
            foreach (var importAccountRegInfo in _importAccountRegistrationInfoDataSource)
            {
                slNo++;
                if (slNo < _importAccountRegistrationInfoDataSource.Count)
                {
                    var registrationInfoXElement = new XElement("RegistrationInfoData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _menuItemId),
                        new XAttribute("AccountName", importAccountRegInfo.Account),
                        new XAttribute("PAN", importAccountRegInfo.PAN),
                        new XAttribute("TIN", importAccountRegInfo.TIN),
                        new XAttribute("GST", importAccountRegInfo.GST),
                        new XAttribute("CST", importAccountRegInfo.CST),
                        new XAttribute("LicenceNo", importAccountRegInfo.LicenceNo),
                        new XAttribute("CENo", importAccountRegInfo.CENo),
                        new XAttribute("CEDivision", importAccountRegInfo.CEDivision),
                        new XAttribute("Aadhaar", string.Empty),
                        new XAttribute("DisableTCS", 0)
                    );
                    registrationsInfoXElement.Add(registrationInfoXElement);
                }
            }
            return registrationsInfoXElement;
        }


        /// <summary>
        /// Emits one ProductData element per product row except the last. The row's Product must be
        /// set on each emitted row.
        /// </summary>
        public XElement GetProductsXElementFromProductsDataGrid()
        {
            XElement productsXElement = new XElement("Product");
            var slNo = 0;
            foreach (var productData in _importCustomerAccountsProductsDataSource)
            {
                slNo++;
                if (slNo < _importCustomerAccountsProductsDataSource.Count)
                {
                    // MenuItemId and TransId are both the literal 1003 here. RNo is the 1-based
                    // row position, so the elements are numbered 1 to Count-1. The product's Id is
                    // written as PayModeId, and AccountId is a decimal zero.
                    var productXElement = new XElement("ProductData",
                        new XAttribute("MenuItemId", 1003),
                        new XAttribute("TransId", 1003),
                        new XAttribute("AccountName", productData.Account),
                        new XAttribute("RNo", slNo),
                        new XAttribute("MstId", 0),
                        new XAttribute("PayModeId", productData.Product.Id),
                        new XAttribute("AccountId", 0m));
                    productsXElement.Add(productXElement);
                }
            }
            return productsXElement;
        }

        /// <summary>
        /// Empties seven sources, leaving them with no rows at all, not even a seeded one. The CRM
        /// source is not among them, and the single row fields keep their old objects.
        /// </summary>
        public void ClearingValues()
        {
            _importMasterDataSource.Clear();
            _importAccountPreferencesDataSource.Clear();
            _importAccountAddressDataSource.Clear();
            _importAccountSecAddressDataSource.Clear();
            _importAccountRegistrationInfoDataSource.Clear();
            _importAccountVehicleDataSource.Clear();
            _importCustomerAccountsProductsDataSource.Clear();
        }

        /// <summary>
        /// Builds the MstEdited element, which holds every account name used in a detail grid that
        /// no master row defines.
        /// </summary>
        public XElement EditedMasterData()
        {
            // The TypeId attribute is set before the try block, so the element is returned with it
            // even if collecting names fails.
            var mstEenteredData = new XElement("MstEdited", new XAttribute("TypeId", (Int32) MstTypeId.Accounts));

            // Any exception in the block is swallowed. The caller then gets MstEdited with only
            // the children added before the failure, and nothing reports the error.
            try
            {
                // Unlike the grid builders, these queries read every row, including the last one.
                // Names are compared exactly, so case or surrounding spaces make two names
                // different.
                var mstNdata = _importMasterDataSource.Select(x => x.Name).Distinct().Where(x=>!String.IsNullOrEmpty(x)).ToList();

                // Only the preference, primary address, secondary address, registration and
                // vehicle grids add names. The product and CRM grids never do.
                var accData = _importAccountPreferencesDataSource.Select(x => x.Account).Distinct().Where(x => !String.IsNullOrEmpty(x)).ToList();

                var accAdd = _importAccountAddressDataSource.Select(x => x.Account).Distinct().Where(x => !String.IsNullOrEmpty(x)).ToList();

                var accSecadd = _importAccountSecAddressDataSource.Select(x => x.Account).Distinct().Where(x => !String.IsNullOrEmpty(x)).ToList();

                var accReg = _importAccountRegistrationInfoDataSource.Select(x => x.Account).Distinct().Where(x => !String.IsNullOrEmpty(x)).ToList();

                var accVeh = _importAccountVehicleDataSource.Select(x => x.Account).Distinct().Where(x => !String.IsNullOrEmpty(x)).ToList();

                // Appends the five per-grid name lists into one list, which can hold the same name
                // several times before the Distinct below.
                var dupAccounts = new List<string>();
                dupAccounts.AddRange(accData);

                dupAccounts.AddRange(accAdd);
                dupAccounts.AddRange(accSecadd);
                dupAccounts.AddRange(accReg);
                dupAccounts.AddRange(accVeh);


                var accountsData = new List<string>();

                // Removes names that appear in more than one detail grid, so each account is
                // listed once.
                accountsData = dupAccounts.Select(x => x).Distinct().ToList();

                // Except drops every name defined among the master rows. With master names {A,B},
                // preference accounts {A,C} and address accounts {C,D}, the union is {A,C,D} and
                // the result is {C,D}.
                var editedData = accountsData.Except(mstNdata).ToList();



                // Each remaining name becomes one MstEditedData child. If every detail name is
                // also a master name, the element has no children.
                foreach (var accountData in editedData)
                {
                    var mstED = new XElement("MstEditedData", new XAttribute("AccountName", accountData));
                    mstEenteredData.Add(mstED);
                }
            }
            catch (Exception)
            {

            }


            // Returned whether or not the try block completed. GetImportingAccountsData adds this
            // element to the root as it stands.
            return mstEenteredData;
        }


    }
}
