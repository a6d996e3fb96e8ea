/*
 * Holds the state behind a payroll loan entry screen and a loan pre-closure screen, and converts
 * it to and from the XElement trees passed to a stored-procedure layer. Saving goes through the
 * Get...XElement builders, which read the shared header object and the grid rows and write them
 * into generic voucher attributes under Header, Body, Pending, Ledger and PendingSetoff tags.
 * Loading goes the other way: the FillValues... entry points walk an edited-voucher tree and
 * rebuild the header, the rows and the footer total. The constructor and BodyFillingValues each
 * leave the grid with a trailing empty entry row, and every body-based builder skips that last
 * row. Loaded ids are matched against the lookup lists, so those lists have to be filled before
 * loading.
 */
#region USING DIRECTIVES

using PrivoLia.PayRollModel;

using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using static TalleTor.Constants.LoginUserSession;

#endregion USING DIRECTIVES

namespace PrivoLia.PayRollModel
{
    /// <summary>
    /// View model shared by the loans and loans pre-closure screens; body rows are built with a
    /// reference back to this instance.
    /// </summary>
    public class LoansViewModel
    {
        #region FIELD DEC

        /// <summary>
        /// Menu item id copied into every Header, Body, Pending, PendingSetoff and ledger element
        /// this class builds.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Transaction id written into every generated element; loading a header overwrites it with
        /// the stored TransId.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Running counter for new pending ids. GetPendingDataXElement increments it once for each
        /// row that has no pending id yet, so the caller seeds it with the last id in use.
        /// </summary>
        public long _pendingId;

        private ListHelper lh = new ListHelper();

        /// <summary>
        /// Single header record shared by both screens; the header builders read it and the header
        /// loaders overwrite its fields.
        /// </summary>
        public GeneratePaySlipData _headerData = new GeneratePaySlipData();

        public List<CommonMstData> EmployeeList = new List<CommonMstData>();

        /// <summary>
        /// First grid row, created in the constructor; BodyFillingValues clears the grid, so after
        /// a load this field no longer points at a row in _bodyDataSource.
        /// </summary>
        public PayRollLoansBodyData _bodyData;

        /// <summary>
        /// Grid rows for the loan schedule. The last row is an empty entry row that the Body,
        /// Pending and ledger builders leave out.
        /// </summary>
        public ObservableCollection<PayRollLoansBodyData> _bodyDataSource;

        public PayStructureComponentsData _footerData;

        /// <summary>
        /// Holds the single footer row whose per-month total UpdateFooterData keeps in step with
        /// the grid.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _footerDataSource;

        /// <summary>
        /// Starts empty in this class; HeaderFillingValues resolves the stored BranchId against it.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();

        public List<CommonMstData> DesignationList = new List<CommonMstData>();

        public List<CommonMstData> DepartmentList = new List<CommonMstData>();

        public List<CommonMstData> PayLocationList = new List<CommonMstData>();

        /// <summary>
        /// Starts empty in this class; BodyFillingValues only sets a row's Month when a stored
        /// FeeStructureId matches an entry here.
        /// </summary>
        public List<MstType> MonthsList = new List<MstType>();

        /// <summary>
        /// Filled by GetYerasList from the constructor; BodyFillingValues matches stored
        /// JoiningYearId values against these ids.
        /// </summary>
        public List<CommonMstData> YearsList = new List<CommonMstData>();

        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();


        /// <summary>
        /// Loan lines for the pre-closure screen; only GetPendingSetoffDataXElementForLoans reads
        /// them.
        /// </summary>
        public ObservableCollection<GeneratePaySlipData> _loansData = new ObservableCollection<GeneratePaySlipData>();

        #endregion FIELD DEC

        #region CONSTRUCTOR

        public LoansViewModel()
        {
            // The grid starts with one row, which serves as the empty entry row the builders skip.
            _bodyData = new PayRollLoansBodyData(this);
            _bodyDataSource = new ObservableCollection<PayRollLoansBodyData>();
            _bodyDataSource.Add(_bodyData);

            _footerData = new PayStructureComponentsData();
            _footerDataSource = new ObservableCollection<PayStructureComponentsData>();
            _footerDataSource.Add(_footerData);

            DesignationList = new List<CommonMstData>();
            DepartmentList = new List<CommonMstData>();
            // Department and designation lookups are loaded from master data here; the branch,
            // location, employee and contra-account lists are not.
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Department);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designation);

            MonthsList = new List<MstType>();

            // Must run after YearsList is initialised, because it appends to that list.
            GetYerasList();
        }

        /// <summary>
        /// Fills YearsList with one entry per year from 2017 to 2100 inclusive, 84 entries, using
        /// the year as both Id and Name, e.g. Id 2024 with Name "2024".
        /// </summary>
        private void GetYerasList()
        {
            int currentYear = 2017;
            for (int iterator = currentYear; iterator <= 2100; iterator++)
            {
                CommonMstData model = new CommonMstData();
                model.Name = Convert.ToString(iterator);
                model.Id = iterator;
                YearsList.Add(model);
            }
        }

        #endregion CONSTRUCTOR
        #region GetValuesFromDataBase

        /// <summary>
        /// Asks the database for an employee type through the LandevelPayRollGetEmployeeType
        /// procedure, using a fetch-value call. It sends a Mst element holding one MstData child
        /// with the two ids.
        /// </summary>
        public int GetEmployeeType(long mstId, int menuItemId)
        {
            int gotValue = 0;
            // step 1 Create Main XElement
            XElement _Ele = new XElement("Mst");

            // With a zero or negative id no call is made and the method returns 0, the same value
            // as an empty result.
            if (mstId > 0 && menuItemId > 0)
            {
                XElement _master = new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("MenuItemId", menuItemId));
                // step 3 - Add master tags to main tag
                _Ele.Add(_master);
                // Step 5 - SP, XML, and Trans Type Execute

                string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelPayRollGetEmployeeType.ToString(), _Ele, TransType.FetchValue.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The procedure is expected to return an integer as text; Convert.ToInt32
                    // throws a FormatException on any other non-empty text.
                    gotValue = Convert.ToInt32(result);
                }
            }
            return gotValue;
        }

        #endregion GetValuesFromDataBase
        #region FillValues       

        /// <summary>
        /// Maps 1 to 12 onto English month names; any other value, e.g. 0 or 13, gives an empty
        /// string.
        /// </summary>
        public string GetMonthName(int month)
        {
            switch (month)
            {
                case 1: return "January";
                case 2: return "February";
                case 3: return "March";
                case 4: return "April";
                case 5: return "May";
                case 6: return "June";
                case 7: return "July";
                case 8: return "August";
                case 9: return "September";
                case 10: return "October";
                case 11: return "November";
                case 12: return "December";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Recomputes the footer's per-month loan amount from all grid rows, including the trailing
        /// entry row.
        /// </summary>
        public void UpdateFooterData()
        {
            decimal loanAmountPerMonth = _bodyDataSource.Sum(x => x.LoanAmountPerMonth);
            // Rounds to whole units with midpoints going away from zero, e.g. a sum of 1250.50
            // becomes 1251 and 1250.49 becomes 1250.
            _footerData.LoanAmountPerMonth = decimal.Round(loanAmountPerMonth, 0, MidpointRounding.AwayFromZero);
        }

        #endregion FillValues
        #region XElementCreationMethods

        #region Method CreationForLoans
        /// <summary>
        /// Builds the Header element for a loan voucher. Loan fields travel in generic voucher
        /// attributes: WarehouseId carries the employee, DivisionId the designation, ProjectId the
        /// pay location again, RefBillNo the bank name, RefBillDate the join date, LRNo the account
        /// number, ExchangeRateTypeId the tenure and ExchangeRate the per-month amount.
        /// HeaderFillingValues reads the same mapping back, so a change here must be mirrored
        /// there. Every other voucher attribute is sent as 0 or an empty string.
        /// </summary>
        public XElement GetHeaderDataXelement()
        {
            XElement _header = new XElement("Header");
            XElement _headerDatas = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.EffectiveFrom.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.PayLocation.Id),
                new XAttribute("WarehouseId", _headerData.EmployeeName.Id),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Department.Id),
                 new XAttribute("DivisionId", _headerData.Designation.Id),
                 new XAttribute("ProjectId", _headerData.PayLocation.Id),
                 new XAttribute("ProfitCentreId", 0),
                 new XAttribute("CostCentreId", 0),
                 new XAttribute("AreaId", 0),
                 new XAttribute("BeatId", 0),
                 new XAttribute("RouteId", 0),
                 new XAttribute("TaxTypeId", 0),
                 new XAttribute("PriceListId", 0),
                 new XAttribute("AgentId", 0),
                 new XAttribute("TransporterId", 0),
                 new XAttribute("OrderVNoId", 0),
                 new XAttribute("MRVNoId", 0),
                 new XAttribute("RefBillNo", _headerData.BankName),
                 new XAttribute("RefBillDate", _headerData.JoinDate),
                 new XAttribute("LRNo", _headerData.AccountNo),
                 new XAttribute("LRDate", _defaultDate),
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
                 new XAttribute("ExchangeRateTypeId", _headerData.Tenure),
                 new XAttribute("ExchangeRate", _headerData.LoanAmountPerMonth),
                 new XAttribute("BinId", 0),
                 new XAttribute("BRSStatus", string.Empty),
                 new XAttribute("BRSClearDate", _defaultDate)
                  );
            // The returned Header wraps exactly one HeaderData child; HeaderFillingValues loops
            // over the children, so several children would leave the last one in effect.
            _header.Add(_headerDatas);
            return _header;
        }

        //step 1
        public XElement GetEmployeeLoanAmountDataXElement()
        {
            // Builds one BodyData element per grid row except the last. FeeComponentId and
            // FeeAmount repeat the header tenure and per-month amount on every row; JoiningYearId,
            // FeeStructureId, Currency and ExchangeRate carry the row's year, month, line text and
            // amount.
            XElement _body = new XElement("Body");
            int row = 0;
            foreach (PayRollLoansBodyData item in _bodyDataSource)
            {
                // Skips the last row, which is the empty entry row. With three rows, rows 1 and 2
                // are written with RNo 1 and 2, and an entry-row-only grid yields an empty Body.
                if (row < _bodyDataSource.Count - 1)
                {
                    row++;
                    XElement _bodyDatas = new XElement("BodyData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", row),
                        new XAttribute("MstId", _headerData.EmployeeName.Id),
                        new XAttribute("AcademicYearId", 0),
                        new XAttribute("FeeComponentId", _headerData.Tenure),
                        new XAttribute("FeeAmount", _headerData.LoanAmountPerMonth),
                        new XAttribute("JoiningYearId", item.Year.Id),
                        new XAttribute("FeeStructureId", item.Month.Id),
                        new XAttribute("Currency", item.LineInfo),
                        new XAttribute("ExchangeRate", item.LoanAmountPerMonth),
                        new XAttribute("FeeAmountInRs", 0)
                        );
                    // RNo here is the row's position in the grid, not its stored RNo;
                    // FillingPendingIdForEdit later matches pending entries on RNo and month.
                    _body.Add(_bodyDatas);
                }
            }
            return _body;
        }

        //step 1
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            // Builds one PendingData element per grid row except the trailing entry row, with RNo
            // numbered the same way as in the Body element.
            int row = 0;
            XElement _pending = new XElement("Pending");
            foreach (PayRollLoansBodyData item in _bodyDataSource)
            {
                if (row < _bodyDataSource.Count - 1)
                {
                    row++;
                    // step 2 - create multiple detail tag
                    long pendingId = 0;
                    // Rows loaded in edit mode keep the pending id set by FillingPendingIdForEdit.
                    // New rows take the next counter value, e.g. with _pendingId at 10 two new
                    // rows get 11 and 12 and the counter ends at 12.
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId++;
                        pendingId = _pendingId;
                    }
                    else
                    {
                        pendingId = item.BodyPendingId;
                    }

                    // PendingItemId carries the row's month id and PendingToBranchId its year id.
                    // PendingTypeId is the numeric value of the passed enum.
                    XElement _pendings = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", pendingId),
                            new XAttribute("RNo", row),
                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.EmployeeName.Id),//0 passs in case od employee/vendor/customer
                            new XAttribute("PendingItemId", item.Month.Id),
                            new XAttribute("PendingValue", item.LoanAmountPerMonth),
                            new XAttribute("PendingToBranchId", item.Year.Id)
                            );
                    _pending.Add(_pendings);
                }
            }
            return _pending;
        }
        /// <summary>
        /// Builds the Ledger element, adding one ledger line per grid row except the entry row.
        /// Each line uses the header date, branch, employee and contra account, plus the row's
        /// amount and line text.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            int row = 0;
            XElement _ledger = new XElement("Ledger");

            // Any exception inside the loop is passed on to the caller, so a ledger holding only
            // some of the rows is never returned.
            try
            {
                foreach (PayRollLoansBodyData item in _bodyDataSource)
                {
                    if (row < _bodyDataSource.Count - 1)
                    {
                        row++;
                        // A new VoucherDataHelper is created for every row; each call appends its
                        // line to _ledger under the running row number.
                        new VoucherDataHelper().AddLedgerDataXElement(_ledger, _menuItemId, _transId, row,
                       _headerData.DateAsString, _headerData.Branch.Id, _headerData.EmployeeName.Id, _headerData.ContraAccount.Id,
                       0, item.LoanAmountPerMonth, item.LineInfo, 1, 0, item.LoanAmountPerMonth);
                    }
                }
            }
            catch
            {
                throw;
            }
            return _ledger;
        }
        #endregion Method CreationForLoans
        #endregion XElementCreationMethods

        #region FILLING ACTUAL VALUES
        /// <summary>
        /// Entry point for loading a saved loan voucher into this view model; editMode decides
        /// whether stored pending ids are kept for the next save.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of the root and dispatches on the tag name; any other tag is
        /// ignored. Body must come before Pending in the tree, because pending ids are matched
        /// against the rows that BodyFillingValues has just loaded.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool editMode)
        {
            foreach (var dataTags in editedDataXEle.Elements())
            {
                foreach (var item in dataTags.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(item, editMode);
                    }
                    else if (item.Name.ToString() == "Body")
                    {
                        BodyFillingValues(item, editMode);
                        // The footer total is recomputed right after the rows are replaced, so it
                        // reflects the loaded amounts.
                        UpdateFooterData();
                    }

                    else if (item.Name.ToString() == "Pending")
                    {
                        // Outside edit mode the stored pending ids are dropped. Rows then keep
                        // BodyPendingId 0, so the next GetPendingDataXElement call gives them
                        // fresh ids from _pendingId.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies stored pending ids back onto grid rows so that a re-save reuses them instead of
        /// creating new ones.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (var dataXEle in pendingsXEle.Elements())
                {
                    // A row matches when both its month id and its stored RNo equal the pending
                    // entry's PendingItemId and RNo. When several rows match, only the first is
                    // updated.
                    var bodyItem = _bodyDataSource.Where(x => x.Month.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value))
                     && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (bodyItem != null && bodyItem.Count > 0)
                    {
                        bodyItem[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        // An entry with no matching row is kept as the footer's pending id only if
                        // its type is LoanPendingAmount; any other unmatched entry is dropped.
                        if (Convert.ToInt32(PendingType.LoanPendingAmount).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value))) _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Loads header values written by GetHeaderDataXelement, reading the same generic
        /// attributes back into loan fields. A missing attribute throws when its Value is read, and
        /// each Convert call throws on text it cannot parse.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataTag in headerXEle.Elements())
            {
                // transid  
                _transId = Convert.ToInt64(dataTag.Attribute("TransId").Value);
                _headerData.Date = Convert.ToDateTime(dataTag.Attribute("Date").Value);

                _headerData.EffectiveFrom = Convert.ToDateTime(dataTag.Attribute("DueDate").Value);

                // for branch
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("BranchId").Value);
                // The branch is looked up by id in master data, then that result is resolved
                // against BranchList through ValidateWithGivenIdAndList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);

                // for Location
                CommonMstData location = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("LocationId").Value);
                _headerData.PayLocation = lh.ValidateWithGivenIdAndList(location, PayLocationList);

                // for contraAccount
                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                // for Employee
                CommonMstData warehouse = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("WarehouseId").Value);
                // WarehouseId carries the employee id in this schema, so the value resolved here
                // is matched against EmployeeList.
                _headerData.EmployeeName = lh.ValidateWithGivenIdAndList(warehouse, EmployeeList);

                // for Designation
                CommonMstData division = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("DivisionId").Value);
                // DivisionId carries the designation, matching how the header builder writes it.
                _headerData.Designation = lh.ValidateWithGivenIdAndList(division, DesignationList);

                // for Department
                CommonMstData department = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("DepartmentId").Value);
                _headerData.Department = lh.ValidateWithGivenIdAndList(department, DepartmentList);

                _headerData.BankName = dataTag.Attribute("RefBillNo").Value;

                _headerData.JoinDate = Convert.ToDateTime(dataTag.Attribute("RefBillDate").Value);

                _headerData.AccountNo = dataTag.Attribute("LRNo").Value;

                // ExchangeRateTypeId carries the loan tenure and ExchangeRate the per-month
                // amount, as written by GetHeaderDataXelement.
                _headerData.Tenure = Convert.ToInt32(dataTag.Attribute("ExchangeRateTypeId").Value);

                _headerData.LoanAmountPerMonth = Convert.ToDecimal(dataTag.Attribute("ExchangeRate").Value);

                _headerData.Remarks = dataTag.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Replaces all grid rows with the BodyData children. Each attribute is optional: a missing
        /// one leaves that field at the value the new row starts with.
        /// </summary>
        private void BodyFillingValues(XElement XEle, bool editMode)
        {
            _bodyDataSource.Clear();
            foreach (XElement Xel in XEle.Elements())
            {
                PayRollLoansBodyData _body = new PayRollLoansBodyData(this);
                if (Xel.Attribute("RNo") != null) _body.RNo = Convert.ToInt32(Xel.Attribute("RNo").Value);

                if (Xel.Attribute("JoiningYearId") != null)
                {
                    // A year is set only when the stored JoiningYearId matches an id in YearsList,
                    // which covers 2017 to 2100.
                    var joiningYear = YearsList.Where(x => x.Id.Equals(Convert.ToInt32(Xel.Attribute("JoiningYearId").Value))).ToList();
                    if (joiningYear != null && joiningYear.Count > 0) _body.Year = joiningYear[0];
                }

                if (Xel.Attribute("FeeStructureId") != null)
                {
                    // The month is resolved against MonthsList, which starts empty in this class.
                    // With an empty list, no row gets its stored month back, and pending-id
                    // matching on month then fails for those rows.
                    var month = MonthsList.Where(x => x.Id.Equals(Convert.ToInt32(Xel.Attribute("FeeStructureId").Value))).ToList();
                    if (month != null && month.Count > 0) _body.Month = month[0];
                }

                if (Xel.Attribute("ExchangeRate") != null) _body.LoanAmountPerMonth = Convert.ToDecimal(Xel.Attribute("ExchangeRate").Value);

                if (Xel.Attribute("Currency") != null) _body.LineInfo = Xel.Attribute("Currency").Value;

                _bodyDataSource.Add(_body);
            }
            // Appends the empty entry row so that the builders' skip-the-last-row rule still
            // leaves out only the blank line.
            _bodyDataSource.Add(new PayRollLoansBodyData(this));
        }

        #endregion FILLING ACTUAL VALUES

        #region Method CreationForLoanspreclosure**
        /// <summary>
        /// Builds the pre-closure Header. It matches GetHeaderDataXelement except that Waybill
        /// carries the total loan amount, Vehicle the paid amount and ExchangeRate the remaining
        /// amount instead of the per-month amount. HeaderFillingValuesForLoansPreClosure reads
        /// these three back, so the two must change together.
        /// </summary>
        public XElement GetHeaderDataXelementForLoansPreClosure()
        {
            XElement _header = new XElement("Header");
            XElement _headerDatas = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.EffectiveFrom.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.PayLocation.Id),
                new XAttribute("WarehouseId", _headerData.EmployeeName.Id),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.Department.Id),
                 new XAttribute("DivisionId", _headerData.Designation.Id),
                 new XAttribute("ProjectId", _headerData.PayLocation.Id),
                 new XAttribute("ProfitCentreId", 0),
                 new XAttribute("CostCentreId", 0),
                 new XAttribute("AreaId", 0),
                 new XAttribute("BeatId", 0),
                 new XAttribute("RouteId", 0),
                 new XAttribute("TaxTypeId", 0),
                 new XAttribute("PriceListId", 0),
                 new XAttribute("AgentId", 0),
                 new XAttribute("TransporterId", 0),
                 new XAttribute("OrderVNoId", 0),
                 new XAttribute("MRVNoId", 0),
                 new XAttribute("RefBillNo", _headerData.BankName),
                 new XAttribute("RefBillDate", _headerData.JoinDate),
                 new XAttribute("LRNo", _headerData.AccountNo),
                 new XAttribute("LRDate", _defaultDate),
                 new XAttribute("Remarks", _headerData.Remarks),
                 new XAttribute("CSTAccountId", 0),
                 new XAttribute("TaxClassId", 0),
                 new XAttribute("ServiceTaxAccountId", 0),
                 new XAttribute("BEDAccountId", 0),
                 new XAttribute("EdCessAccountId", 0),
                 new XAttribute("SHEdCessAccountId", 0),
                 new XAttribute("Broker", string.Empty),
                 new XAttribute("Waybill", _headerData.TotalLoanAmount),
                 new XAttribute("Vehicle", _headerData.PaidLoanAmount),
                 new XAttribute("Driver", string.Empty),
                 new XAttribute("CurrencyId", 0),
                 new XAttribute("ExchangeRateTypeId", _headerData.Tenure),
                 new XAttribute("ExchangeRate", _headerData.RemainLoanAmount),
                 new XAttribute("BinId", 0),
                 new XAttribute("BRSStatus", string.Empty),
                 new XAttribute("BRSClearDate", _defaultDate)
                  );
            _header.Add(_headerDatas);
            return _header;
        }

        /// <summary>
        /// Builds the PendingSetoff element from _loansData; the grid rows are not used here.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoans()
        {
            XElement _pendingSetoffs = new XElement("PendingSetoff");

            int setoffrow = 0;
            foreach (GeneratePaySlipData item in _loansData)
            {
                // Only loans with nothing paid and a positive pending id are set off. RNo counts
                // included loans only: for loans A (paid 0, id 5), B (paid 100) and C (paid 0, id
                // 7), A becomes row 1 and C row 2.
                if (item.PaidLoanAmount == 0 && item.PendingIdForLoan > 0)
                {
                    setoffrow++;
                    // step 2 - create multiple detail tag
                    XElement _pendingSetoff = new XElement("PendingSetoffData",
                             new XAttribute("PendingId", item.PendingIdForLoan),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", setoffrow),
                            new XAttribute("PendingSetoffValue", item.TotalLoanAmount)
                            );
                    _pendingSetoffs.Add(_pendingSetoff);
                }
            }

            return _pendingSetoffs;
        }
        #endregion Method CreationForLoanspreclosure**

        #region FILLING ACTUAL VALUES

        /// <summary>
        /// Entry point for loading a saved pre-closure voucher; only the header is restored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedLoansPreClosureVoucherNo(XElement editedDataXEle, bool editMode)
        {
            FillingLoanPreClosureValuesForServer(editedDataXEle, editMode);
        }

        /// <summary>
        /// Only Header tags are handled; Body and Pending tags are ignored, so the grid, the footer
        /// and the pending ids keep their current values.
        /// </summary>
        private void FillingLoanPreClosureValuesForServer(XElement editedDataXEle, bool editMode)
        {
            foreach (var dataTags in editedDataXEle.Elements())
            {
                foreach (var item in dataTags.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        HeaderFillingValuesForLoansPreClosure(item, editMode);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of HeaderFillingValues for pre-closure, except that ExchangeRate goes to
        /// RemainLoanAmount and the total and paid amounts are read from Waybill and Vehicle.
        /// </summary>
        private void HeaderFillingValuesForLoansPreClosure(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataTag in headerXEle.Elements())
            {
                // transid  
                _transId = Convert.ToInt64(dataTag.Attribute("TransId").Value);
                _headerData.Date = Convert.ToDateTime(dataTag.Attribute("Date").Value);

                _headerData.EffectiveFrom = Convert.ToDateTime(dataTag.Attribute("DueDate").Value);

                // for branch
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);

                // for Location
                CommonMstData location = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("LocationId").Value);
                _headerData.PayLocation = lh.ValidateWithGivenIdAndList(location, PayLocationList);

                // for contraAccount
                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                // for Employee
                CommonMstData warehouse = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("WarehouseId").Value);
                _headerData.EmployeeName = lh.ValidateWithGivenIdAndList(warehouse, EmployeeList);

                // for Designation
                CommonMstData division = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("DivisionId").Value);
                _headerData.Designation = lh.ValidateWithGivenIdAndList(division, DesignationList);

                // for Department
                CommonMstData department = lh.GetMasterDataFromDataBaseUsingMstId(dataTag.Attribute("DepartmentId").Value);
                _headerData.Department = lh.ValidateWithGivenIdAndList(department, DepartmentList);

                _headerData.BankName = dataTag.Attribute("RefBillNo").Value;

                _headerData.JoinDate = Convert.ToDateTime(dataTag.Attribute("RefBillDate").Value);

                _headerData.AccountNo = dataTag.Attribute("LRNo").Value;

                _headerData.Tenure = Convert.ToInt32(dataTag.Attribute("ExchangeRateTypeId").Value);

                // In a pre-closure header ExchangeRate holds the remaining amount, not the
                // per-month amount that the loans header stores there.
                _headerData.RemainLoanAmount = Convert.ToDecimal(dataTag.Attribute("ExchangeRate").Value);

                _headerData.Remarks = dataTag.Attribute("Remarks").Value;

                // Waybill and Vehicle must hold decimal text here, since
                // GetHeaderDataXelementForLoansPreClosure writes amounts into them; a loans header
                // has empty strings in them, and Convert.ToDecimal throws a FormatException on an
                // empty string.
                _headerData.TotalLoanAmount = Convert.ToDecimal(dataTag.Attribute("Waybill").Value);

                _headerData.PaidLoanAmount = Convert.ToDecimal(dataTag.Attribute("Vehicle").Value);
            }
        }

        #endregion FILLING ACTUAL VALUES
    }
}
