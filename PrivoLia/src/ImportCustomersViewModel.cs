/*
 * Builds one XML import payload of customer master records from the rows of an observable
 * collection, and loads the lookup lists that the entry screen binds to. The constructor fills the
 * lookup lists through a list helper and seeds the collection with one row.
 * GetImportingAccountsDataXElement calls one Prepare method per section. The master-data step must
 * run first, because it writes MstId, TypeId, RoleId and ParentId onto each row, and every later
 * section reads those values back. Every section loop leaves out the last row of the collection,
 * and most sections emit a row only when at least one of its fields holds a value.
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


namespace PrivoLia
{
    /// <summary>
    /// Holds the rows being imported and turns them into sectioned XML. Shared state is the row
    /// collection, whose items are changed in place when the XML is built.
    /// </summary>
    public class ImportCustomersViewModel
    {
        private int _menuItemId;
        /// <summary>
        /// Stamped onto every exported row's TypeId in PrepareMstDataXElement. The constructor
        /// replaces the initial 0 with EmployeeEnquiry, and the RoleId choice depends on it.
        /// </summary>
        private int _masterTypeId = 0;
        /// <summary>
        /// Source of every lookup list read in AssignComboBoxesList.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Builds the per-table child elements for every section except the master-data rows, which
        /// PrepareMstDataXElement builds itself.
        /// </summary>
        private VoucherDataHelper _vdh;

        public ImportCustomersViewModel()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.POSCard);
            _masterTypeId = Convert.ToInt32(MstTypeId.EmployeeEnquiry);
            _vdh = new VoucherDataHelper();

            lh = new ListHelper();
            // The seed row is both _importCustomersData and the collection's first item. Its MstId
            // is the base from which PrepareMstDataXElement numbers rows. While it is the
            // collection's last item, the section loops leave it out.
            _importCustomersData = new ImportCustomersBodyData();
            _importCustomersDataSource = new ObservableCollection<ImportCustomersBodyData>();
            _importCustomersDataSource.Add(_importCustomersData);

            // Runs after lh is created, because every list is read through it.
            AssignComboBoxesList();
        }

        /// <summary>
        /// Fetches each lookup list once from the list helper. Calling it again replaces the lists
        /// with fresh copies.
        /// </summary>
        private void AssignComboBoxesList()
        {
            GroupList = lh.GetGroupList(MstTypeId.EmployeeEnquiry);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            ModelList = lh.GetCommonMstDataList(MstTypeId.VehicleModel);
            ColorList = lh.GetCommonMstDataList(MstTypeId.VehicleColor);
            VehicleTypeList = lh.GetCommonMstDataList(MstTypeId.VehicleType);

            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.SalesDiscount);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Employee);
            // Built locally from enum names rather than read from the helper.
            MaritalStatusList = GetMartialStatusList();

            // Referred-by entries are read with the EmployeeEnquiry type and MasterType.ReferedBy
            // and come back in CommonMstData form, so they bind the same way as the other lists.
            ReferedByList = lh.GetCommonMasterListInCommonMstDataFormat(MstTypeId.EmployeeEnquiry, MasterType.ReferedBy, string.Empty, 0);
        }


        /// <summary>
        /// Returns exactly two strings, Married then UnMarried, taken from the enum member names.
        /// The chosen string is what PrepareCustomerCRMInfoDataXElement later exports unchanged.
        /// </summary>
        private List<string> GetMartialStatusList()
        {
            var maritalStatusList = new List<string>();
            maritalStatusList.Add(LandevelEnums.MaritalStatus.Married.ToString());
            maritalStatusList.Add(LandevelEnums.MaritalStatus.UnMarried.ToString());
            return maritalStatusList;
        }

        /// <summary>
        /// Seed row created in the constructor. It stays referenced here even after ClearingValues
        /// empties the collection, so its MstId remains the numbering base.
        /// </summary>
        public ImportCustomersBodyData _importCustomersData;
        /// <summary>
        /// Rows to export. No Prepare method writes the collection's last item, because each loop's
        /// i &lt; Count test drops it.
        /// </summary>
        public ObservableCollection<ImportCustomersBodyData> _importCustomersDataSource;


        #region CommonLists
        /// <summary>
        /// Lookup lists for the entry screen. All but TypeList are filled in AssignComboBoxesList.
        /// </summary>
        public List<MstTypeWithGroupListData> TypeList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ModelList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> VehicleTypeList;

        public List<CommonMstData> CurrencyList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> DiscStructureList;
        public List<MstType> GroupList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> ReferedByList;
        public List<string> MaritalStatusList;
        #endregion

        /// <summary>
        /// Returns an Import root whose nine section children always appear in this fixed order,
        /// even when a section has no rows. Each call renumbers the rows from the seed's MstId and
        /// restamps their created date and time.
        /// </summary>
        public XElement GetImportingAccountsDataXElement()
        {
            var allDataXElement = new XElement((XName)LandevelEnums.XmlTag.Import);

            // Must stay first. The sections added after it read each row's MstId, TypeId and
            // ParentId-derived data, which only this call sets.
            var mstDataXElement = PrepareMstDataXElement();
            allDataXElement.Add(mstDataXElement);

            var sernoDataXElement = PrepareVoucherSeriesTextDataXElement();
            allDataXElement.Add(sernoDataXElement);

            var webLoginInfoDataXElement = PrepareWebLoginInfoDataXElement();
            allDataXElement.Add(webLoginInfoDataXElement);

            var preferencesDataXElement = PreparePreferencesDataXElement();
            allDataXElement.Add(preferencesDataXElement);

            var addressDataXElement = PrepareAddressDataXElement();
            allDataXElement.Add(addressDataXElement);

            var deliveryAddressDataXElement = PrepareDeliveryAddressDataXElement();
            allDataXElement.Add(deliveryAddressDataXElement);

            var reistrationInfoDataXElement = PrepareRegistrationInfoDataXElement();
            allDataXElement.Add(reistrationInfoDataXElement);

            var customerCRMInfoDataXElement = PrepareCustomerCRMInfoDataXElement();
            allDataXElement.Add(customerCRMInfoDataXElement);

            var vehichleInfoDataXElement = PrepareVehicleInfoDataXElement();
            allDataXElement.Add(vehichleInfoDataXElement);

            return allDataXElement;
        }

        /// <summary>
        /// Gives every row except the last a new sequential MstId and the fixed TypeId, derives
        /// RoleId and ParentId, and writes one MstData element per row. Example: seed MstId 1000
        /// and four rows gives 1001, 1002 and 1003 to the first three, and the fourth is skipped.
        /// When the seed is the first of several rows it is numbered too, so its own MstId moves up
        /// and the next call starts one higher.
        /// </summary>
        private XElement PrepareMstDataXElement()
        {
            var element_MstData = new XElement((XName)LandevelEnums.XmlTag.Mst);
            // Read once before the loop, so renumbering the seed inside the loop does not shift
            // the rest of the sequence.
            long mstIdStarting = _importCustomersData.MstId + 1;

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                // Skips the last row. With a single row nothing is written and the Mst element
                // stays empty.
                if (i < _importCustomersDataSource.Count)
                {
                    // Taken from the clock for each row, so rows written across a second or
                    // midnight boundary can carry different stamps. The date uses the
                    // GlobalDateFormat pattern and the time is 24-hour.
                    string createdDate = System.DateTime.Now.ToString(LandevelEnums.GlobalDateFormat._yyyyMMdd);
                    string createdTime = string.Format("{0:HH:mm:ss}", System.DateTime.Now);
                    _data.MstId = mstIdStarting;
                    mstIdStarting++;
                    _data.TypeId = _masterTypeId;

                    // Types below Entity_Group get the Account_Misc role, and others reuse their
                    // TypeId as the role. Because TypeId is always _masterTypeId, every row in one
                    // call gets the same RoleId.
                    if (_data.TypeId < (int)LandevelEnums.MstTypeId.Entity_Group)   //here all masters are Account masters
                    {
                        _data.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.Account_Misc);// from 101
                    }
                    else
                    {
                        _data.RoleId = _data.TypeId;
                    }

                    // Requires a non-null Group on every exported row.
                    _data.ParentId = _data.Group.Id;

                    // Name, Code and Description are trimmed, so they must be non-null. UserId
                    // comes from the logged-in session.
                    XElement element_MstDataRow = new XElement((XName)LandevelEnums.XmlTag.MstData,
                            new XAttribute((XName)LandevelEnums.XmlAttribute.MstId, _data.MstId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.Name, _data.Name.Trim()),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.TypeId, _data.TypeId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.ParentId, _data.ParentId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.Code, _data.Code.Trim()),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.Description, _data.Description.Trim()),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.Inactive, _data.Inactive),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.GroupId, _data.GroupId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.RoleId, _data.RoleId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.UserId, LoginUserSession._userId),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.CreatedDate, createdDate),
                            new XAttribute((XName)LandevelEnums.XmlAttribute.CreatedTime, createdTime)
                           );

                    element_MstData.Add(element_MstDataRow);
                }

            }
            return element_MstData;
        }


        /// <summary>
        /// Emits a series-text element only for rows whose text is non-blank after trimming. The
        /// untrimmed text is what gets passed on, and TypeId is passed twice, as in every section
        /// here.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement()
        {
            var element_MstSernoData = new XElement((XName)LandevelEnums.XmlTag.MstVoucherSeriesText);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    // VoucherSeriesText must be non-null, since it is trimmed before the test.
                    // Text made only of spaces counts as empty.
                    if (!string.IsNullOrEmpty(_data.VoucherSeriesText.Trim()))
                    {
                        var dada = _vdh.GetMstVoucherSeriesTextTableXElement(_data.TypeId, _data.TypeId, _data.MstId, _data.VoucherSeriesText);
                        element_MstSernoData.Add(dada);
                    }
                }
            }
            return element_MstSernoData;
        }

        /// <summary>
        /// Builds UniqueMstCode elements from each row's MstId, TypeId, RoleId and Code, with no
        /// emptiness check. It depends on PrepareMstDataXElement having set those values first.
        /// </summary>
        private XElement PrepareAliasDataXElement()
        {
            var element_UniqueMstCodeData = new XElement((XName)LandevelEnums.XmlTag.UniqueMstCode);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    var aliasUniquemstDataXElement = _vdh.GetUniqueMstCodeTableXElement(_data.MstId, _data.TypeId, _data.RoleId, _data.Code);
                    element_UniqueMstCodeData.Add(aliasUniquemstDataXElement);
                }
            }
            return element_UniqueMstCodeData;
        }

        /// <summary>
        /// Emits a preferences element for each row that EnteredPreferencesDataIsValid accepts.
        /// </summary>
        private XElement PreparePreferencesDataXElement()
        {
            var element_MstPrefData = new XElement((XName)LandevelEnums.XmlTag.MstPreferences);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    if (EnteredPreferencesDataIsValid(_data))
                    {
                        // PriceList, Agent, Transporter, Executive, ReferedBy, DiscStructure and
                        // Currency must be non-null objects, because their Id is read. The literal
                        // zeros fill parameters this screen does not collect.
                        var dada = _vdh.GetMstPreferencesTableXElement(_data.TypeId,
                                                                       _data.TypeId,
                                                                       _data.MstId,
                                                                       _data.PriceList.Id,
                                                                       _data.Agent.Id,
                                                                       _data.Transporter.Id,
                                                                       _data.Executive.Id,
                                                                       _data.CreditLimit,
                                                                       _data.DueDays,
                                                                       0,
                                                                       0,
                                                                       _data.ReferedBy.Id,
                                                                       _data.DiscStructure.Id,
                                                                       _data.BillDiscRate,
                                                                       0,   //for discountper
                                                                       0,   //for discountamt
                                                                       0,   //for mettalweight
                                                                       0,   //for meltingcharges
                                                                       _data.LeadDays,
                                                                       _data.Currency.Id);

                        element_MstPrefData.Add(dada);
                    }
                }
            }
            return element_MstPrefData;
        }

        /// <summary>
        /// Emits the primary address for rows where at least one address field is filled. All
        /// seventeen values go through as entered, without trimming.
        /// </summary>
        private XElement PrepareAddressDataXElement()
        {
            var element_MstAddressData = new XElement((XName)LandevelEnums.XmlTag.MstAddress);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    if (EnteredAddressDataIsValid(_data))
                    {
                        var dada = _vdh.GetMstAddressTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                   _data.Address1,_data.Address2,_data.City,
                                                                   _data.PIN,_data.MobileNo,_data.OfficeNo,
                                                                   _data.ResidenceNo,_data.ContactPerson,
                                                                   _data.Email,_data.Address3,_data.State,
                                                                   _data.Country,_data.AltMobileNo,_data.AltEmail);

                        element_MstAddressData.Add(dada);
                    }
                }
            }
            return element_MstAddressData;
        }

        /// <summary>
        /// Mirrors the primary address section, using the Sec-prefixed fields and its own
        /// delivery-address tag.
        /// </summary>
        private XElement PrepareDeliveryAddressDataXElement()
        {
            var element_MstDelvAddressData = new XElement((XName)LandevelEnums.XmlTag.MstDeliveryAddress);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    if (EnteredDeliveryAddressDataIsValid(_data))
                    {
                        var dada = _vdh.GetMstDeliveryAddressTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                           _data.SecAddress1,_data.SecAddress2,_data.SecCity,
                                                                           _data.SecPIN,_data.SecMobileNo,_data.SecOfficeNo,
                                                                           _data.SecResidenceNo,_data.SecContactPerson,
                                                                           _data.SecEmail,_data.SecAddress3,_data.SecState,
                                                                           _data.SecCountry,_data.SecAltMobileNo,_data.SecAltEmail);

                        element_MstDelvAddressData.Add(dada);
                    }
                }
            }
            return element_MstDelvAddressData;
        }

        /// <summary>
        /// Emits registration numbers for rows where any of the seven is non-blank. Values are
        /// passed untrimmed.
        /// </summary>
        private XElement PrepareRegistrationInfoDataXElement()
        {
            var element_MstRegInfoData = new XElement((XName)LandevelEnums.XmlTag.MstRegistrationInfo);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    if (EnteredRegistrationInfoDataIsValid(_data))
                    {
                        var dada = _vdh.GetMstRegistrationInfoTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                            _data.PAN,_data.TIN,_data.GST,
                                                                            _data.CST,_data.LicenceNo,_data.CENo,
                                                                            _data.CEDivision);

                        element_MstRegInfoData.Add(dada);
                    }
                }
            }
            return element_MstRegInfoData;
        }

        /// <summary>
        /// Emits login credentials only for rows that carry both a name and a password.
        /// </summary>
        private XElement PrepareWebLoginInfoDataXElement()
        {
            var element_MstWebLoginInfoData = new XElement((XName)LandevelEnums.XmlTag.MstWebLoginInfo);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    // Nothing is trimmed here, so a name or password made only of spaces still
                    // qualifies. The password is passed through as entered.
                    if ((!string.IsNullOrEmpty(_data.LoginName)) && (!string.IsNullOrEmpty(_data.LoginPassword)))
                    {
                        var dada = _vdh.GetMstWebLoginInfoTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                        _data.LoginName,_data.LoginPassword);

                        element_MstWebLoginInfoData.Add(dada);
                    }
                }
            }
            return element_MstWebLoginInfoData;
        }

        /// <summary>
        /// Converts each row's CRM dates and marital status into strings and emits an element only
        /// when at least one of them is non-empty.
        /// </summary>
        private XElement PrepareCustomerCRMInfoDataXElement()
        {
            var element_MstCRMInfoData = new XElement((XName)LandevelEnums.XmlTag.MstCustomerCRMInfo);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    // Each value starts empty and stays empty unless the row supplies it.
                    string dob = string.Empty; string marrAnniv = string.Empty; string wifeOrHusbandDOB = string.Empty;
                    string maritalStatus = string.Empty; string child1DOB = string.Empty; string child2DOB = string.Empty;

                    // A date equal to today's date counts as not entered, so a real date that
                    // falls on today is not exported. Other dates are taken from the row's
                    // matching AsyyyyMMdd property.
                    if (_data.DOB.Date != System.DateTime.Now.Date) dob = _data.DOBAsyyyyMMdd;
                    if (_data.MaritalStatus != null) if (!string.IsNullOrEmpty(_data.MaritalStatus)) maritalStatus = _data.MaritalStatus;
                    if (_data.MarriageAnniversary.Date != System.DateTime.Now.Date) marrAnniv = _data.MarriageAnniversaryAsyyyyMMdd;

                    if (_data.WifeOrHusbandDOB.Date != System.DateTime.Now.Date) wifeOrHusbandDOB = _data.WifeOrHusbandDOBAsyyyyMMdd;
                    if (_data.Child1DOB.Date != System.DateTime.Now.Date) child1DOB = _data.Child1DOBAsyyyyMMdd;
                    if (_data.Child2DOB.Date != System.DateTime.Now.Date) child2DOB = _data.Child2DOBAsyyyyMMdd;

                    // A row is emitted if any of the six strings is non-empty, and WifeOrHusband
                    // alone does not qualify it. Example: DOB 1990-05-04 with every other date
                    // equal to today and no marital status gives an element with only dob filled.
                    if (!(string.IsNullOrEmpty(dob)
                          &&
                          string.IsNullOrEmpty(maritalStatus)
                          &&
                          string.IsNullOrEmpty(marrAnniv)
                          &&
                          string.IsNullOrEmpty(wifeOrHusbandDOB)
                          &&
                          string.IsNullOrEmpty(child1DOB)
                          &&
                          string.IsNullOrEmpty(child2DOB)
                       )
                    )
                    {
                        var dada = _vdh.GetMstCustomerCRMInfoTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                           dob,maritalStatus,marrAnniv,_data.WifeOrHusband,
                                                                           wifeOrHusbandDOB,child1DOB,child2DOB);

                        element_MstCRMInfoData.Add(dada);
                    }
                }
            }
            return element_MstCRMInfoData;
        }

        /// <summary>
        /// Emits vehicle details for rows that picked a model, vehicle type or colour.
        /// </summary>
        private XElement PrepareVehicleInfoDataXElement()
        {
            var element_MstVehInfoData = new XElement((XName)LandevelEnums.XmlTag.MstVehicleInfo);

            int i = 0;
            foreach (var _data in _importCustomersDataSource)
            {
                i++;
                if (i < _importCustomersDataSource.Count)
                {
                    // Any positive id qualifies. All three of Model, VehicleType and Color must be
                    // non-null.
                    if ((_data.Model.Id > 0)
                        ||
                        (_data.VehicleType.Id > 0)
                        ||
                        (_data.Color.Id > 0)
                       )
                    {
                        // Only vehicle type, model and colour come from the row. The other
                        // arguments are fixed empty strings, zeros and the current time.
                        var dada = _vdh.GetMstVehicleInfoTableXElement(_data.TypeId,_data.TypeId,_data.MstId,
                                                                       _data.VehicleType.Id,string.Empty,
                                                                       string.Empty,0,_data.Model.Id,0,
                                                                       string.Empty,string.Empty,
                                                                       System.DateTime.Now,string.Empty,_data.Color.Id,
                                                                       string.Empty,string.Empty,string.Empty,string.Empty);

                        element_MstVehInfoData.Add(dada);
                    }
                }
            }
            return element_MstVehInfoData;
        }

        /// <summary>
        /// Returns true when at least one of the fourteen address fields is non-blank after
        /// trimming. Each field is trimmed first, so all must be non-null. Example: only City set
        /// to " X " gives true, and all fields empty or spaces gives false.
        /// </summary>
        public bool EnteredAddressDataIsValid(ImportCustomersBodyData data)
        {
            if (!(
                    string.IsNullOrEmpty(data.Address1.Trim())
                    && string.IsNullOrEmpty(data.Address2.Trim())
                    && string.IsNullOrEmpty(data.City.Trim())
                    && string.IsNullOrEmpty(data.PIN.Trim())
                    && string.IsNullOrEmpty(data.MobileNo.Trim())
                    && string.IsNullOrEmpty(data.AltMobileNo.Trim())
                    && string.IsNullOrEmpty(data.OfficeNo.Trim())
                    && string.IsNullOrEmpty(data.ResidenceNo.Trim())
                    && string.IsNullOrEmpty(data.ContactPerson.Trim())
                    && string.IsNullOrEmpty(data.Email.Trim())
                    && string.IsNullOrEmpty(data.AltEmail.Trim())
                    && string.IsNullOrEmpty(data.Address3.Trim())
                    && string.IsNullOrEmpty(data.State.Trim())
                    && string.IsNullOrEmpty(data.Country.Trim())
                  )
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule as EnteredAddressDataIsValid, applied to the fourteen Sec-prefixed delivery
        /// fields. Each must be non-null.
        /// </summary>
        public bool EnteredDeliveryAddressDataIsValid(ImportCustomersBodyData data)
        {
            if (!(
                    string.IsNullOrEmpty(data.SecAddress1.Trim())
                    && string.IsNullOrEmpty(data.SecAddress2.Trim())
                    && string.IsNullOrEmpty(data.SecCity.Trim())
                    && string.IsNullOrEmpty(data.SecPIN.Trim())
                    && string.IsNullOrEmpty(data.SecMobileNo.Trim())
                    && string.IsNullOrEmpty(data.SecAltMobileNo.Trim())
                    && string.IsNullOrEmpty(data.SecOfficeNo.Trim())
                    && string.IsNullOrEmpty(data.SecResidenceNo.Trim())
                    && string.IsNullOrEmpty(data.SecContactPerson.Trim())
                    && string.IsNullOrEmpty(data.SecEmail.Trim())
                    && string.IsNullOrEmpty(data.SecAltEmail.Trim())
                    && string.IsNullOrEmpty(data.SecAddress3.Trim())
                    && string.IsNullOrEmpty(data.SecState.Trim())
                    && string.IsNullOrEmpty(data.SecCountry.Trim())
                  )
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when any of the seven registration fields is non-blank after trimming. All
        /// seven must be non-null.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid(ImportCustomersBodyData data)
        {
            if (!(
                    string.IsNullOrEmpty(data.PAN.Trim())
                    && string.IsNullOrEmpty(data.TIN.Trim())
                    && string.IsNullOrEmpty(data.GST.Trim())
                    && string.IsNullOrEmpty(data.CST.Trim())
                    && string.IsNullOrEmpty(data.LicenceNo.Trim())
                    && string.IsNullOrEmpty(data.CENo.Trim())
                    && string.IsNullOrEmpty(data.CEDivision.Trim())
                  )
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when any of the ten listed values is positive, or when Currency.Id is
        /// positive. Zero and negative values count as not entered. Example: all ten at 0 with
        /// Currency.Id 3 gives true, and everything at 0 including currency gives false.
        /// </summary>
        public bool EnteredPreferencesDataIsValid(ImportCustomersBodyData data)
        {
            if (!(
                    (data.ReferedBy.Id <= 0)
                    && (data.PriceList.Id <= 0)
                    && (data.Agent.Id <= 0)
                    && (data.Transporter.Id <= 0)
                    && (data.Executive.Id <= 0)
                    && (data.CreditLimit <= 0)
                    && (data.DueDays <= 0)
                    && (data.LeadDays <= 0)
                    && (data.BillDiscRate <= 0)
                    && (data.DiscStructure.Id <= 0)
                  )
                  || (data.Currency.Id > 0)
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the collection, seed row included, so every section comes out empty until rows
        /// are added. _importCustomersData still holds the seed and its MstId for later numbering.
        /// </summary>
        public void ClearingValues()
        {
            _importCustomersDataSource.Clear();
        }

    }

}
