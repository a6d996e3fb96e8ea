/*
 * Builds a WPF screen where one teacher's weekly timetable is entered as a grid of six weekday
 * rows, with one column per period read from the schedule settings. Each non-break period is a
 * button whose text is mirrored into a PeriodN property of the row. The user lists class, section
 * and subject rows in a second grid, and Get Schedule writes "Class,Section\nSubject" text from
 * the class timetables into matching buttons, joining clashes with ';'. Context-menu Cancel and
 * Reset clear a cell and restore it through ResetList. Save, edit, reprint and delete run through
 * the ITransaction members, which build or read XML exchanged with the database and share
 * editMode, voucherNo and _voucherSeries between calls. Buttons are reached through the DataGrid's
 * visual tree, so the six rows must exist before any filling runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.FusilEnums;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using ValdaVio;
using System.Xml.Linq;
using GarlaRex.Helpers;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalleTor;
using System.Windows.Input;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AssignTimeTableToTeacherNewUC : UserControl, ITransaction
    {
        #region variables

        /// <summary>
        /// Menu item data from the host: supplies MenuItemId, LockDays and the last voucher series
        /// and number, and receives the new series and number after a successful insert.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// Holds header data, the two grid sources and the master lists. It is created in
        /// PrepareConstructorObjects, so it stays null for the configuration constructor.
        /// </summary>
        EducationManagementViewModel _viewModel;
        /// <summary>
        /// Number of the current voucher. It is set from the insert reply, from the reprint dialog,
        /// or from editedVoucherNo before an update is printed, and read by GetXElementForSave and
        /// PrintMechanism.
        /// </summary>
        int voucherNo;
        /// <summary>
        /// Recomputed by GetXElementForSave before each save or update, which also passes its
        /// previous value back in. The reprint dialog overwrites it, and it is set back from
        /// _fmData after a reprint.
        /// </summary>
        string _voucherSeries;
        /// <summary>
        /// Set true when a stored voucher is loaded by DoEditMechanism or DoReprintMechanism. While
        /// it is true, saving sends an Update carrying editedVoucherXele instead of an Insert. It
        /// is cleared after a successful save or an update followed by a print.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Number of the voucher loaded for editing; passed to GetAdvancedVoucherDataXElement and
        /// shown in the update message.
        /// </summary>
        private int editedVoucherNo;
        /// <summary>
        /// Series of the loaded voucher, taken from splitting its formatted series-and-number text;
        /// copied into _voucherSeries when an update is printed.
        /// </summary>
        private string editedVoucherSeries;
        private TrailVersionHelper tvh;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        private ListHelper lh;
        private GarlaRex.MSGHelper msh;
        private Dictionary<string, string> userRequiredBodyDict;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        /// <summary>
        /// Voucher element of the loaded reply. In edit mode it is sent back unchanged in place of
        /// newly built voucher data, so the stored series and number stay the same.
        /// </summary>
        private XElement editedVoucherXele;
        /// <summary>
        /// Hand-off between the period picker and btn_Click. btnOk_Click writes the chosen text
        /// here while the modal dialog is open, and btn_Click reads it after ShowDialog returns;
        /// empty means no choice was made.
        /// </summary>
        string modifiedContent = string.Empty;
        /// <summary>
        /// Periods that Get Schedule finds held by a different teacher. Each entry uses the body
        /// type as a record: WeekDays, class text in Period1, period number in Period2 and teacher
        /// id in Period3. Only the button tooltips read it.
        /// </summary>
        List<AssignTimeTabletoTeacherBodyData> assignedTeachersList;
        /// <summary>
        /// Snapshots taken by Cancel, searched by Reset to restore a cell's text, colour and
        /// tooltip; cleared by Get Schedule and by the previous-timetable load.
        /// </summary>
        List<AssignTimeTabletoTeacherBodyData> ResetList;
        #endregion

        //This constructor for TransactionWindow  control 
        public AssignTimeTableToTeacherNewUC(FusilMenuItemData fmData)
        {
            // InitializeComponent runs first because PrepareConstructorObjects binds and fills the
            // named controls declared in markup.
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        //This constructor for Configuration 
        public AssignTimeTableToTeacherNewUC(bool forConfiguration)
        {
            // Only the label type ids are set here; no helpers, view model, columns or rows are
            // prepared, so this instance serves the configuration screen alone and its transaction
            // members have nothing to act on.
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void AssignTimeTableToTeacherNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Refreshes the voucher display once the control is loaded, using the LastVNo set
            // during construction. The second argument is 0 here and after saving, and 1 after a
            // voucher is loaded for editing.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Order matters here. Helpers and the view model come before the combo sources, and period
        /// columns are added before the weekday rows are bound. Screen configuration runs after the
        /// header DataContext is set, so it acts on bound fields.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            tvh = new TrailVersionHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            lh = new ListHelper();
            msh = new GarlaRex.MSGHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new EducationManagementViewModel(_fmData.MenuItemId);
            assignedTeachersList = new List<AssignTimeTabletoTeacherBodyData>();
            ResetList = new List<AssignTimeTabletoTeacherBodyData>();
            ApplyingComboBoxesItemssource();
            wpHeader.DataContext = _viewModel._headerData;
            // Period columns come from the schedule settings. Saving and loading count these
            // columns to know how many period numbers exist, so they must be in place before any
            // voucher is loaded.
            GetBodywithClassPeriodButtonsWithTimes();
            AddWeekDaysBody();
            dgBody.ItemsSource = _viewModel._assignTimeTabletoTeachersBodySource;
            dgClassSectionBody.ItemsSource = _viewModel._assignTimeTabletoClassSectionBodySource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // The handler named for dgBody is attached to the class-section grid; it appends a
            // blank class-section row once every row is complete.
            dgClassSectionBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgClassSectionBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgClassSectionBody_LoadingRow);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Built from the menu's last series and number, so the screen opens showing the last
            // saved voucher.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            ApplyingScreenConfiguration();
            this.Loaded += AssignTimeTableToTeacherNewUC_Loaded;
            comboTeacher.SelectionChanged += comboTeacher_SelectionChanged;
        }

        /// <summary>
        /// Fetches the master lists in one request, splits the result by TypeId and binds the
        /// header combos and the section and subject columns of the class-section grid. The subject
        /// column starts with every subject and is narrowed when a teacher is chosen.
        /// </summary>
        private void ApplyingComboBoxesItemssource()
        {
            List<CommonMstData> mstList = new List<CommonMstData>();
            // Each MstData child asks for one master type. The reply mixes all requested types,
            // which is why every list below filters on TypeId.
            XElement req = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId",Convert.ToInt32(MstTypeId.AcademicYear))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Teacher))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.FeeStructure))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Subjects))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.FeeComponent))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Student))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Class))),
                new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Section))));
            mstList = ch.GetMastersListUsingDifferntMasterTypeIds(req);
            _viewModel.AcademicYearList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AcademicYear))).ToList();
            _viewModel.TeachersList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Teacher))).ToList();
            _viewModel.FeeStructureList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.FeeStructure))).ToList();
            _viewModel.ClassList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Class))).ToList();
            _viewModel.SectionList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Section))).ToList();
            _viewModel.FeeComponentList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.FeeComponent))).ToList();
            _viewModel.SubjectsList = mstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Subjects))).ToList();
            // Branches come from a separate branch-wise call rather than from the master request.
            _viewModel.BranchList = ch.GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboTeacher.ItemsSource = _viewModel.TeachersList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            dgComboSection.ItemsSource = _viewModel.SectionList;
            dgComboSubject.ItemsSource = _viewModel.SubjectsList;
        }

        /// <summary>
        /// Picking a teacher replaces SubjectsList with that teacher's subjects, or with an empty
        /// list when no teacher or Id 0 is set. Saving turns subject names into ids through this
        /// list, and loading turns ids back into names, so both depend on the chosen teacher's
        /// subjects.
        /// </summary>
        private void comboTeacher_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Teacher != null && _viewModel._headerData.Teacher.Id > 0)
            {
                _viewModel.SubjectsList = GetSubjectListBasedOnTeacherId(_viewModel._headerData.Teacher.Id);
            }
            else
            {
                _viewModel.SubjectsList = new List<CommonMstData>();
            }
            dgComboSubject.ItemsSource = _viewModel.SubjectsList;
        }

        /// <summary>
        /// The id passed as subId is sent as MstId with the teacher-subjects display type, and each
        /// child of the reply becomes one entry through GetCommonMstData. An id of 0 or less skips
        /// the database call, and it or an empty reply gives an empty list.
        /// </summary>
        public List<CommonMstData> GetSubjectListBasedOnTeacherId(Int64 subId)
        {
            List<CommonMstData> mstList = new List<CommonMstData>();
            if (subId > 0)
            {
                XElement Req =
                 new XElement("Mst",
                             new XElement("MstData",

                                         new XAttribute("MstId", (subId))
                                        )

                             );
                // The reply is XML text whose root children each describe one subject.
                string resultStr = dch.GetResultFromDataBase(SPName.GetDataBaseMasterDatas.ToString(), Req, TransType.TeacherSubjectsDisplay.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement mstDataXEle = XElement.Parse(resultStr);
                    foreach (XElement xele in mstDataXEle.Elements())
                    {
                        CommonMstData sd = GetCommonMstData(xele);
                        mstList.Add(sd);
                    }
                }
            }
            return mstList;
        }

        public CommonMstData GetCommonMstData(XElement mstXEle)
        {
            // Reads the SubjectId and Subject attributes. A missing attribute throws when Value is
            // read, and a non-numeric SubjectId throws in Convert.ToInt64.
            return new CommonMstData(Convert.ToInt64(mstXEle.Attribute("SubjectId").Value), mstXEle.Attribute("Subject").Value);
        }

        /// <summary>
        /// Reads the schedule settings and adds one grid column per period in numeric Sequence
        /// order. Break periods become read-only text columns and all others become button columns;
        /// each header shows the period name above its time range.
        /// </summary>
        private void GetBodywithClassPeriodButtonsWithTimes()
        {
            XElement trans = new XElement("Trans");
            string resultStr = dch.GetResultFromDataBase(SPName.OpenProcedure.ToString(), trans, TransType.ScheduleSettings.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                XElement transDataXele = XElement.Parse(resultStr);
                // Sorting on the parsed Sequence value keeps numeric order, so "10" follows "9"
                // rather than "1". A missing or non-numeric Sequence throws here.
                List<XElement> xeles = transDataXele.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("Sequence").Value)).ToList();
                if (xeles != null && xeles.Count > 0)
                {
                    // The counter counts breaks as well, so a button column's property number is
                    // its position among all periods. Example: Sequence P1, P2, Break, P3 binds
                    // buttons to Period1, Period2 and Period4, and Period3 stays empty.
                    var i = 1;
                    foreach (var xele in xeles)
                    {
                        // Only the value 1 marks a break; any other value gives a 150-wide button
                        // column.
                        if (Convert.ToInt32(xele.Attribute("BreakPeriod").Value) != 1)
                        {
                            GetButtonsintheBody(xele, i);
                        }
                        else
                        {
                            EntryDataGridReadOnlyTextColumn tc = new EntryDataGridReadOnlyTextColumn();
                            tc.Header = xele.Attribute("PeriodName").Value + "\n" + xele.Attribute("FromTime").Value + "-" + xele.Attribute("ToTime").Value;
                            tc.Width = 100;
                            dgBody.Columns.Add(tc);
                        }
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a template column whose cell is a button. The PeriodN binding sits on
        /// BindingGroupProperty, not Content, so the button text is set by code; handlers read the
        /// property name back from this binding's path and update the row object by reflection.
        /// </summary>
        private void GetButtonsintheBody(XElement xele, int i)
        {
            DataGridTemplateColumn cc = new DataGridTemplateColumn();
            cc.Header = xele.Attribute("PeriodName").Value + "\n" + xele.Attribute("FromTime").Value + "-" + xele.Attribute("ToTime").Value;
            cc.Width = 150;
            FrameworkElementFactory btnTemplate = GetFrameWorkFactory();
            // The property number is the period's position i from
            // GetBodywithClassPeriodButtonsWithTimes, so period 4 binds to Period4.
            Binding bind = new Binding("Period" + i.ToString());
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            btnTemplate.SetBinding(FrameworkElement.BindingGroupProperty, bind);
            // Buttons start empty, and an empty text is how the validation and scheduling code
            // recognise a free period.
            btnTemplate.SetValue(ContentControl.ContentProperty, "");
            // SkyBlue marks a normal cell. Get Schedule turns clashing cells green, and choosing a
            // single class or cancelling turns them back.
            btnTemplate.SetValue(Control.BackgroundProperty, new SolidColorBrush(Colors.SkyBlue));
            btnTemplate.SetValue(FrameworkElement.TagProperty, "Period" + i.ToString());
            // The menu's items are rebuilt on every opening by ccm_ContextMenuOpening, so it
            // starts empty.
            btnTemplate.SetValue(FrameworkElement.ContextMenuProperty, ContextMenu());
            btnTemplate.AddHandler(FrameworkElement.ContextMenuOpeningEvent, new ContextMenuEventHandler(ccm_ContextMenuOpening));
            btnTemplate.AddHandler(Button.ClickEvent, new RoutedEventHandler(btn_Click));
            DataTemplate dataTemplate = new DataTemplate();
            dataTemplate.VisualTree = btnTemplate;
            cc.CellTemplate = dataTemplate;
            dgBody.Columns.Add(cc);
        }

        /// <summary>
        /// Rebuilds the menu on each opening. A button whose content is a StackPanel, which
        /// SetButtonContent makes after Cancel, gets Reset; any other button gets Cancel.
        /// </summary>
        private void ccm_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                var menu = btn.ContextMenu as CustomContextMenu;
                // Clearing first keeps items from piling up across repeated openings.
                if (menu.HasItems)
                    menu.Items.Clear();
                if (btn != null)
                {
                    if (btn.Content is StackPanel)
                    {
                        MenuItem reset = new MenuItem { Header = "Reset" };
                        reset.Click += new RoutedEventHandler(miReset_Click);
                        menu.Items.Add(reset);
                    }
                    else
                    {
                        MenuItem cancel = new MenuItem { Header = "Cancel" };
                        cancel.Click += new RoutedEventHandler(miCancel_Click);
                        menu.Items.Add(cancel);
                    }
                }
            }
        }

        private CustomContextMenu ContextMenu()
        {
            return new CustomContextMenu();
        }

        /// <summary>
        /// Acts only on a clashing cell, whose text holds several class entries joined by ';'. The
        /// user picks one entry in a modal dialog; the choice replaces the text, restores SkyBlue
        /// and is written into the PeriodN property named by the binding path. Example:
        /// "VI,A\nMaths;VII,B\nMaths" splits into two parts and offers two checkboxes.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Cleared before the dialog opens, so a choice left from an earlier click is not
            // applied to this cell.
            modifiedContent = string.Empty;
            Button btn = sender as Button;
            if (!string.IsNullOrEmpty(btn.Content.ToString()))
            {
                string split = btn.Content.ToString();
                string[] resStr = split.Split(';');
                // A single part means no clash and nothing to choose.
                if (resStr.Count() > 1)
                {
                    string bindingMem = string.Empty;
                    AssignTimeTabletoTeacherBodyData bodyData = btn.DataContext as AssignTimeTabletoTeacherBodyData;
                    //Get BindingMem
                    BindingExpression be = btn.GetBindingExpression(FrameworkElement.BindingGroupProperty);
                    if (be != null)
                    {
                        bindingMem = be.ParentBinding.Path.Path;
                    }
                    if (resStr != null)
                        GetDuplicatePeriodDetails(resStr, bindingMem, bodyData.WeekDays);
                    // Stays empty when the dialog closes without Ok or with no box ticked, and the
                    // cell is then left unchanged.
                    if (modifiedContent != string.Empty)
                    {
                        btn.Content = modifiedContent;
                        btn.Background = new SolidColorBrush(Colors.SkyBlue);
                        // Writing the choice into PeriodN keeps the row object in step with the
                        // text that saving reads.
                        bodyData.GetType().GetProperty(bindingMem).SetValue(bodyData, modifiedContent);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a modal window with one checkbox per clashing entry, stacked in a vertical wrap
        /// panel. The panel is stored in the Ok button's Tag so btnOk_Click can read the ticks.
        /// ShowDialog blocks, so modifiedContent is set before btn_Click resumes.
        /// </summary>
        private void GetDuplicatePeriodDetails(string[] resStr, string bindingMem, string WeekDay)
        {
            Grid resGrid = new Grid();
            int count = resStr.Count();
            int i = 0;
            WrapPanel resPanel = new WrapPanel();
            for (int j = 1; j <= count; j++)
            {
                resPanel.Orientation = Orientation.Vertical;
                resPanel.Margin = new Thickness(20, 10, 10, 10);
                CheckBox checkBox = new CheckBox();
                checkBox.Height = 35;
                checkBox.Width = 150;
                checkBox.Content = resStr[i];
                Binding bind = new Binding();
                bind.Path = new PropertyPath("rbBinding" + i.ToString());
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, bind);
                resPanel.Children.Add(checkBox);
                i++;
            }
            resGrid.Children.Add(resPanel);
            var win = new CustomWindow(resGrid, "Ok", "Cancel", "Periods");
            win.Width = 150;
            win.Height = 100;
            win.btnOk.Tag = resPanel;
            win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            win.ShowDialog();
        }

        /// <summary>
        /// Copies the text of a ticked box into modifiedContent. If several are ticked, each
        /// overwrites the one before, so the lowest ticked box in the panel wins.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.Tag != null)
                {
                    WrapPanel resPanel = btn.Tag as WrapPanel;
                    if (resPanel != null)
                    {
                        if (resPanel.Children != null && resPanel.Children.Count > 0)
                        {
                            for (int i = 0; i < resPanel.Children.Count; i++)
                            {
                                CheckBox check = resPanel.Children[i] as CheckBox;
                                if (check != null)
                                {
                                    if (check.IsChecked == true)
                                        modifiedContent = check.Content.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(Button));
        }

        /// <summary>
        /// Appends six rows, Monday to Saturday. Loading and Get Schedule reach cells by row index,
        /// taking the n-th day element for row n-1, so this order must match theirs. Callers that
        /// rebuild the grid clear the source first, since a second call appends six more rows.
        /// </summary>
        private void AddWeekDaysBody()
        {
            AssignTimeTabletoTeacherBodyData mondayTtBody = new AssignTimeTabletoTeacherBodyData();
            mondayTtBody.WeekDays = "MONDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(mondayTtBody);

            AssignTimeTabletoTeacherBodyData tuesdayTtBody = new AssignTimeTabletoTeacherBodyData();
            tuesdayTtBody.WeekDays = "TUESDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(tuesdayTtBody);

            AssignTimeTabletoTeacherBodyData wednesdayTtBody = new AssignTimeTabletoTeacherBodyData();
            wednesdayTtBody.WeekDays = "WEDNESDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(wednesdayTtBody);

            AssignTimeTabletoTeacherBodyData thursdayTtBody = new AssignTimeTabletoTeacherBodyData();
            thursdayTtBody.WeekDays = "THURSDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(thursdayTtBody);

            AssignTimeTabletoTeacherBodyData fridayTtBody = new AssignTimeTabletoTeacherBodyData();
            fridayTtBody.WeekDays = "FRIDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(fridayTtBody);

            AssignTimeTabletoTeacherBodyData saturdayTtBody = new AssignTimeTabletoTeacherBodyData();
            saturdayTtBody.WeekDays = "SATURDAY";
            _viewModel._assignTimeTabletoTeachersBodySource.Add(saturdayTtBody);

        }

        /// <summary>
        /// Gives the header labels their master type ids for the configuration screen; the branch
        /// label gets a fixed number rather than an MstTypeId value.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblAcademicYear.TypeId = Convert.ToInt32(MstTypeId.AcademicYear);
            lblTeacher.TypeId = Convert.ToInt32(MstTypeId.Teacher);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutivesOfTransactionMSTList);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
        }

        /// <summary>
        /// Applies the saved layout for this menu and the user's role. A Header element controls
        /// which header and top fields show, and the count of visible header panels sets the header
        /// height. With no configuration, the helper still runs with an empty list so the header
        /// gets its default setup.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement menuElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (menuElement != null && menuElement.HasElements)
            {
                foreach (XElement xEle in menuElement.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        List<XElement> xeles = xEle.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeles, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(xeles, wpVoucherDisplay);
                        int visibleColumnCount = 0;
                        // The foreach casts every child of wpHeader to StackPanel, so any other
                        // element type placed there throws InvalidCastException.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                visibleColumnCount += 1;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }

                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
            }
        }

        /// <summary>
        /// Caps the header height by the number of visible fields, and the ranges do not overlap,
        /// so at most one branch applies. Example: 14 visible fields gives 150 and 12 or fewer
        /// gives 120, while 25 or more leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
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
                wpHeader.MaxHeight = 120;
            }
        }
       
        #region ITransaction Members

        public int TransID
        {
            get;
            set;
        }

        public string TransName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns SaveTransactionProcess's outcome, the insert or update result converted to 1 or
        /// 0.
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
        /// Refresh and clear both hand the menu data back to the helper to open the menu again.
        /// Saving, printing, reprinting and deleting end with a refresh.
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

        /// <summary>
        /// Returns 1 whatever happens in the delete dialog.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Produces the statement for the timetable menu item.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.TimeTableMenuItem, _fmData);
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
        /// Returns the header date, with the menu's LockDays value through lockDays.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        /// <summary>
        /// Assembles the Trans request for insert and update: voucher, header, education header,
        /// class-section rows and timetable, in that order. The series is computed from menu, date,
        /// branch and executive series text and the manual-voucher flag, so Branch and Executive
        /// must be set.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement req = new XElement("Trans");           
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement vouData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);
            XElement headerData = _viewModel.GetHeaderDataXElement();
            XElement eduMgmtHeaderData = _viewModel.GetEduMgmtHeaderDataXElement();
            XElement timetableclassdata = _viewModel.GetAssignTTtoTeacherClassSectionXElement();
            XElement timetablebodyData = GetSectionWiseTimeTableBodyData();
            // In edit mode the loaded voucher element replaces the newly built one, so the update
            // targets the stored series and number.
            if (editMode)
            { req.Add(editedVoucherXele, headerData, eduMgmtHeaderData, timetableclassdata, timetablebodyData);}
            else
                req.Add(vouData, headerData, eduMgmtHeaderData, timetableclassdata, timetablebodyData);
            return req;
        }
        /// <summary>
        /// Root element carrying menu, transaction, academic year and teacher ids, with one
        /// TeacherWiseTT child per weekday row in row order. Year and teacher are set here because
        /// ValidTransaction runs before every call.
        /// </summary>
        private XElement GetSectionWiseTimeTableBodyData()
        {
            XElement bodyData = new XElement("TeacherTimeTable",
                                new XAttribute("MenuItemId", _viewModel._menuItemId),
                                new XAttribute("TransId", _viewModel._transId),
                                new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                                new XAttribute("TeacherId", _viewModel._headerData.Teacher.Id));
            foreach (AssignTimeTabletoTeacherBodyData data in _viewModel._assignTimeTabletoTeachersBodySource)
            {
                bodyData.Add(DayWisePeriodsXele(data));
            }
            return bodyData;
        }

        /// <summary>
        /// Writes one TeacherWiseTTBodyData per period number, from 1 to the column count minus
        /// one. PeriodN is read by reflection, so a property must exist for each number and hold a
        /// non-null value. Empty periods, including breaks and cancelled cells, still get an
        /// element with an empty ClassSectionId.
        /// </summary>
        private XElement DayWisePeriodsXele(AssignTimeTabletoTeacherBodyData data)
        {
            XElement eles = new XElement("TeacherWiseTT");
            for (int i = dgBody.Columns.Count - 1, j = 1; j <= i; j++)
            {
                var str = data.GetType().GetProperty("Period" + j.ToString()).GetValue(data, null).ToString();
                if (str != string.Empty)
                {
                    // Splitting on ',' and '\n' turns "VI,A\nMaths" into class, section and
                    // subject names, which are then mapped to ids. With ids 4, 2 and 9,
                    // ClassSectionId becomes "4,2,9".
                    string[] mstStr = str.Split(',', '\n');
                    if (mstStr != null && mstStr.Count() > 0)
                    {
                        CommonMstData cls = lh.GetCommonMstDataByGivenNameandList(mstStr[0], _viewModel.ClassList);
                        CommonMstData sec = lh.GetCommonMstDataByGivenNameandList(mstStr[1], _viewModel.SectionList);
                        CommonMstData sub = lh.GetCommonMstDataByGivenNameandList(mstStr[2], _viewModel.SubjectsList);
                        // Names are looked up again in the master lists, so a name missing from
                        // ClassList, SectionList or SubjectsList produces no element for that period.
                        if (cls != null && sec != null && sub != null)
                        {
                            XElement ele = new XElement("TeacherWiseTTBodyData",
                                   new XAttribute("MenuItemId", _fmData.MenuItemId),
                                   new XAttribute("TransId", _viewModel._transId),
                                   new XAttribute("RNo", j),
                                   new XAttribute("WeekDay", data.WeekDays),
                                   new XAttribute("ClassSectionId", cls.Id.ToString() + "," + sec.Id.ToString() + "," + sub.Id.ToString()));
                            eles.Add(ele);
                        }
                    }
                }
                else
                {
                    XElement ele = new XElement("TeacherWiseTTBodyData",
                               new XAttribute("MenuItemId", _fmData.MenuItemId),
                               new XAttribute("TransId", _viewModel._transId),
                               new XAttribute("RNo", j),
                               new XAttribute("WeekDay", data.WeekDays),
                               new XAttribute("ClassSectionId", string.Empty));
                    eles.Add(ele);
                }
            }
            return eles;
        }

        /// <summary>
        /// Routes to insert when no voucher is loaded and to update otherwise. After a successful
        /// update the display goes back to the last saved voucher, and any success refreshes the
        /// menu and leaves edit mode.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int result = 0;
            if (!editMode)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                result = Convert.ToInt32(UpdateMechanism(false));
                if (result > 0)
                {
                    SetColorToTheLastVoucherNo();
                    RefreshTransaction();
                }
            }

            if (result > 0)
            {
                RefreshTransaction();
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Inserts only after validation passes. The transaction id is the helper's id for the
        /// branch plus one. A reply of "57" sets voucherNo to 57, shows the formatted number and
        /// stores series and number in _fmData for later displays; a non-numeric reply shows the
        /// error message.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The id is assigned before the request is built, because GetXElementForSave
                // places _transId in the voucher data and in the timetable elements.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                XElement Req = GetXElementForSave();
                string res = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), Req, TransType.Insert.ToString());
                result = Int32.TryParse(res, out voucherNo);
                if (result && voucherNo > 0)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the update after validation. Unlike insert, which expects a number, an empty reply
        /// counts as success here.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            bool valid = ValidTransaction();
            if (valid)
            {
                XElement req = GetXElementForSave();
                string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.Update.ToString());
                if (string.IsNullOrEmpty(resStr))
                {
                    // With printMode set, the loaded series and number are copied into the fields
                    // that PrintMechanism prints from.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    // Resets the transaction id once the update has gone through.
                    _viewModel._transId = 0;
                    string vNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + vNo + "' updated successfully.");
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the last saved voucher from _fmData back in the display, replacing the edited
        /// voucher shown while editing.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Asks for a voucher to edit. Ok with a number of 0 or less or an empty series reopens the
        /// dialog through EditTransaction, until a valid entry or a cancel.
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
                    EditTransaction();
            }
        }

        /// <summary>
        /// Loads a stored voucher for editing. A non-empty reply must also pass the helper's OTP
        /// step before the screen changes. Then both grids are cleared, edit mode is set, header
        /// sections are refilled and the timetable is redrawn. Header, Voucher, EduMgmtHeader,
        /// ClassSectionBody and TeacherTimeTable must be present, because a missing one throws and
        /// the catch shows it as a message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement req = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Edit),
                        new XAttribute("VN", voucherNo_Edit)
                        )
                    );

                string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.EditMode.ToString());
                if (!string.IsNullOrEmpty(resStr))
                {
                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, this._viewModel._headerData, this._viewModel._footerData))
                    {
                        _viewModel._assignTimeTabletoTeachersBodySource.Clear();
                        _viewModel._assignTimeTabletoClassSectionBodySource.Clear();
                        editMode = true;
                        XElement headerEle = XElement.Parse(resStr).Element("Header");
                        editedVoucherXele = XElement.Parse(resStr).Element("Voucher");
                        _viewModel.HeaderFillingValues(headerEle, editMode);
                        XElement eduMgmtHeaderXele = XElement.Parse(resStr).Element("EduMgmtHeader");
                        _viewModel.EduMgmtHeaderFillingValues(eduMgmtHeaderXele, editMode);
                        // Weekday rows are recreated before the timetable is filled, since filling
                        // finds rows by index and by weekday.
                        AddWeekDaysBody();
                        XElement classSectionXele = XElement.Parse(resStr).Element("ClassSectionBody");
                        _viewModel.ClassSectionBodyFilling(classSectionXele);
                        XElement req1 = XElement.Parse(resStr);
                        XElement bodyDataXEle = XElement.Parse(resStr).Element("TeacherTimeTable");
                        FillingBodyAtEditMode(bodyDataXEle);
                        editedVoucherNo = voucherNo_Edit;

                        // The display text is rebuilt from the reply's VS and VN attributes, and a
                        // non-numeric VN leaves VNo at 0. Splitting the formatted text again
                        // yields the series kept in editedVoucherSeries.
                        string voucherSeries = req1.Element("Voucher").Element("VoucherData").Attribute("VS").Value.ToString();
                        string vNo = req1.Element("Voucher").Element("VoucherData").Attribute("VN").Value.ToString();
                        int VNo = 0;
                        Int32.TryParse(vNo, out VNo);
                        string vnoWithCharac = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries, VNo);
                        _viewModel._headerData.LastVNo = vnoWithCharac;
                        string[] vsAndVnoSeparately = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vnoWithCharac);
                        editedVoucherSeries = vsAndVnoSeparately[0];
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    }                    
                }
                else
                {
                    // An empty reply means no such voucher, so the message is shown and the edit
                    // dialog reopens.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        // Filling details
        private void FillingBodyAtEditMode(XElement bodyDataXEle)
        {
            List<XElement> dayWiseXele = bodyDataXEle.Elements().ToList();
            if (dayWiseXele != null && dayWiseXele.Count > 0)
            {
                int RNo = 1;
                foreach (XElement dayXele in dayWiseXele)
                {
                    foreach (AssignTimeTabletoTeacherBodyData bodyData in _viewModel._assignTimeTabletoTeachersBodySource)
                    {
                        List<XElement> equalDayXele = dayXele.Elements().Where(x => x.Attribute("WeekDay").Value.Equals(bodyData.WeekDays)).ToList();
                        if (equalDayXele != null && equalDayXele.Count > 0)
                        {
                            foreach (XElement periodXele in equalDayXele)
                            {
                                int i = 0;
                                foreach (var item in dgBody.Columns)
                                {
                                    if (i <= dgBody.Columns.Count)
                                    {
                                        // Rows outside the view may have no container yet.
                                        // UpdateLayout and ScrollIntoView make the grid generate
                                        // one before the second lookup, and the cells presenter
                                        // below gets the same treatment.
                                        var RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(RNo - 1);
                                        if (RowContainer == null)
                                        {
                                            dgBody.UpdateLayout();
                                            dgBody.ScrollIntoView(dgBody.Items[RNo - 1]);
                                            RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(RNo - 1);
                                        }

                                        if (RowContainer != null)
                                        {
                                            //Find the CellsPresenter for row
                                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);

                                            if (presenter == null)
                                            {
                                                dgBody.ScrollIntoView(RNo - 1, dgBody.Columns[0]);
                                                presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);
                                            }

                                            if (presenter != null)
                                            {
                                                // Try to get the column cell using the Column Index
                                                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);

                                                // Only the column whose index equals the saved RNo
                                                // is written, so RNo 3 fills column index 3.
                                                if (i.Equals(Convert.ToInt32(periodXele.Attribute("RNo").Value)))
                                                {
                                                    var btn = GetVisualChild<Button>(cell);

                                                    if (btn != null)
                                                    {
                                                        string cls = string.Empty;
                                                        string sec = string.Empty;
                                                        string sub = string.Empty;
                                                        // ClassSectionId holds
                                                        // "classId,sectionId,subjectId", and only a
                                                        // three-part value is turned into names, so an empty
                                                        // value leaves the button text as it was. Names come
                                                        // from ClassList, SectionList and SubjectsList,
                                                        // which the branch and teacher choices replace.
                                                        string[] clsSecSub = periodXele.Attribute("ClassSectionId").Value.Split(',', '\n');
                                                        if (clsSecSub != null && clsSecSub.Count() == 3)
                                                        {                                                            
                                                            Int64 clsId = Convert.ToInt64(clsSecSub[0]);
                                                            Int64 secId = Convert.ToInt64(clsSecSub[1]);
                                                            Int64 subId = Convert.ToInt64(clsSecSub[2]);
                                                            cls = lh.GetCommonMstDataByGivenList(clsId, _viewModel.ClassList).Name;
                                                            sec = lh.GetCommonMstDataByGivenList(secId, _viewModel.SectionList).Name;
                                                            sub = lh.GetCommonMstDataByGivenList(subId, _viewModel.SubjectsList).Name;
                                                            btn.Content = cls + "," + sec + "\n" + sub;
                                                        }
                                                        // The button text is also written into the matching
                                                        // PeriodN, so a later save reads the same value.
                                                        bodyData.GetType().GetProperty("Period" + periodXele.Attribute("RNo").Value).SetValue(bodyData, btn.Content.ToString());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                    RNo++;
                }
            }
        }
        // Filling Completed

        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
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

        /// <summary>
        /// Opens the print designer with a header copy built from the view model and empty body
        /// objects.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.FromTransaction.ToString());
            pdh.PrintDesignProcess(new EducationManagementHeaderData(_viewModel), new AssignTimeTabletoTeacherBodyData(), new AssignTimeTabletoTeacherBodyData(), PrintMode.FromTransaction.ToString());
        }

        /// <summary>
        /// Stores the document before printing it. A new document is inserted, while a loaded one
        /// is updated with printMode so its own series and number are printed, and edit mode then
        /// ends. Printing runs only when the store step succeeds.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool value = false;
            if (!editMode)
            {
                if (SaveMechanism())
                    value = PrintMechanism();
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    editMode = false;
                    value = PrintMechanism();
                }
            }
            return true;
        }

        /// <summary>
        /// Asks for a voucher to reprint. Its series and number go into _voucherSeries and
        /// voucherNo first because PrintMechanism prints from those fields. Invalid input reopens
        /// the dialog, and a reprint ends with a menu refresh.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();

            if (reprintWin.cwin.OKClicked)
            {
                if (reprintWin.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWin.VoucherSeries))
                {
                    string voucherSeries_Reprint = reprintWin.VoucherSeries;
                    int voucherNo_Reprint = reprintWin.VoucherNo;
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
        /// Loads the voucher the same way as DoEditMechanism, but without the OTP step or the
        /// display update, and then prints it. The loaded voucher element and edit mode are set
        /// just as for editing.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement req = new XElement("Voucher",
                    new XElement("VoucherData",
                                 new XAttribute("MenuItemId", _fmData.MenuItemId),
                                 new XAttribute("VS", voucherSeries_Reprint),
                                 new XAttribute("VN", voucherNo_Reprint)
                                 )
                    );
                string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.EditMode.ToString());
                if (!string.IsNullOrEmpty(resStr))
                {
                    _viewModel._assignTimeTabletoTeachersBodySource.Clear();
                    _viewModel._assignTimeTabletoClassSectionBodySource.Clear();
                    editMode = true;
                    XElement headerEle = XElement.Parse(resStr).Element("Header");
                    editedVoucherXele = XElement.Parse(resStr).Element("Voucher");
                    _viewModel.HeaderFillingValues(headerEle, editMode);
                    XElement eduMgmtHeaderXele = XElement.Parse(resStr).Element("EduMgmtHeader");
                    _viewModel.EduMgmtHeaderFillingValues(eduMgmtHeaderXele, editMode);
                    AddWeekDaysBody();
                    _viewModel.ClassSectionBodyFilling(XElement.Parse(resStr).Element("ClassSectionBody"));
                    FillingBodyAtEditMode(XElement.Parse(resStr).Element("TeacherTimeTable"));
                    // The reprinted voucher's series, set by the caller, is printed. The series is
                    // then set back to the last saved series from the menu data.
                    bool printed = PrintMechanism();
                    _voucherSeries = _fmData.LastVoucherSeries;
                    return printed;
                }
                else
                {
                    // An empty reply shows the message and reopens the reprint dialog.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
                return false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Copies series and number into the header, formats the combined number for the print, and
        /// passes the weekday rows as the body. A successful print restores the last-voucher
        /// display and refreshes the menu.
        /// </summary>
        private bool PrintMechanism()
        {
            bool value = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            value = nph.PrintProcess(_viewModel._headerData, _viewModel._assignTimeTabletoTeachersBodySource, _viewModel._assignTimeTabletoTeachersBodySource,true);
            if (value)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return value;
        }

        #region Configuration Transaction
        /// <summary>
        /// Hands the menu data and this control to the configuration helper.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            return cht.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }
        #endregion

        #region Validation

        /// <summary>
        /// Runs four checks in order and stops at the first failure, showing its message: header
        /// fields, at least one filled cell, no cell with more than one class, and no red cell.
        /// Returns true only when all four pass.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (HeaderValidation())
            {
                if (BodyValidation())
                {
                    if (BodyContentValidation())
                    {
                        if (AssignedSubjectsValidation())
                        {
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "please Cancel the Assigned Subjects.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "One Period Contains Two Classes.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Fill the Fields in Body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter Required Fields in the Header.");
            }

            return false;
        }

        /// <summary>
        /// Requires a date string and a branch, academic year and teacher that are set with ids
        /// above 0.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.DateAsString)
                && _viewModel._headerData.Branch != null && _viewModel._headerData.AcademicYear != null && _viewModel._headerData.Teacher != null)
            {
                if (_viewModel._headerData.Branch.BaseData.Id > 0 && _viewModel._headerData.AcademicYear.Id > 0 && _viewModel._headerData.Teacher.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at the first button cell with non-empty content, and false when no period
        /// in any row has text. Rows and cell presenters are forced into existence as in
        /// FillingBodyAtEditMode, and cells whose visual tree holds no Button are skipped.
        /// </summary>
        private bool BodyValidation()
        {
            bool result = false;
            int rowNo = 1;
            foreach (AssignTimeTabletoTeacherBodyData data in _viewModel._assignTimeTabletoTeachersBodySource)
            {
                int i = 0;
                foreach (var item in dgBody.Columns)
                {
                    if (i <= dgBody.Columns.Count)
                    {
                        var RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        if (RowContainer == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowNo - 1]);
                            RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        }

                        if (RowContainer != null)
                        {
                            //Find the CellsPresenter for row
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);

                            if (presenter == null)
                            {
                                dgBody.ScrollIntoView(rowNo - 1, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);
                            }

                            if (presenter != null)
                            {
                                // Try to get the column cell using the Column Index
                                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);

                                var btn = GetVisualChild<Button>(cell);
                                if (btn != null)
                                {
                                    if (btn.Content.ToString() != string.Empty)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
                rowNo++;
            }
            return result;
        }

        /// <summary>
        /// Fails at the first button whose string content splits on ';' into more than one part, a
        /// clash left by Get Schedule. Content that is not a string, such as a cancelled cell's
        /// panel, is not checked.
        /// </summary>
        private bool BodyContentValidation()
        {
            bool result = true;
            int rowNo = 1;
            foreach (AssignTimeTabletoTeacherBodyData data in _viewModel._assignTimeTabletoTeachersBodySource)
            {
                int i = 0;
                foreach (var item in dgBody.Columns)
                {
                    if (i <= dgBody.Columns.Count)
                    {
                        var RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        if (RowContainer == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowNo - 1]);
                            RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        }

                        if (RowContainer != null)
                        {
                            //Find the CellsPresenter for row
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);

                            if (presenter == null)
                            {
                                dgBody.ScrollIntoView(rowNo - 1, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);
                            }

                            if (presenter != null)
                            {
                                // Try to get the column cell using the Column Index
                                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);

                                var btn = GetVisualChild<Button>(cell);
                                if (btn != null)
                                {
                                    if (btn.Content is String)
                                    {
                                        if (btn.Content.ToString() != string.Empty)
                                        {
                                            string[] resStr = btn.Content.ToString().Split(';');
                                            if (resStr != null && resStr.Count() > 1)
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
                rowNo++;
            }
            return result;
        }

        /// <summary>
        /// Fails at the first button whose background, in text form, equals the text form of
        /// Brushes.Red.
        /// </summary>
        private bool AssignedSubjectsValidation()
        {
            bool result = true;
            int rowNo = 1;
            foreach (AssignTimeTabletoTeacherBodyData data in _viewModel._assignTimeTabletoTeachersBodySource)
            {
                int i = 0;
                foreach (var item in dgBody.Columns)
                {
                    if (i <= dgBody.Columns.Count)
                    {
                        var RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        if (RowContainer == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowNo - 1]);
                            RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                        }

                        if (RowContainer != null)
                        {
                            //Find the CellsPresenter for row
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);

                            if (presenter == null)
                            {
                                dgBody.ScrollIntoView(rowNo - 1, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);
                            }

                            if (presenter != null)
                            {
                                // Try to get the column cell using the Column Index
                                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);

                                var btn = GetVisualChild<Button>(cell);
                                if (btn != null)
                                {
                                    if (btn.Background.ToString() == (new BrushConverter().ConvertToString(Brushes.Red)))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
                rowNo++;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Asks for a voucher and has the helper delete it. A helper result of 3, or Ok with an
        /// invalid entry, reopens the dialog; any other result refreshes the menu, and cancelling
        /// does nothing.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow delWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            delWin.txtVoucherNo.Focus();
            delWin.cwin.ShowDialog();

            if (delWin.cwin.OKClicked)
            {
                if (delWin.VoucherNo > 0 && !string.IsNullOrEmpty(delWin.VoucherSeries))
                {
                    int result = ch.TransactionsDeletionProcess(_fmData, delWin.VoucherSeries, delWin.VoucherNo, SPName.OperationProcedure.ToString());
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
                    DeleteMechanism();
            }
        }

        /// <summary>
        /// Reloads the class list for the chosen branch, or empties it when no branch is set, and
        /// binds it to the class column. Saving and loading map class names and ids through this
        /// same list.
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
            dgComboClass.ItemsSource = _viewModel.ClassList;
        }

        /// <summary>
        /// Typing in the branch combo is passed to the helper together with the branch list.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        /// <summary>
        /// Loads the teacher's existing timetable for the chosen academic year and teacher, so both
        /// must be set. With no reply, the grid gets fresh weekday rows and one blank class-section
        /// row to start from.
        /// </summary>
        private void btnPreviousTT_Click(object sender, RoutedEventArgs e)
        {
            ResetList.Clear();
            assignedTeachersList.Clear();
            _viewModel._assignTimeTabletoClassSectionBodySource.Clear();
            XElement req = new XElement("Teacher",
                    new XElement("TeacherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id),
                        new XAttribute("TeacherId", _viewModel._headerData.Teacher.Id)
                        )
                    );

            string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.GetClassesForTeachers.ToString());

            if (!string.IsNullOrEmpty(resStr))
            {
                // The reply is split into series and number by the voucher helper, and the number
                // part must be numeric for Convert.ToInt32.
                string[] split = vsd.GetVoucherSeriesAndVoucherNoBySpliting(resStr.Trim());
                string voucherSeries_Edit = split[0];
                int voucherNo_Edit = Convert.ToInt32(split[1]);
                DoEditMechanismForTeacherSelectionChanged(voucherSeries_Edit, voucherNo_Edit);
            }
            else
            {
                _viewModel._assignTimeTabletoTeachersBodySource.Clear();
                AddWeekDaysBody();
                _viewModel._assignTimeTabletoClassSectionBodySource.Add(new AssignTimeTabletoTeacherClassSectionData());
            }
        }

        /// <summary>
        /// Loads the voucher the same way as DoEditMechanism, but with no OTP step and no change to
        /// editMode. A later save therefore still inserts a new voucher unless one was already
        /// opened for editing.
        /// </summary>
        private void DoEditMechanismForTeacherSelectionChanged(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement req = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Edit),
                        new XAttribute("VN", voucherNo_Edit)
                        )
                    );

                string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.EditMode.ToString());
                if (!string.IsNullOrEmpty(resStr))
                {
                    _viewModel._assignTimeTabletoTeachersBodySource.Clear();
                    _viewModel._assignTimeTabletoClassSectionBodySource.Clear();
                    XElement headerEle = XElement.Parse(resStr).Element("Header");
                    editedVoucherXele = XElement.Parse(resStr).Element("Voucher");
                    _viewModel.HeaderFillingValues(headerEle, editMode);
                    XElement eduMgmtHeaderXele = XElement.Parse(resStr).Element("EduMgmtHeader");
                    _viewModel.EduMgmtHeaderFillingValues(eduMgmtHeaderXele, editMode);
                    AddWeekDaysBody();
                    XElement classSectionXele = XElement.Parse(resStr).Element("ClassSectionBody");
                    _viewModel.ClassSectionBodyFilling(classSectionXele);
                    XElement req1 = XElement.Parse(resStr);
                    XElement bodyDataXEle = XElement.Parse(resStr).Element("TeacherTimeTable");
                    FillingBodyAtEditMode(bodyDataXEle);
                    editedVoucherNo = voucherNo_Edit;

                    string voucherSeries = req1.Element("Voucher").Element("VoucherData").Attribute("VS").Value.ToString();
                    string vNo = req1.Element("Voucher").Element("VoucherData").Attribute("VN").Value.ToString();
                    int VNo = 0;
                    Int32.TryParse(vNo, out VNo);
                    string vnoWithCharac = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries, VNo);
                    _viewModel._headerData.LastVNo = vnoWithCharac;
                    string[] vsAndVnoSeparately = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vnoWithCharac);
                    editedVoucherSeries = vsAndVnoSeparately[0];
                }
                else
                {
                    // An empty reply shows the message, leaves edit mode and opens the edit
                    // dialog.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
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
        /// Rebuilds the timetable from the class timetables. For each class-section row, the
        /// class's stored schedule for the academic year is fetched, and every day element inside
        /// each SectionwiseTimeTable is passed on with its 1-based position as the row number.
        /// </summary>
        private void btnGetSchedule_Click(object sender, RoutedEventArgs e)
        {
            assignedTeachersList.Clear();
            ResetList.Clear();
            _viewModel._assignTimeTabletoTeachersBodySource.Clear();
            AddWeekDaysBody();
            if (_viewModel._headerData.AcademicYear != null && _viewModel._headerData.AcademicYear.Id > 0)
            {
                // A count above 1 is required. RowEditEnding adds a blank row after the rows are
                // complete, so one completed row gives a count of 2.
                if (_viewModel._assignTimeTabletoClassSectionBodySource.Count > 1)
                {
                    foreach (AssignTimeTabletoTeacherClassSectionData data in _viewModel._assignTimeTabletoClassSectionBodySource)
                    {
                        XElement req = new XElement("Class",
                            new XElement("ClassData",
                                new XAttribute("ClassId", data.Class.Id),
                                new XAttribute("SectionId", data.Section.Id),
                                new XAttribute("AcademicYearId", _viewModel._headerData.AcademicYear.Id)
                            )
                        );

                        string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.GetTimeTableForClasses.ToString());
                        if (!string.IsNullOrEmpty(resStr))
                        {
                            XElement resXele = XElement.Parse(resStr);
                            List<XElement> timeTabletoTeacherXele = resXele.Elements("SectionwiseTimeTable").ToList();
                            if (timeTabletoTeacherXele != null && timeTabletoTeacherXele.Count > 0)
                            {
                                foreach (XElement xele in timeTabletoTeacherXele)
                                {
                                    List<XElement> dayWiseXele = xele.Elements().ToList();
                                    if (dayWiseXele != null && dayWiseXele.Count > 0)
                                    {
                                        int rowno = 1;
                                        foreach (XElement dayWise in dayWiseXele)
                                        {
                                            AddingSubjectsDatatoBody(data, dayWise, rowno);
                                            rowno++;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Class,Section and Subject.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Academic Year.");
            }
        }

        /// <summary>
        /// For each weekday row, collects that day's periods whose comma-separated PeriodId list
        /// holds the row subject's id. For each such period it asks which teacher holds each listed
        /// subject and records other teachers. It then writes the class entry into the button whose
        /// column index equals the period's RNo, and mirrors that text into the row's PeriodN.
        /// </summary>
        private void AddingSubjectsDatatoBody(AssignTimeTabletoTeacherClassSectionData data, XElement dataXEle, int rowNo)
        {
            foreach (AssignTimeTabletoTeacherBodyData bodyData in _viewModel._assignTimeTabletoTeachersBodySource)
            {
                List<XElement> equalDayXele = new List<XElement>();
                foreach (XElement xele in dataXEle.Elements())
                {
                    if (xele.Attribute("WeekDay").Value.Equals(bodyData.WeekDays))
                    {
                        var periodIds = xele.Attribute("PeriodId").Value;
                        string[] subList = periodIds.Split(',');
                        foreach (string str in subList)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                // Each non-empty part is parsed as a number, so a non-numeric part
                                // throws FormatException.
                                if (Convert.ToInt64(str).Equals(data.Subject.Id))
                                {
                                    equalDayXele.Add(xele);
                                }
                            }
                        }

                    }
                }
                if (equalDayXele != null && equalDayXele.Count > 0)
                {
                    foreach (XElement xele in equalDayXele)
                    {
                        var RNo = xele.Attribute("RNo").Value;
                        var subjList = xele.Attribute("PeriodId").Value;
                        var WeekDay = xele.Attribute("WeekDay").Value;
                        string[] splitSubject = subjList.Split(',');
                        foreach (string sub in splitSubject)
                        {
                            var clsSecSubj = data.Class.Id.ToString() + "," + data.Section.Id.ToString() + "," + sub;
                            XElement req = new XElement("Teachers",
                            new XAttribute("AcademicYear", _viewModel._headerData.AcademicYear.Id),
                            new XAttribute("Class", data.Class.Id),
                            new XAttribute("Section", data.Section.Id),
                            new XAttribute("Subject", sub),
                            new XAttribute("WeekDay", WeekDay),
                            new XAttribute("RNo", RNo),
                            new XAttribute("ClsSecSub", clsSecSubj)
                            );
                            // A non-empty reply is taken as the id of the teacher already holding
                            // that class, section, subject, weekday and period.
                            string resStr = dch.GetResultFromDataBase(SPName.OperationProcedure.ToString(), req, TransType.Assigned.ToString());
                            if (!string.IsNullOrEmpty(resStr))
                            {
                                string teacherId = resStr;
                                string sname = lh.GetCommonMstData(sub).Name;
                                string ClsSecSub = data.Class.Name + "," + data.Section.Name + "\n" + sname;

                                AssignTimeTabletoTeacherBodyData AssignedData = new AssignTimeTabletoTeacherBodyData();
                                AssignedData.WeekDays = WeekDay;
                                AssignedData.Period1 = ClsSecSub;
                                AssignedData.Period2 = RNo;
                                AssignedData.Period3 = teacherId;
                                // The selected teacher's own periods are not recorded. Other
                                // teachers are added once, checked on weekday, class text, period
                                // and teacher id.
                                if (_viewModel._headerData.Teacher.Id.ToString() != teacherId)
                                {
                                    if (assignedTeachersList.ToList().Where(x => x.WeekDays.Equals(WeekDay) && x.Period1.Equals(ClsSecSub) && x.Period2.Equals(RNo) && x.Period3.Equals(teacherId)).ToList().Count == 0)
                                    {
                                        assignedTeachersList.Add(AssignedData);
                                    }
                                }
                            }
                        }

                        //Set to Body 
                        int i = 0;
                        foreach (var item in dgBody.Columns)
                        {
                            if (i <= dgBody.Columns.Count)
                            {
                                var RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                                if (RowContainer == null)
                                {
                                    dgBody.UpdateLayout();
                                    dgBody.ScrollIntoView(dgBody.Items[rowNo - 1]);
                                    RowContainer = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowNo - 1);
                                }

                                if (RowContainer != null)
                                {
                                    //Find the CellsPresenter for row
                                    DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);

                                    if (presenter == null)
                                    {
                                        dgBody.ScrollIntoView(rowNo - 1, dgBody.Columns[0]);
                                        presenter = GetVisualChild<DataGridCellsPresenter>(RowContainer);
                                    }

                                    if (presenter != null)
                                    {
                                        // Try to get the column cell using the Column Index
                                        var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                                        if (cell != null)
                                        {
                                            var btn = GetVisualChild<Button>(cell);

                                            //Adding tooltip
                                            ToolTip toolTip = new ToolTip();
                                            toolTip.Content = string.Empty;

                                            string str = "Period" + i.ToString();
                                            string aasd = "Period" + xele.Attribute("RNo").Value;
                                            // str holds no line break, so col[0] is str itself,
                                            // and the test reduces to whether column index i
                                            // equals RNo. Example: RNo "3" matches column index 3.
                                            string[] col = str.Split('\n');
                                            if (aasd.Equals(col[0]))
                                            {//Body data equal to class and subject 
                                                if (btn != null)
                                                {
                                                    // An empty cell gets the entry, and a cell that
                                                    // already equals or contains it is left alone. A
                                                    // different entry is appended after ';' and the cell
                                                    // turns green to mark the clash. Example:
                                                    // "VI,A\nMaths" plus "VII,B\nMaths" gives
                                                    // "VI,A\nMaths;VII,B\nMaths".
                                                    if (btn.Content.ToString() == string.Empty)
                                                    {
                                                        btn.Content = data.Class.Name + "," + data.Section.Name + "\n" + data.Subject.Name;
                                                    }
                                                    else
                                                    {
                                                        if (btn.Content.ToString().Equals(data.Class.Name + "," + data.Section.Name + "\n" + data.Subject.Name))
                                                        {
                                                            btn.Content = data.Class.Name + "," + data.Section.Name + "\n" + data.Subject.Name;
                                                        }
                                                        else if (btn.Content.ToString().Contains(data.Class.Name + "," + data.Section.Name + "\n" + data.Subject.Name))
                                                        {

                                                        }
                                                        else
                                                        {
                                                            btn.Content = btn.Content?.ToString() + ";" + data.Class.Name + "," + data.Section.Name + "\n" + data.Subject.Name;
                                                            btn.Background = new SolidColorBrush(Colors.Green);
                                                        }
                                                    }
                                                    // PeriodN is named from RNo, the same number as the
                                                    // column, so the row object and the button hold the
                                                    // same text.
                                                    bodyData.GetType().GetProperty("Period" + xele.Attribute("RNo").Value).SetValue(bodyData, btn.Content.ToString());

                                                    //Assigned Data Inserting to Body
                                                    foreach (AssignTimeTabletoTeacherBodyData AssignedData in assignedTeachersList)
                                                    {
                                                        if (bodyData.WeekDays.Equals(AssignedData.WeekDays) && AssignedData.Period2.Equals(xele.Attribute("RNo").Value))
                                                        {
                                                            bool PeriodFlag = false;
                                                            string[] res = btn.Content.ToString().Split(';');
                                                            int count = 0;
                                                            foreach (string period in res)
                                                            {
                                                                if (period.Equals(AssignedData.Period1))
                                                                {
                                                                    string teacher = lh.GetCommonMstData(AssignedData.Period3).Name;
                                                                    if (string.IsNullOrEmpty(toolTip.Content.ToString()))
                                                                        toolTip.Content = period + "   Assigned to  " + teacher;
                                                                    else
                                                                        toolTip.Content = toolTip.Content?.ToString() + "\n" + period + "   Assigned to  " + teacher;
                                                                    PeriodFlag = true;
                                                                }
                                                                else
                                                                {
                                                                    PeriodFlag = false;
                                                                    count++;
                                                                }
                                                            }

                                                            if (PeriodFlag && count == 0)
                                                            {
                                                                btn.ToolTip = toolTip;
                                                            }
                                                            else
                                                            {
                                                                if (!string.IsNullOrEmpty(toolTip.Content.ToString()))
                                                                {
                                                                    btn.ToolTip = toolTip;
                                                                }
                                                            }
                                                        }
                                                    }


                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
            }
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Adds a blank class-section row only when every existing row is complete, then moves
        /// focus to its first cell.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _viewModel._assignTimeTabletoClassSectionBodySource.Add(new AssignTimeTabletoTeacherClassSectionData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// A row is complete when class, section and subject ids are all 1 or more. Each row's
        /// Class, Section and Subject must be non-null, because their ids are read directly.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (AssignTimeTabletoTeacherClassSectionData item in _viewModel._assignTimeTabletoClassSectionBodySource)
            {
                if (item.Class.Id < 1 || item.Section.Id < 1 || item.Subject.Id < 1) return false;
            }

            return true;
        }

        /// <summary>
        /// Row headers are 1-based, so index 0 shows "1".
        /// </summary>
        private void dgClassSectionBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Clears a cell but keeps a way back. The snapshot is taken before the background is
        /// reset, so a green clash colour is kept. The cell then shows SkyBlue with a cancel icon
        /// next to its text, the snapshot goes into ResetList, and the row's PeriodN is emptied so
        /// saving writes an empty period.
        /// </summary>
        private void miCancel_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                CustomContextMenu cm = item.Parent as CustomContextMenu;
                if (cm != null)
                {
                    Button btn = cm.PlacementTarget as Button;
                    if (btn != null)
                    {
                        if (!string.IsNullOrEmpty(btn.Content.ToString()))
                        {
                            string bindingMem = string.Empty;
                            AssignTimeTabletoTeacherBodyData bodyData = btn.DataContext as AssignTimeTabletoTeacherBodyData;
                            BindingExpression be = btn.GetBindingExpression(FrameworkElement.BindingGroupProperty);
                            if (be != null)
                            {
                                bindingMem = be.ParentBinding.Path.Path;
                            }
                            AssignTimeTabletoTeacherBodyData cancelledData = CancelledData(bodyData, btn, bindingMem);
                            btn.Background = new SolidColorBrush(Colors.SkyBlue);
                            // The icon path is under the application base directory. If the file
                            // is absent, SetButtonContent leaves the text as it is and the menu
                            // keeps offering Cancel instead of Reset.
                            string btnCancel = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Cancel1.ico";
                            SetButtonContent(btn, btnCancel);
                            ResetList.Add(cancelledData);
                            bodyData.GetType().GetProperty(bindingMem).SetValue(bodyData, string.Empty);
                            btn.ToolTip = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the image file exists. It replaces the content with a horizontal panel
        /// holding the old text, in a wrapping black TextBlock, and a 40 by 37 image. The text
        /// width is the button width minus 40. ContextMenuOpening treats this panel as a cancelled
        /// cell.
        /// </summary>
        public void SetButtonContent(Button btn, string str)
        {
            if (File.Exists(str) == true)
            {
                TextBlock textBlock = new TextBlock();
                textBlock.Text = btn.Content.ToString();
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.Foreground = System.Windows.Media.Brushes.Black;
                Image imgControl = new Image();
                imgControl.Source = new BitmapImage(new Uri(str));
                imgControl.Width = 40;
                imgControl.Height = 37;
                textBlock.Width = btn.Width - imgControl.Width;
                StackPanel stackPanel = new StackPanel();
                stackPanel.Orientation = Orientation.Horizontal;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                imgControl.VerticalAlignment = VerticalAlignment.Top;
                imgControl.HorizontalAlignment = HorizontalAlignment.Right;
                stackPanel.Children.Add(textBlock);
                stackPanel.Children.Add(imgControl);
                btn.Content = stackPanel;
            }
        }

        /// <summary>
        /// Copies Period1 to Period15 and the weekday into a new object. It adds the button
        /// background as text, the tooltip and the binding member that names the cancelled period.
        /// </summary>
        private AssignTimeTabletoTeacherBodyData CancelledData(AssignTimeTabletoTeacherBodyData CancelData, Button btn, string bindingMember)
        {
            AssignTimeTabletoTeacherBodyData cancelData = new AssignTimeTabletoTeacherBodyData();
            cancelData.Period1 = CancelData.Period1;
            cancelData.Period2 = CancelData.Period2;
            cancelData.Period3 = CancelData.Period3;
            cancelData.Period4 = CancelData.Period4;
            cancelData.Period5 = CancelData.Period5;
            cancelData.Period6 = CancelData.Period6;
            cancelData.Period7 = CancelData.Period7;
            cancelData.Period8 = CancelData.Period8;
            cancelData.Period9 = CancelData.Period9;
            cancelData.Period10 = CancelData.Period10;
            cancelData.Period11 = CancelData.Period11;
            cancelData.Period12 = CancelData.Period12;
            cancelData.Period13 = CancelData.Period13;
            cancelData.Period14 = CancelData.Period14;
            cancelData.Period15 = CancelData.Period15;
            cancelData.WeekDays = CancelData.WeekDays;
            cancelData.Color = new BrushConverter().ConvertToString(btn.Background);
            cancelData.ToolTip = btn.ToolTip;
            cancelData.BindingMember = bindingMember;
            return cancelData;
        }

        /// <summary>
        /// Reads the text back from the panel's TextBlock. It then restores each ResetList snapshot
        /// for the same weekday and period property whose saved value is non-empty: text, colour
        /// parsed back from its text form, the row's PeriodN and the tooltip. When several
        /// snapshots match, the last one in the list wins, and snapshots stay in the list.
        /// </summary>
        private void miReset_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                CustomContextMenu cm = item.Parent as CustomContextMenu;
                if (cm != null)
                {
                    Button btn = cm.PlacementTarget as Button;
                    if (btn != null)
                    {
                        string content = string.Empty;
                        // The menu offers Reset only when the content is a StackPanel, so this
                        // cast holds when called from that menu.
                        StackPanel sk = (StackPanel)btn.Content;
                        if (sk != null)
                        {
                            foreach (UIElement s in sk.Children)
                            {
                                if (s is TextBlock)
                                {
                                    TextBlock tb = (TextBlock)s;
                                    content = tb.Text;
                                }
                            }
                        }
                        else
                        {
                            content = btn.Content.ToString();
                        }
                        if (!string.IsNullOrEmpty(content))
                        {
                            string bindingMem = string.Empty;
                            AssignTimeTabletoTeacherBodyData bodyData = btn.DataContext as AssignTimeTabletoTeacherBodyData;
                            BindingExpression be = btn.GetBindingExpression(FrameworkElement.BindingGroupProperty);
                            if (be != null)
                            {
                                bindingMem = be.ParentBinding.Path.Path;
                            }
                            if (ResetList != null && ResetList.Count > 0)
                            {
                                foreach (AssignTimeTabletoTeacherBodyData data in ResetList)
                                {
                                    if (data.WeekDays == bodyData.WeekDays)
                                    {
                                        if(bindingMem.Equals(data.BindingMember))
                                        {
                                            string LastSperation = (string)data.GetType().GetProperty(bindingMem).GetValue(data, null);
                                            if (!string.IsNullOrEmpty(LastSperation))
                                            {
                                                btn.Content = content;
                                                btn.Background = (Brush)new BrushConverter().ConvertFromString(data.Color);
                                                bodyData.GetType().GetProperty(bindingMem).SetValue(bodyData, LastSperation);
                                                btn.ToolTip = data.ToolTip;
                                            }
                                        }                                       
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
