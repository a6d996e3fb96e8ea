/*
 * Runs a WPF screen that collects exam fees. The header picks a branch, an academic year and a
 * student, by name or by admission number; the body grid holds one row per fee component; and a
 * footer grid shows the totals. The constructor loads the master lists, applies the screen
 * configuration read from the database and hooks up the grid and combo events, and the
 * ITransaction members then drive the save, edit, view, print, reprint, delete and manual voucher
 * flows. All of these flows share the view model's header, body and summary collections, together
 * with voucherNo, _voucherSeries, editedVoucherNo, editedVoucherSeries and editMode, which decide
 * whether a save inserts or updates. Every database request and reply travels as XML through dch,
 * with a TransType value choosing the operation, and the body grid keeps a trailing blank entry
 * row that the validation, import and print code take into account.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.EducationManagement.Transactions;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    public partial class ExamFeeCollectionUC : UserControl, ITransaction
    {
        /// <summary>
        /// Menu item data handed in by the main constructor. It supplies MenuItemId, LockDays and
        /// the last voucher series and number. Successful saves write the new series and number
        /// back into it, so SetColorToTheLastVoucherNo and later screens show that voucher.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the header data, the body and summary collections and the master lists that every
        /// flow here reads and writes. It is created only in PrepareConstructorObjects, so it stays
        /// null on an instance built with the configuration constructor.
        /// </summary>
        private PrivoLia.EducationManagementViewModel _viewModel;

        /// <summary>
        /// Voucher number of the current save. SaveMechanism and SavingTransactionsProcess fill it
        /// from the stored procedure's reply, while reprint and manual voucher set it directly.
        /// GetXElementForSave passes it into the voucher element and PrintMechanism copies it into
        /// the header. The manual voucher flow resets it to 0.
        /// </summary>
        private int voucherNo = 0;
        /// <summary>
        /// Series text for the voucher being saved or printed. GetXElementForSave rebuilds it on
        /// every save, and reprint and manual voucher overwrite it. DoReprintMechanism sets it back
        /// to the last series from _fmData once printing is done.
        /// </summary>
        private string _voucherSeries = string.Empty;
        /// <summary>
        /// Number of the voucher loaded for editing, taken from the request in EditProcess.
        /// UpdateMechanism puts it into the success message and copies it into voucherNo when an
        /// edit is printed.
        /// </summary>
        private int editedVoucherNo = 0;
        private string editedVoucherSeries = string.Empty;
        /// <summary>
        /// True only from a successful load in EditProcess until the next save, print, manual
        /// voucher or view resets it. While it is set, both GetXElementForSave overloads leave out
        /// the voucher element, SaveTransactionProcess takes the update path and PrintMechanism
        /// prints a single receipt.
        /// </summary>
        private bool editMode = false;
        private PrivoLia.TrailVersionHelper tvh;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        private TalleTor.Helpers.ListHelper lh;
        private MSGHelper msh;
        /// <summary>
        /// Both flags start off and are switched on only by the SendSMS and SendEmail attributes of
        /// the screen configuration. sendSMS triggers an SMS after a save or an update; sendEmail
        /// sets up email on each print helper.
        /// </summary>
        private bool sendSMS = false;
        private bool sendEmail = false;
        /// <summary>
        /// Passed by reference to ApplyingAdvancedBodyConfiguration, so that call can fill it or
        /// replace it.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict;
        private TalleTor.Helpers.DataConnHelper dch;

        private VoucherSeriesNoDisplayHelper vsd;
        private GarlaRex.Helpers.ImportHelper ih;
        #region Master Lists

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        #endregion
        /// <summary>
        /// Class list offered to the body's class combo while the user types or moves with keys.
        /// ComboClass_Loaded replaces it each time that combo loads: it holds the student's classes
        /// when the row has no class yet, and is empty otherwise.
        /// </summary>
        private List<CommonMstData> classlist = new List<CommonMstData>();
        public ExamFeeCollectionUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // _fmData must be set before this call, because preparation reads MenuItemId and the
            // last voucher series and number from it. InitializeComponent must also run first,
            // since preparation assigns item sources and data contexts to named XAML controls.
            PrepareConstructorObjects();
        }
        /// <summary>
        /// The configuration constructor sets only the label type ids. The helpers and the view
        /// model are not created, so the transaction methods cannot be used on this instance.
        /// </summary>
        public ExamFeeCollectionUC(bool forConfiguration)
        {
            InitializeComponent();
            // Only the label type ids are set here, so none of the fields that the transaction
            // flows rely on are created.
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        private void FeeCollectionUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the last voucher label that PrepareConstructorObjects put into LastVNo. An
            // edit or view requested by a report runs next and replaces this label with the loaded
            // voucher's.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
            ScreenLoadingFromReport();
            comboBranch.Focus();
        }
        private void ScreenLoadingFromReport()
        {

            // The helper returns a list of strings read from the menu item data, or null when the
            // screen was not opened from a report.
            var valuesFromReport = new GarlaRex.Helpers.ReportHelper().ScreenLoadingFromReport(_fmData);
            // The report passes the voucher series, the voucher number and the action, in that
            // order. With fewer than three values, nothing is loaded.
            if (valuesFromReport != null && valuesFromReport.Count > 2)
            {
                if (valuesFromReport[2] == "Edit")
                {
                    // The voucher number arrives as text and is converted before the mechanism is
                    // called, so text that is not a number throws here rather than inside the
                    // mechanism's own try block.
                    DoEditMechanism(valuesFromReport[0], Convert.ToInt32(valuesFromReport[1]));
                }
                else if (valuesFromReport[2] == "View")
                {
                    ViewMechanism(valuesFromReport[0], Convert.ToInt32(valuesFromReport[1]));
                    // Viewing also hides the save and edit actions, so a viewed voucher cannot be
                    // changed from this screen.
                    new GarlaRex.Helpers.ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (valuesFromReport[2] == "Print")
                {
                    // Print reloads the stored voucher and prints it at once, without opening the
                    // reprint dialog.
                    DoReprintMechanism(valuesFromReport[0], Convert.ToInt32(valuesFromReport[1]));
                }
                else if (valuesFromReport[2] == "Delete")
                {
                    // A missing series, or a number of zero or less, makes the delete flow open
                    // its dialog instead.
                    DeleteMechanism(valuesFromReport[0], Convert.ToInt32(valuesFromReport[1]));

                }
            }
        }
        /// <summary>
        /// Creates the helpers and the view model, binds the grids and the header, sets the last
        /// voucher label, hooks the events and applies the screen configuration. The view model
        /// must exist before ApplyingComboBoxesItemssource, which writes its master lists, and the
        /// grids must be bound before ApplyingScreenConfiguration changes their columns.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            tvh = new PrivoLia.TrailVersionHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            lh = new TalleTor.Helpers.ListHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            ih = new GarlaRex.Helpers.ImportHelper();

            msh = new MSGHelper();
            // The view model is keyed by the menu item id, and every list, grid and header binding
            // below points into it.
            _viewModel = new EducationManagementViewModel(_fmData.MenuItemId);
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            ApplyingComboBoxesItemssource();
            // The header panel and the voucher display share one header data object, so a change
            // to LastVNo or to any other header field shows in both.
            headerGrid.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._feeCollectionBodyDataSource;
            dgFooter.ItemsSource = _viewModel._feeCollectionSummaryDataSource;
            // The row numbering and row-end handlers are attached in code, so they apply to dgBody
            // from its first row.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // The last voucher label is set here, before the Loaded handler displays it.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // The combo selection handlers are attached after the combos get their item sources in
            // ApplyingComboBoxesItemssource.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboStudent.SelectionChanged += comboStudent_SelectionChanged;
            txtAdmissionNo.LostFocus += txtAdmissionNo_LostFocus;
            // Runs after the grids are bound, because it works on dgBody, dgFooter and the header
            // panel's children.
            ApplyingScreenConfiguration();
            this.Loaded += FeeCollectionUC_Loaded;
        }
        private void ApplyingComboBoxesItemssource()
        {
            // Asks for several master types in one request, listed by TypeId inside an Mst
            // element, and then splits the combined reply into the view model's lists by TypeId.
            List<CommonMstData> mstItemsSource = new List<CommonMstData>();
            XElement xEle = new XElement("Mst",
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.FeeActivationAcademicYear))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Subject))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.FeeStructure))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.FeeComponent))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.StudentRelationship))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Class))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Exam))),
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Section))));
            mstItemsSource = ch.GetMastersListUsingDifferntMasterTypeIds(xEle);
            // Each list keeps only the entries whose TypeId matches its master type, so a type
            // that returns nothing leaves an empty list rather than null.
            _viewModel.AcademicYearList = mstItemsSource.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.FeeActivationAcademicYear))).ToList();
            _viewModel.FeeStructureList = mstItemsSource.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.FeeStructure))).ToList();
            _viewModel.ClassList = mstItemsSource.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Class))).ToList();
            _viewModel.SectionList = mstItemsSource.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Section))).ToList();
            _viewModel.FeeComponentList = mstItemsSource.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.FeeComponent))).ToList();
            // Branches come from a separate branch-wise call rather than from the combined master
            // request.
            _viewModel.BranchList = ch.GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The executive, student and cash/card lists are bound as the view model holds them at
            // this point. GetBranchWiseStudents later replaces StudentList and binds comboStudent
            // again.
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboStudent.ItemsSource = _viewModel.StudentList;
            comboCashCardAccount.ItemsSource = _viewModel.CashCardAccountList;
        }
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Only the TypeId of each label is assigned here.
            lblBranch.TypeId = 7;
            lblAcademicYear.TypeId = Convert.ToInt32(MstTypeId.FeeActivationAcademicYear);
            lblStudent.TypeId = Convert.ToInt32(MstTypeId.StudentRelationship);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblCashCardAccount.TypeId = 6;

        }

        /// <summary>
        /// Each row gets its header number when the grid creates the row, so a row that is deleted
        /// later needs the header refresh done in miFeeComponentsDelete_Click.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Appends an empty body row built on the view model. This is how the trailing blank entry
        /// row is put back after the grid is cleared, filled or edited.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            EduMgmtFeeCollectionBodyData newRow = new EduMgmtFeeCollectionBodyData(_viewModel);
            _viewModel._feeCollectionBodyDataSource.Add(newRow);
        }
        /// <summary>
        /// Sends the menu item id and the user's role id and reads back one XML element. Its
        /// SendSMS and SendEmail attributes set the notification flags, its Header child shapes the
        /// header panel and its Body child shapes the body and footer grids. An empty reply leaves
        /// the defaults.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xele = new XElement("TransactionConfiguration",
                new XElement("TransactionConfigurationData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string result = dch.GetResultFromDataBase(SPName.sp_lormetor_GetEducationManagementTransactionConfigurationValuesBaseOnMenuItemId.ToString(), xele, TransType.Sel.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws on text that is not well-formed XML, so a malformed reply
                // stops the configuration at this point.
                XElement xEle = XElement.Parse(result);
                if (xEle != null && xEle.Attribute("SendSMS") != null)
                {
                    // The attribute holds a number that is turned into a boolean: 0 means off and
                    // any other number means on. Text that is not a number throws here.
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("SendSMS").Value));
                }
                if (xEle != null && xEle.Attribute("SendEmail") != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("SendEmail").Value));
                }
                // Children are handled in document order and matched by exact name. Any child
                // named neither Header nor Body is ignored.
                foreach (XElement xe in xEle.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                    {
                        List<XElement> mainHeaderList = xe.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(mainHeaderList, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(mainHeaderList, wpVoucherDisplay);
                        // Counts the header panel's children that stay visible after
                        // configuration. The loop casts each child to StackPanel, so the count
                        // drives the height tiers in SalesScreenConfigurationAdjustmentProcess.
                        int visibleColumnCount = 0;
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                visibleColumnCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);

                    }
                    else if (xe.Name.ToString() == "Body")
                    {
                        // The body dictionary is passed by reference, so the helper's version
                        // replaces the field.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xe, ref userRequiredBodyDict);
                    }
                }
            }
        }

        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // Header height is set in tiers by the number of visible fields: over 18 gives 250, 16
            // to 18 gives 220, 13 to 15 gives 180, and 10 to 12 gives 150. Nine or fewer leaves
            // the height unchanged.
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

        #region ITransaction Memebers

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Returns 1 when the new save or the update succeeded and 0 otherwise.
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
            // Configuration goes through ConfigHelperForTrans, which gets both the menu data and
            // this screen.
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Hands the menu data to the helper. The save, reprint, delete and view flows all call
        /// this after they finish.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);


        }

        public int CancelTransaction()
        {
            return 1;
        }

        public int DeleteTransaction()
        {
            // Starts the dialog-driven delete.
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.BankDeposit, _fmData);
            return 1;
        }

        public int ImportTransaction()
        {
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
        /// Hands the caller the header date, together with the menu item's LockDays through the out
        /// parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion
        #region For Saving Trans
        /// <summary>
        /// Builds the Trans element that is sent for both a new save and an update. The voucher
        /// element comes first and is followed by the header, education header, body, ledger and
        /// collection elements, each built by the view model from its current state.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xele = new XElement("Trans");
            // The series is built from the date and from the branch, executive and class series
            // texts. The current _voucherSeries is passed back in as the last argument, so a
            // series already set, for example by the manual voucher flow, reaches the helper.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // The voucher element carries the new number, the edited number, the edit flag, the
            // trans id and the manual voucher flag, so the same builder serves new, edited and
            // manual vouchers.
            XElement xVoucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXele = _viewModel.GetHeaderDataXElementForFeeCollection();
            XElement recHeaderXele = _viewModel.GetEduMgmtHeaderDataXElement();
            // The body element is built from every row in the body collection, including the
            // trailing blank row.
            XElement bodyXele = _viewModel.GetExamFeeCollectionBodyXele();
            XElement ledgerXele = _viewModel.GetLedgerDataXElementRowWiseForExamFeeCollection();
            XElement cashCreditXele = _viewModel.GetCollectionDataXElement();
            // In edit mode the voucher element is left out, so the update keeps the stored voucher
            // number rather than issuing a new one.
            if (editMode)
            {
                xele.Add(headerXele, recHeaderXele, bodyXele, ledgerXele, cashCreditXele);
            }
            else
            {
                xele.Add(xVoucher, headerXele, recHeaderXele, bodyXele, ledgerXele, cashCreditXele);
            }
            return xele;
        }
        /// <summary>
        /// Chooses a new save or an update from editMode. On success in either case the screen is
        /// cleared and editMode is reset, so the next save always inserts a new voucher.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int saveClickCheck = 0;

            if (!editMode)
            {
                saveClickCheck = TransSaveProcess();
            }
            else
            {
                // The boolean result of the update is turned into 1 or 0, which matches the
                // integer result of a new save.
                saveClickCheck = Convert.ToInt32(UpdateMechanism(false));
                if (saveClickCheck > 0)
                {
                    // After an update the voucher label goes back to the last new voucher recorded
                    // in _fmData, because the edited voucher is no longer the one on screen.
                    SetColorToTheLastVoucherNo();
                    RefreshTransaction();
                }
            }
            if (saveClickCheck > 0)
            {
                // Clearing here puts back a blank entry row and an empty footer row through
                // ClearingBodyValues.
                ClearingTheTransactionValues();
                editMode = false;
            }
            return saveClickCheck;
        }
        /// <summary>
        /// Returns 1 for a successful save and 0 for a failed save, a failed validation or a
        /// non-zero Import flag.
        /// </summary>
        private int TransSaveProcess()
        {
            int saveClickCheck = 0;
            // This runs the row-end check once before saving, so the grid gets its trailing blank
            // row if the last row is complete.
            dgBodyRowEditEndingProcess(dgBody, null);
            // The normal save path runs only when the Import flag is 0. Otherwise nothing is saved
            // here and 0 is returned.
            if (_viewModel._headerData.Import == 0)
            {
                saveClickCheck = Convert.ToInt32(SaveMechanism());
            }
            return saveClickCheck;
        }

        /// <summary>
        /// Validates, asks for a trans id, builds the XML and sends it with the Sav operation. It
        /// returns true only when the reply is a positive voucher number. A failed validation shows
        /// its own message and returns false without contacting the database.
        /// </summary>
        private bool SaveMechanism()
        {
            bool saveCheck = false;
            if (ValidTransaction())
            {
                // The trans id is worked out just before the XML is built, because
                // GetXElementForSave passes _transId into the voucher element. If the last stored
                // id is 41, this save uses 42.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                XElement xele = GetXElementForSave();
                string voucherNos = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Sav.ToString());
                // The stored procedure returns the new voucher number as text. Text that is not a
                // number, or a number of zero, counts as a failed save.
                saveCheck = int.TryParse(voucherNos, out voucherNo);
                if (saveCheck && voucherNo > 0)
                {
                    // LastVNo joins the series and the number into the label shown at the top of
                    // the screen.
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    // The success message shows the full voucher label built just above, not only
                    // the number.
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                    // Writing the series and number into _fmData keeps SetColorToTheLastVoucherNo
                    // and the next screen in line with this save.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return saveCheck;
        }
        /// <summary>
        /// Runs the import checks in a fixed order: header, row fields, accounts, late fee penalty
        /// account, row amounts and cash/card totals. The first check that fails shows its message
        /// and returns false, so later checks are not run.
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
        /// Starts as true, so an empty grid and rows with no late fee or no payment all pass. The
        /// first row with a late fee and a payment but no positive penalty account id fails the
        /// check at once.
        /// </summary>
        private bool ImportLateFeeValidation()
        {
            bool headerBodyAccountsValidation = true;

            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    // A row that has a late fee and an amount paid must have a penalty account.
                    if (bodyData.LateFeeAmount > 0 && bodyData.AmountPaid > decimal.Zero)
                    {
                        if (bodyData.PenaltyAccount != null && bodyData.PenaltyAccount.BaseData.Id > 0)
                        {
                            headerBodyAccountsValidation = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
            }
            return headerBodyAccountsValidation;
        }

        private bool ImportCashCardValidation()
        {
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                // The import passes only when the amount paid over all rows equals cash plus card
                // over all rows. For example, rows paying 700 and 300 need cash and card that add
                // up to 1000. An empty grid fails.
                if (_viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid) == (_viewModel._feeCollectionBodyDataSource.Sum(x => x.Cash) + _viewModel._feeCollectionBodyDataSource.Sum(x => x.Card)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every row except the last is checked, and the result starts as false. A grid holding
        /// only the blank entry row therefore fails; with rows paying 400 and 900 against payable
        /// amounts of 500 and 900 plus a blank row, the check passes.
        /// </summary>
        public bool ImportBodyAmountValidation()
        {
            bool result = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    // The trailing blank entry row is left out of this check, as it is in the
                    // other import checks.
                    if (i < _viewModel._feeCollectionBodyDataSource.Count() - 1)
                    {
                        i++;
                        if (bodyData.AmountPaid > bodyData.PayableAmount)
                        {
                            return false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only the branch and the academic year are required for an import. Both must be set and
        /// have ids above zero.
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
        /// With ledger posting off, any non-empty grid passes. With it on, each row except the last
        /// needs an income account and a cash/card account with positive ids, so a grid holding
        /// only the blank row fails.
        /// </summary>
        public bool ImportBodyAccountsValidationBasedOnOption()
        {
            bool headerBodyAccountsValidation = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                // Income and cash/card accounts are required on the rows only when ledger posting
                // is turned on. With no rows, the check fails either way.
                if (LoginUserOptions.DoLedgerPostingInFeeCollection)
                {
                    int i = 0;
                    foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                    {
                        if (i < _viewModel._feeCollectionBodyDataSource.Count() - 1)
                        {
                            i++;
                            if (bodyData.IncomeAccount != null && bodyData.IncomeAccount.BaseData.Id > 0)
                            {
                                if (bodyData.CashCardAccount != null && bodyData.CashCardAccount.BaseData.Id > 0)
                                {
                                    headerBodyAccountsValidation = true;
                                }
                                else return false;
                            }
                            else return false;
                        }
                    }
                }
                else headerBodyAccountsValidation = true;
            }
            return headerBodyAccountsValidation;
        }

        /// <summary>
        /// Each row except the last needs a date text, an admission number, a student, a class and
        /// a section, with positive ids and an amount paid above zero. The first row that falls
        /// short fails the whole check, and a grid holding only the blank row returns false.
        /// </summary>
        public bool ImportBodyValidation()
        {
            bool result = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    if (i < _viewModel._feeCollectionBodyDataSource.Count() - 1)
                    {
                        i++;
                        if (!string.IsNullOrEmpty(bodyData.DateAsyyyyMMdd) && !string.IsNullOrEmpty(bodyData.AdmissionNo) && bodyData.Student != null && bodyData.Class != null && bodyData.Section != null)
                        {
                            if (!string.IsNullOrEmpty(bodyData.AdmissionNo) && bodyData.Student.Id > 0 && bodyData.Class.Id > 0 && bodyData.Section.Id > 0 && bodyData.AmountPaid > 0)
                            {
                                result = true;
                            }
                            else return false;
                        }
                        else return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups the imported rows into vouchers and saves each group through
        /// SavingTransactionsProcess. It returns the result of the last group saved, false at the
        /// first failure, and false when any step throws.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            try
            {
                // The grid always ends with a blank entry row, so it is removed first; otherwise
                // it would form its own group and be saved as an empty voucher.
                _viewModel._feeCollectionBodyDataSource.RemoveAt(_viewModel._feeCollectionBodyDataSource.Count - 1);
                // Rows that share date, student, admission no, class, section, bill no and date,
                // remarks, voucher type and executive are saved together as one voucher. Three
                // rows for one student on one day with the same remarks make one voucher; a fourth
                // row with different remarks makes a second one.
                var query = (from t in _viewModel._feeCollectionBodyDataSource
                             group t by new
                             {
                                 t.DateAsyyyyMMdd,
                                 student = t.Student.Id,
                                 t.AdmissionNo,
                                 stdClass = t.Class.Id,
                                 section = t.Section.Id,
                                 t.RefBillNo,
                                 t.RefBillDateAsString,
                                 t.Remarks,
                                 voucherType = t.VoucherType.Id,
                                 executive = t.Executive.Id
                             }
                            into grp
                             select new EduMgmtFeeCollectionBodyData(_viewModel)
                             {
                                 Date = Convert.ToDateTime(grp.Key.DateAsyyyyMMdd),
                                 Student = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.student.ToString()),
                                 AdmissionNo = grp.Key.AdmissionNo,
                                 Class = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.stdClass.ToString()),
                                 Section = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.section.ToString()),
                                 RefBillNo = grp.Key.RefBillNo,
                                 RefBillDate = Convert.ToDateTime(grp.Key.RefBillDateAsString),
                                 Remarks = grp.Key.Remarks,
                                 VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                                 Executive = lh.GetCommonMstData(grp.Key.executive)
                             });
                // The grouping query runs once here, so each master data lookup in the projection
                // happens once per group.
                var list = query.ToList();
                if (list != null && list.Count > 0)
                {
                    foreach (var data in list)
                    {
                        // Collects the rows that belong to the current group. Dates are compared
                        // by calendar day only, so the time part of Date and RefBillDate has no
                        // effect on grouping.
                        var filterList = (from x in _viewModel._feeCollectionBodyDataSource
                                          where x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date)
                                          && x.Student.Id.Equals(data.Student.Id)
                                          && x.AdmissionNo.Equals(data.AdmissionNo)
                                          && x.Class.Id.Equals(data.Class.Id)
                                          && x.Section.Id.Equals(data.Section.Id)
                                          && x.RefBillNo.Equals(data.RefBillNo)
                                          && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                                          && x.Remarks.Equals(data.Remarks)
                                          && x.VoucherType.Id.Equals(data.VoucherType.Id)
                                          && x.Executive.Id.Equals(data.Executive.Id)
                                          select x).ToList();
                        if (filterList != null && filterList.Count > 0)
                        {
                            // Each group is saved in its own call. The loop stops at the first
                            // group that fails, and the groups saved before it stay saved.
                            result = SavingTransactionsProcess(filterList);
                            if (!result)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Saves one group of import rows. It differs from SaveMechanism in that it runs no
        /// validation, shows no success message and sends no SMS; a positive voucher number still
        /// updates LastVNo and _fmData.
        /// </summary>
        private bool SavingTransactionsProcess(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            bool result;
            // Each group gets a fresh trans id, one above the highest stored for this branch and
            // user, so that each voucher in the import has its own id.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
            XElement xele = GetXElementForSave(filterList);
            string voucherNos = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Sav.ToString());
            // voucherNo is overwritten for each group, so after the import loop it holds the
            // number of the last group saved.
            result = int.TryParse(voucherNos, out voucherNo);
            if (result && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return result;
        }

        /// <summary>
        /// Builds the Trans element for one group of import rows. The header, education header and
        /// collection parts come from the group's first row, while the body and ledger parts cover
        /// all of its rows.
        /// </summary>
        private XElement GetXElementForSave(List<EduMgmtFeeCollectionBodyData> filterList)
        {

            XElement xele = new XElement("Trans");
            // The series is built from the screen header's date, branch, executive and class, not
            // from the group's rows.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xVoucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXele = _viewModel.GetHeaderDataXElementForImportFeeCollectionNew(filterList[0]);
            XElement recHeaderXele = _viewModel.GetEduMgmtHeaderDataXElementForImportFeeCollectionNew(filterList[0]);
            XElement bodyXele = _viewModel.GetFeeCollectionBodyXeleForImportFeeCollectionNew(filterList);
            XElement ledgerXele;
            // The import chooses one of two ledger builders depending on the ledger posting
            // option.
            if (!LoginUserOptions.DoLedgerPostingInFeeCollection)
                ledgerXele = _viewModel.GetLedgerDataXElementRowWiseForImportFeeCollectionNew(filterList);
            else ledgerXele = _viewModel.GetLedgerDataXElementRowWiseForImportFeeCollectionNewBasedOnOption(filterList);
            XElement cashCreditXele = _viewModel.GetCollectionDataXElementForImportFeeCollectionNew(filterList[0]);
            if (editMode)
            {
                xele.Add(headerXele, recHeaderXele, bodyXele, ledgerXele, cashCreditXele);
            }
            else
            {
                xele.Add(xVoucher, headerXele, recHeaderXele, bodyXele, ledgerXele, cashCreditXele);
            }
            return xele;
        }

        #endregion
        #region For Editing Trans
        /// <summary>
        /// Validates and then sends the Trans element with the Upd operation. Because editMode is
        /// true at this point, GetXElementForSave leaves out the voucher element. printMode decides
        /// whether the edited series and number are copied into the fields that printing reads.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool saveCheck = false;
            if (ValidTransaction())
            {
                XElement xele = GetXElementForSave();

                string warningMsg = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Upd.ToString());
                // An update counts as successful only when the procedure returns nothing; any
                // returned text is treated as a warning and the update is not treated as saved.
                if (string.IsNullOrEmpty(warningMsg))
                {
                    if (printMode)
                    {
                        // When an edit is printed, the saved edited series and number are put back
                        // into the fields that PrintMechanism reads, so the receipt carries the
                        // edited voucher rather than the last new one.
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    saveCheck = true;
                    // Resetting the trans id keeps the next new save from reusing the id of the
                    // voucher that was just edited.
                    _viewModel._transId = 0;
                    // The message label joins the current series with editedVoucherNo. Without
                    // printing, that series is the one GetXElementForSave just built.
                    string lastVSNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction '" + lastVSNo + "' updated successfully.");

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return saveCheck;
        }
        /// <summary>
        /// Rebuilds the voucher label from the last series and number saved in _fmData and shows it
        /// with the default display, which drops the edit or view marking.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
        }
        #endregion
        #region For Editing Trans
        /// <summary>
        /// Opens the edit dialog. After OK, a positive number with a series loads that voucher;
        /// anything else opens the dialog again through EditTransaction, so the user stays in the
        /// dialog until they enter a usable voucher or cancel. Cancel does nothing.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                if (editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                {
                    var voucherSeries_Edit = editWindow.VoucherSeries;
                    var voucherNo_Edit = editWindow.VoucherNo;
                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                }
                else EditTransaction();
            }
        }
        /// <summary>
        /// Any exception while loading, including a reply that is not well-formed XML, is shown as
        /// an error message and leaves editMode as it was.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string response = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                // An empty response means the voucher was not found or could not be loaded, so the
                // edit dialog is shown again.
                if (string.IsNullOrEmpty(response))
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
        /// Fetches the stored voucher with the GBb operation and, after the OTP step, loads it into
        /// the screen in edit mode. It returns the raw reply text, which the callers check only for
        /// being empty.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xele = new XElement("Voucher",
                new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Edit),
                        new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.GBb.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The voucher is loaded only after the OTP step passes. If it is refused, the
                // screen keeps its current values.
                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                {
                    // The screen is cleared before the stored voucher is filled in, so rows from
                    // the previous entry cannot mix with the edited voucher.
                    ClearingTheTransactionValuesInEditMode();
                    XElement xeleresult = XElement.Parse(result);
                    // editMode is set before filling, so the view model's fill method receives
                    // true.
                    editMode = true;
                    _viewModel.FillValuesOfTheExamFeeTransactionForTheEditedVoucherNo(xeleresult, editMode);
                    // The edited number comes from the request, while the label below comes from
                    // the reply.
                    editedVoucherNo = voucherNo_Edit;
                    // The grid is given back its trailing blank entry row after the stored rows
                    // are loaded.
                    AddNewRowToTheDataGridWithHeaderMstValues();
                    string editedVoucher = tvh.GetEditedVoucherVS(xeleresult);
                    _viewModel._headerData.LastVNo = editedVoucher;
                    // Display mode 1 marks the label as the voucher being edited.
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    // The series part of the split voucher label is kept, so later updates and
                    // prints use the series of the edited voucher.
                    var voucherSeriesAndNoArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucher);
                    editedVoucherSeries = voucherSeriesAndNoArray[0];
                    // The summary is rebuilt and the amount paid recalculated before the cash
                    // split below, which depends on the header's AmountPaid.
                    _viewModel.UpdateSummaryDataforFeeCollection();
                    _viewModel.UpdateAmountPaidInBodyForFeeCollection();
                    // Cash is whatever part of the paid amount is not on card. For example, a paid
                    // amount of 1500 with 500 on card gives 1000 in cash.
                    _viewModel._headerData.Cash = _viewModel._headerData.AmountPaid - _viewModel._headerData.Card;
                }
            }
            else
            {
                // An empty reply clears editMode and opens the edit dialog again.
                msh.MessageBox(MessageType.Success, "Please Enter Valid VoucherNo.");
                editMode = false;
                EditTransaction();
            }
            return result;
        }
        /// <summary>
        /// Clears the header and the body through the view model and puts a fresh footer object
        /// into _summaryDataSource. No blank body row is added here; EditProcess appends one after
        /// the stored rows are filled in.
        /// </summary>
        private void ClearingTheTransactionValuesInEditMode()
        {
            ClearingHeaderValues();
            _viewModel.ClearingBodyValues();
            _viewModel._summaryDataSource.Clear();
            _viewModel._summaryData = new EducationManagementFooterData(_viewModel);
            _viewModel._summaryDataSource.Add(_viewModel._summaryData);
        }
        #endregion
        #region For Design transaction
        /// <summary>
        /// Opens the print design helper in preview mode and passes it a new header and two new
        /// body objects built on the view model.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            var header = new EducationManagementHeaderData(_viewModel);
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.PrintPreview.ToString());
            pdh.PrintDesignProcess(header, new EduMgmtFeeCollectionBodyData(_viewModel), new EduMgmtFeeCollectionBodyData(_viewModel), PrintMode.PrintPreview.ToString());
        }
        #endregion
        #region For Printing Trans
        /// <summary>
        /// Updates the summary first so the receipt totals match the grid. A new entry is saved and
        /// printed only when the save returns 1. An edit is updated with printMode true, so the
        /// receipt carries the edited voucher, and editMode is cleared after printing.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool result = false;
            _viewModel.UpdateSummaryDataforFeeCollection();
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism();
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    result = PrintMechanism();
                    editMode = false;
                }
            }
            return true;
        }
        /// <summary>
        /// Picks between a single receipt, one receipt per paid row and one receipt per voucher
        /// number, and clears the screen after a successful print.
        /// </summary>
        private bool PrintMechanism()
        {
            bool pcCheck = false;
            // A single receipt is printed unless row-wise or type-wise split is set. In edit mode
            // a single receipt is always printed, even when a split flag is set.
            if ((!_viewModel._headerData.IsSplit && !_viewModel._headerData.TypeWiseSplit) || editMode)
            {
                // The header takes the voucher fields that the save, update, reprint or manual
                // flow left in voucherNo and _voucherSeries.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                // With email on, the helper is told the voucher label and the student's email
                // address before it prints.
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.Email;
                }
                // Only rows with an amount paid above zero appear on the receipt. If no row
                // qualifies, nothing is printed and pcCheck stays false.
                List<EduMgmtFeeCollectionBodyData> filterList = (from x in _viewModel._feeCollectionBodyDataSource where x.AmountPaid > 0 select x).ToList();
                if (filterList != null && filterList.Count > 0)
                {
                    // The header data is passed as a whole, so every header field filled during
                    // entry appears on the receipt.
                    pcCheck = ph.PrintProcess(_viewModel._headerData, filterList, _viewModel._feeCollectionSummaryData, true);
                }

            }
            else if (_viewModel._headerData.IsSplit) pcCheck = PrintMechanismForRowWiseSplit();
            else if (_viewModel._headerData.TypeWiseSplit) pcCheck = PrintMechanismForTypeWiseSplit();
            // The screen is cleared only after a successful print, so a failed print leaves the
            // entry in place to try again.
            if (pcCheck)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
            }
            return pcCheck;
        }

        /// <summary>
        /// Prints one receipt per row with a payment, using that row's own voucher fields and
        /// amounts. pcCheck reflects the last receipt printed and stays false when no row has a
        /// payment.
        /// </summary>
        private bool PrintMechanismForRowWiseSplit()
        {
            bool pcCheck = false;
            int printDesgTimes = 0;
            List<PrintOptionsData> pdList = new List<PrintOptionsData>();
            ObservableCollection<PrintOptionsData> pdItemSource = new ObservableCollection<PrintOptionsData>();
            foreach (EduMgmtFeeCollectionBodyData data in _viewModel._feeCollectionBodyDataSource)
            {
                // Row-wise split prints one receipt for each row with an amount paid. The header
                // is overwritten with that row's voucher and amounts before each receipt.
                if (data.AmountPaid > decimal.Zero)
                {
                    // A new print helper is created for each receipt, while the design list
                    // fetched by the first helper is reused by the later ones.
                    NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                    SetHeaderFeildsForRowWiseSplit(data);

                    if (sendEmail)
                    {
                        ph._emailPrintHelper = true;
                        ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                        ph._toMailId = _viewModel._headerData.Email;
                    }

                    List<EduMgmtFeeCollectionBodyData> list = new List<EduMgmtFeeCollectionBodyData>();
                    list.Add(data);
                    EduMgmtFeeCollectionSummaryData summaryData = UpdateSummaryDataForRowWiseSplit(data);
                    printDesgTimes++;
                    // The print design list is fetched only for the first receipt printed, and the
                    // same designs are reused for every receipt after it, so the design is not
                    // asked for again on each receipt.
                    if (printDesgTimes == 1)
                    {
                        pdList = ph.GetPrintDesign();
                        if (pdList != null && pdList.Count > 0)
                        {
                            pdItemSource = ph.GetPrintOptionsDataSource();
                        }
                    }
                    // When designs exist, the selected-design path prints the receipt; otherwise
                    // the standard PrintProcess is used with its last argument set to 1.
                    if (pdList.Count > 0) { ph.PrintProcessForSelectedDesign(pdList, pdItemSource, _viewModel._headerData, list, summaryData, 1); pcCheck = true; }
                    else
                    {

                        pcCheck = ph.PrintProcess(_viewModel._headerData, list, summaryData, true, 1);
                    }

                }
            }
            return pcCheck;
        }
        /// <summary>
        /// Groups the body rows by voucher number and prints one receipt per group. pcCheck
        /// reflects the last group printed.
        /// </summary>
        private bool PrintMechanismForTypeWiseSplit()
        {
            bool pcCheck = false;
            // Type-wise split prints one receipt for each distinct voucher number found in the
            // body rows.
            var vNoList = _viewModel._feeCollectionBodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
            List<PrintOptionsData> pdList = new List<PrintOptionsData>();
            ObservableCollection<PrintOptionsData> pdItemSource = new ObservableCollection<PrintOptionsData>();
            int printDesgTimes = 0;
            if (vNoList != null && vNoList.Count > 0)
            {
                foreach (var vNo in vNoList)
                {
                    // Rows are collected by matching VoucherNo, so rows without a number of their
                    // own fall into the group for the default number.
                    List<EduMgmtFeeCollectionBodyData> bodyList = (from x in _viewModel._feeCollectionBodyDataSource where x.VoucherNo.Equals(vNo) select x).ToList();
                    if (bodyList != null && bodyList.Count > 0)
                    {
                        NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                        // The list overload of SetHeaderFeildsForRowWiseSplit sets the header from
                        // the whole group.
                        SetHeaderFeildsForRowWiseSplit(bodyList);

                        if (sendEmail)
                        {
                            ph._emailPrintHelper = true;
                            ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                            ph._toMailId = _viewModel._headerData.Email;
                        }
                        // Rows in a voucher group that have nothing paid are left off that group's
                        // receipt. A group where no row has a payment prints no receipt at all.
                        List<EduMgmtFeeCollectionBodyData> list = (from x in bodyList where x.AmountPaid > 0 select x).ToList();
                        if (list != null && list.Count > 0)
                        {
                            // The footer totals are built from every row in the group, including
                            // rows with nothing paid, while the receipt lists only the paid rows.
                            EduMgmtFeeCollectionSummaryData summaryData = UpdateSummaryDataForRowWiseSplit(bodyList);
                            printDesgTimes++;
                            if (printDesgTimes == 1)
                            {
                                pdList = ph.GetPrintDesign();
                                if (pdList != null && pdList.Count > 0)
                                {
                                    pdItemSource = ph.GetPrintOptionsDataSource();
                                }
                            }
                            if (pdList.Count > 0) { ph.PrintProcessForSelectedDesign(pdList, pdItemSource, _viewModel._headerData, list, summaryData, 1); pcCheck = true; }
                            else
                            {
                                pcCheck = ph.PrintProcess(_viewModel._headerData, list, summaryData, true, 1);
                            }
                        }
                    }
                }
            }
            return pcCheck;
        }

        /// <summary>
        /// Copies one row's voucher series, number, paid, cash, card and balance figures into the
        /// header so the receipt header matches that row. The balance due becomes the header's
        /// AmounttobePaid.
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
            // The group's voucher series and number are taken from its first row, since every row
            // in a type-wise group shares one voucher number.
            _viewModel._headerData.VoucherSeries = bodyList[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = bodyList[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            // The header's paid amount is the sum over the group, while cash, card and balance are
            // taken from the group's first row.
            _viewModel._headerData.AmountPaid = bodyList.Sum(x => x.AmountPaid);
            _viewModel._headerData.Cash = bodyList[0].Cash;
            _viewModel._headerData.Card = bodyList[0].Card;
            _viewModel._headerData.AmounttobePaid = bodyList[0].BalanceDue;
        }
        /// <summary>
        /// Builds a footer that holds only this row's figures, and sets the header's FeeDue from
        /// them.
        /// </summary>
        private EduMgmtFeeCollectionSummaryData UpdateSummaryDataForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            EduMgmtFeeCollectionSummaryData summaryData = new EduMgmtFeeCollectionSummaryData();
            summaryData.FeeAmount = data.FeeAmount;
            summaryData.LateFeeAmount = data.LateFeeAmount;
            summaryData.AlreadyGivenDisc = data.AlreadyGivenDisc;
            summaryData.PayableAmount = data.PayableAmount;
            summaryData.AmountPaid = data.AmountPaid;
            summaryData.Discount = data.Discount;
            summaryData.BalanceDue = data.BalanceDue;
            summaryData.ReceivedAmount = data.ReceivedAmount;
            // Fee due is the payable amount minus what was paid and discounted. For example,
            // payable 1000, paid 600 and discount 100 leave 300 due.
            _viewModel._headerData.FeeDue = summaryData.PayableAmount - (summaryData.AmountPaid + summaryData.Discount);
            return summaryData;
        }

        /// <summary>
        /// FeeDue works over the group totals. For example, payable amounts of 600 and 400, paid
        /// amounts of 500 and 300 and a discount of 50 give 1000 - (800 + 50) = 150.
        /// </summary>
        private EduMgmtFeeCollectionSummaryData UpdateSummaryDataForRowWiseSplit(List<EduMgmtFeeCollectionBodyData> bodyList)
        {
            EduMgmtFeeCollectionSummaryData summaryData = new EduMgmtFeeCollectionSummaryData();
            // The footer figures are totals over the group.
            summaryData.FeeAmount = bodyList.Sum(x => x.FeeAmount);
            summaryData.LateFeeAmount = bodyList.Sum(x => x.LateFeeAmount);
            summaryData.AlreadyGivenDisc = bodyList.Sum(x => x.AlreadyGivenDisc);
            summaryData.PayableAmount = bodyList.Sum(x => x.PayableAmount);
            summaryData.AmountPaid = bodyList.Sum(x => x.AmountPaid);
            summaryData.Discount = bodyList.Sum(x => x.Discount);
            summaryData.BalanceDue = bodyList.Sum(x => x.BalanceDue);
            summaryData.ReceivedAmount = bodyList.Sum(x => x.ReceivedAmount);
            _viewModel._headerData.FeeDue = summaryData.PayableAmount - (summaryData.AmountPaid + summaryData.Discount);
            return summaryData;
        }

        #endregion
        #region For Reprinting Trans
        /// <summary>
        /// Opens the reprint dialog. After OK, a positive number with a series is loaded and
        /// printed and the screen is then refreshed; anything else opens the dialog again. Cancel
        /// does nothing.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow rw = new ReprintWindow(_fmData.MenuItemId);
            rw.txtVoucherSeries.Focus();
            rw.cwin.ShowDialog();
            if (rw.cwin.OKClicked)
            {
                if (rw.VoucherNo > 0 && !string.IsNullOrEmpty(rw.VoucherSeries))
                {
                    var voucherSeries_Reprint = rw.VoucherSeries;
                    var voucherNo_Reprint = rw.VoucherNo;
                    // The reprinted voucher is stored in the screen's fields before it is loaded,
                    // so PrintMechanism has a voucher number to print with.
                    voucherNo = voucherNo_Reprint;
                    _voucherSeries = voucherSeries_Reprint;
                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                    // RefreshTransaction runs after the print whether or not the print succeeded.
                    RefreshTransaction();
                }
                else ReprintTransaction();
            }

            return true;
        }

        /// <summary>
        /// Loads a stored voucher with the GBb operation and prints it through PrintMechanism. It
        /// returns the print result, or false when the voucher is not found or any step throws; a
        /// voucher that is not found opens the reprint dialog again.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xele = new XElement("Voucher",
                     new XElement("VoucherData",
                         new XAttribute("MenuItemId", _fmData.MenuItemId),
                         new XAttribute("VS", voucherSeries_Reprint),
                         new XAttribute("VN", voucherNo_Reprint)));
                string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.GBb.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The screen is cleared before filling, so the previous entry's rows cannot
                    // appear on the reprint.
                    ClearingTheTransactionValues();
                    XElement xeleresult = XElement.Parse(result);
                    string editedVoucher = tvh.GetEditedVoucherVS(xeleresult);
                    var voucherSeriesAndNoArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucher);
                    // The series is taken from the stored voucher's own label, which replaces
                    // whatever the caller passed in.
                    _voucherSeries = voucherSeriesAndNoArray[0];
                    // editMode is passed as it currently stands; it also decides whether
                    // PrintMechanism prints a single receipt or honours the split flags.
                    _viewModel.FillValuesOfTheExamFeeTransactionForTheEditedVoucherNo(xeleresult, editMode);
                    _viewModel.UpdateSummaryDataforFeeCollection();
                    // The header's paid amount is recalculated as the sum of the body rows, so the
                    // reprint shows the total of the stored rows.
                    UpdateAmountPaidInBodyForFeeCollectionForReprint();
                    _viewModel._headerData.Cash = _viewModel._headerData.AmountPaid - _viewModel._headerData.Card;
                    bool printed = PrintMechanism();
                    // After printing, the series goes back to the last new voucher's series, so a
                    // later new save starts from it.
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

        public void UpdateAmountPaidInBodyForFeeCollectionForReprint()
        {
            // The header total becomes the plain sum of the rows' AmountPaid, so rows paying 250
            // and 750 give 1000.
            _viewModel._headerData.AmountPaid = _viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
        }
        /// <summary>
        /// Uses the base-menu overload when the menu item has a base menu, and the overload with
        /// the extra argument 1 otherwise. It always returns true.
        /// </summary>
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
        #endregion
        /// <summary>
        /// Runs the header, ledger account, body total and row amount checks in that order and
        /// stops at the first that fails. The ledger check shows its own message and moves focus,
        /// so this method shows no second message in that case.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (HeaderValidation())
            {
                if (HeaderandBodyValidationForLedger())
                {
                    if (BodyValidation())
                    {
                        if (BodyAmountValidation())
                        {
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Amount should not be greater than Fee Amount/Balance.");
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
        /// Checks every row, including the trailing blank row, and returns false at the first row
        /// whose AmountPaid exceeds its PayableAmount. A row paying 1200 against 1000 payable fails
        /// the whole body.
        /// </summary>
        public bool BodyAmountValidation()
        {
            bool result = false;
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    // Any row paying more than its payable amount fails the whole check. An empty
                    // grid also fails.
                    if (bodyData.AmountPaid > bodyData.PayableAmount)
                    {
                        return false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Needs the date text and the admission number to be non-empty, and the branch, academic
        /// year, student, class and section to be set with ids above zero.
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
        /// <summary>
        /// A total of zero fails even when rows exist. Rows paying 0 and 500 give 500 and pass.
        /// </summary>
        public bool BodyValidation()
        {
            if (_viewModel._feeCollectionBodyDataSource.Count > 0)
            {
                // The body is valid when the total paid over all rows is above zero, even if some
                // rows have nothing paid.
                decimal AmountPaidTotal = _viewModel._feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
                if (AmountPaidTotal > 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool HeaderandBodyValidationForLedger()
        {
            bool result = false;
            // The cash/card account in the header is required only when ledger posting is turned
            // on.
            if (LoginUserOptions.DoLedgerPostingInFeeCollection)
            {
                if (_viewModel._headerData.CashCardAccount != null && _viewModel._headerData.CashCardAccount.BaseData.Id > 0)
                {
                    result = true;
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please Enter Cash/Card/AC Field in header.");
                    comboCashCardAccount.Focus();
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The header is cleared before the body, and ClearingBodyValues then adds the blank entry
        /// row and a new footer row.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingBodyValues();
        }
        private void ClearingHeaderValues()
        {
            // Branch, academic year, executive and the cash/card account are not set here, so
            // those selections carry over to the next entry.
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
            _viewModel._headerData.InstrumentType = string.Empty;
            _viewModel._headerData.InstrumentDetails = string.Empty;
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
            // After clearing, the body gets a fresh blank entry row and an empty summary row, so
            // the grids are never left empty.
            _viewModel._feeCollectionBodyDataSource.Add(new EduMgmtFeeCollectionBodyData(_viewModel));
            _viewModel._feeCollectionSummaryDataSource.Clear();
            _viewModel._feeCollectionSummaryData = new EduMgmtFeeCollectionSummaryData();
            _viewModel._feeCollectionSummaryDataSource.Add(_viewModel._feeCollectionSummaryData);
        }

        #region For Cancel Trans in sales

        /// <summary>
        /// Opens the delete dialog with the header date. After OK, the entered series and number go
        /// to the two-argument overload; Cancel ends the flow.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow ndWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ndWin.txtVoucherNo.Focus();
            ndWin.cwin.ShowDialog();
            if (ndWin.cwin.OKClicked)
            {
                DeleteMechanism(ndWin.VoucherSeries, ndWin.VoucherNo);
            }
        }
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A missing series, or a voucher number of zero or less, reopens the dialog rather
            // than attempting a delete.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // The deletion helper receives the menu data, the voucher and the stored procedure
                // name, and its integer result decides what happens next.
                int deleteClickCheck = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.sp_lormetor_SaveTransMstXmlApi.ToString());
                // A result of 3 from the deletion helper reopens the delete dialog. Any other
                // result refreshes the screen.
                if (deleteClickCheck == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else DeleteMechanism();
        }
        #endregion
        /// <summary>
        /// Opens the edit dialog titled for viewing. OK loads the voucher through ViewMechanism,
        /// and Cancel refreshes the screen.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                ViewMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
            else RefreshTransaction();
        }
        /// <summary>
        /// A missing series, or a number of zero or less, does nothing at all; unlike delete, no
        /// dialog is opened again.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // View goes through the same loading path as edit, including the OTP step.
                // editMode is then set back to false so a later save cannot update the viewed
                // voucher.
                string response = EditProcess(viewVoucherSeries, viewVoucherNo);
                // Display mode 2 marks the voucher label as a viewed voucher. The edit flow uses
                // mode 1 instead.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(response))
                {
                    editMode = false;
                    // The session flag is set only when the voucher was loaded, so an empty reply
                    // refreshes the screen instead.
                    LoginUserSession._viewTransactionClicked = true;
                }
                else RefreshTransaction();
            }
        }

        #region For Manual Voucher

        /// <summary>
        /// An edit in progress is abandoned first: the screen is cleared and the last new voucher
        /// label is restored before the manual number dialog opens. The method always returns 1.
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
        private void ManuVoucherProcess()
        {
            // The series is built fresh here. The manual flag 0 and an empty previous series are
            // passed, so no earlier series is carried into the manual number dialog.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.Class.VoucherSeriesText, 0, string.Empty);
            // The dialog receives the series just built and the header's current number, and
            // reports the chosen series, the number and whether Save or Print was pressed.
            ManualVoucherNoData mData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mData.saveClicked || mData.printClicked)
            {
                _viewModel._headerData.VoucherNo = mData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mData.VoucherSeries;
                // A manual voucher number of zero or less is ignored, and no save or print
                // happens.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mData.saveClicked)
                    {
                        // With ManualVoucher at 1, the save sends the manual flag together with
                        // the dialog's series and voucherNo in the voucher element. The result is
                        // not used here.
                        int sClick = SaveTransaction();
                    }
                    else if (mData.printClicked)
                    {
                        // Printing takes the same save-then-print path as PrintTransaction, with
                        // the manual number in place.
                        bool pClick = PrintTransaction();
                    }
                }
            }
            // The manual voucher flag and number are always reset, whether or not the save or
            // print went ahead, so the next normal save gets an automatic number.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion
        #region For Row Editing Event And Adding Rows Dynamically
        /// <summary>
        /// Adds a blank row when every row is complete, then rebuilds the footer so it includes the
        /// row just edited.
        /// </summary>
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
            _viewModel.UpdateSummaryDataforFeeCollection();
        }
        /// <summary>
        /// e is null when TransSaveProcess calls this directly, and it is passed on to the focus
        /// helper as is.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                AddNewRowToTheDataGridWithHeaderMstValues();
                GarlaRex.Helpers.DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        /// <summary>
        /// Every row's FeeComponent, FeeAccount and Class must be non-null here, since their ids
        /// are read directly. A grid whose last row is still blank returns false, which is how only
        /// one blank row is kept.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (var data in _viewModel._feeCollectionBodyDataSource)
            {
                // A new row can be added only when every existing row has a fee component, a fee
                // account and a class, and a fee amount that is not zero. This allows at most one
                // unfinished row in the grid at a time.
                if (!(data.FeeComponent.Id >= 1 && data.FeeAccount.BaseData.Id >= 1 && data.Class.Id >= 1) || data.FeeAmount == 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Looks the typed admission number up within the selected branch with the StB operation. A
        /// match fills the student, class, section and roll number from the master lists; when no
        /// branch or no number is given, the student fields are still cleared.
        /// </summary>
        private void txtAdmissionNo_LostFocus(object sender, RoutedEventArgs e)
        {
            // The student fields are cleared before the lookup, so a failed lookup cannot leave
            // the previous student's class and section on screen.
            _viewModel._headerData.Student = null;
            _viewModel._headerData.Class = null;
            _viewModel._headerData.Section = null;
            _viewModel._headerData.AcdClass = null;
            _viewModel._headerData.AcdSection = null;
            _viewModel._headerData.RollNo = string.Empty;
            if (!string.IsNullOrEmpty(_viewModel._headerData.AdmissionNo) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                XElement xele = new XElement("AdmissionNo",
                new XElement("AdmissionNoData", new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id),
                    new XAttribute("AdmissionNo", _viewModel._headerData.AdmissionNo)));
                // The request carries the branch id and the admission number in an AdmissionNo
                // element.
                string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.StB.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    foreach (XElement xe in resultXEle.Elements())
                    {
                        // If the lookup returns several elements, the last element's values are
                        // the ones kept.
                        _viewModel._headerData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xe.Attribute("ClassId").Value), _viewModel.ClassList);
                        _viewModel._headerData.Section = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xe.Attribute("SectionId").Value), _viewModel.SectionList);
                        _viewModel._headerData.Student = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xe.Attribute("StudentId").Value), _viewModel.StudentList);
                        _viewModel._headerData.RollNo = xe.Attribute("RollNo").Value;
                    }
                }
                else
                {
                    // An admission number that is not found is cleared, so an unknown number
                    // cannot be saved.
                    _viewModel._headerData.AdmissionNo = string.Empty;
                }
                // Personal details and the received amount are fetched after every lookup, found
                // or not, while a branch and a number are present.
                _viewModel.GetPersonalInfooftheStudent();
                GetTotalReceivedAmountoftheStudent();
            }
        }

        /// <summary>
        /// Fetches the amount already received from the student in the selected academic year with
        /// the Pdd operation. With no academic year the amount is set to 0 without a request. When
        /// a year is set, Student must be non-null, because its id is read.
        /// </summary>
        private void GetTotalReceivedAmountoftheStudent()
        {
            if (_viewModel._headerData.AcademicYear == null)
            {
                _viewModel._headerData.AlreadyReceivedAmount = 0;
                return;
            }
            XElement xele = new XElement("FeeComponent",
                    new XElement("FeeComponentData",
                        new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                        new XAttribute("StudentId", _viewModel._headerData.Student.Id)));
            var result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Pdd.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                foreach (XElement x in xEle.Elements())
                {
                    // Only the last returned element's amount is kept. An empty result sets the
                    // received amount to 0.
                    _viewModel._headerData.AlreadyReceivedAmount = Convert.ToDecimal(x.Attribute("AlreadyReceivedAmount").Value);
                }
            }
            else
            {
                _viewModel._headerData.AlreadyReceivedAmount = 0;
            }
        }

        /// <summary>
        /// A branch change reloads the student list, so students from another branch cannot be
        /// chosen.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetBranchWiseStudents();
        }

        /// <summary>
        /// A branch with an id of zero or less, or no branch at all, gives an empty student list.
        /// The combo is bound again in either case.
        /// </summary>
        private void GetBranchWiseStudents()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                _viewModel.StudentList = lh.GetAdmittedStudentsList(_viewModel._headerData.Branch.BaseData.Id);
            }
            else _viewModel.StudentList = new List<CommonMstData>();
            comboStudent.ItemsSource = _viewModel.StudentList;
        }

        /// <summary>
        /// Fetches the chosen student's class, section, admission number and roll number with the
        /// Stu operation, then their earlier class, personal details and received amount. With no
        /// student or no branch chosen, the student-dependent header fields are cleared instead.
        /// </summary>
        private void comboStudent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The body and footer are reset first, so fee rows from the previous student cannot be
            // saved against the new one.
            ClearBodyFooteronStudentSelectionChanged();
            if (_viewModel._headerData.Student != null && _viewModel._headerData.Branch != null && _viewModel._headerData.Student.Id > 0 && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                XElement xele = new XElement("Student",
                    new XElement("StudentData",
                        new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id),
                        new XAttribute("StudentId", _viewModel._headerData.Student.Id)));
                string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Stu.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    foreach (XElement xe in resultXEle.Elements())
                    {
                        _viewModel._headerData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xe.Attribute("ClassId").Value), _viewModel.ClassList);
                        _viewModel._headerData.Section = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xe.Attribute("SectionId").Value), _viewModel.SectionList);
                        _viewModel._headerData.AdmissionNo = xe.Attribute("AdmissionNo").Value;
                        _viewModel._headerData.RollNo = xe.Attribute("RollNo").Value;
                        // The earlier class lookup runs once for each returned element, so it
                        // always works from the class just set.
                        GetPreviousClassAndSectionOfStudent();
                    }
                }
                else
                {
                    // An empty reply clears the student's class, section, admission number and
                    // roll number, but the personal details and the received amount are still
                    // fetched below.
                    _viewModel._headerData.Class = null;
                    _viewModel._headerData.Section = null;
                    _viewModel._headerData.AcdClass = null;
                    _viewModel._headerData.AcdSection = null;
                    _viewModel._headerData.AdmissionNo = string.Empty;
                    _viewModel._headerData.RollNo = string.Empty;
                }
                _viewModel.GetPersonalInfooftheStudent();
                GetTotalReceivedAmountoftheStudent();
            }
            else
            {
                // When no valid student or branch is chosen, the personal details and the received
                // amount are reset here, because no lookup runs.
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
        /// Replaces the body with a single blank row, puts in a fresh footer object and sets the
        /// header's paid, cash and card amounts to 0.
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

        /// <summary>
        /// Looks up the student's class history with the UAC operation and sets AcdClass and
        /// AcdSection from the first entry that matches the current academic year and student by
        /// name. An exception anywhere in the lookup leaves both fields unchanged.
        /// </summary>
        private void GetPreviousClassAndSectionOfStudent()
        {
            try
            {
                if (_viewModel._headerData.Student != null && _viewModel._headerData.Student.Id > 0)
                {
                    XElement xele = new XElement("Student",
                new XElement("StudentData",
                    new XAttribute("StudentId", _viewModel._headerData.Student.Id)));
                    // A new EducationManagementData is passed as the row type for the report
                    // reader, and the results are cast back to that type.
                    var resultList = dch.GetReportDataList(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.UAC.ToString(), new RalbeFen.EducationManagement.Transactions.EducationManagementData()).Cast<RalbeFen.EducationManagement.Transactions.EducationManagementData>().ToList();
                    if (resultList != null && resultList.Count > 0)
                    {
                        // Earlier classes are matched by the academic year and student names, not
                        // by ids. The first match supplies the class and section.
                        var resulteDataByFilter = resultList.Where(x => x.AcademicYear.Equals(_viewModel._headerData.AcademicYear.Name) && x.Student.Equals(_viewModel._headerData.Student.Name)).ToList();
                        if (resulteDataByFilter != null && resulteDataByFilter.Count > 0)
                        {
                            _viewModel._headerData.AcdClass = lh.GetCommonMstDataByGivenNameandList(resulteDataByFilter[0].StClass, _viewModel.ClassList);
                            _viewModel._headerData.AcdSection = lh.GetCommonMstDataByGivenNameandList(resulteDataByFilter[0].Section, _viewModel.SectionList);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The footer is recalculated after the amounts change, so its totals follow the rows at
        /// once.
        /// </summary>
        private void chbxAutoFill_Click(object sender, RoutedEventArgs e)
        {
            // Auto fill sets every row's amount paid to its payable amount; unticking it sets
            // every row back to zero. The footer is recalculated after either change.
            if (_viewModel._headerData.AutoFill == 1)
            {
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    bodyData.AmountPaid = bodyData.PayableAmount;
                }
            }
            if (_viewModel._headerData.AutoFill == 0)
            {
                foreach (var bodyData in _viewModel._feeCollectionBodyDataSource)
                {
                    bodyData.AmountPaid = 0;
                }
            }
            _viewModel.UpdateSummaryDataforFeeCollection();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // The search window gets the view model itself, and nothing further runs here when OK
            // is pressed.
            FeeCollectionSearchStudentUC searchStudentWindow = new FeeCollectionSearchStudentUC(_viewModel);
            searchStudentWindow.cwin.ShowDialog();
            if (searchStudentWindow.cwin.OKClicked)
            {

            }
        }

        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            // Ticking Card moves the whole paid amount to card and sets cash to zero; unticking
            // moves it all back to cash.
            _viewModel._headerData.Card = _viewModel._headerData.AmountPaid;
            _viewModel._headerData.Cash = 0;
        }

        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Cash = _viewModel._headerData.AmountPaid;
            _viewModel._headerData.Card = 0;
        }

        private void radiobtnByStudent_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing By Student turns off the admission number panel and turns on the student
            // panel; By Admission No does the reverse. Each does so only when its header flag is
            // above zero.
            if (_viewModel._headerData.ByStudent > 0)
            {
                spAdmissionNo.IsEnabled = false;
                spStudent.IsEnabled = true;
            }
        }

        private void radiobtnByAdmissionNo_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ByAdmissionNo > 0)
            {
                spStudent.IsEnabled = false;
                spAdmissionNo.IsEnabled = true;
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the branch combo is handled against the view model's branch list.
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }
        private void comboStudent_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The header branch must be set before the student combo is used, since its BaseData
            // is passed to the helper.
            ch.ComboMastersPreviewKeyDownForBranchWiseForEducation(MstTypeId.StudentRelationship, sender as ComboBox, e, _viewModel.StudentList, MasterType.CommonMst, _viewModel._headerData.Branch.BaseData);
        }
        private void comboStudent_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.ComboBoxPreviewTextInputForBranchWiseForEducation(MstTypeId.StudentRelationship, sender as ComboBox, e, _viewModel.StudentList, MasterType.CommonMst, _viewModel._headerData.Branch.BaseData);
        }

        #region For Fee Collection Body
        /// <summary>
        /// The row comes from the combo's DataContext, so the account and amount are applied to the
        /// row that owns this combo.
        /// </summary>
        private void comboFeeComponent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            EduMgmtFeeCollectionBodyData data = cb.DataContext as EduMgmtFeeCollectionBodyData;
            if (data != null)
            {
                ApplyFeeAccount(data);
            }
        }
        /// <summary>
        /// Fetches the fee account and the amount for the row's component and fee structure with
        /// the GFA operation. The row's FeeStructure must be non-null when a component is chosen.
        /// Clearing the component clears the account and resets both the fee and the paid amount to
        /// 0.
        /// </summary>
        private void ApplyFeeAccount(EduMgmtFeeCollectionBodyData data)
        {

            if (data.FeeComponent != null && data.FeeComponent.Id > 0)
            {
                XElement xele = new XElement("FeeComponent",
                new XElement("FeeComponentData",
                    new XAttribute("FeeComponentId", data.FeeComponent.Id),
                    new XAttribute("FeeStructureId", data.FeeStructure.Id)));
                string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SavingViewMastersXmlApi.ToString(), xele, TransType.GFA.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    foreach (XElement x in resultXEle.Elements())
                    {
                        // If the reply holds several elements, the values of the last one are the
                        // ones kept.
                        data.FeeAccount = lh.GetPartyMstDataByGivenList(x.Attribute("FinancialAccountId").Value, _viewModel.FeeAccountsList);
                        data.FeeAmount = Convert.ToDecimal(x.Attribute("Amount").Value);
                        // The amount paid is prefilled with the full fee only when the fee is
                        // above zero. A fee of zero leaves the amount paid as it was.
                        if (data.FeeAmount > 0)
                        {
                            data.AmountPaid = data.FeeAmount;
                        }
                    }
                }

            }

            else
            {
                data.FeeAccount = null;
                data.FeeAmount = 0;
                data.AmountPaid = 0;
            }
        }
        /// <summary>
        /// Focuses the combo as it loads and hands the helper the row's current component and list.
        /// </summary>
        private void comboFeeComponent_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                EduMgmtFeeCollectionBodyData data = cb.DataContext as EduMgmtFeeCollectionBodyData;
                if (data != null)
                {
                    List<CommonMstData> list1 = new List<CommonMstData>();
                   
                    // The full component list is offered only while no component is chosen yet.
                    if (data.FeeComponent.Id == 0)
                    {
                        list1 = data.FeeComponentList;
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.FeeComponent, data.FeeComponentList, list1);
                }
            }
        }

        /// <summary>
        /// Loads the pending fee components into the body once academic year, class, student and
        /// section are set. A selected month uses the month lookup. Without a month, exactly one of
        /// the transportation and non-transportation flags may be on, and existing rows may be kept
        /// or cleared.
        /// </summary>
        private void btnGetFeeComponents_Click(object sender, RoutedEventArgs e)
        {
            if (GetButtonValidation())
            {
                if (_viewModel._headerData.Month > 0)
                {
                    DoFeeCollectionProcessifMonthisSelected();
                }
                else if (_viewModel._headerData.Month == 0)
                {
                    // Asking for transportation and non-transportation fees together is refused,
                    // and nothing is loaded.
                    if (_viewModel._headerData.GetTransportationFee == 1 && _viewModel._headerData.GetNonTransportationFee == 1)
                    {
                        msh.MessageBox(MessageType.Success, "Please select either GetTransportationFee or GetNonTransportationFee");
                    }
                    else
                    {
                        bool clearRequired = true;
                        // A count above 1 means there are real rows besides the blank entry row,
                        // so the user is asked before they are replaced.
                        if (_viewModel._feeCollectionBodyDataSource.Count > 1)
                        {
                            if (!msh.MessageBox(MessageType.Success, "Do you want to clear the data?", "Yes", "No"))
                            {
                                clearRequired = false;
                                // When the user keeps the rows, the trailing blank row is dropped,
                                // because the fetch appends a new blank row after the loaded
                                // components.
                                _viewModel._feeCollectionBodyDataSource.RemoveAt(_viewModel._feeCollectionBodyDataSource.Count - 1);
                            }
                            else
                            {
                                // Choosing Yes replaces the body with one blank row and the footer
                                // with a fresh object; the fetch below then clears the body again
                                // before adding the loaded rows.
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
        /// The checks run in the order academic year, class, student and section; each needs a
        /// non-null value with an id above zero.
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
        /// Fetches the components due for the selected month with the Nlo operation, sending the
        /// year, month, class, student, date and section.
        /// </summary>
        private void DoFeeCollectionProcessifMonthisSelected()
        {
            XElement xele = new XElement("FeeComponent",
                   new XElement("FeeComponentData",
                       new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                       new XAttribute("Month", _viewModel._headerData.Month),
                       new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                       new XAttribute("StudentId", _viewModel._headerData.Student.Id),
                       new XAttribute("Date", _viewModel._headerData.DateAsString),
                       new XAttribute("SectionId", _viewModel._headerData.Section.Id)));
            string result = dch.GetResultFromDataBase(SPName.sp_lormetor_SaveTransMstXmlApi.ToString(), xele, TransType.Nlo.ToString());
            // The month path always clears the body, even when nothing comes back, and in that
            // case no blank entry row is added.
            _viewModel._feeCollectionBodyDataSource.Clear();
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXEle = XElement.Parse(result);
                FeeComponentsBodyFillingProcess(resultXEle);
                _viewModel.UpdateSummaryDataforFeeCollection();
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
        }

        /// <summary>
        /// Fetches the pending components without a month with the VFT operation and passes the
        /// menu item id. When clearRequired is false, the loaded rows are appended after the rows
        /// the user kept.
        /// </summary>
        private void DoFeeCollectionProcessifMonthisNotSelected(bool clearRequired)
        {
            string result = string.Empty;
            XElement xele = new XElement("FeeComponent",
                    new XElement("FeeComponentData",
                        new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                        new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                        new XAttribute("StudentId", _viewModel._headerData.Student.Id),
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("SectionId", _viewModel._headerData.Section.Id)));

            result = dch.GetResultFromDataBase(SPName.sp_lormetor_SavingViewMastersXmlApi.ToString(), xele, TransType.VFT.ToString());   
            if (!string.IsNullOrEmpty(result))
            {
                // The body is cleared only when a reply arrives, so an empty reply leaves the kept
                // or cleared rows as they are.
                if (clearRequired)
                {
                    _viewModel._feeCollectionBodyDataSource.Clear();
                }
                XElement resultXEle = XElement.Parse(result);
                FeeComponentsBodyFillingProcess(resultXEle);
                _viewModel.UpdateSummaryDataforFeeCollection();
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            else msh.MessageBox(MessageType.Success, "There is no Fee Pendings for this Academic Year " + _viewModel._headerData.AcademicYear.Name);
        }

        /// <summary>
        /// Only a root named FeeComponents is read; each child becomes a body row through
        /// GetFeeComponentsData, and any other root adds nothing.
        /// </summary>
        private void FeeComponentsBodyFillingProcess(XElement dataXele)
        {
            if (dataXele.Name.ToString() == "FeeComponents")
            {
                foreach (XElement x in dataXele.Elements())
                {
                    GetFeeComponentsData(x);
                }
            }
        }
        /// <summary>
        /// Builds a body row from one returned component and appends it to the body. Every element
        /// must carry a DueDate attribute, because its value is read without a null check.
        /// </summary>
        public EduMgmtFeeCollectionBodyData GetFeeComponentsData(XElement xele)
        {
            EduMgmtFeeCollectionBodyData data = new EduMgmtFeeCollectionBodyData(_viewModel);
            // Components with an empty due date are skipped, but the unattached row object is
            // still returned.
            if (xele.Attribute("DueDate").Value != string.Empty)
            {
                // Structure, component and account are looked up by their id text in the view
                // model's lists, while the class id is converted to a number first.
                data.FeeStructure = lh.GetCommonMstDataByGivenList(xele.Attribute("FeeStructureId").Value, _viewModel.FeeStructureList);
                data.FeeComponent = lh.GetCommonMstDataByGivenList(xele.Attribute("FeeComponentId").Value, _viewModel.FeeComponentList);
                data.FeeAccount = lh.GetPartyMstDataByGivenList(xele.Attribute("FeeAccountId").Value, _viewModel.FeeAccountsList);
                // The class is set only when the element carries a ClassId attribute; otherwise
                // the row keeps its default class.
                if (xele.Attribute("ClassId") != null) data.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("ClassId").Value), _viewModel.ClassList);
                data.FeeAmount = Convert.ToDecimal(xele.Attribute("FeeAmount").Value);
                if (xele.HasAttributes)
                {
                    foreach (var element in xele.Elements())
                    {
                        if (element.Name.ToString().Equals("Subject"))
                        {
                            // The shared subject list is cleared, while the returned subjects go
                            // only into this row's own list.
                            _viewModel.SubjectsList.Clear();
                            foreach (var x in element.Elements())
                            {
                                var result = lh.GetCommonMstData(Convert.ToInt64(x.Attribute("SubjectId").Value));
                                data.SubjectList.Add(result);
                            }
                        }
                        else if (element.Name.ToString().Equals("class"))
                        {
                            // A class element replaces the shared ClassList with the returned
                            // classes. This changes the class lookups for the header and for every
                            // row.
                            _viewModel.ClassList.Clear();
                            foreach (var x in element.Elements())
                            {
                                var result = lh.GetCommonMstData(Convert.ToInt64(x.Attribute("MstId").Value));
                                _viewModel.ClassList.Add(result);
                            }
                        }
                    }
                }
                _viewModel._feeCollectionBodyDataSource.Add(data);
            }
            return data;
        }



        #region Fee Components DataGrid
        private void comboFeeStructure_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The row is taken from the grid's current cell, not from the combo's DataContext, so the
        /// subjects and components are loaded for whichever row holds the focus.
        /// </summary>
        private void ComboClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;


            if (data != null && data.Class != null)
                _viewModel.GetSubjectlistAndComponentsList(data.Class.Id, data);
        }

        /// <summary>
        /// Focuses the class combo as it loads. The header's academic year and student must be
        /// non-null here, since their ids are read in the check.
        /// </summary>
        private void ComboClass_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                EduMgmtFeeCollectionBodyData data = cb.DataContext as EduMgmtFeeCollectionBodyData;
                // The student's class list is loaded only while the row has no class yet.
                // Otherwise an empty list is passed to the helper.
                if (data != null && _viewModel._headerData.AcademicYear.Id > 0 && _viewModel._headerData.Student.Id > 0)
                {
                    classlist = new List<CommonMstData>();
                    if (data.Class.Id == 0)
                    {
                        classlist = lh.GetStudentClassList(_viewModel._headerData.Student.Id, _viewModel._headerData.AcademicYear.Id);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Class, _viewModel.ClassList, classlist);
                }
            }
        }
        private void ComboClass_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing and key moves in the class combo work against classlist, the list
            // ComboClass_Loaded last set.
            ch.MasterComboBoxPreviewTextInputForGivenList(MstTypeId.Class, sender as ComboBox, e, classlist, MasterType.CommonMst);
        }
        private void ComboClass_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForGivenList(MstTypeId.Class, sender as ComboBox, e, classlist, MasterType.CommonMst);
        }
        private void comboCashCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the cash/card combo filters the cash/card list within the cash, bank and
            // overdraft account group.
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.CashCardAccountList, string.Empty, new MstTypeGroup().CashBankODAccountsGroup);
        }

        /// <summary>
        /// Focuses the combo and hands the helper the row's class, the view model's class list and
        /// an empty list.
        /// </summary>
        private void dgComboSubject_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                EduMgmtFeeCollectionBodyData data = cb.DataContext as EduMgmtFeeCollectionBodyData;
                if (data != null)
                {
                    var list1 = new List<CommonMstData>();
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Class, _viewModel.ClassList, list1);
                }
            }
        }
        /// <summary>
        /// Focuses the subject combo, shows the current row's subject name and binds the row's own
        /// subject list.
        /// </summary>
        private void combosubject_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;
                if (data != null)
                {
                    // The text is cleared before it is set, so the combo redraws even when the
                    // subject name has not changed.
                    cb.Text = string.Empty;
                    cb.Text = data.SubjectName;
                    cb.ItemsSource = data.SubjectList;
                }
            }
        }
        /// <summary>
        /// When the subject combo loses focus, the view model works out the subject name for the
        /// current row.
        /// </summary>
        private void combosubject_LostFocus(object sender, RoutedEventArgs e)
        {
            EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;
            if (data != null)
            {
                _viewModel.SubjectNameText(data);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Deletes the current row after the user confirms. When only one row remains, nothing is
        /// deleted and no question is asked.
        /// </summary>
        private void miFeeComponentsDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;
            // The last remaining row is never deleted, so the grid always keeps an entry row.
            if (_viewModel._feeCollectionBodyDataSource.Count > 1)
            {
                EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;
                if (msh.MessageBox(MessageType.Success, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._feeCollectionBodyDataSource.Remove(data);
                    // Row headers are renumbered after a delete, because LoadingRow numbers rows
                    // only as they are created.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._feeCollectionBodyDataSource.Count);
                    // The footer is rebuilt after the row is removed, so the deleted row no longer
                    // counts in the totals.
                    _viewModel.UpdateSummaryData();
                    msh.MessageBox(MessageType.Success, "Row deleted successfully.");
                }
            }
            // The selection unit is set whether or not a row was removed.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void comboFeeComponent_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the fee component combo filters the current row's own component list, and
            // only when that row has a FeeComponent object.
            EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;
            if (data != null && data.FeeComponent != null)
                ch.MasterComboBoxPreviewTextInputForGivenList(MstTypeId.FeeComponent, sender as ComboBox, e, data.FeeComponentList, MasterType.CommonMst);
        }

        private void comboFeeComponent_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            EduMgmtFeeCollectionBodyData data = dgBody.CurrentCell.Item as EduMgmtFeeCollectionBodyData;
            if (data != null && data.FeeComponent != null)
                ch.ComboMastersPreviewKeyDownForGivenList(MstTypeId.FeeComponent, sender as ComboBox, e, data.FeeComponentList, MasterType.CommonMst);
        }
    }
}
