/*
 * Builds and reloads a payroll advance voucher as XML and keeps the view's lists, header,
 * installment rows and footer in memory. The constructor fills lookup lists, a year range and one
 * blank installment row. The Get...XElement methods turn the header, installment rows, ledger
 * lines and pending entries into XML; each skips the last row, which is kept as the blank entry
 * row. FillValuesOfTheTransactionForTheEditedVoucherNo does the reverse, reading Header, Body and
 * Pending XML back into the same fields. The attribute names used on both sides must stay the
 * same.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System;

namespace PrivoLia.PayRollModel
{
    /// <summary>
    /// Holds one advance voucher, its lookup lists and the XML mapping both ways. The installment
    /// row collection keeps one trailing blank row that no XML output includes.
    /// </summary>
    public class PayRollAdvancesViewModel
    {
        #region Data Fields

        /// <summary>
        /// Written into every generated element as MenuItemId, and passed on to GetEmployeeType by
        /// callers.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Starts at 0 for a new voucher. HeaderFillingValues takes it from the saved header in
        /// edit mode and sets it to 0 otherwise.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Counter for new pending ids. GetPendingDataXElement adds one for each row that has no
        /// BodyPendingId yet, so it must hold the highest id in use before that call.
        /// </summary>
        public long _pendingId;
        ListHelper lh;

        /// <summary>
        /// Each row and the lookup lists hold a reference back to this model through the
        /// constructor argument.
        /// </summary>
        public PayRollAdvancesViewModel()
        {
            _headerData = new GeneratePaySlipData();
            lh = new ListHelper();        
            _bodyData = new PayRollLoansBodyData(this);
            _bodyDataSource = new ObservableCollection<PayRollLoansBodyData>();
            // Gives the body its blank trailing row. Every generator relies on the last row being
            // this entry row and skips it.
            _bodyDataSource.Add(_bodyData);
            _footerData = new PayStructureComponentsData();
            _footerDataSource = new ObservableCollection<PayStructureComponentsData>();
            _footerDataSource.Add(_footerData);
            EmployeeList = new List<CommonMstData>();
            DesignationList = new List<CommonMstData>();
            DepartmentList = new List<CommonMstData>();
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.T1726);

            DesignationList = lh.GetCommonMstDataList(MstTypeId.T1730);
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.T1722);
            EmployeeList = lh.GetCommonMstDataList(MstTypeId.T1734);
            PayLocationList = lh.GetCommonMstDataList(MstTypeId.T1703);
            // Starts empty, so month lookups in BodyFillingValues only match if entries are added
            // to MonthsList before a voucher is loaded.
            MonthsList = new List<MstType>();
            GetYerasList();
        }

        /// <summary>
        /// Branch, advance, payment and contra account lists start empty here. Header loading
        /// checks saved ids against whatever they hold at that time.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> EmployeeList;//Employees
        public List<CommonMstData> DesignationList;//Designations
        public List<CommonMstData> DepartmentList;//Department
        public List<CommonMstData> PayComponentList;//Pay Component
        public List<CommonMstData> AdvanceAccountList = new List<CommonMstData>();
        public List<CommonMstData> PayementAccountList = new List<CommonMstData>();

        public PayRollLoansBodyData _bodyData;
        public ObservableCollection<PayRollLoansBodyData> _bodyDataSource;

        /// <summary>
        /// Stays null until InstrumentTypeList is called.
        /// </summary>
        public List<string> InstrumentTypesList;

        public List<CommonMstData> PayLocationList = new List<CommonMstData>();

        public GeneratePaySlipData _headerData;
        public PayStructureComponentsData _footerData;

        public ObservableCollection<PayStructureComponentsData> _footerDataSource;

        public List<CommonMstData> YearsList = new List<CommonMstData>();
        public List<MstType> MonthsList;

        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        #endregion

        #region Xml Data Generation

        #region Generate Xml for Header data Information

        /// <summary>
        /// The header reuses a general voucher schema. WarehouseId carries the employee, DivisionId
        /// the designation, RefBillNo the bank name, LRNo the account number, ExchangeRateTypeId
        /// the tenure and ExchangeRate the advance amount. HeaderFillingValues reads the same
        /// attribute names back. Renaming one on either side breaks reloading.
        /// </summary>
        public XElement GetAdvancesHeaderDataXElement()
        {
            XElement mainXEle = new XElement("Header");

            // Every header field read here must be set before the call. A null Branch,
            // PayLocation, PayementAccount, ContraAccount, Department, Designation or EmployeeName
            // throws a NullReferenceException.
            XElement headXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),                
                new XAttribute("DueDate", _headerData.EffectiveFrom),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.PayLocation.Id),
                new XAttribute("AccountId", _headerData.PayementAccount.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", _headerData.Department.Id),
                new XAttribute("DivisionId", _headerData.Designation.Id),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("WarehouseId", _headerData.EmployeeName.Id),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", 0),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", _headerData.BankName),//Bank Name
            new XAttribute("RefBillDate", _headerData.JoinDate),
            new XAttribute("LRNo", _headerData.AccountNo),//Account Number
            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", 0),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", 0),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", 0),
            new XAttribute("Broker", _headerData.InstrumentType),
            new XAttribute("Waybill", _headerData.InstrumentDetails),
            new XAttribute("Vehicle", ""),
            new XAttribute("Driver", ""),
            new XAttribute("CurrencyId", 0),
            new XAttribute("ExchangeRateTypeId", _headerData.Tenure),//Tenure
            new XAttribute("ExchangeRate", _headerData.AdvanceAmount),
            new XAttribute("BinId", 0),
            new XAttribute("BRSStatus", ""),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            );
            // Only one HeaderData element is written under Header, although the reader loops over
            // all children.
            mainXEle.Add(headXEle);
            return mainXEle;
        }

        #endregion


        #region Generate Xml Ledger Data Information

        /// <summary>
        /// Builds one ledger line for the full advance: row 1, payment account against advance
        /// account, with AdvanceAmount passed as both amount arguments.
        /// </summary>
        public XElement GetLedgerDataXElementForAdvanceAmount()
        {
            XElement mainXEle = new XElement("Ledger");
            string date = string.Empty;
            // The ledger date depends on the advance account's type. If TypeId equals the T1006
            // type, the instrument date is used; for any other type, the voucher date is used.
            if (_headerData.AdvanceAccount.TypeId.Equals(Convert.ToInt32(MstTypeId.T1006)))
            {
                date = _headerData.InstrumentDateAsString;
            }
            else
            {
                date = _headerData.DateAsString;
            }
            VoucherDataHelper dh = new VoucherDataHelper();
            dh.AddLedgerDataXElement(mainXEle, _menuItemId, _transId, 1, date,
            _headerData.Branch.Id, _headerData.PayementAccount.Id, _headerData.AdvanceAccount.Id, decimal.Zero, _headerData.AdvanceAmount, _headerData.Remarks, 0, decimal.Zero, _headerData.AdvanceAmount);
            return mainXEle;
        }

        #endregion

        #region Generate Xml Pending Data Information

        /// <summary>
        /// Writes one pending entry per installment row except the trailing blank row. Rows that
        /// already have a BodyPendingId keep it, and rows without one take the next value of
        /// _pendingId. Calling this twice without saving ids back to the rows hands out new ids
        /// again.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            int rowNo = 0;
            XElement mainXEle = new XElement("Pending");

            foreach (PayRollLoansBodyData bData in _bodyDataSource)
            {
                // With rows [A, B, blank], Count - 1 is 2. rowNo goes 0→1 for A and 1→2 for B, and
                // the blank row fails the test. RNo is therefore 1-based and matches the body's
                // RNo.
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    long bdPId = 0;
                    if (bData.BodyPendingId == 0)
                    {
                        _pendingId++;
                        bdPId = _pendingId;
                    }
                    else
                        bdPId = bData.BodyPendingId;

                    XElement bodyXEle =
                    new XElement("PendingData",                                
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", bdPId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("PendingTypeId", Convert .ToInt32  (pendingType )),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.EmployeeName.Id),
                    new XAttribute("PendingItemId", bData.Month.Id),
                    new XAttribute("PendingValue", bData.AdvanceAmountPerMonth),
                    new XAttribute("PendingToBranchId", bData.Year.Id));
                    mainXEle.Add(bodyXEle);
                }
            }
            return mainXEle;
        }

        #endregion

        #region Generate Xml Ledger Data Information For Advance Amount

        /// <summary>
        /// Writes one ledger line per installment: the employee against the contra account for that
        /// row's monthly amount, with the row's LineInfo as narration and 2 as the line type
        /// argument.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            int rowNo = 0;
            XElement mainXEle = new XElement("Ledger");
            try
            {
                foreach (PayRollLoansBodyData bData in _bodyDataSource)
                {
                    // Same last-row test as the other generators, but here the loop stops at the
                    // blank row instead of only skipping it.
                    if (rowNo < _bodyDataSource.Count - 1)
                    {
                        rowNo++;
                        VoucherDataHelper dataHelper = new VoucherDataHelper();
                        dataHelper.AddLedgerDataXElement(mainXEle,
                            _menuItemId,
                            _transId,
                            rowNo, _headerData.DateAsString,
                            _headerData.Branch.Id,
                             _headerData.EmployeeName.Id,
                             _headerData.ContraAccount.Id,
                             decimal.Zero,
                            bData.AdvanceAmountPerMonth,
                            bData.LineInfo,
                            2,
                            decimal.Zero,
                            bData.AdvanceAmountPerMonth);
                    }
                    else 
                        break;
                }
            }
            catch 
            {
                throw;
            }
            return mainXEle;
        }
        #endregion

        #region Generate Xml Body Data Information for employees salaries

        /// <summary>
        /// Writes each installment as a BodyData row in the general body schema. Header values such
        /// as employee, tenure and total advance are repeated on every row. BodyFillingValues reads
        /// back only RNo, JoiningYearId, FeeStructureId, ExchangeRate and Currency.
        /// </summary>
        public XElement GetEmployeeAdvancesAmountDataXElement()
        {
            int rowNo = 0;
            XElement mainXEle = new XElement("Body");
            foreach (PayRollLoansBodyData bData in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement bodyXEle =
                    new XElement("BodyData",                    
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("RNo", rowNo),
            new XAttribute("MstId", _headerData.EmployeeName.Id),//Employee Name
            new XAttribute("AcademicYearId", 0),
            new XAttribute("FeeComponentId", _headerData.Tenure),//Tenure
            new XAttribute("FeeAmount", _headerData.AdvanceAmount),//Advance Amount
            new XAttribute("JoiningYearId", bData.Year.Id),//Year
            new XAttribute("FeeStructureId", bData.Month.Id),//Month
            new XAttribute("Currency", bData.LineInfo),
            new XAttribute("ExchangeRate", bData.AdvanceAmountPerMonth),
            new XAttribute("FeeAmountInRs", decimal .Zero));
                    mainXEle.Add(bodyXEle);
                }
            }
            return mainXEle;
        }

        #endregion
        #endregion

        #region Update Footer

        /// <summary>
        /// Update total Amount in footer
        /// </summary>
        public void UpdateFooterData()
        {
            // Sums every row, the trailing blank row included, before rounding.
            decimal totalAmount = _bodyDataSource.Sum(x => x.AdvanceAmountPerMonth);
            // Rounds to whole units with halves away from zero. For example, 1234.5 becomes 1235
            // and -2.5 becomes -3.
            _footerData.Amount = decimal.Round(totalAmount, 0, MidpointRounding.AwayFromZero);
        }

        #endregion

        #region Get Years
        /// <summary>
        /// GetYearsList
        /// </summary>
        private void GetYerasList()
        {
            // Adds 84 entries, 2017 to 2100 inclusive. Each Id equals the year itself, so a saved
            // JoiningYearId is matched by its year number.
            for (int year = 2017; year <= 2100; year++)
            {
                CommonMstData pData = new CommonMstData();
                pData.Name = Convert.ToString(year);
                pData.Id = year;
                YearsList.Add(pData);
            }
        }
        #endregion

        #region GetInstrumentTypes

        public void InstrumentTypeList()
        {
            InstrumentTypesList = new List<string>();
            InstrumentTypesList.Add("Cash");
            InstrumentTypesList.Add("Cheque");
            InstrumentTypesList.Add("RTGS");
        }

        #endregion

        #region GetEmployeeType

        /// <summary>
        /// Returns 0 unless both ids are positive and the database call gives back a non-empty
        /// string. A non-numeric result makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        public int GetEmployeeType(long mstId,int menuItemId)
        {
            int costCenterTypeId = 0;
            XElement mainXEle = new XElement("Mst");
            if (mstId > 0 && menuItemId > 0)
            {
                XElement TransXEle = new XElement("MstData",
                new XAttribute("MstId", mstId),
                new XAttribute("MenuItemId", menuItemId));
                mainXEle.Add(TransXEle);
                DataConnHelper dconn = new DataConnHelper();
                string result = dconn.GetResultFromDataBase(SPName.SGetApplicationConfigValues.ToString(), mainXEle, TransType.FillDataGrid.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    costCenterTypeId = Convert.ToInt32(result);
                }
            }
            return costCenterTypeId;
        }

        #endregion

        #region FillValuesOfTheTransactionForTheEditedVoucherNo
        /// <summary>
        /// if editMode is true, FillValuesForServer 
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="editMode"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, editMode);
        }

        /// <summary>
        /// Expects root → one element per transaction → children named Header, Body or Pending. The
        /// children are handled in document order, so Pending must come after Body. Otherwise the
        /// body reload clears the rows that just received their pending ids.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement deal in editedDataXEle.Elements())
            {
                foreach (XElement detail in deal.Elements())
                {
                    if (detail.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(detail, editMode);
                    }
                    else if (detail.Name.ToString() == "Body")
                    {
                        BodyFillingValues(detail, editMode);
                        // Recomputes the footer total from the rows that were just reloaded.
                        UpdateFooterData();
                    }
                    else if (detail.Name.ToString() == "Pending")
                    {
                        // Pending ids are only carried over when editing. When a voucher is
                        // copied, rows keep BodyPendingId 0 and get new ids on save.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(detail);
                        }
                    }
                }
            } 
        }

        /// <summary>
        /// Gives each reloaded row its stored pending id by matching on month id and RNo. If
        /// several rows match, only the first is used. An entry that matches no row sets the
        /// footer's pending id, but only when its PendingTypeId equals the T2012012 type.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement dataXEle in pendingsXEle.Elements())
                {
                    // Convert.ToInt64 or Convert.ToInt32 throws if PendingItemId or RNo is not
                    // numeric. A missing attribute throws a NullReferenceException on .Value.
                    List<PayRollLoansBodyData> obList = _bodyDataSource.Where(x => x.Month.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value)) && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (obList != null && obList.Count > 0)
                    {
                        obList[0].BodyPendingId  = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        if (Convert.ToInt32(PendingType.T2012012).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }

        #region HeaderFillingValues

        /// <summary>
        /// When editing, keeps the saved trans id and dates. Otherwise the trans id becomes 0 and
        /// both dates become the current time. Every later field is read by the same attribute
        /// names the header generator writes. If several HeaderData elements are present, the last
        /// one's values remain.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);                    
                    _headerData.EffectiveFrom = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                }
                else
                {
                    _transId = 0;          
                    _headerData.Date = DateTime.Now;
                    _headerData.EffectiveFrom = DateTime.Now;
                }
                // Each saved id is first resolved to a master record and then checked against the
                // matching local list. The branch, payment and contra lists must be filled before
                // loading for these checks to use their entries.
                CommonMstData pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(pdata, BranchList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("LocationId").Value);
                _headerData.PayLocation = lh.ValidateWithGivenIdAndList(pdata, PayLocationList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("WarehouseId").Value);
                _headerData.EmployeeName = lh.ValidateWithGivenIdAndList(pdata, EmployeeList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(pdata, ContraAccountList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                _headerData.PayementAccount = lh.ValidateWithGivenIdAndList(pdata, PayementAccountList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("DivisionId").Value);
                _headerData.Designation = lh.ValidateWithGivenIdAndList(pdata, DesignationList);

                pdata = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("DepartmentId").Value);
                _headerData.Department = lh.ValidateWithGivenIdAndList(pdata, DepartmentList);

                _headerData.BankName = dataXEle.Attribute("RefBillNo").Value;// Bank Name
                _headerData.JoinDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                _headerData.AccountNo = dataXEle.Attribute("LRNo").Value;//Account Number
                _headerData.Tenure = Convert.ToInt32(dataXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.AdvanceAmount = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);

                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        } 

        #endregion

        /// <summary>
        /// Rebuilds the rows from scratch, so any rows already in the collection are lost. Missing
        /// attributes leave that row field at its default. A year or month id with no match in
        /// YearsList or MonthsList leaves Year or Month unset.
        /// </summary>
        private void BodyFillingValues(XElement XEle, bool editMode)
        {
            _bodyDataSource.Clear();

            foreach (XElement Xel in XEle.Elements())
            {
                PayRollLoansBodyData data = new PayRollLoansBodyData(this);
                if (Xel.Attribute("RNo") != null) data.RNo = Convert.ToInt32(Xel.Attribute("RNo").Value);
                if (Xel.Attribute("JoiningYearId") != null)
                {
                    List<CommonMstData> pList = YearsList.Where(x => x.Id.Equals(Convert.ToInt32(Xel.Attribute("JoiningYearId").Value))).ToList();
                    if (pList != null && pList.Count > 0)
                        data.Year = pList[0];
                }
                if (Xel.Attribute("FeeStructureId") != null)
                {
                    List<MstType> pList = MonthsList.Where(x => x.Id.Equals(Convert.ToInt32(Xel.Attribute("FeeStructureId").Value))).ToList();
                    if (pList != null && pList.Count > 0)
                        data.Month = pList[0];
                }
                if (Xel.Attribute("ExchangeRate") != null) data.AdvanceAmountPerMonth = Convert.ToDecimal(Xel.Attribute("ExchangeRate").Value);
                if (Xel.Attribute("Currency") != null) data.LineInfo = Xel.Attribute("Currency").Value;
                 
                    _bodyDataSource.Add(data);
            }
        // Restores the trailing blank row that the XML generators and the Count - 1 tests expect.
        _bodyDataSource.Add(new PayRollLoansBodyData(this));
        }
        #endregion
    }

}
