/*
 * Holds the state behind a screen that assigns a pay structure to an employee. Header fields live
 * in _headerData, one row per pay component in _bodyDataSource, and a single footer total in
 * _footerData. The constructor loads lookup lists through ListHelper, and edit loading matches
 * incoming ids against those lists. UpdateBodyData evaluates formula rows by replacing "$$id@@"
 * tokens with other rows' amounts and computing the text as a DataTable expression, and
 * UpdateFooterData then sums the rows. Saving builds XML with GetHeaderDataXelement and
 * SalaryAccountXElementData under reused attribute names, and HeaderFillingValues reads the same
 * names back when a saved transaction is loaded.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.PayRollModel
{
    public class AssignEmployeePayStructureViewModel
    {
        /// <summary>
        /// Basis choices for a row; their ids 1 to 3 are the values stored in the InstallmentNo
        /// attribute of saved body rows.
        /// </summary>
        public List<MstType> BasisList = new List<MstType>();

        /// <summary>
        /// Written as MenuItemId in both outgoing XML elements; nothing in this class assigns it.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Zero for a new transaction. HeaderFillingValues sets it from the saved TransId only in
        /// edit mode, and both XML builders send it.
        /// </summary>
        public long _transId;
        public long _pendingId;
        ListHelper lh;
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> EmployeeList;
        /// <summary>
        /// HeaderFillingValues checks the loaded employee against this list, not against
        /// EmployeeList; the constructor leaves it empty.
        /// </summary>
        public List<CommonMstData> _refEmployeeList; //for the edit
        public List<CommonMstData> PayLocationList = new List<CommonMstData>();
        public GeneratePaySlipData _headerData;
        public List<CommonMstData> PayComponentList;
        public List<CommonMstData> PayStructureList;
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> DesignationList;
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        /// <summary>
        /// The single footer row. It is also the item in _footerDataSource, so when
        /// UpdateFooterData changes its Amount the bound footer shows the new total without the
        /// item being replaced.
        /// </summary>
        public GeneratePaySlipFooterData _footerData;
        /// <summary>
        /// Pay component rows. UpdateFooterData sums them, and RecursiveString searches them for
        /// the amounts that formula tokens refer to.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> _bodyDataSource;
        public ObservableCollection<GeneratePaySlipFooterData> _footerDataSource;

        public AssignEmployeePayStructureViewModel()
        {
            // ListHelper must exist before the loads below, and edit loading uses it again for its
            // lookups.
            lh = new ListHelper();
            EmployeeList = new List<CommonMstData>();
            _refEmployeeList = new List<CommonMstData>();
            PayComponentList = new List<CommonMstData>();
            PayStructureList = new List<CommonMstData>();
            DepartmentList = new List<CommonMstData>();
            DesignationList = new List<CommonMstData>();
            _headerData = new GeneratePaySlipData();
            BasisList = GetBasisList();
            // Employees, pay components, pay structures and executives are fetched with
            // GetTop50MastersFromDataBase, while departments and designations use
            // GetCommonMstDataList. BodyFillingValues only attaches a pay component whose id is
            // found in PayComponentList.
            EmployeeList = lh.GetTop50MastersFromDataBase(MstTypeId.Employee, MasterType.Master);
            PayComponentList = lh.GetTop50MastersFromDataBase(MstTypeId.PayComponents, MasterType.Master);
            PayStructureList = lh.GetTop50MastersFromDataBase(MstTypeId.PayStructure, MasterType.Master);
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Department);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designation);
            ExecutiveList = lh.GetTop50MastersFromDataBase(MstTypeId.Staff, MasterType.Master);
            _footerData = new GeneratePaySlipFooterData();
            _bodyDataSource = new ObservableCollection<PayStructureComponentsData>();
            _footerDataSource = new ObservableCollection<GeneratePaySlipFooterData>();
            // The footer collection holds this same object, so later changes to _footerData.Amount
            // show through it.
            _footerDataSource.Add(_footerData);
        }

        /// <summary>
        /// Sends a one-element Mst request to the stored procedure and returns a list that holds at
        /// most one master.
        /// </summary>
        List<CommonMstData> GetCommonMstData(MstTypeId menuItemId)
        {
            List<CommonMstData> commonMstData = new List<CommonMstData>();

            //xml data creation
            XElement mstElement = new XElement("Mst");
            // The enum value is compared with zero, so a zero or negative value skips the call and
            // returns an empty list.
            if (menuItemId > 0)
            {
                XElement mstData = new XElement("MstData",
                                                new XAttribute("MenuItemId", menuItemId));

                mstElement.Add(mstData);
                //Calling SP
                string result = new DataConnHelper().GetResultFromDataBase(SPName.FewTypeOfMstDataByGivenMstId.ToString(),
                                                                                   mstElement, TransType.NoOfTypeOfMst.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // The row is added only when the helper returns a non-null object with a
                    // positive Id.
                    CommonMstData commonMst = lh.GetCommonMstDataByGivenXElement(mstElement);
                    if (commonMst != null)
                        if (commonMst.Id > 0)
                            commonMstData.Add(commonMst);
                }
            }
            return commonMstData;
        }

        /// <summary>
        /// Asks the stored procedure for the type of one master under one menu item and returns it
        /// as an integer.
        /// </summary>
        public int GetEmployeeType(long mstId,int menuItemId)
        {
            int type = 0;

            XElement mstElement = new XElement("Mst");
            // Both ids must be positive; otherwise no call is made and 0 is returned, and an empty
            // result also gives 0.
            if (mstId  > 0 && menuItemId > 0)
            {
                XElement mstData = new XElement("MstData",
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("MenuItemId", menuItemId));

                mstElement.Add(mstData);
                //Calling SP
                string result = new DataConnHelper().GetResultFromDataBase(SPName.FewTypeOfMstDataByGivenMstId.ToString(),
                                                                                   mstElement, TransType.EmployeeTypeByMstIdAndMenuItemId.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // A non-numeric result makes Convert.ToInt32 throw a FormatException.
                    type = Convert.ToInt32(result);
                }
            }
            return type;
        }

        #region Additional

        //Purpose     : to Basis list
        //Parameters    : null
        public List<MstType> GetBasisList()
        {
            List<MstType> basisList = new List<MstType>();
            // BodyFillingValues looks these ids up from the InstallmentNo attribute, so
            // renumbering them changes how saved rows load.
            basisList.Add(new MstType(1, "Absolute Amount"));
            basisList.Add(new MstType(2, "Computed Amount"));
            basisList.Add(new MstType(3, "Conditional Amount"));

            return basisList;
        }

        #endregion Additional

        #region UI Operations

        #region Footer
        //Purpose       : To Update Footer
        //Parameters    : none
        //Return        : none
        public void UpdateFooterData()
        {
            // Sums every row's Amount, including amounts that came from formulas; an empty body
            // gives 0. Call it after UpdateBodyData so the total uses the fresh amounts.
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
        }

        #endregion Footer

        #region Body
        //Purpose       : To Update Body
        //Parameters    : none
        //Return        : none
        public void UpdateBodyData()
        {
            // Rows are evaluated in collection order, and each formula reads the other rows'
            // current Amount. A row that refers to a formula row placed after it therefore uses
            // that row's previous amount until this runs again.
            foreach (PayStructureComponentsData data in _bodyDataSource)
            {
                // Rows without a formula keep the amount they already have.
                if (!string.IsNullOrEmpty(data.BaseFormula))
                    SalaryAmountCalculation(data);
            }
        }

        /// <summary>
        /// Salary Amount Calculation Process
        /// </summary>
        /// <param name="data"></param>
        void SalaryAmountCalculation(PayStructureComponentsData data)
        {
            // Example: with BaseFormula "$$12@@*0.1" and the row for pay component 12 holding
            // 5000, the loop yields "5000*0.1" and Evaluate sets Amount to 500.
            string baseFormulaStr = data.BaseFormula;
            if (baseFormulaStr.Contains("$$"))
            {
                string outputString=string.Empty;
                // RecursiveString does one pass for the first token only, so it is repeated until
                // no "$$id@@" token is left in the string.
                outputString = baseFormulaStr;
                while (outputString.Contains("$$"))
                    outputString = RecursiveString(outputString);
                // Evaluate returns 0 when the resolved text is not a valid expression, so a token
                // replaced with nothing usually leaves an amount of 0.
                data.Amount = Evaluate(outputString);
            }
            else
                data.Amount = Evaluate(baseFormulaStr);
        }

        /// <summary>
        /// When base Formula Str contains the '$$' symbol it replaces the first placeholder with the amount
        /// </summary>
        /// <param name="baseFormulaStr"></param>
        public string RecursiveString(string baseFormulaStr)
        {
            string outputString = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                // Takes the text between the first "$$" and the next "@@" after it; for
                // "10+$$7@@*2" this gives "7". A "$$" with no later "@@" makes IndexOf return -1,
                // and Remove then throws.
                var number = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string replacedAmount = string.Empty;
                long payComponentId = 0;
                // A non-numeric id leaves replacedAmount empty, so the token is removed instead of
                // replaced.
                if (Int64.TryParse(number, out payComponentId))
                {
                    // Only the first row with that pay component id is used. If none matches, the
                    // token is replaced with an empty string.
                    List<PayStructureComponentsData> mainData = _bodyDataSource.Where(x => x.PayComponent.Id.Equals(payComponentId)).ToList();
                    if (mainData != null && mainData.Count > 0)
                    {
                        replacedAmount = mainData[0].Amount.ToString();
                    }
                }
                // String.Replace changes every occurrence of this token at once, so a formula that
                // uses component 7 twice is resolved in one pass; tokens for other ids wait for
                // the next call.
                outputString =  baseFormulaStr.Replace("$$" + number + "@@", replacedAmount);
            }
            // Input with no "$$" returns an empty string, not the input, so callers must only pass
            // text that still contains a token, as SalaryAmountCalculation does.
            return outputString;
        }

        /// <summary>
        /// When the Expression is Calculated
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        static decimal Evaluate(string expression)
        {
            try
            {
                // The expression becomes a decimal-typed computed column. Adding one row makes the
                // column evaluate, and the value is read back from that row.
                DataTable dataTable = new DataTable();
                DataColumn dataColumn = new DataColumn("Eval", typeof(decimal), expression);
                dataTable.Columns.Add(dataColumn);
                dataTable.Rows.Add(0);
                return (decimal)(dataTable.Rows[0]["Eval"]);
            }
            catch
            {
                // Any failure, such as a syntax error, an unknown name or a result that cannot be
                // cast to decimal, returns 0 instead of throwing.
                return 0;
            }
        }

        #endregion Body


        #endregion UI Operations

        #region Common Methods For Server Process

        #region Xml Conversion

        /// <summary>
        /// Builds the Header/HeaderData element saved for the transaction. Payroll fields go under
        /// general voucher attribute names: employee as WarehouseId, pay structure as
        /// ContraAccountId, new pay structure as VATAccountId, designation as DivisionId, leave
        /// structure as ProjectId, bank name as RefBillNo, account number as LRNo, previous salary
        /// as Waybill and new salary as ExchangeRate.
        /// </summary>
        public XElement GetHeaderDataXelement()
        {
            XElement headerDataXEle = new XElement("Header");

            // Attributes this screen does not use are sent as 0, as empty strings or as the
            // session's default date.
            XElement headerData = new XElement("HeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Date", _headerData.DateAsString),
                                                new XAttribute("DueDate", _headerData.EffectiveDate.ToString("yyyy-MM-dd")),
                                                new XAttribute("BranchId", _headerData.Branch.Id),
                                                new XAttribute("LocationId", _headerData.PayLocation.Id),
                                                new XAttribute("WarehouseId", _headerData.EmployeeName.Id),
                                                new XAttribute("AccountId", 0),
                                                new XAttribute("ContraAccountId", _headerData.PayStructure.Id),
                                                new XAttribute("VATAccountId", _headerData.NewPayStructure.Id),
                                                new XAttribute("RoundoffAccountId", 0),
                                                new XAttribute("VoucherTypeId", 0),
                                                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                new XAttribute("DepartmentId", _headerData.Department.Id),
                                                new XAttribute("DivisionId", _headerData.Designation.Id),
                                                new XAttribute("ProjectId", _headerData.LeaveStructure.Id),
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
                                                new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                                                new XAttribute("LRNo", _headerData.AccountNo),
                                                new XAttribute("LRDate", LoginUserSession._defaultDate),
                                                new XAttribute("Remarks", _headerData.Remarks),
                                                new XAttribute("CSTAccountId", 0),
                                                new XAttribute("TaxClassId", 0),
                                                new XAttribute("ServiceTaxAccountId", 0),
                                                new XAttribute("BEDAccountId", 0),
                                                new XAttribute("EdCessAccountId", 0),
                                                new XAttribute("SHEdCessAccountId", 0),
                                                new XAttribute("Broker", string.Empty),
                                                new XAttribute("Waybill", _headerData.PreviousSalary),
                                                new XAttribute("Vehicle", string.Empty),
                                                new XAttribute("Driver", string.Empty),
                                                new XAttribute("CurrencyId", 0),
                                                new XAttribute("ExchangeRateTypeId", 0),
                                                new XAttribute("ExchangeRate", _headerData.NewSalary),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("BRSStatus", string.Empty),
                                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerDataXEle.Add(headerData);
            return headerDataXEle;
        }

        /// <summary>
        /// Wraps the employee and new salary in a LabourCardInfo element: employee id as MstId,
        /// effective date as IssueDate and NewSalary as Nationality, with the remaining fields
        /// blank or the default date.
        /// </summary>
        public XElement SalaryAccountXElementData()
        {
            XElement salaryAccXEle = new XElement("LabourCardInfo",
                                                    new XElement("LabourCardInfoData",
                                                                    new XAttribute("MenuItemId", _menuItemId),
                                                                    new XAttribute("TransId", _transId),
                                                                    new XAttribute("MstId", _headerData.EmployeeName.Id),
                                                                    new XAttribute("LabourCardNo", string.Empty),
                                                                    new XAttribute("IssuedBy", string.Empty),
                                                                    new XAttribute("IssueDate", _headerData.EffectiveDate.ToString("yyyy-MM-dd")),
                                                                    new XAttribute("ExpiryDate", LoginUserSession._defaultDate),
                                                                    new XAttribute("Nationality", _headerData.NewSalary),
                                                                    new XAttribute("Comments",string.Empty)));
            return salaryAccXEle;
        }

        #endregion Xml Conversion

        #region Server Process
        // Purpose    : Clearing Values in The Data Model
        // Parameters : none
        public void ClearingValues()
        {
            // Resets both dates to now, sets the master selections to null, empties or zeroes the
            // text and salary fields, and removes all body rows. _footerData is not changed, so
            // its Amount keeps the old total until UpdateFooterData runs.
            _headerData.Date = DateTime.Now;
            _headerData.EffectiveDate = DateTime.Now;
            _headerData.Branch = null;
            _headerData.PayLocation = null;
            _headerData.Department = null;
            if (_headerData.Department != null)
                _headerData.Department.Name = string.Empty;
            _headerData.Designation = null;
            if (_headerData.Designation != null)
                _headerData.Designation.Name = string.Empty;
            _headerData.EmployeeName = null;
            _headerData.BankName = string.Empty;
            _headerData.AccountNo = string.Empty;
            _headerData.PayStructure = null;
            if (_headerData.PayStructure != null)
                _headerData.PayStructure.Name = string.Empty;
            _headerData.PreviousSalary = 0.0M;
            _headerData.NewSalary = 0.0M;
            _headerData.Executive = null;
            _headerData.Remarks = string.Empty;
            _bodyDataSource.Clear();
        }
        
        // Purpose    : fills values of the transaction
        // Parameters : none
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // Nothing here clears existing rows, so body rows from the XML are added after any
            // rows already in _bodyDataSource. Call ClearingValues first to load into an empty
            // model.
            FillingValuesForServer(editedDataXEle, editMode);
        }
        // Purpose    : fill the Values for server
        // Parameters : editedDataXEle - XElement
        void FillingValuesForServer(XElement editedDataXEle, bool editMode)
        {
            // Expects a root, then child elements, then sections named Header or PayStructure;
            // sections with other names are skipped.
            foreach (XElement mainXEle in editedDataXEle.Elements())
            {
                foreach (XElement subXEle in mainXEle.Elements())
                {
                    if (subXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(subXEle, editMode);
                    }
                    else if (subXEle.Name.ToString() == "PayStructure")
                    {
                        BodyFillingValues(subXEle);
                        // The footer is recomputed right after each PayStructure section, so the
                        // total includes the rows just added.
                        UpdateFooterData();
                    }
                }
            }
        }
        
        // Purpose    : Filling Values of the Body
        // Parameters : XEle - payStructureXEle
        void BodyFillingValues(XElement XEle)
        {
            foreach (XElement Xel in XEle.Elements())
            {
                PayStructureComponentsData data = new PayStructureComponentsData(this);

                if (Xel.Attribute("FinanceTypeId") != null)
                {
                    // FinanceTypeId holds the pay component id. When that id is not in
                    // PayComponentList, the row is added without a pay component.
                    List<CommonMstData> receivedList = PayComponentList.Where(x => x.Id.Equals(Convert.ToInt64(Xel.Attribute("FinanceTypeId").Value))).ToList();
                    if (receivedList != null && receivedList.Count > 0)
                    {
                        data.PayComponent = receivedList[0];
                    }
                }
                // InstallmentNo holds the basis id and must be present. A positive value must be
                // 1, 2 or 3, because ToList()[0] throws when no basis matches; zero or a negative
                // value leaves Basis unset.
                if (Convert.ToInt64(Xel.Attribute("InstallmentNo").Value) > 0)
                    data.Basis = BasisList.Where(x => x.Id.Equals(Convert.ToInt64(Xel.Attribute("InstallmentNo").Value))).ToList()[0];
                // PrincipalAmount holds the saved amount; when it is missing, this code does not
                // set Amount.
                if (Xel.Attribute("PrincipalAmount") != null)
                    data.Amount = Convert.ToDecimal(Xel.Attribute("PrincipalAmount").Value);

                _bodyDataSource.Add(data);
            }
        }
        
        // Purpose    : It Filling Header Values In Edit
        // Parameters : headerXEle - XElement
        // Parameters : editMode - boolean
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each HeaderData child is applied in turn, so when there are several the last one
            // wins.
            foreach (XElement XEle in headerXEle.Elements())
            {
                // Edit mode keeps the saved TransId and dates so that saving targets that
                // transaction. Otherwise TransId becomes 0 and the dates become now, so the loaded
                // values are saved as a new transaction.
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);

                    _headerData.EffectiveDate = Convert.ToDateTime(XEle.Attribute("DueDate").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                    _headerData.EffectiveDate = DateTime.Now;
                }
                // Each master id is first fetched by ListHelper and then checked against its
                // lookup list. The employee is checked against _refEmployeeList, and BranchList
                // and PayLocationList start empty in the constructor.
                CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);

                CommonMstData locationData = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("LocationId").Value);
                _headerData.PayLocation = lh.ValidateWithGivenIdAndList(locationData, PayLocationList);

                CommonMstData empData = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("WarehouseId").Value);
                _headerData.EmployeeName = lh.ValidateWithGivenIdAndList(empData, _refEmployeeList);

                CommonMstData designationId = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("DivisionId").Value);
                _headerData.Designation = lh.ValidateWithGivenIdAndList(designationId, DesignationList);

                CommonMstData departmentId = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("DepartmentId").Value);
                _headerData.Department = lh.ValidateWithGivenIdAndList(departmentId, DepartmentList);

                // Every attribute read with .Value must exist, or a NullReferenceException is
                // thrown; the names mirror those written by GetHeaderDataXelement.
                _headerData.BankName = XEle.Attribute("RefBillNo").Value;
                _headerData.AccountNo = XEle.Attribute("LRNo").Value;

                CommonMstData salAccount = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ContraAccountId").Value);
                _headerData.PayStructure = lh.ValidateWithGivenIdAndList(salAccount, PayStructureList);
                // Waybill and ExchangeRate carry the previous and new salary and must parse as
                // decimals.
                _headerData.PreviousSalary = Convert.ToDecimal(XEle.Attribute("Waybill").Value);
                _headerData.NewSalary = Convert.ToDecimal(XEle.Attribute("ExchangeRate").Value);
                CommonMstData executiveId = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ExecutiveId").Value);
                _headerData.Executive = lh.ValidateWithGivenIdAndList(executiveId, ExecutiveList);
                _headerData.Remarks = XEle.Attribute("Remarks").Value;
            }
        }
        
        #endregion Server Process

        #region For Edit

        /// <summary>
        /// Fetches the payroll settings and adds a body row for each configured NAPSA and PAYE pay
        /// component; this code sets only the rows' pay component.
        /// </summary>
        public void GetNAPSAandPAYEData()
        {
            //xml data creation
            XElement mstElement = new XElement("Data");

            //Calling SP
            string result = new DataConnHelper().GetResultFromDataBase(SPName.PayRollSettingsDataByUsingPayParamsAndTransType.ToString(),
                                                                               mstElement, TransType.PayRollSettings.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                // The result is parsed as XML and walked three levels down to sections named
                // PayRollSettings or PayRollSettingsBody. XElement.Parse throws if the result is
                // not well-formed XML.
                XElement dataXEle = XElement.Parse(result);

                foreach (XElement mainXele in dataXEle.Elements())
                {
                    foreach (XElement groupXEle in mainXele.Elements())
                    {
                        foreach (XElement subXEle in groupXEle.Elements())
                        {
                            if (subXEle.Name.ToString().Equals("PayRollSettings"))
                            {
                                PayRollSettingDataFillingProcess(subXEle);
                            }
                            else if (subXEle.Name.ToString().Equals("PayRollSettingsBody"))
                            {
                                // A PayRollSettingsBody section adds no rows and only recomputes
                                // the footer.
                                UpdateFooterData();
                            }

                        }
                    }
                }
            }
        }

        void PayRollSettingDataFillingProcess(XElement dataXEle)
        {
            foreach (XElement Xele in dataXEle.Elements())
            {
                // Both id attributes must be present before either row is added. Each then adds a
                // row only when its value is positive, so one element can produce zero, one or two
                // rows.
                if (Xele.Attribute("NAPSAPayComponentId") != null && Xele.Attribute("PAYEPayComponentId") != null)
                {
                    if (Convert.ToInt64(Xele.Attribute("NAPSAPayComponentId").Value) > 0)
                    {
                        // The footer is recomputed after the NAPSA row only; the PAYE row below is
                        // counted at the next UpdateFooterData call.
                        DeductionsNAPSBodyFilling(Xele); UpdateFooterData();
                    }
                    if (Convert.ToInt64(Xele.Attribute("PAYEPayComponentId").Value) > 0)
                    {
                        DeductionsPAYEBodyFilling(Xele);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one row whose pay component ListHelper finds in PayComponentList by the NAPSA id.
        /// The row is added whatever that lookup returns.
        /// </summary>
        void DeductionsNAPSBodyFilling(XElement payXEle)
        {
            PayStructureComponentsData data = new PayStructureComponentsData(this);
            if (payXEle.Attribute("NAPSAPayComponentId") != null)
                data.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("NAPSAPayComponentId").Value, PayComponentList);
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// Same as the NAPSA case, using the PAYE id; the row is added whatever the lookup returns.
        /// </summary>
        void DeductionsPAYEBodyFilling(XElement payXEle)
        {
            PayStructureComponentsData data = new PayStructureComponentsData(this);
            if (payXEle.Attribute("PAYEPayComponentId") != null)
                data.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PAYEPayComponentId").Value, PayComponentList);
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// Turns each child that has FromAmount, ToAmount and TaxRate into a tax band row. Children
        /// missing any of the three are skipped, and a value that does not parse as a decimal
        /// throws.
        /// </summary>
        void PayRollSettingPAYEDeductionsBodyDataFillingProcess(XElement dataXEle)
        {
            foreach (XElement Xele in dataXEle.Elements())
            {
                if (Xele.Attribute("FromAmount") != null && Xele.Attribute("ToAmount") != null && Xele.Attribute("TaxRate") != null)
                {
                    PayStructureComponentsData data = new PayStructureComponentsData(this);

                    data.FromAmount = Convert.ToDecimal(Xele.Attribute("FromAmount").Value);
                    data.ToAmount = Convert.ToDecimal(Xele.Attribute("ToAmount").Value);
                    data.TaxRate = Convert.ToDecimal(Xele.Attribute("TaxRate").Value);
                    _bodyDataSource.Add(data);
                }
            }
        }
        #endregion For Edit
        #endregion Common Methods For Server Process
    }
}
