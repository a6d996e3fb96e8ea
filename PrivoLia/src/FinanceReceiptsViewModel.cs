/*
 * Holds the state of a finance receipts entry screen and converts it between XML and in-memory
 * rows. The constructor loads the branch, account, finance type and executive lists, and the
 * lookups by id search these lists when an edited transaction's XML is read back through
 * FillValuesOfTheTransactionForTheEditedVoucherNo into _headerData, _summaryData and the body
 * rows. For saving, the validation methods check the header and the rows, and the Get...XElement
 * methods serialize the header, the rows and two ledger entries into XML elements. Body rows live
 * in _bodyDataSource, while _remainingBodyDataSourse keeps rows across loads so that a reload can
 * merge them and re-sort them by installment number until ClearBodyValues empties both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia;
using PrivoLia.FinMgmtModel;
using PrivoLia.Helpers;
using BrivaVio;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Every FinanceReceiptsData created here, including the summary row and each blank row,
    /// receives this instance in its constructor.
    /// </summary>
    public class FinanceReceiptsViewModel
    {
        private int _menuItemId;
        /// <summary>
        /// Transaction id written into every serialized element; FRHeaderFillingValues replaces it
        /// with the loaded id in edit mode and with 0 otherwise.
        /// </summary>
        public long _transId;
        private string _vs;
        private long _userId;
        public PrivoLia.FinMgmtModel.AutoFinanceAgrementData _headerData;
        /// <summary>
        /// Rows that are shown and serialized, starting with one blank row; as an
        /// ObservableCollection it raises a change notification on each Clear and Add during the
        /// reload merge.
        /// </summary>
        public ObservableCollection<FinanceReceiptsData> _bodyDataSource;
        /// <summary>
        /// Separate row object used here only for its Multiple value, which the receipts header
        /// serializes and the reload restores.
        /// </summary>
        public FinanceReceiptsData _summaryData;
        /// <summary>
        /// Rows collected by installment loads; a reload does not clear it, so rows from an earlier
        /// load take part in the next merge until ClearBodyValues runs.
        /// </summary>
        public List<FinanceReceiptsData> _remainingBodyDataSourse;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> HirerNameList;
        /// <summary>
        /// These four lists start empty; FillMasterDataByLoginSession fills the interest and cash
        /// lists, then points the payment and hirer lists at the interest list itself.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<PartyMstData> PaymentAccountList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> HirerAccountList = new List<PartyMstData>();
        /// <summary>
        /// Single ListHelper used for every master-list load and for the id lookups in
        /// GetInstallmentsBodyData and the payment account read.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// The int transId widens to long. lh must be created before FillMasterDataByLoginSession
        /// runs, because that method loads every party list through it.
        /// </summary>
        public FinanceReceiptsViewModel(int menuItemId, int transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            lh = new ListHelper();
            _headerData = new AutoFinanceAgrementData();
            _summaryData = new FinanceReceiptsData(this);
            _bodyDataSource = new ObservableCollection<FinanceReceiptsData>();
            // One blank row means the body is never empty on a new entry, so BodyValidation
            // already passes right after construction.
            _bodyDataSource.Add(new FinanceReceiptsData(this));
            _remainingBodyDataSourse = new List<FinanceReceiptsData>();
            FillMasterDataByLoginSession();
        }
        private void FillMasterDataByLoginSession()
        {
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branches));
            // Results for each type id of the accounts group are appended in order, so a party
            // returned under two type ids appears twice in the list.
            foreach (int typeId in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> _tempCommonMstDataList = lh.GetTop50PartyMstDataList(typeId);
                InterestAccountList.AddRange(_tempCommonMstDataList);
            }
            // Reference assignment: PaymentAccountList and HirerAccountList become the same list
            // object as InterestAccountList and replace the empty lists from the field
            // initializers, so anything added to one shows up in all three.
            PaymentAccountList = InterestAccountList;
            HirerAccountList = InterestAccountList;
            // The cash and bank group is loaded the same way into CashAccountList, which stays a
            // separate list.
            foreach (int typeId in new MstTypeGroup().CashBankAccountsGroup)
            {
                List<PartyMstData> _tempCommonMstDataList = lh.GetTop50PartyMstDataList(typeId);
                CashAccountList.AddRange(_tempCommonMstDataList);
            }
            // Only login-session master rows whose TypeId matches, whose GroupId is not 1 and
            // whose Inactive is not 1 are kept; the executive list below uses the same filter with
            // a different type id.
            FinanceTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.EduMgmtAdmissionTypes)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.GroupId != 1 && x.Inactive != 1).ToList();
        }
        /// <summary>
        /// Maps one installment element to an InstallmentsData. Every listed attribute must be
        /// present, since .Value on a missing attribute throws NullReferenceException, and the
        /// decimal conversions follow the current culture.
        /// </summary>
        public InstallmentsData GetInstallmentsData(XElement xele)
        {
            InstallmentsData data = new InstallmentsData()
            {
                Name = xele.Attribute("InstallmentNo").Value,
                InstallmentDate = xele.Attribute("InstallmentDate").Value,
                InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value),
                PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value),
                InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value),
                BalanceAmount = Convert.ToDecimal(xele.Attribute("BalanceAmount").Value),
                PaidAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value),
            };
            return data;
        }
        /// <summary>
        /// Builds the generic voucher header: InterestAccount becomes AccountId and PaymentAccount
        /// becomes ContraAccountId, while most other ids are fixed at 0 or empty. Branch,
        /// InterestAccount, PaymentAccount and Executive must be non-null, and Remarks must not be
        /// null because XAttribute rejects a null value.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement mainXEle = new XElement("Header");//main XElement
            XElement hdrXEle = new XElement("HeaderData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("Date", _headerData.DateAsString),
                                                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                     new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                     new XAttribute("LocationId", 0),
                                                     new XAttribute("AccountId", _headerData.InterestAccount.BaseData.Id),
                                                     new XAttribute("ContraAccountId", _headerData.PaymentAccount.BaseData.Id),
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
                                                     new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );
            mainXEle.Add(hdrXEle);
            return mainXEle;
        }
        /// <summary>
        /// Receipts-specific header. Multiple comes from _summaryData, not _headerData, and
        /// InstallmentDate is the header's yyyyMMdd text.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            XElement mainXEle = new XElement("FinanceReceiptsHeader");//main XElement
            XElement hdrXEle = new XElement("FinanceReceiptsHeaderData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("Date", _headerData.DateAsString),
                                                     new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                     new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                     new XAttribute("InterestAccountId", _headerData.InterestAccount.BaseData.Id),
                                                     new XAttribute("PaymentAccountId", _headerData.PaymentAccount.BaseData.Id),
                                                     new XAttribute("InstallmentDate", _headerData.InstallmentDateAsyyyyMMdd),
                                                     new XAttribute("Remarks", _headerData.Remarks),
                                                     new XAttribute("Penality", _headerData.Penality),
                                                     new XAttribute("Multiple", _summaryData.Multiple)
                                        );
            mainXEle.Add(hdrXEle);
            return mainXEle;
        }
        /// <summary>
        /// Serializes every body row whatever its AmountPaid, numbering the rows 1, 2, 3 in
        /// collection order. Unlike GetFinanceReceiptsBodyDataXElement it does not write RNo back
        /// to the rows and omits AgreementTransId and PenaltiesAndCharges. Each row needs
        /// FinanceType, HirerName and PaymentAccount set.
        /// </summary>
        public XElement GetFinanceReceiptsMultipleBodyDataXElement()
        {
            XElement mainXEle = new XElement("FinanceReceiptsBody");//main XElement

            int RNo = 0;
            foreach (FinanceReceiptsData data in _bodyDataSource)
            {
                RNo++;
                XElement bodyXEle = new XElement("FinanceReceiptsBodyData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo),
                         new XAttribute("AgreementNo", data.AgreementNo),
                         new XAttribute("FinanceTypeId", data.FinanceType.Id),
                         new XAttribute("HirerNameId", data.HirerName.Id),
                         new XAttribute("InstallmentNo", data.InstallmentNo),
                         new XAttribute("InstallmentDate", data.InstallmentDate),
                         new XAttribute("InstallmentAmount", data.InstallmentAmount),
                         new XAttribute("PrincipalAmount", data.PrincipalAmount),
                         new XAttribute("InterestAmount", data.InterestAmount),
                         new XAttribute("AmountPaid", data.AmountPaid),
                         new XAttribute("PaymentAccountId", data.PaymentAccount.BaseData.Id),
                         new XAttribute("PrincipalPaid", data.PrincipalPaid),
                         new XAttribute("InterestPaid", data.InterestPaid),
                         new XAttribute("InstrumentNo", data.InstrumentNo),
                         new XAttribute("InstrumentDate", data.InstrumentDateAsyyyyMMdd),
                         new XAttribute("InstrumentDetails", data.InstrumentDetails),
                         new XAttribute("LineInfo", data.LineInfo)
                    );
                mainXEle.Add(bodyXEle);
            }

            return mainXEle;
        }
        public XElement GetFinanceReceiptsBodyDataXElement()
        {
            XElement mainXEle = new XElement("FinanceReceiptsBody");//main XElement

            int RNo = 0;
            foreach (FinanceReceiptsData data in _bodyDataSource)
            {
                RNo++;
                // RNo is stored on every row, even a row skipped below, so the numbers keep each
                // row's position: rows paying 100, 0 and 50 produce elements with RNo 1 and 3.
                data.RNo = RNo;
                // Rows whose AmountPaid is zero or negative produce no element.
                if (data.AmountPaid > 0)
                {
                    XElement bodyXEle = new XElement("FinanceReceiptsBodyData",
                             new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                             new XAttribute("RNo", RNo),
                             new XAttribute("AgreementNo", data.AgreementNo),
                             new XAttribute("FinanceTypeId", data.FinanceType.Id),
                             new XAttribute("HirerNameId", data.HirerName.Id),
                             new XAttribute("InstallmentNo", data.InstallmentNo),
                             new XAttribute("InstallmentDate", data.InstallmentDate),
                             new XAttribute("InstallmentAmount", data.InstallmentAmount),
                             new XAttribute("PrincipalAmount", data.PrincipalAmount),
                             new XAttribute("InterestAmount", data.InterestAmount),
                             new XAttribute("AmountPaid", data.AmountPaid),
                             new XAttribute("PaymentAccountId", data.PaymentAccount.BaseData.Id),
                             new XAttribute("PrincipalPaid", data.PrincipalPaid),
                             new XAttribute("InterestPaid", data.InterestPaid),
                             new XAttribute("InstrumentNo", data.InstrumentNo),
                             new XAttribute("InstrumentDate", data.InstrumentDateAsyyyyMMdd),
                             new XAttribute("InstrumentDetails", data.InstrumentDetails),
                             new XAttribute("LineInfo", data.LineInfo),
                             new XAttribute("AgreementTransId", 0),
                             new XAttribute("PenaltiesAndCharges", 0)
                        );
                    mainXEle.Add(bodyXEle);
                }
            }

            return mainXEle;
        }
        /// <summary>
        /// Adds two ledger entries through VoucherDataHelper. The first passes PaymentAccount and
        /// then HirerName with Payment, and the second passes HirerName and then InterestAccount
        /// with Penality. Payment is the total that InstallmentsFillingValues sums from the row
        /// amounts, and _headerData.HirerName must be set.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement mainXEle = new XElement("Ledger");//main XElement
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();
            _voucherDataHelper.AddLedgerDataXElement(mainXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id, _headerData.HirerName.Id, _headerData.Payment, 0, _headerData.Remarks, 0, _headerData.Payment, 0);
            _voucherDataHelper.AddLedgerDataXElement(mainXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.HirerName.Id, _headerData.InterestAccount.BaseData.Id, 0, _headerData.Penality, _headerData.Remarks, 0, 0, _headerData.Penality);
            return mainXEle;

        }
        /// <summary>
        /// Builds a row from an installment element, appends it to the body and returns it.
        /// AmountPaid here is the amount still due, InstallmentAmount minus the element's
        /// AmountPaid, so 1000 and 400 give 600. The row takes the header's current PaymentAccount.
        /// </summary>
        public FinanceReceiptsData GetInstallmentsBodyData(XElement xele)
        {
            FinanceReceiptsData data = new FinanceReceiptsData(this);
            data.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("HirerNameId").Value), HirerNameList);
            data.FinanceType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("FinanceTypeId").Value), FinanceTypeList);
            data.AgreementNo = xele.Attribute("AgreementNo").Value;
            data.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
            data.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            data.AmountPaid = data.InstallmentAmount - Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
            data.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            data.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            data.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            data.PaymentAccount = _headerData.PaymentAccount;
            _bodyDataSource.Add(data);
            return data;
        }
        /// <summary>
        /// True only when the date and installment date strings are non-empty, Branch.BaseData and
        /// both accounts are set, and all three ids are positive. Executive is not part of this
        /// check.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch.BaseData != null
                && !string.IsNullOrEmpty(_headerData.InstallmentDateAsyyyyMMdd)
                && _headerData.PaymentAccount != null
                && _headerData.InterestAccount != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.PaymentAccount.BaseData.Id > 0
                    && _headerData.InterestAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks only that at least one row exists.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when at least one row has AmountPaid above 0. The loop keeps going after a match,
        /// but later rows cannot change the result back.
        /// </summary>
        public bool AmountFieldValidation()
        {
            bool retValue = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData myItem in _bodyDataSource)
                {
                    if (myItem.AmountPaid>0)
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Returns false at the first row that lacks a PaymentAccount with a positive id. It
        /// returns true when every row has one and false when the body is empty.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsMultiple()
        {
            bool retValue = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData myItem in _bodyDataSource)
                {
                    if (myItem.PaymentAccount != null && myItem.PaymentAccount.BaseData.Id > 0)
                    {
                        retValue = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Walks two levels below the root and sends each grandchild element to GetSubElements by
        /// name, so the FRHeader and Installments sections must sit at exactly that depth. editMode
        /// decides whether the loaded TransId is kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement subXEle in XEle.Elements())
                {
                    GetSubElements(subXEle, editMode);
                }
            }
        }
        /// <summary>
        /// Elements with any other name are ignored.
        /// </summary>
        private void GetSubElements(XElement XEle, bool editMode)
        {
            if (XEle.Name.ToString() == "FRHeader")
            {
                FRHeaderFillingValues(XEle, editMode);
            }
            else if (XEle.Name.ToString() == "Installments")
            {
                InstallmentsFillingValues(XEle);
            }
        }
        /// <summary>
        /// Each child element overwrites the header in turn, so when there are several children the
        /// values of the last one stand.
        /// </summary>
        private void FRHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the saved TransId is kept. Otherwise _transId becomes 0, and every
                // element serialized afterwards carries 0.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                // Ids are matched against the loaded master lists. When nothing matches, the
                // header keeps its previous Branch, and Executive and both accounts below behave
                // the same way.
                List<PartyMstData> _branch = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList();
                if (_branch != null && _branch.Count > 0)
                {
                    _headerData.Branch = _branch[0];
                }
                List<CommonMstData> _executive = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("ExecutiveId").Value))).ToList();
                if (_executive != null && _executive.Count > 0)
                {
                    _headerData.Executive = _executive[0];
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                _headerData.Installmentdate = Convert.ToDateTime(headerDataXEle.Attribute("InstallmentDate").Value);
                _headerData.Penality = Convert.ToDecimal(headerDataXEle.Attribute("Penality").Value);
                // Multiple goes to _summaryData, the same place
                // GetFinanceReceiptsHeaderDataXElement reads it from.
                _summaryData.Multiple = Convert.ToInt32(headerDataXEle.Attribute("Multiple").Value);
                // Both account lookups search one list object, because PaymentAccountList was
                // assigned InterestAccountList.
                List<PartyMstData> _Partyaccount = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("InterestAccountId").Value))).ToList();
                if (_Partyaccount != null && _Partyaccount.Count > 0)
                {
                    _headerData.InterestAccount = _Partyaccount[0];
                }
                List<PartyMstData> _Contraaccount = PaymentAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("PaymentAccountId").Value))).ToList();
                if (_Contraaccount != null && _Contraaccount.Count > 0)
                {
                    _headerData.PaymentAccount = _Contraaccount[0];
                }
            }
        }
        /// <summary>
        /// Loads the InstallmentsData children into new rows, then merges them with the rows
        /// already in the body and rebuilds the body sorted by installment number.
        /// </summary>
        private void InstallmentsFillingValues(XElement XEle)
        {
            string AgreementNo = string.Empty;
            foreach (XElement subXEle in XEle.Elements())
            {
                if (subXEle.Name.ToString() == "InstallmentsData")
                {
                    FinanceReceiptsData data = new FinanceReceiptsData(this);
                    data.AgreementNo = subXEle.Attribute("AgreementNo").Value;
                    // The header ends up with the AgreementNo of the last installment element
                    // read, or an empty string if there is none.
                    AgreementNo = subXEle.Attribute("AgreementNo").Value;
                    long FinanceTypeId = Convert.ToInt64(subXEle.Attribute("FinanceTypeId").Value);
                    // A non-positive id skips the lookup and leaves FinanceType unset; HirerName
                    // below is handled the same way.
                    if (FinanceTypeId > 0)
                    {
                        List<CommonMstData> _FinanceType = FinanceTypeList.Where(x => x.Id.Equals(FinanceTypeId)).ToList();
                        if (_FinanceType != null && _FinanceType.Count > 0)
                        {
                            data.FinanceType = _FinanceType[0];
                        }
                    }
                    long HirerNameId = Convert.ToInt64(subXEle.Attribute("HirerNameId").Value);
                    if (HirerNameId > 0)
                    {
                        List<CommonMstData> _HirerName = HirerNameList.Where(x => x.Id.Equals(HirerNameId)).ToList();
                        if (_HirerName != null && _HirerName.Count > 0)
                        {
                            data.HirerName = _HirerName[0];
                        }
                    }
                    data.InstallmentNo = Convert.ToInt32(subXEle.Attribute("InstallmentNo").Value);
                    data.InstallmentDate = subXEle.Attribute("InstallmentDate").Value;
                    data.InstallmentAmount = Convert.ToDecimal(subXEle.Attribute("InstallmentAmount").Value);
                    data.PrincipalAmount = Convert.ToDecimal(subXEle.Attribute("PrincipalAmount").Value);
                    data.InterestAmount = Convert.ToDecimal(subXEle.Attribute("InterestAmount").Value);
                    data.AmountPaid = Convert.ToDecimal(subXEle.Attribute("AmountPaid").Value);
                    data.PrincipalPaid = Convert.ToDecimal(subXEle.Attribute("PrincipalPaid").Value);
                    data.InterestPaid = Convert.ToDecimal(subXEle.Attribute("InterestPaid").Value);
                    // PaymentAccountId is the only optional attribute here; every other attribute
                    // must exist or .Value throws.
                    if (subXEle.Attribute("PaymentAccountId") != null)
                    {
                        data.PaymentAccount = lh.GetPartyMstData(subXEle.Attribute("PaymentAccountId").Value);
                    }
                    data.InstrumentNo = subXEle.Attribute("InstrumentNo").Value;
                    data.InstrumentDate = Convert.ToDateTime(subXEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = subXEle.Attribute("InstrumentDetails").Value;
                    data.LineInfo = subXEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                    // Each new row goes into both collections, so the merge below finds it already
                    // present in the remaining list.
                    _remainingBodyDataSourse.Add(data);
                    // Recomputed after each row, so the final value is the sum of AmountPaid over
                    // every row in the body at that moment, including older rows that the merge
                    // below can drop.
                    _headerData.Payment = _bodyDataSource.Sum(x => x.AmountPaid);
                }
            }
            _headerData.AgreementNo = AgreementNo;
            // A row already in the body joins the remaining list only when no row there has the
            // same InstallmentNo, so loaded rows take precedence. Example: the body holds old rows
            // 3 and 5 and the XML brings 3 and 4; old 3 is skipped, old 5 is added, and the body
            // is rebuilt as 3, 4, 5 with the loaded 3.
            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData rsData in _bodyDataSource)
                {
                    List<FinanceReceiptsData> _resultedInstallmentNos = _remainingBodyDataSourse.Where(x => x.InstallmentNo.Equals(rsData.InstallmentNo)).ToList();
                    if (_resultedInstallmentNos.Count == 0)
                    {
                        _remainingBodyDataSourse.Add(rsData);
                    }
                }
                // OrderBy is a stable sort, so rows with equal InstallmentNo, such as duplicates
                // within the XML, keep their insertion order.
                List<FinanceReceiptsData> _remainingBodyDataSourseSorted = _remainingBodyDataSourse.OrderBy(x => x.InstallmentNo).ToList();
                // Clearing and refilling keeps the same ObservableCollection instance, so every
                // holder of a reference to _bodyDataSource sees the new rows.
                _bodyDataSource.Clear();
                foreach (FinanceReceiptsData rdff in _remainingBodyDataSourseSorted)
                {
                    _bodyDataSource.Add(rdff);
                }

            }
        }
        /// <summary>
        /// Resets the body to one blank row and empties the remaining list, the same state the
        /// constructor leaves. The header Payment is not reset.
        /// </summary>
        public void ClearBodyValues()
        {
            // Clearing the remaining list keeps rows from an earlier load out of the next
            // InstallmentsFillingValues merge.
            _remainingBodyDataSourse.Clear();
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new FinanceReceiptsData(this));
        }
    }
}
