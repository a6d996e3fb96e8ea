/*
 * Keeps one editable master record in a shared PartyMstData object, fills the lookup lists its
 * fields are chosen from, and turns the record into a tree of XElements under a "Mst" root.
 * PrepareCustomerAccountMstDataXElement takes one boolean per optional section and calls the
 * section builders in a fixed order. The Entered...IsValid and ...BodyValidation methods can
 * compute those booleans from the same record. Most section builders read _partyMstData directly
 * and stamp each element with BaseData.TypeId as both MenuItemId and TransId and with BaseData.Id
 * as MstId. The ...AddtoList methods copy sections out into standalone Account...Data objects with
 * trimmed text, and the EditMaster...ListToControls methods copy such objects back into the
 * record. ClearingValues resets the record for a new entry, including the single empty row that
 * the pay-mode and commission sources start with, since builders and validators skip the last row.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Methods read and write _partyMstData in place rather than taking the record as an argument,
    /// so one instance serves one record at a time, and reusing it for another record depends on
    /// ClearingValues.
    /// </summary>
    public class BranchesViewModel
    {
        #region Class_Level_Variables
        /// <summary>
        /// Public, so callers fill its sections directly; nearly every builder, validator, copy and
        /// clear method in this class reads or writes this one object.
        /// </summary>
        public PartyMstData _partyMstData;
        /// <summary>
        /// Used by the constructor to load the lookup lists and by
        /// PrepareCustomerAccountMstDataXElement to build the base PageOneData element from
        /// BaseData.
        /// </summary>
        ListHelper lh;
        #endregion Class_Level_Variables
        #region Lists
        /// <summary>
        /// The constructor sets GroupList to an empty list and does not load it, unlike the lists
        /// filled through lh.
        /// </summary>
        public List<MstType> GroupList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> BranchZoneList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> PurchaseAccountList;
        /// <summary>
        /// AccountsList, PayModesList and CustomerGroupList are created empty at declaration; the
        /// constructor then replaces PayModesList with the list loaded from lh.
        /// </summary>
        public List<CommonMstData> AccountsList = new List<CommonMstData>();
        public List<CommonMstData> PayModesList = new List<CommonMstData>();
        public List<MstType> CustomerGroupList = new List<MstType>();
        public List<CommonMstData> PartySuplyrsList;
        #endregion Lists
        /// <summary>
        /// These are the first rows the constructor places in the two data sources. ClearingValues
        /// empties the sources and adds new row objects, so after a clear these fields no longer
        /// refer to any row in them.
        /// </summary>
        PayModesData _payModesData;
        CommissionsData _commissionsData;
        #region Constructor
        /// <summary>
        /// _partyMstData has to exist before the next steps, because they add rows to its
        /// PayModesDataSource and CommissionsDataSource. All lookup lists are loaded here, one lh
        /// call per list, each time an instance is built.
        /// </summary>
        public BranchesViewModel()
        {
            _partyMstData = new PartyMstData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
            _payModesData = new PayModesData();
            // Seeds the source with one empty row; while it stays the last row it is left out of
            // the PayMode XML and of PayModesBodyValidation.
            _partyMstData.PayModesDataSource.Add(_payModesData);
            _commissionsData = new CommissionsData();
            // Same seeding for commissions, so PrepareCommissionDataXElement and
            // CommissionBodyValidation skip this row while it is last.
            _partyMstData.CommissionsDataSource.Add(_commissionsData);
            // Each list comes from lh keyed by a MstTypeId constant; the lists are filled once
            // here and this class does not refresh them.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.CpyGeneral12);
            AgentList = lh.GetCommonMstDataList(MstTypeId.MstAccountAgent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.MstAccountTransporter);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.CpyGeneral13);
            GenderList = lh.GetCommonMstDataList(MstTypeId.AccGeneralInfo1);
            BranchZoneList = lh.GetCommonMstDataList(MstTypeId.MstBranchZone);
            PayModesList = lh.GetCommonMstDataList(MstTypeId.CpyGeneral79);
            // The sales and purchase account lists come through a different lh call,
            // GetTop50MastersFromDataBase with MasterType.StockRegister, unlike the lists above.
            SalesAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.MstSalesAccount2, MasterType.StockRegister);
            PurchaseAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.MstPurchaseAccount2, MasterType.StockRegister);
        }
        #endregion Constructor
        #region Methods_For_Preparing_XElements_For_JSON_Serialization
        /// <summary>
        /// Builds the whole record as a "Mst" element holding one PageOneData child. Sections are
        /// appended in a fixed order: voucher series text, assess type, branch zone, MRP flag,
        /// preferences, address, delivery address, registration, bank, branch id, pay modes,
        /// commissions. The seven flags come from the caller and are not checked again here.
        /// Example: all flags false, AssessType.Id 0, VoucherSeriesText of only spaces and GroupId
        /// 3 leave PageOneData with just the BranchZone and ConsiderforMRP sections appended.
        /// </summary>
        public XElement PrepareCustomerAccountMstDataXElement(bool preferencesDataIsValid, bool addressDataIsValid,
                                                        bool registrationInfoDataIsValid, bool deliveryAddressDataIsValid, bool bankInfoDataIsValid, bool payModeValid, bool commissionValid)
        {
            XElement root = new XElement("Mst");
            // PageOneData is built by lh from BaseData, and each section below is added as its
            // child, so the order of these calls is the order of children in the output.
            XElement PageOneData = lh.GetMasterDataXElement(_partyMstData.BaseData);
            // Trimming first means text of only spaces counts as empty and adds no section;
            // VoucherSeriesText must not be null, or Trim throws.
            if (!string.IsNullOrEmpty(_partyMstData.VoucherSeriesText.Trim()))
            {
                XElement _VoucherSeriesTextData = PrepareVoucherSeriesTextDataXElement();
                PageOneData.Add(_VoucherSeriesTextData);
            }
            // An assess type is written only when its Id is positive. AssessType itself must be
            // set, because its Id is read even when no section results.
            if (_partyMstData.AssessType.Id > 0)
            {
                XElement _AssessTypeData = PrepareAssessTypeDataXElement();
                PageOneData.Add(_AssessTypeData);
            }
            // Branch zone and the MRP flag are appended with no condition, so PageOneData always
            // has these two sections and BranchZone must be non-null here.
            XElement _BranchZonesData = PrepareBranchZonesDataXElement();
            PageOneData.Add(_BranchZonesData);
            XElement _ConsiderforMRPData = PrepareConsiderforMRPDataXElement();
            PageOneData.Add(_ConsiderforMRPData);
            // Each flag adds its section when true; a false flag leaves the section out entirely
            // rather than writing an empty one.
            if (preferencesDataIsValid)
            {
                XElement _PreferencesData = PreparePreferencesDataXElement();
                PageOneData.Add(_PreferencesData);
            }
            if (addressDataIsValid)
            {
                XElement _AddressData = PrepareAddressDataXElement();
                PageOneData.Add(_AddressData);
            }
            if (deliveryAddressDataIsValid)
            {
                XElement _DeliveryAddressData = PrepareDeliveryAddressDataXElement();
                PageOneData.Add(_DeliveryAddressData);
            }
            if (registrationInfoDataIsValid)
            {
                XElement _RegistrationInfoData = PrepareRegistrationInfoDataXElement();
                PageOneData.Add(_RegistrationInfoData);
            }
            if (bankInfoDataIsValid)
            {
                XElement _BankInfoData = PrepareBankInfoDataXElement();
                PageOneData.Add(_BankInfoData);
            }
           
            // The MstBranchId section is added only when BaseData.GroupId is 0; any other group
            // value leaves it out.
            if (_partyMstData.BaseData.GroupId == 0)
            {
                XElement _MstBranchIdData = GetMstBranchIdXElementData();
                PageOneData.Add(_MstBranchIdData);
            }

            // With payModeValid true but only the trailing row in the source,
            // PreparePayModeDataXElement returns an empty PayMode element, and it is still
            // appended.
            if (payModeValid == true)
            {
                XElement _payModeData = PreparePayModeDataXElement();
                PageOneData.Add(_payModeData);
            }
            if (commissionValid == true)
            {
                XElement _commissionData = PrepareCommissionDataXElement();
                PageOneData.Add(_commissionData);
            }
            // PageOneData is attached only after all sections are added, so the returned root has
            // exactly one child.
            root.Add(PageOneData);
            return root;
        }

        /// <summary>
        /// Emits one PayModeData per row except the last. counter counts rows from 1, and a row is
        /// written only while counter is less than Count. With three rows, rows 1 and 2 are written
        /// with RNo 1 and 2 and row 3 is dropped; with one row the PayMode element stays empty. RNo
        /// therefore numbers the written rows from 1 in source order.
        /// </summary>
        public XElement PreparePayModeDataXElement()
        {
            XElement element = new XElement("PayMode");
            int counter = 0;
            foreach (PayModesData payModeRow in _partyMstData.PayModesDataSource)
            {
                counter++;
                if (counter < _partyMstData.PayModesDataSource.Count)
                {
                    // PayModeId and AccountId take the Ids of the row's pay mode and account, so
                    // both objects must be set on every written row.
                    var subElement = new XElement("PayModeData",
                       new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                       new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                       new XAttribute("RNo", counter),
                       new XAttribute("MstId", _partyMstData.BaseData.Id),
                       new XAttribute("PayModeId", payModeRow.PayMode.Id),
                       new XAttribute("AccountId", payModeRow.Account.Id)
                       );
                    element.Add(subElement);
                }
            }
            return element;
        }
        /// <summary>
        /// Same last-row rule as PreparePayModeDataXElement: rows 1 to Count-1 each become a
        /// CommissionData element, and the final row is never written.
        /// </summary>
        public XElement PrepareCommissionDataXElement()
        {
            XElement element = new XElement("Commission");
            int counter = 0;
            foreach (CommissionsData payModeRow in _partyMstData.CommissionsDataSource)
            {
                counter++;
                if (counter < _partyMstData.CommissionsDataSource.Count)
                {
                    // Only Rate and EffectiveFrom come from the row, as InterestRate and
                    // FinanceDate. The running row number goes in Age, BaseData.Id in MemberId and
                    // LoginUserSession._defaultDate in FinanceDueDate, and the other attributes
                    // are fixed empty strings or zeros. For the second of three rows, Age is 2.
                    var subElement = new XElement("CommissionData",
                       new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                       new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                       new XAttribute("AgreementNo", string.Empty),
                       new XAttribute("MemberId", _partyMstData.BaseData.Id),
                       new XAttribute("Age", counter),
                       new XAttribute("Father", string.Empty),
                       new XAttribute("BusinessType", string.Empty),
                       new XAttribute("TotalAmount", 0m),
                       new XAttribute("InterestRate", payModeRow.Rate),
                       new XAttribute("Interest", 0m),
                       new XAttribute("FinanceAccountId", 0),
                       new XAttribute("FinanceDate", payModeRow.EffectiveFrom),
                       new XAttribute("FinanceDueDate", LoginUserSession._defaultDate)
                       );
                    element.Add(subElement);
                }
            }
            return element;
        }
        /// <summary>
        /// Wraps one MstBranchIdData element carrying only the record's TypeId and Id; this class
        /// calls it only when GroupId is 0.
        /// </summary>
        private XElement GetMstBranchIdXElementData()
        {
            XElement root = new XElement("MstBranchId", new XElement("MstBranchIdData",
                                                   new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                   new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                   new XAttribute("MstId", _partyMstData.BaseData.Id)));
            return root;
        }
        /// <summary>
        /// Builds a single flat MstData element from BaseData with Name, Code and Description
        /// trimmed, so those three must be non-null. Unlike the section builders it writes no
        /// MenuItemId or TransId and has no outer wrapper element.
        /// </summary>
        public XElement PrepareGeneralDataXElement()
        {
            XElement root = new XElement("MstData", new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                    new XAttribute("Name", _partyMstData.BaseData.Name.Trim()),
                                                    new XAttribute("TypeId", _partyMstData.BaseData.TypeId),
                                                    new XAttribute("ParentId", _partyMstData.BaseData.ParentId),
                                                    new XAttribute("Code", _partyMstData.BaseData.Code.Trim()),
                                                    new XAttribute("Description", _partyMstData.BaseData.Description.Trim()),
                                                    new XAttribute("Inactive", _partyMstData.BaseData.Inactive),
                                                    new XAttribute("GroupId", _partyMstData.BaseData.GroupId));
            return root;
        }
        /// <summary>
        /// Wraps the trimmed VoucherSeriesText in VoucherSeriesText/VoucherSeriesTextData.
        /// PrepareCustomerAccountMstDataXElement calls it only for non-blank text, but a direct
        /// call writes whatever the trimmed text is, including an empty string.
        /// </summary>
        public XElement PrepareVoucherSeriesTextDataXElement()
        {
            XElement root = new XElement("VoucherSeriesText", new XElement("VoucherSeriesTextData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                                new XAttribute("VoucherSeriesText", _partyMstData.VoucherSeriesText.Trim())));
            return root;
        }
        /// <summary>
        /// Writes only AssessType.Id next to the record keys; within this class it is reached only
        /// when that Id is positive.
        /// </summary>
        private XElement PrepareAssessTypeDataXElement()
        {
            XElement root = new XElement("AssessType", new XElement("AssessTypeData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                                new XAttribute("AssessTypeId", _partyMstData.AssessType.Id)));
            return root;
        }
        /// <summary>
        /// Writes the Ids of the chosen preference objects plus CreditLimit and DueDays, so
        /// PriceList, Agent, Transporter, Executive, SalesAccount, PurchaseAccount, CustomerGroup
        /// and Party must all be non-null. CustomerGroup.Id is written as SalesUnitId and Party.Id
        /// as PurchaseUnitId. The quantity, rate, MRP, lead-day and currency attributes are fixed
        /// at 0.
        /// </summary>
        public XElement PreparePreferencesDataXElement()
        {
            XElement root = new XElement("Preferences", new XElement("PreferencesData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                                new XAttribute("PriceListId", _partyMstData.PreferencesData.PriceList.Id),
                                                                new XAttribute("AgentId", _partyMstData.PreferencesData.Agent.Id),
                                                                new XAttribute("TransporterId", _partyMstData.PreferencesData.Transporter.Id),
                                                                new XAttribute("ExecutiveId", _partyMstData.PreferencesData.Executive.Id),
                                                                new XAttribute("CreditLimit", _partyMstData.PreferencesData.CreditLimit),
                                                                new XAttribute("DueDays", _partyMstData.PreferencesData.DueDays),
                                                                new XAttribute("SalesAccountId", _partyMstData.PreferencesData.SalesAccount.Id),
                                                                new XAttribute("PurchaseAccountId", _partyMstData.PreferencesData.PurchaseAccount.Id),
                                                                new XAttribute("SalesUnitId", _partyMstData.PreferencesData.CustomerGroup.Id),
                                                                new XAttribute("PurchaseUnitId", _partyMstData.PreferencesData.Party.Id),
                                                                new XAttribute("SalesQty", 0),
                                                                new XAttribute("PurchaseQty", 0),
                                                                new XAttribute("SalesRate", 0),
                                                                new XAttribute("PurchaseRate", 0),
                                                                new XAttribute("MRP", 0),
                                                                new XAttribute("LeadDays", 0),
                                                                new XAttribute("CurrencyId", 0)));
            return root;
        }
        /// <summary>
        /// All fourteen address fields are trimmed and written even when empty, and each must be
        /// non-null for Trim. Whether the section appears at all is decided by addressDataIsValid
        /// in PrepareCustomerAccountMstDataXElement.
        /// </summary>
        public XElement PrepareAddressDataXElement()
        {
            XElement root = new XElement("Address", new XElement("AddressData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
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
            return root;
        }
        /// <summary>
        /// Mirrors PrepareAddressDataXElement field for field, but reads DeliveryAddressData and
        /// wraps the result as DeliveryAddress/DeliveryAddressData.
        /// </summary>
        public XElement PrepareDeliveryAddressDataXElement()
        {
            XElement root = new XElement("DeliveryAddress", new XElement("DeliveryAddressData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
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
            return root;
        }
        /// <summary>
        /// The seven registration fields are trimmed from RegistrationInfoData. Aadhaar is written
        /// as an empty string and DisableTCS, GSTRegTypeId and GSTValid as 0, whatever the record
        /// holds.
        /// </summary>
        public XElement PrepareRegistrationInfoDataXElement()
        {
            XElement root = new XElement("RegistrationInfo", new XElement("RegistrationInfoData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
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
                                                                new XAttribute("GSTValid", 0)));
            return root;
        }
        /// <summary>
        /// Writes three bank slots of seven attributes each. AccountNo, BankName and BranchDetails
        /// come trimmed from BankInfoData, while AccountName, BankBranch, IFSCCode and MICRCode are
        /// always empty strings.
        /// </summary>
        public XElement PrepareBankInfoDataXElement()
        {
            XElement root = new XElement("BankInfo", new XElement("BankInfoData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                               new XAttribute("AccountNo1", _partyMstData.BankInfoData.AccountNo1.Trim()),
                                                               new XAttribute("AccountName1", string.Empty),
                                                               new XAttribute("BankName1", _partyMstData.BankInfoData.BankName1.Trim()),
                                                               new XAttribute("BankBranch1", string.Empty),
                                                               new XAttribute("IFSCCode1", string.Empty),
                                                               new XAttribute("MICRCode1", string.Empty),
                                                               new XAttribute("BranchDetails1", _partyMstData.BankInfoData.BranchDetails1.Trim()),
                                                               new XAttribute("AccountNo2", _partyMstData.BankInfoData.AccountNo2.Trim()),
                                                               new XAttribute("AccountName2", string.Empty),
                                                               new XAttribute("BankName2", _partyMstData.BankInfoData.BankName2.Trim()),
                                                               new XAttribute("BankBranch2", string.Empty),
                                                               new XAttribute("IFSCCode2", string.Empty),
                                                               new XAttribute("MICRCode2", string.Empty),
                                                               new XAttribute("BranchDetails2", _partyMstData.BankInfoData.BranchDetails2.Trim()),
                                                               new XAttribute("AccountNo3", _partyMstData.BankInfoData.AccountNo3.Trim()),
                                                               new XAttribute("AccountName3", string.Empty),
                                                               new XAttribute("BankName3", _partyMstData.BankInfoData.BankName3.Trim()),
                                                               new XAttribute("BankBranch3", string.Empty),
                                                               new XAttribute("IFSCCode3", string.Empty),
                                                               new XAttribute("MICRCode3", string.Empty),
                                                               new XAttribute("BranchDetails3", _partyMstData.BankInfoData.BranchDetails3.Trim())));
            return root;
        }
        /// <summary>
        /// DOB and DOM come from the DOBAsyyyyMMdd and DOMAsyyyyMMdd properties of
        /// PersonalInfoData; every other personal attribute is a fixed empty string or 0.
        /// </summary>
        private XElement PreparePersonalInfoDataXElement()
        {
            XElement root = new XElement("PersonalInfo", new XElement("PersonalInfoData",
                                                                new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                                new XAttribute("DOB", _partyMstData.PersonalInfoData.DOBAsyyyyMMdd),
                                                                new XAttribute("DOM", _partyMstData.PersonalInfoData.DOMAsyyyyMMdd),
                                                                new XAttribute("Gender", string.Empty),
                                                                new XAttribute("SonOf", string.Empty),
                                                                new XAttribute("Nationality", string.Empty),
                                                                new XAttribute("Religion", string.Empty),
                                                                new XAttribute("PANNo", string.Empty),
                                                                new XAttribute("PassportNo", string.Empty),
                                                                new XAttribute("AadharCardNo", string.Empty),
                                                                new XAttribute("Age", 0)));
            return root;
        }
        /// <summary>
        /// Writes exactly one BranchZoneData row with RNo 1 and BranchZone.Id. EffectiveFrom is the
        /// local date at the time of the call in yyyy-MM-dd form, so building the same record on
        /// two different days gives two different EffectiveFrom values.
        /// </summary>
        public XElement PrepareBranchZonesDataXElement()
        {
            XElement root = new XElement("BranchZone");
            XElement _BranchZoneData = new XElement("BranchZoneData",
                                                    new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                    new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                    new XAttribute("RNo", 1),
                                                    new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                    new XAttribute("EffectiveFrom", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("BranchZoneId", _partyMstData.BranchZone.Id));
            root.Add(_BranchZoneData);
            return root;
        }
        /// <summary>
        /// Convert.ToInt32 turns the boolean ConsiderforMRP into 1 for true and 0 for false.
        /// </summary>
        public XElement PrepareConsiderforMRPDataXElement()
        {
            XElement root = new XElement("ConsiderforMRP", new XElement("ConsiderforMRPData",
                                                        new XAttribute("MenuItemId", _partyMstData.BaseData.TypeId),
                                                        new XAttribute("TransId", _partyMstData.BaseData.TypeId),
                                                        new XAttribute("MstId", _partyMstData.BaseData.Id),
                                                        new XAttribute("ConsiderforMRP", Convert.ToInt32(_partyMstData.ConsiderforMRP))));
            return root;
        }
        #endregion Methods_For_Preparing_XElements_For_JSON_Serialization
        #region Methods_For_Preparing_Lists
        /// <summary>
        /// Returns a new AccountPreferencesData stamped with BaseData.Id. PriceList, Agent,
        /// Transporter and Executive are copied field by field into pd's own objects with trimmed
        /// names, so a new AccountPreferencesData must already hold those objects and the source
        /// names must be non-null. SalesAccount, PurchaseAccount, CustomerGroup and Party are
        /// assigned directly instead.
        /// </summary>
        public AccountPreferencesData MasterPreferencesDataAddtoList()
        {
            AccountPreferencesData pd = new AccountPreferencesData();
            pd.MstId = _partyMstData.BaseData.Id;
            pd.PriceList.Id = _partyMstData.PreferencesData.PriceList.Id;
            pd.PriceList.Name = _partyMstData.PreferencesData.PriceList.Name.Trim();
            pd.Agent.Id = _partyMstData.PreferencesData.Agent.Id;
            pd.Agent.Name = _partyMstData.PreferencesData.Agent.Name.Trim();
            pd.Transporter.Id = _partyMstData.PreferencesData.Transporter.Id;
            pd.Transporter.Name = _partyMstData.PreferencesData.Transporter.Name.Trim();
            pd.Executive.Id = _partyMstData.PreferencesData.Executive.Id;
            pd.Executive.Name = _partyMstData.PreferencesData.Executive.Name.Trim();
            pd.CreditLimit = _partyMstData.PreferencesData.CreditLimit;
            pd.DueDays = _partyMstData.PreferencesData.DueDays;
            pd.SalesAccount = _partyMstData.PreferencesData.SalesAccount;
            pd.PurchaseAccount = _partyMstData.PreferencesData.PurchaseAccount;
            pd.CustomerGroup = _partyMstData.PreferencesData.CustomerGroup;
            pd.Party = _partyMstData.PreferencesData.Party;
            return pd;
        }
        /// <summary>
        /// Copies from the data argument, not from _partyMstData, so the same method serves both
        /// the address and the delivery address; only MstId comes from the record. Each field is
        /// trimmed and must be non-null.
        /// </summary>
        public AccountAddressData MasterAddressDataAddtoList(AccountAddressData data)
        {
            AccountAddressData ad = new AccountAddressData();
            ad.MstId = _partyMstData.BaseData.Id;
            ad.Address1 = data.Address1.Trim();
            ad.Address2 = data.Address2.Trim();
            ad.Address3 = data.Address3.Trim();
            ad.City = data.City.Trim();
            ad.State = data.State.Trim();
            ad.Country = data.Country.Trim();
            ad.PIN = data.PIN.Trim();
            ad.MobileNo = data.MobileNo.Trim();
            ad.AltMobileNo = data.AltMobileNo.Trim();
            ad.OfficeNo = data.OfficeNo.Trim();
            ad.ResidenceNo = data.ResidenceNo.Trim();
            ad.ContactPerson = data.ContactPerson.Trim();
            ad.Email = data.Email.Trim();
            ad.AltEmail = data.AltEmail.Trim();
            return ad;
        }
        /// <summary>
        /// Takes the seven RegistrationInfoData fields, trimmed, and stamps them with BaseData.Id.
        /// </summary>
        public AccountRegistrationInfoData MasterRegistrationInfoDataAddtoList()
        {
            AccountRegistrationInfoData ri = new AccountRegistrationInfoData();
            ri.MstId = _partyMstData.BaseData.Id;
            ri.PAN = _partyMstData.RegistrationInfoData.PAN.Trim();
            ri.TIN = _partyMstData.RegistrationInfoData.TIN.Trim();
            ri.GST = _partyMstData.RegistrationInfoData.GST.Trim();
            ri.CST = _partyMstData.RegistrationInfoData.CST.Trim();
            ri.LicenceNo = _partyMstData.RegistrationInfoData.LicenceNo.Trim();
            ri.CENo = _partyMstData.RegistrationInfoData.CENo.Trim();
            ri.CEDivision = _partyMstData.RegistrationInfoData.CEDivision.Trim();
            return ri;
        }
        /// <summary>
        /// Copies only the account number, bank name and branch details of the three slots,
        /// trimmed. The fields that PrepareBankInfoDataXElement writes as empty strings have no
        /// counterpart here.
        /// </summary>
        public AccountBankInfoData MasterBankInfoDataAddtoList()
        {
            AccountBankInfoData bi = new AccountBankInfoData();
            bi.MstId = _partyMstData.BaseData.Id;
            bi.AccountNo1 = _partyMstData.BankInfoData.AccountNo1.Trim();
            bi.BankName1 = _partyMstData.BankInfoData.BankName1.Trim();
            bi.BranchDetails1 = _partyMstData.BankInfoData.BranchDetails1.Trim();
            bi.AccountNo2 = _partyMstData.BankInfoData.AccountNo2.Trim();
            bi.BankName2 = _partyMstData.BankInfoData.BankName2.Trim();
            bi.BranchDetails2 = _partyMstData.BankInfoData.BranchDetails2.Trim();
            bi.AccountNo3 = _partyMstData.BankInfoData.AccountNo3.Trim();
            bi.BankName3 = _partyMstData.BankInfoData.BankName3.Trim();
            bi.BranchDetails3 = _partyMstData.BankInfoData.BranchDetails3.Trim();
            return bi;
        }
        #endregion Methods_For_Preparing_Lists
        #region Methods_For_Preparing_XElements_For_BackEnd_Storing
        /// <summary>
        /// Copies a stored preferences object back into the record without trimming. Only
        /// PriceList, Agent, Transporter, Executive, CreditLimit and DueDays are restored;
        /// SalesAccount, PurchaseAccount, CustomerGroup and Party in the record keep whatever they
        /// held.
        /// </summary>
        public void EditMasterPreferencesDataListToControls(AccountPreferencesData data)
        {
            _partyMstData.PreferencesData.PriceList = data.PriceList;
            _partyMstData.PreferencesData.Agent = data.Agent;
            _partyMstData.PreferencesData.Transporter = data.Transporter;
            _partyMstData.PreferencesData.Executive = data.Executive;
            _partyMstData.PreferencesData.CreditLimit = data.CreditLimit;
            _partyMstData.PreferencesData.DueDays = data.DueDays;
        }
        /// <summary>
        /// Copies every address field back as given, without trimming; the MstId of data is not
        /// used.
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
        /// Same as EditMasterAddressDataListToControls but writes into DeliveryAddressData, so one
        /// AccountAddressData shape can fill either address.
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
        /// Restores the seven registration fields as given, without trimming.
        /// </summary>
        public void EditMasterRegistrationInfoDataListToControls(AccountRegistrationInfoData data)
        {
            _partyMstData.RegistrationInfoData.PAN = data.PAN;
            _partyMstData.RegistrationInfoData.TIN = data.TIN;
            _partyMstData.RegistrationInfoData.GST = data.GST;
            _partyMstData.RegistrationInfoData.CST = data.CST;
            _partyMstData.RegistrationInfoData.LicenceNo = data.LicenceNo;
            _partyMstData.RegistrationInfoData.CENo = data.CENo;
            _partyMstData.RegistrationInfoData.CEDivision = data.CEDivision;
        }
        /// <summary>
        /// Restores the nine bank fields that MasterBankInfoDataAddtoList captures, without
        /// trimming.
        /// </summary>
        public void EditMasterBankInfoDataListToControls(AccountBankInfoData data)
        {
            _partyMstData.BankInfoData.AccountNo1 = data.AccountNo1;
            _partyMstData.BankInfoData.BankName1 = data.BankName1;
            _partyMstData.BankInfoData.BranchDetails1 = data.BranchDetails1;
            _partyMstData.BankInfoData.AccountNo2 = data.AccountNo2;
            _partyMstData.BankInfoData.BankName2 = data.BankName2;
            _partyMstData.BankInfoData.BranchDetails2 = data.BranchDetails2;
            _partyMstData.BankInfoData.AccountNo3 = data.AccountNo3;
            _partyMstData.BankInfoData.BankName3 = data.BankName3;
            _partyMstData.BankInfoData.BranchDetails3 = data.BranchDetails3;
        }
        /// <summary>
        /// Only DOB and DOM are restored; no other personal field is copied.
        /// </summary>
        public void EditMasterPersonalInfoDataListToControls(AccountPersonalInfoData data)
        {
            _partyMstData.PersonalInfoData.DOB = data.DOB;
            _partyMstData.PersonalInfoData.DOM = data.DOM;
        }
        #endregion Methods_For_Preparing_XElements_For_BackEnd_Storing
        #region Methods_For_Clearing_Class_Level_Data
        /// <summary>
        /// Resets the record's entered fields for the next entry. Text fields become empty strings
        /// rather than null, so the Trim calls in the builders and validators still work on them.
        /// BranchZone, AssessType and the eight preference objects become null and must be set
        /// again before PrepareCustomerAccountMstDataXElement, PreparePreferencesDataXElement or
        /// EnteredPreferencesDataIsValid read their Ids. BaseData's Id, TypeId, ParentId, GroupId
        /// and Inactive are left as they were.
        /// </summary>
        public void ClearingValues()
        {
            _partyMstData.BaseData.Name = string.Empty;
            _partyMstData.VoucherSeriesText = string.Empty;
            _partyMstData.BaseData.Code = string.Empty;
            _partyMstData.BaseData.Description = string.Empty;
            _partyMstData.BranchZone = null;
            _partyMstData.AssessType = null;
            _partyMstData.PreferencesData.PriceList = null;
            _partyMstData.PreferencesData.Agent = null;
            _partyMstData.PreferencesData.Transporter = null;
            _partyMstData.PreferencesData.Executive = null;
            _partyMstData.PreferencesData.CreditLimit = 0;
            _partyMstData.PreferencesData.DueDays = 0;
            _partyMstData.PreferencesData.PurchaseAccount = null;
            _partyMstData.PreferencesData.SalesAccount = null;
            _partyMstData.PreferencesData.CustomerGroup = null;
            _partyMstData.PreferencesData.Party = null;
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
            // DOB and DOM are reset to the current local date and time, not to an empty value.
            _partyMstData.PersonalInfoData.DOB = DateTime.Now;
            _partyMstData.PersonalInfoData.DOM = DateTime.Now;
            // Each source is emptied and given one new blank row, restoring the constructor's
            // shape of a single trailing row that the builders and validators skip. The new rows
            // are not the objects held in _payModesData and _commissionsData.
            _partyMstData.PayModesDataSource.Clear();
            _partyMstData.PayModesDataSource.Add(new PayModesData());
            _partyMstData.CommissionsDataSource.Clear();
            _partyMstData.CommissionsDataSource.Add(new CommissionsData());
            _partyMstData.ConsiderforMRP = false;
            _partyMstData.BranchCodeId = 0;
            _partyMstData.BankInfoData.AccountNo1 = string.Empty;
            _partyMstData.BankInfoData.BankName1 = string.Empty;
            _partyMstData.BankInfoData.BranchDetails1 = string.Empty;
            _partyMstData.BankInfoData.AccountNo2 = string.Empty;
            _partyMstData.BankInfoData.BankName2 = string.Empty;
            _partyMstData.BankInfoData.BranchDetails2 = string.Empty;
            _partyMstData.BankInfoData.AccountNo3 = string.Empty;
            _partyMstData.BankInfoData.BankName3 = string.Empty;
            _partyMstData.BankInfoData.BranchDetails3 = string.Empty;
        }
        #endregion Methods_For_Clearing_Class_Level_Data
        #region Methods_Entered_Data_Is_Valid
        /// <summary>
        /// True as soon as the sales account, purchase account, customer group or party has a
        /// positive Id. Price list, agent, transporter, executive, credit limit and due days are
        /// not looked at, so a record with only an agent and a credit limit returns false. Ids are
        /// read in order until one is positive, so each object reached must be non-null.
        /// </summary>
        public bool EnteredPreferencesDataIsValid()
        {
            if ((_partyMstData.PreferencesData.SalesAccount.Id > 0) ||
                (_partyMstData.PreferencesData.PurchaseAccount.Id > 0) ||
                (_partyMstData.PreferencesData.CustomerGroup.Id > 0) ||
                (_partyMstData.PreferencesData.Party.Id > 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Checks every pay-mode row except the last, using the same counter rule as
        /// PreparePayModeDataXElement. It returns false at the first checked row lacking a positive
        /// PayMode.Id or Account.Id. It returns true if at least one row was checked and all
        /// passed, and false when no row was checked. Example: rows valid, valid, blank give true;
        /// rows valid, missing account, blank stop at row 2 with false.
        /// </summary>
        public bool PayModesBodyValidation()
        {
            bool IsValidData = false;
            int counter = 0;
            // This guard only skips the loop; an empty source reaches the final return with
            // IsValidData still false.
            if (_partyMstData.PayModesDataSource.Count > 0)
            {
                foreach (PayModesData payModeRow in _partyMstData.PayModesDataSource)
                {
                    counter++;
                    if (counter < _partyMstData.PayModesDataSource.Count)
                    {
                        if (payModeRow.PayMode.Id > 0 && payModeRow.Account.Id > 0)
                        {
                            IsValidData = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
           
            return IsValidData;
        }
        /// <summary>
        /// Same shape as PayModesBodyValidation for commission rows: each checked row needs
        /// EffectiveFrom not null and a non-zero Rate, so a negative rate passes and a rate of 0
        /// fails. A source holding only the blank trailing row gives false.
        /// </summary>
        public bool CommissionBodyValidation()
        {
            bool IsValidData = false;
            int counter = 0;
            if (_partyMstData.CommissionsDataSource.Count > 0)
            {
                foreach (CommissionsData payModeRow in _partyMstData.CommissionsDataSource)
                {
                    counter++;
                    if (counter < _partyMstData.CommissionsDataSource.Count)
                    {
                        if (payModeRow.EffectiveFrom != null && payModeRow.Rate != 0)
                        {
                            IsValidData = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            
            return IsValidData;
        }
        /// <summary>
        /// Checks the data argument, not the record, so it serves both address sections. It returns
        /// false only when all fourteen fields are empty after trimming; a single non-blank field,
        /// even just Country, makes it true. The inner parentheses group some conditions, but with
        /// &amp;&amp; throughout the grouping does not change the result. Every field must be
        /// non-null for Trim.
        /// </summary>
        public bool EnteredAddressDataIsValid(AccountAddressData data)
        {
            if ((string.IsNullOrEmpty(data.Address1.Trim()) &&
                string.IsNullOrEmpty(data.Address2.Trim()) &&
                string.IsNullOrEmpty(data.City.Trim()) &&
                string.IsNullOrEmpty(data.PIN.Trim()) &&
                string.IsNullOrEmpty(data.MobileNo.Trim()) &&
                string.IsNullOrEmpty(data.AltMobileNo.Trim()) &&
                string.IsNullOrEmpty(data.OfficeNo.Trim()) &&
                string.IsNullOrEmpty(data.ResidenceNo.Trim()) &&
                string.IsNullOrEmpty(data.ContactPerson.Trim()) &&
                string.IsNullOrEmpty(data.Email.Trim()) &&
                string.IsNullOrEmpty(data.AltEmail.Trim())) &&
                string.IsNullOrEmpty(data.Address3.Trim()) &&
                string.IsNullOrEmpty(data.State.Trim()) &&
                string.IsNullOrEmpty(data.Country.Trim()))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// False only when all seven registration fields are blank after trimming; any one filled,
        /// such as only the GST number, returns true. Each field must be non-null for Trim.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid()
        {
            if ((string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.PAN.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.TIN.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.GST.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CST.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.LicenceNo.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CENo.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.RegistrationInfoData.CEDivision.Trim())))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// False only when all nine bank fields across the three slots are blank after trimming;
        /// filling, say, only BankName3 returns true. Each field must be non-null for Trim.
        /// </summary>
        public bool EnteredBankInfoDataIsValid()
        {
            if ((string.IsNullOrEmpty(_partyMstData.BankInfoData.AccountNo1.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BankName1.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BranchDetails1.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.AccountNo2.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BankName2.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BranchDetails2.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.AccountNo3.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BankName3.Trim()) &&
                string.IsNullOrEmpty(_partyMstData.BankInfoData.BranchDetails3.Trim())))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion Methods_Entered_Data_Is_Valid
    }
}
