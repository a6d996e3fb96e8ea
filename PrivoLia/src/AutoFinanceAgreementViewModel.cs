/*
 * Holds the working state of a vehicle or daily finance agreement form: header values, two
 * guarantors, an installment schedule, a required-documents list and lookup lists of master
 * records loaded once by the constructor. The schedule methods turn the header's amount, rate and
 * installment count into one body row per installment, and UpdateFooterData totals those rows into
 * the single footer row. For saving, the validation methods check the header and body, then
 * separate methods turn each part into its own XElement, along with two ledger lines. For loading,
 * FillValuesOfTheTransactionForTheEditedVoucherNo walks a stored transaction's XML and sends each
 * part, by element name, to a fill method that looks up master items in the lists, so those lists
 * must be loaded first. The editMode flag decides whether the stored TransId is kept or reset to
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.Helpers;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// The form works on the public fields directly; the private fields keep the menu, transaction
    /// and user context that is written into every XML element this class builds.
    /// </summary>
    public class AutoFinanceAgreementViewModel
    {
        #region Private Variables

        /// <summary>
        /// Header values shared by schedule generation, validation and every XML builder; the load
        /// methods overwrite its properties in place rather than replacing the object.
        /// </summary>
        public AutoFinanceAgreementsHeaderData _headerData = null;
        public GuarantorData _guarantor1Data = null;
        public GuarantorData _guarantor2Data = null;
      
        private int _menuItemId = 0;
        /// <summary>
        /// 0 while the agreement is new; set from the stored TransId when a transaction is loaded
        /// in edit mode, and written back into every XElement built here.
        /// </summary>
        public long _transId = 0;
        private string _vs = string.Empty;
        private long _userId = 0;
    
        /// <summary>
        /// The body holds one row per installment. The footer holds exactly one row, _summaryData,
        /// whose amounts UpdateFooterData replaces with the body totals.
        /// </summary>
        public ObservableCollection<AutoFinanceAgreementBodyData> _bodyDataSource = null;
        public ObservableCollection<AutoFinanceAgreementBodyData> _footerDataSource = null;
        public AutoFinanceAgreementBodyData _summaryData = null;

        public ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> _requiredDocumentsDataSource = null;
       
        /// <summary>
        /// Lookup lists filled by ComboBoxesList and searched by the load methods to turn stored
        /// ids back into objects.
        /// </summary>
        public List<CommonMstData> AgentList = null;
        public List<PartyMstData> HypothecatedCompanyList = null;
        public List<PartyMstData> InterestAccountList = null;
        public List<PartyMstData> CashAccountList = null;
        public List<PartyMstData> HirerAccountList = null;
        public List<PartyMstData> BranchList = null;
        public List<CommonMstData> HirerNameList = null;
        public List<CommonMstData> FinanceTypeList = null;
        public List<CommonMstData> ExecutiveList = null;
        public List<CommonMstData> DocumentTypesList = null;
     
        #endregion
        #region Constructors
        /// <summary>
        /// transId arrives as an int and is stored in a long field. The collections and lists must
        /// exist before ComboBoxesList runs, because it appends to several of them with AddRange.
        /// </summary>
        public AutoFinanceAgreementViewModel(int menuItemId, int transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            lh = new ListHelper();
          
            _headerData = new AutoFinanceAgreementsHeaderData();
            _summaryData = new AutoFinanceAgreementBodyData();

            _guarantor1Data = new GuarantorData();
            _guarantor2Data = new GuarantorData();

            _bodyDataSource = new ObservableCollection<AutoFinanceAgreementBodyData>();         
            _footerDataSource = new ObservableCollection<AutoFinanceAgreementBodyData>();
            // The footer collection always holds this same object, so later changes to
            // _summaryData's amounts show in the footer without adding or replacing rows.
            _footerDataSource.Add(_summaryData);
            _requiredDocumentsDataSource = new ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();

            InterestAccountList = new List<PartyMstData>();
            HypothecatedCompanyList = new List<PartyMstData>();
            CashAccountList = new List<PartyMstData>();
            HirerAccountList = new List<PartyMstData>();
            HirerNameList = new List<CommonMstData>();
            FinanceTypeList = new List<CommonMstData>();
            ExecutiveList = new List<CommonMstData>();
            DocumentTypesList = new List<CommonMstData>();
      
            // Runs last so that the lists it appends to are already created; the load methods
            // depend on the lists it fills.
            ComboBoxesList();
        }
        #endregion
        #region Methods

        #region Initial Methods

        /// <summary>
        /// Loads the master data the form offers for selection. Interest and hypothecated-company
        /// lists are built by separate loops over the same AccountsGroup type ids, so each is its
        /// own list object; cash accounts come from CashAccountsGroup.
        /// </summary>
        private void ComboBoxesList()
        {
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branches);
            int mstTypeId = 0;
            List<PartyMstData> subList = null;

            foreach (int mId in new MstTypeGroup().AccountsGroup)
            {
                mstTypeId = mId;
                subList = lh.GetTop50PartyMstDataList(mstTypeId);
                InterestAccountList.AddRange(subList);
            }

            foreach (int mId in new MstTypeGroup().AccountsGroup)
            {
                mstTypeId = mId;
                subList = lh.GetTop50PartyMstDataList(mstTypeId);

                HypothecatedCompanyList.AddRange(subList);
            }

            foreach (int mId in new MstTypeGroup().CashAccountsGroup)
            {
                mstTypeId = mId;
                subList = lh.GetTop50PartyMstDataList(mstTypeId);

                CashAccountList.AddRange(subList);
            }
            // Assigns the reference, not a copy: HirerAccountList and InterestAccountList are the
            // same list object from here on, so HeaderFillingValues looks up the hirer account
            // among the interest accounts.
            HirerAccountList = InterestAccountList;

            // AgentList and ExecutiveList are filled by two separate calls with the same
            // Executives type id.
            AgentList = lh.GetCommonMstDataList(MstTypeId.Executives);
            DocumentTypesList = lh.GetCommonMstDataList(MstTypeId.EduMgmtDocumentTypes);
            FinanceTypeList = lh.GetCommonMstDataList(MstTypeId.EduMgmtAdmissionTypes);
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);        
        }
  
        #endregion

        #region Body Methods
        /// <summary>
        /// Builds a monthly flat-interest schedule and adds it to _bodyDataSource without clearing
        /// rows that are already there. Installments must be above zero, because it is the divisor
        /// for both principal and interest per installment.
        /// </summary>
        public void AddHeaderValuesToBody()
        {
            int installments = _headerData.Installments;

            decimal principal = (_headerData.AmountGiven / _headerData.Installments);

            decimal tmpInterestRate = _headerData.InterestRate;

            // Flat interest over the whole term, with the rate read as a percentage per month.
            // Example: AmountGiven 12000, Installments 12, InterestRate 2 gives 12000 × 12 × 2 /
            // 1200 = 240.
            decimal interest = (_headerData.AmountGiven * _headerData.Installments * _headerData.InterestRate) / (12 * 100);
            _headerData.Interest = interest;
            _headerData.InterestRate = tmpInterestRate;
            // The first installment falls on FinanceDate itself, so the last falls installments −
            // 1 months later; 12 installments from 15 January end on 15 December.
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddMonths(installments - 1);

            decimal interestPerInstallment = new decimal();
            // Spreads interest evenly: 240 / 12 = 20 per installment. With principal 12000 / 12 =
            // 1000, each row has InstallmentAmount 1020.
            interestPerInstallment = interest / installments;

            for (int i = 0; i < installments; i++)
            {
                AutoFinanceAgreementBodyData bItem = new AutoFinanceAgreementBodyData();
                bItem.InstallmentNo = i + 1;
                // Stored as a culture-dependent short date string; GetInstallmentsXEle parses it
                // back with Convert.ToDateTime, so both steps must run under the same culture.
                bItem.Date = _headerData.FinanceDate.AddMonths(i).ToShortDateString();
                bItem.PrincipalAmount = principal;
                bItem.InterestAmount = interestPerInstallment;
                bItem.InstallmentAmount = bItem.PrincipalAmount + bItem.InterestAmount;
                _bodyDataSource.Add(bItem);
            }
        }

        /// <summary>
        /// Builds a daily schedule in which interest is taken from the amount up front rather than
        /// spread across the rows. Each row carries principal only, and its InterestAmount is left
        /// at its default.
        /// </summary>
        public void AddDailyFinanceHeaderValuesToBody()
        {
            int installments = _headerData.Installments;

            // Increment Logic
            if (_headerData.InterestRate > 0)
            {
                // Only runs when a rate is set; when the rate is zero, an Interest value already
                // on the header is kept. Example: AmountGiven 10000 at rate 10 gives Interest
                // 1000.
                decimal intAmt = _headerData.AmountGiven * _headerData.InterestRate / 100;
                _headerData.Interest = intAmt;
            }
            // The amount actually handed over: 10000 − 1000 = 9000. GetLedgerDataXElement posts
            // this figure against the payment account.
            _headerData.HirerReceivable = _headerData.AmountGiven - _headerData.Interest;
            // One installment per day starting on FinanceDate, so 100 installments end 99 days
            // later.
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddDays(installments - 1);

            decimal principal = (_headerData.AmountGiven / _headerData.Installments);

            for (int i = 0; i < installments; i++)
            {
                AutoFinanceAgreementBodyData bItem = new AutoFinanceAgreementBodyData();
                bItem.InstallmentNo = i + 1;
                // Unlike the monthly schedule, rows here use an invariant yyyy-MM-dd format, which
                // Convert.ToDateTime in GetInstallmentsXEle can also read.
                bItem.Date = _headerData.FinanceDate.AddDays(i).ToString("yyyy-MM-dd");
                bItem.PrincipalAmount = principal;
                bItem.InstallmentAmount = bItem.PrincipalAmount;
                _bodyDataSource.Add(bItem);
            }
        }

        /// <summary>
        /// Copies hirer contact details from each child element onto the header, so when there are
        /// several children the last one wins. Every attribute read here must be present, otherwise
        /// .Value throws, and MemAge must parse as an integer.
        /// </summary>
        public void HirerDetailsFilling(XElement dataXEle)
        {
            foreach (XElement XEle in dataXEle.Elements())
            {
                _headerData.FatherName = XEle.Attribute("SurName").Value;
                _headerData.Age = Convert.ToInt32(XEle.Attribute("MemAge").Value);
                _headerData.FirmName = XEle.Attribute("LineInfo").Value;
                _headerData.Address1 = XEle.Attribute("Address1").Value;
                _headerData.Address2 = XEle.Attribute("Address2").Value;
                _headerData.City = XEle.Attribute("City").Value;
                _headerData.PIN = XEle.Attribute("PIN").Value;
                _headerData.AltMobile = XEle.Attribute("AltMobileNo").Value;
                _headerData.Mobile = XEle.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Recomputes the three totals on the shared footer row. An empty body gives zero totals;
        /// daily rows add their default InterestAmount to the interest total.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.PrincipalAmount = _bodyDataSource.Sum(x => (x.PrincipalAmount));
            _summaryData.InterestAmount = _bodyDataSource.Sum(x => (x.InterestAmount));      
            _summaryData.InstallmentAmount = _bodyDataSource.Sum(x => (x.InstallmentAmount));
        }
     
        #endregion

        #region Validation Methods

        /// <summary>
        /// Save check for the daily finance form. Same as HeaderValidation, but it also requires a
        /// payment account. The first block tests presence; only when all pass does the second
        /// block read the Ids, so the BaseData null checks must come before the Id checks. Branch,
        /// InterestAccount and PaymentAccount themselves are assumed non-null.
        /// </summary>
        public bool HeaderValidationForDFA()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                _headerData.Branch.BaseData != null &&         
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.HirerName != null &&
                _headerData.FinanceType != null &&                
                _headerData.AmountGiven > 0 &&
                (_headerData.Interest > 0 || _headerData.InterestRate>0 )&&
                _headerData.Installments > 0 &&
                _headerData.InterestAccount.BaseData != null &&
                _headerData.PaymentAccount.BaseData != null)
            {
                // A selected item whose Id is 0 or less counts as no selection.
                if (_headerData.Branch.BaseData.Id > 0 &&
                    _headerData.FinanceType.Id > 0 &&
                    _headerData.HirerName.Id > 0 &&
                    _headerData.InterestAccount.BaseData.Id > 0 &&
                    _headerData.PaymentAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Save check without the payment account requirement. GetHeaderDataXElement and
        /// GetLedgerDataXElement still read PaymentAccount.BaseData.Id, so it must be set before
        /// those are called.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                _headerData.Branch.BaseData != null &&         
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.HirerName != null &&
                _headerData.FinanceType != null &&                 
                _headerData.AmountGiven > 0 &&
                (_headerData.Interest > 0 || _headerData.InterestRate > 0) &&
                _headerData.Installments > 0 &&
                _headerData.InterestAccount.BaseData != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 &&
                    _headerData.FinanceType.Id > 0 &&
                    _headerData.HirerName.Id > 0 &&
                    _headerData.InterestAccount.BaseData.Id > 0)                  
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true once at least one installment row exists; the rows' contents are not
        /// checked.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
                {
                return true;
            }
            return false;
        }

        #endregion
        #region Xml Methods

        /// <summary>
        /// Builds the Header/HeaderData element. Only Date, branch, payment and hirer accounts,
        /// executive, remarks and the ids come from the form; every other attribute is a fixed 0 or
        /// empty string, and DueDate and LRDate take today's date. XAttribute throws on a null
        /// value, so Remarks and DateAsString must not be null, and HirerAccount, PaymentAccount
        /// and Executive must be set. HeaderFillingValues reads back the AccountId,
        /// ContraAccountId, BranchId, ExecutiveId, Date and Remarks names.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {                    
            #region Header 

            XElement headerXEle = new XElement("Header");

            XElement dataXEle = new XElement("HeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", _headerData.DateAsString),
            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
            new XAttribute("LocationId", 0),
            new XAttribute("AccountId", _headerData.PaymentAccount.BaseData.Id),
            new XAttribute("ContraAccountId", _headerData.HirerAccount.BaseData.Id),
            new XAttribute("VATAccountId",0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", 0),
            new XAttribute("ExecutiveId", _headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", 0),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", string.Empty),
            new XAttribute("RefBillDate",string.Empty),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", 0),
            new XAttribute("ServiceTaxAccountId", 0),             
            new XAttribute("BEDAccountId", 0),  
            new XAttribute("EdCessAccountId", 0),            
            new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", 0),
            new XAttribute("Waybill", 0), 
            new XAttribute("Vehicle", 0), 
            new XAttribute("Driver", 0), 
            new XAttribute("CurrencyId", 0), 
            new XAttribute("ExchangeRateTypeId", 0), 
            new XAttribute("ExchangeRate", 0),
            new XAttribute("BinId", 0), 
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(dataXEle);

            #endregion

            return headerXEle;
        }
        /// <summary>
        /// Builds AgreementsHeader/AgreementsHeaderData with a nested AgreementDetailsData holding
        /// vehicle, insurance and other-cost details. AgreementsHeaderFillingValues reaches the
        /// innermost *Data elements through exactly three Elements() levels, so this nesting depth
        /// must stay the same.
        /// </summary>
        public XElement GetAgreementsHeaderDataXEle()
        {
            #region AgreementDetails

            XElement agreementDetailsXEle = new XElement("AgreementDetailsData");

            // VehicleDetails
            XElement vehicleDetailsXEle;            
            // Model and Color are written as Ids only, and the manufacturing date in yyyy-MM-dd
            // format; on load they are rebuilt through lh.GetCommonMstData.
            vehicleDetailsXEle = new XElement("VehicleDetails", new XElement("VehicleDetailsData",
                                        new XAttribute("VehicleNo", _headerData.VehicleDetailsData.VehicleNo),
                                        new XAttribute("ModelId", _headerData.VehicleDetailsData.Model.Id),
                                        new XAttribute("ColorId", _headerData.VehicleDetailsData.Color.Id),
                                        new XAttribute("ChassisNo", _headerData.VehicleDetailsData.ChassisNo),
                                        new XAttribute("EngNo", _headerData.VehicleDetailsData.EngNo),
                                        new XAttribute("ManufacturingDate", _headerData.VehicleDetailsData.MfgDate.ToString("yyyy-MM-dd"))));

            //Insurance Details     
            XElement insuranceDetailsXEle;
            insuranceDetailsXEle = new XElement("InsuranceDetails", new XElement("InsuranceDetailsData",
                                                new XAttribute("InsuranceCompany", _headerData.InsuranceDetailsData.InsuranceCompany),
                                                new XAttribute("InsurancePremium", _headerData.InsuranceDetailsData.InsurancePremium),
                                                new XAttribute("InsuranceExpiryDate", _headerData.InsuranceDetailsData.InsuranceExpiryDate.ToString("yyyy-MM-dd"))));

            // Other Costs
            XElement otherCostsXEle;
            otherCostsXEle = new XElement("OtherCosts", new XElement("OtherCostsData",
                                            new XAttribute("AgreementFee", _headerData.OtherCostsData.AgreementFee),
                                            new XAttribute("HypothecationFee", _headerData.OtherCostsData.HypothecationFee),
                                            new XAttribute("TransferFee", _headerData.OtherCostsData.TransferFee),
                                            new XAttribute("BankFee", _headerData.OtherCostsData.BankFee),
                                            new XAttribute("StaffFee", _headerData.OtherCostsData.StaffFee),
                                            new XAttribute("InsuranceFee", _headerData.OtherCostsData.InsuranceFee),
                                            new XAttribute("InspectionFee", _headerData.OtherCostsData.InspectionFee),
                                            new XAttribute("HPCharges", _headerData.OtherCostsData.HPCharges),
                                             new XAttribute("TOCharges", _headerData.OtherCostsData.TOCharges),
                                             new XAttribute("OtherCharges", _headerData.OtherCostsData.OtherCharges)
                                            ));

            agreementDetailsXEle.Add(vehicleDetailsXEle, insuranceDetailsXEle, otherCostsXEle);

            #endregion

            #region Agreement Header

            XElement agreementsHeaderXEle = new XElement("AgreementsHeader");

            // FinanceDate and FinalPaymentDate are passed as DateTime values, which XAttribute
            // writes in XML date format; the loader parses them with Convert.ToDateTime. Remarks
            // here is always empty; the form's remarks go into HeaderData instead.
            XElement dataXEle = new XElement("AgreementsHeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("AgreementNo", _headerData.AgreementNo),
            new XAttribute("HirerNameId", _headerData.HirerName.Id),
            new XAttribute("AmountGiven", _headerData.AmountGiven),
            new XAttribute("InterestRate", _headerData.InterestRate),
            new XAttribute("Installments", _headerData.Installments),
             new XAttribute("InterestAccountId", _headerData.InterestAccount.BaseData.Id),
             new XAttribute("FinanceTypeId", _headerData.FinanceType.Id),
            new XAttribute("FinanceDate", _headerData.FinanceDate),
            new XAttribute("Interest", _headerData.Interest),
            new XAttribute("Remarks", string.Empty),              
            new XAttribute("HypothecatedCompanyId", _headerData.HypothecatedCompany.BaseData.Id),           
            new XAttribute("FinalPaymentDate", _headerData.FinalPaymentDate));                

            dataXEle.Add(agreementDetailsXEle);
            agreementsHeaderXEle.Add(dataXEle);

            return agreementsHeaderXEle;

            #endregion
        }
     
        /// <summary>
        /// Writes the hirer's age, father or husband name and firm name. HirerInfoFillingValues
        /// reads back only the two name attributes.
        /// </summary>
        public XElement GetHirerDataXEle()
        {       
            #region HirerInfo

            XElement hirerInfoXEle = new XElement("HirerInfo", new XElement("HirerInfoData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("AgreementNo", _headerData.AgreementNo),
               new XAttribute("Age", _headerData.Age),
               new XAttribute("FatherOrHusbandName", _headerData.FatherName),
               new XAttribute("FirmOrBusinessName", _headerData.FirmName)));
          
            #endregion
      
            return hirerInfoXEle;
        }
        /// <summary>
        /// Serializes the first guarantor. Email is always written empty, and the attribute names
        /// match those read by Guarantor1FillingValues.
        /// </summary>
        public XElement GetGuarantor1DataXEle()
        {
            #region Guarantor

            XElement guarantor1XEle = new XElement("Guarantor1", new XElement("Guarantor1Data",
                                                                            new XAttribute("MenuItemId", _menuItemId),
                                                                            new XAttribute("TransId", _transId),
                                                                            new XAttribute("Name", _guarantor1Data.GuarantorName),
                                                                            new XAttribute("Address1", _guarantor1Data.GuarantorAddress1),
                                                                            new XAttribute("Address2", _guarantor1Data.GuarantorAddress2),
                                                                            new XAttribute("Address3", _guarantor1Data.GuarantorAddress3),
                                                                            new XAttribute("Occupation", _guarantor1Data.GuarantorOccupation),
                                                                            new XAttribute("City", _guarantor1Data.GuarantorCity),
                                                                            new XAttribute("PIN", _guarantor1Data.GuarantorPin),
                                                                            new XAttribute("Phone", _guarantor1Data.GuarantorPhone),
                                                                            new XAttribute("MobileNo", _guarantor1Data.GuarantorMobile),
                                                                            new XAttribute("Email", string.Empty)));
            #endregion           
            return guarantor1XEle;
        }
        /// <summary>
        /// Same layout as the first guarantor, read back by Guarantor2FillingValues.
        /// </summary>
        public XElement GetGuarantor2DataXEle()
        {
            #region Guarantor

            XElement guarantor2XEle = new XElement("Guarantor2", new XElement("Guarantor2Data",
                                                                            new XAttribute("MenuItemId", _menuItemId),
                                                                            new XAttribute("TransId", _transId),
                                                                            new XAttribute("Name", _guarantor2Data.GuarantorName),
                                                                            new XAttribute("Address1", _guarantor2Data.GuarantorAddress1),
                                                                            new XAttribute("Address2", _guarantor2Data.GuarantorAddress2),
                                                                            new XAttribute("Address3", _guarantor2Data.GuarantorAddress3),
                                                                            new XAttribute("Occupation", _guarantor2Data.GuarantorOccupation),
                                                                            new XAttribute("City", _guarantor2Data.GuarantorCity),
                                                                            new XAttribute("PIN", _guarantor2Data.GuarantorPin),
                                                                            new XAttribute("Phone", _guarantor2Data.GuarantorPhone),
                                                                            new XAttribute("MobileNo", _guarantor2Data.GuarantorMobile),
                                                                            new XAttribute("Email", string.Empty)));
            #endregion
            return guarantor2XEle;
        }
        /// <summary>
        /// Serializes the schedule in collection order. RNo is renumbered from 1 on every call and
        /// also written back onto each row.
        /// </summary>
        public XElement GetInstallmentsXEle()
        {      
            #region XEle
            XElement accountsXEle = new XElement("Installments");
         
            int rNo = 0;
            foreach (AutoFinanceAgreementBodyData item in _bodyDataSource)
            {
                rNo++;
                item.RNo = rNo;
                // Parses the row's stored date string (short date for monthly rows, yyyy-MM-dd for
                // daily rows) so that the XML always carries yyyy-MM-dd.
                var date = Convert.ToDateTime(item.Date);
                    XElement dataXEle = new XElement("InstallmentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("AgreementNo", string.Empty),                
                    new XAttribute("InstallmentNo", item.InstallmentNo),                    
                    new XAttribute("Date", date.ToString("yyyy-MM-dd")),
                    new XAttribute("PrincipalAmount", item.PrincipalAmount),
                    new XAttribute("InterestAmount", item.InterestAmount), 
                    new XAttribute("InstallmentAmount", item.InstallmentAmount), 
                    new XAttribute("LineInfo", item.LineInfo));

                    accountsXEle.Add(dataXEle);              
            }
            #endregion
            return accountsXEle;
        }
        /// <summary>
        /// Serializes the document checklist under student-admission attribute names: the agreement
        /// number goes in AdmissionNo and the hirer's Id in StudentId. Each row's DocumentType must
        /// be set, because its Id is read.
        /// </summary>
        public XElement GetRequriedDocumentTypeDataXEle()
        {     
            #region XEle
            XElement accountsXEle = new XElement("RequiredDocuments");
         
            int rNo = 0;
            foreach (StudentAdmissionRequiredDocumentsBodyData item in _requiredDocumentsDataSource)
            {
                rNo++;
                XElement dataXEle = new XElement("RequiredDocumentData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rNo),
                                new XAttribute("AdmissionNo", _headerData.AgreementNo),
                                 new XAttribute("StudentId", _headerData.HirerName.Id),
                                new XAttribute("DocumentTypeId", item.DocumentType.Id),                
                                new XAttribute("DocumentTypePath", item.ImagePath),
                                new XAttribute("DocumentTypeImage", string.Empty),
                                new XAttribute("Checked", item.Select));

                accountsXEle.Add(dataXEle); 
            }
            #endregion
            return accountsXEle;
        }
        /// <summary>
        /// Posts the agreement as two ledger lines with the same date, branch and hirer: Interest
        /// against the interest account and HirerReceivable against the payment account. When
        /// HirerReceivable was derived as AmountGiven − Interest, the two lines add up to
        /// AmountGiven, for example 1000 + 9000 = 10000.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {  
            #region Ledger

            XElement ledgerXEle = new XElement("Ledger");
            VoucherDataHelper vdh = new VoucherDataHelper();

            vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, 
            _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.InterestAccount.BaseData.Id,
            _headerData.HirerName.Id, _headerData.Interest, 0, _headerData.Remarks, 0, _headerData.Interest, 0);  


                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, 
                 _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id,
                  _headerData.HirerName.Id, _headerData.HirerReceivable, 0, _headerData.Remarks, 0, _headerData.HirerReceivable, 0);     
                    
            #endregion
            return ledgerXEle;
        }

        #endregion

        #region Jasper Methods

        #endregion

        #region Modify & Deletion Methods

        /// <summary>
        /// Loads a stored transaction in two levels: each child of the root, then each grandchild,
        /// which GetSubElements matches by name. When editMode is false, TransId is reset to 0, so
        /// what is loaded is saved as a new transaction.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement elements in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in elements.Elements())
                {
                    GetSubElements(headerXEle, editMode);
                }
            }
        }

        /// <summary>
        /// Sends an element to its fill method by exact name match; an unknown name is ignored.
        /// UpdateFooterData runs after every element, so the footer totals are current as soon as
        /// installments have been loaded.
        /// </summary>
        private void GetSubElements(XElement XEle, bool editMode)
        {
            if (XEle.Name.ToString() == "Header")
            {
                HeaderFillingValues(XEle, editMode);
            }
            else if (XEle.Name.ToString() == "AgreementsHeader")
            {
                AgreementsHeaderFillingValues(XEle, editMode);
            }
            else if (XEle.Name.ToString() == "AHHirerInfo")
            {
                HirerInfoFillingValues(XEle);
            }
         
            else if (XEle.Name.ToString() == "Guarantor1")
            {
                Guarantor1FillingValues(XEle);
            }
            else if (XEle.Name.ToString() == "Guarantor2")
            {
                Guarantor2FillingValues(XEle);
            }
            else if (XEle.Name.ToString() == "Installments")
            {
                InstallmentsFillingValues(XEle);            
            }

            else if (XEle.Name.ToString() == "RequiredDocuments")
            {
                RequiredDocumentsBodyFillingValues(XEle);              
            }

            UpdateFooterData();
        }

        /// <summary>
        /// Restores header fields from HeaderData. The lookups search the lists loaded by
        /// ComboBoxesList; the hirer account is found in HirerAccountList, which is the same list
        /// as InterestAccountList.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement itemEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // Both this method and AgreementsHeaderFillingValues set _transId, so
                    // whichever element is processed last decides its value.
                    _transId = Convert.ToInt64(itemEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(itemEle.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(itemEle.Attribute("BranchId").Value, BranchList);
                _headerData.HirerAccount = lh.GetPartyMstDataByGivenList(itemEle.Attribute("ContraAccountId").Value, HirerAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(itemEle.Attribute("AccountId").Value, CashAccountList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(itemEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = itemEle.Attribute("Remarks").Value;
            }
        }        
        
        /// <summary>
        /// Restores agreement terms, then the nested vehicle, insurance and cost details.
        /// HirerName, InterestAccount and FinanceType are replaced only when the stored Id matches
        /// an entry in their lists; otherwise the previous value stays.
        /// </summary>
        private void AgreementsHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement XEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.AgreementNo = XEle.Attribute("AgreementNo").Value;

                List<CommonMstData> tmpList1 = HirerNameList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("HirerNameId").Value))).ToList();
                if (tmpList1 != null && tmpList1.Count > 0)
                {
                    _headerData.HirerName = tmpList1[0];
                }
                    _headerData.AmountGiven = Convert.ToDecimal(XEle.Attribute("AmountGiven").Value);
                    _headerData.InterestRate = Convert.ToDecimal(XEle.Attribute("InterestRate").Value);
                    _headerData.Installments = Convert.ToInt32(XEle.Attribute("Installments").Value);
                    _headerData.Interest =  Convert.ToDecimal(XEle.Attribute("Interest").Value);
                    // Recomputed from the stored amount and interest rather than read from the
                    // XML, matching the daily-finance rule: 10000 − 1000 = 9000.
                    _headerData.HirerReceivable = (_headerData.AmountGiven) - (_headerData.Interest);
              
                    List<PartyMstData> tmpList2 = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("InterestAccountId").Value))).ToList();
                    if (tmpList2 != null && tmpList2.Count > 0)
                    {
                        _headerData.InterestAccount = tmpList2[0];
                    }
                    List<CommonMstData> tmpList4 = FinanceTypeList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("FinanceTypeId").Value))).ToList();
                    if (tmpList4 != null && tmpList4.Count > 0)
                    {
                        _headerData.FinanceType = tmpList4[0];
                    }
                    // Optional attribute: if it is missing, the current HypothecatedCompany is
                    // left as it is.
                    if (XEle.Attribute("HypothecatedCompanyId") != null)
                        _headerData.HypothecatedCompany = lh.GetPartyMstDataByGivenList(XEle.Attribute("HypothecatedCompanyId").Value, HypothecatedCompanyList);
                    _headerData.FinanceDate = Convert.ToDateTime(XEle.Attribute("FinanceDate").Value);
                    _headerData.FinalPaymentDate = Convert.ToDateTime(XEle.Attribute("FinalPaymentDate").Value);

                    if (XEle.HasElements)
                    {
                        // Goes from AgreementsHeaderData through AgreementDetailsData and the
                        // VehicleDetails, InsuranceDetails and OtherCosts wrappers down to their
                        // *Data children, matching the nesting built by
                        // GetAgreementsHeaderDataXEle.
                        foreach (var ele in XEle.Elements().Elements().Elements())
                        {
                            if (ele.Name.ToString() == "VehicleDetailsData")
                            {
                                // Writes into the existing VehicleDetailsData object, so it must
                                // already exist on the header.
                                _headerData.VehicleDetailsData.VehicleNo = ele.Attribute("VehicleNo").Value;
                                _headerData.VehicleDetailsData.ChassisNo = ele.Attribute("ChassisNo").Value;
                                _headerData.VehicleDetailsData.EngNo = ele.Attribute("EngNo").Value;
                                _headerData.VehicleDetailsData.MfgDate = Convert.ToDateTime(ele.Attribute("ManufacturingDate").Value);

                                _headerData.VehicleDetailsData.Model = lh.GetCommonMstData(ele.Attribute("ModelId").Value);
                                _headerData.VehicleDetailsData.Color = lh.GetCommonMstData(ele.Attribute("ColorId").Value);
                            }
                            else if (ele.Name.ToString() == "InsuranceDetailsData")
                            {
                                _headerData.InsuranceDetailsData.InsuranceCompany = ele.Attribute("InsuranceCompany").Value;
                                _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(ele.Attribute("InsurancePremium").Value);
                                _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(ele.Attribute("InsuranceExpiryDate").Value);
                            }
                            else if (ele.Name.ToString() == "OtherCostsData")
                            {
                                _headerData.OtherCostsData.AgreementFee = Convert.ToDecimal(ele.Attribute("AgreementFee").Value);
                                _headerData.OtherCostsData.HypothecationFee = Convert.ToDecimal(ele.Attribute("HypothecationFee").Value);                                
                                _headerData.OtherCostsData.InsuranceFee = Convert.ToDecimal(ele.Attribute("InsuranceFee").Value);
                                _headerData.OtherCostsData.InspectionFee = Convert.ToDecimal(ele.Attribute("InspectionFee").Value);
                                _headerData.OtherCostsData.BankFee = Convert.ToDecimal(ele.Attribute("BankFee").Value);
                                _headerData.OtherCostsData.StaffFee = Convert.ToDecimal(ele.Attribute("StaffFee").Value);  
                                _headerData.OtherCostsData.HPCharges = Convert.ToDecimal(ele.Attribute("HPCharges").Value);
                                 _headerData.OtherCostsData.TOCharges = Convert.ToDecimal(ele.Attribute("TOCharges").Value);
                                 _headerData.OtherCostsData.OtherCharges = Convert.ToDecimal(ele.Attribute("OtherCharges").Value);
                                _headerData.OtherCostsData.TransferFee = Convert.ToDecimal(ele.Attribute("TransferFee").Value);


                                // Sum of all ten fee fields, for example 500 + 300 + 200 + 0 + 0 +
                                // 0 + 0 + 0 + 0 + 0 = 1000. It is recomputed only when an
                                // OtherCostsData element is loaded.
                                _headerData.TotalOtherCost =  _headerData.OtherCostsData.AgreementFee +
                                                                _headerData.OtherCostsData.HypothecationFee +
                                                                _headerData.OtherCostsData.TransferFee +
                                                                _headerData.OtherCostsData.BankFee +
                                                                 _headerData.OtherCostsData.StaffFee +
                                                                _headerData.OtherCostsData.InsuranceFee +
                                                                _headerData.OtherCostsData.InspectionFee +
                                                                 _headerData.OtherCostsData.HPCharges +
                                                                _headerData.OtherCostsData.TOCharges +
                                                                _headerData.OtherCostsData.OtherCharges;



                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Restores only the two name fields; age and contact details are not set here.
        /// </summary>
        private void HirerInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement itemEle in headerXEle.Elements())
            {
                _headerData.FatherName = itemEle.Attribute("FatherOrHusbandName").Value;
                _headerData.FirmName = itemEle.Attribute("FirmOrBusinessName").Value;
            }
        }
    
        /// <summary>
        /// Copies every child's attributes onto the first guarantor, so the last child wins. All
        /// nine attributes must be present.
        /// </summary>
        private void Guarantor1FillingValues(XElement headerXEle)
        {
            foreach (XElement itemEle in headerXEle.Elements())
            {
                _guarantor1Data.GuarantorName = itemEle.Attribute("Name").Value;
                _guarantor1Data.GuarantorAddress1 = itemEle.Attribute("Address1").Value;
                _guarantor1Data.GuarantorAddress2 = itemEle.Attribute("Address2").Value;
                _guarantor1Data.GuarantorAddress3 = itemEle.Attribute("Address3").Value;
                _guarantor1Data.GuarantorOccupation = itemEle.Attribute("Occupation").Value;
                _guarantor1Data.GuarantorCity = itemEle.Attribute("City").Value;
                _guarantor1Data.GuarantorPin = itemEle.Attribute("PIN").Value;
                _guarantor1Data.GuarantorPhone = itemEle.Attribute("Phone").Value;
                _guarantor1Data.GuarantorMobile = itemEle.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Same as Guarantor1FillingValues, but for the second guarantor.
        /// </summary>
        private void Guarantor2FillingValues(XElement headerXEle)
        {
            foreach (XElement itemEle in headerXEle.Elements())
            {
                _guarantor2Data.GuarantorName = itemEle.Attribute("Name").Value;
                _guarantor2Data.GuarantorAddress1 = itemEle.Attribute("Address1").Value;
                _guarantor2Data.GuarantorAddress2 = itemEle.Attribute("Address2").Value;
                _guarantor2Data.GuarantorAddress3 = itemEle.Attribute("Address3").Value;
                _guarantor2Data.GuarantorOccupation = itemEle.Attribute("Occupation").Value;
                _guarantor2Data.GuarantorCity = itemEle.Attribute("City").Value;
                _guarantor2Data.GuarantorPin = itemEle.Attribute("PIN").Value;
                _guarantor2Data.GuarantorPhone = itemEle.Attribute("Phone").Value;
                _guarantor2Data.GuarantorMobile = itemEle.Attribute("MobileNo").Value;
            }
        }

        private void InstallmentsFillingValues(XElement XEle)
        {
            GetInstallmentsValues(XEle);                       
        }
   
        /// <summary>
        /// Appends stored rows to _bodyDataSource without clearing it first, so calling it twice
        /// duplicates the schedule. Children with other names are skipped.
        /// </summary>
        public void GetInstallmentsValues(XElement XEle)
        {
            foreach (XElement itemEle in XEle.Elements())
            {
                if (itemEle.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceAgreementBodyData bItem = new AutoFinanceAgreementBodyData();
                    bItem.InstallmentNo = Convert.ToInt32(itemEle.Attribute("InstallmentNo").Value);
                    var date = Convert.ToDateTime(itemEle.Attribute("Date").Value);
                    // Converted to a short date string, the same format AddHeaderValuesToBody
                    // uses, so loaded rows display like generated monthly rows.
                    bItem.Date = date.ToShortDateString();
                    bItem.PrincipalAmount = Convert.ToDecimal(itemEle.Attribute("PrincipalAmount").Value);
                    bItem.InterestAmount = Convert.ToDecimal(itemEle.Attribute("InterestAmount").Value); 
                    bItem.InstallmentAmount = Convert.ToDecimal(itemEle.Attribute("InstallmentAmount").Value);
                    bItem.LineInfo = itemEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(bItem);
                }
            }
        

        }
        /// <summary>
        /// Unlike installments, the document list is cleared before refilling, so repeated loads do
        /// not pile up rows.
        /// </summary>
        private void RequiredDocumentsBodyFillingValues(XElement XEle)
        {
            _requiredDocumentsDataSource.Clear();
            GetRequiredDocumentsBodyValues(XEle);
         
        }
        /// <summary>
        /// Rebuilds checklist rows. DocumentTypeId 0, or an Id not found in DocumentTypesList,
        /// leaves DocumentType at its default.
        /// </summary>
        public void GetRequiredDocumentsBodyValues(XElement accountsXEle)
        {
            foreach (XElement itemEle in accountsXEle.Elements())
            {
                if (itemEle.Name.ToString() == "RequiredDocumentsData")
                {
                    StudentAdmissionRequiredDocumentsBodyData rItem = new StudentAdmissionRequiredDocumentsBodyData();
                    long DocumentTypeId = Convert.ToInt64(itemEle.Attribute("DocumentTypeId").Value);
                    if(DocumentTypeId>0)
                    {
                        List<CommonMstData> tmpDList = DocumentTypesList.Where(x => x.Id.Equals(DocumentTypeId)).ToList();
                        if (tmpDList.Count > 0)
                        {
                            rItem.DocumentType = tmpDList[0];
                        }
                    }
                    // Only a stored 1 sets Select; any other integer leaves Select at the row's
                    // default. Checked must parse as an integer.
                    int alreadySelected = Convert.ToInt32(itemEle.Attribute("Checked").Value);

                    if (alreadySelected == 1)
                    {
                        rItem.Select = 1;
                    }
                    // Optional attribute; if it is missing, ImagePath keeps its default.
                    if (itemEle.Attribute("DocumentTypePath") != null)
                        rItem.ImagePath = itemEle.Attribute("DocumentTypePath").Value;
                    _requiredDocumentsDataSource.Add(rItem);
                }
            }
        }



        #endregion

     
   
        /// <summary>
        /// Created in the constructor before ComboBoxesList runs, and used by it and by the load
        /// methods to fetch and match master data.
        /// </summary>
        ListHelper lh = null;
        #endregion
    }
}
