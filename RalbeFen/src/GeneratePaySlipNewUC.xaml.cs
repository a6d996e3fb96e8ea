/*
 * A WPF screen that builds pay slips in bulk, one body row per employee, and saves each slip as
 * its own transaction under a shared group voucher. The user picks branch, pay location, year and
 * month in the header, and Get asks the database for the employees and fills each row through the
 * view model's salary steps. Save, update, print, reprint, view, edit, cancel and delete all go
 * through the ITransaction members and share the view model, editMode, _voucherSeries and
 * voucherNo. Any header selection clears the body, so Get must run again after one. Excel import
 * then patches loss-of-pay days into rows already loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using PrivoLia.PayRollModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Bars;
using System.IO;
using DevExpress.Xpf.Printing;
using System.Data;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Core;
using System.Windows.Media;
using DevExpress.Xpf.PivotGrid;
using System.Runtime.InteropServices;
using PrivoLia.TransactionsModel;
using RalbeFen.Tools;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    public partial class GeneratePaySlipNewUC : UserControl, ITransaction
    {
        /// <summary>
        /// Menu item data handed in by the caller. It supplies the menu ids, lock days and the last
        /// voucher series and number. A successful save writes the new last voucher back into it.
        /// </summary>
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Holds the header (_generatePaySlipData), the body rows (_bodyDataSource), the footer and
        /// the lookup lists. It is created only by the menu-data constructor, so the configuration
        /// constructor leaves it null.
        /// </summary>
        private GeneratePaySlipViewModelNew _viewModel;
        /// <summary>
        /// Current voucher series. It is set when the group voucher is saved, by manual voucher
        /// entry, by reprint and by an update made for printing, and it is read when slips are
        /// built and printed.
        /// </summary>
        private string _voucherSeries = string.Empty;
        /// <summary>
        /// Current voucher number. It goes into every slip element and is printed on the slips.
        /// Manual voucher entry, reprint, print-after-edit and the parse of the last save reply all
        /// overwrite it.
        /// </summary>
        private int voucherNo;
        /// <summary>
        /// True from the moment EditProcess loads a voucher until a save, update or print succeeds.
        /// It decides whether validations for new slips run and whether the voucher element is sent
        /// with each slip.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Series of the voucher being edited. EditProcess takes it from the loaded data, and
        /// UpdateMechanism uses it to report and, when printing, to restamp the slips.
        /// </summary>
        private string editedVoucherSeries = string.Empty;
        /// <summary>
        /// Number of the voucher being edited, as entered in the edit dialog. It is used with
        /// editedVoucherSeries.
        /// </summary>
        private int editedVoucherNo;
        private TrailVersionHelper tvh = new TrailVersionHelper();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private ListHelper lh = new ListHelper();
        private MSGHelper msh;
        private ImportHelper ih;
        private DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Read from the screen configuration's SendSMS attribute.
        /// </summary>
        private bool sendSMS = false;
        /// <summary>
        /// Read from the screen configuration's SendEmail attribute. When true, each slip is
        /// printed with e-mail settings built from that row's employee.
        /// </summary>
        private bool sendEmail = false;
       
        private VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        /// <summary>
        /// Filled by reference by the body configuration call in ApplyingScreenConfiguration.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
 /// <summary>
 /// Master type group ids used to load and search the advance account list. Built by
 /// GetAdvanceAccounts.
 /// </summary>
 private List<int> AdvanceAccountsGroup = new List<int>();
 private string voucherResult = string.Empty;
 /// <summary>
 /// Normal constructor: keeps the menu data, then builds the view model, lists, bindings and
 /// handlers.
 /// </summary>
 public GeneratePaySlipNewUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
        /// <summary>
        /// Constructor used only to show the screen's labels for configuration. It sets label type
        /// ids and builds no view model, and the flag's value is not read.
        /// </summary>
        public GeneratePaySlipNewUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Runs once the control is loaded, which PrepareConstructorObjects arranges as its last
        /// step. By then the header data and LastVNo already exist.
        /// </summary>
        private void GeneratePaySlipNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, (int)VoucherTransInformation.ClearMode);
            comboBranch.Focus();
            ScreenLoadingFromReport();
        }
        private void ScreenLoadingFromReport()
        {
            List<string> selectedValues = new ReportHelper().ScreenLoadingFromReport(_fmData);
            if (selectedValues != null && selectedValues.Count > 2)
            {
                // Report drill-through passes series, number and an action. Only the "View" action
                // is handled, and fewer than three values does nothing.
                if(selectedValues[2]=="View")
                {
                    // Loads the voucher read-only through the same path as the View button. The
                    // number arrives as text, and Convert.ToInt32 throws if it is not numeric.
                    ViewMechanism(selectedValues[0], Convert.ToInt32(selectedValues[1]));
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
            }
        }

        #region Screen Loading Process

        //Creating Objects to constructor variables
        private void PrepareConstructorObjects()
        {
            msh = new MSGHelper();
            ih = new ImportHelper();
            // The view model must exist before anything below, because every later step binds to
            // or fills its members.
            _viewModel = new GeneratePaySlipViewModelNew(_fmData.BaseMenuItemId, _fmData.MenuItemId);
            AdvanceAccountsGroup = new List<int>();
            userRequiredBodyDict = new Dictionary<string, string>();
            // Header and voucher display panels bind to the same header object, so a change in one
            // shows in the other.
            wpHeader.DataContext = _viewModel._generatePaySlipData;
            wpVoucherDisplay.DataContext = _viewModel._generatePaySlipData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            // Row headers and the Delete key on the body grid are wired here rather than in
            // markup.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(dgBody_PreviewKeyDown);
            // Advance account groups must be built before ApplyingComboBoxesItemssource, which
            // passes them to the list lookup.
            GetAdvanceAccounts();
            ApplyingComboBoxesItemssource();
            // Formats the last saved voucher from the menu data for display on load.
            _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Selection handlers are attached only after the items sources are set above, so
            // filling the lists does not run the handlers that clear the body.
            comboMonth.SelectionChanged += new SelectionChangedEventHandler(comboMonth_SelectionChanged);
            comboPayLocation.SelectionChanged += new SelectionChangedEventHandler(comboPayLocation_SelectionChanged);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
           comboYear.SelectionChanged+=new SelectionChangedEventHandler(comboYear_SelectionChanged);
           dpDate.SelectedDateChanged+=new EventHandler<SelectionChangedEventArgs>(dpDate_SelectedDateChanged);
           comboRoundoffType.SelectionChanged+=new SelectionChangedEventHandler(comboRoundoffType_SelectionChanged);
           // Screen configuration runs before ApplyDefaultValue, so the pay structure kept as the
           // default is whatever stands after configuration.
           ApplyingScreenConfiguration();
           ApplyDefaultValue();
           GotFocusForTextFields();
           this.Loaded += new RoutedEventHandler(GeneratePaySlipNewUC_Loaded);
        }

        /// <summary>
        /// Keeps the pay structure in place at load time as the one ClearingValues restores after
        /// each save.
        /// </summary>
        private void ApplyDefaultValue()
        {
            _viewModel._generatePaySlipData.PayStructureForConfig = _viewModel._generatePaySlipData.PayStructure;
        }

        /// <summary>
        /// Keeps the view model's single _bodyData in step with the header round-off type. Rows
        /// built by Get take it from the header directly.
        /// </summary>
        private void comboRoundoffType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           _viewModel._bodyData.RoundoffType= _viewModel._generatePaySlipData.RoundoffType;
        }

        private void comboYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The employee is cleared when the year changes.
            _viewModel._generatePaySlipData.EmployeeName = null;
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call, so calling it twice does not add
        /// duplicates.
        /// </summary>
        public void GetAdvanceAccounts()
        {
            AdvanceAccountsGroup = new List<int>();
          
            // These account groups feed both the advance account list and its type-ahead search.
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_PARTY_ADVANCES));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_PARTY_ADJUSTMENTS_DA));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_PARTY_ADJUSTMENTS_FLEXIBLE));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_PARTY_MISC));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_INDIRECT_EXPENSES_MISC));
            AdvanceAccountsGroup.Add(Convert.ToInt32(MstTypeId.MSID_SALES_ACCOUNTS));
        }

        //ComboBox items source
        private void ApplyingComboBoxesItemssource()
        {
            // Branch and advance account lists hold at most the first 50 masters of their groups,
            // and the type-ahead handlers search beyond that.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.MSID_BRANCH, MasterType.StockTransfer);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // Executive, year and pay structure lists are used as the view model already holds
            // them. This method does not load them.
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            _viewModel.AdvanceAccountList = lh.GetTop50MastersFromDataBase(AdvanceAccountsGroup, MasterType.Party);
            comboAdvanceAccount.ItemsSource = _viewModel.AdvanceAccountList;
            _viewModel.MonthsList = MonthsList();
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;
            comboPayStructure.ItemsSource = _viewModel.PayStructureList;
            // The round-off type list is stored on the view model so the combo and the body can
            // share it.
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            List<int> mstTypeGroup = new List<int>();
            mstTypeGroup.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            // The contra list is filtered by the branch current at load time. The advance account
            // combo shares the same list.
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeGroup, MasterType.Party, _viewModel._generatePaySlipData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboAdvAccount.ItemsSource = _viewModel.ContraAccountList;
            
        }

        /// <summary>
        /// Hooks focus handling for text fields. Only the remarks box is wired.
        /// </summary>
        public void GotFocusForTextFields()
        {
            txtRemarks.GotFocus += new RoutedEventHandler(txtRemarks_GotFocus);
        }

        /// <summary>
        /// Selects all remark text on focus, so typing replaces the old remark.
        /// </summary>
        private void txtRemarks_GotFocus(object sender, RoutedEventArgs e)
        {
            txtRemarks.SelectAll();
        }
        /// <summary>
        /// Gives each label the master type it edits, so the configuration screen can show the
        /// matching master settings.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.MSID_PAYROLL_EXECUTIVES);
            lblAdvanceAccount.TypeId = Convert.ToInt32(MstTypeId.MSID_INDIRECT_EXPENSES_MISC);
            lblPayLocation.TypeId = Convert.ToInt32(MstTypeId.MSID_PAYROLL_PAYROLLLOCATIONS);
            lblPayStructure.TypeId = Convert.ToInt32(MstTypeId.MSID_PAYROLL_PAYSTRUCTURES);
            lblRoundoffType.TypeId = 10;
            lblContraAccount.TypeId = 6;
            lblAdvAccount.TypeId = 6;
        }

        private void ApplyingScreenConfiguration()
        {
            // Configuration is looked up per menu item and the logged-in user's role, so different
            // roles can see different layouts.
            XElement scrData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (scrData != null && scrData.Attribute("SendSMS") != null)
            {
                // Configuration flags are stored as "0" or "1".
                sendSMS = Convert.ToBoolean(Convert.ToInt32(scrData.Attribute("SendSMS").Value));
            }
            if (scrData != null && scrData.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(scrData.Attribute("SendEmail").Value));
            }
            if (scrData != null && scrData.HasElements)
            {
                // Only child elements named Header or Body are acted on, and any other child is
                // ignored.
                foreach (XElement xEle in scrData.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        List<XElement> headerConfigElements = xEle.Elements().ToList();
                        //Header Configurations
                         ch.GetMasterNameAndConfigValuesAfterConfiguration(headerConfigElements, _viewModel._generatePaySlipData, wpHeader);
                         ch.GetTopFieldsConfiguraion(headerConfigElements, wpVoucherDisplay);
                         int visibleColumnCount = 0;
                         foreach (StackPanel sp in wpHeader.Children)
                         {
                             // Fields hidden by configuration, or collapsed to zero height, are
                             // not counted.
                             if (sp.Visibility == Visibility.Visible && sp.Height !=0)
                             {
                                 visibleColumnCount++;
                             }
                         }
                         SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (xEle.Name.ToString() == "Body")
                    {
                        //Body configurations
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                    }


                }
            }
            else
            {
                // With no configuration, the same helpers run with empty input so default header
                // and body settings still apply.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._generatePaySlipData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // Header height depends on how many header fields are visible: 150 up to 16, 190 for
            // 17 to 20, 220 for 21 to 24. From 25 on, the height is left unchanged.
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 190;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A date change clears the month so the day counts are worked out again for the new
            // date.
            ClearingFieldsBeforeFillingEmpDetails();
            comboMonth.ItemsSource = null;
            _viewModel._generatePaySlipData.Month = null;
            comboMonth.ItemsSource = _viewModel.MonthsList;
        }
        
        /// <summary>
        /// Clears the body and the chosen location before anything is reloaded, so rows can never
        /// belong to a branch other than the one shown.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingFieldsBeforeFillingEmpDetails();
            comboPayLocation.ItemsSource = null;
            _viewModel._generatePaySlipData.PayLocation = new CommonMstData();
            // Pay locations load only for a real branch. Otherwise the list stays empty, and the
            // selected location is reset on every branch change.
            if (_viewModel._generatePaySlipData.Branch != null && _viewModel._generatePaySlipData.Branch.Id > 0)
            {
                _viewModel.PayLocationList = ch.GetPayLocationsBasedOnBranchId(_viewModel._generatePaySlipData.Branch.Id);
                comboPayLocation.ItemsSource = _viewModel.PayLocationList;
            }
        }

        /// <summary>
        /// The body is cleared first, as for every header selection that changes which employees
        /// belong on the slip.
        /// </summary>
        private void comboPayLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingFieldsBeforeFillingEmpDetails();
            // A pay location change resets the employee and reloads the employee list used by the
            // Excel import.
            _viewModel._generatePaySlipData.EmployeeName = new CommonMstData();
            if (_viewModel._generatePaySlipData.PayLocation != null && _viewModel._generatePaySlipData.PayLocation.Id > 0)
            {
                // EmployeeList is what the Excel import matches sheet names against, so an import
                // without a chosen location finds no employees.
                _viewModel.EmployeeList = ch.GetEmployeesListBasedOnPayLocationId(_viewModel._generatePaySlipData.PayLocation.Id);
            }
        }
        private void comboMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          ClearingFieldsBeforeFillingEmpDetails();
          // Order matters here: the calendar days come first, then working days are fetched for
          // them, and the payroll settings may then overwrite the totals with base days.
          _viewModel._generatePaySlipData.TotalNoofDaysInaMonth = GetTotalNoofDaysInaMonth();
            _viewModel._generatePaySlipData.MonthWorkingDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            _viewModel._generatePaySlipData.MonthWorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.MonthWorkingDays);
            GetGeneralSettingsPayrollData();
            // NoOfDays is set after the settings call, so it takes the base-day value when that
            // rule is active.
            _viewModel._generatePaySlipData.NoOfDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            // Without exclusive attendance, working days come from the working-days lookup. With
            // it, every calendar day counts as a working day.
            if(!_viewModel._generatePaySlipData.ExclusiveAttendence)
            {
               _viewModel._generatePaySlipData.WorkingDays =  GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
            }
            else
            {
                _viewModel._generatePaySlipData.WorkingDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            }
            // Builds the month label from the month name and the year of the header date, not the
            // year combo.
            if(_viewModel._generatePaySlipData.Month!=null)
            _viewModel._bodyData.SelectedMonth=_viewModel._generatePaySlipData.Month.Name +" "+ _viewModel._generatePaySlipData.Date.Year;
        }

        /// <summary>
        /// Contra account type-ahead searches only bank and cash groups, filtered by the header
        /// branch.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> mstTypeGroup = new List<int>();
            mstTypeGroup.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            ch.comboCommonMstPreviewTextInputForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Party, _viewModel._generatePaySlipData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            List<int> mstTypeGroup = new List<int>();
            mstTypeGroup.AddRange(new MstTypeGroup().BankCashAccountsGroup);
            ch.comboCommonMstPreviewKeyDownForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Party, _viewModel._generatePaySlipData.Branch);

        }

        /// <summary>
        /// Key-up handling of the type-ahead is shared with the advance account combo.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
       
        /// <summary>
        /// Maps month id to calendar days. February checks the leap year on Year.Id when it is
        /// positive and on the header date's year otherwise, so Year.Id 2024 gives 29. A null
        /// month, or an id outside 1 to 12, gives 0.
        /// </summary>
        private decimal GetTotalNoofDaysInaMonth()
        {
            decimal noofDays = 0;
            if (_viewModel._generatePaySlipData.Month != null) 
            {
                if (_viewModel._generatePaySlipData.Month.Id > 0)
                {
                    switch ((int)(_viewModel._generatePaySlipData.Month.Id))
                    {
                        case 1:
                            noofDays = 31;
                            break;
                        case 2:
                            if (DateTime.IsLeapYear(_viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id > 0 ? Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id) : _viewModel._generatePaySlipData.Date.Year))
                                noofDays = 29;
                            else noofDays = 28;
                            break;
                        case 3:
                            noofDays = 31;
                            break;
                        case 4:
                            noofDays = 30;
                            break;
                        case 5:
                            noofDays = 31;
                            break;
                        case 6:
                            noofDays = 30;
                            break;
                        case 7:
                            noofDays = 31;
                            break;
                        case 8:
                            noofDays = 31;
                            break;
                        case 9:
                            noofDays = 30;
                            break;
                        case 10:
                            noofDays = 31;
                            break;
                        case 11:
                            noofDays = 30;
                            break;
                        case 12:
                            noofDays = 31;
                            break;
                    }
                }
            }
            return noofDays;
        }
        /// <summary>
        /// Reads Year.Id and PayLocation.Id directly, so both must be set before a month is picked.
        /// The reply is parsed with Convert.ToDecimal, which throws on non-numeric text.
        /// </summary>
        private decimal GetNoOfWorkingDaysOfSelectedMonth(decimal totalNoofDays)
        {
            decimal noofDays = 0;
            if (_viewModel._generatePaySlipData.Month != null)
            {
                if (_viewModel._generatePaySlipData.Month.Id > 0)
                {
                    // The working-days lookup is keyed by month, year and pay location, so a pay
                    // location must already be chosen.
                    XElement xEle = new XElement("Leaves", new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id),
                        new XAttribute("TotalNoofDays", totalNoofDays),new XAttribute("Year",_viewModel._generatePaySlipData.Year.Id),
                        new XAttribute("PayLocationId", _viewModel._generatePaySlipData.PayLocation.Id));
                    string response = new DataConnHelper().GetResultFromDataBase(SPName.ST_FILLWORKINGDAYSDETAILSMASTER.ToString(), xEle, TransType.ST_LEAVEDETAILS.ToString());
                    if (!string.IsNullOrEmpty(response))
                    {
                        // An empty reply leaves working days at zero.
                        noofDays = Convert.ToDecimal(response);
                    }
                }
            }
            return noofDays;
        }

        #endregion
      
        /// <summary>
        /// Ids 1 to 12 match the cases in GetTotalNoofDaysInaMonth and the month number used in
        /// GetPaySlipGenerateDate.
        /// </summary>
        private List<MstType> MonthsList()
        {
            List<MstType> months = new List<MstType>();
            months.Add(new MstType() { Id = 1, Name = "January" });
            months.Add(new MstType() { Id = 2, Name = "February" });
            months.Add(new MstType() { Id = 3, Name = "March" });
            months.Add(new MstType() { Id = 4, Name = "April" });
            months.Add(new MstType() { Id = 5, Name = "May" });
            months.Add(new MstType() { Id = 6, Name = "June" });
            months.Add(new MstType() { Id = 7, Name = "July" });
            months.Add(new MstType() { Id = 8, Name = "August" });
            months.Add(new MstType() { Id = 9, Name = "September" });
            months.Add(new MstType() { Id = 10, Name = "October" });
            months.Add(new MstType() { Id = 11, Name = "November" });
            months.Add(new MstType() { Id = 12, Name = "December" });
            return months;
        }

        //Preview text input event for Advance Account Combobox
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Advance account type-ahead searches the same groups built in GetAdvanceAccounts,
            // filtered by the header branch.
            ch.comboCommonMstPreviewTextInputForAuto(AdvanceAccountsGroup, sender as ComboBox, e, _viewModel.AdvanceAccountList, MasterType.Party, _viewModel._generatePaySlipData.Branch);
        }

        //Preview key down event for Advance Account Combobox
        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(AdvanceAccountsGroup, sender as ComboBox, e, _viewModel.AdvanceAccountList, MasterType.Party, _viewModel._generatePaySlipData.Branch);
        }

        //Preview Key up event for the Advance Account Combobox
        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        
        /// <summary>
        /// Toggling exclusive attendance clears the month, so the day counts are recomputed when
        /// the month is picked again.
        /// </summary>
        private void chbxExclusiveAttendence_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._generatePaySlipData.Month = null;
            comboMonth.Focus();
        }

        /// <summary>
        /// Unchecking also clears the month, since both attendance modes give different working
        /// days.
        /// </summary>
        private void chbxExclusiveAttendence_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._generatePaySlipData.Month = null;
            comboMonth.Focus();
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based position.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void DeletePayStructureMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }
        private void DeletePayStructureInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void DataGridPayStructureRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sums the "total" attribute of the employee's overtime records in EmployeeOverTime.xml
        /// whose Month attribute matches. With no matching record the result is 0.
        /// </summary>
        private decimal GettingOverTime()
        {
            decimal overTimePayAmount = 0;
            List<XElement> otList = tvh.GetXElementListDataByGivenTableNameandAttributePayRoll("EmployeeOverTime.xml", "EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id.ToString());
            // Every record must carry a Month attribute, or reading Value throws.
            List<XElement> otXele = otList.Where(x => x.Attribute("Month").Value.Equals(_viewModel._generatePaySlipData.Month)).ToList();
            if (otXele != null && otXele.Count > 0)
            {
                overTimePayAmount = otXele.Sum(x => Convert.ToDecimal(x.Attribute("total").Value));
            }
            return overTimePayAmount;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// The context menu delete and the Delete key share RowDeletion.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RowDeletion();
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                RowDeletion();
            }
            // Runs for every key, so cell selection is restored even when a delete did not happen.
            dgBody.SelectionUnit=DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Deletes the row under the current cell after a confirmation. The rest of the grid keeps
        /// its order.
        /// </summary>
        private void RowDeletion()
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            // Full-row selection is used while deleting so the current item is a whole row. Cell
            // selection is restored afterwards.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // The current cell's item is taken as the row to remove. If no row is current, the
                // cast gives null.
                GeneratePaySlipBodyData item = dgBody.CurrentCell.Item as GeneratePaySlipBodyData;
                if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    GeneratePaySlipBodyData lastItem = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    // Removing the last row leaves every other row's position unchanged, so no
                    // header refresh is needed.
                    if (item == lastItem)
                    {
                        _viewModel._bodyDataSource.Remove(item);

                    }
                    else
                    {
                        _viewModel._bodyDataSource.Remove(item);
                        // Removing a row other than the last one shifts later rows, so the header
                        // numbers are refreshed.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Error, "Row Deleted Successfully");

                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();


        }

        /// <summary>
        /// Removes every row marked invalid, after one confirmation.
        /// </summary>
        private void miDeleteInvalidRows_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                    {
                        // Rows marked "*" by the duplicate check are the ones removed. The menu
                        // works only with more than one row.
                        var invalidItemsList = _viewModel._bodyDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                        foreach (var item in invalidItemsList)
                        {
                            _viewModel._bodyDataSource.Remove(item);
                            // Headers are renumbered after each removal, so numbering stays
                            // 1-based and contiguous throughout.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        }
                        msh.MessageBox(MessageType.Error, "Invalid Rows deleted successfully.");
                    }
                }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        //Get And Backup button process
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            
                // Get loads the employees for the header selection into the body.
                GetClick();
            

        }
        private void btnAdvanceDeductions_Click(object sender, RoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Reads the general payroll settings and, when both base-day values are positive, replaces
        /// the month's day counts with the base days. Called after the calendar and working days
        /// are set, so its values win.
        /// </summary>
        public void GetGeneralSettingsPayrollData()
        {
            int CalOnBaseDays = 0;
            int NoOfBaseDays = 0;
           
            XElement xElement = new XElement("Data");
            string xEleRes = dch.GetResultFromDataBase(SPName.FILLGENERALSETTINGSDATA.ToString(), xElement, TransType.FILLGENERALSETTINGS.ToString());
            if (!string.IsNullOrEmpty(xEleRes))
            {
                XElement xEle = XElement.Parse(xEleRes);
                if (xEle != null && xEle.HasElements)
                {
                    // The settings element is looked for three levels below the reply's root, and
                    // only the first match is read.
                    List<XElement> xlPayRollSettings = xEle.Elements().Elements().Elements("PayRollSettingsData").ToList();
                    if (xlPayRollSettings != null && xlPayRollSettings.Count > 0)
                    {
                        if (xlPayRollSettings[0].Attribute("CalOnBaseDays") != null)
                        {
                            int value = 0;
                            bool result = false;
                            // CalOnBaseDays is parsed with TryParse, so a bad value just leaves
                            // the rule off.
                            result = int.TryParse(xlPayRollSettings[0].Attribute("CalOnBaseDays").Value, out value);
                            if (result)
                            {
                                CalOnBaseDays = value;
                            }
                             
                        }
                        if (xlPayRollSettings[0].Attribute("BaseDays") != null)
                        {
                            // BaseDays uses Convert.ToInt32 and throws on non-numeric text, unlike
                            // the TryParse used above.
                            NoOfBaseDays = Convert.ToInt32(xlPayRollSettings[0].Attribute("BaseDays").Value);
                        }
                        // Both settings must be positive for the base-day rule to apply. BaseDays
                        // of 30 then makes every month count as 30 days, whatever its real length.
                        if (CalOnBaseDays > 0 && NoOfBaseDays > 0)
                        {
                            _viewModel._generatePaySlipData.TotalNoofDaysInaMonth = NoOfBaseDays;
                            _viewModel._generatePaySlipData.NoOfDays = NoOfBaseDays;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Any exception inside is caught and dropped with no message. Month is read before the
        /// null checks, so a missing month ends the Get silently with an empty grid.
        /// </summary>
        private void GetClick()
        {
            try
            {
                // The body is cleared first, so a failed or rejected Get always leaves an empty
                // grid rather than stale rows.
                _viewModel._bodyDataSource.Clear();
                if (_viewModel._generatePaySlipData.Month.Id > 0 && _viewModel._generatePaySlipData.PayLocation != null &&
                    _viewModel._generatePaySlipData.PayLocation.Id > 0 && _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year.Id>0)
                {
                    // The day totals are recalculated on Get as well as on month change, because
                    // branch, location or year may have changed since the month was picked.
                    _viewModel._generatePaySlipData.TotalNoofDaysInaMonth = GetTotalNoofDaysInaMonth();
                    _viewModel._generatePaySlipData.MonthWorkingDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
                    _viewModel._generatePaySlipData.MonthWorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.MonthWorkingDays);
                    GetGeneralSettingsPayrollData();
                    EmployeeBodyFilling();
                    // The items source is detached and reattached so the grid picks up the freshly
                    // filled collection.
                    dgBody.ItemsSource = null;
                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                    _viewModel.UpdateBodyFooterData();
                    // Duplicate-slip checking runs after filling, so rows that already have a slip
                    // show the error mark at once.
                    PayComponentsValidationForGenearatedPaySlips();
                }
                else
                {
                    // Messages follow the order location, year, month. Only the first missing
                    // field is reported and focused.
                    if (_viewModel._generatePaySlipData.PayLocation.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "Please Select the Pay Location.");
                        comboPayLocation.Focus();
                    }
                    else if (_viewModel._generatePaySlipData.Year.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "Please Select the Year.");
                        comboYear.Focus();
                    }
                    else if (_viewModel._generatePaySlipData.Month.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "Please Select the Month.");
                        comboMonth.Focus();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Gives the last day of the chosen month, for example the 29th for month 2 when Year.Id is
        /// 2024.
        /// </summary>
        public DateTime GetPaySlipGenerateDate()
        {
            DateTime lastDate = DateTime.Now;
            if (_viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Month.Id > 0 &&
                _viewModel._generatePaySlipData.Year != null && _viewModel._generatePaySlipData.Year !=null  && _viewModel._generatePaySlipData.Year.Id>0)
            {
                // Pay date is the last day of the chosen month, for example day 30 for month 4.
                // Without both a month and a year it falls back to the current date and time.
                int days = DateTime.DaysInMonth(Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id), Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id));
                lastDate = new DateTime(Convert.ToInt32(_viewModel._generatePaySlipData.Year.Id), Convert.ToInt32(_viewModel._generatePaySlipData.Month.Id), days);
                return lastDate;
            }
            else return lastDate;
        }


        /// <summary>
        /// Asks the database for the employees of the chosen pay location and month. It returns the
        /// parsed reply, or an empty Data element when no location is set or the reply is empty.
        /// </summary>
        public XElement GetEmployeeInfoXeleOnLocationId()
        {
            if (_viewModel._generatePaySlipData.PayLocation != null && _viewModel._generatePaySlipData.PayLocation.Id > 0)
            {
                           
                // MonthId and Month both carry the month id. PayDate is sent as yyyy-MM-dd from
                // GetPaySlipGenerateDate.
                XElement xEleInfo = new XElement("EmployeeInfo", new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.MSID_GENERATE_PAYSLIP)),
                    new XAttribute("PayLocationId", _viewModel._generatePaySlipData.PayLocation.Id),
                    new XAttribute("Date", _viewModel._generatePaySlipData.DateAsString),
                new XAttribute("MonthId", _viewModel._generatePaySlipData.Month.Id),
                    new XAttribute("Month", _viewModel._generatePaySlipData.Month.Id),
                    new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id),
                    new XAttribute("PayDate", GetPaySlipGenerateDate().ToString("yyyy-MM-dd")),
                    new XAttribute("PayStructureId", _viewModel._generatePaySlipData.PayStructure.Id));
                // Month, Year and PayStructure are read without null checks, so all three must be
                // set before this runs.
                string xeleRes = new DataConnHelper().GetResultFromDataBase(SPName.FUSILDATAPROCESS.ToString(), xEleInfo, TransType.SA_TRANSACTION_YEAR_WISE_PAY_STRUCTURE_CHANGE_INFORMATION.ToString());
                if (!string.IsNullOrEmpty(xeleRes))
                {
                    XElement xEle = XElement.Parse(xeleRes);
                    if (xEle != null)
                    {
                        return xEle;
                    }
                }
                else
                {
                    // An empty reply means no employees match. The caller then gets an empty
                    // "Data" element and fills no rows.
                    msh.MessageBox(MessageType.Error, "There are no Employees For The Selected Month");
                    comboMonth.Focus();
                }
            }
            return new XElement("Data");

        }


      
        /// <summary>
        /// Rows are added only when the reply has child elements, so an empty reply leaves the
        /// already cleared body empty.
        /// </summary>
        private void EmployeeBodyFilling()
        {
            XElement schItem = GetEmployeeInfoXeleOnLocationId();
            if (schItem != null && schItem.HasElements)
            {
                fillingBodyDataSource(schItem);
            }
        }

        /// <summary>
        /// Builds one body row per returned employee element. Every attribute is optional, and a
        /// missing one leaves that field at its default.
        /// </summary>
        private void fillingBodyDataSource(XElement xel)
        {
            foreach (var item in xel.Elements())
            {
                GeneratePaySlipBodyData gm = new GeneratePaySlipBodyData(_viewModel);
                if (item.Attribute("EmployeeId") != null)
                {
                    // Masters are looked up in the database one id at a time, so each employee
                    // costs several round trips.
                    gm.EmployeeName = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("EmployeeId").Value);
                }
                if (item.Attribute("EmployeeCode") != null)
                {
                    gm.EmployeeId = item.Attribute("EmployeeCode").Value;
                }
                if (item.Attribute("PayStructureId") != null)
                {
                    // Pay structure is matched against the list already loaded for the combo, not
                    // looked up again.
                    gm.PayStructure = lh.GetCommonMstDataByGivenList(item.Attribute("PayStructureId").Value, _viewModel.PayStructureList);
                }
                if (item.Attribute("LeaveStructureId") != null)
                {
                    gm.LeaveStructure = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("LeaveStructureId").Value);
                }
                if (item.Attribute("DepartmentId") != null)
                {
                    gm.Department = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("DepartmentId").Value);
                }
                if (item.Attribute("DesignationId") != null)
                {
                    gm.Designation = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("DesignationId").Value);
                }
                if (item.Attribute("FromDate") != null)
                {
                    gm.FromDate = item.Attribute("FromDate").Value;
                    // FromDate doubles as the joining date used by the join-date validation and by
                    // printing.
                    gm.JoiningDate = Convert.ToDateTime(item.Attribute("FromDate").Value);
                }
             
                if (item.Attribute("BankName") != null)
                {
                    gm.BankName = item.Attribute("BankName").Value;
                }
                if (item.Attribute("AccountNo") != null)
                {
                    gm.AccountNo = item.Attribute("AccountNo").Value;
                }
                if (item.Attribute("Amount") != null)
                {
                    gm.GrossSalary = Convert.ToDecimal(item.Attribute("Amount").Value);
                    // Gross and actual salary both start from the same Amount. Later salary steps
                    // may change the actual figure.
                    gm.ActualSalary = Convert.ToDecimal(item.Attribute("Amount").Value);
                }
                if (item.Attribute("TDSAmount") != null)
                {
                    gm.TDSAmount = Convert.ToDecimal(item.Attribute("TDSAmount").Value);
                    
                }
                if (item.Attribute("ESINo") != null)
                    gm.ESINo = item.Attribute("ESINo").Value;
                if (item.Attribute("PANNo") != null)
                    gm.PANNo = item.Attribute("PANNo").Value;
                if (item.Attribute("UAN") != null)
                    gm.UAN = item.Attribute("UAN").Value;
                if (item.Attribute("PFNo") != null)
                    gm.PFNumber = item.Attribute("PFNo").Value;
                if (item.Attribute("EmailId") != null)
                    gm.Email = item.Attribute("EmailId").Value;
                if (item.Attribute("NoneedPF") != null)
                    gm.NoneedPF = Convert.ToBoolean(Convert.ToInt32(item.Attribute("NoneedPF").Value));
                if (item.Attribute("NoneedESI") != null)
                    gm.NoneedESI = Convert.ToBoolean(Convert.ToInt32(item.Attribute("NoneedESI").Value));
                // Each row copies the header day counts, including any base-day override applied
                // before this fill.
                gm.NoOfDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
                gm.MonthWorkingDays = _viewModel._generatePaySlipData.MonthWorkingDays;
                if(!_viewModel._generatePaySlipData.ExclusiveAttendence)
                {
                    // Without exclusive attendance, the working-days lookup is called again for
                    // every employee with the same arguments.
                    gm.WorkingDays = GetNoOfWorkingDaysOfSelectedMonth(_viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
                }
                else
                {
                    gm.WorkingDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
                }
                gm.RoundoffType = _viewModel._generatePaySlipData.RoundoffType;
                // EmployeeName must be set from the EmployeeId attribute here, or reading its Id
                // throws.
                gm.EmployeeType = _viewModel.GetEmployeeType(gm.EmployeeName.Id,Convert.ToInt32(MstTypeId.MSID_GENERATE_PAYSLIP));
                if (gm.LeavesAdjustmentsDataSource.Count > 0)
                {
                    FillLeavesAdjusted(gm);
                }

                // Salary data is filled after days, round-off and employee type are set on the
                // row, since the view model's calculations read them.
                GetEmpSalaryData(gm);
             
                 _viewModel._bodyDataSource.Add(gm);
            }
        }

       
        /// <summary>
        /// The order matters: components, then loan and advance for the month, then loss-of-pay
        /// days and balance leaves. Net salary comes last, once every input is in place.
        /// </summary>
        private void GetEmpSalaryData(GeneratePaySlipBodyData data)
        {
            _viewModel.FeeComponentsBodyFilling(data);
            _viewModel.GetLoanAmountOfSelectedMonth(data);
            _viewModel.GetAdvanceAmountOfSelectedMonth(data);
            _viewModel.GetLOPDaysOfSelectedMonth(data);
            _viewModel.GetEmployeeBalanceLeaves(data, false);
            _viewModel.UpdateNetSalary(data);
        }

        private void FillLeavesAdjusted(GeneratePaySlipBodyData data)
        {
            
        }

        //Validation On Employees Join Date
        public bool GetValidationForEmployeeJoinDate(GeneratePaySlipBodyData data)
        {
            bool result = false;
            // A slip is allowed only from the joining month onward. Someone who joined in month 6
            // passes for months 6 to 12 of that year and for any later year, and fails for earlier
            // ones.
            if (_viewModel._generatePaySlipData.Date.Year >= data.JoiningDate.Year)
            {
                if (_viewModel._generatePaySlipData.Date.Year == data.JoiningDate.Year)
                {
                    if (_viewModel._generatePaySlipData.Month.Id >= data.JoiningDate.Month)
                        result = true;
                    else return false;
                }
                else return true;
            }
            else return false;
            return result;
        }

        //recursive string to get amount
        public string RecursiveString(string baseFormulaStr, XElement fullPayStructureSourceXele)
        {
           string result=string.Empty;
           // If there is no source data, or the formula has no "$$" at all, the result is an empty
           // string rather than the input.
           if(fullPayStructureSourceXele!=null && fullPayStructureSourceXele.HasElements)
           {
               if(baseFormulaStr.Contains("$$"))
               {
                   // The formula names a component between "$$" and "@@". For "$$12@@*2" the name
                   // is "12". Every "$$" must have a matching "@@" after it, or Remove gets -1 and
                   // throws.
                   string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                   string valueToRep=string.Empty;
                   // Only the first component with that id supplies the Amount. Later duplicates
                   // are ignored.
                   var itemsList = fullPayStructureSourceXele.Elements().Where(x => x.Attribute("PayComponentId") != null &&
                       x.Attribute("PayComponentId").Value.Equals(variableName)).ToList();
                   if(itemsList!=null && itemsList.Count >0)
                   {
                       if(itemsList[0].Attribute("Amount")!=null)
                       valueToRep = itemsList[0].Attribute("Amount").Value;
                   }
                   // The placeholder is replaced with that component's Amount. With an Amount of
                   // 5000, "$$12@@*2" becomes "5000*2". If no component matches, the placeholder
                   // becomes an empty string.
                   result = baseFormulaStr.Replace("$$" + variableName + "@@", valueToRep);
                   // Placeholders are resolved one per call. The method recurses until none is
                   // left, so a formula with three placeholders takes three calls.
                   if(result.Contains("$$"))
                   {
                       result=RecursiveString(result,fullPayStructureSourceXele);
                   }
               }
           }
           return result;
        }
        /// <summary>
        /// Evaluates an arithmetic string through a DataColumn expression on a one-row table, so
        /// "5000*2" gives 10000. Any parse or evaluation error yields zero instead of throwing.
        /// </summary>
        private static decimal Evaluate(string expression)
        {
            try
            {
                System.Data.DataTable table = new System.Data.DataTable();
                DataColumn column = new DataColumn("Eval", typeof(decimal), expression);
                table.Columns.Add(column);
                table.Rows.Add(0);
                decimal result = ((decimal)table.Rows[0]["Eval"]);

                return result;
            }
            catch
            {
                //if any error occurs,it may be becoz of some manual values entered in pay comp data
                //so do nothing.
                return decimal.Zero;
            }
        }
        /// <summary>
        /// Runs the duplicate-slip check on every row that has earnings or deductions, marking each
        /// row. It shows no message and never stops early, and it returns true when at least one
        /// checked row has no existing slip.
        /// </summary>
        public bool PayComponentsValidationForGenearatedPaySlips()
        {
            bool exists = false;

            foreach (GeneratePaySlipBodyData item in _viewModel._bodyDataSource)
            {
                if (item.PayStructureComponentsDataSource.Count > 0 || item.GeneratePaySilpDeductionsDataSource.Count > 0)
                {
                    if (GetEmployeePayslipValidation(item))
                    {
                        exists = true;
                    }
                }
            }
            return exists;
        }
      
        /// <summary>
        /// Asks the database whether a slip already exists for this employee, month and year. It
        /// passes the view model's menu and transaction ids and returns true when the row may be
        /// saved.
        /// </summary>
        public bool GetEmployeePayslipValidation(GeneratePaySlipBodyData data)
        {
            XElement mainXEle = new XElement("EmployeeInfo", new XAttribute("MenuItemId", _viewModel._menuItemId),
                new XAttribute("TransId", _viewModel._transId),
                new XAttribute("EmployeeId", data.EmployeeName.Id), new XAttribute("Month", _viewModel._generatePaySlipData.Month.Id),
                new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id));
            string xeleRes = new DataConnHelper().GetResultFromDataBase(SPName.VALIDATIONFORGENERATEPAYSLIP.ToString(), mainXEle, TransType.PAYROLLVALIDATIONFORGENERATEDPAYSLIP.ToString());
            if (!string.IsNullOrEmpty(xeleRes))
            {
                // A reply of "0" means no slip exists yet for this employee, month and year, and
                // the row's error mark is cleared.
                if (xeleRes == "0")
                {
                    data.ErrorLabel = "";
                    data.ToolTip = "";
                    return true;
                }
                else
                {
                    // Any other non-empty reply marks the row with "*". The Delete Invalid Rows
                    // menu and the error icon column both key on this mark.
                    data.ErrorLabel = "*";
                    data.ToolTip = "Already Payslip Generated For Employee for this Month and Year";
                    return false;
                }
            }
            else
            {
                // An empty reply is treated as "no duplicate", so the row passes.
                return true;
            }
        }
        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        /// <summary>
        /// The ITransaction members are what the hosting screen calls. Each one hands off to a
        /// private process or helper. Save returns 1 on success and 0 otherwise.
        /// </summary>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        /// <summary>
        /// True only when the save or update and the printing all succeeded.
        /// </summary>
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Refresh and clear leave this control's fields alone and pass the menu data to the
        /// ConfigurationHelper instance.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Returns 1 whatever the dialog outcome.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Returns 1 whatever the dialog outcome.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Opens the statement screen tied to this menu and returns 1.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.MSID_STATEMENT_OF_GENERATEPAYSLIP, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
           return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// The host uses the header date together with the menu's lock days.
        /// </summary>
        public System.DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._generatePaySlipData.Date;
        }

        /// <summary>
        /// Import through the host is not offered. It shows a message and returns 0, and Excel
        /// import goes through the Browse button instead.
        /// </summary>
        public int ImportTransaction()
        {
            int result = 0;
            msh.MessageBox(MessageType.Error, "Work in Progress");
            return result;
        }


        #endregion

        //To Save Transaction
        private int SaveTransactionProcess()
        {
            // The pending id for the branch and user is fetched before save or update so the
            // pending elements can use it.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._generatePaySlipData.Branch.Id);
            int result = 0;
            // editMode picks an insert of new slips or an update of the loaded voucher.
            if (!editMode)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                result = Convert.ToInt32(UpdateMechanism(false));
                if (result > 0)
                {
                    // After an update, the display goes back to the last saved voucher and the
                    // screen is refreshed.
                    SetColorToTheLastVoucherNo();
                    RefreshTransaction();
                }
            }
            // Values are cleared and edit mode dropped only after a successful save or update, so
            // a failed attempt keeps the user's entries.
            if (result > 0)
            {
                ClearingValues();
                editMode = false;
            }
            return result;
        }

        //Save Mehcanism
        private bool SaveMechanism()
        {
            bool result = false;
            string xEleResult = string.Empty;
            // ValidTransaction shows its own messages, so a failed validation simply returns false
            // here.
            if (ValidTransaction())
            {
                // The group voucher is inserted before any slip. If it returns nothing, no slip is
                // written and the save reports failure.
                string voucherNoRes = SaveGroupCheckInVoucher();
                if (!string.IsNullOrEmpty(voucherNoRes))
                {
                    // One insert per body row, each carrying the voucher element, body, header,
                    // tax, set-off and pending parts for that employee.
                    foreach (GeneratePaySlipBodyData data in _viewModel._bodyDataSource)
                    {

                        // Each slip gets its own transaction id, one past the branch's latest. The
                        // lookup runs again on every pass, so each slip takes the id after the one
                        // just inserted. Moving the lookup out of the loop would give every slip
                        // the same id.
                        data.BulkTransId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._generatePaySlipData.Branch.Id) + 1;
                        XElement xele = GetXElementBulkForSave(data);
                        xEleResult = dch.GetResultFromDataBase(SPName.FUSILDATAPROCESS.ToString(), xele, TransType.INSERT.ToString());
                    }

                    // Only the response from the last slip's insert is parsed here. A numeric
                    // reply above zero counts as a saved voucher; any other reply leaves result
                    // false.
                    result = int.TryParse(xEleResult, out voucherNo);
                        if (result && voucherNo > 0)
                        {
                                // The number shown and stored as the last voucher comes from the
                                // group voucher insert, not from the slip inserts.
                                _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, Convert.ToInt32(voucherNoRes));
                                msh.MessageBox(MessageType.Error, "Transaction saved successfully with VoucherNo " + _viewModel._generatePaySlipData.LastVNo);
                                vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, (int)VoucherTransInformation.ClearMode);
                                //update the latestclicked vn in fmdata
                                _fmData.LastVoucherSeries = _voucherSeries;
                                // Storing the group voucher in the menu data makes
                                // SetColorToTheLastVoucherNo show it after later edits.
                                _fmData.LastVoucherNo = Convert.ToInt32(voucherNoRes);
                        }
                        else if (!result)
                        {
                                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                        }
                }
            }
            return result;
        }

        //Update Mechanism
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            string xEleResult = string.Empty;
            // In edit mode validation skips the duplicate, loan and advance checks, so an existing
            // slip can be updated.
            if (ValidTransaction())
            {
                foreach (GeneratePaySlipBodyData data in _viewModel._bodyDataSource)
                {
                    // The edit insertion step runs once for each slip row, before that row's
                    // update is sent.
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.VALIDATIONFORGENERATEPAYSLIP.ToString());
                    XElement xele = GetXElementBulkForSave(data);
                    // Each row is sent as an UPDATE with the voucher element left out, since
                    // GetXElementBulkForSave sees editMode as true.
                    xEleResult = dch.GetResultFromDataBase(SPName.FUSILDATAPROCESS.ToString(), xele, TransType.UPDATE.ToString());
                }
                // An update counts as successful only when the database returns an empty reply for
                // the last row.
                if (string.IsNullOrEmpty(xEleResult))
                {
                    // When printing after an edit, the edited series and number become the current
                    // ones, so PrintMechanism stamps the slips with the voucher being edited.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    // The transaction id is reset so a later save does not reuse the edited
                    // transaction.
                    _viewModel._transId = 0;
                    string updatedVNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Error, "Transaction '" + updatedVNo + "' updated successfully.");
                }
            }
            return result;
        }
        //To Save VoucherData
        private string SaveGroupCheckInVoucher()
        {
            // The group voucher's transaction id is the branch's latest id plus one. It is kept in
            // the view model so the slip elements built afterwards can refer to it.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._generatePaySlipData.Branch.Id) + 1;
            XElement transData = new XElement("Trans");
            // The series is built from the header date and the branch and executive series texts.
            // Branch and Executive must both be non-null here.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_viewModel._menuItemId, _viewModel._generatePaySlipData.Date, _viewModel._generatePaySlipData.Branch.VoucherSeriesText, string.Empty, _viewModel._generatePaySlipData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
            // The group voucher carries the new transaction id and the manual flag, so a manual
            // voucher number reaches the database here.
            XElement advData = ch.GetAdvancedVoucherDataXElement(_viewModel._menuItemId, _voucherSeries, voucherNo, 0, false, _viewModel._transId, _viewModel._generatePaySlipData.ManualVoucher);
            transData.Add(advData);
            XElement transactionEle = transData;
            return dch.GetResultFromDataBase(SPName.FUSILDATAPROCESS.ToString(), transactionEle, TransType.INSERT.ToString());
        }

        //to Update Selected Last Vouher No To Color
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, (int)VoucherTransInformation.ClearMode);
        }
       
        //Creating The XElement For Bulk Save
        private XElement GetXElementBulkForSave(GeneratePaySlipBodyData data)
        {
            // A new Trans element per row, so every slip is sent on its own.
            XElement transData = new XElement("Trans");
            // The transacting user is stamped only on new slips, so an edit keeps the user who
            // first saved the voucher.
            if(!editMode)
            _viewModel._generatePaySlipData.TransactedUser = LoginUserSession._userName;
             // The series is worked out again for every slip from date, branch and executive, and
             // falls back to the series already chosen for the group voucher.
             _viewModel._bodyData.BulkInSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.MSID_GENERATE_PAYSLIP), _viewModel._generatePaySlipData.Date, _viewModel._generatePaySlipData.Branch.VoucherSeriesText, string.Empty, _viewModel._generatePaySlipData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
            XElement bulkData = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.MSID_GENERATE_PAYSLIP), _viewModel._bodyData.BulkInSeries, voucherNo, 0, false, data.BulkTransId, _viewModel._generatePaySlipData.ManualVoucher);
           // Every part is built by the view model from the one row, so parts from different
           // employees never mix in one element.
           XElement HeaderData = _viewModel.GetHeaderDataXElementForGeneratePayslip(data);
            XElement bodyEle = _viewModel.GetRoomCheckInBulkData(data);
            XElement PAYEData = _viewModel.GetPAYEDataXElementRowWise(data);
            XElement pendingData = _viewModel.GetPendingDataXElementPaySlip(PendingType.PAYSLIP, data);
            XElement pendingSetoffDataPayLoan = _viewModel.GetPendingSetoffDataXElementForLoans(data);
            XElement pendingSetoffDataPayAdvance = _viewModel.GetPendingSetoffDataXElementForAdvances(data);
            // In edit mode the voucher element is left out because the voucher row already exists.
            // Only the body, header, tax, set-off and pending parts are resent.
            if(editMode)
            {
                 transData.Add(bodyEle,HeaderData,PAYEData,pendingSetoffDataPayLoan,pendingSetoffDataPayAdvance,pendingData);
            }
            else
            {
                 // For a new slip the voucher element goes first, followed by the same parts in
                 // the same order as in edit mode.
                 transData.Add(bulkData,bodyEle,HeaderData, PAYEData,pendingSetoffDataPayLoan,pendingSetoffDataPayAdvance, pendingData);
            }
           
            return transData;
        }
        //Edit Mechanism
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
        }

        //To decide Edit Mechanism
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                // Only vouchers that pass the cancellation check can be edited. Otherwise a
                // cancelled message is shown.
                if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                }
                else
                {
                    string voucherNoRes = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Error, "Transaction '" + voucherNoRes + "' is Cancelled");
                }
            }
            else
            {
                // An empty series or a zero number reopens the dialog, and this repeats until the
                // input is valid or the dialog is closed.
                EditTransaction();
            }
        }



        //Do EditMechanism through Clicking Edit Button
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string xEleResult = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(xEleResult))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        //TO implement Edit Process
        private string EditProcess(string voucherSeries_Edit,int voucherNo_Edit)
        {
            XElement xEle = new XElement("Voucher", new XElement("VoucherData",
                     new XAttribute("MenuItemId", _fmData.MenuItemId),
                     new XAttribute("VS", voucherSeries_Edit),
                     new XAttribute("VN", voucherNo_Edit)));
            string xEleRes = dch.GetResultFromDataBase(SPName.GETTRANSACTIONDATA.ToString(), xEle, TransType.SELECT.ToString());
            if (!string.IsNullOrEmpty(xEleRes))
            {
                // The old values are cleared before parsing, so a reply that fails to parse still
                // leaves a cleared screen.
                ClearingTheTransactionValues();
                XElement xEle1 = XElement.Parse(xEleRes);
                // Edit mode is set before the view model fills the values, because the fill is
                // told to work in edit mode.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle1, true,editMode);
                dgBody.ItemsSource = null;
                dgBody.ItemsSource = _viewModel._bodyDataSource;
                SetNonEditableFieldsInBody(_viewModel._bodyDataSource,dgBody);
                // Header fields that decide which employees and month a voucher covers are locked
                // while editing, and Get is hidden, so the body cannot be refilled for another
                // selection.
                dpDate.IsEnabled = false;
                comboBranch.IsEnabled=false;
                comboPayLocation.IsEnabled = false;
                comboYear.IsEnabled = false;
                comboMonth.IsEnabled = false;
                comboPayStructure.IsEnabled = false;
                spGetBtn.Visibility = Visibility.Collapsed;
                // The number kept for the update is the one entered in the dialog.
                editedVoucherNo = voucherNo_Edit;
                string editedVNo = tvh.GetEditedVoucherVS(xEle1);
                _viewModel._generatePaySlipData.LastVNo = editedVNo;
                vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, (int)VoucherTransInformation.EditMode);
                string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVNo);
                // The edited series is taken from the voucher string held in the loaded data, not
                // from what the user typed.
                editedVoucherSeries = voucherSeriesAndVoucherNo[0];
                _viewModel.UpdateBodyFooterData();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }
            return xEleRes;
        }
        /// <summary>
        /// Disables every cell of a row whose pending entry the database reports as already
        /// adjusted. Each row with a pending id costs one database call.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<GeneratePaySlipBodyData> _bodyDataSource,DataGrid dgBody)
        {
            int rowIndex=0;
             foreach (GeneratePaySlipBodyData item in _bodyDataSource)
            {
                // Only rows whose pending entry has already been adjusted elsewhere (reply "1")
                // get their cells disabled. Other rows stay editable.
                if(item.BodyPendingId>0)
                {
                    XElement xEle = new XElement("Voucher", new XElement("VoucherData",
                             new XAttribute("PendingId", item.BodyPendingId)));
                    string xEleRes = dch.GetResultFromDataBase(SPName.CHECKPENDINGSADJUST.ToString(), xEle, TransType.CHECKPENDINGSREF.ToString());
                    if (xEleRes.Equals("1"))
                    {
                        // Rows may be virtualized and have no container yet. The grid is laid out
                        // and scrolled to the row before trying again.
                        DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                        if (row == null)
                        {
                            // May be virtualized, bring into view and try again.
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                            row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                        }

                        if (row != null)
                        {
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

                            // The cell presenter may not exist until the row is scrolled into
                            // view, so it is fetched a second time after scrolling.
                            if (presenter == null)
                            {
                                // Bring the row into view - now we can grab the presenter to fetch the cells collection
                                dgBody.ScrollIntoView(rowIndex, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            }

                            if (presenter != null)
                            {
                                // Cells are disabled one by one, since the row itself stays
                                // enabled for selection.
                                int totalInvokedColumns = dgBody.Columns.Count();
                                for (int t = 0; t <= totalInvokedColumns - 1; t++)
                                {
                                    DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(t);
                                    if (cell != null)
                                    {
                                        cell.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                rowIndex++;
            }
        }
        /// <summary>
        /// Depth-first search that returns the first visual descendant of type T, or null if there
        /// is none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
           T child = null;
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        //to Clear The Transactional Values
        private void ClearingTheTransactionValues()
        {
            _viewModel._generatePaySlipData.Month = null;
            ClearingBodyValues();
            ClearingHeaderValues();
            _viewModel.UpdateBodyFooterData();
        }

        //To Clear Header Values
        private void ClearingHeaderValues()
        {
           _viewModel.ClearingTextFields();
            // Focus goes to the month, which is the first field to choose again after a clear.
            comboMonth.Focus();
        }

        //To ClearBody Values
        private void ClearingBodyValues()
        {
           _viewModel.ClearBody();
        }
        
        
        //Print Design Transaction Process
        private void PrintDesignTransactionProcess()
        {
                NewPrintDesignHelper nph = new NewPrintDesignHelper(_fmData.MenuItemId);
                List<PrintingDataObjects> checkList = new List<PrintingDataObjects>();
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Earnings Body",
                    Obj = new PayStructureComponentsData()
                });

                checkList.Add(new PrintingDataObjects
                {
                    Name = "Deductions Body",
                    Obj = new PayStructureComponentsData()
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Leaves Adjustment Body",
                    Obj = new PayrollLeavesAdjustmentsData (new PayrollLeavesAdjustmentViewModel())
                });               
                
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Employer Contribution(Empr)",
                    Obj = new PayStructureComponentsData()
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Employer Contribution(Empl)",
                    Obj = new PayStructureComponentsData()
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Over Time",
                    Obj = new PayStructureComponentsData()
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Leave Details",
                    Obj = new PayStructureComponentsData()
                });
                nph.PrintDesignProcess(new GeneratePaySlipBodyData(_viewModel), checkList,
                    new PayStructureComponentsData(), PrintMode.Existing_Design.ToString());
            
        }

        private bool PrintTransactionProcess()
        {
            bool result = false;
            if (!editMode)
            {
                // Printing a new voucher saves it first. Nothing prints if the save fails.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                   result = PrintMechanism((int)PrintFlag.New);
                }
            }
            else
            {
                // Printing while editing updates first and leaves edit mode before printing.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    result = PrintMechanism((int)PrintFlag.New);
                }
            }
            return result;
        }
        

        /// <summary>
        /// Prints one slip per body row, using a fresh print helper and header copy for each. It
        /// returns the result for the last row, or true when a saved design is used.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            List<PrintOptionsData> printDesign = new List<PrintOptionsData>();
            ObservableCollection<PrintOptionsData> printOpt = new ObservableCollection<PrintOptionsData>();
            int count = 0;
            bool result = false;
            // Voucher series and number are copied to the header before printing so each slip
            // shows them.
            _viewModel._generatePaySlipData.VoucherSeries = _voucherSeries;
            _viewModel._generatePaySlipData.VoucherNo = voucherNo;
            _viewModel._generatePaySlipData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._generatePaySlipData.VoucherSeries, _viewModel._generatePaySlipData.VoucherNo);
            foreach (var item in _viewModel._bodyDataSource)
            {
                // Each slip gets its own header copy, so employee details differ per slip while
                // month and branch stay shared.
                GeneratePaySlipData data = GetHeaderDataForPrinting(item);
                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._enableDateExt = false;
                    // When e-mailing, the attachment is named from employee name, the first three
                    // letters of the month and the year id. The PDF open and owner passwords are
                    // the employee code.
                    ph._emailVoucherNo = item.EmployeeName.Name + "_" + _viewModel._generatePaySlipData.Month.Name.Substring(0, 3) + "_" + _viewModel._generatePaySlipData.Year.Id;
                    ph._ownerPwd = item.EmployeeName.Code;
                    ph._userPwd = item.EmployeeName.Code;
                    ph._toMailId = item.Email;
                }
                List<PrintingDataObjects> checkList = new List<PrintingDataObjects>();
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Earnings Body",
                    ObjList = item.PayStructureComponentsDataSource
                });

                checkList.Add(new PrintingDataObjects
                {
                    Name = "Deductions Body",
                    ObjList = item.GeneratePaySilpDeductionsDataSource
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Leaves Adjustment Body",
                    ObjList = item.LeavesAdjustmentsDataSource
                });

                checkList.Add(new PrintingDataObjects
                {
                    Name = "Employer Contribution(Empr)",
                    ObjList = item.EmplrPayStructureComponentsDataSource
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Employer Contribution(Empl)",
                    ObjList = item.EmpPayStructureComponentsDataSource
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Over Time",
                    ObjList = item._OTPayComponentsDataSource
                });
                checkList.Add(new PrintingDataObjects
                {
                    Name = "Leave Details",
                    ObjList = item._leavesDataSource
                });
                count++;
                // The print design and options are loaded once, for the first slip, and reused for
                // every later slip.
                if (count == 1)
                {
                    printDesign = ph.GetPrintDesign();
                    if (printDesign != null && printDesign.Count > 0)
                    {
                        printOpt = ph.GetPrintOptionsDataSource();
                    }
                }
                // With a saved design each slip prints through it. Otherwise the default print
                // path runs, and result reflects only the last slip.
                if (printDesign.Count > 0)
                {
                    ph.PrintProcessForSelectedDesign(printDesign, printOpt, data,checkList, item, printVariation);
                    result = true;
                    result = true;
                }
                else
                {
                    result = ph.PrintProcess(data, checkList, item, true, printVariation);
                }
                
            }
            // The screen is cleared only after a successful print.
            if(result)
            {
                ClearingTheTransactionValues();
            }
            return result;
        }
        /// <summary>
        /// Save used by printing. Unlike SaveTransactionProcess it does not clear values or reset
        /// edit mode afterwards.
        /// </summary>
        private int TransSaveProcess()
        {
            return Convert.ToInt32(SaveMechanism());
        }
        /// <summary>
        /// Update used by printing. It restores the last voucher display and refreshes the screen
        /// after success.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }
        /// <summary>
        /// Copies header fields and the row's employee, salary, leave, loan and advance figures
        /// into a new header object for printing.
        /// </summary>
        private GeneratePaySlipData GetHeaderDataForPrinting(GeneratePaySlipBodyData data)
        {
            GeneratePaySlipData hData = new GeneratePaySlipData();
            hData.Date = _viewModel._generatePaySlipData.Date;
            hData.Branch = _viewModel._generatePaySlipData.Branch;
            
            hData.PayLocation = _viewModel._generatePaySlipData.PayLocation;
            hData.Month = _viewModel._generatePaySlipData.Month;
            // The printed month label uses the year's Name, while the on-screen label uses the
            // header date's year.
            hData.SelectedMonth = _viewModel._generatePaySlipData.Month.Name + " " + _viewModel._generatePaySlipData.Year.Name;
            hData.TotalNoofDaysInaMonth = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            hData.AdvanceAccount = _viewModel._generatePaySlipData.AdvanceAccount;
            hData.Executive = _viewModel._generatePaySlipData.Executive;
            hData.Remarks = _viewModel._generatePaySlipData.Remarks;
            hData.EmployeeName = data.EmployeeName;
            hData.EmpCode = data.EmpCode;
            hData.Department = data.Department;
            hData.Designation = data.Designation;
            hData.FromDate = data.JoiningDate.ToShortDateString();
            hData.PayStructure = data.PayStructure;
            hData.BankName = data.BankName;
            hData.AccountNo = data.AccountNo;
            hData.Email = data.Email;
            hData.ESINo = data.ESINo;
            hData.PANNo = data.PANNo;
            hData.UAN = data.UAN;
            hData.PFNumber = data.PFNumber;
            hData.NoneedPF = data.NoneedPF;
            hData.NoneedESI = data.NoneedESI;
            // WorkingDays and NoOfDays both print the header's total days, not the row's own
            // working days.
            hData.WorkingDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            hData.NoOfDays = _viewModel._generatePaySlipData.TotalNoofDaysInaMonth;
            hData.MonthWorkingDays = data.MonthWorkingDays;
            hData.GrossSalary = data.GrossSalary;
            hData.Leaves = data.Leaves;
            hData.AdjustedLeaves = data.AdjustedLeaves;
            hData.LOPDays = data.LOPDays;
            hData.PaidDays = data.PaidDays;
            hData.OTHoursPay = data.PayFooterData.OTHoursPay;
            hData.OTHours = data.PayFooterData.OTHours;
            hData.OTAmount = data.PayFooterData.OTAmount;
            hData.Earnings = data.PayFooterData.Earnings;
            hData.NetDeductions = data.DeductionsFooterData.DeductionAmount;
            hData.PerDaySalary = data.PerDaySalary;
            // NetEarnings prints the row's ActualSalary.
            hData.NetEarnings = data.ActualSalary;
            hData.NetSalary = data.NetSalary;
            hData.TotalLoanAmount = data.TotalLoanAmount;
            hData.PaidLoanAmount = data.PaidLoanAmount;
            hData.RemainLoanAmount = data.RemainLoanAmount;
            hData.TotalAdvanceAmount = data.TotalAdvanceAmount;
            hData.PaidAdvanceAmount = data.PaidAdvanceAmount;
            hData.RemainAdvanceAmount = data.RemainAdvanceAmount;
            hData.LoanAmountPerMonth = data.LoanAmountPerMonth;
            hData.AdvanceAmountPerMonth = data.AdvanceAmountPerMonth;
            return hData;
        }
        /// <summary>
        /// Always returns true, whether or not anything was reprinted.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            return true;
        }

        //Reprint Mechanism
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                // Reprint sets the current number so PrintMechanism stamps the reprinted slips
                // with it.
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        //To Do Reprint Mechanism
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xEle = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                string xEleRes = dch.GetResultFromDataBase(SPName.GETTRANSACTIONDATA.ToString(), xEle, TransType.SELECT.ToString());
                if (!string.IsNullOrEmpty(xEleRes))
                {
                    ClearingTheTransactionValues();
                    XElement xEle1 = XElement.Parse(xEleRes);
                    string xVou = tvh.GetEditedVoucherVS(xEle1);
                    // The voucher text is split at the first space, and the part before it is
                    // taken as the series.
                    string[] transTypeVoucherNo = xVou.Split(new char[] { ' ' });
                    _voucherSeries = transTypeVoucherNo[0];
                    // The fill runs in edit mode so the loaded rows match what edit shows.
                    // editMode itself stays unchanged.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle1, true,true);
                    return PrintMechanism((int)PrintFlag.Reprint);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
            return false;
        }

        //Configure Transaction
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }
        /// <summary>
        /// Shows the configuration window for this transaction with the transaction and role fixed.
        /// The two grid tabs are labelled Earnings and Deductions.
        /// </summary>
        public void TransCofigForMultiDataGrid(FusilMenuItemData fmData, UserControl uc,int saveAs)
        {
            TransConfigForMultiDataGrids tcd = new TransConfigForMultiDataGrids();
            // Takes the first configured transaction whose menu id matches, and throws if none
            // matches.
            tcd.hData.Transaction = tcd.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            // The role shown comes from the window's own user list and role combo.
            tcd.hData.UserRole = new ConfigurationHelper().GetUserRoleData(tcd.headerUserslist, tcd.comboUserRole);
            tcd.spTransaction.IsEnabled = false;
            tcd.spUserRole.IsEnabled = false;
            tcd.detailsTabItem.Header = "Earnings";
            tcd.tbDataGrid1.Header = "Deductions";
            // A saveAs of 2 hides the Save As button.
            if (saveAs == 2)
            {
                tcd.btnSaveAs.Visibility = Visibility.Collapsed;
            }
            tcd.btnClear.Visibility = Visibility.Collapsed;
            tcd.dgHeaderConfig.MinHeight = 150;
            tcd.dgBodyConfig.MinHeight = 150;
            tcd.GettingConfigurationValuesOfSelectedTransaction(tcd.hData.Transaction.MenuItemId, tcd.hData.UserRole.Id);
            CustomWindow cw = new CustomWindow(tcd, string.Empty, "Close", "Transaction Configuration");
            cw.Title = "Transaction Configuration";
            cw.Height = 800;
            cw.Width = 1200;
            cw.ShowDialog();
            // The screen is reloaded after saving so the new configuration takes effect.
            if (tcd.saveClicked)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        //To Valied Transaction
        public bool DoBodyTransactionValidation()
        {
            // A row with both employee and pay structure is valid. A row with only one of them
            // fails. A fully empty row is allowed except as the first row. No rows at all gives
            // false.
            bool count = false;
            int rowCount = 0;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    rowCount++;
                    if (rowCount <= _viewModel._bodyDataSource.Count)
                    {
                        // Rows with a null employee are skipped entirely and affect neither
                        // outcome.
                        if (item.EmployeeName != null)
                        {
                            if (item.EmployeeName.Id > 0 && item.PayStructure.Id > 0)
                            {
                                count = true;
                            }
                            else if (item.EmployeeName.Id <= 0 && item.PayStructure.Id > 0)
                            {
                                msh.MessageBox(MessageType.Error, "Employee Should not Empty");
                                return false;
                            }
                            else if (item.EmployeeName.Id > 0 && item.PayStructure.Id <= 0)
                            {
                                msh.MessageBox(MessageType.Error, "PayStructure Should not Empty");
                                return false;
                            }
                            else if (item.EmployeeName.Id <= 0 && item.PayStructure.Id <= 0 && rowCount != 1)
                            {
                                count = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Please enter the required fields in Body or fix the errors in Body");
                                return false;
                            }
                        }
                    }
                }
            }
            return count;
        }
        //Valid Transaction
        private bool ValidTransactionProcess()
        {
            if (!string.IsNullOrEmpty(_viewModel._generatePaySlipData.DateAsString) && _viewModel._generatePaySlipData.Branch != null &&
                  _viewModel._generatePaySlipData.Month != null && _viewModel._generatePaySlipData.Year != null)
            {
                if (_viewModel._generatePaySlipData.Branch.Id > 0 && _viewModel._generatePaySlipData.Month.Id > 0 && _viewModel._generatePaySlipData.Year.Id > 0)
                {
                    bool headerValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (headerValidation)
                    {
                        if (_viewModel.GetValidationForEmployeeJoinDate())
                        {
                            bool bodyValidation = DoBodyTransactionValidation();
                            if (bodyValidation)
                            {
                                // Duplicate, loan and advance checks apply only to new slips.
                                // Edits skip them.
                                if (!editMode)
                                {
                                    if (PayComponentsValidation())
                                    {
                                        if  (ValidationOnLoan())
                                        {
                                            if (ValidationOnAdvance())
                                            {
                                                // When bill adjustments exist, an advance expenses
                                                // account must be chosen.
                                                if (_viewModel._billsAdjustmentsDataSource.Count() > 0)
                                                {
                                                    if (_viewModel._generatePaySlipData.AdvanceAccount != null)
                                                    {
                                                        if (_viewModel._generatePaySlipData.AdvanceAccount.Id > 0)
                                                            return true;
                                                        else 
                                                        {
                                                            msh.MessageBox(MessageType.Error, "please select Adv Expenses Account");
                                                            comboAdvanceAccount.Focus();
                                                            return false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Error, "please select Adv Expenses Account");
                                                        comboAdvanceAccount.Focus();
                                                        return false;
                                                    }
                                                }
                                                else return true;
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Error, "Please Select Advance A/C");
                                                comboAdvAccount.Focus();
                                                return false;
                                            }
                                              
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, "Please Select Loan A/C");
                                            comboContraAccount.Focus();
                                            return false;
                                        }
                                    }
                                }
                               else return true;
                            }
                            else return false;
                         }
                         else
                        {
                            msh.MessageBox(MessageType.Error, "    Given Month and Year are not Sufficient for \n Employee joining Year.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
                        return false;
                    }

                }
                else
                {
                    // Reached when an id is not positive. Messages go in the order branch, year,
                    // month, employee, and if none is zero the method ends with false.
                    if (_viewModel._generatePaySlipData.Branch.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Branch");
                        comboBranch.Focus();
                        return false;
                    }
                    if (_viewModel._generatePaySlipData.Year.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Year");
                        comboYear.Focus();
                        return false;
                    }
                    if (_viewModel._generatePaySlipData.Month.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Month");
                        comboMonth.Focus();
                        return false;

                    }
                    if (_viewModel._generatePaySlipData.EmployeeName.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select EmployeeName");
                        return false;
                    }
                    
                }
            }
            else
            {
                // Reached when the date text is empty or branch, month or year is null. Only
                // branch, month and employee are reported here.
                if (_viewModel._generatePaySlipData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select Branch");
                    comboBranch.Focus();
                    return false;
                }
                if (_viewModel._generatePaySlipData.Month == null || _viewModel._generatePaySlipData.Month.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select Month");
                    comboMonth.Focus();
                    return false;
                    
                }
                if (_viewModel._generatePaySlipData.EmployeeName.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select EmployeeName");
                    return false;
                }
                
            }
            return false;
        }
        //Validation on loan account
        private bool ValidationOnLoan()
        {
           // If any employee has a loan instalment this month, a contra account is required to
           // post it.
           decimal LoanAmountPerMonth = _viewModel._bodyDataSource.Sum(x => x.LoanAmountPerMonth);
           if(LoanAmountPerMonth>decimal.Zero)
           {
               if (_viewModel._generatePaySlipData.ContraAccount != null && _viewModel._generatePaySlipData.ContraAccount.Id > 0)
               {
                   return true;
               }
               else
               {
                   return false;
               }
           }
           else
           {
               return true;
           }
            
        }
        //Validation on Advance Account
        private bool ValidationOnAdvance()
        {
            // If any employee has an advance deduction this month, an advance account is required.
            decimal AdvanceAmountPerMonth = _viewModel._bodyDataSource.Sum(x => x.AdvanceAmountPerMonth);
            if (AdvanceAmountPerMonth > decimal.Zero)
            {
                if (_viewModel._generatePaySlipData.AdvAccount != null && _viewModel._generatePaySlipData.AdvAccount.Id > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }

        }
        /// <summary>
        /// Unlike PayComponentsValidationForGenearatedPaySlips, this stops at the first failing row
        /// and shows a message, and a row with no earnings or deductions fails too.
        /// </summary>
        public bool PayComponentsValidation()
        {
           bool exists = false;

           // Every row needs at least one earning or deduction row and no existing slip for the
           // month. The first failure stops the check with a message.
           foreach (GeneratePaySlipBodyData item in _viewModel._bodyDataSource)
           {
               if (item.PayStructureComponentsDataSource.Count > 0 || item.GeneratePaySilpDeductionsDataSource.Count > 0)
               {
                   if (GetEmployeePayslipValidation(item))
                   {
                       exists = true;
                   }
                   else
                   {
                       msh.MessageBox(MessageType.Error, "Already Pay Slip generated for Some Employees");
                       return false;
                   }
               }
               else
               {
                   msh.MessageBox(MessageType.Error, "Earnings or Deductions should have atleast one row");
                   return false;
               }
           }
           return exists;
        }
        //Cancel Mechanism
        private void CancelMechanism()
        {
            NewEditTransactionWindow cw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            cw.txtVoucherNo.Focus();
            cw.cwin.ShowDialog();
            if (cw.cwin.OKClicked)
            {

                if (cw.VoucherNo > 0 && !string.IsNullOrEmpty(cw.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(cw.VoucherSeries, cw.VoucherNo, _fmData.MenuItemId))
                    {
                        // Cancellation also requires the voucher to pass the delete validation.
                        if (new VoucherDataHelper().VoucherDeleteValidation(cw.VoucherSeries, cw.VoucherNo, _fmData.MenuItemId))
                        {
                            CancelMechanism(cw.VoucherSeries, cw.VoucherNo);
                        }
                        else
                        {
                            string voucherNoRes = vsd.GetVoucherSeriesNoWithCharacter(cw.VoucherSeries, cw.VoucherNo);
                            msh.MessageBox(MessageType.Error, "Transaction '" + voucherNoRes + "' can not be deleted \n because of some of the products were sold.");
                        }
                    }
                    else
                    {
                        string voucherNoRes = vsd.GetVoucherSeriesNoWithCharacter(cw.VoucherSeries, cw.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherNoRes + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        


        //To Decide Cancel Mechanism
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // The reply is compared with the BusinessStatus values. Any other value ends the
                // cancel with no further step.
                int xEleRes = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.FILLTRANSACTIONCANCELLATIONDATA.ToString());
                // A statement-view outcome sends the user back to the cancel dialog.
                if (xEleRes == (int)BusinessStatus.StatementView)
                {
                    CancelMechanism();
                }
                else if (xEleRes == (int)BusinessStatus.Transaction)
                {
                    // The update runs only when a cancellation element can be built for the
                    // voucher.
                    XElement cancelXele = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelXele != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXele, SPName.VOUCHERUPDATIONCANCEL.ToString(), TransType.UPDATE.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        //To clearn the values if Saving is successful
        private void ClearingValues()
        {
            _viewModel._generatePaySlipData.JoinDate = LoginUserSession._defaultDate;
            _viewModel._generatePaySlipData.Date = System.DateTime.Now;
            _viewModel._generatePaySlipData.Month = null;
            _viewModel._generatePaySlipData.AdvanceAccount = new CommonMstData();
            _viewModel._generatePaySlipData.Executive = new CommonMstData();
            _viewModel._generatePaySlipData.Remarks = string.Empty;
            _viewModel._generatePaySlipData.PayStructure = null;
            // After clearing, the pay structure goes back to the one set by screen configuration,
            // if there is one.
            if (_viewModel._generatePaySlipData.PayStructureForConfig != null && _viewModel._generatePaySlipData.PayStructureForConfig.Id > 0)
                _viewModel._generatePaySlipData.PayStructure = _viewModel._generatePaySlipData.PayStructureForConfig;
            _viewModel._billsAdjustmentsDataSource.Clear();

            _viewModel.UpdateBodyFooterData();
        }

        /// <summary>
        /// Every header selection calls this, so rows never outlive the selection that produced
        /// them.
        /// </summary>
        private void ClearingFieldsBeforeFillingEmpDetails()
        {
            _viewModel._bodyDataSource.Clear();
        }
        #region Delete Mechanism

        //Delete
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._generatePaySlipData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
            }
        }
        
        

        //Decide Delete Mechansim
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // A voucher that fails the invoice check shows its linked transactions instead of
                // being deleted.
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int childsCheckRes = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    // Deletion goes ahead only when no pending entry of this voucher has been
                    // acted on. Otherwise the linked transactions are shown.
                    if (childsCheckRes == 0)
                    {
                        int res = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.GETTRANSACTIONDATA.ToString());
                        if (res == (int)BusinessStatus.StatementView)
                        {
                            // A statement-view outcome reopens the delete dialog. Any other
                            // outcome refreshes the screen.
                            DeleteMechanism();
                        }
                        else
                        {
                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        string voucherNoAndSeries = deleteVoucherSeries + " " + deleteVoucherNo.ToString();
                        GetLinkedTransactionWindowUC uc = new GetLinkedTransactionWindowUC(voucherNoAndSeries, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string voucherNoAndSeries = deleteVoucherSeries + " " + deleteVoucherNo.ToString();
                    GetLinkedTransactionWindowUC uc = new GetLinkedTransactionWindowUC(voucherNoAndSeries, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        #endregion

        //View Transaction Process
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                ViewMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
            else 
            {
                 RefreshTransaction();
            }
        }
        //To Decide View Mechanism
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string xEleRes = EditProcess(viewVoucherSeries, viewVoucherNo);
                // The voucher display switches to view mode even when loading failed. The refresh
                // below then resets it.
                vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, (int)VoucherTransInformation.ViewMode);
                if (!string.IsNullOrEmpty(xEleRes))
                {
                    // View reuses the edit loading path, then turns edit mode off so a later save
                    // would be treated as new.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        //Manual Voucher Transaction Process
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }
        //To Implement Manual Voucher Process
        private void ManuVoucherProcess()
        {
            // The manual series is worked out without a previous series, so it depends only on
            // date, branch and executive.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._generatePaySlipData.Date, _viewModel._generatePaySlipData.Branch.VoucherSeriesText, string.Empty, _viewModel._generatePaySlipData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            // The dialog returns the chosen number and series and whether save or print was
            // pressed.
            ManualVoucherNoData voucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._generatePaySlipData.VoucherNo);
            if (voucherData.saveClicked || voucherData.printClicked)
            {
                _viewModel._generatePaySlipData.VoucherNo = voucherData.VoucherNo;
                voucherNo = _viewModel._generatePaySlipData.VoucherNo;
                _voucherSeries = voucherData.VoucherSeries;
                _viewModel._generatePaySlipData.VoucherSeries = voucherData.VoucherSeries;
                // The manual flag is set only for a positive number. It is reset below whatever
                // happens, so the next normal save is not marked manual.
                if (voucherNo > 0)
                {
                    _viewModel._generatePaySlipData.ManualVoucher = (int)FusilBooleanType.True;
                    if (voucherData.saveClicked)
                    {
                        // Saves or prints through the public members, so the normal validation and
                        // clearing steps run.
                        int saveRes = SaveTransaction();
                    }
                    else if (voucherData.printClicked)
                    {
                        bool printRes = PrintTransaction();
                    }
                }
            }
            _viewModel._generatePaySlipData.ManualVoucher = (int)FusilBooleanType.False;
            voucherNo = 0;
            editMode = false;
        }
        private void btnLA_Click(object sender, RoutedEventArgs e)
        {
            GetLeaveDetails(sender);
        }
        private void GetLeaveDetails(object sender)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    // Leave details need an employee on the row and a chosen month and year.
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0 && _viewModel._generatePaySlipData.Month.Id > 0 && _viewModel._generatePaySlipData.Year.Id > 0)
                    {
                        LeaveDetailsUC uc = new LeaveDetailsUC(_bodyData);
                        CustomWindow cw = new CustomWindow(uc, "Ok", "Close", "Leaves Details");
                        cw.Width = 700;
                        cw.Height = 300;
                        cw.ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Only constructs EarningsUC for the row when it has an employee. This handler does
        /// nothing further with it.
        /// </summary>
        private void btnEarnings_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0  )
                    {
                        EarningsUC uc = new EarningsUC(_bodyData);
                    }
                }
            }
        }
        /// <summary>
        /// Merges ad hoc amounts per pay component into the row. PayComponentId, Earnings and
        /// Deductions must all be present and numeric, or conversion throws. For example, earnings
        /// 500 on a component already at 10000 gives 10500.
        /// </summary>
        private void GetAdhocEarningsAndDeductions(GeneratePaySlipBodyData _bodyData)
        {
            XElement xEle = new XElement("AdhocEarnings");
         XElement   tmrAdhocData = new XElement("AdhocEarningsData", new XAttribute("EmployeeId", _bodyData.EmployeeName.Id),
                new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id),
                new XAttribute("Month",_viewModel._generatePaySlipData.Month),
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MSID_ADHOC_EARNINGS_AND_DEDUCTIONS)));
         xEle.Add(tmrAdhocData);
         // An empty reply leaves the row unchanged.
         string xEleRes = dch.GetResultFromDataBase(SPName.FUSILDATAPROCESS.ToString(), xEle, TransType.ADHOCEARNINGSANDDEDUCTIONS.ToString());
         if (!string.IsNullOrEmpty(xEleRes))
         {
             XElement xEle1 =XElement.Parse(xEleRes);
             if (xEle1 != null && xEle1.HasElements)
             {
                 foreach (var item in xEle1.Elements())
                 {
                     long payComponentid = Convert.ToInt64(item.Attribute("PayComponentId").Value);
                     decimal earnings = Convert.ToDecimal(item.Attribute("Earnings").Value);
                     decimal deductions = Convert.ToDecimal(item.Attribute("Deductions").Value);
                     // A row with both earnings and deductions is applied as earnings only.
                     if (earnings > decimal.Zero)
                     {
                         List<PayStructureComponentsData> payStrucData = _bodyData.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(payComponentid)).ToList();
                         if (payStrucData != null)
                         {
                             if (payStrucData.Count > 0)
                             {
                                 // The Select has side effects. ToList forces it to run, adding
                                 // the ad hoc amount to every matching earning row.
                                 payStrucData.Select(x => x.Earnings = x.Earnings + earnings).ToList();
                             }
                             else
                             {
                                 // If no earning row exists for the component, a new one is added
                                 // carrying only the ad hoc amount.
                                 PayStructureComponentsData pscd = new PayStructureComponentsData();
                                 pscd.PayComponent = lh.GetCommonMstData(payComponentid);
                                 pscd.Earnings = earnings;
                                 _bodyData.PayStructureComponentsDataSource.Add(pscd);
                             }
                         }
                     }
                     else if (deductions > decimal.Zero)
                     {
                         // Deductions follow the same rule: they are added to every row with the
                         // component, or a new row is added.
                         List<PayStructureComponentsData> payStrucData = _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(payComponentid)).ToList();
                         if (payStrucData != null)
                         {
                             if (payStrucData.Count > 0)
                             {
                                 payStrucData.Select(x => x.DeductionAmount = x.DeductionAmount + deductions).ToList();
                             }
                             else
                             {
                                 PayStructureComponentsData pscd = new PayStructureComponentsData();
                                 pscd.DeductionPayComponent = lh.GetCommonMstData(payComponentid);
                                 pscd.DeductionAmount = deductions;
                                 _bodyData.GeneratePaySilpDeductionsDataSource.Add(pscd);
                             }
                         }
                     }
                 }
             }
         }
            
        }
        /// <summary>
        /// Only constructs DeductionsUC for a row with an employee.
        /// </summary>
        private void btnDeductions_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0)
                    {
                        DeductionsUC uc = new DeductionsUC(_bodyData);
                    }
                }
            }
        }

        /// <summary>
        /// The Browse button shows only while import is ticked.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            btnBrowse.Visibility = Visibility.Visible;
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            btnBrowse.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the sample import file from svDataGrid under the given title.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile genSF = new GenerateSampleFile();
            genSF.GenerateMastersSampleFileForRetailERPOpneningStock(svDataGrid, "Employee LOPDays Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Import fills existing rows only, so employees must be loaded with Get first.
            if (_viewModel._bodyDataSource.Count > 0)
            {
                ImportFromExcelProcess();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Get Employees In the Body");
            }

        }

        //ImportFromExcel
        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty path from the dialog, for example after cancelling, does nothing.
                string path = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(path))
                {
                    //Create COM Objects. Create a COM object for everything that is referenced
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook xlWorkbook = xlApp.Workbooks.Open(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                                                Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in xlWorkbook.Worksheets)
                    {
                        // Only a sheet named after the body grid is read. The workbook is closed
                        // and Excel quit only when such a sheet is found.
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            // The sheet is fetched again by name. Its used range is what the body
                            // is filled from.
                            Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = xlWorkbook.Sheets[dgBody.Name.ToString()] as Microsoft.Office.Interop.Excel.Worksheet;
                            Range range = xlWorksheet.UsedRange;
                            FillingValuesToBody(range);
                            xlWorkbook.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            xlApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        //Filling Values To Body
        private void FillingValuesToBody(Range range)
        {
            //Get index of the column 
            int empIndex = ih.GetColumnIndex(range, "Employee");//C
            int locId = ih.GetColumnIndex(range, "LOP Days");//H
            List<GeneratePaySlipBodyData> checkList = _viewModel._bodyDataSource.ToList();
            //Setting Values For Rows
            for (int r = 2; r <= range.Rows.Count; r++)
            {
                // Each sheet row is matched to a body row by employee. Unmatched sheet rows change
                // nothing.
                _viewModel._bodyData.EmployeeName = ih.GetCommonMstDataWithColumnIndexChecking(range, r, empIndex, _viewModel.EmployeeList);
                foreach (var item in checkList)
                {
                    // Every body row for that employee is updated, so duplicate employee rows all
                    // get the same LOP days.
                    List<GeneratePaySlipBodyData> fillingCheckList = checkList.Where(x => x.EmployeeName.Id.Equals(_viewModel._bodyData.EmployeeName.Id)).ToList();
                    if (fillingCheckList != null && fillingCheckList.Count > 0)
                    {
                        foreach (var filledList in fillingCheckList)
                        {
                            foreach (var loanItem in filledList._loansDataSource)
                            {
                                if (loanItem.MstId.Equals(_viewModel._bodyData.EmployeeName.Id))
                                {
                                    filledList.LoanAmountPerMonth = loanItem.LoanAmountPerMonth;
                                }
                            }
                            foreach (var advItem in filledList._adavancessDataSource)
                            {
                                if (advItem.MstId.Equals(_viewModel._bodyData.EmployeeName.Id))
                                {
                                    filledList.AdvanceAmountPerMonth = advItem.AdvanceAmountPerMonth;
                                }
                            }
                            // LOP days come from the "LOP Days" column. Loan and advance
                            // instalments are re-read from the row's own lists for the same
                            // employee.
                            filledList.LOPDays = ih.GetDecimalValueWithColumnIndexChecking(range, r, locId);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Only constructs EmpEarningsUC for a row with an employee.
        /// </summary>
        private void btnEmpEarnings_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0)
                    {
                        EmpEarningsUC uc = new EmpEarningsUC(_bodyData);
                    }
                }
            }
        }

        /// <summary>
        /// Only constructs EmplrEarningsUC for a row with an employee.
        /// </summary>
        private void btnEmplrEarnings_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0)
                    {
                        EmplrEarningsUC uc = new EmplrEarningsUC(_bodyData);
                    }
                }
            }
        }

        private void btnOT_Click(object sender, RoutedEventArgs e)
        {
            OTButtonClickProcess(sender);
        }

        //Over time details of the selected employee
        private void OTButtonClickProcess(object sender)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                if (btn.DataContext is GeneratePaySlipBodyData)
                {
                    GeneratePaySlipBodyData _bodyData = btn.DataContext as GeneratePaySlipBodyData;
                    // Overtime needs both an employee and a pay structure on the row.
                    if (_bodyData != null && _bodyData.EmployeeName != null && _bodyData.EmployeeName.Id > 0 && _bodyData.PayStructure != null && _bodyData.PayStructure.Id > 0)
                    {
                        // The window gets editMode, and when the row has no overtime data it
                        // starts with its own component list.
                        OTComponentsUC uc = new OTComponentsUC(_bodyData, editMode);
                        CustomWindow cw = new CustomWindow(uc, "Ok", "Close", "Over Time");
                        cw.Width = 600;
                        cw.Height = 400;
                        if (_bodyData._OTPayComponentsDataSource.Count > 0)
                        {
                            if (editMode)
                            {
                                foreach (PayStructureComponentsData data in _bodyData._OTPayComponentsDataSource)
                                {
                                    // In edit mode, saved overtime values are copied into the
                                    // window's own component list, matched by component. Otherwise
                                    // the stored list itself is handed to the window.
                                    foreach (PayStructureComponentsData otItem in uc.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id == data.PayComponent.Id).ToList())
                                    {
                                        otItem.IsOverTimeAttendance = data.IsOverTimeAttendance;
                                        otItem.OTHours = data.OTHours;
                                        otItem.OTHoursPay = data.OTHoursPay;
                                        otItem.OTAmount = data.OTAmount;
                                    }
                                }
                            }
                            else
                            {
                                uc.PayStructureComponentsDataSource = _bodyData._OTPayComponentsDataSource;
                            }
                            uc.dgOTPayComponents.ItemsSource = uc.PayStructureComponentsDataSource;
                            // The row's overtime footer is synced from the window before it opens,
                            // so shown totals match the loaded values.
                            UpdateFooterInOTWindow(uc, _bodyData);
                        }
                        cw.ShowDialog();
                        // Changes from the overtime window reach the row only when OK is pressed.
                        if (cw.OKClicked)
                        {
                            // The window's list becomes the row's overtime list, so later openings
                            // start from these values.
                            _bodyData._OTPayComponentsDataSource = uc.PayStructureComponentsDataSource;
                            UpdateFooterInOTWindow(uc, _bodyData);
                            List<PayStructureComponentsData> otComponents = _bodyData._OTPayComponentsDataSource.ToList();
                            foreach (PayStructureComponentsData data in otComponents)
                            {
                                // Hours and rate are copied onto every earning and deduction with
                                // the same component id. Only rows flagged for overtime attendance
                                // are repriced below.
                                foreach (PayStructureComponentsData earningItem in _bodyData.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(data.PayComponent.Id)).ToList())
                                {
                                    earningItem.OTHoursPay = data.OTHoursPay;
                                    earningItem.OTHours = data.OTHours;
                                }
                                foreach (PayStructureComponentsData deductionItem in _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(data.PayComponent.Id)).ToList())
                                {
                                    deductionItem.OTHoursPay = data.OTHoursPay;
                                    deductionItem.OTHours = data.OTHours;
                                }
                            }
                            foreach (PayStructureComponentsData earningItem in _bodyData.PayStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).ToList())
                            {
                                // Overtime components are repriced as hours times rate, for
                                // example 8 hours at 150 gives 1200.
                                earningItem.Earnings = earningItem.OTHours * earningItem.OTHoursPay;
                            }
                            foreach (PayStructureComponentsData deductionItem in _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).ToList())
                            {
                                deductionItem.DeductionAmount = deductionItem.OTHours * deductionItem.OTHoursPay;
                            }
                            // Footers are recalculated before net salary so the row's totals
                            // include the repriced components.
                            _viewModel.UpdateFooterData(_bodyData);
                            _viewModel.UpdateFooterDataForDeductions(_bodyData);
                            // Net salary is earnings minus deductions minus this month's loan and
                            // advance. For example, 30000 - 4000 - 2000 - 1000 gives 23000.
                            decimal netEarnings = _bodyData.PayStructureComponentsDataSource.Sum(x => x.Earnings) - _bodyData.GeneratePaySilpDeductionsDataSource.Sum(x => x.DeductionAmount);
                            decimal loansAndAdvances = _bodyData.LoanAmountPerMonth + _bodyData.AdvanceAmountPerMonth;
                            _bodyData.NetSalary = netEarnings - loansAndAdvances;
                            // CTC is gross plus employer and employee contribution totals.
                            _bodyData.CTC = _bodyData.GrossSalary + _bodyData.EmplrTEarnings + _bodyData.EmpTEarnings;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Employee and Pay Structure");
                    }
                }
            }
        }

        /// <summary>
        /// Recalculates the window's footer, then copies its overtime hours, rate and amount to the
        /// row's pay footer. It runs both before the window opens and after OK.
        /// </summary>
        private void UpdateFooterInOTWindow(OTComponentsUC uc, GeneratePaySlipBodyData bodyData)
        {
            uc.UpdateFooterData();
            bodyData.PayFooterData.OTHours = uc.PayFooterData.OTHours;
            bodyData.PayFooterData.OTHoursPay = uc.PayFooterData.OTHoursPay;
            bodyData.PayFooterData.OTAmount = uc.PayFooterData.OTAmount;
        }
        
    }
}
