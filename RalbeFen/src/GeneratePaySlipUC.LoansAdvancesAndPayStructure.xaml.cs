/*
 * Loads and computes a payroll screen's loan figures, employee details, working days, header
 * layout and pay-structure list, and numbers the rows of its earning and deduction grids. Most
 * methods build an XElement request from _viewModel._generatePaySlipData, pass it with a
 * stored-procedure name and transaction type to GetResultFromDataBase, parse the returned XML and
 * write the attribute values back into the same view-model object. The methods share _viewModel,
 * editMode and isPreview. GetLoanAmountOfSelectedMonth appends to _loansDataSource without
 * clearing it, so ClearingFieldsBeforeFillingEmpDetails has to run before a reload or old rows
 * stay in the remaining-balance sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using PrivoLia.PayRollModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;




namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GeneratePaySlipUC.xaml
    /// </summary>
    public partial class GeneratePaySlipUC : UserControl, ITransaction
    {
        #region Private Methods

        /// <summary>
        /// Adds one PayRollLoansBodyData row per element returned for the selected employee, year
        /// and month, then hands the same reply to GetEmployeeLoanDetails to compute the balances;
        /// it does nothing when loans and advances are turned off.
        /// </summary>
        private void GetLoanAmountOfSelectedMonth()
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {
                // All three selections must be set with an Id above zero; otherwise no request is
                // built and _loansDataSource is left as it is.
                if (_viewModel._generatePaySlipData.EmployeeName != null && _viewModel._generatePaySlipData.EmployeeName.Id > 0 && _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id > 0 && _viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Month.Id > 0)
                {
                    XElement getDataXele = _viewModel.GetPandingAmountOfSelectedMonth(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LOANCUM));
                    string result = string.Empty;
                    // Edit mode queries a different procedure and transaction type, so an existing
                    // slip reads its own stored instalments rather than the current pending ones.
                    if (editMode)
                        result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_uspFUIF_GetFilterDataForControls.ToString(), getDataXele, TalleTor.LandevelEnums.TransType.LOANCUMEDIT.ToString());
                    else
                        result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_uspFUIF_GetDataForControls.ToString(), getDataXele, TalleTor.LandevelEnums.TransType.LOANCUM.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement dataXele = XElement.Parse(result);

                       

                        // The per-month instalment is read from the ExchangeRate attribute; a row
                        // missing an attribute keeps the default value for that field, and Convert
                        // throws FormatException on a non-numeric value.
                        foreach (var item in dataXele.Elements())
                        {
                            PayRollLoansBodyData productstock = new PayRollLoansBodyData();
                            if (item.Attribute("ExchangeRate") != null)
                                productstock.LoanAmountPerMonth = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                            if (item.Attribute("PendingId") != null)
                                productstock.PendingIdForLoan = Convert.ToInt64(item.Attribute("PendingId").Value);
                          
                            // Rows are appended, never replaced, so calling this twice without a
                            // clear counts every instalment twice in the Sum used by
                            // GetEmployeeLoanDetails.
                            _viewModel._loansDataSource.Add(productstock);

                        }
                        // The whole reply element, not a fresh request, is passed on, so the next
                        // method adds its key attributes to this parsed element.
                        if (dataXele != null && dataXele.HasElements)
                        {
                            GetEmployeeLoanDetails(dataXele);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Asks the pending-loans procedure for the employee's loan totals and sets
        /// TotalLoanAmount, PaidLoanAmount and RemainLoanAmount, which depends on _loansDataSource
        /// already holding this month's instalments.
        /// </summary>
        private void GetEmployeeLoanDetails(XElement xele)
        {
            // The keys are added only when none of EmployeeId, MonthId and Year is present; if
            // even one exists, none is added. The passed element is changed in place.
            if (xele.Attribute("EmployeeId") == null && xele.Attribute("MonthId") == null && xele.Attribute("Year") == null)
                xele.Add(new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id), new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id), new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_PAR_GetPendingDataOnLoans.ToString(), xele, TalleTor.LandevelEnums.TransType.LOANSDATAFORSALARYPROCESS.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXele = XElement.Parse(result);

                // Each returned element overwrites the totals, so with several elements the values
                // from the last one remain.
                foreach (var item in dataXele.Elements())
                {

                    if (item.Attribute("TotalLoanAmount") != null)
                    {
                        _viewModel._generatePaySlipData.TotalLoanAmount = Convert.ToDecimal(item.Attribute("TotalLoanAmount").Value);
                    }

                    if (item.Attribute("PaidLoanAmount") != null)
                    {
                        _viewModel._generatePaySlipData.PaidLoanAmount = Convert.ToDecimal(item.Attribute("PaidLoanAmount").Value);


                    }

                    // Remaining balance = total − already paid − this month's instalments.
                    // Example: total 10000, paid 4000, instalments 1000 gives 5000. When the
                    // result is zero or negative (total 5000, paid 4000, instalments 1000) nothing
                    // is assigned and RemainLoanAmount keeps its earlier value.
                    if ((_viewModel._generatePaySlipData.TotalLoanAmount - _viewModel._generatePaySlipData.PaidLoanAmount-_viewModel._loansDataSource.Sum(x => x.LoanAmountPerMonth))>0)
                    {
                        _viewModel._generatePaySlipData.RemainLoanAmount = (_viewModel._generatePaySlipData.TotalLoanAmount - _viewModel._generatePaySlipData.PaidLoanAmount - _viewModel._loansDataSource.Sum(x => x.LoanAmountPerMonth));
                    }
                }
            }
        }

        /// <summary>
        /// Works like GetEmployeeLoanDetails, calling the same procedure and transaction type and
        /// reading the same TotalLoanAmount and PaidLoanAmount attributes, but stores them in the
        /// advance fields.
        /// </summary>
        private void GetEmployeeAdvanceDetails(XElement xele)
        {
            if (xele.Attribute("EmployeeId") == null && xele.Attribute("MonthId") == null && xele.Attribute("Year") == null)
                xele.Add(new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id), new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id), new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_PAR_GetPendingDataOnLoans.ToString(), xele, TalleTor.LandevelEnums.TransType.LOANSDATAFORSALARYPROCESS.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXele = XElement.Parse(result);

                foreach (var item in dataXele.Elements())
                {

                    if (item.Attribute("TotalLoanAmount") != null)
                    {
                        _viewModel._generatePaySlipData.TotalAdvanceAmount = Convert.ToDecimal(item.Attribute("TotalLoanAmount").Value);
                    }

                    if (item.Attribute("PaidLoanAmount") != null)
                    {
                        _viewModel._generatePaySlipData.PaidAdvanceAmount = Convert.ToDecimal(item.Attribute("PaidLoanAmount").Value);


                    }

                    // Subtracts the summed AdvanceAmountPerMonth of _loansDataSource; as with
                    // loans, a non-positive result leaves RemainAdvanceAmount unchanged.
                    if ((_viewModel._generatePaySlipData.TotalAdvanceAmount - _viewModel._generatePaySlipData.PaidAdvanceAmount - _viewModel._loansDataSource.Sum(x => x.AdvanceAmountPerMonth)) > 0)
                    {
                        _viewModel._generatePaySlipData.RemainAdvanceAmount = (_viewModel._generatePaySlipData.TotalAdvanceAmount - _viewModel._generatePaySlipData.PaidAdvanceAmount - _viewModel._loansDataSource.Sum(x => x.AdvanceAmountPerMonth));
                    }
                }
            }
        }
		/// <summary>
		/// In preview mode nothing is reset, so the shown slip keeps its data; otherwise the values
		/// and every grid collection are emptied before new employee data is loaded.
		/// </summary>
		private void ClearingFieldsBeforeFillingEmpDetails()
        {
            if (!isPreview)
            {
                ClearValues();
                _viewModel._payStructureComponentsDataSource.Clear();
                _viewModel._payComponentsDummyDataSource.Clear();
                _viewModel._OTPayComponentsDataSource.Clear();
                _viewModel._emplrPayStructureComponentsDataSource.Clear();
                _viewModel._empPayStructureComponentsDataSource.Clear();
                _viewModel._loansDataSource.Clear();
                 _viewModel._generatePaySilpDeductionsDataSource.Clear();
                 _viewModel._leavesAdjustmentsDataSource.Clear();
                // Footers and loan totals are recomputed after the clears so the totals shown
                // match the now-empty collections.
                _viewModel.UpdateFooterData();
                _viewModel.UpdateFooterDataForDeductions();
                _viewModel.UpdateloanAmountData();
            }
        }

       
        
        /// <summary>
        /// Returns the last day of the selected month and year, or the current date and time when
        /// either selection is missing or has an Id of zero or less.
        /// </summary>
        public DateTime GetPaySlipGenerateDate()
        {
            DateTime date = DateTime.Now;
            if (_viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Month.Id > 0 && _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id > 0)
            {
                // Year.Id is used directly as the calendar year and Month.Id as the month number,
                // so they must be in 1 to 9999 and 1 to 12 or DaysInMonth throws
                // ArgumentOutOfRangeException. Example: Month.Id 2 in a leap year gives 29, so the
                // result is the 29th of February.
                int days = DateTime.DaysInMonth(Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id), Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id));
                date = new DateTime(Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id), Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id), days);

                return date;
            }
            else
                return date;

        }
        /// <summary>
        /// Loads the employee's master and salary details for the selected month into the view
        /// model; it needs an employee and month, while a missing year only makes PayDate fall back
        /// to today.
        /// </summary>
        private void GetEmployeeDataProfessionalData()
        {
            if (_viewModel._generatePaySlipData.EmployeeName != null && _viewModel._generatePaySlipData.EmployeeName.Id > 0 && _viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Month.Id > 0)
            {
                // Date is the slip's own date and PayDate the month-end date from
                // GetPaySlipGenerateDate; both are sent as yyyy-MM-dd strings.
                var getDataXEle = new XElement("EmployeeInfo",
                       new XAttribute("Date", _viewModel._generatePaySlipData.Date.ToString("yyyy-MM-dd")),
                       new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EMPLOYEE)),
                       new XAttribute("Month", _viewModel._generatePaySlipData.Month.Id),
                       new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id),
                       new XAttribute("PayDate", GetPaySlipGenerateDate().ToString("yyyy-MM-dd")));

                string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_uspFUIF_GetDataForControls.ToString(), getDataXEle, TalleTor.LandevelEnums.TransType.BASICDETAILSFROMEMPLOYEE.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement dataXEle = XElement.Parse(result);
                    if (dataXEle != null)
                    {
                        foreach (var item in dataXEle.Elements())
                        {
                            // Ids are resolved through lh.GetCommonMstDataByGivenList against
                            // lists already held by the view model, so those lists must be loaded
                            // before this runs.
                            if (item.Attribute("DepartmentId") != null)
                                _viewModel._generatePaySlipData.Department = lh.GetCommonMstDataByGivenList(item.Attribute("DepartmentId").Value, _viewModel.DepartmentList);
                            if (item.Attribute("DesignationId") != null)
                                _viewModel._generatePaySlipData.Designation = lh.GetCommonMstDataByGivenList(item.Attribute("DesignationId").Value, _viewModel.DesignationList);
                            if (item.Attribute("LeaveStructureId") != null)
                                _viewModel._generatePaySlipData.LeaveStructure = lh.GetCommonMstDataByGivenList(item.Attribute("LeaveStructureId").Value, _viewModel.LeaveStructureslist);
                            if (item.Attribute("FromDate") != null)
                                _viewModel._generatePaySlipData.JoinDate = Convert.ToDateTime(item.Attribute("FromDate").Value);
                            if (item.Attribute("BankName") != null)
                                _viewModel._generatePaySlipData.BankName = item.Attribute("BankName").Value;
                            if (item.Attribute("AccountNo") != null)
                                _viewModel._generatePaySlipData.AccountNo = item.Attribute("AccountNo").Value;
                            // Gross salary and net earnings both start from Amount; net earnings
                            // begins equal to gross here.
                            if (item.Attribute("Amount") != null)
                            {
                                _viewModel._generatePaySlipData.GrossSalary= Convert.ToDecimal(item.Attribute("Amount").Value);
                                _viewModel._generatePaySlipData.NetEarnings = _viewModel._generatePaySlipData.GrossSalary;
                            }
                            if (item.Attribute("TDSAmount") != null)
                            {
                                _viewModel._generatePaySlipData.TDSAmount = Convert.ToDecimal(item.Attribute("TDSAmount").Value);
                            }
                            if (item.Attribute("EmployeeId") != null)
                                _viewModel._generatePaySlipData.EmployeeId = item.Attribute("EmployeeId").Value;
                            if (item.Attribute("ESINo") != null)
                                _viewModel._generatePaySlipData.ESINo = item.Attribute("ESINo").Value;
                            if (item.Attribute("PANNo") != null)
                                _viewModel._generatePaySlipData.PANNo = item.Attribute("PANNo").Value;
                            if (item.Attribute("UAN") != null)
                                _viewModel._generatePaySlipData.UAN=item.Attribute("UAN").Value;
                            if (item.Attribute("PFNo") != null)
                                _viewModel._generatePaySlipData.PFNumber = item.Attribute("PFNo").Value; 
                                  // The flag arrives as an integer string: "1" gives true and "0"
                                  // gives false, and text such as "true" fails in Convert.ToInt32.
                                  if (item.Attribute("NoneedPF") != null)
                                _viewModel._generatePaySlipData.NoneedPF = Convert.ToBoolean(Convert.ToInt32(item.Attribute("NoneedPF").Value));
                            if (item.Attribute("NoneedESI") != null)
                                _viewModel._generatePaySlipData.NoneedESI = Convert.ToBoolean(Convert.ToInt32(item.Attribute("NoneedESI").Value));
                            if (item.Attribute("EmailId") != null)
                                _viewModel._generatePaySlipData.Email=item.Attribute("EmailId").Value;
                            // In edit mode the pay structure already on the slip is kept and the
                            // employee's current one is ignored.
                            if (!editMode)
                            {
                                if (item.Attribute("PayStructureId") != null)
                             {
                                // Setting null first forces a change even when the lookup returns
                                // an equal value.
                                _viewModel._generatePaySlipData.PayStructure = null;
                                _viewModel._generatePaySlipData.PayStructure = lh.GetCommonMstDataByGivenList(item.Attribute("PayStructureId").Value, _viewModel.PayStructureList);
                                // Falls back to PayStructureForConfig only when the looked-up Id
                                // is zero or less and the fallback has a positive Id; otherwise
                                // the lookup result stays, whatever its Id. This assumes the
                                // lookup never returns null.
                                if (_viewModel._generatePaySlipData.PayStructure.Id <= 0)
                                {
                                    if (_viewModel._generatePaySlipData.PayStructureForConfig != null && _viewModel._generatePaySlipData.PayStructureForConfig.Id > 0)
                                        _viewModel._generatePaySlipData.PayStructure = _viewModel._generatePaySlipData.PayStructureForConfig;
                                }
                            }
                          }
                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets WorkingDays and, for an employee who joined in the selected month, NADays.
        /// </summary>
        private void GetEmployeeWorkingDaysByJoinDate()
        {
            var month = _viewModel._generatePaySlipData.Month != null ? Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id) : 0;
           
            // WorkingDays comes from the uploaded attendance only when the pay slip date falls in
            // the join year and the selected month equals the join month; every other case uses
            // the month's total day count.
            if (_viewModel._generatePaySlipData.Date.Year == _viewModel._generatePaySlipData.JoinDate.Year)
            {
                // month holds the selected month id (1 to 12), or 0 when no month is selected.
                if (month == _viewModel._generatePaySlipData.JoinDate.Month)
                {

                    // The year sent is the slip date's year, which the branch above has matched to
                    // the join year.
                    var getDataXEle = new XElement("EmployeeInfo",
                           new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.EXCEPTIONSALARYCALCULATION)),
                           new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id),
                           new XAttribute("Year", _viewModel._generatePaySlipData.Date.Year),
                           new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id));

                    string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_PAR_GetDataOnOverTimeSalaryCalculation.ToString(), getDataXEle, TalleTor.LandevelEnums.TransType.WORKINGDAYSFROMUPLOADDAYSATTENDANCE.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                    

                    // The reply is a single number, not XML, and is converted directly; an empty
                    // reply leaves WorkingDays unchanged.
                    _viewModel._generatePaySlipData.WorkingDays = Convert.ToDecimal(result);
                    }


                    // The same request element is reused with another transaction type to fetch
                    // NADays, which again stays unchanged on an empty reply.
                    string result1 = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_PAR_GetDataOnOverTimeSalaryCalculation.ToString(), getDataXEle, TalleTor.LandevelEnums.TransType.NODAYSFROMUPLOADDAYSATTENDANCE.ToString());
                    if (!string.IsNullOrEmpty(result1))
                    {


                        _viewModel._generatePaySlipData.NADays = Convert.ToDecimal(result1);
                    }

                }

                else
                    _viewModel._generatePaySlipData.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.TotalNoofDaysInaMonth);



            }
            else
                _viewModel._generatePaySlipData.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
        }
        /// <summary>
        /// Reads the screen configuration for this menu item and the user's role, sets the SMS and
        /// e-mail flags, applies header and grid settings by child element name and shows or
        /// collapses the two earnings sections.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigDataXEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigDataXEle != null && screenConfigDataXEle.Attribute("SendSMS") != null)
            {
                // Flags are stored as "1" or "0"; a missing attribute leaves the flag's current
                // value.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigDataXEle.Attribute("SendSMS").Value));
            }
            if (screenConfigDataXEle != null && screenConfigDataXEle.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigDataXEle.Attribute("SendEmail").Value));
            }
            if (screenConfigDataXEle != null && screenConfigDataXEle.HasElements)
            {
                foreach (var item1 in screenConfigDataXEle.Elements())
                {
                    // Child names pick the target: Header sets up the top fields, Body the
                    // earnings grid, Body1 the deductions grid, and Body2 and Body3 the employer
                    // and employee grids, each with its own footer. Names that match none of these
                    // are ignored.
                    if (item1.Name.ToString() == "Header")
                    {
                        var headerSettings = item1.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerSettings, _viewModel._generatePaySlipData, wpHeader);
                        ch.GetTopFieldsConfiguraion(headerSettings, wpVoucherDisplay);
                        var visibleColumnCount = 0;
                        // Every child of wpHeader must be a StackPanel, or this foreach cast
                        // throws InvalidCastException; only visible panels with a non-zero height
                        // are counted.
                        foreach (StackPanel item in wpHeader.Children)
                        {
                            if (item.Visibility == Visibility.Visible && item.Height != 0)
                            {
                                visibleColumnCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);

                    }

                    else if (item1.Name.ToString() == "Body")
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, item1, ref userRequiredBodyDict);
                    else if (item1.Name.ToString() == "Body1")
                        ch.ApplyingAdvancedBodyConfiguration(dgBody1, dgDeductionFooter, null, item1, ref userRequiredBodyDict);
                    else if (item1.Name.ToString() == "Body2")
                    {
                        this.EmplrEarnings.Visibility = Visibility.Visible;
                        ch.ApplyingAdvancedBodyConfiguration(dgBody2, dgEmplrFooter, null, item1, ref userRequiredBodyDict);
                    }
                    else if (item1.Name.ToString() == "Body3")
                    {
                        this.EmpEarnings.Visibility = Visibility.Visible;
                        ch.ApplyingAdvancedBodyConfiguration(dgBody3, dgEmpFooter, null, item1, ref userRequiredBodyDict);
                    }
                }
                // Body2 and Body3 sections start visible only when their element is found, and are
                // collapsed here if the configuration has no such element.
                var xelelst = screenConfigDataXEle.Elements("Body2").ToList();
                if (xelelst != null && xelelst.Count == 0)
                {
                    this.EmplrEarnings.Visibility = Visibility.Collapsed;
                }
                var xelelst3 = screenConfigDataXEle.Elements("Body3").ToList();
                if (xelelst3 != null && xelelst3.Count == 0)
                {
                    this.EmpEarnings.Visibility = Visibility.Collapsed;
                   }

            }
            else
            {
                // With no configuration or no child elements, the header is set up from an empty
                // settings list and both extra earnings sections are hidden.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._generatePaySlipData, wpHeader);
             
                var visibleColumnCount = 0;
                foreach (StackPanel item in wpHeader.Children)
                {
                    if (item.Visibility == Visibility.Visible && item.Height != 0)
                    {
                        visibleColumnCount++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                this.EmplrEarnings.Visibility = Visibility.Collapsed;
                this.EmpEarnings.Visibility = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Sizes the header panel from the number of visible fields: under 13 → 120, 13–16 → 150,
        /// 17–20 → 190, 21–24 → 220. The ranges do not overlap, so at most one applies; for example
        /// 18 gives 190. From 25 up MaxHeight is left as it was.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {

            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                this.wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                this.wpHeader.MaxHeight = 190;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                this.wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                this.wpHeader.MaxHeight = 120;
            }

        }
      

        
        
        
        /// <summary>
        /// Fetches master rows of the pay-structure type and stores them in
        /// _viewModel.PayStructureList. The list it returns is always empty, so callers get the
        /// data only through the view model.
        /// </summary>
        private List<CommonMstData> GetPayStructureList()
        {
            List<CommonMstData> _PayStructure = new List<CommonMstData>();
            XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PAYSTRUCTURE))));
            string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fusil_uspFUIF_GetDataFromMstTable.ToString(), xEle, TalleTor.LandevelEnums.TransType.FILTERDATAFROMMST.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xMstEle = XElement.Parse(result);
                _viewModel.PayStructureList = GetPayStructureList(xMstEle);
            }
            return _PayStructure;
        }

        /// <summary>
        /// Maps each child element to a CommonMstData. Every element must carry Name, MstId, Code,
        /// Description, Inactive and ParentId; a missing one throws NullReferenceException at
        /// .Value, and non-numeric ids or Inactive throw FormatException.
        /// </summary>
        public List<CommonMstData> GetPayStructureList(XElement dataXEle)
        {
            List<CommonMstData> _PayStructure = new List<CommonMstData>();
            foreach (var dEle in dataXEle.Elements())
            {
                CommonMstData data = new CommonMstData();
                data.Name = dEle.Attribute("Name").Value;
                data.Id = Convert.ToInt64(dEle.Attribute("MstId").Value);
                data.Code = dEle.Attribute("Code").Value;
                data.Description = dEle.Attribute("Description").Value;
                data.Inactive = Convert.ToInt32(dEle.Attribute("Inactive").Value);
                data.ParentId = Convert.ToInt64(dEle.Attribute("ParentId").Value);

                _PayStructure.Add(data);
            }
            return _PayStructure;
        }

        /// <summary>
        /// Builds the twelve month entries with Ids 1 to 12 in calendar order, the range
        /// DateTime.DaysInMonth accepts as a month number.
        /// </summary>
        private List<MstType> MonthsList()
        {
            List<MstType> MonthsData = new List<MstType>();

            MstType Jan = new MstType();
            Jan.Id =1;
            Jan.Name = "January";
            MonthsData.Add(Jan);
            MstType Feb = new MstType();
            Feb.Id = 2;
            Feb.Name = "February";
            MonthsData.Add(Feb);
            MstType Mrch = new MstType();
            Mrch.Id = 3;
            Mrch.Name ="March";
            MonthsData.Add(Mrch);
            MstType Apr = new MstType();
            Apr.Id = 4;
            Apr.Name ="April";
            MonthsData.Add(Apr);
            MstType May = new MstType();
            May.Id = 5;
            May.Name = "May";
            MonthsData.Add(May); 
            MstType Jun = new MstType();
            Jun.Id =6;
            Jun.Name ="June";
            MonthsData.Add(Jun);
            MstType July = new MstType();
            July.Id = 7;
            July.Name ="July";
            MonthsData.Add(July);
            MstType Aug = new MstType();
            Aug.Id = 8;
            Aug.Name ="August";
            MonthsData.Add(Aug);
            MstType Sep = new MstType();
            Sep.Id =9;
            Sep.Name = "September";
            MonthsData.Add(Sep);
            MstType Oct = new MstType();
            Oct.Id =10;
            Oct.Name ="October";
            MonthsData.Add(Oct);
            MstType Nov = new MstType();
            Nov.Id = 11;
            Nov.Name ="November";
            MonthsData.Add(Nov);
            MstType Dec = new MstType();
            Dec.Id =12;
            Dec.Name ="December";
            MonthsData.Add(Dec);
            return MonthsData;
        }
       

        #endregion

        #region Events
        private void DeletePayStructureMenuItem_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void DeletePayStructureInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
          

        }
        private void DataGridPayStructureRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Writes a 1-based row number into each row header, so index 0 shows "1". WPF raises
        /// LoadingRow again when it reuses a row container, so the number is recomputed for the
        /// row's current index.
        /// </summary>
        private void dgEarningPayComponents_LoadingRow(object sender, DataGridRowEventArgs e)
        {

            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }
        /// <summary>
        /// Numbers deduction rows the same way, starting from 1.
        /// </summary>
        private void dgDeductionPayComponents_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Gives the employee earnings grid the same 1-based row numbers.
        /// </summary>
        private void dgEmpEarning_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Gives the employer earnings grid the same 1-based row numbers.
        /// </summary>
        private void dgEmplrEarning_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion
    }
}
