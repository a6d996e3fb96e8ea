/*
 * Holds the state of a fee collection screen: a header with a selection mode, editable fee rows in
 * _bodyDataSource, and a one-row summary of their totals. The constructor loads the master lists
 * that later lookups search. Before saving, the validation methods check the header and then the
 * rows. The Get…XElement methods turn that state into XML: a general voucher header, a
 * fee-collection header, one element per paid row, and ledger entries. Loading a saved transaction
 * goes the other way: FillValuesOfTheTransactionForTheEditedVoucherNo sends each XML section to
 * the matching filling method and then recomputes the summary.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class UkraineFeeCollectionViewModel
    {

        /// <summary>
        /// Selected branch, joining year, executive, student, fee component, enquiry number and the
        /// four selection-mode flags. HeaderValidation reads it, the header serializers write it
        /// out, and the filling methods overwrite it.
        /// </summary>
        public UkraineFeeCollectionHeaderData _headerData;
        /// <summary>
        /// The single summary row; the constructor adds this same instance to _summaryDataSource,
        /// and UpdateSummaryData writes totals into it.
        /// </summary>
        public UkraineFeeCollectionBodyData _summaryData;
        
        /// <summary>
        /// Rows the user edits. Validation, GetFeeComponentsDataXEle, GetLedgerDataXElementRowWise
        /// and UpdateSummaryData all read this collection.
        /// </summary>
        public ObservableCollection<UkraineFeeCollectionBodyData> _bodyDataSource;
        public ObservableCollection<UkraineFeeCollectionBodyData> _summaryDataSource;
        /// <summary>
        /// Replaced by GetBodyValues with the rows read from saved XML; nothing in this class
        /// copies them into _bodyDataSource.
        /// </summary>
        public List<UkraineFeeCollectionBodyData> feecomponentsList;
        /// <summary>
        /// Written to every serialized element. HeaderFillingValues sets it from the XML in edit
        /// mode and back to 0 otherwise.
        /// </summary>
        public long _transId = 0;
        private int _menuItemId;
        private ListHelper lh;

        public List<CommonMstData> BranchList;
        public List<CommonMstData> FeeComponentsList;
        public List<CommonMstData> JoiningYearsList;
        public List<CommonMstData> ExecutivesList;
        public List<PartyMstData> AccountsList;
        /// <summary>
        /// Created here rather than in the constructor because the constructor only appends to it
        /// with AddRange.
        /// </summary>
        public List<PartyMstData> AccountList=new List<PartyMstData>();
        public List<CommonMstData> AcademicYearsList;
        public List<CommonMstData> StudentsList;
        public List<PartyMstData> paymentCashAccountList;
        public List<PartyMstData> paymentBankAccountList;

        /// <summary>
        /// Each element carries MstId and EnquiryNo attributes; GetBodyValues searches it to give a
        /// loaded row its enquiry number. The constructor leaves it empty.
        /// </summary>
        public List<XElement> admittedStudentsList;
        public List<string> enquiryNoList;

        public UkraineFeeCollectionViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new UkraineFeeCollectionHeaderData();
            _summaryData = new UkraineFeeCollectionBodyData();
            _bodyDataSource = new ObservableCollection<UkraineFeeCollectionBodyData>();
            _summaryDataSource = new ObservableCollection<UkraineFeeCollectionBodyData>();
            feecomponentsList = new List<UkraineFeeCollectionBodyData>();

            // The list-helper object is created first, since every master list below is loaded
            // through it.
            lh = new ListHelper();
            // The summary row goes into the collection once, so later updates to _summaryData
            // appear in it without being added again.
            _summaryDataSource.Add(_summaryData);
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Master);
            FeeComponentsList= lh.GetCommonMstDataList(MstTypeId.FeeComponents);
            JoiningYearsList = lh.GetCommonMstDataList(MstTypeId.JoiningYear);
            ExecutivesList= lh.GetCommonMstDataList(MstTypeId.Executives);
            AcademicYearsList = lh.GetCommonMstDataList(MstTypeId.AcademicYear);
            StudentsList = new List<CommonMstData>();
            // AccountList collects up to 50 accounts for each type id in the accounts group,
            // appended one group after another.
            foreach (int item in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> tempList = lh.GetTop50PartyMstDataList(item);
                AccountList.AddRange(tempList);
            }
            // Cash and bank accounts are kept apart; GetBodyValues merges them when it resolves a
            // row's payment account.
            paymentCashAccountList= lh.GetTop50PartyMstDataList(MstTypeId.Cash);
            paymentBankAccountList= lh.GetTop50PartyMstDataList(MstTypeId.Bank);

            admittedStudentsList = new List<XElement>();
            enquiryNoList = new List<string>();
        }

        #region Validations

        /// <summary>
        /// Needs both branch and joining year ids above 0. The mode flags are then tested in a
        /// fixed order: fee component, student, both, enquiry number. Only the first flag that is
        /// above 0 is checked. For example, with ByFeeComponentWise = 1, ByStudentWise = 1 and
        /// FeeComponent.Id = 0, the result is false even when a student is selected. If no flag is
        /// set, the result is false.
        /// </summary>
        public bool HeaderValidation()
        {
            if (_headerData.Branch.Id > 0 && _headerData.JoiningYear.Id > 0)
            {
                if (_headerData.ByFeeComponentWise > 0)
                {
                    if (_headerData.FeeComponent.Id > 0)
                    {
                        return true;
                    }
                }
                else if (_headerData.ByStudentWise > 0)
                {
                    if (_headerData.Student.Id > 0)
                    {
                        return true;
                    }

                }
                else if (_headerData.ByBothFeeComponentAndStudentWise > 0)
                {
                    if (_headerData.FeeComponent.Id > 0 && _headerData.Student.Id > 0)
                    {
                        return true;
                    }
                }
                else if (_headerData.ByEnquiryNoWise > 0)
                {
                    if (_headerData.EnquiryNo != null)
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// True only when rows exist and their Amount values add up to more than 0. For example,
        /// amounts 0 and 250 pass, while an empty collection fails.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
            {
                decimal totalAmount = (decimal)_bodyDataSource.Sum(x => x.Amount);
                if (totalAmount > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Each row must satisfy AlreadyRecAmount + Amount &lt;= FeeAmountInRs. The first row that
        /// breaks this returns false at once. For example, 3000 already received plus 2500 now,
        /// against a fee of 5000, gives 5500 and fails. An empty collection also gives false.
        /// </summary>
        public bool BodyAmountValidation()
        {
            bool valFlag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (UkraineFeeCollectionBodyData item in _bodyDataSource)
                {
                    if (item.AlreadyRecAmount + item.Amount <= item.FeeAmountInRs)
                    {
                        valFlag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return valFlag;
        }
        /// <summary>
        /// Checks rows one by one. A row with no account (id 0) passes, and so does a row with an
        /// account and a zero Amount. For a Cash or Online row within the fee limit, a payment
        /// account with an id above 0 is required, otherwise the method returns false. Cheque and
        /// DD rows pass, and any other payment mode returns false. With no rows the result is
        /// false.
        /// </summary>
        public bool FinancialPostingAccountValudation()
        {
            bool valFlag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (UkraineFeeCollectionBodyData item in _bodyDataSource)
                {
                    if (item.Account != null && item.Account.BaseData.Id > 0)
                    {
                        if (item.Amount > 0)
                        {
                            // Cash and Online rows are the ones GetLedgerDataXElementRowWise posts
                            // against PaymentAccount, which is why only they need that account
                            // here.
                            if (item.PaymentMode.Equals("Cash") || item.PaymentMode.Equals("Online"))
                            {

                                if (item.AlreadyRecAmount + item.Amount <= item.FeeAmountInRs)
                                {
                                    if (item.Account != null && item.Account.BaseData.Id > 0)
                                    {
                                        if (item.PaymentAccount != null && item.PaymentAccount.BaseData.Id > 0)
                                        {
                                            valFlag = true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Cheque and DD rows are not checked against a payment account or
                                // the fee limit here.
                                if (item.PaymentMode.Equals("Cheque") || item.PaymentMode.Equals("DD"))
                                {
                                    valFlag = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            valFlag = true;
                        }
                    }
                    else
                    {
                        valFlag = true;
                    }
                }
            }
            return valFlag;
        }

        #endregion
        /// <summary>
        /// to save transaction
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Wraps a single HeaderData element in a Header root. Only the date, ids, branch,
            // executive and remarks come from this object. The other account and dimension ids are
            // fixed at 0 or empty, ExchangeRate is 1, DueDate, RefBillDate and LRDate take the
            // current time, and BRSClearDate takes the session default date.
            XElement headerRootXEle = new XElement("Header");
            XElement headerXEle;

            headerXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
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
                new XAttribute("RefBillDate", DateTime.Now),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            headerRootXEle.Add(headerXEle);

            return headerRootXEle;
        }
        public XElement GetFeeCollectionHeaderDataXElement()
        {
            // Writes the fee-collection selection: joining year, fee component, student, enquiry
            // number and all four mode flags. FeeCollectionHeaderFillingValues reads these same
            // attribute names back.
            XElement headerRootXEle = new XElement("FCHeader");
            XElement headerXEle;

            headerXEle = new XElement("FCHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("JoiningYearId", _headerData.JoiningYear.Id),
                new XAttribute("FeeComponentId", _headerData.FeeComponent.Id),
                new XAttribute("StudentId", _headerData.Student.Id),
                new XAttribute("EnquiryNo", _headerData.EnquiryNo),
                new XAttribute("ByFeeComponentWise", _headerData.ByFeeComponentWise),
                new XAttribute("ByStudentWise", _headerData.ByStudentWise),
                new XAttribute("ByBothFeeComponentAndStudentWise", _headerData.ByBothFeeComponentAndStudentWise),
                new XAttribute("ByEnquiryNoWise", _headerData.ByEnquiryNoWise)
                );

            headerRootXEle.Add(headerXEle);

            return headerRootXEle;
        }
        /// <summary>
        /// Builds content only when inputXEle is non-null and has child elements. In that case
        /// MenuItemId and TransId are copied from inputXEle's own attributes, the selection ids and
        /// three flags are zeroed, and ByEnquiryNoWise is taken from the current header. Otherwise
        /// the FCHeader root is returned empty.
        /// </summary>
        public XElement GetFeeCollectionHeaderDataXElementForCancel(XElement inputXEle)
        {
            XElement headerRootXEle = new XElement("FCHeader");
            XElement headerXEle;
            if (inputXEle != null)
            {
                if (inputXEle.HasElements)
                {
                    headerXEle = new XElement("FCHeaderData",
                    new XAttribute("MenuItemId", inputXEle.Attribute("MenuItemId").Value),
                    new XAttribute("TransId", inputXEle.Attribute("TransId").Value),
                    new XAttribute("JoiningYearId", 0),
                    new XAttribute("FeeComponentId", 0),
                    new XAttribute("StudentId", 0),
                    new XAttribute("EnquiryNo", string.Empty),
                    new XAttribute("ByFeeComponentWise", 0),
                    new XAttribute("ByStudentWise", 0),
                    new XAttribute("ByBothFeeComponentAndStudentWise", 0),
                    new XAttribute("ByEnquiryNoWise", _headerData.ByEnquiryNoWise)
                    );

                    headerRootXEle.Add(headerXEle);
                }
            }

            return headerRootXEle;
        }
        /// <summary>
        /// Only rows with Amount &gt; 0 are written. RNo counts written rows only, so amounts 0,
        /// 500 and 200 give RNo 1 and 2. Every written row needs its Student, AcademicYear,
        /// FeeComponent, Account and PaymentAccount set, because their ids are read here.
        /// PaymentDate is the current time.
        /// </summary>
        public XElement GetFeeComponentsDataXEle()
        {
            XElement accountsRootXEle = new XElement("FeeComponents");
            XElement accountXEle;

            int rowNo = 0;
            foreach (UkraineFeeCollectionBodyData item in _bodyDataSource)
            {
                if (item.Amount > 0)
                {
                    rowNo = rowNo + 1;

                    accountXEle = new XElement("FeeComponentData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("MstId", item.Student.Id),
                        new XAttribute("RNo", rowNo),
                        new XAttribute("JoiningYearId", _headerData.JoiningYear.Id),
                        new XAttribute("AcademicYearId", item.AcademicYear.Id),
                        new XAttribute("FeeStructureId", 0),
                        new XAttribute("FeeComponentId", item.FeeComponent.Id),
                        new XAttribute("AccountId", item.Account.BaseData.Id),
                        new XAttribute("PaymentDate", DateTime.Now),
                        new XAttribute("FeeAmount",item.FeeAmount ),
                        new XAttribute("PaymentMode", item.PaymentMode),
                        new XAttribute("PaymentAccountId", item.PaymentAccount.BaseData.Id),
                        new XAttribute("InstrumentType", item.InstrumentType),
                        new XAttribute("InstrumentNo", item.InstrumentNo),
                        new XAttribute("InstrumentDate", item.InstrumentDate),
                        new XAttribute("InstrumentDetails", item.InstrumentDetails),
                        new XAttribute("PaidAmount", item.Amount),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("Currency", item.Currency),
                        new XAttribute("ExchangeRate", item.ExchangeRate),
                        new XAttribute("FeeAmountInRs", item.FeeAmountInRs),
                        new XAttribute("EnquiryNo", item.EnquiryNo)
                        );

                    accountsRootXEle.Add(accountXEle);
                }
            }
            return accountsRootXEle;
        }

        #region Transaction
        /// <summary>
        /// to save transaction
        /// </summary>


        public XElement GetLedgerDataXElementRowWise()
        {
            // Adds one ledger entry per Cash or Online row that has Amount > 0 and an account id
            // above 0. Cheque and DD rows get no entry from this method. RNo runs 1, 2, 3… over
            // the entries added, not over all rows.
            XElement ledgerRootXEle = new XElement("Ledger");

            int rowNo = 0;
            foreach (UkraineFeeCollectionBodyData item in _bodyDataSource)
            {
                if (item.PaymentMode.Equals("Cash") || item.PaymentMode.Equals("Online"))
                {
                    if (item.Amount > 0)
                    {
                        if (item.Account.BaseData.Id > 0)
                        {
                            rowNo = rowNo + 1;

                            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
                            // Each entry gets the header date and branch, the row's student id,
                            // payment account id and Amount, and the line info.
                            voucherDataHelper.AddLedgerDataXElement(ledgerRootXEle, _menuItemId, _transId, rowNo, _headerData.DateAsString, _headerData.Branch.Id, item.Student.Id, item.PaymentAccount.BaseData.Id, 0, item.Amount, item.LineInfo, 0, 0, item.Amount);

                        }

                    }
                }

            }

            return ledgerRootXEle;
        }
        #endregion

        /// <summary>
        /// Reads a StudentId attribute from each child element. For ids above 0 it takes the first
        /// entry with that id from the session's master list, so each such id must be present
        /// there. Ids of 0 or less are skipped, and duplicates are added once per occurrence.
        /// </summary>
        public List<CommonMstData> GetStudentsFilterDataList(XElement dataXEle)
        {
            List<CommonMstData> studentsList = new List<CommonMstData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("StudentId").Value != null)
                {
                    if (Convert.ToInt32(xele.Attribute("StudentId").Value) > 0)
                    {
                        CommonMstData selectedItem = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(xele.Attribute("StudentId").Value))).ToList()[0];
                        studentsList.Add(selectedItem);
                    }
                }
            }
            return studentsList;
        }
        #region Editing transaction data filling
        /// <summary>
        /// to fill edited voucher data to UI components
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear,bool editMode)
        {

            // Walks two levels of elements and dispatches on the second level's name: Header,
            // FeeCollectionHeader or FeeCollection. Other names are ignored.
            foreach (XElement xele in editedDataXEle.Elements())
            {
                foreach (XElement xele1 in xele.Elements())
                {
                    if (xele1.Name.ToString() == "Header")
                    {
                        // The general header is applied only when requiredClear is true. The
                        // fee-collection header and the rows are applied either way.
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(xele1, editMode);
                        }

                    }
                    else if (xele1.Name.ToString() == "FeeCollectionHeader")
                    {
                        FeeCollectionHeaderFillingValues(xele1, editMode);
                        
                    }
                    else if (xele1.Name.ToString() == "FeeCollection")
                    {
                        BodyFillingValues(xele1, requiredClear);
                        // The totals are recomputed from _bodyDataSource, not from the
                        // feecomponentsList that the previous call has just filled.
                        UpdateSummaryData();
                    }
                   
                }
            }
        }
        /// <summary>
        /// In edit mode the saved TransId and Date are kept. Otherwise TransId becomes 0 and the
        /// date becomes now. Branch, executive and remarks are loaded either way. If there are
        /// several child nodes, the last one wins.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {

            foreach (XElement node in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(node.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(node.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch is first fetched by id and then matched against the cached
                // BranchList.
                CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(node.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList( mstData, BranchList);
                _headerData.Executive = lh.GetCommonMstData(node.Attribute("ExecutiveId").Value); 
                _headerData.Remarks = node.Attribute("Remarks").Value;
                
            }
        }
        /// <summary>
        /// Joining year and fee component are always resolved against the cached lists. Enquiry
        /// number, student and the four flags change only when their attribute is present, so a
        /// missing attribute keeps the previous value.
        /// </summary>
        private void FeeCollectionHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement node in headerXEle.Elements())
            {

              _headerData.JoiningYear=lh.GetCommonMstDataByGivenList(node.Attribute("JoiningYearId").Value, JoiningYearsList);
              _headerData.FeeComponent=lh.GetCommonMstDataByGivenList(node.Attribute("FeeComponentId").Value, FeeComponentsList);
              if(node.Attribute("EnquiryNo") != null)
                {
                    _headerData.EnquiryNo = node.Attribute("EnquiryNo").Value;
                }
              if(node.Attribute("StudentId") != null)
                {
                 // StudentsList is searched here, and the constructor leaves it empty.
                 _headerData.Student=lh.GetCommonMstDataByGivenList(node.Attribute("StudentId").Value, StudentsList);
                }
                if(node.Attribute("ByFeeComponentWise") != null)
                {
                    _headerData.ByFeeComponentWise= Convert.ToInt32(node.Attribute("ByFeeComponentWise").Value); 
                }
                if (node.Attribute("ByStudentWise") != null)
                {
                    _headerData.ByStudentWise = Convert.ToInt32(node.Attribute("ByStudentWise").Value);
                }
                if (node.Attribute("ByBothFeeComponentAndStudentWise") != null)
                {
                    _headerData.ByBothFeeComponentAndStudentWise = Convert.ToInt32(node.Attribute("ByBothFeeComponentAndStudentWise").Value);
                }
                if (node.Attribute("ByEnquiryNoWise") != null)
                {
                    _headerData.ByEnquiryNoWise = Convert.ToInt32(node.Attribute("ByEnquiryNoWise").Value);
                }
            }
        }
        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            GetBodyValues(accountsXEle); ;
        }
        /// <summary>
        /// Builds a new row from each FeeCollectionData child and ignores other element names. The
        /// rows are resolved against the cached master lists and then assigned to feecomponentsList
        /// as a new list. _bodyDataSource is not touched.
        /// </summary>
        public void GetBodyValues(XElement accountsXEle)
        {
            List<UkraineFeeCollectionBodyData> tempDataList = new List<UkraineFeeCollectionBodyData>();
            
            foreach (XElement node in accountsXEle.Elements())
            {

                if (node.Name.ToString() == "FeeCollectionData")
                {
                    UkraineFeeCollectionBodyData tempData = new UkraineFeeCollectionBodyData();

                    // The header account is overwritten on every row, so after the loop it holds
                    // the last row's account.
                    _headerData.Account = lh.GetPartyMstDataByGivenList(node.Attribute("AccountId").Value, AccountList);
                    List<PartyMstData> tempAccountList = new List<PartyMstData>();
                    // Payment accounts can be either cash or bank, so both lists are searched
                    // together.
                    tempAccountList.AddRange(paymentCashAccountList);
                    tempAccountList.AddRange(paymentBankAccountList);
                    tempData.PaymentAccount = lh.GetPartyMstDataByGivenList(node.Attribute("PaymentAccountId").Value, tempAccountList);
                    tempData.AcademicYear = lh.GetCommonMstDataByGivenList(node.Attribute("AcademicYearId").Value, AcademicYearsList);
                    tempData.Student = lh.GetCommonMstDataByGivenList(node.Attribute("MstId").Value, StudentsList);
                    if (node.Attribute("FeeComponentId") != null)
                    {
                        tempData.FeeComponent = lh.GetCommonMstDataByGivenList(node.Attribute("FeeComponentId").Value, FeeComponentsList);
                    }
                    tempData.Account = lh.GetPartyMstDataByGivenList(node.Attribute("AccountId").Value, AccountList);
                    tempData.Currency = node.Attribute("Currency").Value;
                    tempData.ExchangeRate = Convert.ToDecimal(node.Attribute("ExchangeRate").Value);
                    tempData.FeeAmount = Convert.ToDecimal(node.Attribute("FeeAmount").Value);
                    tempData.FeeAmountInRs = Convert.ToDecimal(node.Attribute("FeeAmountInRs").Value); 
                    // PaidAmount is converted with ToInt32, so it is read as a whole number.
                    tempData.Amount = Convert.ToInt32(node.Attribute("PaidAmount").Value);
                    tempData.PaymentMode= node.Attribute("PaymentMode").Value;
                    // The enquiry number comes from admittedStudentsList, matched by MstId against
                    // the row's student id, not from the node's own attribute. If several entries
                    // match, the last one wins, and with no match the row keeps its default value.
                    if(node.Attribute("EnquiryNo") != null)
                    {
                        List<XElement> student = admittedStudentsList.Where(x => Convert.ToInt64(x.Attribute("MstId").Value).Equals(tempData.Student.Id)).ToList();
                        if(student!=null && student.Count > 0)
                        {
                            foreach (XElement go in student) 
                            { 
                                tempData.EnquiryNo = go.Attribute("EnquiryNo").Value;
                            }
                        }

                    }
                    tempData.InstrumentType = node.Attribute("InstrumentType").Value;
                    tempData.InstrumentNo = node.Attribute("InstrumentNo").Value;
                    tempData.InstrumentDate = Convert.ToDateTime(node.Attribute("InstrumentDate").Value);
                    tempData.InstrumentDetails = node.Attribute("InstrumentDetails").Value;
                    tempData.LineInfo = node.Attribute("LineInfo").Value;

                    tempDataList.Add(tempData);

                }
            }

            feecomponentsList = tempDataList;

        }

        /// <summary>
        /// Sums four columns of _bodyDataSource into the single summary row. For example, rows with
        /// FeeAmount 1000 and 1500 give 2500. Amount is not summed. An empty collection gives 0 for
        /// every total.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.FeeAmount =_bodyDataSource.Sum(x=>x.FeeAmount);
            _summaryData.FeeAmountInRs =_bodyDataSource.Sum(x=>x.FeeAmountInRs);
            _summaryData.AlreadyRecAmount =_bodyDataSource.Sum(x=>x.AlreadyRecAmount);
            _summaryData.Balance =_bodyDataSource.Sum(x=>x.Balance);
        }
        #endregion
    }
}
