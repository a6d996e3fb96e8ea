/*
 * Generates an employee pay slip in a WPF user control. The main constructors create helper
 * objects and a view model keyed by the menu item id. They bind the header, voucher display,
 * earnings, deduction and employer/employee grids to that view model's collections, then subscribe
 * to the selection events. The constructor that takes employee, pay structure, year and month then
 * preselects those values and locks the header for preview. On load, the control shows the last
 * voucher number, focuses the branch combo and checks whether a report opened the screen to view
 * or reprint a voucher. The configuration constructor only tags labels with master type ids.
 */
using DevExpress.Xpf.Editors;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class GeneratePaySlipUC : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Supplies the menu item id to the view model and the last voucher series and number for
        /// display, and is handed to ReportHelper on load.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData = null;
        GeneratePaySlipViewModel _viewModel;
        private int voucherNo;
        private string _voucherSeries = string.Empty;
        private PrivoLia.TrailVersionHelper tvh;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        bool editMode = false;
        private TalleTor.Helpers.ListHelper lh;
        private int editedVoucherNo;
        private string editedVoucherSeries = string.Empty;
        private GarlaRex.MSGHelper msh;
        private TalleTor.Helpers.DataConnHelper dch;
        bool sendSMS = false;
        bool sendEmail = false;
        private GarlaRex.VoucherSeriesNoDisplayHelper vsd;
        /// <summary>
        /// Set to true only when AssignEmployeeData finds every requested selection and locks the
        /// header.
        /// </summary>
        bool isPreview = false;
        private Dictionary<string, string> userRequiredBodyDict;
        private List<int> AdvanceAccountsGroup;
        bool atEditMode = false;

        public GeneratePaySlipUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // Must follow InitializeComponent, because it binds named elements. Must also follow
            // the _fmData assignment, because it reads _fmData.MenuItemId and the last voucher
            // values.
            PrepareConstructorObjects();
        }

        public GeneratePaySlipUC(TalleTor.Constants.LandevelMenuItemData fmData, long employee, long payStructure, int year, int month)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
            // Runs after PrepareConstructorObjects because it reads the view model's branch, pay
            // location, year, month, employee and pay structure lists.
            AssignEmployeeData(fmData, employee, payStructure, year, month);
        }

        /// <summary>
        /// Selections are nested, so each level proceeds only if the one above succeeded. Branch
        /// and pay location always take the first list entry, while year, month, employee and pay
        /// structure are matched by Id. A missing year or month is simply left unset and does not
        /// stop the rest. For example, a month with no matching Id still lets the employee lookup
        /// run.
        /// </summary>
        private void AssignEmployeeData(TalleTor.Constants.LandevelMenuItemData fmData, long employee, long payStructure, int year, int month)
        {
            if (_viewModel.BranchList.Count > 0)
            {
                _viewModel._generatePaySlipData.Branch = _viewModel.BranchList[0];
                comboBranch.SelectedItem = _viewModel.BranchList[0];

                if (_viewModel.PayLocationList.Count > 0)
                {
                    _viewModel._generatePaySlipData.PayLocation = _viewModel.PayLocationList[0];
                    comboPayLocation.SelectedItem = _viewModel.PayLocationList[0];
                    // Where plus ToList yields an empty list rather than null when nothing
                    // matches, so the Count test decides whether a value is assigned.
                    var yearData = _viewModel.YearsList.Where(x => x.Id.Equals(year)).ToList();
                    if (yearData != null && yearData.Count > 0)
                    {
                        _viewModel._generatePaySlipData.Year = yearData[0];
                        comboYear.SelectedItem = yearData[0];
                    }

                    var monthData = _viewModel.MonthsList.Where(x => x.Id.Equals(month)).ToList();
                    if (monthData != null && monthData.Count > 0)
                    {
                        _viewModel._generatePaySlipData.Month = monthData[0];
                        comboMonth.SelectedItem = monthData[0];
                    }

                    var emplData = _viewModel.EmployeeList.Where(x => x.Id.Equals(employee)).ToList();
                    if (emplData != null && emplData.Count > 0)
                    {
                        _viewModel._generatePaySlipData.EmployeeName = emplData[0];
                        comboEmployeeName.SelectedItem = emplData[0];
                        // If the employee matches but the pay structure does not, the body is not
                        // filled and the header combos stay enabled.
                        var payStructureData = _viewModel.PayStructureList.Where(x => x.Id.Equals(payStructure)).ToList();
                        if (payStructureData != null && payStructureData.Count > 0)
                        {
                            _viewModel._generatePaySlipData.PayStructure = payStructureData[0];
                            comboPayStructure.SelectedItem = payStructureData[0];

                            // Called only after both the employee and the pay structure are set on
                            // the header data.
                            EmployeeBodyFilling();

                            // Disabling every header combo and hiding Get keeps the preselected
                            // pay slip from being changed or fetched again.
                            isPreview = true;
                            comboBranch.IsEnabled = false;
                            comboPayLocation.IsEnabled = false;
                            comboYear.IsEnabled = false;
                            comboMonth.IsEnabled = false;
                            comboEmployeeName.IsEnabled = false;
                            comboEmployeeCode.IsEnabled = false;
                            comboPayStructure.IsEnabled = false;
                            btnGet.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Skips PrepareConstructorObjects, so _viewModel and the helpers stay null and the Loaded
        /// handler is never attached. Only the labels get their type ids.
        /// </summary>
        public GeneratePaySlipUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }


        private void GeneratePaySlipUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows LastVNo, which PrepareConstructorObjects built from the menu item's last
            // series and number.
            vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, 0);
            comboBranch.Focus();

            ScreenLoadingFromReport();
        }

        /// <summary>
        /// Acts only when the report helper returns at least three entries. The first entry is
        /// passed as a string, the second is converted to int (Convert.ToInt32 throws on
        /// non-numeric text), and the third selects View or Print. Any other mode text does
        /// nothing.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            GarlaRex.Helpers.ReportHelper rh = new GarlaRex.Helpers.ReportHelper();
            List<string> lstLoad = rh.ScreenLoadingFromReport(_fmData);
            if (lstLoad != null && lstLoad.Count > 2)
            {
                if (lstLoad[2] == "View")
                {
                    ViewMechanism(lstLoad[0], Convert.ToInt32(lstLoad[1]));
                    // Runs after the voucher is shown, so the save and edit controls are hidden
                    // for the loaded view.
                    rh.HideSaveAndEditTransactionOnView(this);

                }
                else if (lstLoad[2] == "Print")
                {
                    ReprintMechanism(lstLoad[0], Convert.ToInt32(lstLoad[1]));
                }
            }
        }

        #region Constructor

        private void PrepareConstructorObjects()
        {
            tvh = new PrivoLia.TrailVersionHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            lh = new TalleTor.Helpers.ListHelper();
            msh = new GarlaRex.MSGHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            vsd = new GarlaRex.VoucherSeriesNoDisplayHelper();
            // Throws a NullReferenceException if _fmData is null, since MenuItemId is read here.
            _viewModel = new PrivoLia.GeneratePaySlipViewModel(_fmData.MenuItemId);
            AdvanceAccountsGroup = new List<int>();
            userRequiredBodyDict = new Dictionary<string, string>();

            // The header and voucher display share the same _generatePaySlipData instance. The
            // same footer source feeds dgFooter, dgEmplrFooter and dgEmpFooter, so they show
            // identical rows.
            wpHeader.DataContext = _viewModel._generatePaySlipData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpVoucherDisplay.DataContext = _viewModel._generatePaySlipData;
            dgBody.ItemsSource = _viewModel._payStructureComponentsDataSource;
            dgBody1.ItemsSource = _viewModel._generatePaySilpDeductionsDataSource;
            dgDeductionFooter.ItemsSource = _viewModel._generatePaySilpDeductionsfooterDataSource;
            dgBody.LoadingRow += dgEarningPayComponents_LoadingRow;
            dgBody1.LoadingRow += dgDeductionPayComponents_LoadingRow;

            //Employer Earnings Details
            dgBody2.ItemsSource = _viewModel._emplrPayStructureComponentsDataSource;
            dgBody3.ItemsSource = _viewModel._empPayStructureComponentsDataSource;
            dgEmplrFooter.ItemsSource = _viewModel._footerDataSource;
            dgEmpFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody2.LoadingRow += dgEmplrEarning_LoadingRow;
            dgBody3.LoadingRow += dgEmpEarning_LoadingRow;
            // The order matters. Advance accounts and combo sources load before screen
            // configuration, and ApplyDefaultValue then copies whatever PayStructure holds after
            // configuration.
            GetAdvanceAccounts();
            ApplyingComboBoxesItemssource();
            ApplyingScreenConfiguration();

            ApplyDefaultValue();

            // Must be set before the Loaded handler passes it to VoucherSeriesDisplay.
            _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Replaces the month list that AssignEmployeeData later searches by Id.
            _viewModel.MonthsList = MonthsList();
            comboMonth.ItemsSource = _viewModel.MonthsList;
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // The handlers are subscribed only after the sources and defaults are in place, so the
            // setup above runs without them. Later selections, including those AssignEmployeeData
            // makes, do raise them.
            comboMonth.SelectionChanged += comboMonth_SelectionChanged;
            comboPayLocation.SelectionChanged += comboPayLocation_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboEmployeeName.SelectionChanged += comboEmployeeName_SelectionChanged;
            comboEmployeeName.PreviewKeyDown += comboEmployeeName_PreviewKeyDown;
            comboEmployeeName.PreviewTextInput += comboEmployeeName_PreviewTextInput;
            comboEmployeeCode.SelectionChanged += comboEmployeeCode_SelectionChanged;
            comboEmployeeCode.PreviewKeyDown += comboEmployeeCode_PreviewKeyDown;
            comboEmployeeCode.PreviewTextInput += comboEmployeeCode_PreviewTextInput;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            comboYear.SelectionChanged += comboYear_SelectionChanged;

            wpVoucherDisplay.DataContext = _viewModel._generatePaySlipData;
            GotFocusForTextFields();
            // The load logic is attached only here, so it runs only for the constructors that call
            // PrepareConstructorObjects.
            this.Loaded += GeneratePaySlipUC_Loaded;


        }

        private void ApplyDefaultValue()
        {
            // Copies the reference, so PayStructureForConfig holds whatever PayStructure held at
            // this point in the setup.
            _viewModel._generatePaySlipData.PayStructureForConfig = _viewModel._generatePaySlipData.PayStructure;
        }

        private void comboYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A year change recomputes the days through GetDays.
            GetDays();
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // The cast and Convert.ToInt32 both give the enum's underlying int value.
            lblBranch.TypeId = (int)MstTypeId.Branch;
            lblEmployeeName.TypeId = Convert.ToInt32(MstTypeId.EmployeeName);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblAdvanceAccount.TypeId = Convert.ToInt32(MstTypeId.AdvanceAccount);
            lblPayLocation.TypeId = Convert.ToInt32(MstTypeId.PayLocation);
            lblPayStructure.TypeId = Convert.ToInt32(MstTypeId.PayStructure);
            lblRoundoffType.TypeId = (int)MstTypeId.RoundOffType;
            lblContraAccount.TypeId = 6;
            lblAdvAccount.TypeId = 6;

        }

        # endregion
    }
}
