/*
 * Backs a finance receipts screen. The constructor loads branch, account, finance type and
 * executive lists, then seeds one blank receipt row. Editing runs
 * FillValuesOfTheTransactionForTheEditedVoucherNo, which rebuilds the header and rows from a
 * stored transaction's XML. Saving runs the validation methods and then the Get*XElement builders,
 * which serialise the same header, summary and rows into XML. _bodyDataSource and
 * _remainingBodyDataSourse hold the same row objects. PaymentAccountList and HirerAccountList are
 * the same list instance as InterestAccountList.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using LandevelLoginUserSession = TalleTor.Constants.LoginUserSession;
using LandevelMstTypeGroup = TalleTor.MstTypeGroup;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsViewModel
    {
        #region Variable Declaration
        /// <summary>
        /// Written into the MenuItemId attribute of every element the builders emit.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Set from the constructor, then overwritten by FRHeaderFillingValues when a stored
        /// transaction is loaded; every builder writes it as TransId.
        /// </summary>
        public long _transId;
        private string _vs;
        private long _userId;

        /// <summary>
        /// Header state read by every builder; Branch, InterestAccount and PaymentAccount are
        /// dereferenced there without null checks.
        /// </summary>
        public AutoFinanceAgrementData _headerData;
        /// <summary>
        /// Receipt rows bound to the screen; never empty after construction or ClearBodyValues,
        /// which both leave one blank row.
        /// </summary>
        public ObservableCollection<FinanceReceiptsData> _bodyDataSource;
        /// <summary>
        /// Summary row; only its Multiple value is read here, for the FinanceReceiptsHeaderData
        /// element.
        /// </summary>
        public FinanceReceiptsData _summaryData;
        /// <summary>
        /// Holds the rows loaded from XML plus earlier rows merged in by InstallmentsFillingValues;
        /// used to rebuild _bodyDataSource in InstallmentNo order.
        /// </summary>
        public List<FinanceReceiptsData> _remainingBodyDataSourse;

        public List<PartyMstData> BranchList;//Top50List
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Not assigned here, yet GetInstallmentsBodyData and InstallmentsFillingValues look hirer
        /// names up in it, so it must be filled before either runs.
        /// </summary>
        public List<CommonMstData> HirerNameList;

        /// <summary>
        /// Filled by FillMasterDataByLoginSession with the rows of every AccountsGroup type id, in
        /// group order.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<PartyMstData> PaymentAccountList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> HirerAccountList = new List<PartyMstData>();

        private ListHelper lh;
        #endregion

        /// <summary>
        /// Runs FillMasterDataByLoginSession last, so the master lists are ready before any XML is
        /// loaded into the model.
        /// </summary>
        public FinanceReceiptsViewModel(int menuItemId, int transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            lh = new ListHelper();

            _headerData = new AutoFinanceAgrementData();
            // Rows get this view model passed in, so each row can reach the shared header and
            // lists.
            _summaryData = new FinanceReceiptsData(this);
            _bodyDataSource = new ObservableCollection<FinanceReceiptsData>() { new FinanceReceiptsData(this)
            };
            _remainingBodyDataSourse = new List<FinanceReceiptsData>();

            FillMasterDataByLoginSession();
        }

        #region Fill Methods
        private void FillMasterDataByLoginSession()
        {
            // Branches come from the list helper, while finance types and executives below are
            // filtered from the session's cached master data.
            BranchList = lh.GetTop50PartyMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Branch);
            //AccountsGroup
            foreach (int item in new LandevelMstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> tempPartyMstDataList = lh.GetTop50PartyMstDataList(item);
                // AddRange appends, so calling this method twice would duplicate every account in
                // the list.
                InterestAccountList.AddRange(tempPartyMstDataList);
            }
            // Plain reference assignment: the three names then point to one list, and the empty
            // lists from the field initialisers are discarded. Anything added to one of them shows
            // in all three.
            PaymentAccountList = InterestAccountList;
            HirerAccountList = InterestAccountList;

            //CashBankODAccountsGroup
            foreach (int item in new LandevelMstTypeGroup().CashBankODAccountsGroup)
            {
                List<PartyMstData> tempPartyMstDataList = lh.GetTop50PartyMstDataList(item);
                CashAccountList.AddRange(tempPartyMstDataList);
            }

            // Keeps only FinanceOption entries, excluding any with GroupId 1 or Inactive 1; the
            // executive query below applies the same two exclusions.
            FinanceTypeList = LandevelLoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals((int)TalleTor.LandevelEnums.MstTypeId.FinanceOption) && x.GroupId != 1 && x.Inactive != 1).ToList();
            ExecutiveList = LandevelLoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals((int)TalleTor.LandevelEnums.MstTypeId.Executive) && x.GroupId != 1 && x.Inactive != 1).ToList();
        }
        #endregion

        #region Xml Methods
        /// <summary>
        /// Maps one installment element's attributes onto a new InstallmentsData. Any missing
        /// attribute throws when its Value is read, and a non-numeric amount makes
        /// Convert.ToDecimal throw.
        /// </summary>
        public InstallmentsData GetInstallmentsData(XElement xele)
        {
            InstallmentsData intllData = new InstallmentsData();
            // InstallmentNo is stored in the Name property as the raw string, not parsed.
            intllData.Name = xele.Attribute("InstallmentNo").Value;
            intllData.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            intllData.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            intllData.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            intllData.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            intllData.BalanceAmount = Convert.ToDecimal(xele.Attribute("BalanceAmount").Value);
            intllData.PaidAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
            return intllData;
        }

        /// <summary>
        /// Builds the generic Header/HeaderData element. The interest account goes in as AccountId
        /// and the payment account as ContraAccountId. Executive is not checked by
        /// HeaderValidation, so it must be set before this runs.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement header = new XElement("Header");
            XElement HeaderData = new XElement("HeaderData",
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
                     new XAttribute("BRSClearDate", LandevelLoginUserSession._defaultDate));
            header.Add(HeaderData);
            return header;
        }

        /// <summary>
        /// Builds the screen-specific header, with Penality from the header and Multiple from
        /// _summaryData; FRHeaderFillingValues reads these same attribute names back when editing.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            XElement financeReceiptsHeader = new XElement("FinanceReceiptsHeader");

            XElement financeReceiptsHeaderData = new XElement("FinanceReceiptsHeaderData",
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
                        new XAttribute("Multiple", _summaryData.Multiple)// int
                        );
            financeReceiptsHeader.Add(financeReceiptsHeaderData);
            return financeReceiptsHeader;
        }

        /// <summary>
        /// Emits every row, including rows with no amount paid; RNo counts from 1 in collection
        /// order and is not written back to the rows.
        /// </summary>
        public XElement GetFinanceReceiptsMultipleBodyDataXElement()
        {
            XElement financeReceiptsBody = new XElement("FinanceReceiptsBody");
            int rno = 0;
            foreach (FinanceReceiptsData item in _bodyDataSource)
            {
                rno++;
                XElement financeReceiptsBodyData = new XElement("FinanceReceiptsBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("AgreementNo", item.AgreementNo),
                        new XAttribute("FinanceTypeId", item.FinanceType.Id),
                        new XAttribute("HirerNameId", item.HirerName.Id),
                        new XAttribute("InstallmentNo", item.InstallmentNo),
                        new XAttribute("InstallmentDate", item.InstallmentDate),
                        new XAttribute("InstallmentAmount", item.InstallmentAmount),
                        new XAttribute("PrincipalAmount", item.PrincipalAmount),
                        new XAttribute("InterestAmount", item.InterestAmount),
                        new XAttribute("AmountPaid", item.AmountPaid),
                        new XAttribute("PaymentAccountId", item.PaymentAccount.BaseData.Id),
                        new XAttribute("PrincipalPaid", item.PrincipalPaid),
                        new XAttribute("InterestPaid", item.InterestPaid),
                        new XAttribute("InstrumentNo", item.InstrumentNo),
                        new XAttribute("InstrumentDate", item.InstrumentDateAsyyyyMMdd),
                        new XAttribute("InstrumentDetails", item.InstrumentDetails),
                        new XAttribute("LineInfo", item.LineInfo)
                        );
                financeReceiptsBody.Add(financeReceiptsBodyData);
            }
            return financeReceiptsBody;
        }

        /// <summary>
        /// Unlike the multiple variant, this writes RNo back onto every row but emits only rows
        /// with AmountPaid above 0. RNo can then skip numbers: for three rows paying 500, 0 and
        /// 200, the output holds RNo 1 and 3.
        /// </summary>
        public XElement GetFinanceReceiptsBodyDataXElement()
        {
            XElement financeReceiptsBody = new XElement("FinanceReceiptsBody");
            int rno = 0;
            foreach (FinanceReceiptsData item in _bodyDataSource)
            {
                rno++;
                item.RNo = rno;
                if (item.AmountPaid > 0)
                {
                    XElement financeReceiptsBodyData = new XElement("FinanceReceiptsBodyData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", rno),
                         new XAttribute("AgreementNo", item.AgreementNo),
                         new XAttribute("FinanceTypeId", item.FinanceType.Id),
                         new XAttribute("HirerNameId", item.HirerName.Id),
                         new XAttribute("InstallmentNo", item.InstallmentNo),
                         new XAttribute("InstallmentDate", item.InstallmentDate),
                         new XAttribute("InstallmentAmount", item.InstallmentAmount),
                         new XAttribute("PrincipalAmount", item.PrincipalAmount),
                         new XAttribute("InterestAmount", item.InterestAmount),
                         new XAttribute("AmountPaid", item.AmountPaid),
                         new XAttribute("PaymentAccountId", item.PaymentAccount.BaseData.Id),
                         new XAttribute("PrincipalPaid", item.PrincipalPaid),
                         new XAttribute("InterestPaid", item.InterestPaid),
                         new XAttribute("InstrumentNo", item.InstrumentNo),
                         new XAttribute("InstrumentDate", item.InstrumentDateAsyyyyMMdd),
                         new XAttribute("InstrumentDetails", item.InstrumentDetails),
                         new XAttribute("LineInfo", item.LineInfo),
                         new XAttribute("AgreementTransId", 0),
                         new XAttribute("PenaltiesAndCharges", 0)
                     );
                    financeReceiptsBody.Add(financeReceiptsBodyData);
                }
            }
            return financeReceiptsBody;
        }

        /// <summary>
        /// Adds two ledger entries with the same date, branch and remarks. The first pairs the
        /// payment account with the hirer and uses the header's Payment amount. The second pairs
        /// the hirer with the interest account and uses the penalty amount. The two account ids
        /// swap places between the calls.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement ledger = new XElement("Ledger");
            new VoucherDataHelper().AddLedgerDataXElement(
                       ledger,
                       _menuItemId,
                       _transId,
                       0,
                       _headerData.DateAsString,
                       _headerData.Branch.BaseData.Id,
                       _headerData.PaymentAccount.BaseData.Id,
                       _headerData.HirerName.Id,
                       _headerData.Payment,
                       0,
                       _headerData.Remarks,
                       0,
                       _headerData.Payment,
                       0);

            // A new VoucherDataHelper is created for each call; both calls append to the same
            // ledger element.
            new VoucherDataHelper().AddLedgerDataXElement(
                    ledger,
                    _menuItemId,
                    _transId,
                    0,
                    _headerData.DateAsString,
                    _headerData.Branch.BaseData.Id,
                    _headerData.HirerName.Id,
                    _headerData.InterestAccount.BaseData.Id,
                    0,
                    _headerData.Penality,
                    _headerData.Remarks,
                    0,
                    0,
                    _headerData.Penality);
            return ledger;
        }
        #endregion

        /// <summary>
        /// Builds a row from one installment element, appends it to _bodyDataSource and returns it.
        /// The row's payment account is the header's PaymentAccount object itself.
        /// </summary>
        public FinanceReceiptsData GetInstallmentsBodyData(XElement xele)
        {
            FinanceReceiptsData intllData = new FinanceReceiptsData(this);

            intllData.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("HirerNameId").Value), HirerNameList);
            intllData.FinanceType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("FinanceTypeId").Value), FinanceTypeList);
            intllData.AgreementNo = xele.Attribute("AgreementNo").Value;
            intllData.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
            intllData.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            // The row's AmountPaid becomes what is still due, not what was paid. With
            // InstallmentAmount 1000 and an AmountPaid attribute of 400, the row gets 600.
            intllData.AmountPaid = intllData.InstallmentAmount - Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
            intllData.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            intllData.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            intllData.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            intllData.PaymentAccount = _headerData.PaymentAccount;

            _bodyDataSource.Add(intllData);
            return intllData;
        }

        #region Validation Methods
        /// <summary>
        /// True only when the date strings are non-empty, the branch, payment and interest accounts
        /// are present and every one of their ids is above 0. The null checks come first so that
        /// the Id reads below cannot dereference null.
        /// </summary>
        public bool HeaderValidation()
        {
            // Branch itself is assumed non-null; only its BaseData is tested.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null
                && !string.IsNullOrEmpty(_headerData.InstallmentDateAsyyyyMMdd)
                && _headerData.PaymentAccount != null &&  _headerData.InterestAccount != null)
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
        /// Passes for any non-empty collection, including the single blank row left by the
        /// constructor or ClearBodyValues.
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
        /// True if at least one row has a positive AmountPaid. The loop does not stop early, and
        /// negative or zero amounts on other rows do not fail it.
        /// </summary>
        public bool AmountFieldValidation()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData item in _bodyDataSource)
                {
                    if (item.AmountPaid > 0)
                    {
                        isValid = true;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Requires every row to have a payment account with an id above 0 and returns false at the
        /// first row that does not. An empty collection also gives false.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsMultiple()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData item in _bodyDataSource)
                {
                    if (item.PaymentAccount != null && item.PaymentAccount.BaseData.Id > 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }
        #endregion

        #region Edit Methods
        /// <summary>
        /// Walks two levels below the root: each child of the root, then each of that child's
        /// children. Only grandchildren named FRHeader or Installments are acted on; others are
        /// skipped.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement item in XEle.Elements())
                {
                    GetSubElements(item, editMode);
                }
            }
        }

        /// <summary>
        /// Names are compared exactly, including case and any namespace, so a differently cased
        /// element is silently ignored.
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
        /// Applies each child of FRHeader in turn, so with several children the last one's values
        /// win.
        /// </summary>
        private void FRHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement XEle in headerXEle.Elements())
            {
                // With editMode false the transaction id becomes 0, so the XML built afterwards
                // carries TransId 0, while all other loaded values are kept.
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                _headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                // A branch id not found in BranchList leaves the header's previous branch in
                // place; the executive and account lookups below do the same.
                List<PartyMstData> _branchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("BranchId").Value))).ToList();
                if (_branchList != null && _branchList.Count > 0)
                {
                    _headerData.Branch = _branchList[0];
                }
                List<CommonMstData> _executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("ExecutiveId").Value))).ToList();
                if (_executiveList != null && _executiveList.Count > 0)
                {
                    _headerData.Executive = _executiveList[0];
                }

                _headerData.Remarks = XEle.Attribute("Remarks").Value;
                // A missing attribute here or on any other read in this loop throws when its Value
                // is taken; none are checked for presence.
                _headerData.Installmentdate = Convert.ToDateTime(XEle.Attribute("InstallmentDate").Value);
                _headerData.Penality = Convert.ToDecimal(XEle.Attribute("Penality").Value);
                _summaryData.Multiple = Convert.ToInt32(XEle.Attribute("Multiple").Value);

                // Both account lookups search the same list, because PaymentAccountList is
                // InterestAccountList.
                List<PartyMstData> _interestandLoanAccount = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("InterestAccountId").Value))).ToList();
                if (_interestandLoanAccount != null && _interestandLoanAccount.Count > 0)
                {
                    _headerData.InterestAccount = _interestandLoanAccount[0];
                }

                List<PartyMstData> _paymentAccount = PaymentAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("PaymentAccountId").Value))).ToList();
                if (_paymentAccount != null && _paymentAccount.Count > 0)
                {
                    _headerData.PaymentAccount = _paymentAccount[0];
                }
            }
        }

        /// <summary>
        /// Turns each InstallmentsData child into a row, adds it to both _bodyDataSource and
        /// _remainingBodyDataSourse, then rebuilds _bodyDataSource in InstallmentNo order,
        /// including any rows it held before the call.
        /// </summary>
        private void InstallmentsFillingValues(XElement XEle)
        {
            // Ends as the last loaded row's agreement number, or empty when no InstallmentsData
            // child exists.
            string _agreementNo1 = string.Empty;
            foreach (XElement item in XEle.Elements())
            {
                if (item.Name.ToString() == "InstallmentsData")
                {
                    FinanceReceiptsData _financeReceiptsData = new FinanceReceiptsData(this);
                    _financeReceiptsData.AgreementNo = item.Attribute("AgreementNo").Value;
                    _agreementNo1 = item.Attribute("AgreementNo").Value;
                    long FinanceTypeId = Convert.ToInt64(item.Attribute("FinanceTypeId").Value);
                    // Ids of 0 or less skip the lookup and leave FinanceType as the new row set
                    // it; the hirer lookup below works the same way.
                    if (FinanceTypeId > 0)
                    {
                        List<CommonMstData> _temp = FinanceTypeList.Where(x => x.Id.Equals(FinanceTypeId)).ToList();
                        if (_temp != null && _temp.Count > 0)
                        {
                            _financeReceiptsData.FinanceType = _temp[0];
                        }
                    }

                    long HirerNameId = Convert.ToInt64(item.Attribute("HirerNameId").Value);
                    if (HirerNameId > 0)
                    {
                        List<CommonMstData> _temp = HirerNameList.Where(x => x.Id.Equals(HirerNameId)).ToList();
                        if (_temp != null && _temp.Count > 0)
                        {
                            _financeReceiptsData.HirerName = _temp[0];
                        }
                    }

                    _financeReceiptsData.InstallmentNo = Convert.ToInt32(item.Attribute("InstallmentNo").Value);
                    _financeReceiptsData.InstallmentDate = item.Attribute("InstallmentDate").Value;

                    _financeReceiptsData.InstallmentAmount = Convert.ToDecimal(item.Attribute("InstallmentAmount").Value);
                    _financeReceiptsData.PrincipalAmount = Convert.ToDecimal(item.Attribute("PrincipalAmount").Value);
                    _financeReceiptsData.InterestAmount = Convert.ToDecimal(item.Attribute("InterestAmount").Value);
                    _financeReceiptsData.AmountPaid = Convert.ToDecimal(item.Attribute("AmountPaid").Value);

                    _financeReceiptsData.PrincipalPaid = Convert.ToDecimal(item.Attribute("PrincipalPaid").Value);
                    _financeReceiptsData.InterestPaid = Convert.ToDecimal(item.Attribute("InterestPaid").Value);

                    // PaymentAccountId is the only optional attribute: when absent, the row keeps
                    // whatever payment account a new row starts with.
                    if (item.Attribute("PaymentAccountId") != null)
                    {
                        // Resolved by the list helper from the raw attribute string, not from
                        // PaymentAccountList.
                        _financeReceiptsData.PaymentAccount = lh.GetPartyMstData(item.Attribute("PaymentAccountId").Value);
                    }

                    _financeReceiptsData.InstrumentNo = item.Attribute("InstrumentNo").Value;
                    _financeReceiptsData.InstrumentDate = Convert.ToDateTime(item.Attribute("InstrumentDate").Value);
                    _financeReceiptsData.InstrumentDetails = item.Attribute("InstrumentDetails").Value;
                    _financeReceiptsData.LineInfo = item.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(_financeReceiptsData);

                    _remainingBodyDataSourse.Add(_financeReceiptsData);
                    // Recomputed after each row, so the final value is the sum over every row in
                    // the collection at that moment, including rows present before the call, even
                    // ones the merge below later drops.
                    _headerData.Payment = _bodyDataSource.Sum(x => x.AmountPaid);
                }
            }
            _headerData.AgreementNo = _agreementNo1;

            if (_bodyDataSource.Count > 0)
            {
                foreach (FinanceReceiptsData rsData in _bodyDataSource)
                {
                    // Rows held before the call are merged in only when no loaded row shares their
                    // InstallmentNo. If loaded rows 1 and 3 meet an earlier row numbered 1, that
                    // earlier row is dropped; an earlier row numbered 2 is kept.
                    List<FinanceReceiptsData> _remainingBodyDataSourseTemp = _remainingBodyDataSourse.Where(x => x.InstallmentNo.Equals(rsData.InstallmentNo)).ToList();
                    if (_remainingBodyDataSourseTemp.Count == 0)
                    {
                        _remainingBodyDataSourse.Add(rsData);
                    }
                }

                //Sort _remainingBodyDataSourse list
                List<FinanceReceiptsData> TempRemainingBodyDataSourse = _remainingBodyDataSourse.OrderBy(x => x.InstallmentNo).ToList();
                // Clearing and re-adding keeps the same ObservableCollection instance, so screen
                // bindings to it stay attached while they receive the change notifications.
                _bodyDataSource.Clear();
                foreach (FinanceReceiptsData item in TempRemainingBodyDataSourse)
                {
                    _bodyDataSource.Add(item);
                }
            }
        }

        /// <summary>
        /// Leaves a single blank row and an empty remaining list, the same state the constructor
        /// starts in.
        /// </summary>
        public void ClearBodyValues()
        {
            // The remaining list is cleared too, because InstallmentsFillingValues sorts its
            // contents back into _bodyDataSource; stale rows left there would reappear on the next
            // load.
            _remainingBodyDataSourse.Clear();
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new FinanceReceiptsData(this));
        }
        #endregion
    }
}
