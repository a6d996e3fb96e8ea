/*
 * Drives a WPF screen for entering one subject's exam marks for a class section, then saving,
 * editing, printing, reprinting or deleting them as vouchers. The constructor builds the helpers
 * and the view model, loads master lists into the header combos, applies per-role screen settings
 * and only then hooks the selection handlers. Header selections cascade from branch to class, then
 * to sections, exams and subjects; Get Students fills the grid from the database. Marks typed or
 * imported from Excel are graded through SetGrade and a database lookup. Save and print route
 * through SaveMechanism or UpdateMechanism, depending on editMode, and through the shared voucher
 * fields voucherNo and _voucherSeries.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using RalbeFen.Helpers;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using DataGrid = System.Windows.Controls.DataGrid;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using System.Collections.ObjectModel;
using PrivoLia;
using TalleTor;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GradesEntrySubjectWiseUC.xaml
    /// </summary>
    public partial class GradesEntrySubjectWiseUC : UserControl, ITransaction
    {
        #region DataMembers

        /// <summary>
        /// Part of the ITransaction contract; nothing in this class reads or writes it.
        /// </summary>
        public int TransID { get; set; }

        public string TransName { get; set; }
        /// <summary>
        /// Menu item data passed in by the host. It supplies MenuItemId and LockDays, and holds
        /// LastVoucherSeries and LastVoucherNo, which the save paths overwrite so later clears and
        /// displays show the newest voucher.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;


        /// <summary>
        /// Owns the header data, the body row collection and the master lists that every handler
        /// here reads and writes. It is created in PrepareConstructorObjects, so the
        /// configuration-only constructor leaves it null.
        /// </summary>
        EducationManagementViewModel _viewModel;

        /// <summary>
        /// Voucher number of the last save, or the one picked for reprint. SaveMechanism and
        /// SavingTransactionsProcess overwrite it through int.TryParse, which sets it to 0 when the
        /// result does not parse. PrintMechanism copies it into the header before printing.
        /// </summary>
        int voucherNo = 0;

        /// <summary>
        /// Voucher series of the current save. GetXElementForSave recomputes it, passing the old
        /// value back in as the last argument. Reprint and print-in-edit-mode set it temporarily to
        /// the voucher being printed.
        /// </summary>
        string _voucherSeries;

        /// <summary>
        /// True between a successful DoEditMechanism load and the next successful save, print or
        /// import switch. It chooses Update over Save and leaves the config element out of the save
        /// XML.
        /// </summary>
        bool editMode = false;


        /// <summary>
        /// Voucher number loaded for edit. It is sent to GetAdvancedVoucherDataXElement and shown
        /// in the update message.
        /// </summary>
        int editedVoucherNo = 0;

        /// <summary>
        /// Series part of the edited voucher, split from the loaded voucher string. UpdateMechanism
        /// copies it into _voucherSeries only in print mode.
        /// </summary>
        string editedVoucherSeries;

        /// <summary>
        /// Used only by DoReprintMechanism to read the voucher series string out of the loaded
        /// transaction XML.
        /// </summary>
        PrivoLia.TrailVersionHelper tvh;

        /// <summary>
        /// Configuration helper used for master lists, screen configuration, transaction ids,
        /// deletion and the OTP gate.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Shared importer used by FillingValuesToBody; ImportFromExcelProcess creates its own
        /// local instance for the file dialog.
        /// </summary>
        ImportHelper ih;

        /// <summary>
        /// Resolves master ids into CommonMstData for combos and grid cells.
        /// </summary>
        TalleTor.Helpers.ListHelper lh;

        /// <summary>
        /// Shows every message box here; for the yes/no prompt in miDelete_Click its return value
        /// is the user's answer.
        /// </summary>
        MSGHelper msh;

        /// <summary>
        /// Passed by ref to ApplyingAdvancedBodyConfiguration, which may assign it; nothing else
        /// here reads it.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;

        /// <summary>
        /// Runs every stored-procedure call. Each call is given an SPName, a filter XElement and a
        /// TransType string, and returns a string that is either empty or XML or a number,
        /// depending on the call.
        /// </summary>
        TalleTor.Helpers.DataConnHelper dch;

        /// <summary>
        /// Formats and displays the voucher series/number label. VoucherSeriesDisplay gets 0 on
        /// normal screens and 1 after an edit load.
        /// </summary>
        VoucherSeriesNoDisplayHelper vsd;
        #endregion

        /// <summary>
        /// Normal runtime constructor. _fmData must be assigned before PrepareConstructorObjects,
        /// because that method reads MenuItemId and the last voucher values from it.
        /// </summary>
        public GradesEntrySubjectWiseUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Configuration-only constructor. It sets label TypeIds but creates no helpers or view
        /// model and never attaches the Loaded handler, so none of the data methods can run on an
        /// instance built this way.
        /// </summary>
        public GradesEntrySubjectWiseUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void GradesEntrySubjectWiseUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the last saved voucher once the control is loaded; LastVNo was already
            // formatted in PrepareConstructorObjects.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
           
        }

        /// <summary>
        /// The order matters. Helpers come first because ApplyingComboBoxesItemssource calls ch and
        /// fills _viewModel. The data contexts and grid source are bound next, the screen
        /// configuration is applied, and the selection handlers are attached last.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            tvh = new PrivoLia.TrailVersionHelper();

            ch = new ConfigurationHelper();

            lh = new TalleTor.Helpers.ListHelper();

            dch = new TalleTor.Helpers.DataConnHelper();

            msh = new MSGHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            ih = new ImportHelper();
            // The view model is keyed by the menu item id, so it must come after _fmData is set.
            _viewModel = new EducationManagementViewModel(_fmData.MenuItemId);

            ApplyingComboBoxesItemssource();

            wpHeader.DataContext = _viewModel._headerData;

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Formats the menu's last voucher series and number into the string that the voucher
            // display binds to.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            dgBody.LoadingRow += dgBody_LoadingRow;

            dgBody.RowEditEnding += dgBody_RowEditEnding;

            // Drops the last row the view model placed in the body collection, so the grid starts
            // without it. RemoveAt(Count - 1) throws if the collection is empty, so it assumes the
            // view model always seeds at least one row.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // Replaces the Apply Grace Marks column header with a TextBlock that carries the
            // check-all/uncheck-all menu.
            DataGridCheckBoxColumnsContextMenuMechanismForMechanism();

            ApplyingScreenConfiguration();

            // The handlers are attached after the ItemsSource and configuration assignments above.
            // Selection changes raised during that setup therefore do not trigger the class,
            // branch, exam or academic-year lookups.
            comboClass.SelectionChanged += comboClass_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboExam.SelectionChanged += comboExam_SelectionChanged;

            comboAcademicYear.SelectionChanged += comboAcademicYear_SelectionChanged;
            // Loaded is attached here rather than in the shared constructor path, so only runtime
            // instances refresh the voucher display on load.
            Loaded += GradesEntrySubjectWiseUC_Loaded;
        }

        /// <summary>
        /// Fetches all needed master types in a single database call by listing ten TypeIds in one
        /// filter element, then splits the result into per-type lists by comparing each item's
        /// TypeId.
        /// </summary>
        private void ApplyingComboBoxesItemssource()
        {
            List<CommonMstData> mstList = new List<CommonMstData>();

            XElement filterXElement = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYear))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Genders))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentSections))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Exams))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Students))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExamTypes))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Subjects))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Teachers))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.MarksGrade))),
                new XElement("MstData",
                    new XAttribute("TypeId",
                    Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentClass)))
                    );

            // One round trip returns every requested master type mixed together; the Where calls
            // below separate them.
            mstList = ch.GetMastersListUsingDifferntMasterTypeIds(filterXElement);
            _viewModel.AcademicYearList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYear))).ToList();
            _viewModel.SectionList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentSections))).ToList();
            _viewModel.ClassList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentClass))).ToList();
            _viewModel.TeachersList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Teachers))).ToList();
            _viewModel.StudentList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Students))).ToList();
            _viewModel.ExamTypesList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExamTypes))).ToList();
            _viewModel.ExamsList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Exams))).ToList();
            _viewModel.GradeList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.MarksGrade))).ToList();
            _viewModel.SubjectsList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Subjects))).ToList();

            // Branches come from their own helper call, not from the master-type query.
            _viewModel.BranchList = ch.GetBranchesListBranchWise(); 
           
            // Only these six combos are bound here. Class, section, exam and subject combos get
            // their sources later from the selection-changed handlers, which narrow them by
            // branch, class and academic year.
            comboBranch.ItemsSource = _viewModel.BranchList;
            // ExecutiveList and VoucherTypeList are not filled above; the combos get whatever the
            // view model already holds.
            comboExecutive.ItemsSource =  _viewModel.ExecutiveList;
            comboVoucherType.ItemsSource =  _viewModel.VoucherTypeList;
            comboAcademicYear.ItemsSource =  _viewModel.AcademicYearList;
            comboTeacher.ItemsSource =  _viewModel.TeachersList;
            comboExamType.ItemsSource =  _viewModel.ExamTypesList;
        }

        /// <summary>
        /// Builds a TextBlock header with a context menu holding Check All and Uncheck All, and
        /// installs it on the grace-marks column. btnGSF_Click and btnBrowse_Click replace the
        /// header with plain text and then call this again to restore the menu.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanismForMechanism()
        {
            MenuItem miApplyGraceMarksCheckAll = new MenuItem
            {
                Header = "Check All"
            };
            miApplyGraceMarksCheckAll.Click += miApplyGraceMarksCheckAll_Click;
            MenuItem miApplyGraceMarksUnCheckAll = new MenuItem
            {
                Header = "Uncheck All"
            };
            miApplyGraceMarksUnCheckAll.Click += miApplyGraceMarksUnCheckAll_Click;
            System.Windows.Controls.ContextMenu cm1 = new System.Windows.Controls.ContextMenu();
            cm1.Items.Add(miApplyGraceMarksCheckAll);
            cm1.Items.Add(miApplyGraceMarksUnCheckAll);

            TextBlock tb = new TextBlock
            {
                Text = "Apply Grace Marks"
            };
            tb.Margin = new Thickness(20, 0, 0, 0);
            tb.ContextMenu = cm1;
            // Setting Header to the TextBlock is what makes the right-click menu reachable on the
            // column header.
            dgtcApplyGraceMarks.Header = tb;
        }

        /// <summary>
        /// Tags each header label with the master type it represents, for the configuration
        /// tooling. The branch label uses the literal 7, while every other label uses a MstTypeId
        /// enum value.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblAcademicYear.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYear);
            lblClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentClass);
            lblSection.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentSections);
            lblSubject.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Subjects);
            lblTeacher.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Teachers);
            lblExam.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Exams);
            lblExamType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExamTypes);
            lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executives);
            lblVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypes);
        }

        /// <summary>
        /// Loads the saved screen layout for this menu item and the logged-in user role, then
        /// applies it. A Header element configures header fields and the voucher display; a Body
        /// element configures the grid columns. An empty result leaves the default XAML layout.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement filterXEle = new XElement("TransactionConfiguration",
                new XElement("TransactionConfigurationData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

            // The TransType tells the stored procedure to filter the configuration by user role as
            // well as menu item.
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionConfigurationsSelect.ToString(), filterXEle, TalleTor.LandevelEnums.TransType.TransactionConfigurationAccordingToUserRoleId.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);

                foreach (XElement headerChildEle in resultXele.Elements())
                {
                    if (headerChildEle.Name.ToString() == "Header")
                    {
                        List<XElement> fieldsList = headerChildEle.Elements().ToList<XElement>();

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(fieldsList, _viewModel._headerData, wpHeader);

                        ch.GetTopFieldsConfiguraion(fieldsList, wpVoucherDisplay);

                        int visibleColumnCount = 0;

                        // The foreach casts every header child to StackPanel, so wpHeader must
                        // contain only StackPanels or this loop throws InvalidCastException.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == System.Windows.Visibility.Visible)
                            {
                                visibleColumnCount++;
                            }
                        }

                        // The count of visible header panels decides how tall the header may grow.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (headerChildEle.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, headerChildEle, ref userRequiredBodyDict);
                    }
                }
            }
        }

        /// <summary>
        /// Caps the header height by how many fields are visible. More than 18 gives 250, 16 to 18
        /// gives 220, 13 to 15 gives 180, and 10 to 12 gives 150. Nine or fewer leaves MaxHeight
        /// unchanged. For example, 14 visible panels falls only in the third range, so MaxHeight
        /// becomes 180.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {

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
        #region Transaction

        /// <summary>
        /// ITransaction entry point for Save; the return is greater than zero on success.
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
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Clears the Transaction
        /// -- Opens new menuitem instance.
        /// </summary>
        public void RefreshTransaction()
        {
            // Rather than clearing in place, the helper opens a fresh instance of this menu item.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            // Clears header and body, then restores the last saved voucher in the display, because
            // clearing the view model also clears LastVNo.
            ClearingTheTransactionValues();

            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Returns 1 without doing anything.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Always returns 1, whatever happens inside the delete dialog.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(TalleTor.LandevelEnums.MenuItemId.EducationManagementSA, _fmData);

            return 1;
        }

        /// <summary>
        /// Returns 1 without importing; Excel import runs through btnBrowse_Click instead.
        /// </summary>
        public int ImportTransaction()
        {
            return 1;
        }

        public void ViewTransaction()
        {
        }

        public int ManualVoucherTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Hands the host the header date together with the menu's lock days, through the out
        /// parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;

            return _viewModel._headerData.Date;
        }
        #endregion

        #region Main Methods

        /// <summary>
        /// Builds the Trans XML sent to the save and update procedures. The voucher series is
        /// recomputed from date, branch and executive series text and the manual voucher flag. The
        /// config element is added only for new saves. Branch and Executive must be non-null here,
        /// because their VoucherSeriesText is read without checks.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement transactionXEle = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty,
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Uses _viewModel._transId, so callers set the trans id before calling this method.
            XElement configXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId);

            XElement transactionHeaderXEle = _viewModel.GetHeaderDataXElement();

            XElement headerXEle = _viewModel.GetEduMgmtHeaderDataXElement();

            XElement bodyXEle = _viewModel.GetMarksEntrySubjectWiseBodyDataXele();

            // In edit mode the voucher already exists, so the XML carries only the header and
            // body, with no config element to allocate a new voucher number.
            if (editMode)
            {
                transactionXEle.Add(transactionHeaderXEle, headerXEle, bodyXEle);
            }
            else
            {
                transactionXEle.Add(configXEle, transactionHeaderXEle, headerXEle, bodyXEle);
            }

            return transactionXEle;
        }

        /// <summary>
        /// Routes to a new save or to an update of the edited voucher. After success it clears the
        /// screen and leaves edit mode. On failure editMode stays as it was, so the user can
        /// correct the values and save again.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int result = 0;

            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                // UpdateMechanism(false) keeps _voucherSeries and voucherNo as they are, because
                // nothing is printed on this path.
                result = Convert.ToInt32(UpdateMechanism(false));

                if (result > 0)
                {
                    // Puts the menu's last saved voucher back on the display, replacing the edited
                    // voucher number shown during edit.
                    SetColorToTheLastVoucherNo();

                    ClearingTheTransactionValues();
                }
            }

            if (result > 0)
            {
                ClearingTheTransactionValues();

                editMode = false;
            }

            return result;
        }

        /// <summary>
        /// Import is 0 for manual entry and 1 for an Excel import. Any other value saves nothing
        /// and returns 0.
        /// </summary>
        private int TransSaveProcess()
        {
            int result = 0;

            if (_viewModel._headerData.Import == 0)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                if (ImportValidation())
                {
                    // One import can create several vouchers. After they are saved, only a single
                    // summary message is shown, and LastVNo holds the last one.
                    result = Convert.ToInt32(ImportSaveProcess(false));

                    if (result > 0)
                    {
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Transactions saved successfully.");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves a new voucher after validation and a duplicate-marks check. The trans id is
        /// computed just before the XML is built, because GetXElementForSave embeds it. On success
        /// the new series and number are stored back into _fmData. The return value is the TryParse
        /// outcome alone, not the voucherNo &gt; 0 check.
        /// </summary>
        private bool SaveMechanism()
        {
            bool success = false;

            if (ValidTransaction())
            {
                int marksExist = CheckExistenceofMarks();

                // A zero from the existence check is taken to mean marks for these students are
                // already recorded, so the save is skipped.
                if (marksExist == 0)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Some Subjects Marks Already Exists.");
                }
                else
                {
                    // Next trans id is the branch's current id plus one. For example, if the
                    // helper returns 41, this voucher is saved with trans id 42.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;

                    XElement filterXEle = GetXElementForSave();

                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                        filterXEle, TalleTor.LandevelEnums.TransType.Save.ToString());

                    // The save procedure returns the new voucher number as text; TryParse writes
                    // it straight into the voucherNo field.
                    success = int.TryParse(result, out voucherNo);

                    if (success && voucherNo > 0)
                    {
                        _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        _fmData.LastVoucherSeries = _voucherSeries;

                        _fmData.LastVoucherNo = voucherNo;
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, "Please check the entered values.");
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Despite its name, it only reformats the menu's last voucher and redisplays it.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Asks the database whether marks already exist for the body rows and returns the number
        /// it gives back. Convert.ToInt32 returns 0 for a null string but throws on an empty or
        /// non-numeric one.
        /// </summary>
        public int CheckExistenceofMarks()
        {
            int result = 0;

            XElement filterXElement = CheckExistenceDataXEle();

            string existance = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MarksEntrySubjectWiseSelect.ToString(), filterXElement, TalleTor.LandevelEnums.TransType.MarksExistance.ToString());

            result = Convert.ToInt32(existance);

            return result;
        }

        /// <summary>
        /// Builds one CheckingData element per body row. Each element holds that row's student with
        /// the header's year, class, section, subject, exam type and exam, so every header field
        /// used here must be non-null.
        /// </summary>
        public XElement CheckExistenceDataXEle()
        {
            XElement filterXEle = new XElement("Checking");

            int rowIndex = 0;

            foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
            {
                rowIndex++;

                XElement gridDataXEle = new XElement("CheckingData",
                   new XAttribute("MenuItemId", _viewModel._menuItemId),
                   new XAttribute("TransId", _viewModel._transId),
                   new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                   new XAttribute("StudentId", item.Student.Id),
                   new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                   new XAttribute("SectionId", _viewModel._headerData.Section.Id),
                   new XAttribute("SubjectId", _viewModel._headerData.Subject.Id),
                   new XAttribute("ExamTypeId", _viewModel._headerData.ExamType.Id),
                   new XAttribute("ExamId", _viewModel._headerData.Exam.Id)
                   );

                filterXEle.Add(gridDataXEle);
            }

            return filterXEle;
        }

        /// <summary>
        /// Header failures show one shared message here; body failures show their own messages
        /// inside ImportBodyValidation.
        /// </summary>
        private bool ImportValidation()
        {
            const string headerMessage = "Please enter required fields in Header.";

            if (ImportHeaderValidation())
            {
                return ImportBodyValidation() ? true : false;
            }

            msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly,headerMessage);

            return false;
        }

        /// <summary>
        /// Each imported row needs a date and non-null class, section, exam, subject and teacher,
        /// and positive ids for class, section, exam and subject. The teacher id is not checked.
        /// The first failing row shows a message and stops the check; an empty body fails with its
        /// own message.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool result = false;

            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (EducationManagementBodyData data in _viewModel._bodyDataSource)
                {
                    if (!string.IsNullOrEmpty(data.DateAsyyyyMMdd) && data.Class != null && data.Section != null && data.Exam != null
                        && data.Subject != null && data.Teacher != null)
                    {
                        if (data.Class.Id > 0 && data.Section.Id > 0 && data.Exam.Id > 0 && data.Subject.Id > 0)
                        {
                            result = true;
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please enter required fields in body.");

                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please enter required fields in body.");

                        return false;
                    }
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please enter at least one row in body.");

                return false;
            }

            return result;
        }

        /// <summary>
        /// Import needs only branch and academic year in the header, because the other fields come
        /// from each imported row.
        /// </summary>
        private bool ImportHeaderValidation()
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
        /// Groups imported rows by date, attendance date, class, section, teacher, reference bill
        /// number and date, voucher type, executive and remarks, and saves each group as its own
        /// voucher. It stops at the first group that fails, so earlier groups stay saved. The
        /// return is the last group's result, and false when there are no rows.
        /// </summary>
        bool ImportSaveProcess(bool printMode)
        {
            bool success = false;

            // Every row needs non-null Class, Section, Teacher, VoucherType and Executive here,
            // because their Id is read inside the key.
            var filteredList = _viewModel._bodyDataSource
                .GroupBy(t => new
                {
                    date = t.DateAsyyyyMMdd,
                    attendanceForDate = t.AttendanceforAsyyyyMMdd,
                    stdClass = t.Class.Id,
                    section = t.Section.Id,
                    teacher = t.Teacher.Id,
                    refBillNo = t.RefBillNo,
                    refBillDate = t.RefBillDateAsString,
                    voucherType = t.VoucherType.Id,
                    executive = t.Executive.Id,
                    remarks = t.Remarks
                })
                .Select(grp => new EducationManagementBodyData(_viewModel)
                {
                    Date = Convert.ToDateTime(grp.Key.date),
                    Attendancefor = Convert.ToDateTime(grp.Key.attendanceForDate),
                    Class = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.stdClass.ToString()),
                    Section = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.section.ToString()),
                    Teacher = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.teacher.ToString()),
                    RefBillNo = grp.Key.refBillNo,
                    RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                    VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                    Executive = lh.GetCommonMstData(grp.Key.executive),
                    Remarks = grp.Key.remarks
                }).ToList();

            if (filteredList != null && filteredList.Count > 0)
            {
                foreach (var data in filteredList)
                {
                    // Collects the original rows belonging to this group. Dates are compared by
                    // day only, and RefBillNo and Remarks use Equals, so they must be non-null on
                    // every row.
                    var filterList = _viewModel._bodyDataSource.Where(x =>
                    x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                    x.Attendancefor.Date.Equals(Convert.ToDateTime(data.Attendancefor).Date) &&
                    x.Class.Id.Equals(data.Class.Id) &&
                    x.Section.Id.Equals(data.Section.Id) &&
                    x.Teacher.Id.Equals(data.Teacher.Id) &&
                    x.RefBillNo.Equals(data.RefBillNo) &&
                    x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) &&
                    x.VoucherType.Id.Equals(data.VoucherType.Id) &&
                    x.Executive.Id.Equals(data.Executive.Id) &&
                    x.Remarks.Equals(data.Remarks)).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        success = SavingTransactionsProcess(filterList);
                        if (!success) { return false; }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Saves one import group as one voucher, taking a fresh trans id each time, so consecutive
        /// groups get consecutive ids. voucherNo and the _fmData last voucher follow each success.
        /// </summary>
        private bool SavingTransactionsProcess(List<EducationManagementBodyData> filterList)
        {
            bool success = false;

            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;

            XElement filterXEle = GetXElementForSave(filterList);

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                filterXEle, TalleTor.LandevelEnums.TransType.Save.ToString());

            success = int.TryParse(result, out voucherNo);

            if (success && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                _fmData.LastVoucherSeries = _voucherSeries;

                _fmData.LastVoucherNo = voucherNo;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, "Please check the entered values.");
            }

            return success;
        }

        /// <summary>
        /// Import version of GetXElementForSave. The header elements are built from the group's
        /// first row, since all rows in a group share the grouping fields; the body is built from
        /// the whole group.
        /// </summary>
        private XElement GetXElementForSave(List<EducationManagementBodyData> filterList)
        {
            XElement transactionXEle = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty,
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            XElement configXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId);

            XElement transactionHeaderXEle = _viewModel.GetHeaderDataXElementForImportNew(filterList[0]);

            XElement headerXEle = _viewModel.GetEduMgmtHeaderDataXElementForImportNew(filterList[0]);

            XElement bodyXEle = _viewModel.GetMarksEntrySubjectWiseBodyDataXeleForImportNew(filterList);

            if (editMode)
            {
                transactionXEle.Add(transactionHeaderXEle, headerXEle, bodyXEle);
            }
            else
            {
                transactionXEle.Add(configXEle, transactionHeaderXEle, headerXEle, bodyXEle);
            }

            return transactionXEle;
        }

        /// <summary>
        /// The Function returns true/false. It updates transaction with celected voucher no.
        /// </summary>
        /// <param name="printMode"></param>
        /// <returns></returns>
        private bool UpdateMechanism(bool printMode)
        {
            // An empty or null result from the update procedure counts as success; any returned
            // text counts as failure, and no message is shown for it.
            bool success = false;

            bool isValid = ValidTransaction();

            if (isValid)
            {
                XElement filterXEle = GetXElementForSave();

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                    filterXEle, TalleTor.LandevelEnums.TransType.Update.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    // In print mode the voucher fields are set to the edited voucher, so
                    // PrintMechanism prints the voucher that was just updated rather than the last
                    // new one.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;

                        voucherNo = editedVoucherNo;
                    }

                    success = true;

                    // Reset so the next new save starts its trans id from the database again.
                    _viewModel._transId = 0;

                    string editedVoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Transaction '" + editedVoucherSeriesNo + "' updated successfully.");
                }
            }

            return success;
        }

        /// <summary>
        /// Shows the voucher picker. OK with a number above 0 and a non-empty series loads that
        /// voucher for edit. OK with anything else reopens the picker through EditTransaction, and
        /// this repeats until valid input or Cancel.
        /// </summary>
        private void EditTransactionProcess()
        {
            GarlaRex.NewEditTransactionWindow netw = new GarlaRex.NewEditTransactionWindow(_fmData);

            netw.txtVoucherNo.Focus();

            netw.cwin.ShowDialog();

            if (netw.cwin.OKClicked)
            {
                if (netw.VoucherNo > 0 && !string.IsNullOrEmpty(netw.VoucherSeries))
                {
                    string voucherSeries_Edit = netw.VoucherSeries;

                    int voucherNo_Edit = netw.VoucherNo;

                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                }
                else
                {
                    EditTransaction();
                }
            }
        }
        /// <summary>
        /// Fetches the voucher and loads it for edit only if the OTP helper returns true. The
        /// screen is cleared first, so the loaded values do not mix with earlier input. An empty
        /// fetch result shows a message and reopens the picker. Any exception is shown as a message
        /// box instead of being thrown.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                List<XElement> TempEditList = new List<XElement>();

                XElement filterXEle = new XElement("Voucher",
                       new XElement("VoucherData",
                           new XAttribute("MenuItemId", _fmData.MenuItemId),
                           new XAttribute("VS", voucherSeries_Edit),
                           new XAttribute("VN", voucherNo_Edit)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                    filterXEle, TalleTor.LandevelEnums.TransType.GetTransForEdit.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                    {
                        ClearTransaction();

                        XElement resultXEle = XElement.Parse(result);

                        // editMode must be true before the fill call, because it is passed to
                        // FillValuesOfTheTransactionForTheEditedVoucherNo.
                        editMode = true;

                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, editMode, TempEditList);

                        editedVoucherNo = voucherNo_Edit;

                        // The combined series-and-number string comes from the VoucherNo attribute
                        // of the Voucher element; a missing element or attribute throws and lands
                        // in the catch.
                        string voucherSeriesNo = resultXEle.Element("Voucher").Attribute("VoucherNo").Value.ToString();

                        _viewModel._headerData.LastVNo = voucherSeriesNo;

                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                        // Only the series part at index 0 is kept; the number comes from the
                        // picker as voucherNo_Edit.
                        string[] sepVSVN = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeriesNo);

                        editedVoucherSeries = sepVSVN[0];
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please enter valid Voucher No.");

                    editMode = false;

                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, ex.Message);
            }
        }

        private void PrintDesignTransactionProcess()
        {
            // Call the NewPrintDesignHelper PrintDesignProcess
            NewPrintDesignHelper ndh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.All.ToString());

            // Opens the print designer with blank header and body objects, so the layout can be
            // designed without a saved voucher.
            ndh.PrintDesignProcess(new EducationManagementHeaderData(_viewModel), new EducationManagementBodyData(_viewModel), new EducationManagementBodyData(_viewModel), PrintMode.All.ToString());
        }

        /// <summary>
        /// Print always saves or updates first, and prints only if that step succeeds. In edit mode
        /// the update runs in print mode, so the edited voucher's series and number are the ones
        /// printed, and edit mode ends before printing.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            // Call the NewPrintHelper PrintProcess
            bool result = false;

            if (!editMode)
            {
                bool printResult = Convert.ToBoolean(SaveMechanism());

                if (printResult) { result = PrintMechanism(); }
            }
            else
            {
                bool printResult = Convert.ToBoolean(UpdateMechanism(true));

                if (printResult)
                {
                    SetColorToTheLastVoucherNo();

                    editMode = false;

                    result = PrintMechanism();
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the shared voucherNo and _voucherSeries into the header so the print layout shows
        /// them. On a successful print the screen is cleared and the menu's last voucher is shown
        /// again.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            result = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._bodyData, true);

            if (result)
            {
                ClearingTheTransactionValues();

                SetColorToTheLastVoucherNo();
            }

            return result;
        }

        /// <summary>
        /// Asks for a voucher to reprint. Invalid input reopens the dialog recursively. After a
        /// valid reprint the screen is refreshed as a new menu instance. It returns true whether or
        /// not anything was printed.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            // Get VoucherNo And VoucherSeries From the ReprintWindow

            // Call the NewPrintHelper PrintProcess
            GarlaRex.ReprintWindow repon = new GarlaRex.ReprintWindow(_fmData.MenuItemId);

            repon.txtVoucherSeries.Focus();

            repon.cwin.ShowDialog();

            if (repon.cwin.OKClicked)
            {
                if (repon.VoucherNo > 0 && !string.IsNullOrEmpty(repon.VoucherSeries))
                {
                    string voucherSeries_Reprint = repon.VoucherSeries;

                    int voucherNo_Reprint = repon.VoucherNo;

                    // Set before the fetch so PrintMechanism prints the chosen number.
                    voucherNo = voucherNo_Reprint;

                    _voucherSeries = voucherSeries_Reprint;

                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);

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
        /// Loads a saved voucher with the edit fetch and prints it without entering edit mode,
        /// since the current editMode is passed to the fill. An empty result shows a message and
        /// reopens the reprint dialog; exceptions are shown and give false.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                List<XElement> TempEditList = new List<XElement>();

                XElement filterXEle = new XElement("Voucher",
                       new XElement("VoucherData",
                           new XAttribute("MenuItemId", _fmData.MenuItemId),
                           new XAttribute("VS", voucherSeries_Reprint),
                           new XAttribute("VN", voucherNo_Reprint)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                    filterXEle, TalleTor.LandevelEnums.TransType.GetTransForEdit.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();

                    XElement resultXEle = XElement.Parse(result);

                    string editedVoucherSeriesNo = tvh.GetEditedVoucherVS(resultXEle);

                    // Index 0 of the split string is the voucher's own series, which is printed in
                    // place of the series typed in the dialog.
                    string[] vsn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesNo);

                    _voucherSeries = vsn[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, editMode, TempEditList);

                    // The fill and PrintMechanism run with the voucher's own series. Afterwards
                    // _voucherSeries is set to the menu's last series.
                    bool printed = PrintMechanism();
                    _voucherSeries = _fmData.LastVoucherSeries;

                    return printed;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please enter valid Voucher No.");

                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Hands this control and the menu data to the configuration helper and returns its result.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {

            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();

            return configHelper.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Header branch, academic year, class, section, subject, teacher and exam must all be set,
        /// and all but teacher need positive ids. Header failures return false with no message; an
        /// empty body or all-zero marks return false with a specific message.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            DateTime headerDate = _viewModel._headerData.Date;

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.AcademicYear != null && _viewModel._headerData.Class != null && _viewModel._headerData.Section != null && _viewModel._headerData.Subject != null && _viewModel._headerData.Teacher != null && _viewModel._headerData.Exam != null)
            {
                if (_viewModel._headerData.Branch.BaseData.Id > 0 && _viewModel._headerData.AcademicYear.Id > 0 && _viewModel._headerData.Class.Id > 0 && _viewModel._headerData.Section.Id > 0 && _viewModel._headerData.Subject.Id > 0 && _viewModel._headerData.Exam.Id > 0)
                {
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        if (MarksValidation())
                        {
                            return true;
                        }
                        else
                        {
                            const string voucherMessageCaption = "All Marks Obtained Should not be Empty.";

                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, voucherMessageCaption);
                        }
                    }
                    else
                    {
                        const string voucherMessageCaption = "Body Should not be Empty.";
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, voucherMessageCaption);
                    }

                }

            }

            return false;
        }

        /// <summary>
        /// True as soon as one row has marks above zero. For example, rows with 0, 0 and 12 pass,
        /// while a body where every row is 0 fails.
        /// </summary>
        public bool MarksValidation()
        {
            foreach (EducationManagementBodyData data in _viewModel._bodyDataSource)
            {
                if (data.MarksObtained > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();

            ClearingBodyValues();
        }

        /// <summary>
        /// The date pickers are cleared directly, since their values are not reset by
        /// ClearingTextFields.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();

            dpExamDate.ClearSelDate();

            _viewModel.ClearingTextFields();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearingBodyValues();

            // Rebinds the grid in case ClearingBodyValues left a different collection instance on
            // the view model.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        /// <summary>
        /// Shows the delete picker with the header date. A helper result of 3, or OK with invalid
        /// input, reopens the dialog recursively; any other result refreshes the screen as a new
        /// instance. Cancel returns without action.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow netw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);

            netw.txtVoucherNo.Focus();

            netw.cwin.ShowDialog();

            if (netw.cwin.OKClicked)
            {
                if (netw.VoucherNo > 0 && !string.IsNullOrEmpty(netw.VoucherSeries))
                {
                    int deleteResult = ch.TransactionsDeletionProcess(_fmData, netw.VoucherSeries, netw.VoucherNo, TalleTor.LandevelEnums.SPName.TransactionsSave.ToString());
                    
                    if (deleteResult == 3)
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
        }

        /// <summary>
        /// Switches the screen into import mode. It clears the body, leaves edit mode, moves header
        /// fields into grid columns and hides them in the header, then resizes the header and shows
        /// the sample-file and browse buttons. A branch must already be chosen, because
        /// Branch.BaseData is read without a null check.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();

                editMode = false;

                SetColorToTheLastVoucherNo();

                SettingMstTypeIdsToCustomLabelsForConfiguration();

                // Adds the header fields as grid columns, because import rows carry their own
                // class, section, exam and similar values per row.
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, new DataGrid(), _viewModel._headerData.Branch.BaseData);

                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                int visibleColumnCount = 0;

                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == System.Windows.Visibility.Visible)
                    {
                        visibleColumnCount++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);

                btnGSF.Visibility = System.Windows.Visibility.Visible;
                btnBrowse.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving import mode reopens the menu item instead of undoing the column changes made
            // on entry.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Exports the grid's columns as a sample Excel file. The grace-marks header is set to
        /// plain text for the export, and the TextBlock header with its menu is rebuilt afterwards.
        /// The roll number, hall ticket and name columns are made editable and stay editable after
        /// this.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            dgtcApplyGraceMarks.Header = "Apply Grace Marks";

            GenerateSampleFile gsf = new GenerateSampleFile();

            List<DataGrid> gridList = new List<DataGrid>();

            dgtcStudentRollNo.IsReadOnly = false;
            dgtcHallTicketNo.IsReadOnly = false;
            dgtcStudentName.IsReadOnly = false;

            gridList.Add(dgBody);

            gsf.GenerateSampleFileForTransactionsWithTabs(gridList, "Marks Entry Subject Wise Sample File");

            DataGridCheckBoxColumnsContextMenuMechanismForMechanism();
        }

        /// <summary>
        /// Temporarily sets the plain-text header, adds a blank row, imports the file and restores
        /// the header menu; FillingValuesToBody clears the rows before filling them.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            dgtcApplyGraceMarks.Header = "Apply Grace Marks";

            _viewModel._bodyDataSource.Add(new EducationManagementBodyData(_viewModel));

            ImportFromExcelProcess();

            DataGridCheckBoxColumnsContextMenuMechanismForMechanism();
        }

        /// <summary>
        /// Only the worksheet named as the grid (dgBody.Name) is read; sheets with any other name
        /// are skipped. The workbook is closed and Excel quit after the loop.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                // Open Excel
                ImportHelper ih = new ImportHelper();

                string fileName = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(fileName))
                {
                    // Opens a real Excel instance through COM; Close(true) saves the workbook
                    // before Excel quits. If an exception is thrown after this point, the catch
                    // only shows the message and does not close the workbook or quit Excel.
                    Application excel = new Application();

                    Workbook workbook = excel.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                      , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    foreach (Worksheet worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == dgBody.Name.ToString())
                        {
                            Worksheet sheet = (Worksheet)workbook.Sheets[dgBody.Name.ToString()];

                            Range range = sheet.UsedRange;

                            FillingValuesToBody(range, fileName, worksheet.Name);
                        }
                    }
                    ((_Workbook)workbook).Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    excel.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the body with rows read from the sheet. Only rows with a roll number, a student
        /// id above 0 and a non-empty ButtonBinding are kept. If nothing is read, the body stays
        /// empty after the Clear.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();

            List<EducationManagementBodyData> importList = new List<EducationManagementBodyData>();
            object[] inputValues = { new EducationManagementViewModel(_fmData.MenuItemId) };

            List<object> valuesFromEXcel = ih.GetDataFromExcelBranchWise(fileName, range,
                    dgBody, new EducationManagementBodyData(_viewModel), inputValues, sheetName, _viewModel._headerData.Branch.BaseData, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ChartOfAccounts));
            importList = valuesFromEXcel.Cast<EducationManagementBodyData>().ToList();

            if (importList != null && importList.Count > 0)
            {
                // A new collection instance is created here, so the grid's ItemsSource must be
                // reassigned below; it is nulled first to force the grid to rebind.
                _viewModel._bodyDataSource = new ObservableCollection<EducationManagementBodyData>(importList.Where(x => !string.IsNullOrEmpty(x.RollNo) && x.Student.Id > 0 && !string.IsNullOrEmpty(x.ButtonBinding)).ToList());
            }

            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Min, max and grace marks are fetched per row, because imported rows can differ in
            // class, subject, exam and section.
            FillSubjectMinMaxMarks();
        }


        /// <summary>
        /// For each row, queries the marks limits using the row's class, subject, exam type, exam
        /// and section with the header's year and branch. It copies the imported mark into
        /// MarksObtained and grades it. If the result has several elements, the last one wins; a
        /// row with no result keeps its defaults and is not graded.
        /// </summary>
        private void FillSubjectMinMaxMarks()
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
                {
                    XElement filterXElement = new XElement("StudentAttendenceDaily",
                        new XElement("StudentAttendenceDailyData",
                            new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                            new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id),
                            new XAttribute("ClassId", item.Class.Id),
                            new XAttribute("SubjectId", item.Subject.Id),
                            new XAttribute("ExamTypeId", item.ExamType.Id),
                            new XAttribute("ExamId", item.Exam.Id),
                            new XAttribute("SectionId", item.Section.Id)));

                    string resultMinMaxMarksXEle = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                            filterXElement, TalleTor.LandevelEnums.TransType.MaxMarks.ToString());

                    if (!string.IsNullOrEmpty(resultMinMaxMarksXEle))
                    {
                        XElement resultEX = XElement.Parse(resultMinMaxMarksXEle);
                        foreach (XElement fillEX in resultEX.Elements())
                        {
                            item.MinMarks = Convert.ToInt32(fillEX.Attribute("MinMarks").Value);
                            item.MaxMarks = Convert.ToInt32(fillEX.Attribute("MaxMarks").Value);
                            item.MaxGraceMarks = Convert.ToInt32(fillEX.Attribute("GraceMarks").Value);
                            item.MarksObtained = item.MarksObtainedForImport;
                            SetGrade(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads students and their attendance for the selected header values. It then applies the
        /// subject's min, max and grace marks to every row and fills the list of students whose
        /// marks already exist. An empty student result is reported as marks already posted.
        /// </summary>
        private void btnGetStudents_Click(object sender, RoutedEventArgs e)
        {
            if (ValidationForGetButtonClick())
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel._subwiseExistingDataSource.Clear();

                // Fetched before the student query and stored in the header, so the exam date is
                // set even when no students come back.
                FillingExamDateofSelectedSubject();

                XElement filterXElement = new XElement("StudentAttendenceDaily",
                    new XElement("StudentAttendenceDailyData",
                        new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                        new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id),
                        new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                        new XAttribute("SubjectId", _viewModel._headerData.Subject.Id),
                        new XAttribute("ExamTypeId", _viewModel._headerData.ExamType.Id),
                        new XAttribute("ExamId", _viewModel._headerData.Exam.Id),
                        new XAttribute("SectionId", _viewModel._headerData.Section.Id)));

                string resultStudentXEle = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                        filterXElement, TalleTor.LandevelEnums.TransType.GetStudent.ToString());

                if (!string.IsNullOrEmpty(resultStudentXEle))
                {
                    XElement resultEX = XElement.Parse(resultStudentXEle);
                    foreach (XElement student in resultEX.Elements())
                    {
                        EducationManagementBodyData data = new EducationManagementBodyData(_viewModel);

                        data.Student = lh.GetCommonMstDataByGivenList(student.Attribute("StudentId").Value, _viewModel.StudentList);
                        data.RollNo = student.Attribute("RollNo").Value;
                        data.HallTicketNo = student.Attribute("HallTicketNo").Value;
                        data.Attendance = student.Attribute("Present").Value;

                        if (data.Attendance == "P")
                        {
                            // Only the exact text "P" marks a student present; any other value,
                            // including lowercase, counts as absent.
                            data.Present = 1;
                        }
                        else
                        {
                            data.Present = 0;
                        }


                        _viewModel._bodyDataSource.Add(data);
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Marks Already Posted.");
                }

                // The same filter element is reused for the marks-limit query and for the
                // existing-marks lookup.
                string resultMinMaxMarksXEle = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                        filterXElement, TalleTor.LandevelEnums.TransType.MaxMarks.ToString());

                if (!string.IsNullOrEmpty(resultMinMaxMarksXEle))
                {
                    XElement resultEX = XElement.Parse(resultMinMaxMarksXEle);
                    foreach (XElement fillEX in resultEX.Elements())
                    {
                        // Every row gets the same limits; if the result has several elements, each
                        // overwrites the last, so the final element's values remain.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
                            {
                                item.MinMarks = Convert.ToInt32(fillEX.Attribute("MinMarks").Value);
                                item.MaxMarks = Convert.ToInt32(fillEX.Attribute("MaxMarks").Value);
                                item.MaxGraceMarks = Convert.ToInt32(fillEX.Attribute("GraceMarks").Value);
                            }
                        }
                    }
                }
                GetAlreadyMarksEnteredStudents(filterXElement);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Please Enter Required Fields");
            }
        }

        /// <summary>
        /// Checks class, exam, section, academic year and subject for non-null values with positive
        /// ids; branch and exam type are not checked here.
        /// </summary>
        public bool ValidationForGetButtonClick()
        {
            if (_viewModel._headerData.Class != null && _viewModel._headerData.Exam != null && _viewModel._headerData.Section != null && _viewModel._headerData.AcademicYear != null && _viewModel._headerData.Subject != null)
            {
                if (_viewModel._headerData.Class.Id > 0 && _viewModel._headerData.Exam.Id > 0 && _viewModel._headerData.Section.Id > 0 && _viewModel._headerData.AcademicYear.Id > 0 && _viewModel._headerData.Subject.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the header exam date for the chosen subject and exam; with several result elements
        /// the last date wins, and with none the current date stays.
        /// </summary>
        private void FillingExamDateofSelectedSubject()
        {
            XElement filterXElement= new XElement("Class",
                new XElement("ClassData",
                    new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                    new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                    new XAttribute("SubjectId", _viewModel._headerData.Subject.Id),
                    new XAttribute("ExamTypeId", _viewModel._headerData.ExamType.Id),
                    new XAttribute("ExamId", _viewModel._headerData.Exam.Id)));

            string examDateOfSelectedSubject = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                   filterXElement, TalleTor.LandevelEnums.TransType.ExamDateOfSelecedPeriod.ToString());

            if (!string.IsNullOrEmpty(examDateOfSelectedSubject))
            {
                XElement resultEX = XElement.Parse(examDateOfSelectedSubject);
                foreach (XElement fillEX in resultEX.Elements())
                {
                    _viewModel._headerData.ExamDate = Convert.ToDateTime(fillEX.Attribute("ExamDate").Value);
                }
            }

        }

        /// <summary>
        /// Fills the side list of students who already have marks. The first query lists the
        /// students; the second gives their marks, which are matched to them by StudentId. When
        /// several mark elements match one student, the last one's values are kept.
        /// </summary>
        private void GetAlreadyMarksEnteredStudents(XElement filterXElement)
        {
            string resultStudentXEle = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                   filterXElement, TalleTor.LandevelEnums.TransType.ExistingStudents.ToString());

            if (!string.IsNullOrEmpty(resultStudentXEle))
            {
                XElement resultEX = XElement.Parse(resultStudentXEle);
                foreach (XElement student in resultEX.Elements())
                {
                    EducationManagementBodyData data = new EducationManagementBodyData(_viewModel);

                    data.ExistingStudentName = lh.GetCommonMstDataByGivenList(student.Attribute("StudentId").Value, _viewModel.StudentList);

                    _viewModel._subwiseExistingDataSource.Add(data);
                }
            }
            string resultExistingmarksXEle = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                   filterXElement, TalleTor.LandevelEnums.TransType.ExistingMarks.ToString());
            if (!string.IsNullOrEmpty(resultExistingmarksXEle))
            {
                XElement resultExistingMarksEX = XElement.Parse(resultExistingmarksXEle);
                List<XElement> resultData = resultExistingMarksEX.Elements().ToList();
                if (resultData != null && resultData.Count > 0)
                {
                    foreach (EducationManagementBodyData data in _viewModel._subwiseExistingDataSource)
                    {
                        List<XElement> xEle = resultData.Where(x => Convert.ToInt64(x.Attribute("StudentId").Value).Equals(data.ExistingStudentName.Id)).ToList();
                        if (xEle != null && xEle.Count > 0)
                        {
                            foreach (XElement rt in xEle)
                            {

                                data.VoucherNo = rt.Attribute("VoucherNo").Value;
                                // Rounds to one decimal place with Math.Round's default to-even
                                // rule. For example, 45.67 gives 45.7 and 45.65 gives 45.6.
                                data.ExistingMarksObtained = Math.Round(Convert.ToDecimal(rt.Attribute("MarksObtained").Value), 1);
                                data.ExistingResult = rt.Attribute("Result").Value;
                                data.ExistingPercentage = Convert.ToDecimal(rt.Attribute("Percentage").Value);
                                data.ExistingGrade = lh.GetCommonMstDataByGivenList(rt.Attribute("GradeId").Value, _viewModel.GradeList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the chosen exam's master record to set the exam type (ParentId) and exam sequence
        /// (Code) on the header. A Code that does not parse shows an error message but does not
        /// stop the loop, and the exam type is still set.
        /// </summary>
        private void comboExam_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (_viewModel._headerData.Exam != null && _viewModel._headerData.Exam.Id > 0)
            {
                XElement filterEX = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("MstId", _viewModel._headerData.Exam.Id)));

                string resultExam = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                       filterEX, TalleTor.LandevelEnums.TransType.ExamSelectionChanged.ToString());

                if (!string.IsNullOrEmpty(resultExam))
                {
                    XElement resultEX = XElement.Parse(resultExam);
                    foreach (XElement fillEX in resultEX.Elements())
                    {
                        _viewModel._headerData.ExamTypeStr = Convert.ToInt64(fillEX.Attribute("ParentId").Value);

                        if (fillEX.Attribute("Code") != null)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(fillEX.Attribute("Code").Value))
                                    _viewModel._headerData.ExamSequence = Convert.ToInt32(fillEX.Attribute("Code").Value);
                            }
                            catch (Exception ex)
                            {

                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.AlertWithOk, ex.Message);
                            }

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Narrows the class list to the chosen branch, or empties it when no branch is chosen. The
        /// class combo gets the new list either way, so a stale class list never stays bound.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                _viewModel.ClassList = lh.GetClassesListBasedOnBranchId(_viewModel._headerData.Branch.BaseData.Id);
            }
            else
            {
                _viewModel.ClassList = new List<CommonMstData>();
            }

            comboClass.ItemsSource = _viewModel.ClassList;
        }

        /// <summary>
        /// Exams and subjects depend on both class and academic year, so changing either one
        /// reloads them once both are set.
        /// </summary>
        private void comboAcademicYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChangedValidationForGetSubjects())
            {
                GetAlExamsforSelectedClass();
                GetAllSubjectsforSelectedClass();
            }
        }

        /// <summary>
        /// A class change also reloads sections. When class or academic year is missing, the
        /// section list is emptied but the exam and subject lists are left unchanged.
        /// </summary>
        private void comboClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChangedValidationForGetSubjects())
            {
                _viewModel.SectionList = ch.GetSectionListfromSelectedClass(_viewModel._headerData.Class.Id);
                GetAlExamsforSelectedClass();
                GetAllSubjectsforSelectedClass();
            }
            else
            {
                _viewModel.SectionList = new List<CommonMstData>();
            }

            comboSection.ItemsSource = _viewModel.SectionList;
        }

        private bool SelectionChangedValidationForGetSubjects()
        {
            if (_viewModel._headerData.Class != null && _viewModel._headerData.Class.Id > 0 && _viewModel._headerData.AcademicYear != null && _viewModel._headerData.AcademicYear.Id > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A new list instance is assigned before filling, and the combo is rebound at the end; an
        /// empty result leaves the combo with an empty list.
        /// </summary>
        private void GetAllSubjectsforSelectedClass()
        {
            _viewModel.SubjectsList = new List<CommonMstData>();

            XElement filterXElement = new XElement("Subjects",
                new XElement("SubjectsData",
                    new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                    new XAttribute("ClassId", _viewModel._headerData.Class.Id)));

            string resultSubjects = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.StudentManagementSelect.ToString(),
                   filterXElement, TalleTor.LandevelEnums.TransType.Subjects.ToString());

            if (!string.IsNullOrEmpty(resultSubjects))
            {
                XElement resultEX = XElement.Parse(resultSubjects);
                foreach (XElement subjects in resultEX.Elements())
                {
                    CommonMstData data = new ListHelper().GetCommonMstData(subjects.Attribute("SubjectId").Value);

                    _viewModel.SubjectsList.Add(data);
                }
            }
            comboSubject.ItemsSource = _viewModel.SubjectsList;
        }

        /// <summary>
        /// Same pattern as the subject loader, using the exams-of-class-and-year query and the
        /// ExamId attribute.
        /// </summary>
        private void GetAlExamsforSelectedClass()
        {
            _viewModel.ExamsList = new List<CommonMstData>();

            XElement filterXElement = new XElement("Subjects",
                new XElement("SubjectsData",
                    new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                    new XAttribute("ClassId", _viewModel._headerData.Class.Id)));

            string resultExams = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.StudentManagementSelect.ToString(),
                   filterXElement, TalleTor.LandevelEnums.TransType.ExmasOfClassAndAcademicYear.ToString());

            if (!string.IsNullOrEmpty(resultExams))
            {
                XElement resultEX = XElement.Parse(resultExams);
                foreach (XElement exams in resultEX.Elements())
                {
                    CommonMstData data = new ListHelper().GetCommonMstData(exams.Attribute("ExamId").Value);

                    _viewModel.ExamsList.Add(data);
                }
            }
            comboExam.ItemsSource = _viewModel.ExamsList;
        }

        /// <summary>
        /// Delegates typing in the branch combo to the helper, which searches BranchList.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        /// <summary>
        /// Numbers row headers from 1, since GetIndex is zero-based.
        /// </summary>
        private void dgExistingMarksBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Clears the grace flag on every row. The same item objects are re-added to a new
        /// collection that replaces the view model's body; this handler itself does not recompute
        /// results or grades.
        /// </summary>
        private void miApplyGraceMarksUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                ObservableCollection<EducationManagementBodyData> tempBody = new ObservableCollection<EducationManagementBodyData>();
                foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
                {
                    if (item.ApplyGraceMarks == 1)
                    {
                        item.ApplyGraceMarks = 0;
                    }
                    tempBody.Add(item);
                }
                _viewModel._bodyDataSource = tempBody;
            }
        }

        /// <summary>
        /// Mirror of the uncheck-all handler: sets the grace flag to 1 on every row and swaps in a
        /// new collection holding the same items.
        /// </summary>
        private void miApplyGraceMarksCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                ObservableCollection<EducationManagementBodyData> tempBody = new ObservableCollection<EducationManagementBodyData>();
                foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
                {
                    if (item.ApplyGraceMarks == 0)
                    {
                        item.ApplyGraceMarks = 1;
                    }
                    tempBody.Add(item);
                }
                _viewModel._bodyDataSource = tempBody;
            }
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// For each row, finds the generated grid row, scrolling it into view when virtualization
        /// has not created it. For absent rows it disables the cell whose column header equals the
        /// string "Marks Obtained" and sets Result to "Absent". A header that is not that exact
        /// string, such as a TextBlock, never matches.
        /// </summary>
        private void ApplyReadOnlyForAbsentStudentsMarksObtained()
        {
            int RN = 1;
            foreach (EducationManagementBodyData item in _viewModel._bodyDataSource)
            {
                int colIndex = 0;
                foreach (DataGridColumn col in dgBody.Columns)
                {
                    if (!(colIndex > dgBody.Columns.Count))
                    {
                        // ContainerFromIndex returns null for rows that are not realized, so the
                        // code updates layout and scrolls before trying again.
                        DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(RN - 1);

                        if (row == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[RN - 1]);
                            row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(RN - 1);
                        }

                        if (row != null)
                        {
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

                            if (presenter == null)
                            {
                                dgBody.ScrollIntoView(RN - 1, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            }

                            if (presenter != null)
                            {
                                int columnCount = (from DataGridColumn cCount in dgBody.Columns select cCount).Count();
                                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(colIndex);

                                if (cell != null)
                                {
                                    if (cell.Column.Header.Equals("Marks Obtained"))
                                    {
                                        if (item.Present == 0)
                                        {
                                            cell.IsEnabled = false;
                                            item.Result = "Absent";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    colIndex++;
                }
                RN++;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T, or
        /// null when there is none. Each child is checked before its own children, and the search
        /// stops at the first match.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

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

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the current row after a yes/no prompt, but only when more than one row exists,
        /// so the last row cannot be removed. Row headers are renumbered afterwards, and the
        /// selection unit is reset whether or not a row was deleted.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;

            if (_viewModel._bodyDataSource.Count > 1)
            {
                EducationManagementBodyData selCurrentRowData = dgBody.CurrentCell.Item as EducationManagementBodyData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(selCurrentRowData);

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OKOnly, "Row deleted successfully.");
                }
            }

            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Regrades the row whenever a marks cell loses focus, so Result, Percentage and Grade
        /// follow each edit.
        /// </summary>
        private void dpMarksObtained_LostFocus(object sender, RoutedEventArgs e)
        {
            // Gets the Selected TextBox.
            TextBox txtBx = sender as TextBox;

            if (txtBx != null)
            {
                // Gets the Selected DataSource
                EducationManagementBodyData data = txtBx.DataContext as EducationManagementBodyData;

                if (data != null)
                    SetGrade(data);
            }
        }

        /// <summary>
        /// Grades one row when MaxMarks is above zero, which also avoids division by zero. A mark
        /// at or above MinMarks passes. Below it, with grace enabled, the grace marks are added
        /// before both the pass test and the percentage. For example, with max 100, min 35, marks
        /// 30 and grace 5, the percentage is 35 and the row passes; with grace 4 it fails at 34.
        /// </summary>
        private void SetGrade(EducationManagementBodyData data)
        {
            if (data != null)
            {
                if (data.MaxMarks > 0)
                {
                    if (data.MinMarks <= data.MarksObtained)
                    {
                        data.Result = "Pass";

                        data.Percentage = 100 * data.MarksObtained / data.MaxMarks;

                        GetGradebyGivenPercentage(data);
                    }
                    else
                    {
                        // The MinMarks > MarksObtained test always holds in this branch, since the
                        // pass case above has already been handled.
                        if (data.ApplyGraceMarks == 1 && data.MinMarks > data.MarksObtained)
                        {
                            data.Percentage = 100 * (data.MarksObtained + data.MaxGraceMarks) / data.MaxMarks;

                            if (data.MinMarks <= (data.MarksObtained + data.MaxGraceMarks))
                            {
                                data.Result = "Pass";

                                GetGradebyGivenPercentage(data);
                            }
                            else
                            {
                                data.Result = "Fail";

                                GetGradebyGivenPercentage(data);
                            }
                        }
                        else
                        {
                            data.Result = "Fail";

                            data.Percentage = 100 * data.MarksObtained / data.MaxMarks;

                            GetGradebyGivenPercentage(data);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Runs when the grace checkbox is ticked. MarksAfterGrace is capped at MinMarks: with min
        /// 35, marks 30 and grace 10 it is 35 and the row passes. With marks 20 and grace 10 it is
        /// 30 and fails, and a fail clears Grade instead of looking it up. Rows with zero marks are
        /// skipped.
        /// </summary>
        private void chbxApplyGraceMarks_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;

            // Gets the Selected DataSource
            EducationManagementBodyData data = chbx.DataContext as EducationManagementBodyData;

            // The sender's DataContext must be a body row, because data is used without a null
            // check.
            if (data.MaxMarks > 0)
            {
                if (data.MarksObtained > 0)
                {
                    if (data.ApplyGraceMarks == 1 && data.MinMarks > data.MarksObtained)
                    {
                        // The percentage includes the full grace amount even when MarksAfterGrace
                        // is capped. For example, with max 100, marks 30 and grace 10 it is 40,
                        // while MarksAfterGrace is 35.
                        data.Percentage = 100 * (data.MarksObtained + data.MaxGraceMarks) / data.MaxMarks;

                        decimal expectGraceMarksObtained = data.MarksObtained + data.MaxGraceMarks;

                        if (expectGraceMarksObtained > data.MinMarks)
                        {
                            data.MarksAfterGrace = data.MinMarks;
                        }
                        else
                        {
                            data.MarksAfterGrace = expectGraceMarksObtained;
                        }

                        if (data.MinMarks <= data.MarksAfterGrace)
                        {
                            data.Result = "Pass";

                            GetGradebyGivenPercentage(data);
                        }
                        else
                        {
                            data.Result = "Fail";

                            data.Grade = null;
                        }
                    }
                    else
                    {
                        if (data.MinMarks <= data.MarksObtained)
                        {
                            data.Result = "Pass";

                            GetGradebyGivenPercentage(data);
                        }
                        else
                        {
                            data.Result = "Fail";

                            data.Percentage = 100 * data.MarksObtained / data.MaxMarks;

                            data.Grade = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes grace by zeroing MarksAfterGrace and regrading from the raw mark. A fail clears
        /// Grade; a pass looks it up again.
        /// </summary>
        private void chbxApplyGraceMarks_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;

            // Gets the Selected DataSource
            EducationManagementBodyData data = chbx.DataContext as EducationManagementBodyData;

            data.MarksAfterGrace = 0;

            if (data.MaxMarks > 0)
            {
                if (data.MinMarks <= data.MarksObtained)
                {
                    data.Result = "Pass";

                    data.Percentage = 100 * data.MarksObtained / data.MaxMarks;

                    GetGradebyGivenPercentage(data);
                }
                else
                {
                    data.Result = "Fail";

                    data.Percentage = 100 * data.MarksObtained / data.MaxMarks;

                    data.Grade = null;
                }
            }
        }

        /// <summary>
        /// Looks up the grade for the row's percentage. Manual entry uses the header class and
        /// section; imports use the row's own class and section, since imported rows can differ.
        /// With several result elements the last wins, and an empty result leaves Grade unchanged.
        /// </summary>
        public void GetGradebyGivenPercentage(EducationManagementBodyData data)
        {
            string selectedGrad = string.Empty;

            if (_viewModel._headerData.Import == 0)
            {
                XElement pers = new XElement("Persentage",
                    new XElement("PersentageData",
                    new XAttribute("Persentage", data.Percentage),
                    new XAttribute("ClassId", _viewModel._headerData.Class.Id),
                    new XAttribute("SectionId", _viewModel._headerData.Section.Id)));


                selectedGrad = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                      pers, TalleTor.LandevelEnums.TransType.GetGradeByPercentage.ToString());
            }
            else
            {
                XElement persImport = new XElement("Persentage",
                    new XElement("PersentageData",
                    new XAttribute("Persentage", data.Percentage),
                    new XAttribute("ClassId", data.Class.Id),
                    new XAttribute("SectionId", data.Section.Id)));

                selectedGrad = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransactionsSave.ToString(),
                      persImport, TalleTor.LandevelEnums.TransType.GetGradeByPercentage.ToString());
            }

            if (!string.IsNullOrEmpty(selectedGrad))
            {
                XElement resultEX = XElement.Parse(selectedGrad);
                foreach (XElement student in resultEX.Elements())
                {
                    // The returned MarksGradeId is resolved against GradeList, which was loaded
                    // when the screen was set up.
                    data.Grade = lh.GetCommonMstDataByGivenList(student.Attribute("MarksGradeId").Value, _viewModel.GradeList);
                }
            }
        }
        /// <summary>
        /// This function is used for numaric box values should be selected at the time of gotfocus on TextBox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dpMarksObtained_GotFocus(object sender, RoutedEventArgs e)
        {
            //Gets the Selected TextBox.
            TextBox txtBx = sender as TextBox;

            if (txtBx != null)
            {
                //Selectes the complete Text. 
                txtBx.SelectAll();
            }
        }
        #endregion
    }
}
