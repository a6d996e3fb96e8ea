/*
 * Builds, saves and reloads a finance agreement made of header fields, an installment schedule,
 * two guarantors and a required-documents list, all held in public fields and observable
 * collections. The constructors load lookup lists through ListHelper. Callers then fill the header
 * and generate a schedule with AddHeaderValuesToBody (monthly) or
 * AddDailyFinanceHeaderValuesToBody (daily), total it with UpdateFooterData, and check it with
 * HeaderValidation or HeaderValidationForDFA. The Get...XEle methods turn that state into XML
 * sections, and FillValuesOfTheTransactionForTheEditedVoucherNo reads such sections back,
 * resolving stored ids against the lookup lists. _menuItemId and _transId are stamped into every
 * outgoing section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using PrivoLia.FinMgmtModel;
using PrivoLia.Helpers;
namespace PrivoLia
{   
    public class AgrementsViewModel
    {
        /// <summary>
        /// Header values shared by the schedule generators, the validators and the XML builders;
        /// reloading overwrites its properties in place rather than replacing the object.
        /// </summary>
        public AutoFinanceAgrementData _headerData;
        public GuarantorData _guarantor1Data, _guarantor2Data;
        int _menuItemId;
        /// <summary>
        /// Written into every XML section as TransId. The reload methods set it from the stored
        /// TransId in edit mode and to zero otherwise, so it can change after construction. It is a
        /// long although both constructors take an int.
        /// </summary>
        public long _transId;
        string _vs;
        long _userId;

        /// <summary>
        /// Installment rows. Both generators and GetInstallmentsValues append to it, and
        /// GetInstallmentsXEle numbers the rows in this order.
        /// </summary>
        public ObservableCollection<AgreementsBodyData> _bodyDataSource;
        /// <summary>
        /// In the four-argument constructor it holds exactly _summaryData, so UpdateFooterData
        /// changes the footer row by editing that object. The two-argument constructor does not
        /// create it.
        /// </summary>
        public ObservableCollection<AgreementsBodyData> _footerDataSource;
        /// <summary>
        /// Totals row, recalculated from _bodyDataSource by UpdateFooterData.
        /// </summary>
        public AgreementsBodyData _summaryData;

        public ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> _requiredDocumentsDataSource;

        /// <summary>
        /// The lookup lists are filled by ComboBoxesList, and the reload code resolves stored ids
        /// against them, so an id missing from a list cannot be restored.
        /// </summary>
        public List<CommonMstData> AgentList;
        public List<PartyMstData> InterestAccountList;
        public List<PartyMstData> CashAccountList;
        /// <summary>
        /// After ComboBoxesList runs, this is the same list object as InterestAccountList, so a
        /// change to either shows in both.
        /// </summary>
        public List<PartyMstData> HirerAccountList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> HirerNameList;
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;

        public List<CommonMstData> DocumentTypesList;

        /// <summary>
        /// The one ListHelper used for every lookup load and every id resolution.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// The full constructor also keeps vs and userId, places _summaryData in the footer
        /// collection and starts with an empty body. The lists that ComboBoxesList extends with
        /// AddRange must exist before that call, which is why they are created first.
        /// </summary>
        public AgrementsViewModel(int menuItemId, int transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;

            lh = new ListHelper();

            _headerData = new PrivoLia.FinMgmtModel.AutoFinanceAgrementData();
            _summaryData = new AgreementsBodyData();

            _guarantor1Data = new GuarantorData();
            _guarantor2Data = new GuarantorData();

            _bodyDataSource = new ObservableCollection<AgreementsBodyData>();
            _footerDataSource = new ObservableCollection<AgreementsBodyData>();
            _footerDataSource.Add(_summaryData);
            _requiredDocumentsDataSource = new ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();

            InterestAccountList = new List<PartyMstData>();
            CashAccountList = new List<PartyMstData>();
            HirerAccountList = new List<PartyMstData>();
            HirerNameList = new List<CommonMstData>();
            FinanceTypeList = new List<CommonMstData>();
            ExecutiveList = new List<CommonMstData>();
            DocumentTypesList = new List<CommonMstData>();
            ComboBoxesList();
        }
        /// <summary>
        /// In this shorter constructor the body starts with one blank AgreementsBodyData row,
        /// _footerDataSource stays null, and _vs and _userId keep their defaults. Lookup lists are
        /// loaded the same way as in the full constructor.
        /// </summary>
        public AgrementsViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            _headerData = new PrivoLia.FinMgmtModel.AutoFinanceAgrementData();
            _summaryData = new AgreementsBodyData();
            _guarantor1Data = new GuarantorData();
            _guarantor2Data = new GuarantorData();
            _bodyDataSource = new ObservableCollection<AgreementsBodyData>();
            _requiredDocumentsDataSource = new ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();
            _bodyDataSource.Add(new AgreementsBodyData());
            InterestAccountList = new List<PartyMstData>();
            CashAccountList = new List<PartyMstData>();
            HirerAccountList = new List<PartyMstData>();
            HirerNameList = new List<CommonMstData>();
            FinanceTypeList = new List<CommonMstData>();
            ExecutiveList = new List<CommonMstData>();
            DocumentTypesList = new List<CommonMstData>();

            ComboBoxesList();
        }   
        /// <summary>
        /// Interest accounts are the concatenation of the lists for every id in AccountsGroup, and
        /// cash accounts are built the same way from CashAccountsGroup. These two are appended to,
        /// so they rely on the constructor having created them; the other lists are replaced
        /// outright. HirerNameList is not touched here.
        /// </summary>
        void ComboBoxesList()
        {

            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branches);
            foreach (int item in new MstTypeGroup().AccountsGroup)
            {
                int mstTypeId = item;
                List<PartyMstData> list = lh.GetTop50PartyMstDataList(mstTypeId);
                InterestAccountList.AddRange(list);
            }
            foreach (int mstType in new MstTypeGroup().CashAccountsGroup)
            {
                int mstTypeId = mstType;
                List<PartyMstData> list = lh.GetTop50PartyMstDataList(mstTypeId);
                CashAccountList.AddRange(list);
            }
            // This aliases rather than copies, so hirer account lookups search the interest
            // account entries.
            HirerAccountList = InterestAccountList;
            // AgentList and ExecutiveList both come from the Executives type through separate
            // calls, so they are distinct list objects.
            AgentList = lh.GetCommonMstDataList(MstTypeId.Executives);

            DocumentTypesList = lh.GetCommonMstDataList(MstTypeId.EduMgmtDocumentTypes);
            FinanceTypeList = lh.GetCommonMstDataList(MstTypeId.EduMgmtAdmissionTypes);

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
        }
        /// <summary>
        /// Builds a monthly schedule with equal principal and equal interest per installment, using
        /// simple interest AmountGiven × Installments × InterestRate / 1200 (1200 is 12 × 100).
        /// Example: 12000 given over 12 installments at rate 2 gives interest 240, so each row has
        /// principal 1000, interest 20 and installment 1020, dated FinanceDate plus 0 to 11 months,
        /// and FinalPaymentDate is plus 11 months. Installments of zero makes the decimal division
        /// throw DivideByZeroException.
        /// </summary>
        public void AddHeaderValuesToBody()
        {
            int noOfInstallments = _headerData.Installments;
            decimal eachPrincipalAmount = _headerData.AmountGiven / _headerData.Installments;
            decimal iRate = _headerData.InterestRate;
            decimal totInterest = (_headerData.AmountGiven * noOfInstallments * _headerData.InterestRate) / 1200;
            _headerData.Interest = totInterest;
            // iRate was read before anything changed, so this writes back the same rate.
            _headerData.InterestRate = iRate;
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddMonths(noOfInstallments - 1);
            decimal eachInterestAmount = totInterest / noOfInstallments;
            for (int i = 0; i < noOfInstallments; i++)
            {
                AgreementsBodyData row = new AgreementsBodyData();
                row.InstallmentNo = i + 1;
                // The date is stored as a culture-dependent short date string, which
                // GetInstallmentsXEle parses back with Convert.ToDateTime under the current
                // culture.
                row.Date = _headerData.FinanceDate.AddMonths(i).ToShortDateString();
                row.PrincipalAmount = eachPrincipalAmount;
                row.InterestAmount = eachInterestAmount;
                row.InstallmentAmount = row.PrincipalAmount + row.InterestAmount;
                // Rows are appended without clearing, so existing rows (such as the two-argument
                // constructor's blank row) stay ahead of the schedule, and a second call
                // duplicates it.
                _bodyDataSource.Add(row);
            }
        }
        /// <summary>
        /// Builds a daily schedule that collects principal only. When InterestRate is positive,
        /// Interest becomes a flat percent of AmountGiven; otherwise the Interest already in the
        /// header is kept, and HirerReceivable is AmountGiven less Interest. Example: 10000 at rate
        /// 10 over 100 installments gives Interest 1000, HirerReceivable 9000 and 100 rows of 100
        /// dated FinanceDate plus 0 to 99 days, with FinalPaymentDate plus 99 days. InterestAmount
        /// is never set on the rows.
        /// </summary>
        public void AddDailyFinanceHeaderValuesToBody()
        {
            int noOfInstallments = _headerData.Installments;
            if (_headerData.InterestRate > 0)
            {
                decimal totInterest = (_headerData.AmountGiven * _headerData.InterestRate) / 100;
                _headerData.Interest = totInterest;
            }
            _headerData.HirerReceivable = _headerData.AmountGiven - _headerData.Interest;
            _headerData.FinalPaymentDate = _headerData.FinanceDate.AddDays(noOfInstallments - 1);
            decimal eachPrincipalAmount = _headerData.AmountGiven / _headerData.Installments;            
            for (int i = 0; i < noOfInstallments; i++)
            {
                AgreementsBodyData row = new AgreementsBodyData();
                row.InstallmentNo = i + 1;
                // Unlike the monthly schedule, these dates use a fixed yyyy-MM-dd form.
                row.Date = _headerData.FinanceDate.AddDays(i).ToString("yyyy-MM-dd");
                row.PrincipalAmount = eachPrincipalAmount;                
                row.InstallmentAmount = row.PrincipalAmount;
                _bodyDataSource.Add(row);
            }
        }

        /// <summary>
        /// Copies hirer contact fields from each child element; with several children, the last one
        /// wins. Every listed attribute must be present, because .Value on a missing attribute
        /// throws NullReferenceException, and MemAge must parse as an int.
        /// </summary>
        public void HirerDetailsFilling(XElement dataXEle)
        {
            foreach (XElement dataRow in dataXEle.Elements())
            {
                _headerData.FatherName = dataRow.Attribute("SurName").Value;
                _headerData.Age = Convert.ToInt32(dataRow.Attribute("MemAge").Value);
                _headerData.FirmName = dataRow.Attribute("LineInfo").Value;
                _headerData.Address1 = dataRow.Attribute("Address1").Value;
                _headerData.Address2 = dataRow.Attribute("Address2").Value;
                _headerData.City = dataRow.Attribute("City").Value;
                _headerData.PIN = dataRow.Attribute("PIN").Value;
                _headerData.AltMobile = dataRow.Attribute("AltMobileNo").Value;
                _headerData.Mobile = dataRow.Attribute("MobileNo").Value;
            }
        }
        /// <summary>
        /// Sums the three amount columns over all body rows, so blank or duplicated rows count too;
        /// an empty body gives zeros.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.PrincipalAmount = _bodyDataSource.Sum(x => x.PrincipalAmount);
            _summaryData.InterestAmount = _bodyDataSource.Sum(x => x.InterestAmount);
            _summaryData.InstallmentAmount = _bodyDataSource.Sum(x => x.InstallmentAmount);
        }
        /// <summary>
        /// Runs the same checks as HeaderValidation, plus a PaymentAccount with a positive id. The
        /// first condition confirms presence and positive amounts, and short-circuiting lets the
        /// second read the Ids only once the objects are known to be non-null. Branch and
        /// InterestAccount themselves are dereferenced without a null check, so they must already
        /// be set. Either Interest or InterestRate may carry the interest.
        /// </summary>
        public bool HeaderValidationForDFA()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && !String.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.HirerName != null && _headerData.FinanceType != null && _headerData.AmountGiven > 0 && (_headerData.Interest > 0 || _headerData.InterestRate > 0) && _headerData.Installments > 0 && _headerData.InterestAccount.BaseData != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.FinanceType.Id > 0 && _headerData.HirerName.Id > 0 && _headerData.InterestAccount.BaseData.Id > 0 && _headerData.PaymentAccount.BaseData != null && _headerData.PaymentAccount.BaseData.Id > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Checks presence and positive ids for the monthly case. GetHeaderDataXElement also needs
        /// PaymentAccount, HirerAccount and Executive set, and those lie outside what this checks.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && !String.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.HirerName != null && _headerData.FinanceType != null && _headerData.AmountGiven > 0 && (_headerData.Interest > 0 || _headerData.InterestRate > 0) && _headerData.Installments > 0 && _headerData.InterestAccount.BaseData != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.FinanceType.Id > 0 && _headerData.HirerName.Id > 0 && _headerData.InterestAccount.BaseData.Id > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Only checks that at least one row exists, without looking at row contents, so the
        /// two-argument constructor's blank seed row alone passes.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
                return true;
            else return false;
        }

        /// <summary>
        /// Wraps one HeaderData element in a Header element, writing 0 or an empty string for every
        /// field this agreement does not supply. DueDate and LRDate carry today's date, not the
        /// agreement date. XAttribute throws ArgumentNullException on a null value, so DateAsString
        /// and Remarks must be non-null, and the account and executive objects must be set.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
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
                   new XAttribute("LRNo", String.Empty),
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
                   new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// FinanceDate and FinalPaymentDate are written through XAttribute's DateTime formatting
        /// and read back by AgreementsHeaderFillingValues with Convert.ToDateTime. Remarks is
        /// always empty here; the header remarks travel in GetHeaderDataXElement instead.
        /// </summary>
        public XElement GetAgreementsHeaderDataXEle()
        {
            XElement dataXEle = new XElement("AgreementsHeader",
                new XElement("AgreementsHeaderData",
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
                   new XAttribute("Remarks", String.Empty),
                   new XAttribute("FinalPaymentDate", _headerData.FinalPaymentDate),
                   new XAttribute("HypothecatedCompanyId", 0),
                   new XAttribute("AgreementDetails", String.Empty)
                )
            );
            return dataXEle;

        }
        /// <summary>
        /// Carries only age, father or husband name and firm name; the address and mobile fields
        /// that HirerDetailsFilling loads are not written.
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
                  new XAttribute("FirmOrBusinessName", _headerData.FirmName)
                )
            );
            return dataXEle;

        }
        /// <summary>
        /// Address3, Email and Occupation are always empty. Any null guarantor field makes
        /// XAttribute throw ArgumentNullException.
        /// </summary>
        public XElement GetGuarantor1DataXEle()
        {
            XElement dataXEle = new XElement("Guarantor1",
                new XElement("Guarantor1Data",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Name", _guarantor1Data.GuarantorName),
                  new XAttribute("Address1", _guarantor1Data.GuarantorAddress1),
                  new XAttribute("Address2", _guarantor1Data.GuarantorAddress2),
                  new XAttribute("Address3", String.Empty),
                  new XAttribute("City", _guarantor1Data.GuarantorCity),
                  new XAttribute("PIN", _guarantor1Data.GuarantorPin),
                  new XAttribute("Phone", _guarantor1Data.GuarantorPhone),
                  new XAttribute("MobileNo", _guarantor1Data.GuarantorMobile),
                  new XAttribute("Email", String.Empty),
                  new XAttribute("Occupation", String.Empty)
                )
            );
            return dataXEle;
        }
        /// <summary>
        /// Uses the same layout as guarantor 1, read from _guarantor2Data; only the element names
        /// differ.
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
                  new XAttribute("Address3", String.Empty),
                  new XAttribute("City", _guarantor2Data.GuarantorCity),
                  new XAttribute("PIN", _guarantor2Data.GuarantorPin),
                  new XAttribute("Phone", _guarantor2Data.GuarantorPhone),
                  new XAttribute("MobileNo", _guarantor2Data.GuarantorMobile),
                  new XAttribute("Email", String.Empty),
                  new XAttribute("Occupation", String.Empty)
                )
          );
            return dataXEle;
        }
        /// <summary>
        /// Writes one InstallmentsData element per body row in collection order, and overwrites
        /// each row's RNo with its 1-based position, so calling it renumbers the rows as a side
        /// effect. Each Date string must parse under the current culture, or Convert.ToDateTime
        /// throws FormatException; it is then written as yyyy-MM-dd.
        /// </summary>
        public XElement GetInstallmentsXEle()
        {
            XElement bodyXEle = new XElement("Installments");
            int rowNo = 0;
            foreach (AgreementsBodyData item in _bodyDataSource)
            {
                rowNo = rowNo + 1;
                item.RNo = rowNo;
                DateTime rowDateTime = Convert.ToDateTime(item.Date);
                XElement dataRowXEle = new XElement("InstallmentsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rowNo),
                   new XAttribute("AgreementNo", _headerData.AgreementNo),
                   new XAttribute("InstallmentNo", item.InstallmentNo),
                   new XAttribute("Date", rowDateTime.ToString("yyyy-MM-dd")),
                   new XAttribute("PrincipalAmount", item.PrincipalAmount),
                   new XAttribute("InterestAmount", item.InterestAmount),
                   new XAttribute("InstallmentAmount", item.InstallmentAmount),
                   new XAttribute("LineInfo", item.LineInfo));
                bodyXEle.Add(dataRowXEle);
            }
            return bodyXEle;
        }

        /// <summary>
        /// Writes one element per document row, with AgreementNo under AdmissionNo and the hirer id
        /// under StudentId. Every row needs a DocumentType, since its Id is read unguarded, and
        /// Checked carries the row's Select value unchanged.
        /// </summary>
        public XElement GetRequriedDocumentTypeDataXEle()
        {
            XElement bodyXEle = new XElement("RequiredDocuments");
            int rowNo = 0;
            foreach (StudentAdmissionRequiredDocumentsBodyData item in _requiredDocumentsDataSource)
            {
                rowNo = rowNo + 1;
                XElement dataRowXEle = new XElement("RequiredDocumentData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rowNo),
                   new XAttribute("AdmissionNo", _headerData.AgreementNo),
                   new XAttribute("StudentId", _headerData.HirerName.Id),
                   new XAttribute("DocumentTypeId", item.DocumentType.Id),
                   new XAttribute("DocumentTypePath", item.ImagePath),
                   new XAttribute("DocumentTypeImage", string.Empty),
                   new XAttribute("Checked", item.Select));
                bodyXEle.Add(dataRowXEle);
            }
            return bodyXEle;
        }
        /// <summary>
        /// Builds two ledger lines through VoucherDataHelper: the interest account with Interest,
        /// then the payment account with HirerReceivable, both tied to the hirer id. Where
        /// HirerReceivable was set as AmountGiven minus Interest, the two amounts add up to
        /// AmountGiven; with 10000 given and 1000 interest, that is 1000 plus 9000.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement ledgerXEle = new XElement("Ledger");
            VoucherDataHelper vh = new VoucherDataHelper();
            vh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.InterestAccount.BaseData.Id, _headerData.HirerName.Id, _headerData.Interest, 0, _headerData.Remarks, 0, _headerData.Interest, 0);
            vh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id, _headerData.HirerName.Id, _headerData.HirerReceivable, 0, _headerData.Remarks, 0, _headerData.HirerReceivable, 0);
            return ledgerXEle;
        }

        /// <summary>
        /// Walks every child of every child of the root and passes each to GetSubElements, so
        /// sections must sit two levels below editedDataXEle. With editMode false, the header
        /// readers reset _transId to 0 but still copy all other values.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean editMode)
        {
            foreach (XElement data1 in editedDataXEle.Elements())
            {
                foreach (XElement data in data1.Elements())
                {
                    GetSubElements(data, editMode);
                }
            }
        }
        /// <summary>
        /// Dispatches on the element name and ignores unknown names. UpdateFooterData runs after
        /// every section, so the footer sums whatever rows are in the body at that point, including
        /// rows present before loading.
        /// </summary>
        private void GetSubElements(XElement XEle, Boolean editMode)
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
        /// Branch, both accounts and the executive are resolved by id through lh against the lists
        /// loaded by ComboBoxesList. ContraAccountId is looked up in HirerAccountList, which is the
        /// interest account list.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.HirerAccount = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("ContraAccountId").Value, HirerAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("AccountId").Value, CashAccountList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// HirerName, InterestAccount and FinanceType change only when the stored id is found in
        /// their list; otherwise they keep their previous value. HirerReceivable is recomputed from
        /// the stored AmountGiven and Interest rather than read, so 10000 and 1000 give 9000.
        /// </summary>
        private void AgreementsHeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                _headerData.AgreementNo = dataXEle.Attribute("AgreementNo").Value;
                // HirerNameId is parsed inside the lambda, once per list entry. A non-numeric
                // value throws FormatException, but an empty list never parses it.
                List<CommonMstData> hirerNameFilteredList = HirerNameList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("HirerNameId").Value))).ToList();
                if (hirerNameFilteredList != null && hirerNameFilteredList.Count > 0)
                {
                    _headerData.HirerName = hirerNameFilteredList[0];
                }                
                _headerData.AmountGiven = Convert.ToDecimal(dataXEle.Attribute("AmountGiven").Value);
                _headerData.InterestRate = Convert.ToDecimal(dataXEle.Attribute("InterestRate").Value);
                _headerData.Installments = Convert.ToInt32(dataXEle.Attribute("Installments").Value);
                _headerData.Interest = Convert.ToDecimal(dataXEle.Attribute("Interest").Value);
                _headerData.HirerReceivable = _headerData.AmountGiven - _headerData.Interest;
                List<PartyMstData> interestAccFilteredList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(dataXEle.Attribute("InterestAccountId").Value))).ToList();
                if (interestAccFilteredList != null && interestAccFilteredList.Count > 0)
                {
                    _headerData.InterestAccount = interestAccFilteredList[0];
                }
                List<CommonMstData> finTypeFilteredList = FinanceTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("FinanceTypeId").Value))).ToList();
                if (finTypeFilteredList != null && finTypeFilteredList.Count > 0)
                {
                    _headerData.FinanceType = finTypeFilteredList[0];
                }               
                _headerData.FinanceDate = Convert.ToDateTime(dataXEle.Attribute("FinanceDate").Value);
                _headerData.FinalPaymentDate = Convert.ToDateTime(dataXEle.Attribute("FinalPaymentDate").Value);
            }
        }
        /// <summary>
        /// Restores only the two text fields that GetHirerDataXEle writes, leaving age, address and
        /// mobile as they are.
        /// </summary>
        private void HirerInfoFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                _headerData.FatherName = dataXEle.Attribute("FatherOrHusbandName").Value;
                _headerData.FirmName = dataXEle.Attribute("FirmOrBusinessName").Value;
            }
        }
        /// <summary>
        /// All seven attributes must exist on each child, and with several children the last one
        /// wins.
        /// </summary>
        private void Guarantor1FillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                _guarantor1Data.GuarantorName = dataXEle.Attribute("Name").Value;
                _guarantor1Data.GuarantorAddress1 = dataXEle.Attribute("Address1").Value;
                _guarantor1Data.GuarantorAddress2 = dataXEle.Attribute("Address2").Value;
                _guarantor1Data.GuarantorCity = dataXEle.Attribute("City").Value;
                _guarantor1Data.GuarantorPin = dataXEle.Attribute("PIN").Value;
                _guarantor1Data.GuarantorPhone = dataXEle.Attribute("Phone").Value;
                _guarantor1Data.GuarantorMobile = dataXEle.Attribute("MobileNo").Value;
            }
        }
        /// <summary>
        /// Follows the same rules as the guarantor 1 reader, filling _guarantor2Data.
        /// </summary>
        private void Guarantor2FillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                _guarantor2Data.GuarantorName = dataXEle.Attribute("Name").Value;
                _guarantor2Data.GuarantorAddress1 = dataXEle.Attribute("Address1").Value;
                _guarantor2Data.GuarantorAddress2 = dataXEle.Attribute("Address2").Value;
                _guarantor2Data.GuarantorCity = dataXEle.Attribute("City").Value;
                _guarantor2Data.GuarantorPin = dataXEle.Attribute("PIN").Value;
                _guarantor2Data.GuarantorPhone = dataXEle.Attribute("Phone").Value;
                _guarantor2Data.GuarantorMobile = dataXEle.Attribute("MobileNo").Value;

            }
        }
        private void InstallmentsFillingValues(XElement XEle)
        {
            GetInstallmentsValues(XEle);
        }
        /// <summary>
        /// Appends one row per InstallmentsData child without clearing, so a model from the
        /// two-argument constructor keeps its blank first row. Dates are reparsed and stored as
        /// short date strings. RNo is not read, since GetInstallmentsXEle reassigns it on saving.
        /// </summary>
        public void GetInstallmentsValues(XElement XEle)
        {
            foreach (XElement mainXE in XEle.Elements())
            {
                if (mainXE.Name.ToString() == "InstallmentsData")
                {
                    AgreementsBodyData row = new AgreementsBodyData();
                    row.InstallmentNo = Convert.ToInt32(mainXE.Attribute("InstallmentNo").Value);
                    DateTime tempDate = Convert.ToDateTime(mainXE.Attribute("Date").Value);
                    row.Date = tempDate.ToShortDateString();
                    row.PrincipalAmount = Convert.ToDecimal(mainXE.Attribute("PrincipalAmount").Value);
                    row.InterestAmount = Convert.ToDecimal(mainXE.Attribute("InterestAmount").Value);
                    row.InstallmentAmount = Convert.ToDecimal(mainXE.Attribute("InstallmentAmount").Value);
                    row.LineInfo = mainXE.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(row);
                }
            }
        }

        /// <summary>
        /// Clears the list first, so reloading replaces the documents, whereas installments are
        /// appended.
        /// </summary>
        private void RequiredDocumentsBodyFillingValues(XElement XEle)
        {
            _requiredDocumentsDataSource.Clear();
            GetRequiredDocumentsBodyValues(XEle);
        }
        /// <summary>
        /// Builds rows only from children named RequiredDocumentsData. A DocumentTypeId of zero or
        /// less, or one not found in DocumentTypesList, leaves DocumentType unset. Checked equal to
        /// 1 sets Select to 1; any other integer leaves Select at its default.
        /// </summary>
        public void GetRequiredDocumentsBodyValues(XElement accountsXEle)
        {
            foreach (XElement mainXE in accountsXEle.Elements())
            {
                if (mainXE.Name.ToString() == "RequiredDocumentsData")
                {
                    StudentAdmissionRequiredDocumentsBodyData row = new StudentAdmissionRequiredDocumentsBodyData();
                    long docTypeId = Convert.ToInt64(mainXE.Attribute("DocumentTypeId").Value);
                    if (docTypeId > 0)
                    {                      
                        List<CommonMstData> docTypeFilteredList = DocumentTypesList.Where(x => x.Id.Equals(docTypeId)).ToList();
                        if (docTypeFilteredList != null && docTypeFilteredList.Count > 0)
                        {
                            row.DocumentType = docTypeFilteredList[0];
                        }
                    }
                    int isSelected = Convert.ToInt32(mainXE.Attribute("Checked").Value);
                    if(isSelected == 1)
                    {
                        row.Select = 1;
                    }
                    _requiredDocumentsDataSource.Add(row);
                }
            }
        }
    }
}
