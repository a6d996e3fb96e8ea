/*
 * A WPF user control implementing ITransaction that collects student fees by fee component.
 * Choosing branch, student, class, section and academic year in the header loads fee components
 * into the view model's body collection. Payments entered there go as XML to the
 * LandevelGLPCPL_EducationTrans procedure as one insert, one per paid row, one per product type,
 * or one per group of rows imported from Excel. Edit, view and reprint load a stored voucher
 * through shared fill steps, and editMode, voucherNo, _voucherSeries and the edited-voucher fields
 * carry its identity into update and print. The body grid is kept ending in one blank entry row
 * that several paths add, skip or remove.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using ValdaVio;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.EducationManagement.Transactions
{
    public partial class FeeCollectionBySubjectWiseUC : UserControl, ITransaction
    {
        /// <summary>
        /// Menu data for this screen. It supplies MenuItemId, LockDays and the last voucher series
        /// and number, and each successful insert writes the new series and number back into it so
        /// SetColorToTheLastVoucherNo and a reloaded screen can show them. Only the menu-data
        /// constructor sets it.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the header object, the body and summary collections and the master lists.
        /// Validation, XML building, printing and clearing all read and write this one instance, so
        /// the grids stay in step with it only while their ItemsSource points at its current
        /// collections.
        /// </summary>
        EducationManagementViewModel _viewModel;
        /// <summary>
        /// Voucher number shared by save and print. Each insert parses its result into it, manual
        /// voucher and reprint set it directly, and PrintMechanism copies it into the print header.
        /// A failed TryParse leaves it at 0.
        /// </summary>
        int voucherNo = 0;
        /// <summary>
        /// Voucher series shared by save and print. Each XML builder recomputes it and passes the
        /// old value back in. Reprint and manual voucher overwrite it, and DoReprintMechanism
        /// resets it to the menu's last series after printing.
        /// </summary>
        string _voucherSeries = string.Empty;
        /// <summary>
        /// Number of the voucher loaded for editing. It goes into the voucher element and the
        /// update message, and UpdateMechanism copies it into voucherNo when the update is followed
        /// by a print.
        /// </summary>
        int editedVoucherNo = 0;
        /// <summary>
        /// Series part of the loaded voucher's display string. EditProcess sets it, and only
        /// UpdateMechanism in print mode reads it.
        /// </summary>
        string editedVoucherSeries;
        TrailVersionHelper tvh;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Body configuration map. It is passed by reference to ApplyingAdvancedBodyConfiguration,
        /// so that helper can replace the instance.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// True while a stored voucher is loaded for editing. It chooses update over insert, drops
        /// the voucher element from the saved XML and forces a single combined print. EditProcess
        /// sets it; a successful save, an update with print, view, manual voucher and switching to
        /// import clear it.
        /// </summary>
        bool editMode = false;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsd;
        /// <summary>
        /// Switches read in ApplyingScreenConfiguration. sendSMS triggers SMSHelper after a
        /// single-voucher insert or an update, and sendEmail fills the email fields of each print
        /// helper. Both stay false when the configuration lacks the attributes.
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;

        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Constructor for the working screen. fmData must not be null, since
        /// PrepareConstructorObjects reads its MenuItemId at once to build the view model and load
        /// the configuration.
        /// </summary>
        public FeeCollectionBySubjectWiseUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Sets only the label type ids. The flag is not read, and no helpers, view model, bindings
        /// or Loaded handler are created for this instance.
        /// </summary>
        public FeeCollectionBySubjectWiseUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Runs once the control is loaded. The last voucher is shown first so that a report-driven
        /// edit or view, which sets its own display, can replace it; focus then goes to the branch
        /// combo.
        /// </summary>
        private void FeeCollectionBySubjectWiseUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ScreenLoadingFromReport();
            comboBranch.Focus();
        }

        /// <summary>
        /// Opens this screen on a voucher named by a report. Each action reuses the mechanism the
        /// toolbar command uses, and an unrecognised action string leaves the screen as a new
        /// entry.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> screenLoadingList = new ReportHelper().ScreenLoadingFromReport(_fmData);
            // The list holds series, number and action in that order. Fewer than three entries
            // means the screen opens normally.
            if (screenLoadingList != null && screenLoadingList.Count > 2)
            {
                if (screenLoadingList[2] == "Edit")
                {
                    // The number arrives as text and is converted. A non-numeric value throws
                    // here.
                    DoEditMechanism(screenLoadingList[0], Convert.ToInt32(screenLoadingList[1]));
                }
                else if (screenLoadingList[2] == "View")
                {
                    // View loads the voucher through EditProcess, then asks ReportHelper to hide
                    // the save and edit commands on this control.
                    ViewMechanism(screenLoadingList[0], Convert.ToInt32(screenLoadingList[1]));
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (screenLoadingList[2] == "Print")
                {
                    DoReprintMechanism(screenLoadingList[0], Convert.ToInt32(screenLoadingList[1]));
                }
                else if (screenLoadingList[2] == "Delete")
                {
                    // Delete goes straight to the deletion process with the given series and
                    // number; the dialog opens only when one of them is missing.
                    DeleteMechanism(screenLoadingList[0], Convert.ToInt32(screenLoadingList[1]));
                }
            }
        }

        /// <summary>
        /// Builds helpers, the view model and the bindings in dependency order. Helpers come first
        /// because ApplyingComboBoxesItemssource and the configuration use them, bindings come
        /// before ApplyingScreenConfiguration because it reads header panel visibility and
        /// reconfigures dgBody and dgFooter, and the Loaded handler comes last.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            lh = new ListHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            // Fills the ih field declared further down. FillingValuesToBody uses this instance,
            // while ImportFromExcelProcess creates its own local one.
            ih = new ImportHelper();
            msh = new MSGHelper();
            _viewModel = new EducationManagementViewModel(_fmData.MenuItemId);

            ApplyingComboBoxesItemssource();
            // The header panel and the voucher display panel bind to the same header object, so a
            // value set on it in code shows in both.
            wpHeader.DataContext = _viewModel._headerData;
            // The grids bind to the collection instances that exist now. Clearing or adding rows
            // shows at once, but replacing a collection, as FillingValuesToBody does, needs
            // ItemsSource set again.
            dgBody.ItemsSource = _viewModel._feeCollectionBodyDataSource;
            dgFooter.ItemsSource = _viewModel._feeCollectionSummaryDataSource;
            // Row numbering and the new-row logic are attached in code. RowEditEnding appends the
            // blank entry row when allowed and refreshes the summary.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<System.Windows.Controls.DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Shows the last saved voucher from the menu data before anything is entered.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Selecting a branch reloads the student list, selecting a student fills class,
            // section and personal data, and leaving the admission number field looks the student
            // up.
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboStudent.SelectionChanged += new SelectionChangedEventHandler(comboStudent_SelectionChanged);
            txtAdmissionNo.LostFocus += new System.Windows.RoutedEventHandler(txtAdmissionNo_LostFocus);
            ApplyingScreenConfiguration();
            // Loaded fires after this setup, so the display and report-driven actions see the
            // finished configuration.
            Loaded += new System.Windows.RoutedEventHandler(FeeCollectionBySubjectWiseUC_Loaded);
        }

        /// <summary>
        /// Fetches several master types in one request by listing their type ids in an XML element,
        /// then splits the combined result into per-type lists by TypeId. Combos bind to the list
        /// objects themselves, so a list later replaced on the view model must be rebound, as
        /// GetBranchWiseStudents does for students.
        /// </summary>
        private void ApplyingComboBoxesItemssource()
        {
            List<PrivoLia.CommonMstData> masterList = new List<PrivoLia.CommonMstData>();
            XElement comboXEle = new XElement(
                                    new XElement("Mst",
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1624__Edu_AcademicYears))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1622__Edu_Class))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1628__Edu_FeeStructure))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1626__Edu_FeeComponent))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1653__Edu_Student))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1638__Edu_Class))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.__1636__Edu_Section)))));
            masterList = ch.GetMastersListUsingDifferntMasterTypeIds(comboXEle);

            _viewModel.AcademicYearList = masterList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.__1624__Edu_AcademicYears))).ToList();
            _viewModel.FeeStructureList = masterList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.__1628__Edu_FeeStructure))).ToList();
            // Class and section lookups elsewhere in this control search ClassList and SectionList
            // by id or by name, so these filters decide which values can resolve.
            _viewModel.ClassList = masterList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.__1638__Edu_Class))).ToList();
            _viewModel.SectionList = masterList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.__1636__Edu_Section))).ToList();
            _viewModel.FeeComponentList = masterList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.__1626__Edu_FeeComponent))).ToList();
            // Branches come from a separate helper call, not from the combined master request.
            _viewModel.BranchList = ch.GetBranchesListBranchWise();

            comboBranch.ItemsSource = _viewModel.BranchList;
            // The executive, bank, student, voucher type, penalty, reason, income and cash-card
            // lists are bound as the view model holds them; this method does not fill them.
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboBankName.ItemsSource = _viewModel.BankNameList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboStudent.ItemsSource = _viewModel.StudentList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboPenaltyAccount.ItemsSource = _viewModel.PenaltyAccountList;
            dgComboReason.ItemsSource = _viewModel.ReasonsList;
            _viewModel.Monthslist = GetMonthsList();
            comboMonth.ItemsSource = _viewModel.Monthslist;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;
            comboCashCardAccount.ItemsSource = _viewModel.CashCardAccountList;
        }

        /// <summary>
        /// Months 1 to 12. A month of 0 means none is selected and takes the non-monthly path.
        /// </summary>
        private List<int> GetMonthsList()
        {
            List<int> monthslist = new List<int>();
            for (int i = 1; i <= 12; i++)
            {
                monthslist.Add(i);
            }
            return monthslist;
        }

        /// <summary>
        /// Gives each custom label the master type or group it stands for. The penalty, income and
        /// cash-card labels take MstTypeGroup values instead of MstTypeId values. It runs from the
        /// configuration constructor and again when import mode is switched on.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.__7__Acc_Branches;
            lblAcademicYear.TypeId = Convert.ToInt32(MstTypeId.__1624__Edu_AcademicYears);
            lblClass.TypeId = Convert.ToInt32(MstTypeId.__1638__Edu_Class);
            lblClassDumy.TypeId = Convert.ToInt32(MstTypeId.__1638__Edu_Class);
            lblStudent.TypeId = Convert.ToInt32(MstTypeId.__1653__Edu_Student);
            lblSectionDumy.TypeId = Convert.ToInt32(MstTypeId.__1636__Edu_Section);
            lblSection.TypeId = Convert.ToInt32(MstTypeId.__1636__Edu_Section);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.__1106__Inv_Sales_Executives);
            lblBankName.TypeId = Convert.ToInt32(MstTypeId.__1181__Acc_BankNames);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.__1105__Inv_Receipt_VoucherTypes);
            lblPenaltyAccount.TypeId = (int)PrivoLia.MstTypeGroup.__1__Ledgers_PenaltyAccount;
            lblIncomeAccount.TypeId = (int)PrivoLia.MstTypeGroup.__11__Only_IncomesAccounts;
            lblCashCardAccount.TypeId = (int)PrivoLia.MstTypeGroup.__6__Combo_Cash_Bank_OD_Acc;
        }

        /// <summary>
        /// Loads the layout for this menu item and the logged-in user's role. The result root
        /// carries SendSMS and SendEmail attributes and Header and Body child elements; other
        /// children are ignored, and an empty result keeps the default layout with both flags
        /// false.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement configXEle = new XElement(
                                      new XElement("TransactionConfiguration",
                                      new XElement("TransactionConfigurationData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("UserRoleId", LoginUserSession._userRoleId))));
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_TransactionConfiguration), configXEle, Convert.ToString(TransType.__72__TransactionConfigurationSelectData));
            if (!string.IsNullOrEmpty(result))
            {
                // Parsing throws if the result is not well-formed XML. Nothing here catches it, so
                // the exception reaches the constructor's caller.
                XElement xEleResult = XElement.Parse(result);
                //SendEmail & SendSMS
                if (xEleResult != null && xEleResult.Attribute("SendSMS") != null)
                {
                    // The flag arrives as "0" or "1" and goes through Int32 before bool, so a
                    // value such as "true" would throw.
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(xEleResult.Attribute("SendSMS").Value));
                }
                if (xEleResult != null && xEleResult.Attribute("SendEmail") != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(xEleResult.Attribute("SendEmail").Value));
                }

                //General Configuration
                foreach (XElement xEle in xEleResult.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        // The Header element's children go to both helpers: field settings and
                        // names to the header panel, top-field settings to the voucher display
                        // panel.
                        var x = xEle.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(x, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(x, wpVoucherDisplay);
                        
                        // Counting happens after the helpers run, so it reflects fields the
                        // configuration hid.
                        int visibleColumnCount = 0;
                        // Every child of the header panel is assumed to be a StackPanel, because
                        // the cast in the foreach throws otherwise.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == System.Windows.Visibility.Visible)
                            {
                                visibleColumnCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (xEle.Name.ToString() == "Body")
                    {
                        // Body configuration adjusts the body and footer grids and the custom
                        // binding panel, and can replace userRequiredBodyDict through the ref
                        // argument.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                    }
                }
            }
        }

        /// <summary>
        /// Sets MaxHeight for the band that matches and never clears it, so a later call with nine
        /// or fewer visible fields keeps whatever height was set before.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // Height bands by visible header fields: more than 18 gives 250, 16–18 gives 220,
            // 13–15 gives 180, 10–12 gives 150. Nine or fewer leaves the height unchanged.
            if (visibleColumnCount > 18)
            {
                wpHeader.MaxHeight = 250;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// ITransaction entry for Save. Returns 1 when the insert or update path reports success
        /// and 0 otherwise.
        /// </summary>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        /// <summary>
        /// ITransaction entry for Edit: opens the voucher prompt and loads the chosen voucher for
        /// editing.
        /// </summary>
        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        /// <summary>
        /// ITransaction entry that opens the print design tool for this menu.
        /// </summary>
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        /// <summary>
        /// ITransaction entry for Print: saves or updates first, then prints.
        /// </summary>
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        /// <summary>
        /// ITransaction entry for Reprint: prompts for a stored voucher and prints it without
        /// loading it for editing.
        /// </summary>
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        /// <summary>
        /// Delegates configuration to ConfigHelperForTrans, passing this control along with the
        /// menu data.
        /// </summary>
        public bool ConfigureTransaction()
        {
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Reloads this menu through the configuration helper. Update, delete, reprint, a cancelled
        /// view and leaving import all call it.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Reloads the menu through the clear variant of the helper call.
        /// </summary>
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Runs the delete dialog flow and reports 1 whatever that flow did.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Generates the statement for a fixed menu id together with this menu's data.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.Id_4622, _fmData);
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// ITransaction entry for View: loads a voucher without keeping it in edit mode.
        /// </summary>
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        /// <summary>
        /// ITransaction entry that switches to a manually numbered voucher and saves or prints it
        /// from the dialog.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Lock days come from the menu data, with the header date checked against them.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        /// <summary>
        /// Import helper declared here and created in PrepareConstructorObjects;
        /// FillingValuesToBody reads Excel rows through it.
        /// </summary>
        ImportHelper ih;

        /// <summary>
        /// Builds the insert or update payload for the whole body as one voucher. The header's
        /// Branch, Executive and Class must all be set, because their VoucherSeriesText is read
        /// directly for the series. The body and ledger elements come from view-model methods that
        /// take no row argument, unlike the split and import variants.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement dataXEle = new XElement("Trans");
            // The series is recomputed from date, branch, executive and class on every save, with
            // the previous series passed in as the last argument.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // The voucher element receives the current voucherNo, the edited number, the edit
            // flag, the trans id and the manual flag, so a manual voucher's number reaches the
            // database through here.
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElementForFeeCollection();
            XElement eduHeaderXele = _viewModel.GetEduMgmtHeaderDataXElement();
            XElement bodyXEle = _viewModel.GetFeeCollectionBodyXele();
            XElement ledgerXEle;
            // The DoLedgerPostingInFeeCollection option picks which of the two ledger builders is
            // used.
            if (!LoginUserOptions.DoLedgerPostingInFeeCollection)
                ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForFeeCollection();
            else
                ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOption();
            XElement collDataXEle = _viewModel.GetCollectionDataXElement();

            // In edit mode the voucher element is left out, so the update keeps the voucher number
            // already stored.
            if (editMode)
            {
                dataXEle.Add(headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            else
            {
                dataXEle.Add(voucherXEle, headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// Same payload as GetXElementForSave but for a single body row. The plain header element
        /// still comes from the whole header, while the education header, body, ledger and
        /// collection elements are built from that row.
        /// </summary>
        private XElement GetXElementForSaveRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            XElement dataXEle = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElementForFeeCollection();
            XElement eduHeaderXele = _viewModel.GetEduMgmtHeaderDataXElementForRowWsieSplit(data);
            XElement bodyXEle = _viewModel.GetFeeCollectionBodyXeleForRowWiseSplit(data);
            XElement ledgerXEle;
            if (!LoginUserOptions.DoLedgerPostingInFeeCollection)
                ledgerXEle = _viewModel.GetLedgerDataXElementForFeeCollectionRowWiseSplit(data);
            else
                ledgerXEle = _viewModel.GetLedgerDataXElementFeeCollectionBasedOnOptionForRowWiseSplit(data);
            XElement collDataXEle = _viewModel.GetCollectionDataXElementForRowWiseSplit(data);

            if (editMode)
            {
                dataXEle.Add(headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            else
            {
                dataXEle.Add(voucherXEle, headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// Same payload built from the rows of one product type. The plain header element is the
        /// shared header; the other elements come from filterList.
        /// </summary>
        private XElement GetXElementForSaveTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement dataXEle = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElementForFeeCollection();
            XElement eduHeaderXele = _viewModel.GetEduMgmtHeaderDataXElementForTypeWiseSplit(filterList);
            XElement bodyXEle = _viewModel.GetFeeCollectionBodyXeleForTypeWiseSplit(filterList);
            XElement ledgerXEle;
            if (!LoginUserOptions.DoLedgerPostingInFeeCollection)
                ledgerXEle = _viewModel.GetLedgerDataXElementForFeeCollectionTypeWiseSplit(filterList);
            else
                ledgerXEle = _viewModel.GetLedgerDataXElementFeeCollectionBasedOnOptionForTypeWiseSplit(filterList);
            XElement collDataXEle = _viewModel.GetCollectionDataXElementForTypeWiseSplit(filterList);

            if (editMode)
            {
                dataXEle.Add(headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            else
            {
                dataXEle.Add(voucherXEle, headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// Chooses insert or update by editMode. On success the screen is cleared and edit mode
        /// ends; on failure everything entered stays on screen for correction.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int retVal = 0;
            if (!editMode)
            {
                // The insert path covers the single, split and import saves.
                retVal = TransSaveProcess();
            }
            else
            {
                // An update leaves the last-voucher display set from the menu's stored last
                // voucher, not from the edited one.
                retVal = Convert.ToInt32(UpdateMechanism(false));
                // After an update the last-voucher display is restored and the menu reloaded,
                // before the clear below runs.
                if (retVal > 0)
                {
                    SetColorToTheLastVoucherNo();
                    RefreshTransaction();
                }
            }
            if (retVal > 0)
            {
                ClearingTheTransactionValues();
                // Edit mode ends only after a successful save or update.
                editMode = false;
            }
            return retVal;
        }

        /// <summary>
        /// Runs the insert path. The Import flag decides between the on-screen voucher and
        /// Excel-imported rows, and the split flags decide how many vouchers one save creates.
        /// Returns 1 when the chosen path reports success.
        /// </summary>
        private int TransSaveProcess()
        {
            int retVal = 0;
            // Runs the row-end logic once more so the trailing entry row exists before saving, in
            // case the user never left the last row.
            dgBodyRowEditEndingProcess(dgBody, null);
            // Import is 0 or 1. Any other value saves nothing and returns 0.
            if (_viewModel._headerData.Import == 0)
            {
                // With neither split flag set, the whole grid is saved as one voucher.
                if (!_viewModel._headerData.IsSplit && !_viewModel._headerData.TypeWiseSplit)
                    retVal = Convert.ToInt32(SaveMechanism());
                else
                {
                    // Row-wise split wins when both split flags are set.
                    if (_viewModel._headerData.IsSplit)
                        retVal = Convert.ToInt32(SaveMechanismForRowWiseSplit());
                    else if (_viewModel._headerData.TypeWiseSplit)
                        retVal = Convert.ToInt32(SaveMechanismForTypeWiseSplit());
                    // The split paths show one summary success message here, while the single path
                    // shows its own message with the voucher number inside SaveMechanism.
                    if (retVal > 0)
                    {
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Success, "Transactions saved successfully.");
                    }
                }
            }
            else if (_viewModel._headerData.Import == 1)
            {
                // Imported rows carry their own student, class and accounts, so they go through
                // ImportValidation instead of ValidTransaction.
                if (ImportValidation())
                {
                    retVal = Convert.ToInt32(ImportSaveProcess(false));
                    if (retVal > 0)
                    {
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Success, "Transactions saved successfully.");
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts the body as one voucher after full validation. Trans id, payload and insert come
        /// in that order because the payload embeds the trans id. When validation fails the
        /// database is not called and false is returned.
        /// </summary>
        private bool SaveMechanism()
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                // The trans id is the branch's current last id plus one, fetched just before each
                // insert.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                XElement dataXEle = GetXElementForSave();
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__3__Insert));

                // Insert returns the new voucher number as text. Anything that isn't a positive
                // integer counts as failure.
                retVal = int.TryParse(result, out voucherNo);
                if (retVal && voucherNo > 0)
                {
                    // LastVNo is the series joined with the new number for display.
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    // Recording the voucher in the menu data lets SetColorToTheLastVoucherNo and
                    // the reloaded screen show it.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                    {
                        // SMS goes out only after a successful single insert, with the current
                        // header and footer.
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    // On failure voucherNo keeps whatever TryParse produced, which is 0 for text
                    // that is not a number.
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts one voucher per body row with a positive payment, each with its own trans id and
        /// payload. Validation runs once for the whole body first. Each new voucher is stamped onto
        /// its row, and the menu data ends up holding the last one saved.
        /// </summary>
        private bool SaveMechanismForRowWiseSplit()
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                int rno = 0;
                // Rows are renumbered 1..n before the split save. ToList forces the Select to run;
                // without it the numbering lambda would never execute.
                _viewModel._feeCollectionBodyDataSource.Select(x => { x.RNo = ++rno; return x; }).ToList();
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    // Only rows with a positive payment get their own voucher.
                    if (data.AmountPaid > 0)
                    {
                        // The trans id is fetched again for every row, so each split voucher takes
                        // the next id after the one just saved.
                        _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                        XElement dataXEle = GetXElementForSaveRowWiseSplit(data);
                        string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__3__Insert));

                        // retVal carries only the last saved row's outcome. An earlier failure
                        // shows its message but is overwritten if a later row saves.
                        retVal = int.TryParse(result, out voucherNo);
                        if (retVal && voucherNo > 0)
                        {
                            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                            // The series is stored on the row as well as the number, so
                            // SetHeaderFeildsForRowWiseSplit can rebuild the full voucher label
                            // for each receipt.
                            data.VoucherSeries = _voucherSeries;
                            // The voucher is stamped on the row so the row-wise print can print
                            // each receipt under its own number.
                            data.VoucherNo = voucherNo;
                            _fmData.LastVoucherSeries = _voucherSeries;
                            _fmData.LastVoucherNo = voucherNo;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please check the entered values.");
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts one voucher per distinct product type whose rows total a positive payment.
        /// Validation runs once for the whole body first; each type gets its own trans id and
        /// payload, and its rows are stamped with the new voucher.
        /// </summary>
        private bool SaveMechanismForTypeWiseSplit()
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                int rno = 0;
                // Rows are renumbered 1..n before the type-wise save, for the same reason as the
                // row-wise split.
                _viewModel._feeCollectionBodyDataSource.Select(x => { x.RNo = ++rno; return x; }).ToList();
                // Each distinct product type becomes its own voucher.
                List<string> typeList = _viewModel._feeCollectionBodyDataSource.Select(x => x.ProductType).Distinct().ToList();
                if (typeList != null && typeList.Count > 0)
                {
                    foreach (string type in typeList)
                    {
                        // Matching ignores case and calls ToLower on every row's ProductType, so
                        // every row, the trailing entry row included, needs a non-null type here.
                        List<EduMgmtFeeCollectionBodyData> filterList = _viewModel._feeCollectionBodyDataSource.Where(x => x.ProductType.ToLower().Equals(type.ToLower())).ToList();
                        if (filterList != null && filterList.Count > 0)
                        {
                            // A type whose rows total zero paid produces no voucher.
                            if (filterList.Sum(x => x.AmountPaid) > 0)
                            {
                                // The trans id is refetched for each type group's voucher.
                                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                                XElement dataXEle = GetXElementForSaveTypeWiseSplit(filterList);
                                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__3__Insert));

                                // As in the row-wise split, retVal ends as the outcome of the last
                                // type saved.
                                retVal = int.TryParse(result, out voucherNo);
                                if (retVal && voucherNo > 0)
                                {
                                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                                    // Rows of this type are stamped with the new voucher so
                                    // PrintMechanismForTypeWiseSplit can group them back.
                                    filterList.Where(x => x.ProductType.ToLower().Equals(type.ToLower())).Select(x => { x.VoucherSeries = _voucherSeries; x.VoucherNo = voucherNo; return x; }).ToList();
                                    _fmData.LastVoucherSeries = _voucherSeries;
                                    _fmData.LastVoucherNo = voucherNo;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs the import checks in a fixed order: header, body fields, accounts, late fee, row
        /// amounts, then cash and card. The first check that fails shows its message and stops the
        /// chain, so at most one message appears per attempt.
        /// </summary>
        public bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (ImportBodyAccountsValidationBasedOnOption())
                    {
                        if (ImportLateFeeValidation())
                        {
                            if (ImportBodyAmountValidation())
                            {
                                if (ImportCashCardValidation())
                                {
                                    return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Success, "Amounts not Equal.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Amount should not be greater than Fee Amount/Balance.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Please Select Penalty Account");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Please Enter Income or Cash/Card Account.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please fill the fields in Body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Enter Required Fields.");
            }
            return false;
        }

        /// <summary>
        /// Unlike the other import checks it scans the trailing row too, which passes whenever it
        /// has no late fee or no payment. Every row with both needs its own penalty account; an
        /// empty grid passes.
        /// </summary>
        private bool ImportLateFeeValidation()
        {
            bool valid = true;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    if (data.LateFeeAmount > 0 && data.AmountPaid > 0)
                    {
                        // On import, the penalty account is checked per row instead of taken from
                        // the header.
                        if (data.PenaltyAccount != null && data.PenaltyAccount.BaseData.Id > 0)
                        {
                            valid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return valid;
        }

        private bool ImportCashCardValidation()
        {
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                // Across all imported rows, total amount paid must equal total cash plus total
                // card. For example, paid 1500 needs cash 1000 and card 500 (or any other split
                // that adds to 1500). An empty grid fails.
                if (_viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid) == (_viewModel._feeCollectionBodyDataSource.Sum(x => x.Cash) + _viewModel._feeCollectionBodyDataSource.Sum(x => x.Card)))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ImportBodyAmountValidation()
        {
            bool valid = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                int index = 0;
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    // The last row is skipped because it is the grid's empty entry row. With 4
                    // rows, rows 1 to 3 are checked. With a single row nothing is checked and the
                    // result stays false.
                    if (index < _viewModel._feeCollectionBodyDataSource.Count - 1)
                    {
                        index++;
                        // Equal amounts pass; only paying more than the payable amount fails.
                        if (data.AmountPaid > data.PayableAmount)
                        {
                            return false;
                        }
                        valid = true;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Import mode needs only branch and academic year in the header, both with positive ids;
        /// everything else comes from the rows.
        /// </summary>
        public bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.AcademicYear != null)
            {
                if (_viewModel._headerData.Branch.BaseData.Id > 0 && _viewModel._headerData.AcademicYear.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With ledger posting off, any non-empty grid passes. With it on, every row but the last
        /// needs both accounts; for example, with three rows, rows 1 and 2 are checked. A grid
        /// holding only the entry row checks nothing and fails, and an empty grid fails either way.
        /// </summary>
        public bool ImportBodyAccountsValidationBasedOnOption()
        {
            bool valid = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                if (LoginUserOptions.DoLedgerPostingInFeeCollection)
                {
                    int index = 0;
                    foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                    {
                        // Same rule as the other import checks: the trailing entry row is left
                        // out, and every earlier row needs both an income account and a cash/card
                        // account when ledger posting is on.
                        if (index < _viewModel._feeCollectionBodyDataSource.Count - 1)
                        {
                            index++;
                            if (data.IncomeAccount != null && data.IncomeAccount.BaseData.Id > 0)
                            {
                                if (data.CashCardAccount != null && data.CashCardAccount.BaseData.Id > 0)
                                {
                                    valid = true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                    }
                }
                else
                    valid = true;
            }
            return valid;
        }

        public bool ImportBodyValidation()
        {
            bool valid = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                int index = 0;
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    // Every row but the trailing entry row must have a date, an admission number,
                    // a student, a class and a section with positive ids, plus a positive amount
                    // paid. The first row that fails rejects the whole import.
                    if (index < _viewModel._feeCollectionBodyDataSource.Count - 1)
                    {
                        index++;
                        // The null checks come first so the id checks below never read through a
                        // null Student, Class or Section.
                        if (!string.IsNullOrEmpty(data.DateAsyyyyMMdd) && !string.IsNullOrEmpty(data.AdmissionNo) && data.Student != null && data.Class != null && data.Section != null)
                        {
                            if (!string.IsNullOrEmpty(data.AdmissionNo) && data.Student.Id > 0 && data.Class.Id > 0 && data.Section.Id > 0 && data.AmountPaid > 0)
                            {
                                valid = true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Saves imported rows grouped into vouchers. Any exception, such as one raised during
        /// grouping by a row whose Student, Class, Section, VoucherType or Executive is null, is
        /// shown as an error, and the result reached so far is returned.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            try
            {
                // The grid always ends with an empty entry row (ClearingBodyValues and the
                // row-edit handler add one), so it is removed before grouping. It is not put back,
                // even if saving stops part-way.
                _viewModel._feeCollectionBodyDataSource.RemoveAt(_viewModel._feeCollectionBodyDataSource.Count - 1);
                // Each distinct combination of date, student, admission number, class, section,
                // ref bill number and date, remarks, voucher type and executive becomes one
                // voucher. For example, five imported rows for two students on the same day with
                // the same other fields give two vouchers.
                IEnumerable<EduMgmtFeeCollectionBodyData> accCategory =
                    from t in _viewModel._feeCollectionBodyDataSource
                    group t by new { date = t.DateAsyyyyMMdd, student = t.Student.Id, admissionNo = t.AdmissionNo, stdClass = t.Class.Id, section = t.Section.Id, refBillNo = t.RefBillNo, refBillDate = t.RefBillDateAsString, remarks = t.Remarks, voucherType = t.VoucherType.Id, executive = t.Executive.Id } into grp
                    select new EduMgmtFeeCollectionBodyData(_viewModel)
                    {
                        // Only the key fields are filled here. The group row is used just as a
                        // filter template; amounts come from the matching source rows below.
                        Date = Convert.ToDateTime(grp.Key.date),
                        Student = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.student.ToString()),
                        AdmissionNo = grp.Key.admissionNo,
                        Class = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.stdClass.ToString()),
                        Section = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.section.ToString()),
                        RefBillNo = grp.Key.refBillNo,
                        RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                        Remarks = grp.Key.remarks,
                        VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                        Executive = lh.GetCommonMstData(grp.Key.executive),
                    };
                // The query runs here, and each group's master lookups happen during this ToList.
                List<EduMgmtFeeCollectionBodyData> group = accCategory.ToList();
                if (group != null && group.Count > 0)
                {
                    // Groups come in the order their keys first appear in the body. For example,
                    // rows for a first student, a second student and the first student again give
                    // the first student's voucher, then the second's.
                    foreach (EduMgmtFeeCollectionBodyData data in group)
                    {
                        // Dates are compared on their Date part, so rows that differ only in time
                        // of day still fall into the same voucher as their group.
                        List<EduMgmtFeeCollectionBodyData> filterlist = _viewModel._feeCollectionBodyDataSource.Where(x =>
                        (
                            (x.Date.Date).Equals((Convert.ToDateTime(data.Date)).Date)
                            && x.Student.Id.Equals(data.Student.Id)
                            && x.AdmissionNo.Equals(data.AdmissionNo)
                            && x.Class.Id.Equals(data.Class.Id)
                            && x.Section.Id.Equals(data.Section.Id)
                            && x.RefBillNo.Equals(data.RefBillNo)
                            && (x.RefBillDate.Date).Equals((Convert.ToDateTime(data.RefBillDate)).Date)
                            && x.Remarks.Equals(data.Remarks)
                            && x.VoucherType.Id.Equals(data.VoucherType.Id)
                            && x.Executive.Id.Equals(data.Executive.Id)
                        )).ToList();
                        if (filterlist != null && filterlist.Count > 0)
                        {
                            // Groups are saved one at a time and the loop stops at the first
                            // failure. Vouchers already saved for earlier groups stay saved.
                            result = SavingTransactionsProcess(filterlist);
                            if (!result)
                                return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Inserts one imported group as a voucher: a fresh trans id, a payload built from the
        /// group, then the insert. Success updates the last voucher on the header and menu data but
        /// shows no message; TransSaveProcess shows one after all groups.
        /// </summary>
        private bool SavingTransactionsProcess(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            bool retVal = false;
            // The trans id is refetched for each import group.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
            XElement dataXEle = GetXElementForSave(filterList);
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__3__Insert));

            retVal = int.TryParse(result, out voucherNo);
            if (retVal && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return retVal;
        }

        /// <summary>
        /// Import overload of the payload. The header, education header and collection elements
        /// come from the group's first row, so filterList must hold at least one row, while body
        /// and ledger use every row of the group. The series is still built from the screen
        /// header's Branch, Executive and Class, which must be set.
        /// </summary>
        private XElement GetXElementForSave(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement dataXEle = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElementForImportFeeCollectionNew(filterList[0]);
            XElement eduHeaderXele = _viewModel.GetEduMgmtHeaderDataXElementForImportFeeCollectionNew(filterList[0]);
            XElement bodyXEle = _viewModel.GetFeeCollectionBodyXeleForImportFeeCollectionNew(filterList);
            XElement ledgerXEle;
            if (!LoginUserOptions.DoLedgerPostingInFeeCollection)
                ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForImportFeeCollectionNew(filterList);
            else
                ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForImportFeeCollectionNewBasedOnOption(filterList);
            XElement collDataXEle = _viewModel.GetCollectionDataXElementForImportFeeCollectionNew(filterList[0]);

            if (editMode)
            {
                dataXEle.Add(headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            else
            {
                dataXEle.Add(voucherXEle, headerXEle, eduHeaderXele, bodyXEle, ledgerXEle, collDataXEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// Updates the loaded voucher with the view model's current trans id; no new id is fetched.
        /// An empty result means success, and any other result returns false without a message.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                XElement dataXEle = GetXElementForSave();
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__19__Update));
                // Update reports success with an empty result, unlike insert, which returns the
                // new voucher number.
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        // In print mode the edited series and number are restored so
                        // PrintMechanism prints the receipt under the edited voucher.
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    retVal = true;
                    // Trans id is reset after the update. A new save fetches it again.
                    _viewModel._transId = 0;
                    // The success message shows the current series with the edited number.
                    string veno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction '" + veno + "' updated successfully.");
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds the last-voucher display from the menu data with display mode 0, replacing a
        /// display set by edit or view.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Shows the voucher prompt modally. An OK with a missing series or number reopens the
        /// prompt through EditTransaction; cancelling leaves the screen unchanged.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                if (editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
                {
                    string voucherSeries_Edit = editWin.VoucherSeries;
                    int voucherNo_Edit = editWin.VoucherNo;
                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                }
                else
                {
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// Loads a voucher by series and number for editing. An empty database result ends edit
        /// mode and reopens the prompt, and any exception while loading is shown as an error
        /// message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(result))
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
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fetches a stored voucher and, once the OTP check passes, loads it onto the screen in
        /// edit mode. ViewMechanism reuses this method, so viewing also goes through the check.
        /// Returns the raw result, which callers test for emptiness.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement dataXEle = new XElement("Voucher",
                                    new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                    new XAttribute("VS", voucherSeries_Edit),
                                    new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__5__SelectDataFromThisEditableScreen));
            if (!string.IsNullOrEmpty(result))
            {
                // The voucher loads only after the OTP check for editing passes. Otherwise the
                // screen is left as it was.
                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                {
                    // The edit variant of clearing is used, which also resets the general summary
                    // collection.
                    ClearingTheTransactionValuesInEditMode();
                    XElement xEle = XElement.Parse(result);
                    editMode = true;
                    // The academic year must be set first, because the three queries below send
                    // its id.
                    AcademicYearFilling(xEle);
                    List<XElement> receivedAmountXEle = GetReceivedAmount();
                    List<XElement> alreadyGivenDiscXEle = GetAlreadyGivenDiscountAmount();
                    List<XElement> lateFeeXEle = GetLateFeeAmounts();
                    // Received amounts are passed in while filling rows. Discounts and late fees
                    // are applied after that, since they read each row's received amount and
                    // discount.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, editMode, receivedAmountXEle);
                    AlreadyGivenDiscountFilling(alreadyGivenDiscXEle);
                    LateAmountsFilling(lateFeeXEle);
                    // The edited number is recorded only after the rows are filled.
                    editedVoucherNo = voucherNo_Edit;
                    // The empty entry row is added last so the fill routines above only touch
                    // loaded rows.
                    AddNewRowToTheDataGridWithHeaderMstValues();
                    // LastVNo now holds the loaded voucher's label read from the result, not the
                    // menu's last voucher.
                    string VS = tvh.GetEditedVoucherVS(xEle);
                    _viewModel._headerData.LastVNo = VS;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    // The first part of the split series/number is kept so a later print can
                    // restore it.
                    string[] arr = vsd.GetVoucherSeriesAndVoucherNoBySpliting(VS);
                    editedVoucherSeries = arr[0];
                    // Totals are recomputed from the loaded rows before cash is derived below,
                    // because that line reads the header AmountPaid.
                    _viewModel.UpdateSummaryDataforFeeCollection();
                    _viewModel.UpdateAmountPaidInBodyForFeeCollection();
                    // Cash is derived as amount paid minus card, so the header passes
                    // CashCardValidation, which needs paid to equal cash plus card.
                    _viewModel._headerData.Cash = _viewModel._headerData.AmountPaid - _viewModel._headerData.Card;
                }
            }
            else
            {
                // An empty result means no voucher matched; edit mode is cleared and the prompt
                // reopens.
                msh.MessageBox(MessageType.Success, "Please Enter Valid VoucherNo.");
                editMode = false;
                EditTransaction();
            }
            return result;
        }

        /// <summary>
        /// Sets the header academic year from the EduMgmtHeader elements two levels below the root.
        /// Each such element must carry an AcademicYearId attribute, which is looked up in
        /// AcademicYearList; nothing changes when no EduMgmtHeader element exists.
        /// </summary>
        private void AcademicYearFilling(XElement editedDataXEle)
        {
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement xEle2 in xEle.Elements())
                {
                    if (xEle2.Name.ToString() == "EduMgmtHeader")
                    {
                        foreach (XElement headerEle in xEle2.Elements())
                        {
                            // With several header elements, the last one read sets the academic
                            // year.
                            _viewModel._headerData.AcademicYear = lh.GetCommonMstDataByGivenList(headerEle.Attribute("AcademicYearId").Value, _viewModel.AcademicYearList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets AlreadyGivenDisc on each loaded row from the records matching its fee component and
        /// the header student. Every row needs a FeeComponent and the header a Student. When
        /// several records match, the last one wins, and rows with no match keep their value.
        /// </summary>
        private void AlreadyGivenDiscountFilling(List<XElement> alreadyGivenDiscXEleList)
        {
            foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
            {
                if (alreadyGivenDiscXEleList.Count > 0)
                {
                    // Rows match on fee component and the header student.
                    List<XElement> filterList = alreadyGivenDiscXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(data.FeeComponent.Id) && Convert.ToInt64(x.Attribute("StudentId").Value).Equals(_viewModel._headerData.Student.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        foreach (XElement attri in filterList)
                        {
                            decimal alreadyGivenDisc = Convert.ToDecimal(attri.Attribute("AlreadyGivenDisc").Value);
                            // The stored total already includes this voucher's own discount, so it
                            // is taken out to show only discounts from other vouchers. For
                            // example, 250 stored and 100 on this row show 150. Abs keeps the
                            // result non-negative.
                            data.AlreadyGivenDisc = Math.Abs(alreadyGivenDisc - data.Discount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies stored late fees to each loaded row and recomputes its balance. Rows match
        /// records by fee component and header student, as in AlreadyGivenDiscountFilling; a row
        /// with no matching record keeps its late fee, payable and balance.
        /// </summary>
        private void LateAmountsFilling(List<XElement> lateFeeXEleList)
        {
            foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
            {
                decimal lateFeeAmount = 0;
                if (lateFeeXEleList.Count > 0)
                {
                    List<XElement> filterList = lateFeeXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(data.FeeComponent.Id) && Convert.ToInt64(x.Attribute("StudentId").Value).Equals(_viewModel._headerData.Student.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        foreach (XElement attri in filterList)
                        {
                            lateFeeAmount = Convert.ToDecimal(attri.Attribute("LateFeeAmount").Value);
                            if (lateFeeAmount > 0)
                            {
                                // Amounts already received are counted against the late fee first.
                                // For example, late fee 200 and received 50 leave a late fee of
                                // 150 and raise payable by 50. When received covers the whole late
                                // fee, payable rises by the full late fee instead.
                                if (lateFeeAmount - data.ReceivedAmount > 0)
                                {
                                    data.LateFeeAmount = lateFeeAmount - data.ReceivedAmount;
                                    data.PayableAmount = data.PayableAmount + data.ReceivedAmount;
                                }
                                else
                                {
                                    data.PayableAmount = data.PayableAmount + lateFeeAmount;
                                }
                            }
                            // Balance due is payable minus (paid plus discount). For example,
                            // payable 1050, paid 700 and discount 50 give 300.
                            data.BalanceDue = data.PayableAmount - (data.AmountPaid + data.Discount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queries received amounts for the header academic year, which must already be set;
        /// AcademicYearFilling sets it before this is called.
        /// </summary>
        private List<XElement> GetReceivedAmount()
        {
            List<XElement> receivedAmntXEleList = new List<XElement>();
            XElement academicYear = new XElement("AcademicYear",
                                    new XElement("AcademicYearData", new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id))
                                    );
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), academicYear, Convert.ToString(TransType.__624__GetReceivedAmount));
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                // Each child element is one received-amount record. An empty result gives an empty
                // list.
                receivedAmntXEleList = xele.Elements().ToList();
            }
            return receivedAmntXEleList;
        }

        /// <summary>
        /// Same query shape as GetReceivedAmount, for discounts already given in the academic year.
        /// </summary>
        private List<XElement> GetAlreadyGivenDiscountAmount()
        {
            List<XElement> alreadyGivenDiscXEleList = new List<XElement>();
            XElement academicYear = new XElement("AcademicYear",
                                    new XElement("AcademicYearData", new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id))
                                    );
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), academicYear, Convert.ToString(TransType.__630__GetAlreadyDiscountGivenAmount));
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                alreadyGivenDiscXEleList = xele.Elements().ToList();
            }
            return alreadyGivenDiscXEleList;
        }

        /// <summary>
        /// Same query shape again, for late fee amounts in the academic year.
        /// </summary>
        private List<XElement> GetLateFeeAmounts()
        {
            List<XElement> lateFeeXEleList = new List<XElement>();
            XElement academicYear = new XElement("AcademicYear",
                                    new XElement("AcademicYearData", new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id))
                                    );
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), academicYear, Convert.ToString(TransType.__631__GetLateFeeAmounts));
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                lateFeeXEleList = xele.Elements().ToList();
            }
            return lateFeeXEleList;
        }

        /// <summary>
        /// Clears header and body for an edit load, then resets the general summary as well.
        /// </summary>
        private void ClearingTheTransactionValuesInEditMode()
        {
            ClearingHeaderValues();
            _viewModel.ClearingBodyValues();
            _viewModel._summaryDataSource.Clear();
            // The edit clear resets the general summary collection and replaces it with a new
            // footer object.
            _viewModel._summaryData = new EducationManagementFooterData(_viewModel);
            _viewModel._summaryDataSource.Add(_viewModel._summaryData);
        }

        /// <summary>
        /// Opens the print design tool with freshly constructed, empty header and body objects
        /// rather than the screen's current data.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, Convert.ToString(PrintMode.Print));
            printDesignHelper.PrintDesignProcess(new EducationManagementHeaderData(_viewModel), new EduMgmtFeeCollectionBodyData(_viewModel), new EduMgmtFeeCollectionBodyData(_viewModel), Convert.ToString(PrintMode.Print));
        }

        /// <summary>
        /// Saves or updates, then prints. On insert nothing prints unless the save succeeded; on
        /// update, print mode makes UpdateMechanism restore the edited voucher into voucherNo and
        /// _voucherSeries first.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool retVal = false;
            // Summary totals are refreshed before saving so the header and footer match the body.
            _viewModel.UpdateSummaryDataforFeeCollection();
            if (!editMode)
            {
                // A save result greater than zero converts to true. Zero means nothing was saved
                // and nothing is printed.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    retVal = PrintMechanism();
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    retVal = PrintMechanism();
                    // Edit mode is cleared only after PrintMechanism returns, because
                    // PrintMechanism reads it to choose a single combined receipt.
                    editMode = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prints the current voucher and clears the screen on success. It copies _voucherSeries
        /// and voucherNo into the header, so those must already name the voucher: the new one after
        /// an insert, the edited one after an update in print mode, the chosen one after a reprint.
        /// Split saves print through their own methods, using the numbers stamped on the rows.
        /// </summary>
        private bool PrintMechanism()
        {
            bool retVal = false;
            // && binds tighter than ||, so edit mode always prints a single combined receipt, even
            // when a split flag is set.
            if (!_viewModel._headerData.IsSplit && !_viewModel._headerData.TypeWiseSplit || editMode)
            {
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                // Email fields go on the print helper only when email is enabled, addressed to the
                // header Email.
                if (sendEmail)
                {
                    ph._emailPrintHelper = sendEmail;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.Email;
                }
                // Only rows with a payment appear on the receipt. With none, nothing prints and
                // the form is not cleared.
                List<EduMgmtFeeCollectionBodyData> paidList = _viewModel._feeCollectionBodyDataSource.Where(x => x.AmountPaid > 0).ToList();
                if (paidList != null && paidList.Count > 0)
                {
                    // The receipt footer comes from the view model's fee collection summary.
                    retVal = ph.PrintProcess(_viewModel._headerData, paidList, _viewModel._feeCollectionSummaryData, true);
                }
            }
            else if (_viewModel._headerData.IsSplit)
                retVal = PrintMechanismForRowWiseSplit();
            else if (_viewModel._headerData.TypeWiseSplit)
                retVal = PrintMechanismForTypeWiseSplit();
            if (retVal)
            {
                // The form is cleared only after a successful print.
                ClearingTheTransactionValues();
                // After the clear, the display returns to the menu's last voucher.
                SetColorToTheLastVoucherNo();
            }
            return retVal;
        }

        /// <summary>
        /// Prints one receipt per paid row, each under the voucher number the row-wise save stamped
        /// on it. The header is rewritten from each row before its receipt, so after the loop it
        /// holds the last printed row's values. A new print helper is created for every receipt.
        /// </summary>
        private bool PrintMechanismForRowWiseSplit()
        {
            bool retVal = false;
            int count = 0;
            List<PrivoLia.TransactionsModel.PrintOptionsData> selectedList = new List<PrivoLia.TransactionsModel.PrintOptionsData>();
            ObservableCollection<PrivoLia.TransactionsModel.PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrivoLia.TransactionsModel.PrintOptionsData>();
            foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
            {
                if (data.AmountPaid > 0)
                {
                    NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                    SetHeaderFeildsForRowWiseSplit(data);
                    if (sendEmail)
                    {
                        ph._emailPrintHelper = sendEmail;
                        ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                        ph._toMailId = _viewModel._headerData.Email;
                    }
                    List<EduMgmtFeeCollectionBodyData> bodyList = new List<EduMgmtFeeCollectionBodyData>();
                    bodyList.Add(data);
                    // Each receipt's footer is built from that row alone, and the call also sets
                    // the header FeeDue.
                    EduMgmtFeeCollectionSummaryData footerData = UpdateSummaryDataForRowWiseSplit(data);

                    count++;
                    // The print design is asked for only for the first receipt, and that choice is
                    // reused for every later receipt in the same run.
                    if (count == 1)
                    {
                        selectedList = ph.GetPrintDesign();
                        if (selectedList != null && selectedList.Count > 0)
                        {
                            printOptionsDataSource = ph.GetPrintOptionsDataSource();
                        }
                    }
                    // With no design chosen, each receipt falls back to the default print, whose
                    // result is kept.
                    if (selectedList.Count > 0)
                    {
                        ph.PrintProcessForSelectedDesign(selectedList, printOptionsDataSource, _viewModel._headerData, bodyList, footerData, 1);
                        retVal = true;
                    }
                    else
                    {
                        // retVal is overwritten for every receipt, so it ends as the last
                        // receipt's outcome.
                        retVal = ph.PrintProcess(_viewModel._headerData, bodyList, footerData, true, 1);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Prints one receipt per voucher number found on the rows, with each group's paid rows as
        /// the printed body.
        /// </summary>
        private bool PrintMechanismForTypeWiseSplit()
        {
            bool retVal = false;
            // Voucher numbers were stamped on the rows by the type-wise save, so grouping by them
            // gives one receipt per saved voucher. Rows that were never saved carry the default
            // number and form their own group, which the paid filter below drops when nothing was
            // paid.
            List<int> voucherNoList = _viewModel._feeCollectionBodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
            List<PrivoLia.TransactionsModel.PrintOptionsData> selectedList = new List<PrivoLia.TransactionsModel.PrintOptionsData>();
            ObservableCollection<PrivoLia.TransactionsModel.PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrivoLia.TransactionsModel.PrintOptionsData>();
            int count = 0;
            if (voucherNoList != null && voucherNoList.Count > 0)
            {
                foreach (int vNo in voucherNoList)
                {
                    List<EduMgmtFeeCollectionBodyData> bodyList = _viewModel._feeCollectionBodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                    if (bodyList != null && bodyList.Count > 0)
                    {
                        NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                        SetHeaderFeildsForRowWiseSplit(bodyList);
                        if (sendEmail)
                        {
                            ph._emailPrintHelper = sendEmail;
                            ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                            ph._toMailId = _viewModel._headerData.Email;
                        }
                        List<EduMgmtFeeCollectionBodyData> paidList = bodyList.Where(x => x.AmountPaid > 0).ToList();
                        if (paidList != null && paidList.Count > 0)
                        {
                            // The footer sums every row of the group, unpaid ones included, while
                            // the printed body holds only paid rows. For example, two rows under
                            // one voucher with payable 500 and 300, only the first paid, print one
                            // body row with a footer payable of 800.
                            EduMgmtFeeCollectionSummaryData footerData = UpdateSummaryDataForRowWiseSplit(bodyList);
                            count++;
                            if (count == 1)
                            {
                                selectedList = ph.GetPrintDesign();
                                if (selectedList != null && selectedList.Count > 0)
                                {
                                    printOptionsDataSource = ph.GetPrintOptionsDataSource();
                                }
                            }
                            if (selectedList.Count > 0)
                            {
                                ph.PrintProcessForSelectedDesign(selectedList, printOptionsDataSource, _viewModel._headerData, paidList, footerData, 1);
                                retVal = true;
                            }
                            else
                            {
                                retVal = ph.PrintProcess(_viewModel._headerData, paidList, footerData, true, 1);
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Points the header at one row's voucher and amounts before its receipt prints.
        /// AmounttobePaid takes the row's balance due.
        /// </summary>
        private void SetHeaderFeildsForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            _viewModel._headerData.VoucherSeries = data.VoucherSeries;
            _viewModel._headerData.VoucherNo = data.VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            _viewModel._headerData.AmountPaid = data.AmountPaid;
            _viewModel._headerData.Cash = data.Cash;
            _viewModel._headerData.Card = data.Card;
            _viewModel._headerData.AmounttobePaid = data.BalanceDue;
        }

        private void SetHeaderFeildsForRowWiseSplit(List<EduMgmtFeeCollectionBodyData> bodyList)
        {
            // Series, number, cash, card and balance come from the group's first row, while amount
            // paid is summed over the whole group.
            _viewModel._headerData.VoucherSeries = bodyList[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = bodyList[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            _viewModel._headerData.AmountPaid = bodyList.Sum(x => x.AmountPaid);
            _viewModel._headerData.Cash = bodyList[0].Cash;
            _viewModel._headerData.Card = bodyList[0].Card;
            _viewModel._headerData.AmounttobePaid = bodyList[0].BalanceDue;
        }

        /// <summary>
        /// Builds a receipt footer from one row's amounts and, as a side effect, sets the header
        /// FeeDue from them.
        /// </summary>
        private EduMgmtFeeCollectionSummaryData UpdateSummaryDataForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            EduMgmtFeeCollectionSummaryData footerData = new EduMgmtFeeCollectionSummaryData();
            footerData.FeeAmount = data.FeeAmount;
            footerData.LateFeeAmount = data.LateFeeAmount;
            footerData.AlreadyGivenDisc = data.AlreadyGivenDisc;
            footerData.PayableAmount = data.PayableAmount;
            footerData.AmountPaid = data.AmountPaid;
            footerData.Discount = data.Discount;
            footerData.BalanceDue = data.BalanceDue;
            footerData.ReceivedAmount = data.ReceivedAmount;
            // Fee due is payable minus (paid plus discount). For example, payable 1000, paid 600
            // and discount 100 give 300.
            _viewModel._headerData.FeeDue = footerData.PayableAmount - (footerData.AmountPaid + footerData.Discount);
            return footerData;
        }

        private EduMgmtFeeCollectionSummaryData UpdateSummaryDataForRowWiseSplit(List<EduMgmtFeeCollectionBodyData> bodyList)
        {
            EduMgmtFeeCollectionSummaryData footerData = new EduMgmtFeeCollectionSummaryData();
            // The receipt footer is summed over all rows of the group.
            footerData.FeeAmount = bodyList.Sum(x => x.FeeAmount);
            footerData.LateFeeAmount = bodyList.Sum(x => x.LateFeeAmount);
            footerData.AlreadyGivenDisc = bodyList.Sum(x => x.AlreadyGivenDisc);
            footerData.PayableAmount = bodyList.Sum(x => x.PayableAmount);
            footerData.AmountPaid = bodyList.Sum(x => x.AmountPaid);
            footerData.Discount = bodyList.Sum(x => x.Discount);
            footerData.BalanceDue = bodyList.Sum(x => x.BalanceDue);
            footerData.ReceivedAmount = bodyList.Sum(x => x.ReceivedAmount);
            // Same rule as the single-row overload, applied to the group totals.
            _viewModel._headerData.FeeDue = footerData.PayableAmount - (footerData.AmountPaid + footerData.Discount);
            return footerData;
        }

        /// <summary>
        /// Prompts for a stored voucher and reprints it. An OK with a missing series or number
        /// reopens the prompt, and cancelling does nothing.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow editWin = new ReprintWindow(_fmData.MenuItemId);
            editWin.txtVoucherSeries.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                if (editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
                {
                    string voucherSeries_Reprint = editWin.VoucherSeries;
                    int voucherNo_Reprint = editWin.VoucherNo;
                    // The chosen voucher is stored first so the print header carries it.
                    voucherNo = voucherNo_Reprint; _voucherSeries = voucherSeries_Reprint;
                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                    // The menu is reloaded afterwards whatever the print result was.
                    RefreshTransaction();
                }
                else
                {
                    ReprintTransaction();
                }
            }
            return true;
        }

        /// <summary>
        /// Loads a stored voucher without the OTP check and without entering edit mode, then prints
        /// it through PrintMechanism. An empty result shows a message and reopens the prompt;
        /// exceptions are shown as errors and return false.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement dataXEle = new XElement("Voucher",
                                        new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Reprint),
                                        new XAttribute("VN", voucherNo_Reprint)));
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__5__SelectDataFromThisEditableScreen));
                if (!string.IsNullOrEmpty(result))
                {
                    // The normal clear is used here, so the general summary collection is not
                    // reset as it is in an edit load.
                    ClearingTheTransactionValues();
                    XElement xEle = XElement.Parse(result);
                    string VS = tvh.GetEditedVoucherVS(xEle);
                    string[] arr = vsd.GetVoucherSeriesAndVoucherNoBySpliting(VS);
                    // The series comes from the loaded voucher's own label rather than from the
                    // prompt.
                    _voucherSeries = arr[0];
                    AcademicYearFilling(xEle);
                    List<XElement> receivedAmountXEle = GetReceivedAmount();
                    List<XElement> alreadyGivenDiscXEle = GetAlreadyGivenDiscountAmount();
                    List<XElement> lateFeeXEle = GetLateFeeAmounts();
                    // editMode is passed as it currently stands, which is false unless a voucher
                    // is loaded for editing.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, editMode, receivedAmountXEle);
                    AlreadyGivenDiscountFilling(alreadyGivenDiscXEle);
                    LateAmountsFilling(lateFeeXEle);
                    _viewModel.UpdateSummaryDataforFeeCollection();
                    // Header amount paid is summed straight from the body rows here, instead of
                    // through the view-model update the edit path uses.
                    UpdateAmountPaidInBodyForFeeCollectionForReprint();
                    // Same derivation as in edit, so the reprinted header shows cash as amount
                    // paid minus card.
                    _viewModel._headerData.Cash = _viewModel._headerData.AmountPaid - _viewModel._headerData.Card;
                    // PrintMechanism copies the voucher's own series into the header. The series
                    // is reset to the menu's last series after printing.
                    bool printed = PrintMechanism();
                    _voucherSeries = _fmData.LastVoucherSeries;
                    return printed;
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sets the header amount paid to the sum over all body rows; unpaid rows add zero.
        /// </summary>
        public void UpdateAmountPaidInBodyForFeeCollectionForReprint()
        {
            _viewModel._headerData.AmountPaid = _viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
        }

        /// <summary>
        /// Runs the on-screen checks in a fixed order: header, ledger accounts, body total, late
        /// fee, row amounts, then cash and card. The first failure stops the chain. A failed ledger
        /// check gets no message from this chain; that method shows its own in the header-account
        /// case.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (HeaderValidation())
            {
                if (HeaderandBodyValidationForLedger())
                {
                    if (BodyValidation())
                    {
                        if (LateFeeValidation())
                        {
                            if (BodyAmountValidation())
                            {
                                if (CashCardValidation())
                                {
                                    return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Success, "Amounts not Equal.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Amount should not be greater than Fee Amount/Balance.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Please Select Penalty Account");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Please fill the fields in Body.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Enter Required Fields.");
            }
            return false;
        }

        /// <summary>
        /// Checks every row, the trailing entry row included; an empty grid passes.
        /// </summary>
        private bool LateFeeValidation()
        {
            bool valid = true;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    if (data.LateFeeAmount > 0 && data.AmountPaid > 0)
                    {
                        // Any row with both a late fee and a payment requires the header penalty
                        // account. Rows with no payment do not need it.
                        if (_viewModel._headerData.PenaltyAccount != null && _viewModel._headerData.PenaltyAccount.BaseData.Id > 0)
                        {
                            valid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return valid;
        }

        private bool CashCardValidation()
        {
            // This is an exact decimal match. For example, paid 1200 needs cash plus card to total
            // exactly 1200.
            if (_viewModel._headerData.AmountPaid == (_viewModel._headerData.Cash + _viewModel._headerData.Card))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike ImportBodyAmountValidation, every row is checked here, the trailing entry row
        /// included.
        /// </summary>
        public bool BodyAmountValidation()
        {
            bool valid = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    // A single row paying more than its payable amount rejects the whole voucher.
                    // An empty grid also fails, because valid is only set inside the loop.
                    if (data.AmountPaid > data.PayableAmount)
                    {
                        return false;
                    }
                    valid = true;
                }
            }
            return valid;
        }

        /// <summary>
        /// Requires a date string, branch, admission number, academic year, student, class and
        /// section, with positive ids where they carry one. The null checks sit in the outer
        /// condition so the id checks never read a missing object.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.DateAsString) && _viewModel._headerData.Branch != null && !string.IsNullOrEmpty(_viewModel._headerData.AdmissionNo) && _viewModel._headerData.AcademicYear != null && _viewModel._headerData.Student != null && _viewModel._headerData.Class != null && _viewModel._headerData.Section != null)
            {
                if (_viewModel._headerData.Branch.BaseData.Id > 0 && _viewModel._headerData.AcademicYear.Id > 0 && _viewModel._headerData.Student.Id > 0 && _viewModel._headerData.Class.Id > 0 && _viewModel._headerData.Section.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool HeaderandBodyValidationForLedger()
        {
            bool valid = false;
            // With ledger posting off this check always passes.
            if (LoginUserOptions.DoLedgerPostingInFeeCollection)
            {
                if (_viewModel._headerData.FCWFP)
                {
                    if (_viewModel._feeCollectionBodyDataSource.Count > 0)
                    {
                        foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                        {
                            // With FCWFP on, validation passes as soon as any one row has a fee
                            // account. Rows without one are simply skipped.
                            if (data.FeeAccount.BaseData.Id > 0)
                            {
                                if (data.FeeAccount != null && data.FeeAccount.BaseData.Id > 0)
                                {
                                    valid = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Success, "Please Enter Cash/Card/AC Field in header.");
                                }
                            }
                        }
                    }
                }
                else if (!_viewModel._headerData.FCWFP)
                {
                    // With FCWFP off, a header cash/card account is required whenever ledger
                    // posting is enabled.
                    if (_viewModel._headerData.CashCardAccount != null && _viewModel._headerData.CashCardAccount.BaseData.Id > 0)
                    {
                        valid = true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Please Enter Cash/Card/AC Field in header.");
                    }
                }
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// An empty grid fails; the trailing entry row counts only through its amount paid.
        /// </summary>
        public bool BodyValidation()
        {
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                decimal totalAmt = 0;
                // At least one rupee must be paid across the body. A total of zero or less fails.
                totalAmt = _viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
                if (totalAmt > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Header first, then body, which ends with one blank entry row and a fresh summary.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingBodyValues();
        }

        /// <summary>
        /// Resets the date pickers, text fields and student-related values. Branch, academic year
        /// and the account selections are not assigned in this method.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            _viewModel._headerData.Class = null;
            _viewModel._headerData.Section = null;
            _viewModel._headerData.AcdClass = null;
            _viewModel._headerData.AcdSection = null;
            _viewModel._headerData.Student = null;
            _viewModel._headerData.BankName = null;
            _viewModel._headerData.Father = string.Empty;
            _viewModel._headerData.Mother = string.Empty;
            _viewModel._headerData.Mobile = string.Empty;
            _viewModel._headerData.City = string.Empty;
            _viewModel._headerData.Address = string.Empty;
            dpInstrumentDate.ClearSelDate();
            _viewModel._headerData.InstrumentType = string.Empty;
            _viewModel._headerData.InstrumentDetails = string.Empty;
            // AutoFill, the card flag and the per-day penalty go back to 0, so the next fee load
            // neither auto-pays nor adds day-based late fees.
            _viewModel._headerData.AutoFill = 0;
            _viewModel._headerData.Cash = 0;
            _viewModel._headerData.Card = 0;
            _viewModel._headerData.CardChecked = 0;
            _viewModel._headerData.AlreadyReceivedAmount = 0;
            _viewModel._headerData.AmounttobePaid = 0;
            _viewModel._headerData.PPD = 0;
            _viewModel._headerData.RollNo = string.Empty;
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearingBodyValues();
            // Clearing leaves exactly one empty entry row and a fresh summary.
            _viewModel._feeCollectionBodyDataSource.Add(new EduMgmtFeeCollectionBodyData(_viewModel));
            // The footer grid stays bound to the same collection, so it shows the new summary
            // object at once.
            _viewModel._feeCollectionSummaryDataSource.Clear();
            _viewModel._feeCollectionSummaryData = new EduMgmtFeeCollectionSummaryData();
            _viewModel._feeCollectionSummaryDataSource.Add(_viewModel._feeCollectionSummaryData);
        }

        /// <summary>
        /// Opens the delete prompt with the current header date. Cancelling does nothing; OK passes
        /// the entered series and number on.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow newDelete = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            newDelete.txtVoucherNo.Focus();
            newDelete.cwin.ShowDialog();
            if (newDelete.cwin.OKClicked)
            {
                DeleteMechanism(newDelete.VoucherSeries, (newDelete.VoucherNo));
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A missing series or number reopens the dialog.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Deletion is handed to the configuration helper together with the procedure name.
                int result = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, (deleteVoucherNo), Convert.ToString(SPName.LandevelGLPCPL_EducationTrans));
                // A result of 3 reopens the delete dialog. Anything else reloads the menu.
                if (result == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Shows the voucher prompt titled for viewing. Cancelling reloads the menu.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                ViewMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            // Viewing needs both a series and a number. Otherwise nothing happens.
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // EditProcess sets editMode, so it is switched back off below after a successful
                // load.
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);
                // Display mode 2 replaces the mode 1 that EditProcess set.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    // Marks the session as viewing, so the loaded voucher is not saved as an edit.
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    // An empty result reloads the menu.
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// Leaves edit mode first by clearing the screen and restoring the last-voucher display,
        /// then runs the manual voucher dialog. Always reports 1.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Asks for a manual voucher number and saves or prints with it. The series is computed
        /// with manual flag 0 and no previous series, so the header's Branch, Executive and Class
        /// must be set. The manual flag is 1 only while that save or print runs.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, 0, string.Empty);
            ManualVoucherNoData manualVoucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucherData.saveClicked || manualVoucherData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manualVoucherData.VoucherNo;
                _voucherSeries = manualVoucherData.VoucherSeries;
                voucherNo = _viewModel._headerData.VoucherNo;
                _viewModel._headerData.VoucherSeries = manualVoucherData.VoucherSeries;
                // A manual number of 0 saves nothing.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherData.saveClicked)
                    {
                        // SaveTransaction and PrintTransaction see ManualVoucher 1 and this
                        // voucherNo, which their voucher element passes to the database.
                        int result = SaveTransaction();
                    }
                    else if (manualVoucherData.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }
            // Manual-voucher state is reset whether the dialog saved, printed or was cancelled.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        private void chbxAutoFill_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // AutoFill 1 pays every row in full. 0 zeroes every payment.
            if (_viewModel._headerData.AutoFill == 1)
            {
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    data.AmountPaid = data.PayableAmount;
                }
            }
            if (_viewModel._headerData.AutoFill == 0)
            {
                foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                {
                    data.AmountPaid = 0;
                }
            }
            // Totals are refreshed after the amounts change.
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        /// <summary>
        /// Opens the student search popup and hands it the view model itself.
        /// </summary>
        private void btnSearch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FeeCollectionSearchStudentUC feeCollPopup = new FeeCollectionSearchStudentUC(_viewModel);
            feeCollPopup.cwin.ShowDialog();
            if (feeCollPopup.cwin.OKClicked)
            {
            }
        }

        private void chbxCard_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The card box moves the whole amount paid to card. Unchecking moves it all back to
            // cash.
            _viewModel._headerData.Card = (_viewModel._headerData.AmountPaid);
            _viewModel._headerData.Cash = 0;
        }

        private void chbxCard_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            _viewModel._headerData.Cash = (_viewModel._headerData.AmountPaid);
            _viewModel._headerData.Card = 0;
        }

        /// <summary>
        /// Switches the screen into Excel import mode when the Import flag is 1.
        /// </summary>
        private void chbxImport_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                // The body is reset to one entry row before the layout changes.
                ClearingBodyValues();
                // Amount paid leaves the header, admission number and mobile become editable, and
                // the dummy class and section panels appear.
                spAmountPaid.Visibility = System.Windows.Visibility.Collapsed;
                spAdmissionNo.IsEnabled = true;
                spMobile.IsEnabled = true;
                spClassDumy.Visibility = System.Windows.Visibility.Visible;
                spSectionDumy.Visibility = System.Windows.Visibility.Visible;
                // Imported rows are saved through the insert path, which needs editMode false, so
                // edit mode ends here and the display returns to the last voucher.
                editMode = false;
                SetColorToTheLastVoucherNo();
                // Label type ids are set again before the header fields are moved into the body.
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                // Import mode moves header fields into body columns and hides them in the header.
                // The branch must be chosen first.
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch.BaseData);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                // Visible panels are recounted after collapsing so
                // SalesScreenConfigurationAdjustmentProcess can apply the band for the smaller
                // count.
                int visibleColumnCount = 0;
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == System.Windows.Visibility.Visible)
                    {
                        visibleColumnCount++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                // The sample-file and browse buttons become visible for import.
                btnGSF.Visibility = System.Windows.Visibility.Visible;
                btnBrowse.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                // Leaving import reloads the whole menu rather than undoing the layout changes.
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // These read-only columns are made editable only while the sample file is generated,
            // then set back.
            dgtcFeeStructure.IsReadOnly = false;
            dgtcLateDays.IsReadOnly = false;
            dgtcReceivedAmount.IsReadOnly = false;
            dgtcAlreadyGivenDisc.IsReadOnly = false;
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dgList = new List<DataGrid>();
            dgList.Add(dgBody);
            // The sample file is generated from dgBody's columns under a fixed title.
            gsf.GenerateSampleFileForTransactionsWithTabs(dgList, "Fee Collection Sample File");
            dgtcFeeStructure.IsReadOnly = true;
            dgtcLateDays.IsReadOnly = true;
            dgtcReceivedAmount.IsReadOnly = true;
            dgtcAlreadyGivenDisc.IsReadOnly = true;
        }

        private void btnBrowse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Opens the chosen workbook through Excel interop, reads the sheet whose name matches
        /// dgBody's name into the body, then closes the workbook and quits Excel. An empty file
        /// name does nothing, and any exception is shown as an error message.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                ImportHelper ih = new ImportHelper();
                string fileName = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(fileName))
                {
                    Excel.Application app = new Excel.Application();
                    Excel.Workbook wb = app.Workbooks.Open(fileName);
                    // The sheet name comparison is exact and case-sensitive; a workbook without
                    // such a sheet changes nothing.
                    foreach (Excel.Worksheet sheet in wb.Worksheets)
                    {
                        // Only the sheet named like the body grid is read.
                        if (sheet.Name == dgBody.Name.ToString()) // Body Sheet
                        {
                            Excel.Worksheet sheet1 = (Excel.Worksheet)wb.Sheets[dgBody.Name];
                            Excel.Range range = sheet1.UsedRange;
                            FillingValuesToBody(range, fileName, sheet.Name);
                        }
                    }
                    // Close is called with true, which saves the workbook before closing.
                    wb.Close(true);
                    app.Quit();
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Replaces the body with rows read from the sheet. The current rows are cleared first, so
        /// a failed read leaves the grid empty. The header branch must be set, since its data is
        /// passed to the reader.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._feeCollectionBodyDataSource.Clear();
            List<EduMgmtFeeCollectionBodyData> list = new List<EduMgmtFeeCollectionBodyData>();
            // The reader gets the grid, a prototype row, constructor arguments built around a
            // fresh view model, the sheet name, the branch, an account group and the ledger type
            // id. Cast throws if any returned item is not a fee collection row.
            list = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new EduMgmtFeeCollectionBodyData(_viewModel), new object[] { new EducationManagementViewModel(_fmData.MenuItemId) }, sheetName, _viewModel._headerData.Branch.BaseData, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.__1007__Acc_Ledgers)).Cast<EduMgmtFeeCollectionBodyData>().ToList();
            if (list != null && list.Count > 0)
            {
                // Imported rows are kept only with an admission number and positive student,
                // class, section and fee component ids. Others are dropped silently.
                _viewModel._feeCollectionBodyDataSource = new ObservableCollection<EduMgmtFeeCollectionBodyData>(list.Where(x => !string.IsNullOrEmpty(x.AdmissionNo) && x.Student.Id > 0 && x.Class.Id > 0 && x.Section.Id > 0 && x.FeeComponent.Id > 0).ToList());
                if (_viewModel._feeCollectionBodyDataSource != null && _viewModel._feeCollectionBodyDataSource.Count() > 0)
                {
                    foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
                    {
                        // The fee account is looked up per row from its fee component, since the
                        // sheet doesn't supply it.
                        ApplyFeeAccount(data);//Compulsory
                    }
                }
            }
            // The collection was replaced above, so the grid is rebound to the new instance.
            dgBody.ItemsSource = null;
            // No entry row is appended here. Before import validation, TransSaveProcess runs
            // dgBodyRowEditEndingProcess, which appends one when every row has a fee component, a
            // fee account and a fee amount; the import checks and ImportSaveProcess treat the last
            // row as that entry row.
            dgBody.ItemsSource = _viewModel._feeCollectionBodyDataSource;
            // Totals are recomputed for the imported rows.
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        /// <summary>
        /// Searching by student enables only the student combo; admission number, class and section
        /// are locked.
        /// </summary>
        private void radiobtnByStudent_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.ByStudent > 0)
            {
                spAdmissionNo.IsEnabled = false;
                spClass.IsEnabled = false;
                spSection.IsEnabled = false;
                spStudent.IsEnabled = true;
            }
        }

        /// <summary>
        /// Searching by admission number enables only the admission field.
        /// </summary>
        private void radiobtnByAdmissionNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.ByAdmissionNo > 0)
            {
                spStudent.IsEnabled = false;
                spClass.IsEnabled = false;
                spSection.IsEnabled = false;
                spAdmissionNo.IsEnabled = true;
            }
        }

        private void comboBranch_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GetBranchWiseStudents();
        }

        /// <summary>
        /// Loads admitted students for the selected branch, or an empty list without one. The combo
        /// is rebound because the list object is replaced.
        /// </summary>
        private void GetBranchWiseStudents()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                _viewModel.StudentList = lh.GetAdmittedStudentsList(_viewModel._headerData.Branch.BaseData.Id);
                comboStudent.ItemsSource = _viewModel.StudentList;
            }
            else
            {
                _viewModel.StudentList = new List<CommonMstData>();
                comboStudent.ItemsSource = _viewModel.StudentList;
            }
        }

        private void comboStudent_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Changing the student discards any loaded fee rows and amounts.
            ClearBodyFooteronStudentSelectionChanged();
            // The lookup runs only with both a student and a branch that have positive ids.
            if (_viewModel._headerData.Student != null && _viewModel._headerData.Branch != null && _viewModel._headerData.Student.Id > 0 && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                XElement dataXEle = new XElement("Student",
                                        new XElement("StudentData", new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id), new XAttribute("StudentId", _viewModel._headerData.Student.Id)));
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__593__StudentSelectData));
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEle2 = XElement.Parse(result);
                    // Each admission element overwrites the header, so the last one read wins.
                    foreach (XElement admissionEle in xEle2.Elements())
                    {
                        // Class and section resolve by id against ClassList and SectionList; the
                        // selected student itself is left as chosen.
                        _viewModel._headerData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(admissionEle.Attribute("ClassId").Value), _viewModel.ClassList);
                        _viewModel._headerData.Section = lh.GetCommonMstDataByGivenList(Convert.ToInt64(admissionEle.Attribute("SectionId").Value), _viewModel.SectionList);
                        _viewModel._headerData.AdmissionNo = (admissionEle.Attribute("AdmissionNo").Value);
                        _viewModel._headerData.RollNo = admissionEle.Attribute("RollNo").Value;
                        // The current academic-year class and section are loaded per admission
                        // record.
                        GetPreviousClassAndSectionOfStudent();
                    }
                }
                else
                {
                    _viewModel._headerData.Class = null;
                    _viewModel._headerData.Section = null;
                    _viewModel._headerData.AcdClass = null;
                    _viewModel._headerData.AcdSection = null;
                    _viewModel._headerData.AdmissionNo = string.Empty;
                    _viewModel._headerData.RollNo = string.Empty;
                }
                // Personal details and the received total are fetched even when no admission
                // record came back.
                _viewModel.GetPersonalInfooftheStudent();
                GetTotalReceivedAmountoftheStudent();
            }
            else
            {
                // Without a student or branch, every student-derived header field is blanked.
                _viewModel._headerData.Class = null;
                _viewModel._headerData.Section = null;
                _viewModel._headerData.AcdClass = null;
                _viewModel._headerData.AcdSection = null;
                _viewModel._headerData.Father = string.Empty;
                _viewModel._headerData.Mother = string.Empty;
                _viewModel._headerData.Mobile = string.Empty;
                _viewModel._headerData.City = string.Empty;
                _viewModel._headerData.Address = string.Empty;
                _viewModel._headerData.AdmissionNo = string.Empty;
                _viewModel._headerData.AlreadyReceivedAmount = 0;
                _viewModel._headerData.RollNo = string.Empty;
            }
        }

        /// <summary>
        /// Opens the fee history when a student with a positive id or an admission number is
        /// present; &amp;&amp; binds before ||, so either one is enough.
        /// </summary>
        private void btnGetFeeHistory_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.Student != null && _viewModel._headerData.Student.Id > 0 || !string.IsNullOrEmpty(_viewModel._headerData.AdmissionNo))
            {
                FeeHistoryoftheStudentUC feeHistory = new FeeHistoryoftheStudentUC(_viewModel);
                if (feeHistory.cwin.OKClicked)
                {
                    // The classes chosen in the history are printed through SubPrintMechanism.
                    SubPrintMechanism(feeHistory.classList);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Enter Required Fields.");
            }
        }

        /// <summary>
        /// Prints the given class list with the header and no footer, or asks for a selection when
        /// the list is empty.
        /// </summary>
        private bool SubPrintMechanism(List<EducationManagementData> classList)
        {
            bool retVal = false;
            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            if (classList != null && classList.Count > 0)
            {
                retVal = ph.PrintProcess(_viewModel._headerData, classList, null, true);
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Select Body.");
            }
            return retVal;
        }

        private void btnGetFeeComponents_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The header needs academic year, class, student and section before any fetch.
            if (GetButtonValidation())
            {
                // Any selected month replaces the body with that month's components, without
                // asking.
                if (_viewModel._headerData.Month > 0)
                {
                    DoFeeCollectionProcessifMonthisSelected();
                }
                else if (_viewModel._headerData.Month == 0)
                {
                    // Transport and non-transport can't both be requested. At most one flag may be
                    // set.
                    if (_viewModel._headerData.GetTransportationFee == 1 && _viewModel._headerData.GetNonTransportationFee == 1)
                    {
                        msh.MessageBox(MessageType.Success, "Please select either GetTransportationFee or GetNonTransportationFee");
                    }
                    else
                    {
                        // Stays true when the grid holds only the entry row, so nothing needs
                        // asking.
                        bool clearRequired = true;
                        // More than one row means real rows exist besides the entry row. Answering
                        // No keeps them, drops the entry row, and appends the new components.
                        if (_viewModel._feeCollectionBodyDataSource.Count > 1)
                        {
                            if (!msh.MessageBox(MessageType.Success, "Do you want to clear the data?", "Yes", "No"))
                            {
                                clearRequired = false;
                                _viewModel._feeCollectionBodyDataSource.RemoveAt(_viewModel._feeCollectionBodyDataSource.Count - 1);
                            }
                            else
                            {
                                // Answering Yes resets body and summary here; the fetch below
                                // clears the body again if it returns data.
                                _viewModel._feeCollectionBodyDataSource.Clear();
                                _viewModel._feeCollectionBodyDataSource.Add(new EduMgmtFeeCollectionBodyData(_viewModel));
                                _viewModel._feeCollectionSummaryDataSource.Clear();
                                _viewModel._feeCollectionSummaryData = new EduMgmtFeeCollectionSummaryData();
                                _viewModel._feeCollectionSummaryDataSource.Add(_viewModel._feeCollectionSummaryData);
                            }
                        }
                        DoFeeCollectionProcessifMonthisNotSelected(clearRequired);
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Enter Required Fields in the Header.");
            }
        }

        /// <summary>
        /// Loads the student's total received amount for the academic year into the header. A
        /// missing academic year sets 0 without a query; otherwise the header student must be set.
        /// </summary>
        private void GetTotalReceivedAmountoftheStudent()
        {
            if (_viewModel._headerData.AcademicYear == null)
            {
                _viewModel._headerData.AlreadyReceivedAmount = 0;
                return;
            }
            XElement student = new XElement("FeeComponent",
                                       new XElement("FeeComponentData",
                                           new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                                           new XAttribute("StudentId", _viewModel._headerData.Student.Id)
                                    ));
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), student, Convert.ToString(TransType.__970__GetTotalReceivedAmounOfTheStudent));
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                foreach (XElement xe in xele.Elements())
                {
                    // With several result elements, the last one read sets the amount.
                    _viewModel._headerData.AlreadyReceivedAmount = Convert.ToDecimal(xe.Attribute("AlreadyReceivedAmount").Value);
                }
            }
            else
            {
                _viewModel._headerData.AlreadyReceivedAmount = 0;
            }
        }

        /// <summary>
        /// True only when academic year, class, student and section are all set with positive ids.
        /// Branch and date are not checked here.
        /// </summary>
        private bool GetButtonValidation()
        {
            if (_viewModel._headerData.AcademicYear != null && _viewModel._headerData.AcademicYear.Id > 0)
            {
                if (_viewModel._headerData.Class != null && _viewModel._headerData.Class.Id > 0)
                {
                    if (_viewModel._headerData.Student != null && _viewModel._headerData.Student.Id > 0)
                    {
                        if (_viewModel._headerData.Section != null && _viewModel._headerData.Section.Id > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the body with components due in the selected month for the header's academic
        /// year, class, student, date and section.
        /// </summary>
        private void DoFeeCollectionProcessifMonthisSelected()
        {
            XElement feeComponent = new XElement("FeeComponent",
                                       new XElement("FeeComponentData",
                                           new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                                           new XAttribute("Month", _viewModel._headerData.Month),
                                           new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                                           new XAttribute("StudentId", _viewModel._headerData.Student.Id),
                                           new XAttribute("Date", _viewModel._headerData.DateAsString),
                                           new XAttribute("SectionId", _viewModel._headerData.Section.Id)

                                    ));
            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), feeComponent, Convert.ToString(TransType.__655__FeeCompoentswithMonthlyOption));
            // The body is cleared before the result is checked, so an empty result leaves the grid
            // with no rows at all.
            _viewModel._feeCollectionBodyDataSource.Clear();
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle2 = XElement.Parse(result);
                FeeComponentsBodyFillingProcess(xEle2);
                _viewModel.UpdateSummaryDataforFeeCollection();
                // The blank entry row goes back at the end.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
        }

        /// <summary>
        /// Fetches components for the header student without a month. The keep-or-clear choice made
        /// by the caller is applied only when data comes back.
        /// </summary>
        private void DoFeeCollectionProcessifMonthisNotSelected(bool clearRequired)
        {
            string result = string.Empty;
            // With neither flag set all components are fetched. With exactly one set, its
            // transport value picks transport or non-transport components.
            if (_viewModel._headerData.GetTransportationFee == 0 && _viewModel._headerData.GetNonTransportationFee == 0)
            {
                XElement feeComponent = new XElement("FeeComponent",
                                               new XElement("FeeComponentData",
                                               new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                                               new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                                               new XAttribute("StudentId", _viewModel._headerData.Student.Id),
                                               new XAttribute("Date", _viewModel._headerData.DateAsString),
                                               new XAttribute("SectionId", _viewModel._headerData.Section.Id)));
                result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), feeComponent, Convert.ToString(TransType.__969__AllFeeComponents));
            }
            else if ((_viewModel._headerData.GetTransportationFee == 1 && _viewModel._headerData.GetNonTransportationFee == 0) || (_viewModel._headerData.GetTransportationFee == 0 && _viewModel._headerData.GetNonTransportationFee == 1))
            {
                XElement feeComponent = new XElement("FeeComponent",
                                               new XElement("FeeComponentData",
                                               new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                                               new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                                               new XAttribute("StudentId", _viewModel._headerData.Student.Id),
                                               new XAttribute("Date", _viewModel._headerData.DateAsString),
                                               new XAttribute("SectionId", _viewModel._headerData.Section.Id),
                                               new XAttribute("TransportationFee", _viewModel._headerData.GetTransportationFee)));
                result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), feeComponent, Convert.ToString(TransType.__1571__AllFeeComponentsForTransportationOption));
            }
            // Both flags set, or values other than 0 and 1, reach here with an empty result and
            // show the no-pendings message; btnGetFeeComponents_Click already stops the both-set
            // case.
            if (!string.IsNullOrEmpty(result))
            {
                // The body is cleared only when the user agreed, or when there was nothing to
                // keep.
                if (clearRequired)
                {
                    _viewModel._feeCollectionBodyDataSource.Clear();
                }
                XElement xEle2 = XElement.Parse(result);
                FeeComponentsBodyFillingProcess(xEle2);
                _viewModel.UpdateSummaryDataforFeeCollection();
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            else
            {
                msh.MessageBox(MessageType.Success, "There is no Fee Pendings for this Academic Year " + _viewModel._headerData.AcademicYear.Name);
            }
        }

        /// <summary>
        /// Only a root named FeeComponents is read; any other root adds nothing.
        /// </summary>
        private void FeeComponentsBodyFillingProcess(XElement dataXele)
        {
            if (dataXele.Name.ToString() == "FeeComponents")
            {
                foreach (XElement xEle in dataXele.Elements())
                {
                    // GetFeeComponentsData adds each row to the body itself; its return value is
                    // not needed here.
                    GetFeeComponentsData(xEle);
                }
            }
        }
        /// <summary>
        /// Turns one component element into a body row and adds it when it has a due date. The
        /// DueDate, FeeStructureId, FeeComponentId, FeeAccountId, IsExaminationFee, FeeAmount,
        /// ReceivedAmount, AlreadyGivenDisc and LateFeeAmount attributes must be present;
        /// TransportationFee and LateDays are optional.
        /// </summary>
        public EduMgmtFeeCollectionBodyData GetFeeComponentsData(XElement xele)
        {
            EduMgmtFeeCollectionBodyData data = new EduMgmtFeeCollectionBodyData(_viewModel);
            // Components with an empty due date are not added to the grid. The row object is still
            // returned, empty.
            if (xele.Attribute("DueDate").Value != string.Empty)
            {
                decimal lateFeeAmount = 0;
                // Structure and component resolve against the lists loaded in
                // ApplyingComboBoxesItemssource.
                data.FeeStructure = lh.GetCommonMstDataByGivenList(xele.Attribute("FeeStructureId").Value, _viewModel.FeeStructureList);
                data.FeeComponent = lh.GetCommonMstDataByGivenList(xele.Attribute("FeeComponentId").Value, _viewModel.FeeComponentList);
                // The fee account comes from the component's record in the database result.
                data.FeeAccount = lh.GetPartyMstDataByGivenList(xele.Attribute("FeeAccountId").Value, _viewModel.FeeAccountsList);
                if (xele.Attribute("TransportationFee") != null)
                {
                    data.IsTransportationFee = Convert.ToInt32(xele.Attribute("TransportationFee").Value);
                }
                data.IsExaminationFee = Convert.ToInt32(xele.Attribute("IsExaminationFee").Value);
                data.DueDate = Convert.ToDateTime(xele.Attribute("DueDate").Value);
                data.FeeAmount = Convert.ToDecimal(xele.Attribute("FeeAmount").Value);
                data.ReceivedAmount = Convert.ToDecimal(xele.Attribute("ReceivedAmount").Value);
                data.AlreadyGivenDisc = Convert.ToDecimal(xele.Attribute("AlreadyGivenDisc").Value);
                // Late days are optional in the result and stay at their default when absent.
                if (xele.Attribute("LateDays") != null)
                    data.LateDays = Convert.ToInt32(xele.Attribute("LateDays").Value);
                // The database late fee is kept as given in LateFeeAmountfromDB, whichever branch
                // below sets LateFeeAmount.
                data.LateFeeAmountfromDB = Convert.ToDecimal(xele.Attribute("LateFeeAmount").Value);
                if (_viewModel._headerData.PPD > 0)
                {
                    // When a penalty per day is entered it overrides the late fee from the
                    // database. For example, 5 per day over 12 late days gives 60.
                    data.LateFeeAmount = _viewModel._headerData.PPD * data.LateDays;
                    if (_viewModel._headerData.AutoFill == 1)
                    {
                        // Auto fill pays the full payable amount on each loaded row.
                        data.AmountPaid = data.PayableAmount;
                    }
                }
                else
                {
                    // In this branch auto fill pays a row only when its database late fee is
                    // positive.
                    lateFeeAmount = Convert.ToDecimal(xele.Attribute("LateFeeAmount").Value);
                    if (lateFeeAmount > 0)
                    {
                        // Same late-fee rule as in the edit path: late fee 200 with 50 received
                        // shows 150 as late fee and adds 50 to payable. Otherwise the whole late
                        // fee is added to payable.
                        if (lateFeeAmount - data.ReceivedAmount > 0)
                        {
                            data.LateFeeAmount = lateFeeAmount - data.ReceivedAmount;
                            data.PayableAmount = data.PayableAmount + data.ReceivedAmount;
                        }
                        else
                        {
                            data.PayableAmount = data.PayableAmount + lateFeeAmount;
                        }
                        if (_viewModel._headerData.AutoFill == 1)
                        {
                            data.AmountPaid = data.PayableAmount;
                        }
                    }
                }
                _viewModel._feeCollectionBodyDataSource.Add(data);
            }
            return data;
        }

        /// <summary>
        /// Typing in the branch combo goes to the helper together with the branch list for search.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        /// <summary>
        /// Typed search in the penalty account combo, limited to the accounts group.
        /// </summary>
        private void comboPenaltyAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.PenaltyAccountList, string.Empty, new PrivoLia.MstTypeGroup().AccountsGroup);
        }

        /// <summary>
        /// Typed search in the income account combo, limited to the incomes group.
        /// </summary>
        private void comboIncomeAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.IncomeAccountList, string.Empty, new PrivoLia.MstTypeGroup().IncomesAccountsGroup);
        }

        /// <summary>
        /// Typed search in the cash-card account combo, limited to the cash, bank and OD group.
        /// </summary>
        private void comboCashCardAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.CashCardAccountList, string.Empty, new PrivoLia.MstTypeGroup().CashBankODAccountsGroup);
        }

        private void comboStudent_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Needs a branch selected, since the branch is read directly.
            ch.ComboMastersPreviewKeyDownForBranchWiseForEducation(MstTypeId.__1653__Edu_Student, sender as ComboBox, e, _viewModel.StudentList, MasterType.Combo, _viewModel._headerData.Branch.BaseData);
        }

        /// <summary>
        /// Typed search for students. Like the key-down handler it reads the header branch
        /// directly, so a branch must be chosen.
        /// </summary>
        private void comboStudent_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.ComboBoxPreviewTextInputForBranchWiseForEducation(MstTypeId.__1653__Edu_Student, sender as ComboBox, e, _viewModel.StudentList, MasterType.Combo, _viewModel._headerData.Branch.BaseData);
        }

        /// <summary>
        /// When a row edit ends, a blank row may be appended, and the totals are refreshed.
        /// </summary>
        private void dgBody_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                AddNewRowToTheDataGridWithHeaderMstValues();
                // Focus moves to the first cell of the new row. The event args may be null when
                // this is called from save.
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Every row, the current entry row included, has to pass, so a new row is added only after
        /// the last row is filled in. For example, two loaded rows plus a blank row with component
        /// id 0 add nothing until the blank row gets a component, an account and a fee amount. Each
        /// row needs non-null FeeComponent and FeeAccount for the ids to be read.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
            {
                // A new entry row is added only when every row has a fee component and account
                // (ids of at least 1) and a nonzero fee amount.
                if (!(data.FeeComponent.Id >= 1 && data.FeeAccount.BaseData.Id >= 1) || data.FeeAmount == 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void txtAdmissionNo_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Student fields are cleared before the lookup, so no stale values remain when the
            // admission number is not found.
            _viewModel._headerData.Student = null;
            _viewModel._headerData.Class = null;
            _viewModel._headerData.Section = null;
            _viewModel._headerData.AcdClass = null;
            _viewModel._headerData.AcdSection = null;
            _viewModel._headerData.RollNo = string.Empty;
            if (!string.IsNullOrEmpty(_viewModel._headerData.AdmissionNo) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                XElement dataXEle = new XElement("AdmissionNo",
                                        new XElement("AdmissionNoData", new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id), new XAttribute("AdmissionNo", _viewModel._headerData.AdmissionNo)));
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__599__AdmissionNoSelectData));
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEle2 = XElement.Parse(result);
                    // The student is looked up in StudentList, which holds the selected branch's
                    // admitted students; the last element read wins.
                    foreach (XElement admissionEle in xEle2.Elements())
                    {
                        _viewModel._headerData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(admissionEle.Attribute("ClassId").Value), _viewModel.ClassList);
                        _viewModel._headerData.Section = lh.GetCommonMstDataByGivenList(Convert.ToInt64(admissionEle.Attribute("SectionId").Value), _viewModel.SectionList);
                        _viewModel._headerData.Student = lh.GetCommonMstDataByGivenList(Convert.ToInt64(admissionEle.Attribute("StudentId").Value), _viewModel.StudentList);
                        _viewModel._headerData.RollNo = (admissionEle.Attribute("RollNo").Value);
                    }
                }
                else
                {
                    // An unknown admission number is blanked.
                    _viewModel._headerData.AdmissionNo = string.Empty;
                }
                // Personal details and the received total load even after a failed lookup.
                _viewModel.GetPersonalInfooftheStudent();
                GetTotalReceivedAmountoftheStudent();
            }
        }

        /// <summary>
        /// Resets the body to one entry row, the summary to a new object and the header amounts to
        /// 0.
        /// </summary>
        private void ClearBodyFooteronStudentSelectionChanged()
        {
            _viewModel._feeCollectionBodyDataSource.Clear();
            _viewModel._feeCollectionBodyDataSource.Add(new EduMgmtFeeCollectionBodyData(_viewModel));
            _viewModel._feeCollectionSummaryDataSource.Clear();
            _viewModel._feeCollectionSummaryData = new EduMgmtFeeCollectionSummaryData();
            _viewModel._feeCollectionSummaryDataSource.Add(_viewModel._feeCollectionSummaryData);
            _viewModel._headerData.AmountPaid = 0;
            _viewModel._headerData.Cash = 0;
            _viewModel._headerData.Card = 0;
        }

        private void dgBody_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers show 1-based row numbers.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Appends a freshly constructed body row; no header values are copied into it in this
        /// method.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            EduMgmtFeeCollectionBodyData data = new EduMgmtFeeCollectionBodyData(_viewModel);
            _viewModel._feeCollectionBodyDataSource.Add(data);
        }

        /// <summary>
        /// Binds the full fee component list when the combo loads and gives it focus.
        /// </summary>
        private void comboOtherFeeComponent_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as ComboBox).Focus();
            (sender as ComboBox).ItemsSource = _viewModel.FeeComponentList;
        }

        private void chbxSelect_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            // The checkbox's data context is the row it sits in.
            EduMgmtFeeCollectionBodyData data = checkbox.DataContext as EduMgmtFeeCollectionBodyData;
            if (data.Select == 1)
            {
                // Selecting a row pays payable minus discount. For example, 1000 payable with 100
                // discount pays 900.
                data.AmountPaid = data.PayableAmount - data.Discount;
            }
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        /// <summary>
        /// Unchecking clears the row's payment when Select is 0, then refreshes the totals.
        /// </summary>
        private void chbxSelect_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            EduMgmtFeeCollectionBodyData data = checkbox.DataContext as EduMgmtFeeCollectionBodyData;
            if (data.Select == 0)
            {
                data.AmountPaid = 0;
            }
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        /// <summary>
        /// Choosing a component looks up its fee account; a combo without a row context is ignored.
        /// </summary>
        private void comboFeeComponent_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            EduMgmtFeeCollectionBodyData data = cmbBox.DataContext as EduMgmtFeeCollectionBodyData;
            if (data != null)
            {
                ApplyFeeAccount(data);
            }
        }

        /// <summary>
        /// Sets the row's fee account from the component's account record. Without a component, or
        /// with an empty result, the current account stays; with several records the last one wins.
        /// </summary>
        private void ApplyFeeAccount(EduMgmtFeeCollectionBodyData data)
        {
            if (data.FeeComponent != null && data.FeeComponent.Id > 0)
            {
                XElement dataXEle = new XElement("FeeComponent", new XElement("FeeComponentData", new XAttribute("FeeComponentId", data.FeeComponent.Id)));
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__582__FeeAccount));
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEle2 = XElement.Parse(result);
                    foreach (XElement feeAccEle in xEle2.Elements())
                    {
                        data.FeeAccount = lh.GetPartyMstDataByGivenList(feeAccEle.Attribute("FinancialAccountId").Value, _viewModel.FeeAccountsList);
                    }
                }
            }
        }

        /// <summary>
        /// When a row's component combo loads, it takes focus and is filled through the helper with
        /// the row's current component, the full list and, for a row without a component, the top
        /// masters fetched for that type.
        /// </summary>
        private void comboFeeComponent_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                combo.Focus();
                EduMgmtFeeCollectionBodyData data = combo.DataContext as EduMgmtFeeCollectionBodyData;
                if (data != null)
                {
                    List<PrivoLia.CommonMstData> top20List = new List<CommonMstData>();
                    // The top list is loaded only for a row with no component yet.
                    if (data.FeeComponent.Id == 0)
                    {
                        top20List = lh.GetTop50MastersFromDataBase(MstTypeId.__1626__Edu_FeeComponent, MasterType.Combo);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.FeeComponent, _viewModel.FeeComponentList, top20List);
                }
            }
        }

        /// <summary>
        /// Sets AcdClass and AcdSection from the student's admission record for the header academic
        /// year, matching the year and student by name. Class and section then resolve by name in
        /// ClassList and SectionList. Any exception, including one from an unset academic year, is
        /// swallowed and leaves both fields as they were.
        /// </summary>
        private void GetPreviousClassAndSectionOfStudent()
        {
            try
            {
                if (_viewModel._headerData.Student != null && _viewModel._headerData.Student.Id > 0)
                {
                    XElement dataXEle = new XElement("Student",
                                           new XElement("StudentData", new XAttribute("StudentId", _viewModel._headerData.Student.Id)));
                    List<EducationManagementData> admissionList = dch.GetReportDataList(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.__627__GetAdmissionData), new EducationManagementData()).Cast<EducationManagementData>().ToList();
                    if (admissionList != null && admissionList.Count > 0)
                    {
                        // The admission record is matched by academic year and student name, not
                        // by id.
                        List<EducationManagementData> filteredList = admissionList.Where(x => x.AcademicYear.Equals(_viewModel._headerData.AcademicYear.Name) && x.Student.Equals(_viewModel._headerData.Student.Name)).ToList();
                        if (filteredList != null && filteredList.Count > 0)
                        {
                            _viewModel._headerData.AcdClass = lh.GetCommonMstDataByGivenNameandList(filteredList[0].StClass, _viewModel.ClassList);
                            _viewModel._headerData.AcdSection = lh.GetCommonMstDataByGivenNameandList(filteredList[0].Section, _viewModel.SectionList);
                        }
                    }
                }
            }
            catch { }
        }
    }
}
