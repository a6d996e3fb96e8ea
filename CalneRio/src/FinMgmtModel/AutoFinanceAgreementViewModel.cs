/*
 * Holds the state of a finance agreement form: header fields, two guarantors, an installment
 * schedule with a one-row totals footer, required documents, and the lookup lists behind the
 * form's selections. The constructor loads those lookup lists once. AddHeaderValuesToBody or
 * AddDailyFinanceHeaderValuesToBody turn the header amounts into monthly or daily schedule rows,
 * and UpdateFooterData totals them. Saving goes through the Get...XEle and Get...XElement
 * builders, which serialize the same fields into separate XML sections plus two ledger rows.
 * Loading runs the other way: FillValuesOfTheTransactionForTheEditedVoucherNo walks stored XML,
 * routes each section by element name to a filler method, and resolves stored ids against the
 * preloaded lists.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace CalneRio.FinMgmtModel
{
    public class AutoFinanceAgreementViewModel
    {
        #region properties

        /// <summary>
        /// Header values shared by validation, schedule building and every save builder. Loaders
        /// write into this same instance rather than replacing it, so its nested
        /// VehicleDetailsData, InsuranceDetailsData and OtherCostsData objects must already exist.
        /// </summary>
        public AutoFinanceAgreementsHeaderData _headerData;        

        /// <summary>
        /// First guarantor; Guarantor1FillingValues fills it on load and GetGuarantor1DataXEle
        /// reads it on save.
        /// </summary>
        public GuarantorData _guarantor1Data;

        public GuarantorData _guarantor2Data;

        /// <summary>
        /// Written as MenuItemId into every saved section.
        /// </summary>
        int _menuItemId;

        /// <summary>
        /// Written as TransId into every saved section; the header loaders overwrite it with the
        /// stored TransId in edit mode and with 0 otherwise.
        /// </summary>
        public long _transId;

        string _vs;

        long _userId;

        /// <summary>
        /// Installment schedule rows; both schedule builders and GetInstallmentsValues append to
        /// it, and none of them clear it first.
        /// </summary>
        public ObservableCollection<AutoFinanceAgreementBodyData> _bodyDataSource;

        /// <summary>
        /// Holds the single _summaryData row added in the constructor; UpdateFooterData changes
        /// that object's fields instead of replacing it, so the footer keeps showing the totals
        /// row.
        /// </summary>
        public ObservableCollection<AutoFinanceAgreementBodyData> _footerDataSource;

        public AutoFinanceAgreementBodyData _summaryData;

        /// <summary>
        /// Document rows for the agreement; RequiredDocumentsBodyFillingValues clears it before
        /// reloading, and GetRequriedDocumentTypeDataXEle numbers its rows from 1 when saving.
        /// </summary>
        public ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> _requiredDocumentsDataSource;

        /// <summary>
        /// Lookup lists for the form's selections, filled in ComboBoxesList; the loaders look
        /// stored ids up in these lists.
        /// </summary>
        public List<CommonMstData> AgentList;
        public List<PartyMstData> HypothecatedCompanyList;
        public List<PartyMstData> InterestAccountList;
        public List<PartyMstData> CashAccountList;
        public List<PartyMstData> HirerAccountList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> HirerNameList;
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> DocumentTypesList;

        ListHelper lh;        

        #endregion

        #region Constructor

        public AutoFinanceAgreementViewModel(int menuItemId, int transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            // The int id is widened into the long field; the loaders may later replace it.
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
            // The footer holds the same object as _summaryData, so totals written by
            // UpdateFooterData appear in the footer without re-adding anything.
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

            // Runs last because it appends into the account lists created just above; called
            // before them it would hit null lists.
            ComboBoxesList();
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Fills the lookup lists once per instance. The three account lists collect the results of
        /// one call per group id in MstTypeGroup's groups, and AddRange does not skip repeats, so
        /// an entry returned by two groups appears twice. The other lists are replaced outright
        /// with fresh results.
        /// </summary>
        private void ComboBoxesList()
        {
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branches);

            //Account List
            foreach (int grpId in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> accountsData = lh.GetTop50PartyMstDataList(grpId);

                InterestAccountList.AddRange(accountsData);
            }

            // Fetches the same groups again into a separate list, so HypothecatedCompanyList
            // starts with the same entries as InterestAccountList but is a distinct object.
            foreach (int grpId in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> accountsData = lh.GetTop50PartyMstDataList(grpId);

                HypothecatedCompanyList.AddRange(accountsData);
            }

            foreach (int grpId in new MstTypeGroup().CashAccountsGroup)
            {
                List<PartyMstData> accountsData = lh.GetTop50PartyMstDataList(grpId);

                CashAccountList.AddRange(accountsData);
            }

            // Assigns a reference, not a copy: HirerAccountList and InterestAccountList become the
            // same list object, so a change to either shows in both.
            HirerAccountList = InterestAccountList;

            // AgentList and ExecutiveList are both loaded from MstTypeId.Executives, through two
            // separate calls.
            AgentList = lh.GetCommonMstDataList(MstTypeId.Executives);

            // Replaces the empty list made in the constructor; the same holds for FinanceTypeList
            // and ExecutiveList below.
            DocumentTypesList = lh.GetCommonMstDataList((MstTypeId)1648);

            FinanceTypeList = lh.GetCommonMstDataList((MstTypeId)1649);

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
        }

        /// <summary>
        /// Builds a monthly schedule with flat simple interest. Total interest is AmountGiven ×
        /// Installments × InterestRate / 1200, and principal and interest are each spread evenly
        /// over the installments. Rows are appended to _bodyDataSource, so a second call without
        /// clearing adds a second schedule after the first.
        /// </summary>
        public void AddHeaderValuesToBody()
        {            
            int installments = _headerData.Installments;

            // Even principal per installment; an Installments value of 0 makes this decimal
            // division throw DivideByZeroException before any row is added.
            decimal principalAmount = _headerData.AmountGiven / _headerData.Installments;

            decimal interestRate = _headerData.InterestRate;

            // Dividing by 1200 (12 × 100) treats InterestRate as a yearly percentage charged per
            // month. Example: 12000 given over 12 installments at rate 12 gives 12000 × 12 × 12 /
            // 1200 = 1440.
            decimal totalInterestamt = (_headerData.AmountGiven* installments * _headerData.InterestRate) / 1200;

            _headerData.Interest = totalInterestamt;

            _headerData.InterestRate = interestRate;

            // The first installment falls on FinanceDate itself, so the last one is Installments −
            // 1 months later; for example, 12 installments end 11 months after FinanceDate.
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddMonths(installments - 1);

            // Continuing the example: 1440 / 12 = 120 interest and 12000 / 12 = 1000 principal, so
            // each row's InstallmentAmount is 1120.
            decimal interestamt = totalInterestamt / installments;

            for (int i = 0; i < installments; i++)
            {
                AutoFinanceAgreementBodyData vBodyData = new AutoFinanceAgreementBodyData();
                vBodyData.InstallmentNo = i + 1;
                // Stored as a culture-dependent short date string; GetInstallmentsXEle parses it
                // back with Convert.ToDateTime under the current culture.
                vBodyData.Date = _headerData.FinanceDate.AddMonths(i).ToShortDateString();
                vBodyData.PrincipalAmount = principalAmount;
                vBodyData.InterestAmount = interestamt;
                vBodyData.InstallmentAmount = vBodyData.PrincipalAmount + vBodyData.InterestAmount;

                _bodyDataSource.Add(vBodyData);
            }
        }

        /// <summary>
        /// Builds a daily schedule. Interest is taken once as a percentage of AmountGiven and is
        /// not spread into the rows, which carry principal only. HirerReceivable, the amount left
        /// after deducting interest, feeds the second ledger row in GetLedgerDataXElement.
        /// </summary>
        public void AddDailyFinanceHeaderValuesToBody()
        {
            int installments = _headerData.Installments;

            decimal interestAmt;

            // With a rate of 0, the Interest already on the header is kept, so an interest amount
            // entered directly is used as is. Example: 10000 at rate 10 gives Interest 1000.
            if (_headerData.InterestRate > 0 )
            {
                interestAmt = (_headerData.AmountGiven * _headerData.InterestRate) / 100;
                _headerData.Interest = interestAmt;
            }
            
            // Continuing the example: 10000 − 1000 leaves HirerReceivable at 9000.
            _headerData.HirerReceivable = _headerData.AmountGiven - _headerData.Interest;

            // Counted in days, like the monthly case in months: 100 installments end 99 days after
            // FinanceDate.
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddDays(installments-1);

            // Example: 10000 over 100 installments is 100 per row. InterestAmount is never set on
            // these rows and keeps the type's default.
            decimal principalAmt = _headerData.AmountGiven / _headerData.Installments;


            for (int i = 0; i < installments; i++)
            {
                AutoFinanceAgreementBodyData vBodyData = new AutoFinanceAgreementBodyData();
                vBodyData.InstallmentNo = i + 1;
                // Uses yyyy-MM-dd here, unlike the monthly builder's short date;
                // GetInstallmentsXEle converts either form with Convert.ToDateTime.
                vBodyData.Date = _headerData.FinanceDate.AddDays(i).ToString("yyyy-MM-dd");
                vBodyData.PrincipalAmount = principalAmt;
                vBodyData.InstallmentAmount = vBodyData.PrincipalAmount;

                _bodyDataSource.Add(vBodyData);
            }
        }

        /// <summary>
        /// Copies hirer contact details from each child of the given element, so with several
        /// children the last child's values remain. Every listed attribute must exist:
        /// XElement.Attribute returns null for a missing name, and .Value would then throw
        /// NullReferenceException. MemAge must also parse as an int.
        /// </summary>
        public void HirerDetailsFilling(XElement dataXEle)
        {
            foreach (XElement vItem in dataXEle.Elements())
            {
                // SurName feeds FatherName and LineInfo feeds FirmName; GetHirerDataXEle saves
                // these fields as FatherOrHusbandName and FirmOrBusinessName.
                _headerData.FatherName = vItem.Attribute("SurName").Value;
                _headerData.Age = Convert.ToInt32(vItem.Attribute("MemAge").Value);
                _headerData.FirmName = vItem.Attribute("LineInfo").Value;
                _headerData.Address1 = vItem.Attribute("Address1").Value;
                _headerData.Address2 = vItem.Attribute("Address2").Value;
                _headerData.City = vItem.Attribute("City").Value;
                _headerData.PIN = vItem.Attribute("PIN").Value;
                _headerData.AltMobile = vItem.Attribute("AltMobileNo").Value;
                _headerData.Mobile = vItem.Attribute("MobileNo").Value;
            }
        }
        /// <summary>
        /// Sums the current schedule into the single footer row; an empty schedule yields zeros.
        /// GetSubElements calls it after every loaded section, and code that builds or edits rows
        /// must call it for the footer to change.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.PrincipalAmount = _bodyDataSource.Sum(x => x.PrincipalAmount);
            _summaryData.InterestAmount = _bodyDataSource.Sum(x => x.InterestAmount);
            _summaryData.InstallmentAmount = _bodyDataSource.Sum(x => x.InstallmentAmount);

        }
        /// <summary>
        /// Same checks as HeaderValidation, plus a required PaymentAccount with a positive Id. The
        /// outer test relies on &amp;&amp; short-circuiting so each BaseData is null-checked before
        /// the inner test reads its Id. Branch and InterestAccount themselves are dereferenced
        /// directly and must not be null.
        /// </summary>
        public bool HeaderValidationForDFA()
        {
            // Either Interest or InterestRate may be the positive value. This matches
            // AddDailyFinanceHeaderValuesToBody, which keeps an entered Interest when the rate is
            // 0.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.HirerName != null && _headerData.FinanceType != null && _headerData.AmountGiven > 0 && (_headerData.Interest > 0 || _headerData.InterestRate > 0 ) && _headerData.Installments > 0 && _headerData.InterestAccount.BaseData!=null)
            {
                // PaymentAccount is required here because GetLedgerDataXElement and
                // GetHeaderDataXElement read PaymentAccount.BaseData.Id.
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.FinanceType.Id > 0 && _headerData.HirerName.Id>0 && _headerData.InterestAccount.BaseData.Id > 0 && _headerData.PaymentAccount.BaseData != null && _headerData.PaymentAccount.BaseData.Id>0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Validation without the payment-account requirement; an unset selection shows up as a
        /// null reference or an Id of 0, and either fails the check.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.HirerName!=null && _headerData.FinanceType!=null && _headerData.AmountGiven>0 && (_headerData.Interest>0 || _headerData.InterestRate>0) && _headerData.Installments>0 && _headerData.InterestAccount.BaseData != null)
            {
                if ( _headerData.Branch.BaseData.Id > 0 && _headerData.FinanceType.Id>0 && _headerData.HirerName.Id>0 && _headerData.InterestAccount.BaseData.Id>0 )
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// True only when the schedule has at least one row; row contents are not checked.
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

        #region Save Methods

        /// <summary>
        /// Builds the general voucher header. Besides MenuItemId and TransId, only Date, BranchId,
        /// AccountId, ContraAccountId, ExecutiveId and Remarks carry form values; the rest are
        /// fixed zeros, empty strings or the current date. HeaderFillingValues reads back just
        /// those six form fields. Branch, PaymentAccount, HirerAccount and Executive must be set,
        /// since their Ids are read directly.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");

            // AccountId carries the payment account and ContraAccountId carries the hirer account;
            // HeaderFillingValues maps them back the same way, against CashAccountList and
            // HirerAccountList.
            XElement dataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.HirerAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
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
                new XAttribute("RefBillDate", string.Empty),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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

            return headerXEle;
        }

        /// <summary>
        /// Builds the agreement section with the vehicle, insurance and cost details nested inside
        /// it: AgreementsHeader &gt; AgreementsHeaderData &gt; AgreementDetailsData &gt;
        /// VehicleDetails, InsuranceDetails, OtherCosts &gt; their ...Data elements.
        /// AgreementsHeaderFillingValues relies on this depth when it reads
        /// vItem.Elements().Elements().Elements().
        /// </summary>
        public XElement GetAgreementsHeaderDataXEle()
        {
            XElement dataXEle = new XElement("AgreementDetailsData");

            XElement VehicleDetails = new XElement("VehicleDetails",
                new XElement("VehicleDetailsData",
                    new XAttribute("VehicleNo", _headerData.VehicleDetailsData.VehicleNo),
                    new XAttribute("ModelId", _headerData.VehicleDetailsData.Model.Id),
                    new XAttribute("ColorId", _headerData.VehicleDetailsData.Color.Id),
                    new XAttribute("ChassisNo", _headerData.VehicleDetailsData.ChassisNo),
                    new XAttribute("EngNo", _headerData.VehicleDetailsData.EngNo),
                    new XAttribute("ManufacturingDate", _headerData.VehicleDetailsData.MfgDate.ToString("yyyy-MM-dd"))
                    ));


            XElement InsuranceDetails = new XElement("InsuranceDetails",
                new XElement("InsuranceDetailsData",
                    new XAttribute("InsuranceCompany", _headerData.InsuranceDetailsData.InsuranceCompany),
                    new XAttribute("InsurancePremium", _headerData.InsuranceDetailsData.InsurancePremium),
                    new XAttribute("InsuranceExpiryDate", _headerData.InsuranceDetailsData.InsuranceExpiryDate.ToString("yyyy-MM-dd"))
                    ));

            XElement OtherCosts = new XElement("OtherCosts",
                new XElement("OtherCostsData",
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



            // The three groups go into AgreementDetailsData here, and that element is added under
            // AgreementsHeaderData further down, giving the depth the loader expects.
            dataXEle.Add(VehicleDetails, InsuranceDetails, OtherCosts);

            XElement headerXEle = new XElement("AgreementsHeader");

            // HypothecatedCompany must be set, because its Id is read directly, though the loader
            // treats HypothecatedCompanyId as optional. FinanceDate and FinalPaymentDate are
            // DateTime values, which XAttribute writes in XML date-time form and
            // Convert.ToDateTime reads back. Remarks is written empty in this section; the header
            // section carries the form's remarks.
            XElement dataXEle1 = new XElement("AgreementsHeaderData",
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

            dataXEle1.Add(dataXEle);

            headerXEle.Add(dataXEle1);
            return headerXEle;
        }

        /// <summary>
        /// Saves the hirer's age and the two names that HirerDetailsFilling fills; the address and
        /// phone fields read by HirerDetailsFilling are not part of this element.
        /// </summary>
        public XElement GetHirerDataXEle()
        {
            XElement dataXEle = new XElement("HirerInfo",
                new XElement("HirerInfoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("FatherOrHusbandName", _headerData.FatherName),
                new XAttribute("FirmOrBusinessName", _headerData.FirmName)));

            return dataXEle;
        }

        public XElement GetGuarantor1DataXEle()
        {
            // Email is always written empty; Guarantor1FillingValues reads back every attribute
            // except Email, MenuItemId and TransId.
            XElement dataXEle = new XElement("Guarantor1",
                  new XElement("Guarantor1Data",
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
                new XAttribute("Email", "")));

            return dataXEle;
        }

        /// <summary>
        /// Same layout as GetGuarantor1DataXEle, filled from the second guarantor's fields and read
        /// back by Guarantor2FillingValues.
        /// </summary>
        public XElement GetGuarantor2DataXEle()
        {
            XElement dataXEle = new XElement("Guarantor2",
                new XElement("Guarantor2Data",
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
                new XAttribute("Email", "")));

            return dataXEle;
        }

        /// <summary>
        /// Writes one InstallmentsData element per schedule row, in list order. It also stores the
        /// running number in each row's RNo, so every call renumbers the live rows from 1.
        /// AgreementNo is written empty on each row.
        /// </summary>
        public XElement GetInstallmentsXEle()
        {
            XElement installmentsDataXE = new XElement("Installments");

            int rowNumber = 0;
            foreach (AutoFinanceAgreementBodyData vRow in _bodyDataSource)
            {
                rowNumber += 1;
                vRow.RNo = rowNumber;
                // Row dates may be short-date strings or yyyy-MM-dd depending on which builder
                // made them; both are normalized to yyyy-MM-dd here, and an unparseable string
                // throws FormatException.
                DateTime dt = Convert.ToDateTime(vRow.Date);
                XElement dataXEle = new XElement("InstallmentsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rowNumber),
                    new XAttribute("AgreementNo", string.Empty),
                    new XAttribute("InstallmentNo", vRow.InstallmentNo),
                    new XAttribute("Date", dt.ToString("yyyy-MM-dd")),
                    new XAttribute("PrincipalAmount", vRow.PrincipalAmount),
                    new XAttribute("InterestAmount", vRow.InterestAmount),
                    new XAttribute("InstallmentAmount", vRow.InstallmentAmount),
                    new XAttribute("LineInfo", vRow.LineInfo));

                installmentsDataXE.Add(dataXEle);
            }
            return installmentsDataXE;
        }

        /// <summary>
        /// Writes one element per document row, numbered from 1. The agreement number and hirer id
        /// go into attributes named AdmissionNo and StudentId. A row without a DocumentType throws
        /// NullReferenceException when its Id is read.
        /// </summary>
        public XElement GetRequriedDocumentTypeDataXEle()
        {
            XElement dataXEle = new XElement("RequiredDocuments");

            int rowNumber = 0;
            foreach (StudentAdmissionRequiredDocumentsBodyData vRow in _requiredDocumentsDataSource)
            {
                rowNumber += 1;
                XElement hdrDataXEle = new XElement("RequiredDocumentData",
                    new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rowNumber),
                   new XAttribute("AdmissionNo", _headerData.AgreementNo),
                   new XAttribute("StudentId", _headerData.HirerName.Id),
                   new XAttribute("DocumentTypeId", vRow.DocumentType.Id),
                   new XAttribute("DocumentTypePath", vRow.ImagePath),
                   new XAttribute("DocumentTypeImage", string.Empty),
                   new XAttribute("Checked", vRow.Select)
                   );
                dataXEle.Add(hdrDataXEle);
            }
           return dataXEle;
        }

        /// <summary>
        /// Produces two ledger rows, each with the hirer's id: one with the interest account and
        /// the Interest amount, one with the payment account and HirerReceivable. When
        /// HirerReceivable was computed as AmountGiven − Interest, the two amounts add up to
        /// AmountGiven, for example 1000 + 9000 = 10000.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement ledgerXE = new XElement("Ledger");

            //Acc of Interest Amount
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXE, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.InterestAccount.BaseData.Id, _headerData.HirerName.Id, _headerData.Interest, 0, _headerData.Remarks, 0, _headerData.Interest, 0);

            //Acc of HireReceiveable Amount
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXE, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id, _headerData.HirerName.Id, _headerData.HirerReceivable, 0, _headerData.Remarks, 0, _headerData.HirerReceivable, 0);

            return ledgerXE;
        }

        #endregion

        /// <summary>
        /// Loads a stored transaction into this instance. The XML is walked two levels down, and
        /// each grandchild is dispatched by name in GetSubElements; editMode decides whether the
        /// stored TransId is kept. Only the required documents are cleared first, so loading into
        /// an instance that already holds schedule rows appends to them.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {

            foreach (XElement vXEle in editedDataXEle.Elements())
            {
                foreach (XElement vXE in vXEle.Elements())
                {
                    GetSubElements(vXE, editMode);
                }

            }

        }

        /// <summary>
        /// Routes one section by element name; a name that matches no branch loads nothing.
        /// UpdateFooterData runs after every section, matched or not, so the footer totals reflect
        /// whatever installments have been loaded so far.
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
        /// Fills the voucher-header fields saved by GetHeaderDataXElement. This method and
        /// AgreementsHeaderFillingValues both set _transId, so with editMode false it ends up 0
        /// whichever section is read last.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement vItem in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the stored id is kept, so later saves carry it; otherwise every
                    // later save writes TransId 0.
                    _transId = Convert.ToInt64(vItem.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                _headerData.Date = Convert.ToDateTime(vItem.Attribute("Date").Value);
                // Ids are resolved against the lists loaded in ComboBoxesList; HirerAccountList is
                // the same object as InterestAccountList.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(vItem.Attribute("BranchId").Value, BranchList);                
                _headerData.HirerAccount = lh.GetPartyMstDataByGivenList(vItem.Attribute("ContraAccountId").Value, HirerAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(vItem.Attribute("AccountId").Value, CashAccountList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(vItem.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = vItem.Attribute("Remarks").Value;

            }
        }

        /// <summary>
        /// Fills the agreement fields and the nested vehicle, insurance and cost details written by
        /// GetAgreementsHeaderDataXEle. A lookup that finds no match leaves the earlier value in
        /// place rather than clearing it.
        /// </summary>
        private void AgreementsHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement vItem in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(vItem.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                _headerData.AgreementNo = vItem.Attribute("AgreementNo").Value;
                // HirerName is replaced only when HirerNameList holds an entry with this Id; the
                // constructor creates that list empty and ComboBoxesList adds nothing to it.
                List<CommonMstData> testList = HirerNameList.Where(x => x.Id.Equals(Convert.ToInt64(vItem.Attribute("HirerNameId").Value))).ToList();
                if (testList != null && testList.Count > 0)
                {
                    _headerData.HirerName = testList[0];
                }

                _headerData.AmountGiven = Convert.ToDecimal(vItem.Attribute("AmountGiven").Value);
                _headerData.InterestRate = Convert.ToDecimal(vItem.Attribute("InterestRate").Value);
                _headerData.Installments = Convert.ToInt32(vItem.Attribute("Installments").Value);
                _headerData.Interest = Convert.ToDecimal(vItem.Attribute("Interest").Value);
                // Recomputed from the loaded amounts rather than read from the XML; for example,
                // AmountGiven 10000 and Interest 1000 give 9000.
                _headerData.HirerReceivable = _headerData.AmountGiven - _headerData.Interest;

                List<PartyMstData> InterestList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(vItem.Attribute("InterestAccountId").Value))).ToList();
                if (InterestList != null && InterestList.Count > 0)
                {
                    _headerData.InterestAccount = InterestList[0];
                }

                List<CommonMstData> lstFinanceTypeList = FinanceTypeList.Where(x => x.Id.Equals(Convert.ToInt64(vItem.Attribute("FinanceTypeId").Value))).ToList();
                if (lstFinanceTypeList != null && lstFinanceTypeList.Count > 0)
                {
                    _headerData.FinanceType = lstFinanceTypeList[0];
                }

                // Only this attribute is checked for presence; data without it leaves
                // HypothecatedCompany unchanged, while every other attribute read here must exist.
                if (vItem.Attribute("HypothecatedCompanyId") != null)
                    _headerData.HypothecatedCompany = lh.GetPartyMstDataByGivenList(vItem.Attribute("HypothecatedCompanyId").Value, HypothecatedCompanyList);

                _headerData.FinanceDate = Convert.ToDateTime(vItem.Attribute("FinanceDate").Value);
                _headerData.FinalPaymentDate = Convert.ToDateTime(vItem.Attribute("FinalPaymentDate").Value);



                // Three levels below AgreementsHeaderData are the VehicleDetailsData,
                // InsuranceDetailsData and OtherCostsData elements; other names at that depth are
                // skipped.
                if (vItem.HasElements)
                {
                    foreach (XElement vItem1 in vItem.Elements().Elements().Elements())
                    {
                        if (vItem1.Name.ToString() == "VehicleDetailsData")
                        {
                            _headerData.VehicleDetailsData.VehicleNo = vItem1.Attribute("VehicleNo").Value;
                            _headerData.VehicleDetailsData.ChassisNo = vItem1.Attribute("ChassisNo").Value;
                            _headerData.VehicleDetailsData.EngNo = vItem1.Attribute("EngNo").Value;
                            _headerData.VehicleDetailsData.MfgDate = Convert.ToDateTime(vItem1.Attribute("ManufacturingDate").Value);
                            // Model and Color are looked up by id through lh.GetCommonMstData
                            // rather than in a preloaded list.
                            _headerData.VehicleDetailsData.Model = lh.GetCommonMstData(vItem1.Attribute("ModelId").Value);
                            _headerData.VehicleDetailsData.Color = lh.GetCommonMstData(vItem1.Attribute("ColorId").Value);
                        }
                        else if (vItem1.Name.ToString() == "InsuranceDetailsData")
                        {
                            _headerData.InsuranceDetailsData.InsuranceCompany = vItem1.Attribute("InsuranceCompany").Value;
                            _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(vItem1.Attribute("InsurancePremium").Value);
                            _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(vItem1.Attribute("InsuranceExpiryDate").Value);
                        }
                        else if (vItem1.Name.ToString() == "OtherCostsData")
                        {
                            _headerData.OtherCostsData.AgreementFee = Convert.ToDecimal(vItem1.Attribute("AgreementFee").Value);
                            _headerData.OtherCostsData.HypothecationFee = Convert.ToDecimal(vItem1.Attribute("HypothecationFee").Value);
                            _headerData.OtherCostsData.InsuranceFee = Convert.ToDecimal(vItem1.Attribute("InsuranceFee").Value);
                            _headerData.OtherCostsData.InspectionFee = Convert.ToDecimal(vItem1.Attribute("InspectionFee").Value);
                            _headerData.OtherCostsData.BankFee = Convert.ToDecimal(vItem1.Attribute("BankFee").Value);
                            _headerData.OtherCostsData.StaffFee = Convert.ToDecimal(vItem1.Attribute("StaffFee").Value);
                            _headerData.OtherCostsData.HPCharges = Convert.ToDecimal(vItem1.Attribute("HPCharges").Value);
                            _headerData.OtherCostsData.TOCharges = Convert.ToDecimal(vItem1.Attribute("TOCharges").Value);
                            _headerData.OtherCostsData.OtherCharges = Convert.ToDecimal(vItem1.Attribute("OtherCharges").Value);
                            _headerData.OtherCostsData.TransferFee = Convert.ToDecimal(vItem1.Attribute("TransferFee").Value);
                            // TotalOtherCost is not saved; it is rebuilt here as the sum of the
                            // ten fees just read.
                            _headerData.TotalOtherCost = _headerData.OtherCostsData.AgreementFee + _headerData.OtherCostsData.HypothecationFee + _headerData.OtherCostsData.TransferFee + _headerData.OtherCostsData.BankFee + _headerData.OtherCostsData.StaffFee + _headerData.OtherCostsData.InsuranceFee + _headerData.OtherCostsData.InspectionFee + _headerData.OtherCostsData.HPCharges + _headerData.OtherCostsData.TOCharges + _headerData.OtherCostsData.OtherCharges;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads only the two names; the hirer's age written by GetHirerDataXEle is not restored
        /// here.
        /// </summary>
        private void HirerInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement vItem in headerXEle.Elements())
            {
                _headerData.FatherName = vItem.Attribute("FatherOrHusbandName").Value;
                _headerData.FirmName = vItem.Attribute("FirmOrBusinessName").Value;
            }
        }

        private void Guarantor1FillingValues(XElement headerXEle)
        {
            foreach (XElement vItem in headerXEle.Elements())
            {
                _guarantor1Data.GuarantorName = vItem.Attribute("Name").Value;
                _guarantor1Data.GuarantorAddress1 = vItem.Attribute("Address1").Value;
                _guarantor1Data.GuarantorAddress2 = vItem.Attribute("Address2").Value;
                _guarantor1Data.GuarantorAddress3 = vItem.Attribute("Address3").Value;
                _guarantor1Data.GuarantorOccupation = vItem.Attribute("Occupation").Value;
                _guarantor1Data.GuarantorCity = vItem.Attribute("City").Value;
                _guarantor1Data.GuarantorPin = vItem.Attribute("PIN").Value;
                _guarantor1Data.GuarantorPhone = vItem.Attribute("Phone").Value;
                _guarantor1Data.GuarantorMobile = vItem.Attribute("MobileNo").Value;
            }
        }


        private void Guarantor2FillingValues(XElement headerXEle)
        {
            foreach (XElement vItem in headerXEle.Elements())
            {
                _guarantor2Data.GuarantorName = vItem.Attribute("Name").Value;
                _guarantor2Data.GuarantorAddress1 = vItem.Attribute("Address1").Value;
                _guarantor2Data.GuarantorAddress2 = vItem.Attribute("Address2").Value;
                _guarantor2Data.GuarantorAddress3 = vItem.Attribute("Address3").Value;
                _guarantor2Data.GuarantorOccupation = vItem.Attribute("Occupation").Value;
                _guarantor2Data.GuarantorCity = vItem.Attribute("City").Value;
                _guarantor2Data.GuarantorPin = vItem.Attribute("PIN").Value;
                _guarantor2Data.GuarantorPhone = vItem.Attribute("Phone").Value;
                _guarantor2Data.GuarantorMobile = vItem.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Does not clear _bodyDataSource before loading, unlike
        /// RequiredDocumentsBodyFillingValues, so rows already present stay ahead of the loaded
        /// ones.
        /// </summary>
        private void InstallmentsFillingValues(XElement XEle)
        {

            GetInstallmentsValues(XEle);

        }

        /// <summary>
        /// Turns each InstallmentsData child into a schedule row and skips other child names. RNo
        /// is not read back, and dates are converted to the culture's short-date form used by the
        /// monthly builder.
        /// </summary>
        public void GetInstallmentsValues(XElement XEle)
        {
            foreach (XElement vItem in XEle.Elements())
            {
                if (vItem.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceAgreementBodyData _opt = new AutoFinanceAgreementBodyData();
                    _opt.InstallmentNo = Convert.ToInt32(vItem.Attribute("InstallmentNo").Value);
                    DateTime dt = Convert.ToDateTime(vItem.Attribute("Date").Value);

                    _opt.Date = dt.ToShortDateString();
                    _opt.PrincipalAmount = Convert.ToDecimal(vItem.Attribute("PrincipalAmount").Value);
                    _opt.InterestAmount = Convert.ToDecimal(vItem.Attribute("InterestAmount").Value);
                    _opt.InstallmentAmount = Convert.ToDecimal(vItem.Attribute("InstallmentAmount").Value);
                    _opt.LineInfo = vItem.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(_opt);

                }
            }
        }

        /// <summary>
        /// Clearing first means a reload replaces the document rows instead of adding to them.
        /// </summary>
        private void RequiredDocumentsBodyFillingValues(XElement XEle)
        {
            _requiredDocumentsDataSource.Clear();
            GetRequiredDocumentsBodyValues(XEle);
        }

        /// <summary>
        /// Rebuilds document rows from RequiredDocumentsData children and skips other names.
        /// </summary>
        public void GetRequiredDocumentsBodyValues(XElement accountsXEle)
        {

            foreach (XElement vItem in accountsXEle.Elements())
            {
                if (vItem.Name.ToString() == "RequiredDocumentsData")
                {
                    StudentAdmissionRequiredDocumentsBodyData body = new StudentAdmissionRequiredDocumentsBodyData();

                    long DocumentTypeId = Convert.ToInt64(vItem.Attribute("DocumentTypeId").Value);
                    // An id of 0 or less, or one missing from DocumentTypesList, leaves the row
                    // without a DocumentType.
                    if (DocumentTypeId > 0)
                    {
                        List<CommonMstData> lstDocumentTypesList = DocumentTypesList.Where(x => x.Id.Equals(DocumentTypeId)).ToList();
                        if (lstDocumentTypesList != null && lstDocumentTypesList.Count > 0)
                            body.DocumentType = lstDocumentTypesList[0];
                    }
                    // Only a Checked value of 1 selects the row; any other integer leaves Select
                    // at its default, and a non-numeric value throws FormatException.
                    int select = Convert.ToInt32(vItem.Attribute("Checked").Value);
                    if (select == 1)
                    {
                        body.Select = 1;
                    }

                    // The path attribute is optional; without it, ImagePath keeps its default.
                    if (vItem.Attribute("DocumentTypePath") != null)
                        body.ImagePath = vItem.Attribute("DocumentTypePath").Value;

                    _requiredDocumentsDataSource.Add(body);

                }
            }
        }
    }
}
