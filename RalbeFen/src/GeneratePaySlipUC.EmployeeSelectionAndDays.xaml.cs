/*
 * Handles the selection half of the payslip form: it fills the lookup combos, cascades branch to
 * pay location to employee, works out the month's day counts, and loads the chosen employee's
 * loans, advances, loss-of-pay days and leave balances into the view model. Every handler reads
 * and writes the shared _viewModel._generatePaySlipData record, and most of them start by calling
 * ClearingFieldsBeforeFillingEmpDetails so stale employee figures never survive a change higher up
 * the chain. Picking a branch resets the pay location and reloads pay locations. Picking a pay
 * location resets the employee and reloads the employee list. Picking a month recomputes the days
 * and resets the employee. Employee details load only once the branch, pay location, year, month
 * and employee are all set.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Xml.XPath;
using TalleTor.FusilEnums;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GeneratePaySlipUC.xaml
    /// </summary>
    public partial class GeneratePaySlipUC : UserControl,ITransaction
    {
        #region Methods
        /// <summary>
        /// Binds every lookup combo to its list in the view model. GetAdvanceAccounts should run
        /// before this, because the advance account lookup reads AdvanceAccountsGroup.
        /// </summary>
        private void ApplyingComboBoxesItemssource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.M3MASTER);
            comboBranch.ItemsSource = _viewModel.BranchList;

            comboYear.ItemsSource = _viewModel.YearsList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // Loads up to 50 ledger masters from the advance account types gathered by
            // GetAdvanceAccounts.
            _viewModel.AdvanceAccountList = lh.GetTop50MastersFromDataBase(AdvanceAccountsGroup, MasterType.M1MASTER);
            comboPayStructure.ItemsSource = _viewModel.PayStructureList;
            comboAdvanceAccount.ItemsSource = _viewModel.AdvanceAccountList;

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;


            // Bank and cash account types are copied into a fresh list, so the helper call below
            // gets its own list rather than the group's.
            List<int> AccountsList = new List<int>();
            AccountsList.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            // The contra list is filtered by whatever branch is set when this runs;
            // comboBranch_SelectionChanged below does not rebuild it.
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(AccountsList, MasterType.M1MASTER, _viewModel._generatePaySlipData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            // The contra and advance account combos share one list instance.
            comboAdvAccount.ItemsSource = _viewModel.ContraAccountList;
        }

        /// <summary>
        /// Gives each custom master combo the integer id of the master type it lists, converted
        /// from the MstTypeId enum.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboPayLocation.TypeId = Convert.ToInt32(MstTypeId.PayLocation);
            comboEmployeeName.TypeId = Convert.ToInt32(MstTypeId.Employee);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executives);
            comboPayStructure.TypeId = Convert.ToInt32(MstTypeId.Paystructure);
        }

        //to get the getadvanceaccouns
        public void GetAdvanceAccounts()
        {
            // A new list is created on every call, so calling this again replaces the six advance
            // account types rather than adding duplicates.
            AdvanceAccountsGroup = new List<int>();
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.StaffAdvances));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.WorkerAdvances));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.AdvanceAgainstExpenses));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.AdvanceToStaff));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.AdvanceToWorker));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.AdvanceToExecutives));
        }

        //To Texts on focus
        public void GotFocusForTextFields()
        {
            // Each call attaches one more copy of every handler, so this is called once per
            // control instance.
            txtLeaves.GotFocus += new System.Windows.RoutedEventHandler(txtLeaves_GotFocus);
            txtLOPDays.GotFocus += new System.Windows.RoutedEventHandler(txtLOPDays_GotFocus);
            txtWorkingDays.GotFocus += new System.Windows.RoutedEventHandler(txtWorkingDays_GotFocus);
            txtRemarks.GotFocus += new System.Windows.RoutedEventHandler(txtRemarks_GotFocus);
            txtPaidDays.GotFocus += new System.Windows.RoutedEventHandler(txtPaidDays_GotFocus);
            txtAdjustedLeaves.GotFocus += new System.Windows.RoutedEventHandler(txtAdjustedLeaves_GotFocus);
        }
        /// <summary>
        /// Each GotFocus handler selects the whole text, so typing replaces the current value
        /// instead of inserting into it.
        /// </summary>
        private void txtAdjustedLeaves_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtAdjustedLeaves.SelectAll();
        }
        private void txtPaidDays_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtPaidDays.SelectAll();
        }
        private void txtRemarks_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtRemarks.SelectAll();
        }
        private void txtWorkingDays_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtWorkingDays.SelectAll();
        }
        private void txtLOPDays_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtLOPDays.SelectAll();
        }
        private void txtLeaves_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtLeaves.SelectAll();
        }



        #endregion

        #region Events

        /// <summary>
        /// Both toggles clear the month, so the days are computed again under the new attendance
        /// mode once a month is picked. ExclusiveAttendence decides whether working days come from
        /// the database or equal the full month.
        /// </summary>
        private void chbxExclusiveAttendence_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            _viewModel._generatePaySlipData.Month = null;
            comboMonth.Focus();
        }
        private void chbxExclusiveAttendence_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            _viewModel._generatePaySlipData.Month = null;
            comboMonth.Focus();
        }
        /// <summary>
        /// Selecting by name or by code ends in the same GettingEmployeeDetails call.
        /// </summary>
        private void comboEmployeeName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GettingEmployeeDetails();
        }
        private void comboEmployeeName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The helper may swap the combo's ItemsSource for a filtered list; copying it keeps
            // the code combo showing the same employees. The name combo passes M1MASTER and the
            // code combo passes M13MASTER.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Employee, (sender as ComboBox), e, _viewModel.EmployeeList,MasterType.M1MASTER);
            comboEmployeeCode.ItemsSource = comboEmployeeName.ItemsSource;
        }
        private void comboEmployeeName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Employee, (sender as ComboBox), e, _viewModel.EmployeeList,  MasterType.M1MASTER);
            comboEmployeeCode.ItemsSource = comboEmployeeName.ItemsSource;
        }
        private void comboEmployeeCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Mirror of the name combo handler, copying the filtered list back the other way.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Employee, (sender as ComboBox), e, _viewModel.EmployeeList, MasterType.M13MASTER);
            comboEmployeeName.ItemsSource = comboEmployeeCode.ItemsSource;
        }
        private void comboEmployeeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Employee, (sender as ComboBox), e, _viewModel.EmployeeList, MasterType.M13MASTER);
                comboEmployeeName.ItemsSource = comboEmployeeCode.ItemsSource;
        }
        //to auto selection text combocontraAccount
        private void comboContraAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The bank and cash type list is rebuilt on every keystroke and passed with the
            // current branch, so auto-complete matches the same accounts the combo was first
            // filled with.
            List<int> AccountsList = new List<int>();
            AccountsList.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            ch.comboCommonMstPreviewTextInputForAuto(AccountsList, (sender as ComboBox), e, _viewModel.ContraAccountList, MasterType.M1MASTER,_viewModel._generatePaySlipData.Branch);
        }
        private void comboContraAccount_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            List<int> AccountsList = new List<int>();
            AccountsList.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            ch.comboCommonMstPreviewKeyDownForAuto(AccountsList, (sender as ComboBox), e, _viewModel.ContraAccountList,  MasterType.M1MASTER,_viewModel._generatePaySlipData.Branch);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key-up only needs the combo and the key, with no master type or list.
            ch.ComboMastersPreviewKeyUPForAuto((sender as ComboBox), e);
        }
        private void comboEmployeeCode_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GettingEmployeeDetails();
        }
        /// <summary>
        /// Skipped in preview mode so the loaded payslip is not wiped. Otherwise the month is
        /// cleared, and ItemsSource is set to null and then back to MonthsList so the combo
        /// rebinds.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!isPreview)
            {
                ClearingFieldsBeforeFillingEmpDetails();
                comboMonth.ItemsSource = null;
                _viewModel._generatePaySlipData.Month = null;
                comboMonth.ItemsSource = _viewModel.MonthsList;
            }
        }
        /// <summary>
        /// Resets the pay location to an empty CommonMstData instead of null, so later checks on
        /// PayLocation.Id read 0 rather than throwing.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingFieldsBeforeFillingEmpDetails();
            comboPayLocation.ItemsSource = null;
            _viewModel._generatePaySlipData.PayLocation = new CommonMstData();
            if (_viewModel._generatePaySlipData.Branch != null && _viewModel._generatePaySlipData.Branch.Id > 0)
            {
                // Pay locations load only for a saved branch (Id above 0); otherwise the combo
                // gets an empty list.
                _viewModel.PayLocationList = ch.GetPayLocationsBasedOnBranchId(_viewModel._generatePaySlipData.Branch.Id);
            }
            else
            {
                _viewModel.PayLocationList = new List<CommonMstData>();
            }
            comboPayLocation.ItemsSource = _viewModel.PayLocationList;
        }
        
       
        /// <summary>
        /// Changing the pay location resets the selected employee the same way and reloads
        /// employees for the new location.
        /// </summary>
        private void comboPayLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingFieldsBeforeFillingEmpDetails();
            comboEmployeeName.ItemsSource = null;
            comboEmployeeCode.ItemsSource = null;
            _viewModel._generatePaySlipData.EmployeeName = new CommonMstData();
            if (_viewModel._generatePaySlipData.PayLocation != null && _viewModel._generatePaySlipData.PayLocation.Id > 0)
            {
                _viewModel.EmployeeList = ch.GetEmployeesListBasedOnPayLocationId(_viewModel._generatePaySlipData.PayLocation.Id);
                comboEmployeeName.ItemsSource = _viewModel.EmployeeList;
                comboEmployeeCode.ItemsSource = _viewModel.EmployeeList;
                // When the location check returns 1, the leave and paid-days boxes are enabled.
                // This handler never disables them, so they keep whatever state they had when the
                // check returns 0.
                int workingday = CheckingThePayLocationHolidaylist();
                if (workingday == 1)
                {
                    txtLeaves.IsEnabled = true;
                    txtPaidDays.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Asks the database, through SPGetData with CheckWorkingpayrolllocation, about the
        /// selected pay location. It returns 1 only when the reply is exactly "1". An empty reply
        /// or any other text gives 0. PayLocation must be non-null; the caller checks it first.
        /// </summary>
        private int CheckingThePayLocationHolidaylist()
        {
            int wd = 0;
            XElement LoanDetailsXML = new XElement("MstData",
            new XAttribute("PayLocationId", _viewModel._generatePaySlipData.PayLocation.Id));
            string holidaylistresult = dch.GetResultFromDataBase(SPName.SPGetData.ToString(), LoanDetailsXML, TransType.CheckWorkingpayrolllocation.ToString());
            if (!string.IsNullOrEmpty(holidaylistresult))
            {
                if (holidaylistresult == "1")
                {
                    wd = Convert.ToInt32(holidaylistresult);
                }
            }
            return wd;
        }

        /// <summary>
        /// Any month change recomputes the days and resets the employee through GetDays.
        /// </summary>
        private void comboMonth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GetDays();
        }
        /// <summary>
        /// Reads the payroll settings and, when base-day calculation is on, replaces
        /// TotalNoofDaysInaMonth with the configured base days. Example: CalOnBaseDays 1 and
        /// BaseDays 26 give 26 even for a 31-day month. If either value is 0 or missing, the
        /// calendar count stays.
        /// </summary>
        public void GetGeneralSettingsPayrollData()
        {
            int calonbasedays = 0;
            int basedays = 0;
            XElement UMDetailsXML = new XElement("Data");
            string UMResult = dch.GetResultFromDataBase(SPName.SPGetSettingsData.ToString(), UMDetailsXML, TransType.GetSettingsData.ToString());
            if (!string.IsNullOrEmpty(UMResult))
            {
                XElement UMXml = XElement.Parse(UMResult);
                if (UMXml != null)
                {
                    if (UMXml.HasElements)
                    {
                        // Collects the PayRollSettingsData elements found four levels below the
                        // root; only the first one is used.
                        List<XElement> LoginUserOptionsDetailsxml = UMXml.Elements().Elements().Elements().Elements("PayRollSettingsData").ToList();
                        if (LoginUserOptionsDetailsxml != null)
                        {
                            if (LoginUserOptionsDetailsxml.Count > 0)
                            {
                                if (LoginUserOptionsDetailsxml[0].Attribute("CalOnBaseDays") != null)
                                {
                                    int i = 0;
                                    bool val = false;
                                    // A non-numeric CalOnBaseDays becomes 0 through TryParse,
                                    // which turns the override off.
                                    val = int.TryParse(LoginUserOptionsDetailsxml[0].Attribute("CalOnBaseDays").Value, out i);
                                    if (val)
                                    {
                                        calonbasedays = i;
                                    }
                                }
                                if (LoginUserOptionsDetailsxml[0].Attribute("BaseDays") != null)
                                {
                                    // BaseDays uses Convert.ToInt32, so a non-numeric value throws
                                    // a FormatException here instead of being ignored.
                                    basedays = Convert.ToInt32(LoginUserOptionsDetailsxml[0].Attribute("BaseDays").Value);
                                }
                                if (calonbasedays > 0 && basedays > 0)
                                {
                                    _viewModel._generatePaySlipData.TotalNoofDaysInaMonth = Convert.ToDecimal(basedays);
                                }
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// The order of steps matters. MonthWorkingDays is computed from the calendar length before
        /// the settings override, while NoOfDays and WorkingDays use the total after it. Example:
        /// February 2024 with base days 30 gives a total of 29, so MonthWorkingDays is the database
        /// result for 29. The total then becomes 30, NoOfDays is 30, and WorkingDays is the result
        /// for 30, or simply 30 under exclusive attendance.
        /// </summary>
        private void GetDays()
        {
            ClearingFieldsBeforeFillingEmpDetails();
            comboEmployeeName.ItemsSource = null;
            comboEmployeeCode.ItemsSource = null;
            _viewModel._generatePaySlipData.EmployeeName = new CommonMstData();
            comboEmployeeName.ItemsSource = _viewModel.EmployeeList;
            comboEmployeeCode.ItemsSource = _viewModel.EmployeeList;
            _viewModel._generatePaySlipData.TotalNoofDaysInaMonth = GetTotalNoofDaysInaMonth();
            _viewModel._generatePaySlipData.MonthWorkingDays = _viewModel.
                _generatePaySlipData.TotalNoofDaysInaMonth;
             // The value passed here is still the calendar total assigned just above. Under
             // exclusive attendance the helper returns 0, so MonthWorkingDays ends up 0.
             _viewModel._generatePaySlipData.MonthWorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.MonthWorkingDays);
             GetGeneralSettingsPayrollData();
             _viewModel._generatePaySlipData.NoOfDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
             if (!_viewModel._generatePaySlipData.ExclusiveAttendence)
             {
                 _viewModel._generatePaySlipData.WorkingDays =
                     GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
             }
             else
             {
                 _viewModel._generatePaySlipData.WorkingDays =
                      _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
             }
            // SelectedMonth is the month name, a space, then the year name. It is left unchanged
            // when no month is chosen.
            if (_viewModel._generatePaySlipData.Month != null)
                _viewModel._generatePaySlipData.SelectedMonth =
                    _viewModel._generatePaySlipData.Month.Name + " " + _viewModel._generatePaySlipData.Year.Name;

            // Leave adjustments belong to the previous employee and month, so they are dropped
            // here.
            _viewModel._leavesAdjustmentsDataSource.Clear();
        }
        /// <summary>
        /// Maps Month.Id 1 to 12 onto calendar month lengths. A null month, an Id of 0 or below, or
        /// an Id above 12 gives 0.
        /// </summary>
        private decimal GetTotalNoofDaysInaMonth()
        {
            decimal daysinmonth = new decimal();
            if (_viewModel._generatePaySlipData.Month != null)
            {
                if (_viewModel._generatePaySlipData.Month.Id > 0)
                {
                    // Year.Id is treated as the year number itself, for example 2024, which makes
                    // February 29 days.
                    switch (_viewModel._generatePaySlipData.Month.Id)
                    {
                        case 1:
                            daysinmonth = 31;
                            break;
                        case 2:
                            // The leap test uses the selected Year, falling back to the year of
                            // the Date field when no Year is selected.
                            if (DateTime.IsLeapYear(_viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id > 0 ? Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id) : _viewModel._generatePaySlipData.Date.Year))
                            {
                                daysinmonth = 29;
                            }
                            else
                            {
                                daysinmonth = 28;
                            }
                            break;
                        case 3:
                            daysinmonth = 31;
                            break;
                        case 4:
                            daysinmonth = 30;
                            break;
                        case 5:
                            daysinmonth = 31;
                            break;
                        case 6:
                            daysinmonth = 30;
                            break;
                        case 7:
                            daysinmonth = 31;
                            break;
                        case 8:
                            daysinmonth = 31;
                            break;
                        case 9:
                            daysinmonth = 30;
                            break;
                        case 10:
                            daysinmonth = 31;
                            break;
                        case 11:
                            daysinmonth = 30;
                            break;
                        case 12:
                            daysinmonth = 31;
                            break;
                    }
                }
            }
            return daysinmonth;
        }
        /// <summary>
        /// Returns 0 for exclusive attendance, for no month, or for a month Id of 0 or below.
        /// Otherwise it sends the month, the given total, the year Id and the pay location Id to
        /// GetTotalNoofHlidays and parses the reply as a decimal. Year and PayLocation must be
        /// non-null on that path.
        /// </summary>
        private decimal GetNoOfWorkingDaysOfSelectedMonth(decimal totalNoofDays)
        {
            decimal noofWorkingDays = new decimal();
            if (_viewModel._generatePaySlipData.Month != null)
            {
                if(!_viewModel._generatePaySlipData.ExclusiveAttendence )
                {
                if (_viewModel._generatePaySlipData.Month.Id > 0)
                {
                    XElement NoofWorkDays = new XElement("Leaves",
                                        new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id),
                                        new XAttribute("TotalNoofDays", totalNoofDays),
                                        new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id),
                                         new XAttribute("PayLocationId", _viewModel._generatePaySlipData.PayLocation.Id));
                    string result = new DataConnHelper().GetResultFromDataBase(SPName.SPGetData.ToString(),
                                     NoofWorkDays, TransType.GetTotalNoofHlidays.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        // An empty reply keeps 0; a non-numeric reply throws a FormatException
                        // from Convert.ToDecimal.
                        noofWorkingDays = Convert.ToDecimal(result);
                    }
                }
                }
            }
            return noofWorkingDays;
        }
        private void GettingEmployeeDetails()
        {
            // Employee data loads only when the employee, branch, pay location, year and month all
            // have an Id above 0.
            if (_viewModel._generatePaySlipData.EmployeeName != null && 
                _viewModel._generatePaySlipData.EmployeeName.Id > 0 &&
                _viewModel._generatePaySlipData.Branch != null && _viewModel._generatePaySlipData.Branch.Id > 0
                && _viewModel._generatePaySlipData.PayLocation != null && _viewModel._generatePaySlipData.PayLocation.Id > 0
                && _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id > 0
                && _viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Month.Id > 0)
            {
                ClearingFieldsBeforeFillingEmpDetails();
                _viewModel._generatePaySlipData.EmployeeType =
                    _viewModel.GetEmployeeType(_viewModel._generatePaySlipData.EmployeeName.Id, Convert.ToInt32(MstTypeId.Employee));
                // The calls run in sequence and all fill the same view model. UpdateloanAmountData
                // runs after both the loan and advance loads.
                GetEmployeeDataProfessionalData();
                GetLoanAmountOfSelectedMonth();
                GetAdvanceAmountOfSelectedMonth();
                GetLOPDaysOfSelectedMonth();
                _viewModel.UpdateloanAmountData();
                GetEmployeeBalanceLeaves();
                // LeaveStructure.Id is read here without a null check, so LeaveStructure must
                // already be set before this line.
                if (_viewModel._generatePaySlipData.LeaveStructure.Id > 0)
                {
                    XElement leaveadjustmentsXml = new XElement("LAData",
                    new XAttribute("LeaveStructureId", _viewModel._generatePaySlipData.LeaveStructure.Id));
                    string result = dch.GetResultFromDataBase(SPName.SPGetData.ToString(), leaveadjustmentsXml, TransType.GetLeaveAdjustments.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement UMXml = XElement.Parse(result);
                        // Each child element becomes one adjustment row. A row without a LeaveType
                        // attribute is still added, with its type left unset.
                        foreach (XElement xelemennt in UMXml.Elements())
                        {
                            PayrollLeavesAdjustmentsData payleaveadjustments = new PayrollLeavesAdjustmentsData(new PayrollLeavesAdjustmentViewModel());
                            if (xelemennt.Attribute("LeaveType") != null)
                            {
                                payleaveadjustments.LeavesType = lh.GetCommonMstData(xelemennt.Attribute("LeaveType").Value);
                            }
                            _viewModel._leavesAdjustmentsDataSource.Add(payleaveadjustments);
                        }
                    }
                }
            }
            else
            {
                // Only the first missing selection is reported, checked in the order pay location,
                // pay structure, year, month. When only the employee or the branch is missing,
                // none of these tests match and no message is shown.
                if (_viewModel._generatePaySlipData.PayLocation.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Pay Location.");
                    comboPayLocation.Focus();
                }
                else
                 if (_viewModel._generatePaySlipData.PayStructure.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Pay Structure.");
                    comboPayStructure.Focus();
                }
                else
                 if (_viewModel._generatePaySlipData.Year.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Year.");
                    comboYear.Focus();
                }
                else
                 if (_viewModel._generatePaySlipData.Month != null&&_viewModel._generatePaySlipData.Month.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Month.");
                    comboMonth.Focus();
                }
            }
        }
        /// <summary>
        /// Fetches leave details up to the last day of the selected month and computes each leave
        /// type's balance.
        /// </summary>
        private void GetEmployeeBalanceLeaves()
        {
            int monthnumber = Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id);
            int year = Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id);
            // DaysInMonth runs before the guard below, so month and year must already be valid
            // (month 1 to 12), or it throws. Example: month 2 and year 2023 give 28 February 2023.
            int monthlastday = DateTime.DaysInMonth(year, monthnumber);
            DateTime CurrentMonthDate = new DateTime(year, monthnumber, monthlastday);
            if (_viewModel._generatePaySlipData.EmployeeName != null && _viewModel._generatePaySlipData.EmployeeName.Id > 0  && monthnumber > 0 && year > 0)
            {
                XElement GroupAccountXml = new XElement("Leaves",
                   new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id),
                   new XAttribute("CurrentMonthDate", CurrentMonthDate));
                string result = new DataConnHelper().GetResultFromDataBase(SPName.SPPRGetLeaveStructureDetailsBsdOnLastPaySlipDetails.ToString(), GroupAccountXml, TransType.GetLeaveDetailsOfEmployee.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Existing rows are cleared only when a reply arrives; an empty reply clears
                    // them in the else branch instead.
                    _viewModel._leavesDataSource.Clear();
                    XElement UMXml = XElement.Parse(result);
                    if (UMXml != null)
                    {
                        if (UMXml.HasElements)
                        {
                            foreach (XElement xelemennt in UMXml.Elements())
                            {
                                PayStructureComponentsData leaveData = new PayStructureComponentsData(_viewModel);
                                if (xelemennt.Attribute("LeaveTypeId") != null)
                                {
                                    leaveData.LeaveType = lh.GetCommonMstData(xelemennt.Attribute("LeaveTypeId").Value);

                                }
                                if(leaveData.LeaveType != null && leaveData.LeaveType.Id>0)
                                {
                                    decimal monthlyleaves = _viewModel.GetCurrentMonthLeaves(leaveData);
                                    // For leave types whose IsYearlyLeaveType is above 0, no
                                    // monthly accrual is added.
                                    if(leaveData.IsYearlyLeaveType>0)
                                    {
                                        monthlyleaves = 0;
                                    }
                                    decimal openingleaves = _viewModel.GetEMPOpeningLeaves(leaveData);
                                    decimal leavestaken = _viewModel.GetCurrentMonthLeavesTaken(leaveData.LeaveType.Id);
                                    // Example: 5 opening plus 1.5 monthly minus 2 taken leaves a
                                    // balance of 4.5.
                                    decimal BalanceLeaves = openingleaves + monthlyleaves - leavestaken;
                                    leaveData.MonthlyLeaves = monthlyleaves;
                                    leaveData.OpeningLeaves = openingleaves;
                                    leaveData.LeavesTaken = leavestaken;
                                    leaveData.BalanceLeaves = BalanceLeaves;
                                }
                                // Rows whose leave type is missing or unresolved are still added,
                                // with their figures left at the defaults.
                                _viewModel._leavesDataSource.Add(leaveData);
                            }

                        }
                    }
                }
                else
                    _viewModel._leavesDataSource.Clear();
            }
            else
                _viewModel._leavesDataSource.Clear();
        }
        /// <summary>
        /// Loads loss-of-pay days only for normal attendance and only once the employee, year and
        /// month are set. An empty reply leaves LOPDays as it was.
        /// </summary>
        private void GetLOPDaysOfSelectedMonth()
        {
            if (_viewModel._generatePaySlipData.EmployeeName != null &&
                _viewModel._generatePaySlipData.EmployeeName.Id > 0
                && _viewModel._generatePaySlipData.Year != null &&
                _viewModel._generatePaySlipData.Year.Id > 0
                && _viewModel._generatePaySlipData.Month != null &&
                _viewModel._generatePaySlipData.Month.Id > 0)
            {
                  if(!_viewModel._generatePaySlipData.ExclusiveAttendence)
                  {
                XElement LOPDETAILSXML = _viewModel.GetXElementLOPDaysOfSelectedMonth();
                string Result = dch.GetResultFromDataBase(SPName.SPGetData.ToString(), LOPDETAILSXML, TransType.GetLOPDays.ToString());
                if (!string.IsNullOrEmpty(Result))
                {
                    // Convert.ToDecimal throws a FormatException if the reply is not numeric.
                    _viewModel._generatePaySlipData.LOPDays = Convert.ToDecimal(Result);
                }
                  }
            }
        }

        /// <summary>
        /// Runs only when loans and advances are enabled in the login options. Edit mode uses the
        /// edit-form procedure and transaction type, so the advance query differs from a new
        /// payslip's.
        /// </summary>
        private void GetAdvanceAmountOfSelectedMonth()
        {
            if (LoginUserOptions.EnableLoansAndAdvances)
            {

                if (_viewModel._generatePaySlipData.EmployeeName != null &&
                    _viewModel._generatePaySlipData.EmployeeName.Id > 0
                    && _viewModel._generatePaySlipData.Year != null &&
                    _viewModel._generatePaySlipData.Year.Id > 0
                    && _viewModel._generatePaySlipData.Month != null &&
                    _viewModel._generatePaySlipData.Month.Id > 0)
                {
                    XElement EmployeeDetailsXml = _viewModel.GetPandingAmountOfSelectedMonth(Convert.ToInt32(MenuItemId.PayrollAdvance));
                    string AdvanceResult = string.Empty;
                    if (editMode)
                    {
                        AdvanceResult = dch.GetResultFromDataBase(SPName.SPGetDataForEditForm.ToString(), EmployeeDetailsXml, TransType.GetEmployeeBasePendingAmountInAdvancesForEdit.ToString());
                    }
                    else
                    {
                        AdvanceResult = dch.GetResultFromDataBase(SPName.SPGetData.ToString(), EmployeeDetailsXml, TransType.GetEmployeeBasePendingAmountInAdvances.ToString());
                    }
                    if (!string.IsNullOrEmpty(AdvanceResult))
                    {
                        XElement UMXml = XElement.Parse(AdvanceResult);
                        // Each child element adds one row to _loansDataSource. The ExchangeRate
                        // attribute is stored as the monthly advance amount and PendingId as the
                        // advance's pending id.
                        foreach (XElement xelemennt in UMXml.Elements())
                        {

                            PayRollLoansBodyData LoansData = new PayRollLoansBodyData();
                            if (xelemennt.Attribute("ExchangeRate") != null)
                                LoansData.AdvanceAmountPerMonth = Convert.ToDecimal(xelemennt.Attribute("ExchangeRate").Value);
                             if (xelemennt.Attribute("PendingId") != null)
                                LoansData.PendingIdForAdvance = Convert.ToInt64(xelemennt.Attribute("PendingId").Value);
                            _viewModel._loansDataSource.Add(LoansData);
                        }
                        // The whole reply is also passed to GetEmployeeAdvanceDetails, but only
                        // when it has child elements.
                        if (UMXml != null)
                        {
                            if (UMXml.HasElements)
                            {
                                GetEmployeeAdvanceDetails(UMXml);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
