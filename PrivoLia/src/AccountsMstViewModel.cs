/*
 * Holds one account master record being edited in `_partyMstData`, together with lookup lists
 * loaded once at construction for its pickers. It turns that record into nested XML for saving and
 * copies its preferences, address and registration sections to and from standalone records. The
 * `Entered…IsValid` checks report whether an optional section holds any entry.
 * `PrepareAccountMstDataXElement` takes such results as flags and nests only the flagged sections,
 * while the taxes and branches rows are always added. Every method reads or writes the same
 * `_partyMstData`, and `ClearingValues` resets it for a new entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AccountsMstViewModel
    {
        /// <summary>
        /// The single record every method reads and writes; it is public, so callers and the view
        /// edit it directly rather than through copies kept here.
        /// </summary>
        public PartyMstData _partyMstData;

        /// <summary>
        /// Supplies the lookup lists and the master XML element; the constructor assigns it before
        /// any list that depends on it is loaded.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// The blank tax row seeded by the constructor; `ClearingValues` clears the collection and
        /// adds a different new instance, so after a reset this field is no longer in
        /// `TaxesDataSource`.
        /// </summary>
        private ProductTaxesData _taxesData;

        /// <summary>
        /// Created empty in the constructor and not filled anywhere in this class.
        /// </summary>
        public List<PartyMstData> PartyList;

        public List<CommonMstData> AccountList;
        /// <summary>
        /// Created empty in the constructor and not filled anywhere in this class.
        /// </summary>
        public List<MstType> GroupList;
        /// <summary>
        /// Account types drawn from the `MstTypeId` enum, sorted by display name; see
        /// `GetTypeList`.
        /// </summary>
        public List<MstTypeAccountsData> TypeList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> ExecutiveList;

        /// <summary>
        /// Tax-related lookups, filled from `ListHelper` by master type in the constructor.
        /// </summary>
        public List<CommonMstData> TDSNatureList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRateList;

        public List<CommonMstData> BranchList;
        public List<CommonMstData> CostCentreList;
        public List<CommonMstData> ReferedByCustomersList;
        public List<CommonMstData> DiscStructueList;
        public List<CommonMstData> CurrencyList;

        /// <summary>
        /// Builds the record first, because the tax and branch seeding below adds rows to its
        /// collections, and creates `lh` before any list that calls it.
        /// </summary>
        public AccountsMstViewModel()
        {
            _partyMstData = new PartyMstData();

            lh = new ListHelper();

            GroupList = new List<MstType>();
            // Needs no database call; it is built only from the enum and the accounts-with-bank-OD
            // group.
            TypeList = GetTypeList();
            
            _taxesData = new ProductTaxesData();
            // Seeds one blank row in each grid collection; the XML builders skip the last row of
            // each collection, so these blank rows are never serialized.
            _partyMstData.TaxesDataSource.Add(_taxesData);
            _partyMstData.ApplicableBranchesDataSource.Add(new AccountsMstApplicableBranchesData());

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);

            TDSNatureList = lh.GetCommonMstDataList(MstTypeId.TDSNatures);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClasses);
            TaxRateList = lh.GetCommonMstDataList(MstTypeId.TaxRates);

            // Must run after `lh` is assigned, since `GetBranchesList` reads branch party records
            // through it.
            BranchList = GetBranchesList();
            // Accounts for the account selection pickers, loaded from the database using the
            // accounts group of `MstTypeGroup`.
            AccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Masters);
            CostCentreList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            // Referred-by choices come from customer party records, reduced to their `BaseData` so
            // they share the `CommonMstData` shape of the other lookups.
            ReferedByCustomersList = lh.GetTop50PartyMstDataList(MstTypeId.CustomerAccounts).Select(x => x.BaseData).ToList();
            DiscStructueList = lh.GetCommonMstDataList(MstTypeId.DiscStructure);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.CompanyCurrency);

            PartyList = new List<PartyMstData>();
        }

        //================ From Login data List ======================== //

        public List<MstTypeAccountsData> GetTypeList()
        {
            // Walks every `MstTypeId` value and keeps those whose integer value is in
            // `AccountsWithBankODGroup`; each kept value becomes an entry carrying its enum
            // description as the name.
            List<MstTypeAccountsData> list = new List<MstTypeAccountsData>();

            foreach (MstTypeId id in Enum.GetValues(typeof(MstTypeId)))
            {
                int TypeId = Convert.ToInt32(id);

                // A new `MstTypeGroup` is created on each pass, so the group membership is rebuilt
                // for every enum value checked.
                if (new MstTypeGroup().AccountsWithBankODGroup.Contains(TypeId))
                {
                    // The display name comes from the enum member's description through
                    // `LoginUserSession`, not from the member name itself.
                    MstTypeAccountsData mstType = new MstTypeAccountsData(TypeId, LoginUserSession.GetEnumDescription(id));
                    list.Add(mstType);
                }
            }

            // Sorting happens after filtering, so the list order follows display names rather than
            // enum values.
            Type_SortByName sortByName = new Type_SortByName();
            list.Sort(sortByName);

            return list;
        }

        /// <summary>
        /// Orders account types by `Name` for `GetTypeList`.
        /// </summary>
        class Type_SortByName : IComparer<MstTypeAccountsData>
        {
            public int Compare(MstTypeAccountsData x, MstTypeAccountsData y)
            {
                // `string.Compare` with two strings is culture-sensitive and case-aware, and it
                // ranks a null name before any non-null name.
                return string.Compare(x.Name, y.Name);
            }
        }

        /// <summary>
        /// Reads the session's cached master list instead of the database, keeping price lists
        /// whose `Inactive` is not 1 and whose `GroupId` is not 1; the three methods below apply
        /// the same filter to other master types.
        /// </summary>
        private List<CommonMstData> GetPriceListList()
        {
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.PriceLists)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }

        private List<CommonMstData> GetAgentList()
        {
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Agents)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }

        private List<CommonMstData> GetTransporterList()
        {
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Transporters)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }

        private List<CommonMstData> GetExecutiveList()
        {
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }

        //================ From Database ======================== //

        public List<CommonMstData> GetBranchesList()
        {

            // The empty list created here is replaced by the projection below, which keeps only
            // each branch party's `BaseData`.
            List<CommonMstData> dataList = new List<CommonMstData>();
            List<PartyMstData> partyDataList = lh.GetTop50PartyMstDataList(MstTypeId.Branches);
            dataList = partyDataList.Select(x => x.BaseData).ToList();
            return dataList;
        }

        /// <summary>
        /// Builds the save document: the element from `lh.GetMasterDataXElement` is wrapped in a
        /// `Mst` root, and the section elements are appended to it. The four flags decide whether
        /// preferences, address, delivery address and registration info are included; taxes and
        /// applicable branches are always appended, even when empty.
        /// </summary>
        public XElement PrepareAccountMstDataXElement(bool preferencesDataIsValid, bool addressDataIsValid, bool deliveryAddressDataIsValid, bool registrationInfoDataIsValid)
        {
            XElement Mst = new XElement("Mst");

            //Mst Data

            _partyMstData.BaseData.TypeId = _partyMstData.Type.Id;
            // `BaseData.TypeId` was just overwritten with the selected `Type.Id`, so the master
            // element and the customer-photo check further down both see the chosen type.
            XElement mstData = lh.GetMasterDataXElement(_partyMstData.BaseData);

            //VoucherSeriesText Data

            if (!(string.IsNullOrEmpty(_partyMstData.VoucherSeriesText.Trim())))
            {
                // The earlier emptiness check trims, so whitespace-only text adds no element;
                // `VoucherSeriesText` must be non-null there, because `Trim` runs before the
                // check.
                XElement voucherSeriesTextData = PrepareVoucherSeriesTextDataXElement();
                mstData.Add(voucherSeriesTextData);
            }

            // Each optional section is built only when its flag is true, so a section whose fields
            // would be dereferenced while unset is not touched when the caller passes false.
            if (preferencesDataIsValid)
            {
                XElement preferencesData = PreparePreferencesDataXElement();
                mstData.Add(preferencesData);
            }

            if (addressDataIsValid)
            {
                XElement addressData = PrepareAddressDataXElement();
                mstData.Add(addressData);
            }

            if (deliveryAddressDataIsValid)
            {
                XElement deliveryAddressData = PrepareDeliveryAddressDataXElement();
                mstData.Add(deliveryAddressData);
            }

            if (registrationInfoDataIsValid)
            {
                XElement registrationInfoData = PrepareRegistrationInfoDataXElement();
                mstData.Add(registrationInfoData);
            }

            // Always present, possibly with no children, because `PrepareTaxesDataXElement` leaves
            // out the trailing row.
            XElement taxesData = PrepareTaxesDataXElement();
            mstData.Add(taxesData);

            XElement applicableBranchesData = PrepareApplicableBranchesDataXElement();
            mstData.Add(applicableBranchesData);

            // Photos are written only for customer accounts with a non-empty image path; the
            // `TypeId` compared here is the value copied from `Type.Id` above.
            if (!string.IsNullOrEmpty(_partyMstData.ImagePath) && _partyMstData.BaseData.TypeId == Convert.ToInt32(MstTypeId.CustomerAccounts))
            {
                XElement photoData = PreparePhotoDataXElement();
                mstData.Add(photoData);
            }

            // All sections hang under the master element, and only that element goes into `Mst`.
            Mst.Add(mstData);

            return Mst;
        }

        /// <summary>
        /// Returns an empty `Photo` element when no image path is set; otherwise it adds one
        /// `PhotoData` child with a fixed `TransId` of 1 and an empty `Photo` attribute.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string ImagePath = string.Empty;
            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_partyMstData.ImagePath))
            {
                string an = AppDomain.CurrentDomain.BaseDirectory;
                // Cuts the application base directory off by character count, without comparing
                // the prefix. For example, with a base directory of `C:\App\` (7 characters) and a
                // path of `C:\App\Images\p.jpg`, the result is `Images\p.jpg`; a path shorter than
                // the base directory makes `Remove` throw.
                ImagePath = _partyMstData.ImagePath.Remove(0, an.Length);

                // `MenuItemId` carries the account type id and `MstId` the record id, so the
                // stored photo row is keyed to this master.
                XElement photoData = new XElement("PhotoData",
                    new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                    new XAttribute("TransId", 1),
                    new XAttribute("MstId", _partyMstData.BaseData.Id),
                    new XAttribute("PhotoPath", ImagePath),
                    new XAttribute("Photo", ""));
                    photo.Add(photoData);
            }

            return photo;
        }

        /// <summary>
        /// Builds a `MstData` element straight from the record without going through `ListHelper`,
        /// trimming `Name`, `Code`, `Description` and `VoucherSeriesText`; each of those must be
        /// non-null. `TypeId` is taken from `Type.Id`.
        /// </summary>
        public XElement PrepareMasterDataXElement()
        {
            XElement mstData = new XElement("MstData",
                 new XAttribute("MstId", _partyMstData.BaseData.Id),
                 new XAttribute("Name", _partyMstData.BaseData.Name.Trim()),
                 new XAttribute("TypeId", _partyMstData.Type.Id),
                 new XAttribute("ParentId", _partyMstData.BaseData.ParentId),
                 new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText.Trim()),
                 new XAttribute("Code", _partyMstData.BaseData.Code.Trim()),
                 new XAttribute("Description", _partyMstData.BaseData.Description.Trim()),
                 new XAttribute("Inactive", _partyMstData.BaseData.Inactive),
                 new XAttribute("GroupId", _partyMstData.BaseData.GroupId));
            return mstData;
        }

        /// <summary>
        /// Writes the voucher series text untrimmed, with both `MenuItemId` and `TransId` set to
        /// the type id.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement()
        {
            XElement VoucherSeriesText = new XElement("VoucherSeriesText",
                                         new XElement("VoucherSeriesTextData",
                                         new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                         new XAttribute("TransId", _partyMstData.Type.Id),
                                         new XAttribute("MstId", _partyMstData.BaseData.Id),
                                         new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText)));
            return VoucherSeriesText;
        }

        /// <summary>
        /// `TransId` comes from `BaseData.TypeId` here rather than `Type.Id`; the two match only
        /// after `PrepareAccountMstDataXElement` has copied one into the other. `AssessType` must
        /// be set, and `ClearingValues` leaves it null.
        /// </summary>
        private XElement PrepareAssessTypeDataXElement()
        {
            XElement AssessType = new XElement("AssessType",
                                         new XElement("AssessTypeData",
                                         new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                         new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                         new XAttribute("MstId", _partyMstData.BaseData.Id),
                                         new XAttribute("AssessTypeId", _partyMstData.AssessType.Id)));
            return AssessType;
        }

        private XElement PreparePreferencesDataXElement()
        {
            // Reuses a shared preferences layout: `SalesUnitId` carries the referred-by id and
            // `PurchaseUnitId` carries the discount structure id, while the sales, purchase,
            // quantity, rate and MRP slots are written as 0. Every lookup it reads (price list,
            // agent, transporter, executive, referred-by, discount structure, currency) must be
            // non-null, because `.Id` is read from each.
            XElement Preferences = new XElement("Preferences",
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
            return Preferences;
        }

        /// <summary>
        /// Writes every address field trimmed; each string must be non-null, and `ClearingValues`
        /// keeps that true by resetting them to empty rather than null.
        /// </summary>
        private XElement PrepareAddressDataXElement()
        {
            XElement Address = new XElement("Address",
                                         new XElement("AddressData",
                                         new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                         new XAttribute("TransId", _partyMstData.Type.Id),
                                         new XAttribute("MstId", _partyMstData.BaseData.Id),
                                         new XAttribute("Address1", _partyMstData.AddressData.Address1.Trim()),
                                         new XAttribute("Address2", _partyMstData.AddressData.Address2.Trim()),
                                         new XAttribute("Address3", _partyMstData.AddressData.Address3.Trim()),
                                         new XAttribute("City", _partyMstData.AddressData.City.Trim()),
                                         new XAttribute("State", _partyMstData.AddressData.State.Trim()),
                                         new XAttribute("Country", _partyMstData.AddressData.Country.Trim()),
                                         new XAttribute("PIN", _partyMstData.AddressData.PIN.Trim()),
                                         new XAttribute("MobileNo", _partyMstData.AddressData.MobileNo.Trim()),
                                         new XAttribute("AltMobileNo", _partyMstData.AddressData.AltMobileNo.Trim()),
                                         new XAttribute("OfficeNo", _partyMstData.AddressData.OfficeNo.Trim()),
                                         new XAttribute("ResidenceNo", _partyMstData.AddressData.ResidenceNo.Trim()),
                                         new XAttribute("ContactPerson", _partyMstData.AddressData.ContactPerson.Trim()),
                                         new XAttribute("Email", _partyMstData.AddressData.Email.Trim()),
                                         new XAttribute("AltEmail", _partyMstData.AddressData.AltEmail.Trim())));
            return Address;
        }

        /// <summary>
        /// Same layout as the main address, but it reads `DeliveryAddressData` and uses
        /// `DeliveryAddress` element names, so the saved rows can be told apart.
        /// </summary>
        private XElement PrepareDeliveryAddressDataXElement()
        {
            XElement deliveryAddress = new XElement("DeliveryAddress",
                                         new XElement("DeliveryAddressData",
                                         new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                         new XAttribute("TransId", _partyMstData.Type.Id),
                                         new XAttribute("MstId", _partyMstData.BaseData.Id),
                                         new XAttribute("Address1", _partyMstData.DeliveryAddressData.Address1.Trim()),
                                         new XAttribute("Address2", _partyMstData.DeliveryAddressData.Address2.Trim()),
                                         new XAttribute("Address3", _partyMstData.DeliveryAddressData.Address3.Trim()),
                                         new XAttribute("City", _partyMstData.DeliveryAddressData.City.Trim()),
                                         new XAttribute("State", _partyMstData.DeliveryAddressData.State.Trim()),
                                         new XAttribute("Country", _partyMstData.DeliveryAddressData.Country.Trim()),
                                         new XAttribute("PIN", _partyMstData.DeliveryAddressData.PIN.Trim()),
                                         new XAttribute("MobileNo", _partyMstData.DeliveryAddressData.MobileNo.Trim()),
                                         new XAttribute("AltMobileNo", _partyMstData.DeliveryAddressData.AltMobileNo.Trim()),
                                         new XAttribute("OfficeNo", _partyMstData.DeliveryAddressData.OfficeNo.Trim()),
                                         new XAttribute("ResidenceNo", _partyMstData.DeliveryAddressData.ResidenceNo.Trim()),
                                         new XAttribute("ContactPerson", _partyMstData.DeliveryAddressData.ContactPerson.Trim()),
                                         new XAttribute("Email", _partyMstData.DeliveryAddressData.Email.Trim()),
                                         new XAttribute("AltEmail", _partyMstData.DeliveryAddressData.AltEmail.Trim())));
            return deliveryAddress;
        }

        /// <summary>
        /// Writes the seven registration fields trimmed; all of them must be non-null.
        /// </summary>
        private XElement PrepareRegistrationInfoDataXElement()
        {
            XElement RegistrationInfo = new XElement("RegistrationInfo",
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
                                         new XAttribute("CEDivision", _partyMstData.RegistrationInfoData.CEDivision.Trim())
                                        ));
            return RegistrationInfo;
        }

        /// <summary>
        /// Numbers the rows from 1 and writes every row except the last one. Worked example: with
        /// three rows, `i` becomes 1, 2 and 3; only 1 and 2 pass `i &lt; 3`, so RNo 1 and 2 are
        /// written. With just the single seeded row, no `TaxesData` child is written.
        /// </summary>
        public XElement PrepareTaxesDataXElement()
        {
            XElement Taxes = new XElement("Taxes");

            int i = 0;

            foreach (var item in _partyMstData.TaxesDataSource)
            {
                i = i + 1;

                if (i < _partyMstData.TaxesDataSource.Count())
                {

                    // `EffectiveFrom` uses the row's `DateAsyyyyMMdd` value, and the class and
                    // rate are written as ids only, so each row needs both selected.
                    XElement TaxesData = new XElement("TaxesData",
                                              new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                              new XAttribute("TransId", _partyMstData.Type.Id),
                                              new XAttribute("RNo", i),
                                              new XAttribute("MstId", _partyMstData.BaseData.Id),
                                              new XAttribute("EffectiveFrom", item.DateAsyyyyMMdd),
                                              new XAttribute("TaxClassId", item.TaxClass.Id),
                                              new XAttribute("TaxRateId", item.TaxRate.Id));

                    Taxes.Add(TaxesData);
                }
            }

            return Taxes;
        }

        /// <summary>
        /// Follows the same counting as the taxes builder: the final entry of
        /// `ApplicableBranchesDataSource` is skipped, and the rest get RNo 1 upward.
        /// </summary>
        public XElement PrepareApplicableBranchesDataXElement()
        {
            XElement ApplicableBranches = new XElement("ApplicableBranches");

            int i = 0;

            foreach (var item in _partyMstData.ApplicableBranchesDataSource)
            {
                i = i + 1;

                if (i < _partyMstData.ApplicableBranchesDataSource.Count())
                {

                    // The record id is written under the `UserId` attribute and `UserRoleId` is
                    // fixed at 0; only the branch id comes from the row.
                    XElement ApplicableBranchesData = new XElement("ApplicableBranchesData",
                                              new XAttribute("MenuItemId", _partyMstData.Type.Id),
                                              new XAttribute("TransId", _partyMstData.Type.Id),
                                              new XAttribute("RNo", i),
                                              new XAttribute("UserId", _partyMstData.BaseData.Id),
                                              new XAttribute("UserRoleId", 0),
                                              new XAttribute("BranchId", item.Branch.Id));

                    ApplicableBranches.Add(ApplicableBranchesData);
                }
            }

            return ApplicableBranches;
        }

        /// <summary>
        /// Copies the preferences into a new record keyed by the current MstId, including ReferedBy
        /// and DiscStructure, which the reverse method below restores.
        /// </summary>
        public AccountPreferencesData MasterPreferencesDataAddtoList()
        {
            AccountPreferencesData mstPreferences = new AccountPreferencesData()
            {
                MstId = _partyMstData.BaseData.Id,
                PriceList = _partyMstData.PreferencesData.PriceList,
                Agent = _partyMstData.PreferencesData.Agent,
                Transporter = _partyMstData.PreferencesData.Transporter,
                Executive = _partyMstData.PreferencesData.Executive,
                ReferedBy = _partyMstData.PreferencesData.ReferedBy,
                DiscStructure = _partyMstData.PreferencesData.DiscStructure,
                CostCentre = _partyMstData.PreferencesData.CostCentre,
                Currency = _partyMstData.PreferencesData.Currency,
                CreditLimit = _partyMstData.PreferencesData.CreditLimit,
                DueDays = _partyMstData.PreferencesData.DueDays,
                LeadDays = _partyMstData.PreferencesData.LeadDays
            };
            return mstPreferences;
        }

        /// <summary>
        /// Copies from the passed record, not from `_partyMstData`, trimming every field and
        /// stamping the current record's id as `MstId`; the same method can therefore build either
        /// the main or the delivery address entry.
        /// </summary>
        public AccountAddressData MasterAddressDataAddtoList(AccountAddressData data)
        {
            AccountAddressData mstAddress = new AccountAddressData()
            {
                MstId = _partyMstData.BaseData.Id,
                Address1 = data.Address1.Trim(),
                Address2 = data.Address2.Trim(),
                Address3 = data.Address3.Trim(),
                City = data.City.Trim(),
                State = data.State.Trim(),
                Country = data.Country.Trim(),
                PIN = data.PIN.Trim(),
                MobileNo = data.MobileNo.Trim(),
                AltMobileNo = data.AltMobileNo.Trim(),
                OfficeNo = data.OfficeNo.Trim(),
                ResidenceNo = data.ResidenceNo.Trim(),
                ContactPerson = data.ContactPerson.Trim(),
                Email = data.Email.Trim(),
                AltEmail = data.AltEmail.Trim()
            };
            return mstAddress;
        }

        /// <summary>
        /// Takes a trimmed snapshot of the registration fields, keyed by the current record's id.
        /// </summary>
        public AccountRegistrationInfoData MasterRegistrationInfoDataAddtoList()
        {
            AccountRegistrationInfoData mstRegistrationInfo = new AccountRegistrationInfoData()
            {
                MstId = _partyMstData.BaseData.Id,
                PAN = _partyMstData.RegistrationInfoData.PAN.Trim(),
                TIN = _partyMstData.RegistrationInfoData.TIN.Trim(),
                GST = _partyMstData.RegistrationInfoData.GST.Trim(),
                CST = _partyMstData.RegistrationInfoData.CST.Trim(),
                LicenceNo = _partyMstData.RegistrationInfoData.LicenceNo.Trim(),
                CENo = _partyMstData.RegistrationInfoData.CENo.Trim(),
                CEDivision = _partyMstData.RegistrationInfoData.CEDivision.Trim()
            };
            return mstRegistrationInfo;
        }

        /// <summary>
        /// Restores saved preferences into the edited record, including its `MstId`, so that later
        /// section XML and snapshots refer back to that record.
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
        /// Copies the address values back as they are, with no trimming, and leaves
        /// `AddressData.MstId` unchanged.
        /// </summary>
        public void EditMasterAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.AddressData.Address1 = data.Address1;
            _partyMstData.AddressData.Address2 = data.Address2;
            _partyMstData.AddressData.Address3 = data.Address3;
            _partyMstData.AddressData.City = data.City;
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

        /// <summary>
        /// Same copy as the main address, but it targets `DeliveryAddressData`.
        /// </summary>
        public void EditMasterDeliveryAddressDataListToControls(AccountAddressData data)
        {
            _partyMstData.DeliveryAddressData.Address1 = data.Address1;
            _partyMstData.DeliveryAddressData.Address2 = data.Address2;
            _partyMstData.DeliveryAddressData.Address3 = data.Address3;
            _partyMstData.DeliveryAddressData.City = data.City;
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

        /// <summary>
        /// Unlike the address restores, this one trims each value on the way in; every source field
        /// must be non-null.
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

        /// <summary>
        /// Resets the editable fields for a fresh entry. `BaseData.Id`, `Type`, `ParentId`,
        /// `Inactive`, `GroupId` and `ImagePath` are left as they were.
        /// </summary>
        public void ClearingValues()
        {
            _partyMstData.BaseData.Name = string.Empty;
            _partyMstData.VoucherSeriesText = string.Empty;
            // After this reset the lookup selections and `AssessType` are null, so
            // `EnteredPreferencesDataIsValid`, `PreparePreferencesDataXElement` and
            // `PrepareAssessTypeDataXElement` need them reassigned before use. Text fields become
            // empty strings instead, so the trimming builders still work.
            _partyMstData.AssessType = null;
            _partyMstData.BaseData.Code = string.Empty;
            _partyMstData.BaseData.Description = string.Empty;

            _partyMstData.PreferencesData.PriceList = null;
            _partyMstData.PreferencesData.Agent = null;
            _partyMstData.PreferencesData.Transporter = null;
            _partyMstData.PreferencesData.Executive = null;

            _partyMstData.PreferencesData.CostCentre = null;
            _partyMstData.PreferencesData.Currency = null;
            _partyMstData.PreferencesData.CreditLimit = 0.0M;
            _partyMstData.PreferencesData.DueDays = 0;

            _partyMstData.AddressData.Address1 = string.Empty;
            _partyMstData.AddressData.Address2 = string.Empty;
            _partyMstData.AddressData.Address3 = string.Empty;
            _partyMstData.AddressData.City = string.Empty;
            _partyMstData.AddressData.State = string.Empty;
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

            // Puts back exactly one blank trailing row in each grid collection, matching the
            // constructor's state; that row is the one the XML builders skip.
            _partyMstData.TaxesDataSource.Clear();
            _partyMstData.TaxesDataSource.Add(new ProductTaxesData());

            _partyMstData.ApplicableBranchesDataSource.Clear();
            _partyMstData.ApplicableBranchesDataSource.Add(new AccountsMstApplicableBranchesData());

        }

        /// <summary>
        /// Returns true as soon as any preference has a positive id or amount; zero and negative
        /// values count as not entered. Example: all ids 0, `CreditLimit` 0 and `DueDays` 5 gives
        /// true.
        /// </summary>
        public bool EnteredPreferencesDataIsValid()
        {
            // `||` stops at the first true term, so the lookups after it are not read; every
            // lookup reached before that point must be non-null, or reading `.Id` throws.
            if
                (
                 _partyMstData.PreferencesData.PriceList.Id > 0 ||
                 _partyMstData.PreferencesData.Agent.Id > 0 ||
                 _partyMstData.PreferencesData.Transporter.Id > 0 ||
                 _partyMstData.PreferencesData.Executive.Id > 0 ||

                 _partyMstData.PreferencesData.CreditLimit > 0 ||
                 _partyMstData.PreferencesData.DueDays > 0 ||

                 _partyMstData.PreferencesData.CostCentre.Id > 0 ||
                 _partyMstData.PreferencesData.ReferedBy.Id > 0 ||
                 _partyMstData.PreferencesData.DiscStructure.Id > 0 ||

                 _partyMstData.PreferencesData.LeadDays > 0 ||
                 _partyMstData.PreferencesData.Currency.Id > 0
                )
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks the passed record rather than `_partyMstData`, so it serves both the address and
        /// the delivery address. A field counts as entered only if something remains after
        /// trimming; for example, a `City` of three spaces with all else empty returns false.
        /// </summary>
        public bool EnteredAddressDataIsValid(AccountAddressData data)
        {
            if
            (
             !string.IsNullOrEmpty(data.Address1.Trim()) ||
             !string.IsNullOrEmpty(data.Address2.Trim()) ||
             !string.IsNullOrEmpty(data.City.Trim()) ||
             !string.IsNullOrEmpty(data.PIN.Trim()) ||

             !string.IsNullOrEmpty(data.MobileNo.Trim()) ||
             !string.IsNullOrEmpty(data.AltMobileNo.Trim()) ||

             !string.IsNullOrEmpty(data.OfficeNo.Trim()) ||
             !string.IsNullOrEmpty(data.ResidenceNo.Trim()) ||
             !string.IsNullOrEmpty(data.ContactPerson.Trim()) ||

             !string.IsNullOrEmpty(data.Email.Trim()) ||
             !string.IsNullOrEmpty(data.AltEmail.Trim()) ||

             !string.IsNullOrEmpty(data.Address3.Trim()) ||
             !string.IsNullOrEmpty(data.State.Trim()) ||
             !string.IsNullOrEmpty(data.Country.Trim())
            )
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True if any registration field is non-blank after trimming; all seven fields must be
        /// non-null, since `Trim` is called on each field that gets evaluated.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid()
        {
            if
            (
             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.PAN.Trim()) ||
             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.TIN.Trim()) ||

             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.GST.Trim()) ||
             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CST.Trim()) ||

             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.LicenceNo.Trim()) ||
             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CENo.Trim()) ||
             !string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CEDivision.Trim())
            )
            {
                return true;
            }
            else
                return false;
        }
    }
}
