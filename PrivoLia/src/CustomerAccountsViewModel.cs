/*
 * Holds one customer account being edited in a PartyMstData object, together with the pick lists a
 * form binds to, and turns that account into XML for saving. The constructor loads the lookup
 * lists and seeds the voucher type, store and product row collections with one empty row each.
 * ClearingValues restores that same starting shape. PrepareCustomerAccountMstDataXElement builds a
 * Mst root around the master element and hangs one child section per part of the account on it.
 * Optional sections are added only when their data, or the caller's validity flags, show they were
 * filled in. The Entered...IsValid methods produce those flags, the ...AddtoList methods copy
 * sections out into separate records, and the EditMaster...ToControls methods copy such records
 * back, resolving stored ids against StatesList and GstRegTypeList.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Every member reads and writes the single _partyMstData instance, so one view model serves
    /// one account at a time, and ClearingValues resets it between accounts.
    /// </summary>
    public class CustomerAccountsViewModel
    {
        #region Fields

        /// <summary>
        /// Public so a form can reach it directly; every Prepare, AddtoList and Edit method works
        /// on this one object rather than taking the account as a parameter.
        /// </summary>
        public PartyMstData _partyMstData;
        /// <summary>
        /// Used only to seed ApplicableVoucherTypeDataSource in the constructor; ClearingValues
        /// adds a fresh ApplicableVoucherTypeData instead of reusing this one.
        /// </summary>
        ApplicableVoucherTypeData _applicableVoucherTypeData;
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        /// <summary>
        /// Only created empty in the constructor; nothing in this class fills it.
        /// </summary>
        public List<MstType> GroupList;

        /// <summary>
        /// Lookup lists for the form's pick lists; each is filled once in the constructor and this
        /// class never reloads them.
        /// </summary>
        public List<CommonMstData> ReferedByCustomersList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> DiscStructueList;
        public List<CommonMstData> CurrencyList;
        /// <summary>
        /// Plain strings rather than CommonMstData, fixed to two values by GetMartialStatusList.
        /// </summary>
        public List<string> MartialStatusList;        
        public List<CommonMstData> ModelList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> VariantList;
        public List<CommonMstData> TaxClassList;
        /// <summary>
        /// Looked up by EditMasterAddressDataListToControls and
        /// EditMasterDeliveryAddressDataListToControls to turn a stored state id back into a state.
        /// </summary>
        public List<CommonMstData> StatesList;
        /// <summary>
        /// Built from the GSTRegTypeId enum; EditMasterRegistrationInfoDataListToControls maps a
        /// stored id back to an entry of this list.
        /// </summary>
        public List<CommonMstData> GstRegTypeList;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Fills every lookup list with one helper call each, so building the view model costs one
        /// load per list, and leaves each row collection holding one empty row.
        /// </summary>
        public CustomerAccountsViewModel()
        {
            _partyMstData = new PartyMstData();
            GroupList = new List<MstType>();
            
            ProductList = new List<CommonMstData>();
            // Products and referred-by customers are loaded through GetTop50MastersFromDataBase
            // with MasterType.Master, while the remaining lists use GetCommonMstDataList.
            ProductList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Products, TalleTor.LandevelEnums.MasterType.Master);
            ReferedByCustomersList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.ReferredByCustomers, TalleTor.LandevelEnums.MasterType.Master);
            PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
            AgentList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Transporter);
            ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Executive);
            GenderList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Gender);
            VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VoucherType);
            DiscStructueList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.DiscStructure);
            CurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
            _applicableVoucherTypeData = new ApplicableVoucherTypeData();
            // Each of the three row collections starts with one empty row. The voucher type, store
            // and product builders write only rows before the last one, so with just this row
            // present their sections come out empty.
            _partyMstData.ApplicableVoucherTypeDataSource.Add(_applicableVoucherTypeData);
            _partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
            _partyMstData.ProductsDataSource.Add(new CustomerAccountsProductsData());
            MartialStatusList = GetMartialStatusList();
            ModelList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Models);
            ColorList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Color);
            VariantList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Variant);
            TaxClassList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.TaxClass);
            // Assigns the session's list itself, not a copy, so both names refer to the same List
            // object.
            StatesList = LoginUserSession._StatesList;
            GstRegTypeList = GetGSTRegType();
        }

        /// <summary>
        /// Fixed in code rather than loaded like the other lookups, and a new list is built on
        /// every call.
        /// </summary>
        List<string> GetMartialStatusList()
        {
            List<string> items = new List<string>();
            items.Add("Married");
            items.Add("UnMarried");
            return items;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Builds one entry per GSTRegTypeId member, using the member's integer value as Id and
        /// LoginUserSession.GetEnumDescription as Name. Enum.GetValues yields members in ascending
        /// order of value, so the list follows that order; a member with value 3 becomes an entry
        /// with Id 3.
        /// </summary>
        private List<CommonMstData> GetGSTRegType()
        {
            List<CommonMstData> items = new List<CommonMstData>();
            foreach (TalleTor.LandevelEnums.GSTRegTypeId accountType in Enum.GetValues(typeof(TalleTor.LandevelEnums.GSTRegTypeId)))
            {
                int intAccountType = (int)accountType;
                var item = new CommonMstData(intAccountType, LoginUserSession.GetEnumDescription(accountType));
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Appends sections in a fixed order. Voucher series text, alias, web login, assess type
        /// and photo are decided here from the data. Preferences, address, delivery address,
        /// registration and CRM are decided by the caller's flags, which
        /// EnteredPreferencesDataIsValid and its siblings can supply. Voucher types, vehicle,
        /// stores, product types and products are always added, even when they hold no rows.
        /// </summary>
        public XElement PrepareCustomerAccountMstDataXElement(bool preferencesDataIsValid, bool addressDataIsValid, bool registrationInfoDataIsValid, bool deliveryAddressDataIsValid, bool customerCRMInfoDataIsValid)
        {
            // The root Mst holds only the master element; every section below is added inside that
            // master element, not beside it.
            XElement masterElement = new XElement("Mst");
            XElement mstElement = lh.GetMasterDataXElement(_partyMstData.BaseData);

            // Trim makes blank-only text count as absent; VoucherSeriesText must not be null
            // because Trim is called on it.
            if (!string.IsNullOrEmpty(_partyMstData.VoucherSeriesText.Trim()))
            {
                XElement voucherSeriesTextElement = PrepareVoucherSeriesTextDataXElement();
                mstElement.Add(voucherSeriesTextElement);
            }

            // Alias is tested without trimming, so an alias made only of spaces is still written,
            // untrimmed, by PrepareAliasDataXElement.
            if (!string.IsNullOrEmpty(_partyMstData.Alias))
            {
                XElement aliasElement = PrepareAliasDataXElement();
                mstElement.Add(aliasElement);
            }

            // Both login name and password must be non-blank; a name without a password, or the
            // reverse, drops the whole section.
            if (!string.IsNullOrEmpty(_partyMstData.WebLoginInfoData.LoginName.Trim()) && !string.IsNullOrEmpty(_partyMstData.WebLoginInfoData.LoginPassword.Trim()))
            {
                XElement webLoginInfoElement = PrepareWebLoginInfoDataXElement();
                mstElement.Add(webLoginInfoElement);
            }

            // The null test is needed because ClearingValues sets AssessType to null; an Id of 0
            // also counts as not chosen.
            if (_partyMstData.AssessType != null && _partyMstData.AssessType.Id > 0)
            {
                XElement assessTypeElement = PrepareAssessTypeDataXElement();
                mstElement.Add(assessTypeElement);
            }

            // From here the caller's flags decide. Passing true requires that section's fields to
            // be non-null, since the Prepare methods read Id and call Trim on them.
            if (preferencesDataIsValid)
            {
                XElement preferencesElement = PreparePreferencesDataXElement();
                mstElement.Add(preferencesElement);
            }

            if (addressDataIsValid)
            {
                XElement addressElement = PrepareAddressDataXElement();
                mstElement.Add(addressElement);
            }

            if (deliveryAddressDataIsValid)
            {
                XElement deliveryAddressElement = PrepareDeliveryAddressDataXElement();
                mstElement.Add(deliveryAddressElement);
            }

            if (registrationInfoDataIsValid)
            {
                XElement registrationInfoElement = PrepareRegistrationInfoDataXElement();
                mstElement.Add(registrationInfoElement);
            }

            if (customerCRMInfoDataIsValid)
            {
                XElement customerCRMInfoElement = PrepareCustomerCRMInfoDataXElement();
                mstElement.Add(customerCRMInfoElement);
            }

            if (!string.IsNullOrEmpty(_partyMstData.ImagePath))
            {
                XElement photoElement = PreparePhotoDataXElement();
                mstElement.Add(photoElement);
            }
            // Added unconditionally. PrepareVehicleInfoDataXElement reads VehicleData.Variant,
            // Model and Color, so all three must be non-null at this point.
            XElement applicableVoucherTypeElement = PrepareVoucherTypeDataXElement();
            mstElement.Add(applicableVoucherTypeElement);

            XElement vehicleElement = PrepareVehicleInfoDataXElement();
            mstElement.Add(vehicleElement);

            // mstElement is placed under masterElement before stores, product types and products
            // are appended; those later additions go into this same mstElement object.
            masterElement.Add(mstElement);

            XElement storesElement = PrepareStoresDataXElement();
            mstElement.Add(storesElement);

            XElement productTypeElement = PrepareProductTypeDataXElement();
            mstElement.Add(productTypeElement);

            XElement productElement = PrepareProductsDataXElement();
            mstElement.Add(productElement);

            return masterElement;
        }
        /// <summary>
        /// Writes one ProductData per row except the last. With rows A, B and a trailing empty row,
        /// Count is 3 and rno runs 1 to 3, so only rno 1 and 2 pass the test. The product's Id goes
        /// into PayModeId, AccountId is always 0, and both MenuItemId and TransId carry
        /// BaseData.TypeId.
        /// </summary>
        public XElement PrepareProductsDataXElement()
        {
            XElement productElement = new XElement("Product");
            // rno numbers rows from 1 in list order and is written as RNo, so the written rows are
            // numbered without gaps.
            int rno = 0;
            foreach (var item in _partyMstData.ProductsDataSource)
            {
                rno = rno + 1;
                if (rno < _partyMstData.ProductsDataSource.Count)
                {
                    XElement productData = new XElement("ProductData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("RNo", rno), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("PayModeId", item.Product.Id), new XAttribute("AccountId", 0));
                    productElement.Add(productData);
                }
            }
            return productElement;
        }

        /// <summary>
        /// Follows the same row rule as products, so the final row of StoresDataSource is never
        /// written.
        /// </summary>
        public XElement PrepareStoresDataXElement()
        {
            XElement storesElement = new XElement("Stores");
            int rno = 0;
            foreach (var item in _partyMstData.StoresDataSource)
            {
                rno = rno + 1;
                if (rno < _partyMstData.StoresDataSource.Count)
                    {
                    // Each store's Id is written as FeeComponentId, with an empty Description,
                    // zero Amount and LoginUserSession._defaultDate as DueDate.
                    XElement storesData = new XElement("StoresData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("RNo", rno), new XAttribute("FeeComponentId", item.Store.Id), new XAttribute("Description", string.Empty), new XAttribute("DueDate", LoginUserSession._defaultDate), new XAttribute("Amount", 0));
                    storesElement.Add(storesData);
                }
            }
            return storesElement;
        }
        /// <summary>
        /// Produces an empty Photo element when ImagePath is empty. Otherwise it writes one
        /// PhotoData with TransId fixed at 1 and an empty Photo attribute, so only the path is
        /// stored.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string imagePath = string.Empty;
            XElement photoElement = new XElement("Photo");
  
            if (!string.IsNullOrEmpty(_partyMstData.ImagePath))
            {
                string folderPath = AppDomain.CurrentDomain.BaseDirectory;
                // Strips as many leading characters as the application base directory has, without
                // checking that ImagePath starts with it. With base C:\App\ and ImagePath
                // C:\App\Images\a.jpg, the stored path is Images\a.jpg. A path shorter than the
                // base directory makes Remove throw ArgumentOutOfRangeException.
                imagePath = _partyMstData.ImagePath.Remove(0, folderPath.Length);
                XElement photoData = new XElement("PhotoData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", 1), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("PhotoPath", imagePath), new XAttribute("Photo", ""));
                photoElement.Add(photoData);
            }

            return photoElement;
        }
        /// <summary>
        /// Always writes one VehicleData. Variant, model and color ids come from VehicleData, and
        /// every other vehicle field is written as 0 or an empty string. DateOfRegistration is the
        /// current local date as yyyy-MM-dd, so each save writes the day of that save.
        /// </summary>
        private XElement PrepareVehicleInfoDataXElement()
        {
            
            return new XElement("Vehicle", new XElement("VehicleData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("VehicleTypeId", _partyMstData.VehicleData.Variant.Id), new XAttribute("EngNo", 0), new XAttribute("ChassisNo", 0), new XAttribute("ManufacturerId", 0), new XAttribute("ModelId", _partyMstData.VehicleData.Model.Id), new XAttribute("CustomerId", 0), new XAttribute("SubName", string.Empty), new XAttribute("ColorId",  _partyMstData.VehicleData.Color.Id), new XAttribute("YearOfManufacture", 0), new XAttribute("LocationOfRTA", string.Empty), new XAttribute("VehicleKey", string.Empty), new XAttribute("Hypothecation", string.Empty), new XAttribute("CubicCapacity", string.Empty), new XAttribute("FuelUsed", string.Empty), new XAttribute("DateOfRegistration", DateTime.Now.ToString("yyyy-MM-dd"))));
            
        }


        /*General MstData Save */

        public XElement PrepareGeneralDataXElement()
        {
            // Name, code and description are trimmed and so must be non-null. This builds a
            // standalone MstData element; PrepareCustomerAccountMstDataXElement takes its master
            // element from GetMasterDataXElement instead of this method.
            return new XElement("MstData", new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("Name", _partyMstData.BaseData.Name.Trim()), new XAttribute("TypeId", _partyMstData.BaseData.TypeId), new XAttribute("ParentId", _partyMstData.BaseData.ParentId), new XAttribute("Code", _partyMstData.BaseData.Code.Trim()), new XAttribute("Description", _partyMstData.BaseData.Description.Trim()), new XAttribute("Inactive", _partyMstData.BaseData.Inactive), new XAttribute("GroupId", _partyMstData.BaseData.GroupId));
        }

        /// <summary>
        /// Same trailing-row rule: the last entry of ApplicableVoucherTypeDataSource is skipped.
        /// The single row seeded by the constructor or ClearingValues therefore yields an empty
        /// MstApplicableVoucherTypes element.
        /// </summary>
        public XElement PrepareVoucherTypeDataXElement()
        {
            XElement applicableVoucherTypeElement = new XElement("MstApplicableVoucherTypes");
            int rno = 0;
            foreach (var item in _partyMstData.ApplicableVoucherTypeDataSource)
            {
                rno = rno + 1;

                if (rno < _partyMstData.ApplicableVoucherTypeDataSource.Count)
                {
                    // Each written row carries its voucher type's Id, so every row before the last
                    // needs a non-null VoucherType.
                    XElement applicableVoucherTypeData = new XElement("MstApplicableVoucherTypesData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("RNo", rno), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("VoucherTypeId", item.VoucherType.Id));
                    applicableVoucherTypeElement.Add(applicableVoucherTypeData);
                }
            }

            return applicableVoucherTypeElement;
        }

        /* Voucher Series Text */
        public XElement PrepareVoucherSeriesTextDataXElement()
        {
            // Writes the trimmed text, matching the blank check that guards this call;
            // VoucherSeriesText must be non-null.
            return new XElement("VoucherSeriesText", new XElement("VoucherSeriesTextData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText.Trim())));
        }

        /* Alias  */
        public XElement PrepareAliasDataXElement()
        {
            // The alias is written in the Code attribute together with BaseData.RoleId. Unlike
            // most sections, it carries no MenuItemId or TransId.
            return new XElement("Alias", new XElement("AliasData", new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("TypeId", _partyMstData.BaseData.TypeId), new XAttribute("RoleId", _partyMstData.BaseData.RoleId), new XAttribute("Code", _partyMstData.Alias)));
        }

        /* Web Login Info */
        public XElement PrepareWebLoginInfoDataXElement()
        {
            // Values are trimmed the same way as in the check that guards this call, so what
            // passes the check is exactly what is written.
            return new XElement("WebLoginInfo", new XElement("WebLoginInfoData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("LoginName", _partyMstData.WebLoginInfoData.LoginName.Trim()), new XAttribute("LoginPassword", _partyMstData.WebLoginInfoData.LoginPassword.Trim())));
        }

        /* Assess Type */
        private XElement PrepareAssessTypeDataXElement()
        {
            // Reads AssessType.Id with no null check of its own, relying on the guard in
            // PrepareCustomerAccountMstDataXElement.
            return new XElement("AssessType", new XElement("AssessTypeData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("AssessTypeId", _partyMstData.AssessType.Id)));
        }

        /* Preferences */
        public XElement PreparePreferencesDataXElement()
        {
            // Several attributes hold values other than their names suggest. SalesAccountId holds
            // BranchId, PurchaseAccountId the tax class id, SalesUnitId the referred-by id and
            // PurchaseUnitId the discount structure id. SalesQty holds the bill discount rate,
            // SalesRate the non-inventory discount and PurchaseRate the inventory discount.
            // Anything reading the saved XML must use this mapping; PurchaseQty and MRP are always
            // 0.
            return new XElement("Preferences", new XElement("PreferencesData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("PriceListId", _partyMstData.PreferencesData.PriceList.Id), new XAttribute("AgentId", _partyMstData.PreferencesData.Agent.Id), new XAttribute("TransporterId", _partyMstData.PreferencesData.Transporter.Id), new XAttribute("ExecutiveId", _partyMstData.PreferencesData.Executive.Id), new XAttribute("CreditLimit", _partyMstData.PreferencesData.CreditLimit), new XAttribute("DueDays", _partyMstData.PreferencesData.DueDays), new XAttribute("LeadDays", _partyMstData.PreferencesData.LeadDays), new XAttribute("SalesAccountId", _partyMstData.PreferencesData.BranchId), new XAttribute("PurchaseAccountId", _partyMstData.PreferencesData.TaxClass.Id), new XAttribute("SalesUnitId", _partyMstData.PreferencesData.ReferedBy.Id), new XAttribute("PurchaseUnitId", _partyMstData.PreferencesData.DiscStructure.Id), new XAttribute("SalesQty", _partyMstData.PreferencesData.BillDiscRate), new XAttribute("PurchaseQty", 0), new XAttribute("SalesRate", _partyMstData.PreferencesData.NonInventoryDisc), new XAttribute("PurchaseRate", _partyMstData.PreferencesData.InventoryDisc), new XAttribute("MRP", 0), new XAttribute("CurrencyId", _partyMstData.PreferencesData.Currency.Id)));
        }

        /* Address  */
        public XElement PrepareAddressDataXElement()
        {
            // Every text field is trimmed, so none may be null. The state is written as
            // MstState.Id rather than the State string, so MstState must be set, and the State
            // text itself is not saved here.
            return new XElement("Address", new XElement("AddressData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("Address1", _partyMstData.AddressData.Address1.Trim()), new XAttribute("Address2", _partyMstData.AddressData.Address2.Trim()), new XAttribute("Address3", _partyMstData.AddressData.Address3.Trim()), new XAttribute("City", _partyMstData.AddressData.City.Trim()), new XAttribute("State", _partyMstData.AddressData.MstState.Id), new XAttribute("Country", _partyMstData.AddressData.Country.Trim()), new XAttribute("PIN", _partyMstData.AddressData.PIN.Trim()), new XAttribute("MobileNo", _partyMstData.AddressData.MobileNo.Trim()), new XAttribute("AltMobileNo", _partyMstData.AddressData.AltMobileNo.Trim()), new XAttribute("OfficeNo", _partyMstData.AddressData.OfficeNo.Trim()), new XAttribute("ResidenceNo", _partyMstData.AddressData.ResidenceNo.Trim()), new XAttribute("ContactPerson", _partyMstData.AddressData.ContactPerson.Trim()), new XAttribute("Email", _partyMstData.AddressData.Email.Trim()), new XAttribute("AltEmail", _partyMstData.AddressData.AltEmail.Trim())));
        }

        /* Delivery Address  */
        public XElement PrepareDeliveryAddressDataXElement()
        {
            // Same layout and rules as PrepareAddressDataXElement, reading DeliveryAddressData;
            // the two differ only in element names.
            return new XElement("DeliveryAddress", new XElement("DeliveryAddressData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("Address1", _partyMstData.DeliveryAddressData.Address1.Trim()), new XAttribute("Address2", _partyMstData.DeliveryAddressData.Address2.Trim()), new XAttribute("Address3", _partyMstData.DeliveryAddressData.Address3.Trim()), new XAttribute("City", _partyMstData.DeliveryAddressData.City.Trim()), new XAttribute("State", _partyMstData.DeliveryAddressData.MstState.Id), new XAttribute("Country", _partyMstData.DeliveryAddressData.Country.Trim()), new XAttribute("PIN", _partyMstData.DeliveryAddressData.PIN.Trim()), new XAttribute("MobileNo", _partyMstData.DeliveryAddressData.MobileNo.Trim()), new XAttribute("AltMobileNo", _partyMstData.DeliveryAddressData.AltMobileNo.Trim()), new XAttribute("OfficeNo", _partyMstData.DeliveryAddressData.OfficeNo.Trim()), new XAttribute("ResidenceNo", _partyMstData.DeliveryAddressData.ResidenceNo.Trim()), new XAttribute("ContactPerson", _partyMstData.DeliveryAddressData.ContactPerson.Trim()), new XAttribute("Email", _partyMstData.DeliveryAddressData.Email.Trim()), new XAttribute("AltEmail", _partyMstData.DeliveryAddressData.AltEmail.Trim())));
        }

        /* Registration Info */
        public XElement PrepareRegistrationInfoDataXElement()
        {
            // Text fields are trimmed and must be non-null. DisableTCS, GSTValid and the
            // registration type id are written as stored, so GSTRegType must be non-null.
            return new XElement("RegistrationInfo", new XElement("RegistrationInfoData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("PAN", _partyMstData.RegistrationInfoData.PAN.Trim()), new XAttribute("TIN", _partyMstData.RegistrationInfoData.TIN.Trim()), new XAttribute("GST", _partyMstData.RegistrationInfoData.GST.Trim()), new XAttribute("CST", _partyMstData.RegistrationInfoData.CST.Trim()), new XAttribute("LicenceNo", _partyMstData.RegistrationInfoData.LicenceNo.Trim()), new XAttribute("CENo", _partyMstData.RegistrationInfoData.CENo.Trim()), new XAttribute("CEDivision", _partyMstData.RegistrationInfoData.CEDivision.Trim()), new XAttribute("Aadhaar", _partyMstData.RegistrationInfoData.Aadhaar.Trim()), new XAttribute("DisableTCS", _partyMstData.RegistrationInfoData.DisableTCS), new XAttribute("GSTRegTypeId", _partyMstData.RegistrationInfoData.GSTRegType.Id), new XAttribute("GSTValid", _partyMstData.RegistrationInfoData.GSTValid)));
        }

        /* Personal Info */
        private XElement PreparePersonalInfoDataXElement()
        {
            // Only the two dates come from PersonalInfoData, through DOBAsyyyyMMdd and
            // DOMAsyyyyMMdd; every other personal field is written empty or 0.
            // PrepareCustomerAccountMstDataXElement does not call this builder.
            return new XElement("PersonalInfo", new XElement("PersonalInfoData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("DOB", _partyMstData.PersonalInfoData.DOBAsyyyyMMdd), new XAttribute("DOM", _partyMstData.PersonalInfoData.DOMAsyyyyMMdd), new XAttribute("Gender", string.Empty), new XAttribute("SonOf", string.Empty), new XAttribute("Nationality", string.Empty), new XAttribute("Religion", string.Empty), new XAttribute("PANNo", string.Empty), new XAttribute("PassportNo", string.Empty), new XAttribute("AadharCardNo", string.Empty), new XAttribute("Age", 0)));
        }

        /* CustomerCRMInfo  */
        public XElement PrepareCustomerCRMInfoDataXElement()
        {

            // Each date starts empty and is filled only when it differs from today's date.
            // ClearingValues sets these dates to DateTime.Now, so a date still at today's value
            // counts as not entered. A DOB of 1990-05-01 is written, while a DOB equal to the save
            // day is written as an empty attribute. A form cleared before midnight and saved after
            // it no longer matches, and its dates are written.
            string dob = string.Empty;
            string martialStatus = string.Empty;
            string marriageAnniversary = string.Empty;
            string wifeOrHusbandDOB = string.Empty;
            string child1DOB = string.Empty;
            string child2DOB = string.Empty;

            if (_partyMstData.CustomerCRMInfoData.DOB.Date!= DateTime.Now.Date)
            dob = _partyMstData.CustomerCRMInfoData.DOBAsyyyyMMdd;
            // Marital status is kept as stored, without trimming.
            if (_partyMstData.CustomerCRMInfoData.MartialStatus != null && !string.IsNullOrEmpty(_partyMstData.CustomerCRMInfoData.MartialStatus))
                martialStatus = _partyMstData.CustomerCRMInfoData.MartialStatus;
            if (_partyMstData.CustomerCRMInfoData.MarriageAnniversary.Date != DateTime.Now.Date)
                marriageAnniversary = _partyMstData.CustomerCRMInfoData.MarriageAnniversaryAsyyyyMMdd;
            if (_partyMstData.CustomerCRMInfoData.WifeOrHusbandDOB.Date != DateTime.Now.Date)
                wifeOrHusbandDOB = _partyMstData.CustomerCRMInfoData.WifeOrHusbandDOBAsyyyyMMdd;
            if (_partyMstData.CustomerCRMInfoData.Child1DOB.Date != DateTime.Now.Date)
        child1DOB = _partyMstData.CustomerCRMInfoData.Child1DOBAsyyyyMMdd;
            if (_partyMstData.CustomerCRMInfoData.Child2DOB.Date != DateTime.Now.Date)
                child2DOB = _partyMstData.CustomerCRMInfoData.Child2DOBAsyyyyMMdd;
         XElement customerCRMInfoElement = new XElement("CustomerCRMInfo");
            // The data element is added only if at least one of the six values survived the
            // filters. WifeOrHusband alone does not count, so a spouse name with no dates or
            // status leaves CustomerCRMInfo empty.
            if (!string.IsNullOrEmpty(dob) || !string.IsNullOrEmpty(martialStatus) || !string.IsNullOrEmpty(marriageAnniversary) || !string.IsNullOrEmpty(wifeOrHusbandDOB) || !string.IsNullOrEmpty(child1DOB) || !string.IsNullOrEmpty(child2DOB))
            {
                XElement customerCRMInfoData = new XElement("CustomerCRMInfoData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("DOB", dob), new XAttribute("MartialStatus", martialStatus), new XAttribute("MarriageAnniversary", marriageAnniversary), new XAttribute("WifeOrHusband", _partyMstData.CustomerCRMInfoData.WifeOrHusband), new XAttribute("WifeOrHusbandDOB", wifeOrHusbandDOB), new XAttribute("Child1DOB", child1DOB), new XAttribute("Child2DOB", child2DOB));
                customerCRMInfoElement.Add(customerCRMInfoData);
           
            }
            return customerCRMInfoElement;
        }
        /* MasterPreferencesDataAddToList */
        public AccountPreferencesData MasterPreferencesDataAddtoList()
        {
            // Copies the edited preferences into a new AccountPreferencesData keyed by
            // BaseData.Id. Lookup names are trimmed except ReferedBy's, so those six names must be
            // non-null. TaxClass is assigned by reference, so the record shares that object with
            // _partyMstData.PreferencesData.
            AccountPreferencesData data = new AccountPreferencesData();
            data.MstId = _partyMstData.BaseData.Id;
            data.ReferedBy.Id = _partyMstData.PreferencesData.ReferedBy.Id;
            data.ReferedBy.Name = _partyMstData.PreferencesData.ReferedBy.Name;
            data.PriceList.Id = _partyMstData.PreferencesData.PriceList.Id;
            data.PriceList.Name = _partyMstData.PreferencesData.PriceList.Name.Trim();
            data.Agent.Id = _partyMstData.PreferencesData.Agent.Id;
            data.Agent.Name = _partyMstData.PreferencesData.Agent.Name.Trim();
            data.Transporter.Id = _partyMstData.PreferencesData.Transporter.Id;
            data.Transporter.Name = _partyMstData.PreferencesData.Transporter.Name.Trim();
            data.DiscStructure.Id = _partyMstData.PreferencesData.DiscStructure.Id;
            data.DiscStructure.Name = _partyMstData.PreferencesData.DiscStructure.Name.Trim();
            data.Currency.Id = _partyMstData.PreferencesData.Currency.Id;
            data.Currency.Name = _partyMstData.PreferencesData.Currency.Name.Trim();
            data.Executive.Id = _partyMstData.PreferencesData.Executive.Id;
            data.Executive.Name = _partyMstData.PreferencesData.Executive.Name.Trim();
            data.CreditLimit = _partyMstData.PreferencesData.CreditLimit;
            data.DueDays = _partyMstData.PreferencesData.DueDays;
            data.LeadDays = _partyMstData.PreferencesData.LeadDays;
            data.BillDiscRate = _partyMstData.PreferencesData.BillDiscRate;
            data.NonInventoryDisc = _partyMstData.PreferencesData.NonInventoryDisc;
            data.InventoryDisc = _partyMstData.PreferencesData.InventoryDisc;
            data.BranchId = _partyMstData.PreferencesData.BranchId;
            data.TaxClass = _partyMstData.PreferencesData.TaxClass;
            return data;
        }

        /* MasterAddressDataAddToList */
        public AccountAddressData MasterAddressDataAddtoList(AccountAddressData data)
        {
            // Unlike the other AddtoList methods, this one takes the address as a parameter, so it
            // serves both the address and the delivery address; every text field must be non-null
            // for Trim.
            AccountAddressData returndata = new AccountAddressData();
            returndata.MstId = _partyMstData.BaseData.Id;
            returndata.Address1 = data.Address1.Trim();
            returndata.Address2 = data.Address2.Trim();
            returndata.Address3 = data.Address3.Trim();
            returndata.City = data.City.Trim();
            // State gets the id as text only for a chosen state; with Id 0 it keeps whatever a new
            // AccountAddressData starts with. For example, MstState.Id 7 gives State "7", which
            // the EditMaster address methods parse back.
            if (data.MstState.Id > 0)
                returndata.State = Convert.ToString(data.MstState.Id);
            returndata.MstState = data.MstState;
            returndata.Country = data.Country.Trim();
            returndata.PIN = data.PIN.Trim();
            returndata.MobileNo = data.MobileNo.Trim();
            returndata.AltMobileNo = data.AltMobileNo.Trim();
            returndata.OfficeNo = data.OfficeNo.Trim();
            returndata.ResidenceNo = data.ResidenceNo.Trim();
            returndata.ContactPerson = data.ContactPerson.Trim();
            returndata.Email = data.Email.Trim();
            returndata.AltEmail = data.AltEmail.Trim();
            return returndata;
        }
        /* MasterVehicleDataAddToList */
        public AccountVehicleData MasterVehicleDataAddtoList()
        {
            // Model, Variant and Color are copied by reference, so field changes on those objects
            // show in both the record and the edited account.
            AccountVehicleData data = new AccountVehicleData();
            data.MstId = _partyMstData.BaseData.Id;
            data.Model = _partyMstData.VehicleData.Model;
            data.Variant = _partyMstData.VehicleData.Variant;
            data.Color = _partyMstData.VehicleData.Color;
            return data;
        }
        /* MasterRegistrationInfoDataAddToList */
        public AccountRegistrationInfoData MasterRegistrationInfoDataAddtoList()
        {
            AccountRegistrationInfoData data = new AccountRegistrationInfoData();
            data.MstId = _partyMstData.BaseData.Id;
            data.PAN = _partyMstData.RegistrationInfoData.PAN.Trim();
            data.TIN = _partyMstData.RegistrationInfoData.TIN.Trim();
            data.GST = _partyMstData.RegistrationInfoData.GST.Trim();
            data.CST = _partyMstData.RegistrationInfoData.CST.Trim();
            data.LicenceNo = _partyMstData.RegistrationInfoData.LicenceNo.Trim();
            data.CENo = _partyMstData.RegistrationInfoData.CENo.Trim();
            data.CEDivision = _partyMstData.RegistrationInfoData.CEDivision.Trim();
            data.DisableTCS = _partyMstData.RegistrationInfoData.DisableTCS;
            data.Aadhaar = _partyMstData.RegistrationInfoData.Aadhaar.Trim();
            // The registration type is taken over only when one is chosen; otherwise data keeps
            // its own initial GSTRegType, which the next test reads. GSTRegister becomes the id as
            // text: Id 2 gives "2", which EditMasterRegistrationInfoDataListToControls parses
            // back.
            if (_partyMstData.RegistrationInfoData.GSTRegType.Id > 0)
            {
                data.GSTRegType = _partyMstData.RegistrationInfoData.GSTRegType;
            }
            if (data.GSTRegType.Id > 0)
                data.GSTRegister = Convert.ToString(data.GSTRegType.Id);
            data.GSTValid = _partyMstData.RegistrationInfoData.GSTValid;
            return data;
        }

        /* MasterCustomerCRMInfoDataAddToList */
        public CustomerCRMInfoData MasterCustomerCRMInfoDataAddtoList()
        {
            // Dates are copied as stored, so the today-means-empty rule of
            // PrepareCustomerCRMInfoDataXElement does not apply to these records.
            CustomerCRMInfoData data = new CustomerCRMInfoData();
            data.MstId = _partyMstData.BaseData.Id;
            data.MartialStatus = _partyMstData.CustomerCRMInfoData.MartialStatus;
            data.WifeOrHusband = _partyMstData.CustomerCRMInfoData.WifeOrHusband;
            data.WifeOrHusbandDOB = _partyMstData.CustomerCRMInfoData.WifeOrHusbandDOB;
            data.DOB = _partyMstData.CustomerCRMInfoData.DOB;
            data.Child1DOB = _partyMstData.CustomerCRMInfoData.Child1DOB;
            data.Child2DOB = _partyMstData.CustomerCRMInfoData.Child2DOB;
            data.MarriageAnniversary = _partyMstData.CustomerCRMInfoData.MarriageAnniversary;
            return data;
        }
        /// <summary>
        /// Writes a stored preferences record back into the edited account. Lookup objects are
        /// assigned by reference, so the account and the record then share them. Unlike state and
        /// GST type elsewhere, none are resolved against the lookup lists.
        /// </summary>
        public void EditMasterPreferencesDataListToControls(AccountPreferencesData data)
        {
            _partyMstData.PreferencesData.PriceList = data.PriceList;
            _partyMstData.PreferencesData.Agent = data.Agent;
            _partyMstData.PreferencesData.Transporter = data.Transporter;
            _partyMstData.PreferencesData.Executive = data.Executive;
            _partyMstData.PreferencesData.Currency = data.Currency;
            _partyMstData.PreferencesData.TaxClass = data.TaxClass;
            _partyMstData.PreferencesData.CreditLimit = data.CreditLimit;
            _partyMstData.PreferencesData.DueDays = data.DueDays;
            _partyMstData.PreferencesData.LeadDays = data.LeadDays;
            _partyMstData.PreferencesData.BillDiscRate = data.BillDiscRate;
            _partyMstData.PreferencesData.ReferedBy = data.ReferedBy;
            _partyMstData.PreferencesData.DiscStructure = data.DiscStructure;
            _partyMstData.PreferencesData.NonInventoryDisc = data.NonInventoryDisc;
            _partyMstData.PreferencesData.InventoryDisc = data.InventoryDisc;
            _partyMstData.PreferencesData.BranchId = data.BranchId;
        }
        public void EditMasterAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.AddressData.Address1 = data.Address1;
            _partyMstData.AddressData.Address2 = data.Address2;
            _partyMstData.AddressData.Address3 = data.Address3;
            _partyMstData.AddressData.City = data.City;
            // The state is restored from the State text: it must parse as a positive number and
            // match an Id in StatesList, and the first match becomes a new MstType. With State
            // "12" and a list entry 12, MstState becomes that state. With empty or unknown text,
            // MstState keeps its previous value.
            long state = 0;
            if(long.TryParse(data.State,out state))
            {
                if(state>0)
                {
                    List<CommonMstData> states = new List<CommonMstData>();
                    states = StatesList.Where(x => x.Id.Equals(state)).ToList();
                    if (states!=null && states.Count>0)
                    {
                        _partyMstData.AddressData.MstState= new MstType(states[0].Id, states[0].Name);
                    }
                }
            }
            // The State text is copied even when no state matched, so State and MstState can
            // disagree after an unknown id.
            _partyMstData.AddressData.State = data.State;
            _partyMstData.AddressData.Country = data.Country;
            _partyMstData.AddressData.PIN = data.PIN;
            _partyMstData.AddressData.MobileNo = data.MobileNo;
            _partyMstData.AddressData.AltMobileNo = data.AltMobileNo;
            _partyMstData.AddressData.OfficeNo = data.OfficeNo;
            _partyMstData.AddressData.ResidenceNo = data.ResidenceNo;
            _partyMstData.AddressData.ContactPerson = data.ContactPerson;
            _partyMstData.AddressData.Email = data.Email;
            _partyMstData.AddressData.AltEmail = data.AltEmail;
        }
        public void EditMasterDeliveryAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.DeliveryAddressData.Address1 = data.Address1;
            _partyMstData.DeliveryAddressData.Address2 = data.Address2;
            _partyMstData.DeliveryAddressData.Address3 = data.Address3;
            _partyMstData.DeliveryAddressData.City = data.City;
            // Same lookup as the address method, except that the State text is parsed as int
            // rather than long, so ids beyond int's range are not resolved for delivery addresses.
            int state = 0;
            if (int.TryParse(data.State, out state))
            {
                if (state > 0)
                {
                    List<CommonMstData> states = new List<CommonMstData>();
                    states = StatesList.Where(x => x.Id.Equals(state)).ToList();
                    if (states != null && states.Count > 0)
                    {
                        _partyMstData.DeliveryAddressData.MstState = new MstType(states[0].Id, states[0].Name);
                    }
                }
            }
            _partyMstData.DeliveryAddressData.State = data.State;
            _partyMstData.DeliveryAddressData.Country = data.Country;
            _partyMstData.DeliveryAddressData.PIN = data.PIN;
            _partyMstData.DeliveryAddressData.MobileNo = data.MobileNo;
            _partyMstData.DeliveryAddressData.AltMobileNo = data.AltMobileNo;
            _partyMstData.DeliveryAddressData.OfficeNo = data.OfficeNo;
            _partyMstData.DeliveryAddressData.ResidenceNo = data.ResidenceNo;
            _partyMstData.DeliveryAddressData.ContactPerson = data.ContactPerson;
            _partyMstData.DeliveryAddressData.Email = data.Email;
            _partyMstData.DeliveryAddressData.AltEmail = data.AltEmail;
        }
        public void EditMasterRegistrationInfoDataListToControls(AccountRegistrationInfoData data)
        {
            _partyMstData.RegistrationInfoData.PAN = data.PAN;
            _partyMstData.RegistrationInfoData.TIN = data.TIN;
            _partyMstData.RegistrationInfoData.GST = data.GST;
            _partyMstData.RegistrationInfoData.CST = data.CST;
            _partyMstData.RegistrationInfoData.LicenceNo = data.LicenceNo;
            _partyMstData.RegistrationInfoData.CENo = data.CENo;
            _partyMstData.RegistrationInfoData.CEDivision = data.CEDivision;
            _partyMstData.RegistrationInfoData.Aadhaar = data.Aadhaar;
            _partyMstData.RegistrationInfoData.DisableTCS = data.DisableTCS;

            // GSTRegister is copied first. A positive parsed id then selects the first matching
            // entry of GstRegTypeList, while an id that fails to parse or match leaves GSTRegType
            // unchanged.
            _partyMstData.RegistrationInfoData.GSTRegister = data.GSTRegister;
            int gstRegId = 0;
            if (int.TryParse(data.GSTRegister, out gstRegId))
            {
                if (gstRegId > 0)
                {
                    List<CommonMstData> getRegTypes = new List<CommonMstData>();
                    getRegTypes = GstRegTypeList.Where(x => x.Id.Equals(gstRegId)).ToList();
                    if (getRegTypes != null && getRegTypes.Count > 0)
                    {
                        _partyMstData.RegistrationInfoData.GSTRegType = getRegTypes[0];
                    }
                }
            }
            _partyMstData.RegistrationInfoData.GSTValid = data.GSTValid;
        }
        /// <summary>
        /// Only the two dates are copied.
        /// </summary>
        public void EditMasterPersonalInfoDataListToControls(AccountPersonalInfoData data)
        {
            _partyMstData.PersonalInfoData.DOB = data.DOB;
            _partyMstData.PersonalInfoData.DOM = data.DOM;
        }
        /// <summary>
        /// Copies every CRM field, including dates equal to today, which
        /// PrepareCustomerCRMInfoDataXElement will then treat as not entered.
        /// </summary>
        public void EditMasterCustomerCRMInfoDataListToControls(CustomerCRMInfoData data)
        {
            _partyMstData.CustomerCRMInfoData.WifeOrHusband = data.WifeOrHusband;
            _partyMstData.CustomerCRMInfoData.DOB = data.DOB;
            _partyMstData.CustomerCRMInfoData.WifeOrHusbandDOB = data.WifeOrHusbandDOB;
            _partyMstData.CustomerCRMInfoData.MartialStatus = data.MartialStatus;
            _partyMstData.CustomerCRMInfoData.MarriageAnniversary = data.MarriageAnniversary;
            _partyMstData.CustomerCRMInfoData.Child1DOB = data.Child1DOB;
            _partyMstData.CustomerCRMInfoData.Child2DOB = data.Child2DOB;
        }
        /// <summary>
        /// Returns the existing _partyMstData to the starting shape for a new account instead of
        /// replacing the object. Lookups and AssessType become null, text becomes empty, and dates
        /// become the current time, which the CRM builder reads as not entered. BaseData.Id, TypeId
        /// and ParentId are not touched here.
        /// </summary>
        public void ClearingValues()
        {
            _partyMstData.BaseData.Name = string.Empty;
            _partyMstData.VoucherSeriesText = string.Empty;
            _partyMstData.BaseData.Code = string.Empty;
            _partyMstData.BaseData.Description = string.Empty;
            _partyMstData.AssessType = null;
            _partyMstData.Alias = string.Empty;
            _partyMstData.PreferencesData.ReferedBy = null;
            _partyMstData.PreferencesData.PriceList = null;
            _partyMstData.PreferencesData.Agent = null;
            _partyMstData.PreferencesData.Transporter = null;
            _partyMstData.PreferencesData.Executive = null;
            _partyMstData.PreferencesData.DiscStructure = null;
            _partyMstData.PreferencesData.Currency = null;
            _partyMstData.PreferencesData.TaxClass = null;
            _partyMstData.PreferencesData.CreditLimit = 0;
            _partyMstData.PreferencesData.DueDays = 0;
            _partyMstData.PreferencesData.LeadDays = 0;
            _partyMstData.PreferencesData.BillDiscRate = 0;
            _partyMstData.PreferencesData.NonInventoryDisc = 0;
            _partyMstData.PreferencesData.InventoryDisc = 0;
            _partyMstData.PreferencesData.BranchId = string.Empty;
            _partyMstData.AddressData.Address1 = string.Empty;
            _partyMstData.AddressData.Address2 = string.Empty;
            _partyMstData.AddressData.Address3 = string.Empty;
            _partyMstData.AddressData.City = string.Empty;
            _partyMstData.AddressData.State = string.Empty;
            _partyMstData.AddressData.MstState = null;
            _partyMstData.AddressData.Country = string.Empty;
            _partyMstData.AddressData.PIN = string.Empty;
            _partyMstData.AddressData.MobileNo = string.Empty;
            _partyMstData.AddressData.AltMobileNo = string.Empty;
            _partyMstData.AddressData.OfficeNo = string.Empty;
            _partyMstData.AddressData.ResidenceNo = string.Empty;
            _partyMstData.AddressData.ContactPerson = string.Empty;
            _partyMstData.AddressData.Email = string.Empty;
            _partyMstData.AddressData.AltEmail = string.Empty;
            _partyMstData.DeliveryAddressData.Address1 = string.Empty;
            _partyMstData.DeliveryAddressData.Address2 = string.Empty;
            _partyMstData.DeliveryAddressData.Address3 = string.Empty;
            _partyMstData.DeliveryAddressData.City = string.Empty;
            _partyMstData.DeliveryAddressData.MstState = null;
            _partyMstData.DeliveryAddressData.State = string.Empty;
            _partyMstData.DeliveryAddressData.Country = string.Empty;
            _partyMstData.DeliveryAddressData.PIN = string.Empty;
            _partyMstData.DeliveryAddressData.MobileNo = string.Empty;
            _partyMstData.DeliveryAddressData.AltMobileNo = string.Empty;
            _partyMstData.DeliveryAddressData.OfficeNo = string.Empty;
            _partyMstData.DeliveryAddressData.ResidenceNo = string.Empty;
            _partyMstData.DeliveryAddressData.ContactPerson = string.Empty;
            _partyMstData.DeliveryAddressData.Email = string.Empty;
            _partyMstData.DeliveryAddressData.AltEmail = string.Empty;
            _partyMstData.RegistrationInfoData.PAN = string.Empty;
            _partyMstData.RegistrationInfoData.TIN = string.Empty;
            _partyMstData.RegistrationInfoData.GST = string.Empty;
            _partyMstData.RegistrationInfoData.CST = string.Empty;
            _partyMstData.RegistrationInfoData.LicenceNo = string.Empty;
            _partyMstData.RegistrationInfoData.CENo = string.Empty;
            _partyMstData.RegistrationInfoData.CEDivision = string.Empty;
            _partyMstData.PersonalInfoData.DOB = DateTime.Now;
            _partyMstData.PersonalInfoData.DOM = DateTime.Now;
            _partyMstData.WebLoginInfoData.LoginName = string.Empty;
            _partyMstData.WebLoginInfoData.LoginPassword = string.Empty;
            // A fresh ApplicableVoucherTypeData is added rather than the constructor's field, so
            // _applicableVoucherTypeData is no longer in the list after a clear.
            _partyMstData.ApplicableVoucherTypeDataSource.Clear();
            _partyMstData.ApplicableVoucherTypeDataSource.Add(new ApplicableVoucherTypeData());
            _partyMstData.CustomerCRMInfoData.DOB = DateTime.Now;
            _partyMstData.CustomerCRMInfoData.Child1DOB = DateTime.Now;
            _partyMstData.CustomerCRMInfoData.Child2DOB = DateTime.Now;
            _partyMstData.CustomerCRMInfoData.MarriageAnniversary = DateTime.Now;
            _partyMstData.CustomerCRMInfoData.MartialStatus = string.Empty;
            _partyMstData.CustomerCRMInfoData.WifeOrHusband = string.Empty;
            _partyMstData.CustomerCRMInfoData.WifeOrHusbandDOB = DateTime.Now;
            _partyMstData.VehicleData.Model = null;
            _partyMstData.VehicleData.Color = null;
            _partyMstData.VehicleData.Variant =null;
            // Store and product rows are reset to one empty row each, matching the constructor, so
            // the trailing-row rule of their builders again yields empty sections.
            _partyMstData.StoresDataSource.Clear();
            _partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
            _partyMstData.ProductsDataSource.Clear();
            _partyMstData.ProductsDataSource.Add(new CustomerAccountsProductsData());
            // All is set to 0 so PrepareProductTypeDataXElement goes back to writing rows from
            // ProductTypeDataSource. That list is emptied here and gets no placeholder row.
            _partyMstData.ProductTypeData.All = 0;
            _partyMstData.ProductTypeDataSource.Clear();
            _partyMstData.RegistrationInfoData.DisableTCS = 0;
            _partyMstData.RegistrationInfoData.Aadhaar = string.Empty;
            _partyMstData.RegistrationInfoData.GSTRegType = null;
            _partyMstData.RegistrationInfoData.GSTValid = 0;
        }
        /// <summary>
        /// True when any preference has a chosen lookup (Id above 0), a positive number, or a
        /// non-empty BranchId; zero or negative amounts count as not entered. Every lookup it reads
        /// must be non-null.
        /// </summary>
        public bool EnteredPreferencesDataIsValid()
        {
            if (_partyMstData.PreferencesData.ReferedBy.Id > 0 || _partyMstData.PreferencesData.PriceList.Id > 0 || _partyMstData.PreferencesData.Agent.Id > 0 || _partyMstData.PreferencesData.Transporter.Id > 0 || _partyMstData.PreferencesData.Executive.Id > 0 || _partyMstData.PreferencesData.CreditLimit > 0 || _partyMstData.PreferencesData.DueDays > 0 || _partyMstData.PreferencesData.LeadDays > 0 || _partyMstData.PreferencesData.BillDiscRate > 0 || _partyMstData.PreferencesData.DiscStructure.Id > 0 || _partyMstData.PreferencesData.Currency.Id > 0 || _partyMstData.PreferencesData.TaxClass.Id > 0 || _partyMstData.PreferencesData.NonInventoryDisc > 0 || _partyMstData.PreferencesData.InventoryDisc > 0 || !string.IsNullOrEmpty(_partyMstData.PreferencesData.BranchId))
            { return true; }
            else return false;
        }
        /// <summary>
        /// Takes the address as a parameter so it serves delivery addresses too. Any field that is
        /// non-blank after trimming, or a state with Id above 0, makes it true. All text fields and
        /// MstState must be non-null.
        /// </summary>
        public bool EnteredAddressDataIsValid(AccountAddressData data)
        {
            if (!string.IsNullOrEmpty(data.Address1.Trim()) || !string.IsNullOrEmpty(data.Address2.Trim()) || !string.IsNullOrEmpty(data.City.Trim()) || !string.IsNullOrEmpty(data.PIN.Trim()) || !string.IsNullOrEmpty(data.MobileNo.Trim()) || !string.IsNullOrEmpty(data.AltMobileNo.Trim()) || !string.IsNullOrEmpty(data.OfficeNo.Trim()) || !string.IsNullOrEmpty(data.ResidenceNo.Trim()) || !string.IsNullOrEmpty(data.ContactPerson.Trim()) || !string.IsNullOrEmpty(data.Email.Trim()) || !string.IsNullOrEmpty(data.AltEmail.Trim()) || !string.IsNullOrEmpty(data.Country.Trim()) || !string.IsNullOrEmpty(data.Address3.Trim()) || data.MstState.Id > 0)
            { return true; }
            else return false;
        }
        /// <summary>
        /// Same any-field rule for registration info: DisableTCS and GSTValid count when above 0,
        /// and GSTRegType must be non-null.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid()
        {
            if (!string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.PAN.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.TIN.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.GST.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CST.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.LicenceNo.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CENo.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CEDivision.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.Aadhaar.Trim()) || _partyMstData.RegistrationInfoData.DisableTCS > 0 || _partyMstData.RegistrationInfoData.GSTRegType.Id > 0 || _partyMstData.RegistrationInfoData.GSTValid > 0)
            { return true; }
            else return false;
        }
        /// <summary>
        /// Always returns true, so a caller using it as the CRM flag always gets the section built,
        /// and PrepareCustomerCRMInfoDataXElement's own date and status filter decides whether it
        /// holds data. The Trim call throws when MartialStatus is null.
        /// </summary>
        public bool EnteredCustomerCRMInfoDataIsValid()
        {
            string martialStatus = _partyMstData.CustomerCRMInfoData.MartialStatus.Trim();
            return true;
        }
        /// <summary>
        /// When All is 1, writes one ProductTypeData with RNo 1 and the value 1 in both
        /// AcademicYearId and FeeComponentId, instead of listing product types. Any other value
        /// writes every row of ProductTypeDataSource, with the product type's Id as AcademicYearId
        /// and its Select value as FeeComponentId.
        /// </summary>
        public XElement PrepareProductTypeDataXElement()
        {
            XElement productTypeElement = new XElement("ProductType");
            if (_partyMstData.ProductTypeData.All == 1)
            {
                XElement productTypeData = new XElement("ProductTypeData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("RNo", 1), new XAttribute("AcademicYearId", _partyMstData.ProductTypeData.All), new XAttribute("FeeComponentId", _partyMstData.ProductTypeData.All), new XAttribute("Amount", 0), new XAttribute("PaymentDate", LoginUserSession._defaultDate));
                productTypeElement.Add(productTypeData);
            }
            else
            {
                int rno = 0;
                foreach (var item in _partyMstData.ProductTypeDataSource)
                {
                    rno = rno + 1;
                    // Inside the loop rno never exceeds Count, so this test always passes. Unlike
                    // the store, product and voucher type builders, no trailing row is dropped;
                    // two rows give RNo 1 and 2.
                    if (!(rno > _partyMstData.ProductTypeDataSource.Count))
                    {
                        XElement productTypeData = new XElement("ProductTypeData", new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId), new XAttribute("TransId", _partyMstData.BaseData.TypeId), new XAttribute("MstId", _partyMstData.BaseData.Id), new XAttribute("RNo", rno), new XAttribute("AcademicYearId", item.ProductType.Id), new XAttribute("FeeComponentId", item.Select), new XAttribute("Amount", 0), new XAttribute("PaymentDate", LoginUserSession._defaultDate));
                        productTypeElement.Add(productTypeData);
                    }
                }
            }
            return productTypeElement;
        }
        #endregion Methods
    }
}
