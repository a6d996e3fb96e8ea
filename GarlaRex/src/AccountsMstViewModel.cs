/*
 * Holds one account or party master record under edit, loads the lookup lists its form picks from,
 * and turns the record into an XML tree for saving. The constructor fills the lookup lists once,
 * through ListHelper and the login session, and seeds one blank tax row and one blank
 * applicable-branch row. PrepareAccountMstDataXElement takes four flags, which the
 * Entered...IsValid checks can supply, to decide which optional sections go in. The
 * Master...AddtoList methods copy sections out of _partyMstData into separate objects, the
 * EditMaster... methods copy such objects back in, and ClearingValues resets the record for the
 * next entry.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace GarlaRex
{
    /// <summary>
    /// Every method works on the single _partyMstData instance and none replaces it, so one view
    /// model edits one record at a time and ClearingValues is what readies it for another.
    /// </summary>
    public class AccountsMstViewModel
    {
        #region Variables
        /// <summary>
        /// The record that every Prepare, Master, Edit, Clear and Entered method reads or writes;
        /// it is public, so code outside the class can change it between those calls.
        /// </summary>
        public PartyMstData _partyMstData;
        /// <summary>
        /// Loader for lookup lists; the constructor assigns it before calling GetBranchesList,
        /// which reads it.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// The blank tax row the constructor adds to TaxesDataSource; after ClearingValues the
        /// source holds a different new row and this field no longer refers to an entry in it.
        /// </summary>
        ProductTaxesData _taxesData;

        public List<PartyMstData> PartyList;
        public List<CommonMstData> AccountList;
        /// <summary>
        /// Assigned the session's state list itself rather than a copy, so a change made through
        /// either reference is seen by both.
        /// </summary>
        public List<CommonMstData> StatesList;
        public List<MstType> GroupList;
        public List<MstTypeAccountsData> TypeList;
        /// <summary>
        /// This and the lookup lists below are loaded once in the constructor and are not reloaded
        /// anywhere in this class.
        /// </summary>
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> TDSNatureList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRateList;
        public List<CommonMstData> BranchList;

        public List<CommonMstData> CostCentreList;
        public List<CommonMstData> ReferedByCustomersList;
        public List<CommonMstData> DiscStructueList;
        public List<CommonMstData> CurrencyList;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the empty record with its seed rows, then loads every lookup list; lh is assigned
        /// before GetBranchesList runs because that method reads it.
        /// </summary>
        public AccountsMstViewModel()
        {
            // The record must exist before its TaxesDataSource and ApplicableBranchesDataSource
            // receive their seed rows below.
            _partyMstData = new PartyMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
            TypeList = GetTypeList();

            _taxesData = new ProductTaxesData();
            // Seeds one blank row; PrepareTaxesDataXElement never writes the last row, so with
            // only this row the Taxes element stays empty.
            _partyMstData.TaxesDataSource.Add(_taxesData);

            // Seeds one blank branch row, with the same last-row effect in
            // PrepareApplicableBranchesDataXElement.
            _partyMstData.ApplicableBranchesDataSource.Add(new AccountsMstApplicableBranchesData());

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            AgentList = lh.GetCommonMstDataList(MstTypeId.AgentSales);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.TransporterSales);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            TDSNatureList = lh.GetCommonMstDataList(MstTypeId.TDSNature);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            TaxRateList = lh.GetCommonMstDataList(MstTypeId.TaxRates);
            BranchList = GetBranchesList();
            // A new MstTypeGroup is built only to read its AccountsGroup for this query.
            AccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
            CostCentreList = lh.GetCommonMstDataList(MstTypeId.CostCentersName);
            // Keeps only each returned party's BaseData, so the list has the same element type as
            // the other lookups.
            ReferedByCustomersList = lh.GetTop50PartyMstDataList(MstTypeId.LocalDebtors).Select(x => x.BaseData).ToList();
            DiscStructueList = lh.GetCommonMstDataList(MstTypeId.DiscStructure);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);

            PartyList = new List<PartyMstData>();

            StatesList = LoginUserSession._StatesList;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Walks every MstTypeId value, keeps those whose integer value appears in
        /// AccountsWithBankODGroup, labels each with its enum description and returns them sorted
        /// by name. For example, if the group holds the integer values of two enum members, the
        /// result holds those two entries in name order, whatever their order in the enum.
        /// </summary>
        public List<MstTypeAccountsData> GetTypeList()
        {
            var typeList = new List<MstTypeAccountsData>();
            foreach (MstTypeId type in Enum.GetValues(typeof(MstTypeId)))
            {
                int id = Convert.ToInt32(type);

                // A new MstTypeGroup is built on each pass just to read the group.
                if (new MstTypeGroup().AccountsWithBankODGroup.Contains(id))
                {
                    MstTypeAccountsData typeAccountsData = new MstTypeAccountsData(id, LoginUserSession.GetEnumDescription(type));
                    typeList.Add(typeAccountsData);
                }
            }
            // Type_SortByName compares names with String.Compare, so the order is
            // culture-sensitive and case-sensitive, and a null name sorts first.
            Type_SortByName comparer = new Type_SortByName();
            typeList.Sort(comparer);
            return typeList;
        }

        /// <summary>
        /// Filters the session's cached master list in memory instead of asking ListHelper. It
        /// keeps PriceList entries except those with Inactive equal to 1 or GroupId equal to 1; a
        /// row with Inactive 0 or 2 passes, since only the value 1 excludes it.
        /// </summary>
        private List<CommonMstData> GetPriceListList()
        {
            var list = (from data in LoginUserSession._LoginMstDataList where
                        data.TypeId.Equals(Convert.ToInt32(MstTypeId.PriceList)) && data.Inactive != 1 && data.GroupId != 1 select data).ToList();
            return list;
        }

        /// <summary>
        /// Same filter as GetPriceListList, applied to agent entries.
        /// </summary>
        private List<CommonMstData> GetAgentList()
        {
            var list = (from data in LoginUserSession._LoginMstDataList
                        where data.TypeId.Equals(Convert.ToInt32(MstTypeId.AgentSales))
                        && data.Inactive != 1 && data.GroupId != 1 select data).ToList();
            return list;
        }

        /// <summary>
        /// Same filter as GetPriceListList, applied to transporter entries.
        /// </summary>
        private List<CommonMstData> GetTransporterList()
        {
            var list = (from data in LoginUserSession._LoginMstDataList
                        where data.TypeId.Equals(Convert.ToInt32(MstTypeId.TransporterSales))
                        && data.Inactive != 1 && data.GroupId != 1 select data).ToList();
            return list;
        }

        /// <summary>
        /// Same filter as GetPriceListList, applied to executive entries.
        /// </summary>
        private List<CommonMstData> GetExecutiveList()
        {
            var list = (from data in LoginUserSession._LoginMstDataList
                        where data.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives))
                        && data.Inactive != 1 && data.GroupId != 1 select data).ToList();
            return list;
        }

        /// <summary>
        /// Fetches branch parties through ListHelper and keeps each one's BaseData. The local
        /// BranchList shadows the field of the same name, and the constructor is what stores the
        /// result in the field.
        /// </summary>
        public List<CommonMstData> GetBranchesList()
        {
            List<CommonMstData> BranchList = new List<CommonMstData>();
            List<PartyMstData> branchList = lh.GetTop50PartyMstDataList(MstTypeId.PartyBranches);
            BranchList = branchList.Select(x => x.BaseData).ToList();
            return BranchList;
        }

        #region Prepars Methods
        /// <summary>
        /// Returns an Mst root with one child, made by ListHelper from BaseData. Sections are
        /// appended to that child in a fixed order: voucher series text, preferences, address,
        /// delivery address, registration info, taxes, applicable branches, photo. The four flags
        /// gate only their four sections; taxes and branches are appended even when they hold no
        /// rows.
        /// </summary>
        public XElement PrepareAccountMstDataXElement(bool preferencesDataIsValid, bool addressDataIsValid, bool deliveryAddressDataIsValid, bool registrationInfoDataIsValid)
        {
            XElement doc = new XElement("Mst");

            // Must come first: GetMasterDataXElement and the photo check below read
            // BaseData.TypeId, which would otherwise keep its old value after Type is changed.
            _partyMstData.BaseData.TypeId = _partyMstData.Type.Id;
            XElement accMstElements = lh.GetMasterDataXElement(_partyMstData.BaseData);
            // Trim is called on VoucherSeriesText directly, so it must not be null; text of only
            // spaces counts as empty and adds no element.
            if (!String.IsNullOrEmpty(_partyMstData.VoucherSeriesText.Trim()))
            {
                XElement voucherSeriesTextDataElements = PrepareVoucherSeriesTextDataXElement();
                accMstElements.Add(voucherSeriesTextDataElements);
            }
            if (preferencesDataIsValid)
            {
                XElement preferencesDataElements = PreparePreferencesDataXElement();
                accMstElements.Add(preferencesDataElements);
            }
            if (addressDataIsValid)
            {
                XElement addressDataElements = PrepareAddressDataXElement();
                accMstElements.Add(addressDataElements);
            }
            if (deliveryAddressDataIsValid)
            {
                XElement deliveryaddressDataElements = PrepareDeliveryAddressDataXElement();
                accMstElements.Add(deliveryaddressDataElements);
            }
            if (registrationInfoDataIsValid)
            {
                XElement registrationInfoDataElements = PrepareRegistrationInfoDataXElement();
                accMstElements.Add(registrationInfoDataElements);
            }

            XElement TaxesDataElements = PrepareTaxesDataXElement();
            accMstElements.Add(TaxesDataElements);

            XElement applicableBranchesDataElements = PrepareApplicableBranchesDataXElement();
            accMstElements.Add(applicableBranchesDataElements);

            // A photo is added only for local debtors with a non-empty image path; for any other
            // type ImagePath is ignored here.
            if (!String.IsNullOrEmpty(_partyMstData.ImagePath) && _partyMstData.BaseData.TypeId == Convert.ToInt32(MstTypeId.LocalDebtors))
            {
                XElement PhotoDataElements = PreparePhotoDataXElement();
                accMstElements.Add(PhotoDataElements);
            }

            doc.Add(accMstElements);
            return doc;
        }

        /// <summary>
        /// Returns a Photo element with one PhotoData child, or an empty Photo when ImagePath is
        /// null or empty. PhotoPath is ImagePath with as many leading characters removed as the
        /// application base directory has, so ImagePath must be at least that long. For example,
        /// base C:\App\ (7 characters) and path C:\App\img\a.jpg give img\a.jpg.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string thumbnailImagePath = string.Empty;
            XElement doc = new XElement("Photo");

            if (!String.IsNullOrEmpty(_partyMstData.ImagePath))
            {
                string basePath = AppDomain.CurrentDomain.BaseDirectory;
                // Characters are dropped by count only; they are not compared with the base path.
                thumbnailImagePath = _partyMstData.ImagePath.Remove(0, basePath.Length);
                XElement photoDataElements = new XElement("PhotoData",
                    new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                    new XAttribute("TransId", 1),
                    new XAttribute("MstId", _partyMstData.BaseData.Id),
                    new XAttribute("PhotoPath", thumbnailImagePath),
                    new XAttribute("Photo", string.Empty)
                    );
                doc.Add(photoDataElements);
            }
            return doc;
        }

        /// <summary>
        /// Flat MstData element with the base fields. It reads TypeId from Type.Id and does not
        /// copy it into BaseData. Name, VoucherSeriesText, Code and Description are trimmed, so
        /// each must be non-null.
        /// </summary>
        public XElement PrepareMasterDataXElement()
        {
            XElement doc = new XElement("MstData",
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("Name", _partyMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _partyMstData.Type.Id),
                new XAttribute("ParentId", _partyMstData.BaseData.ParentId),
                new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText.Trim()),
                new XAttribute("Code", _partyMstData.BaseData.Code.Trim()),
                new XAttribute("Description", _partyMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _partyMstData.BaseData.Inactive),
                new XAttribute("GroupId", _partyMstData.BaseData.GroupId)
                );
            return doc;
        }

        /// <summary>
        /// Writes the text untrimmed, while PrepareMasterDataXElement trims it. MenuItemId and
        /// TransId both carry Type.Id, as in the preferences, address, registration, tax and branch
        /// builders.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement()
        {
            XElement doc = new XElement("VoucherSeriesText",
                new XElement("VoucherSeriesTextData",
                new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.Type.Id),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText)
                ));
            return doc;
        }

        /// <summary>
        /// Here TransId is BaseData.TypeId rather than Type.Id; the two match once
        /// PrepareAccountMstDataXElement has copied one into the other. AssessType must be set, and
        /// ClearingValues leaves it null.
        /// </summary>
        private XElement PrepareAssessTypeDataXElement()
        {
            XElement doc = new XElement("AssessType",
                new XElement("AssessTypeData",
                new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("AssessTypeId", _partyMstData.AssessType.Id)
                ));
            return doc;
        }

        /// <summary>
        /// Every looked-up member written here is read by Id, so PriceList, Agent, Transporter,
        /// Executive, ReferedBy, DiscStructure and Currency must all be non-null. The SalesUnitId
        /// attribute carries the ReferedBy id and PurchaseUnitId carries the DiscStructure id. The
        /// sales and purchase account, qty and rate attributes and MRP are always 0, and CostCentre
        /// is not written.
        /// </summary>
        private XElement PreparePreferencesDataXElement()
        {
            XElement doc = new XElement("Preferences",
                new XElement("PreferencesData",
                new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.Type.Id),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("PriceListId", _partyMstData.PreferencesData.PriceList.Id),
                new XAttribute("AgentId", _partyMstData.PreferencesData.Agent.Id),
                new XAttribute("TransporterId", _partyMstData.PreferencesData.Transporter.Id),
                new XAttribute("ExecutiveId", _partyMstData.PreferencesData.Executive.Id),
                new XAttribute("CreditLimit", _partyMstData.PreferencesData.CreditLimit),
                new XAttribute("DueDays", _partyMstData.PreferencesData.DueDays),
                new XAttribute("SalesAccountId", 0),
                new XAttribute("PurchaseAccountId", 0),
                new XAttribute("SalesUnitId", _partyMstData.PreferencesData.ReferedBy.Id),
                new XAttribute("PurchaseUnitId", _partyMstData.PreferencesData.DiscStructure.Id),
                new XAttribute("SalesQty", 0),
                new XAttribute("PurchaseQty", 0),
                new XAttribute("SalesRate", 0),
                new XAttribute("PurchaseRate", 0),
                new XAttribute("MRP", 0),
                new XAttribute("LeadDays", _partyMstData.PreferencesData.LeadDays),
                new XAttribute("CurrencyId", _partyMstData.PreferencesData.Currency.Id)
                ));
            return doc;
        }

        /// <summary>
        /// State is written from MstState.Id, not from the State string. Every other text field is
        /// trimmed, so none may be null, and MstState must be set.
        /// </summary>
        private XElement PrepareAddressDataXElement()
        {
            XElement doc = new XElement("Address",
                new XElement("AddressData",
                new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.Type.Id),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("Address1", _partyMstData.AddressData.Address1.Trim()),
                new XAttribute("Address2", _partyMstData.AddressData.Address2.Trim()),
                new XAttribute("Address3", _partyMstData.AddressData.Address3.Trim()),
                new XAttribute("City", _partyMstData.AddressData.City.Trim()),
                new XAttribute("State", _partyMstData.AddressData.MstState.Id),
                new XAttribute("Country", _partyMstData.AddressData.Country.Trim()),
                new XAttribute("PIN", _partyMstData.AddressData.PIN.Trim()),
                new XAttribute("MobileNo", _partyMstData.AddressData.MobileNo.Trim()),
                new XAttribute("AltMobileNo", _partyMstData.AddressData.AltMobileNo.Trim()),
                new XAttribute("OfficeNo", _partyMstData.AddressData.OfficeNo.Trim()),
                new XAttribute("ResidenceNo", _partyMstData.AddressData.ResidenceNo.Trim()),
                new XAttribute("ContactPerson", _partyMstData.AddressData.ContactPerson.Trim()),
                new XAttribute("Email", _partyMstData.AddressData.Email.Trim()),
                new XAttribute("AltEmail", _partyMstData.AddressData.AltEmail.Trim())
                ));
            return doc;
        }

        /// <summary>
        /// Same layout and rules as PrepareAddressDataXElement, but read from DeliveryAddressData
        /// under different element names.
        /// </summary>
        private XElement PrepareDeliveryAddressDataXElement()
        {
            XElement doc = new XElement("DeliveryAddress",
                new XElement("DeliveryAddressData",
                 new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.Type.Id),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("Address1", _partyMstData.DeliveryAddressData.Address1.Trim()),
                new XAttribute("Address2", _partyMstData.DeliveryAddressData.Address2.Trim()),
                new XAttribute("Address3", _partyMstData.DeliveryAddressData.Address3.Trim()),
                new XAttribute("City", _partyMstData.DeliveryAddressData.City.Trim()),
                new XAttribute("State", _partyMstData.DeliveryAddressData.MstState.Id),
                new XAttribute("Country", _partyMstData.DeliveryAddressData.Country.Trim()),
                new XAttribute("PIN", _partyMstData.DeliveryAddressData.PIN.Trim()),
                new XAttribute("MobileNo", _partyMstData.DeliveryAddressData.MobileNo.Trim()),
                new XAttribute("AltMobileNo", _partyMstData.DeliveryAddressData.AltMobileNo.Trim()),
                new XAttribute("OfficeNo", _partyMstData.DeliveryAddressData.OfficeNo.Trim()),
                new XAttribute("ResidenceNo", _partyMstData.DeliveryAddressData.ResidenceNo.Trim()),
                new XAttribute("ContactPerson", _partyMstData.DeliveryAddressData.ContactPerson.Trim()),
                new XAttribute("Email", _partyMstData.DeliveryAddressData.Email.Trim()),
                new XAttribute("AltEmail", _partyMstData.DeliveryAddressData.AltEmail.Trim())
                ));
            return doc;
        }

        /// <summary>
        /// Trims the seven stored registration fields, so none may be null; Aadhaar is always
        /// written empty, and DisableTCS, GSTRegTypeId and GSTValid are always written as 0.
        /// </summary>
        private XElement PrepareRegistrationInfoDataXElement()
        {
            XElement doc = new XElement("RegistrationInfo",
                new XElement("RegistrationInfoData",
                new XAttribute("MenuItemId", _partyMstData.Type.Id),
                new XAttribute("TransId", _partyMstData.Type.Id),
                new XAttribute("MstId", _partyMstData.BaseData.Id),
                new XAttribute("PAN", _partyMstData.RegistrationInfoData.PAN.Trim()),
                new XAttribute("TIN", _partyMstData.RegistrationInfoData.TIN.Trim()),
                new XAttribute("GST", _partyMstData.RegistrationInfoData.GST.Trim()),
                new XAttribute("CST", _partyMstData.RegistrationInfoData.CST.Trim()),
                new XAttribute("LicenceNo", _partyMstData.RegistrationInfoData.LicenceNo.Trim()),
                new XAttribute("CENo", _partyMstData.RegistrationInfoData.CENo.Trim()),
                new XAttribute("CEDivision", _partyMstData.RegistrationInfoData.CEDivision.Trim()),
                new XAttribute("Aadhaar", string.Empty),
                new XAttribute("DisableTCS", 0),
                new XAttribute("GSTRegTypeId", 0),
                new XAttribute("GSTValid", 0)
                ));

            return doc;
        }

        /// <summary>
        /// Numbers rows from 1 and writes every row of TaxesDataSource except the last. With three
        /// rows, RNo 1 and 2 are written and the third is left out; with one row the Taxes element
        /// is empty. Each written row needs TaxClass and TaxRate set.
        /// </summary>
        public XElement PrepareTaxesDataXElement()
        {
            XElement doc = new XElement("Taxes");

            int i = 0;
            foreach (ProductTaxesData data in _partyMstData.TaxesDataSource)
            {
                i = i + 1;
                // The counter is raised before this test, so on the final row it equals Count and
                // that row is skipped.
                if (i < _partyMstData.TaxesDataSource.Count)
                {
                    XElement taxesElements = new XElement("TaxesData",
                     new XAttribute("MenuItemId", _partyMstData.Type.Id),
                     new XAttribute("TransId", _partyMstData.Type.Id),
                     new XAttribute("RNo", i),
                     new XAttribute("MstId", _partyMstData.BaseData.Id),
                     new XAttribute("EffectiveFrom", data.DateAsyyyyMMdd),
                     new XAttribute("TaxClassId", data.TaxClass.Id),
                     new XAttribute("TaxRateId", data.TaxRate.Id)
                      );
                    doc.Add(taxesElements);
                }
            }
            return doc;
        }

        /// <summary>
        /// Same numbering and last-row rule as PrepareTaxesDataXElement. The record id goes into
        /// the UserId attribute and UserRoleId is always 0; each written row needs Branch set.
        /// </summary>
        public XElement PrepareApplicableBranchesDataXElement()
        {
            XElement doc = new XElement("ApplicableBranches");
            int i = 0;
            foreach (AccountsMstApplicableBranchesData data in _partyMstData.ApplicableBranchesDataSource)
            {
                i = i + 1;
                if (i < _partyMstData.ApplicableBranchesDataSource.Count)
                {
                    XElement taxesElements = new XElement("ApplicableBranchesData",
                     new XAttribute("MenuItemId", _partyMstData.Type.Id),
                     new XAttribute("TransId", _partyMstData.Type.Id),
                     new XAttribute("RNo", i),
                     new XAttribute("UserId", _partyMstData.BaseData.Id),
                     new XAttribute("UserRoleId", 0),
                     new XAttribute("BranchId", data.Branch.Id)
                      );
                    doc.Add(taxesElements);
                }
            }
            return doc;
        }
        #endregion

        #region Preper Master Data
        /// <summary>
        /// Copies nine preference members and the record id into a new object. ReferedBy and
        /// DiscStructure are not copied, so they keep the new object's defaults. The lookup members
        /// are shared references, not copies.
        /// </summary>
        public AccountPreferencesData MasterPreferencesDataAddtoList()
        {
            AccountPreferencesData newList = new AccountPreferencesData();
            newList.MstId = _partyMstData.BaseData.Id;
            newList.PriceList = _partyMstData.PreferencesData.PriceList;
            newList.Agent = _partyMstData.PreferencesData.Agent;
            newList.Transporter = _partyMstData.PreferencesData.Transporter;
            newList.Executive = _partyMstData.PreferencesData.Executive;
            newList.CostCentre = _partyMstData.PreferencesData.CostCentre;
            newList.Currency = _partyMstData.PreferencesData.Currency;
            newList.CreditLimit = _partyMstData.PreferencesData.CreditLimit;
            newList.DueDays = _partyMstData.PreferencesData.DueDays;
            newList.LeadDays = _partyMstData.PreferencesData.LeadDays;
            return newList;
        }

        /// <summary>
        /// Builds a trimmed copy of the given address, stamped with the current record's id rather
        /// than data.MstId, so it serves the main or the delivery address alike. Every string field
        /// of data must be non-null; MstState is shared, not copied.
        /// </summary>
        public AccountAddressData MasterAddressDataAddtoList(AccountAddressData data)
        {
            AccountAddressData newList = new AccountAddressData();
            newList.MstId = _partyMstData.BaseData.Id;
            newList.Address1 = data.Address1.Trim();
            newList.Address2 = data.Address2.Trim();
            newList.Address3 = data.Address3.Trim();
            newList.City = data.City.Trim();
            newList.State = data.State.Trim();
            newList.MstState = data.MstState;
            newList.Country = data.Country.Trim();
            newList.PIN = data.PIN.Trim();
            newList.MobileNo = data.MobileNo.Trim();
            newList.AltMobileNo = data.AltMobileNo.Trim();
            newList.OfficeNo = data.OfficeNo.Trim();
            newList.ResidenceNo = data.ResidenceNo.Trim();
            newList.ContactPerson = data.ContactPerson.Trim();
            newList.Email = data.Email.Trim();
            newList.AltEmail = data.AltEmail.Trim();
            return newList;
        }

        /// <summary>
        /// Trimmed copy of the registration fields stamped with the record id; every source field
        /// must be non-null.
        /// </summary>
        public AccountRegistrationInfoData MasterRegistrationInfoDataAddtoList()
        {
            AccountRegistrationInfoData newList = new AccountRegistrationInfoData();
            newList.MstId = _partyMstData.BaseData.Id;
            newList.PAN = _partyMstData.RegistrationInfoData.PAN.Trim();
            newList.TIN = _partyMstData.RegistrationInfoData.TIN.Trim();
            newList.GST = _partyMstData.RegistrationInfoData.GST.Trim();
            newList.CST = _partyMstData.RegistrationInfoData.CST.Trim();
            newList.LicenceNo = _partyMstData.RegistrationInfoData.LicenceNo.Trim();
            newList.CENo = _partyMstData.RegistrationInfoData.CENo.Trim();
            newList.CEDivision = _partyMstData.RegistrationInfoData.CEDivision.Trim();
            return newList;
        }

        /// <summary>
        /// Copies an object back into the record. Unlike MasterPreferencesDataAddtoList it also
        /// writes ReferedBy and DiscStructure, so an object made by that method replaces those two
        /// with whatever defaults it holds.
        /// </summary>
        public void EditMasterPreferencesDataListToControls(AccountPreferencesData list)
        {
            _partyMstData.PreferencesData.MstId = list.MstId;
            _partyMstData.PreferencesData.ReferedBy = list.ReferedBy;
            _partyMstData.PreferencesData.DiscStructure = list.DiscStructure;
            _partyMstData.PreferencesData.CostCentre = list.CostCentre;
            _partyMstData.PreferencesData.Currency = list.Currency;
            _partyMstData.PreferencesData.LeadDays = list.LeadDays;
            _partyMstData.PreferencesData.PriceList = list.PriceList;
            _partyMstData.PreferencesData.Agent = list.Agent;
            _partyMstData.PreferencesData.Transporter = list.Transporter;
            _partyMstData.PreferencesData.Executive = list.Executive;
            _partyMstData.PreferencesData.CreditLimit = list.CreditLimit;
            _partyMstData.PreferencesData.DueDays = list.DueDays;
        }

        /// <summary>
        /// Copies address fields as they are, without trimming, unlike MasterAddressDataAddtoList;
        /// MstId is not copied.
        /// </summary>
        public void EditMasterAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.AddressData.Address1 = data.Address1;
            _partyMstData.AddressData.Address2 = data.Address2;
            _partyMstData.AddressData.Address3 = data.Address3;
            _partyMstData.AddressData.City = data.City;
            _partyMstData.AddressData.State = data.State;
            _partyMstData.AddressData.MstState = data.MstState;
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

        /// <summary>
        /// Same copy as EditMasterAddressDataListToControls, but into DeliveryAddressData.
        /// </summary>
        public void EditMasterDeliveryAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.DeliveryAddressData.Address1 = data.Address1;
            _partyMstData.DeliveryAddressData.Address2 = data.Address2;
            _partyMstData.DeliveryAddressData.Address3 = data.Address3;
            _partyMstData.DeliveryAddressData.City = data.City;
            _partyMstData.DeliveryAddressData.State = data.State;
            _partyMstData.DeliveryAddressData.MstState = data.MstState;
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

        /// <summary>
        /// Trims while copying, so every source string must be non-null; MstId is not copied.
        /// </summary>
        public void EditMasterRegistrationInfoDataListToControls(AccountRegistrationInfoData list)
        {
            _partyMstData.RegistrationInfoData.PAN = list.PAN.Trim();
            _partyMstData.RegistrationInfoData.TIN = list.TIN.Trim();
            _partyMstData.RegistrationInfoData.GST = list.GST.Trim();
            _partyMstData.RegistrationInfoData.CST = list.CST.Trim();
            _partyMstData.RegistrationInfoData.LicenceNo = list.LicenceNo.Trim();
            _partyMstData.RegistrationInfoData.CENo = list.CENo.Trim();
            _partyMstData.RegistrationInfoData.CEDivision = list.CEDivision.Trim();
        }
        #endregion

        /// <summary>
        /// Resets the entered values so the same record can take a new entry: strings become empty,
        /// lookups null and numbers 0. BaseData.Id, Type, ParentId, Inactive, GroupId and ImagePath
        /// are left as they are. The nulled lookups must be assigned again before
        /// EnteredPreferencesDataIsValid, PreparePreferencesDataXElement or
        /// PrepareAddressDataXElement run, since those read their Id.
        /// </summary>
        public void ClearingValues()
        {
            _partyMstData.BaseData.Name = string.Empty;
            _partyMstData.VoucherSeriesText = string.Empty;
            _partyMstData.AssessType = null;

            _partyMstData.BaseData.Code = string.Empty;
            _partyMstData.BaseData.Description = string.Empty;

            _partyMstData.PreferencesData.PriceList = null;
            _partyMstData.PreferencesData.Agent = null;
            _partyMstData.PreferencesData.Transporter = null;
            _partyMstData.PreferencesData.Executive = null;
            _partyMstData.PreferencesData.CostCentre = null;
            _partyMstData.PreferencesData.Currency = null;
            _partyMstData.PreferencesData.CreditLimit = 0;
            _partyMstData.PreferencesData.DueDays = 0;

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
            _partyMstData.DeliveryAddressData.State = string.Empty;
            _partyMstData.DeliveryAddressData.MstState = null;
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

            _partyMstData.PreferencesData.DiscStructure = null;
            _partyMstData.PreferencesData.ReferedBy = null;
            _partyMstData.PreferencesData.LeadDays = 0;

            // Re-seeds one blank row in each source, the same state the constructor leaves, so the
            // Prepare loops write no rows until more are added.
            _partyMstData.TaxesDataSource.Clear();
            _partyMstData.TaxesDataSource.Add(new ProductTaxesData());

            _partyMstData.ApplicableBranchesDataSource.Clear();
            _partyMstData.ApplicableBranchesDataSource.Add(new AccountsMstApplicableBranchesData());
        }

        /// <summary>
        /// True when any preference holds a value: a lookup with Id above 0, or a positive credit
        /// limit, due days or lead days; negative numbers count as not entered. The || chain stops
        /// at the first true, so a null lookup is reached, and throws, only when every check before
        /// it is false.
        /// </summary>
        public bool EnteredPreferencesDataIsValid()
        {
            if (_partyMstData.PreferencesData.PriceList.Id > 0 || _partyMstData.PreferencesData.Agent.Id > 0 || _partyMstData.PreferencesData.Transporter.Id > 0
                   || _partyMstData.PreferencesData.Executive.Id > 0 || _partyMstData.PreferencesData.CreditLimit > 0 || _partyMstData.PreferencesData.DueDays > 0
                   || _partyMstData.PreferencesData.CostCentre.Id > 0 || _partyMstData.PreferencesData.ReferedBy.Id > 0 || _partyMstData.PreferencesData.DiscStructure.Id > 0
                   || _partyMstData.PreferencesData.LeadDays > 0 || _partyMstData.PreferencesData.Currency.Id > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True when any address text is non-blank after trimming or MstState.Id is above 0; an
        /// address with only spaces in City and MstState.Id 0 returns false. It takes the address
        /// as an argument, so it serves the main and delivery addresses alike, and every field plus
        /// MstState must be non-null unless an earlier check is already true.
        /// </summary>
        public bool EnteredAddressDataIsValid(AccountAddressData data)
        {
            if (!string.IsNullOrEmpty(data.Address1.Trim()) || !string.IsNullOrEmpty(data.Address2.Trim()) || !string.IsNullOrEmpty(data.City.Trim())
                       || !string.IsNullOrEmpty(data.PIN.Trim()) || !string.IsNullOrEmpty(data.MobileNo.Trim()) || !string.IsNullOrEmpty(data.AltMobileNo.Trim())
                       || !string.IsNullOrEmpty(data.OfficeNo.Trim()) || !string.IsNullOrEmpty(data.ResidenceNo.Trim()) || !string.IsNullOrEmpty(data.ContactPerson.Trim())
                       || !string.IsNullOrEmpty(data.Email.Trim()) || !string.IsNullOrEmpty(data.AltEmail.Trim()) || !string.IsNullOrEmpty(data.Address3.Trim())
                       || !string.IsNullOrEmpty(data.State.Trim()) || !string.IsNullOrEmpty(data.Country.Trim()) || data.MstState.Id > 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// True when any of the seven registration fields is non-blank after trimming; each field
        /// must be non-null unless an earlier one is already non-blank.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid()
        {
            if (!string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.PAN.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.TIN.Trim())
                || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.GST.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CST.Trim())
                || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.LicenceNo.Trim()) || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CENo.Trim())
                || !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CEDivision.Trim()))
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #region Sort_Comparers
        /// <summary>
        /// Orders type entries by Name with String.Compare, which is culture-sensitive and
        /// case-sensitive and places a null name before any string.
        /// </summary>
        private class Type_SortByName : IComparer<MstTypeAccountsData>
        {
            public int Compare(MstTypeAccountsData x, MstTypeAccountsData y)
            {
                return String.Compare(x.Name, y.Name);
            }
        }

        #endregion
    }
}
