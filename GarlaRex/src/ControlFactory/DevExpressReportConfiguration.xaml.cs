/*
 * Edits a report's column configuration for one user role: once a report and a role are chosen,
 * the configuration is loaded into the grid dgConfiguration. There captions, widths, visibility,
 * group-by keys and values, colours and up to seven formula columns can be changed. Load paths
 * fill the shared bodyDataSource from stored XML, from the default XElement given to the
 * constructor, or from the host control's grid columns. Save, save-as and export walk
 * bodyDataSource back into XML. oldFormatReport picks the ReportData layout over the
 * StandardColumns one, and storedFormulaXEle, keysList, valuesList and conditionsList carry
 * formulas, grouping and conditions from load to save.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Data;
using System.Collections.Generic;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.PivotGrid;
using System.Linq;


namespace GarlaRex.ControlFactory
{
    public partial class DevExpressReportConfiguration : UserControl, IComponentConnector
    {
        #region Declarations
        /// <summary>
        /// Set to true after a successful Save or Save As. It is public, so the hosting code can
        /// tell whether anything was written while this control was open.
        /// </summary>
        public bool saveClicked = false;
        /// <summary>
        /// Only its _bodyDataSource is used, and only to replace bodyDataSource after a successful
        /// save while the report combo is enabled.
        /// </summary>
        DevExpReportConfigurationViewModel _viewModel;
        /// <summary>
        /// Header state and DataContext of wpReportDetails. Its Report, UserRole and ApplyAll are
        /// read by every load, save and validation path, so they must be set before any of them
        /// runs.
        /// </summary>
        public ReportConfigurationHeaderData headerData;
        public List<FusilMenuItemData> headerReportsList;
        public List<CommonMstData> headerUserslist;
        /// <summary>
        /// The rows shown in dgConfiguration. Several paths replace it with a new collection rather
        /// than changing it in place, and each of them assigns dgConfiguration.ItemsSource again.
        /// Any code that keeps an older reference sees rows that are no longer shown.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> bodyDataSource;
        int formulaColCount = 0;
        /// <summary>
        /// Picks the layout. False uses the StandardColumns format
        /// (DynamicGetXElementForReportLayoutWithListDataSource and
        /// DynamicReportGetButtonConfiguredValuesBinding); true uses the ReportData format
        /// (GetXElementForReportLayoutWithListDataSource and
        /// GettingConfigurationValuesOfSelectedReport). Save and Clear set it back to false.
        /// </summary>
        bool oldFormatReport = false;
        ResourceDictionary MyStyle;
        /// <summary>
        /// Snapshot of column positions taken by DataGridLayoutSavingProcess or
        /// DynamicDataGridLayoutSavingProcess. XElementBindingwithDynamicReportDataGrid and
        /// DynamicReportBindingReportDataGridDefaultValues read it later to carry each column's
        /// display position into the RNo attribute.
        /// </summary>
        ObservableCollection<DevExpReportConfigurationData> list;
        /// <summary>
        /// The FormulaColumn element of the configuration being edited. It is taken from loaded XML
        /// or, on the first formula added, set to formulaXElement itself. FinalXElementPreparation
        /// merges new formulas into it, and every save path appends it when it has children. Null
        /// means no formula is loaded or added.
        /// </summary>
        XElement storedFormulaXEle;
        /// <summary>
        /// Token list of the formula being added: operands, operators and parentheses in order.
        /// btnAdd_Click_1 builds it, and XEleList removes tokens from it group by group.
        /// </summary>
        List<string> strList = null;
        /// <summary>
        /// The host control. Its named children "headerReport" and "dynamicTTReport" supply the
        /// grid columns for the default and merge paths.
        /// </summary>
        private UserControl _uc;
        /// <summary>
        /// Default layout of the report. Its StandardColumns child is used when nothing is stored,
        /// on Restore Default, and as the base that GetReportColumnsXEleList merges stored settings
        /// into. That merge edits these elements in place.
        /// </summary>
        private XElement _defaultXElement;
        /// <summary>
        /// Collects every FormulaData element that XEleList builds during this session. Because
        /// FinalXElementPreparation merges all of them each time, a formula added earlier is merged
        /// again on each later add.
        /// </summary>
        XElement formulaXElement;
        /// <summary>
        /// Nothing in this file reads finallist; it only starts as an empty list.
        /// </summary>
        List<DevExpReportConfigurationData> finallist = new List<DevExpReportConfigurationData>();
        /// <summary>
        /// New menu item id produced by UserDefinedMenuItemGeneration and written as UserMenuItemId
        /// in the Save As menu XML.
        /// </summary>
        private int UMenuItemId = 0;
        /// <summary>
        /// Binding members flagged as group-by keys. Loaded from GroupByKeys, applied to rows as
        /// Keys, and on StandardColumns saves of derived reports rebuilt from the rows.
        /// </summary>
        List<string> keysList;
        /// <summary>
        /// Binding members flagged as group-by values. Loaded from GroupByValues, applied to rows
        /// as Values, and rebuilt like keysList on derived-report saves.
        /// </summary>
        List<string> valuesList;
        /// <summary>
        /// Condition rows of the configuration. Save paths write them only when the list is
        /// non-empty; btnCondition_Click and Save As overwrite entry 0.
        /// </summary>
        ObservableCollection<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// While true, a role change keeps the grid rows instead of clearing them. Public so the
        /// caller can set it around code that fills the combos programmatically.
        /// </summary>
        public bool dataGridFilling = false;
        /// <summary>
        /// RowColor elements gathered from loaded columns. It is handed to the row colour dialog
        /// and replaced when that dialog is confirmed.
        /// </summary>
        public List<XElement> RowColorXElementList = new List<XElement>();
        private TrailVersionHelper tvh = new TrailVersionHelper();
        private Helpers.ConfigurationHelper ch;
        private DataConnHelper dch;
        MSGHelper msh;
        #endregion


        /// <summary>
        /// Builds the control around the host control uc, whose grids supply columns, and the
        /// default layout defaultXElement. InitializeComponent runs first because every later line
        /// touches named controls. The grid is bound to the still empty bodyDataSource, the header
        /// panel gets headerData as its DataContext, and the report and role combos are filled. The
        /// role combo is filled through the configuration helper's GetUserRolesList, not the
        /// private method of the same name below.
        /// </summary>
        public DevExpressReportConfiguration(UserControl uc, XElement defaultXElement)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            ch = new Helpers.ConfigurationHelper();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            _viewModel = new DevExpReportConfigurationViewModel();
            headerData = new ReportConfigurationHeaderData();
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            _uc = uc;
            
            _defaultXElement = defaultXElement;
            // Binding the empty collection now means later Add calls show up without rebinding.
            // Paths that swap bodyDataSource for a new collection rebind on their own.
            dgConfiguration.ItemsSource = bodyDataSource;
            DataGridCheckBoxColumnsContextMenuMechanism();
            wpReportDetails.DataContext = headerData;
            headerReportsList = GetReportsList();
            headerUserslist = ch.GetUserRolesList();
            comboReport.ItemsSource = headerReportsList;
            comboUserRole.ItemsSource = headerUserslist;
            // Loads the style dictionary from a pack URI into the referenced resource assembly.
            // The three styles below are looked up by key from it.
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            dgConfiguration.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgConfiguration.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgConfiguration.Style = (Style)MyStyle["CustomDataGridStyle"];
            dgConfiguration.LoadingRow += dgConfiguration_LoadingRow;
            strList = new List<string>();
            formulaXElement = new XElement("FormulaColumn");
            storedFormulaXEle = null;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new ObservableCollection<ReportConfigConditionsData>();
            // The selection handlers are attached last, so filling ItemsSource above cannot
            // trigger them before headerData and the grid are ready.
            comboReport.SelectionChanged += comboReport_SelectionChanged;
            comboUserRole.SelectionChanged += comboUserRole_SelectionChanged;
        }

        /// <summary>
        /// Only role Id 1 may use ApplyAll. Any other role forces ApplyAll to 0 and disables the
        /// panel, so a stale 1 cannot be saved for that role. Unless dataGridFilling is set, and
        /// only while the combo is enabled, the grid and formula panels are also emptied, so rows
        /// loaded for the previous role must be fetched again with Get before saving.
        /// </summary>
        void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (headerData.UserRole.Id == 1)
            {
                spApplyAll.IsEnabled = true;
            }
            else
            {
                headerData.ApplyAll = 0;
                spApplyAll.IsEnabled = false;
            }
            if (!dataGridFilling)
            {
                if (comboUserRole.IsEnabled)
                {
                    dgConfiguration.ItemsSource = null;
                    bodyDataSource.Clear();
                    ClearExistingFormulaColumns();
                }
            }
        }
        /// <summary>
        /// Runs only while the combo is enabled. It unbinds the grid but leaves bodyDataSource as
        /// is. The Keys and Values columns and the Modify Conditions button appear only for reports
        /// derived from another one (BaseMenuItemId above 0), because only those carry group-by and
        /// condition settings in this control.
        /// </summary>
        private void comboReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboReport.IsEnabled)
            {
                dgConfiguration.ItemsSource = null;
                int maxMenuItemId = headerData.Report.MenuItemId;
                if (headerData.Report.BaseMenuItemId > 0)
                {
                    maxMenuItemId = headerData.Report.BaseMenuItemId;
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;
                    btnModifyConditions.Visibility = Visibility.Visible;
                }
                else
                {
                    dgtcKeys.Visibility = Visibility.Collapsed;
                    dgtcValues.Visibility = Visibility.Collapsed;
                    btnModifyConditions.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Shows a 1-based row number in the row header. The row at index 0 shows "1" and the row
        /// at index 4 shows "5". A row is renumbered each time the grid loads it.
        /// </summary>
        void dgConfiguration_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #region context menu mechanism
        /// <summary>
        /// Gives the Hide column a TextBlock header with a context menu of Check All and Uncheck
        /// All. Right-clicking the header offers the two bulk actions below.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem miCheckAll = new MenuItem() { Header = "Check All" };
            miCheckAll.Click += new RoutedEventHandler(miCofigurationHideCheckAll_Click);
            MenuItem miUncheckAll = new MenuItem() { Header = "Uncheck All" };
            miUncheckAll.Click += new RoutedEventHandler(miCofigurationHideUncheckAll_Click);
            ContextMenu sellingDetailsContextMenu = new ContextMenu();
            sellingDetailsContextMenu.Items.Add(miCheckAll);
            sellingDetailsContextMenu.Items.Add(miUncheckAll);
            TextBlock txthideColHeader = new TextBlock { Text = "Hide" };
            txthideColHeader.ContextMenu = sellingDetailsContextMenu;
            dgtxtIsHidden.Header = txthideColHeader;
        }
        /// <summary>
        /// Sets IsHidden on every row. The rows are copied into a new collection and the grid is
        /// rebound, which makes every row redraw with its new value. With no rows nothing happens.
        /// </summary>
        private void miCofigurationHideCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                ObservableCollection<DevExpReportConfigurationData> list = new ObservableCollection<DevExpReportConfigurationData>();
                foreach (DevExpReportConfigurationData model in bodyDataSource)
                {
                    if (!model.IsHidden)
                    {
                        model.IsHidden = true;
                    }
                    list.Add(model);
                }
                dgConfiguration.ItemsSource = null;
                bodyDataSource = list;
                dgConfiguration.ItemsSource = bodyDataSource;
            }
        }
        /// <summary>
        /// Clears IsHidden on every row, with the same copy-and-rebind step as
        /// miCofigurationHideCheckAll_Click so the grid redraws.
        /// </summary>
        private void miCofigurationHideUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                ObservableCollection<DevExpReportConfigurationData> list = new ObservableCollection<DevExpReportConfigurationData>();
                foreach (DevExpReportConfigurationData model in bodyDataSource)
                {
                    if (model.IsHidden)
                    {
                        model.IsHidden = false;
                    }
                    list.Add(model);
                }
                dgConfiguration.ItemsSource = null;
                bodyDataSource = list;
                dgConfiguration.ItemsSource = bodyDataSource;
            }
        }
        #endregion

        #region Combobox Filling
        /// <summary>
        /// Offers only menu items whose MenuItemTypeId is 3 or 9. btnSaveAs_Click uses the same two
        /// type ids when it checks a new name for duplicates.
        /// </summary>
        public List<FusilMenuItemData> GetReportsList()
        {
            return LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(3) || x.MenuItemTypeId.Equals(9)).ToList();
        }

        /// <summary>
        /// Picks master entries of type M9902 that are not in group 1 and not inactive. For user id
        /// 1 or role id 2, "Administrators" (Id 1) and "Super Users" (Id 2) are put at positions 0
        /// and 1 ahead of them. Besides returning the list, it also binds it to comboUserRole.
        /// </summary>
        private List<CommonMstData> GetUserRolesList()
        {
            List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.M9902)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            if (LoginUserSession._userId == 1 || LoginUserSession._userRoleId == 2)
            {
                CommonMstData model = new CommonMstData(1, "Administrators");
                list.Insert(0, model);
                CommonMstData model1 = new CommonMstData(2, "Super Users");
                list.Insert(1, model1);
            }
            comboUserRole.ItemsSource = list;
            return list;
        }
        #endregion

        #region SAVING

        #region SAVING BUTTON
        /// <summary>
        /// Saves the grid as the configuration of the selected report and role. ValidTransaction
        /// must pass first. The XML layout follows oldFormatReport, and an empty result string from
        /// the database call counts as success; a non-empty result shows nothing. After success,
        /// with the report combo enabled, the grid is unbound and bodyDataSource is swapped for the
        /// view model's collection. The formula entry fields are then reset and saveClicked is set.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                // The "Report" element is only a start value; both branches replace it.
                XElement xmlVouchr = new XElement("Report");
                if (oldFormatReport)
                {
                    xmlVouchr = GetXElementForReportLayoutWithListDataSource();
                }
                else
                {
                    xmlVouchr = DynamicGetXElementForReportLayoutWithListDataSource();
                }
                
                // Sends the XML with the save procedure name and the
                // ReportConfigurationSaveForExisting transaction type. The empty-string test below
                // is the only success signal.
                string outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationSaveProcedure.ToString(), xmlVouchr, TalleTor.LandevelEnums.TransType.ReportConfigurationSaveForExisting.ToString());
                if (string.IsNullOrEmpty(outValue))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Configuration saved successfully.");
                    oldFormatReport = false;
                    if (comboReport.IsEnabled)
                    {
                        dgConfiguration.ItemsSource = null;
                        bodyDataSource = _viewModel._bodyDataSource;
                        spFormulaAdd.Visibility = Visibility.Collapsed;
                        ClearExistingFormulaColumns();
                    }
                    txtFormulaAdd.Text = string.Empty;
                    txtFormulaCaptionAdd.Text = string.Empty;
                    comboTypeAdd.SelectedIndex = 0;
                    saveClicked = true;
                }
            }
        }
        /// <summary>
        /// Builds a Windows-authentication SQL Server connection string by concatenation. ("SRV",
        /// "Db") gives "Integrated Security=SSPI;Persist Security Info=False;Initial
        /// Catalog=Db;Data Source=SRV".
        /// </summary>
        private string GetConnectionString(string sqlServerName, string databaseName)
        {
            return "Integrated Security=SSPI;Persist Security Info=False;Initial Catalog=" + databaseName + ";Data Source=" + sqlServerName;
        }
        #endregion

        #region XELEMENT SAVING
        /// <summary>
        /// Builds the ReportData layout from bodyDataSource, with the report id, role id and
        /// ApplyAll as root attributes. For derived reports, Keys and Values flags are collected
        /// into local lists that hide the fields of the same name. The result is a Data element for
        /// each row worth keeping, then GroupByData, the conditions and the stored formulas.
        /// </summary>
        public XElement GetXElementForReportLayoutWithListDataSource()
        {
            List<string> keysList = new List<string>();
            List<string> valuesList = new List<string>();
            XElement xmlDocument = new XElement("ReportConfiguration",
                    new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                    new XAttribute("UserRoleId", headerData.UserRole.Id),
                    new XAttribute("ApplyAll",headerData.ApplyAll));
            XElement reportDataXEle = new XElement("ReportData");
            int i = 0;
            foreach (DevExpReportConfigurationData item in bodyDataSource)
            {
                // Finds the selected report's menu entry again by MenuItemId; its BaseMenuItemId
                // decides whether key and value flags apply.
                var currReport = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
                if (currReport != null)
                {
                    if (currReport.BaseMenuItemId > 0)
                    {
                        // A row flagged as neither key nor value is hidden only once some key or
                        // value has already been collected. Unflagged rows that come before the
                        // first flagged row keep their IsHidden value. With rows [A, B(key), C], C
                        // is hidden and A is not.
                        bool haveKeysValues = false;
                        if (item.Keys)
                        {
                            haveKeysValues = true;
                            keysList.Add(item.BindingMember);
                        }
                        if (item.Values)
                        {
                            haveKeysValues = true;
                            valuesList.Add(item.BindingMember);
                        }
                        if (!haveKeysValues)
                        {
                            if (keysList.Count > 0 || valuesList.Count > 0)
                            {
                                item.IsHidden = true;
                            }
                        }
                    }
                }
                if (i < bodyDataSource.Count)
                {
                    // A ConfigTypeId 0 row is written unless it has no caption, an unchanged width
                    // and is visible; a row moved from its design position (RNoPosition above -1)
                    // is always written. Caption "", DesignWidth 100, Width 100, visible and
                    // RNoPosition -1 is skipped; the same row with Width 120 is written.
                    if (item.ConfigTypeId == 0)
                    {
                        if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && !item.IsHidden) || item.RNoPosition > -1)
                        {
                            // RNo counts only the rows that are written, so it runs 1, 2, 3 with
                            // no gaps even when rows are skipped.
                            i = i + 1;
                            XElement xele = new XElement("Data",
                                new XAttribute("RNo", i),
                                new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                new XAttribute("RNoPosition", item.RNoPosition),
                                new XAttribute("ColumnName", item.ColumnName),
                                new XAttribute("BindingMember", item.BindingMember),
                                new XAttribute("Caption", item.Caption),
                                new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                new XAttribute("Width", Convert.ToInt32(item.Width)),
                                new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            reportDataXEle.Add(xele);
                        }
                    }
                    else if (item.ConfigTypeId == 1 && !item.IsHidden)
                    {
                        if (!(string.IsNullOrEmpty(item.Caption.Trim()) && item.DesignWidth == item.Width && item.IsHidden)
                            || item.RNoPosition > -1)
                        {
                            i = i + 1;
                            XElement xele = new XElement("Data",
                                new XAttribute("RNo", i),
                                new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                new XAttribute("RNoPosition", item.RNoPosition),
                                new XAttribute("ColumnName", item.ColumnName),
                                new XAttribute("BindingMember", item.BindingMember),
                                new XAttribute("Caption", item.Caption),
                                new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                new XAttribute("Width", Convert.ToInt32(item.Width)),
                                new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            reportDataXEle.Add(xele);
                        }
                    }
                }
            }
            // ReportData is added only when at least one row was written, so an empty
            // configuration carries only the root attributes and any grouping, conditions or
            // formulas.
            if (reportDataXEle.HasElements)
            {
                xmlDocument.Add(reportDataXEle);
            }
            // keysList and valuesList here are the local lists built above, not the fields.
            xmlDocument = GetGroupByColXEle(keysList, valuesList, xmlDocument);
            if (conditionsList.Count > 0)
            {
                xmlDocument = GetConditionsDataXEle(conditionsList, xmlDocument);
            }
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                xmlDocument.Add(storedFormulaXEle);
            return xmlDocument;
        }

        #endregion

        #region VALIDATION
        /// <summary>
        /// True only when the header passes HeaderValidation and the grid has at least one row. An
        /// empty grid shows a message and returns false.
        /// </summary>
        public bool ValidTransaction()
        {
            if (HeaderValidation())
            {
                if (bodyDataSource.Count > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Body Shold not be empty.");
                }
            }
            return false;
        }

        /// <summary>
        /// The report is checked before the role. With both missing, only the report message
        /// appears and focus moves to comboReport. A role with Id 0 or less counts as missing.
        /// </summary>
        private bool HeaderValidation()
        {
            if (headerData.Report != null && headerData.Report.MenuItemId > 0)
            {
                if (headerData.UserRole != null && headerData.UserRole.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select User Role.");
                    comboUserRole.Focus();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Report.");
                comboReport.Focus();
            }
            return false;
        }
        #endregion
        #endregion

        #region GET

        #region GET BUTTON CLICKING
        /// <summary>
        /// Loads the stored configuration for the selected report and role. With oldFormatReport
        /// set, the ReportData path runs. Otherwise the Keys and Values columns and the conditions
        /// button are shown for derived reports, and the StandardColumns path runs with the
        /// report's own MenuItemId. That path swaps in the base id itself when needed.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (HeaderValidation())
            {
                if (oldFormatReport)
                {
                    GettingConfigurationValuesOfSelectedReport(headerData.Report.MenuItemId, headerData.UserRole.Id);
                }
                else
                {
                    int maxMenuItemId = headerData.Report.MenuItemId;
                    if (headerData.Report.BaseMenuItemId > 0)
                    {
                        maxMenuItemId = headerData.Report.BaseMenuItemId;
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        dgtcKeys.Visibility = Visibility.Collapsed;
                        dgtcValues.Visibility = Visibility.Collapsed;
                        btnModifyConditions.Visibility = Visibility.Collapsed;
                    }
                    DynamicReportGetButtonConfiguredValuesBinding(headerData.Report.MenuItemId, headerData.UserRole.Id);
                }
            }
        }
        #endregion

        #region GETTING CONFIGURATION VALUES ON REPORT CHANGED
        /// <summary>
        /// ReportData load path, also the fallback of the StandardColumns paths when no default
        /// layout exists. Rows are cleared first and HeaderValidation runs again. The stored
        /// configuration is fetched for reportId and userRoleId. An empty result builds rows from
        /// the host grid columns. Otherwise formulas, grouping and conditions are read before the
        /// rows, because SetTheRetrivedXElementData uses storedFormulaXEle, keysList and valuesList
        /// to flag the rows.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReport(int reportId, long userRoleId)
        {
            bodyDataSource.Clear();
            if (HeaderValidation())
            {
                // The report is looked up by id in the session menu list, and the first match is
                // used.
                var curRep = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];
                XElement xmlDocument = new XElement("ReportConfiguration", new XElement("ReportConfigurationData",
                                    new XAttribute("MenuItemId", reportId),
                                    new XAttribute("UserRoleId", userRoleId)));
                string outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationGetProcedure.ToString(), xmlDocument,
                      TalleTor.LandevelEnums.TransType.ReportConfigurationGetForConfiguration.ToString());

                if (!string.IsNullOrEmpty(outValue))
                {
                    XElement xele = XElement.Parse(outValue);
                    // Stored formulas are kept for saving, their panels are filled read-only, and
                    // the formula entry panel is shown.
                    if (xele.Element("FormulaColumn") != null)
                    {
                        int formulaCount = xele.Element("FormulaColumn").Elements().Count();
                        storedFormulaXEle = xele.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        formulaColCount = formulaCount;
                        ExistingFormulasBinding();
                    }

                    // Elements returns an empty sequence rather than null, so this block always
                    // runs, and the loops do nothing when there is no GroupByData.
                    if (xele.Elements("GroupByData") != null)
                    {
                        foreach (XElement el in xele.Elements("GroupByData"))
                        {
                            foreach (XElement siblingEle in el.Elements())
                            {
                                // A later GroupByKeys or GroupByValues element replaces the list
                                // built from an earlier one; the two are not combined.
                                if (siblingEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new Helpers.ReportConfigGroupByHelper().GetKeysList(siblingEle);
                                }
                                else if (siblingEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new Helpers.ReportConfigGroupByHelper().GetValuesList(siblingEle);
                                }
                            }
                        }
                    }

                    // GetConditionsList receives the whole configuration element, not just a
                    // Conditions child.
                    if (xele.Elements("Conditions") != null)
                    {
                        conditionsList = new Helpers.ReportConfigGroupByHelper().GetConditionsList(xele);
                    }

                    if (curRep != null && curRep.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }

                    if (xele.Elements("ReportData") != null)
                    {
                      
                        // With any child element present, the saved rows are merged with the host
                        // grid columns. totalXEleCount counts the ReportData children and stays 0
                        // when ReportData is absent.
                        if (xele.HasElements)
                        {
                            int totalXEleCount = 0;
                            if (xele.Element("ReportData") != null)
                            {
                                totalXEleCount = xele.Element("ReportData").Elements().Count();
                            }
                            List<DataGridColumn> dgList = GetReportDataGridColumnsList();
                            // The saved rows are merged with the grid columns, so that their
                            // numeric, key and value flags are applied and columns added since are
                            // included.
                            if (dgList.Count == totalXEleCount)
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, dgList);
                            }
                            else
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, dgList);
                            }
                        }
                        else
                        {
                            if (xele.HasElements)
                            {
                                BindingReportDataGridDefaultValues();
                            }
                            else
                            {
                                // A configuration with no child elements contributes no saved
                                // rows, so SetTheRetrivedXElementData adds every host grid column
                                // as a new row.
                                List<DataGridColumn> dgList = GetReportDataGridColumnsList();
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, dgList);
                            }
                        }
                    }
                }
                else
                {
                    // Nothing is stored for this report and role, so rows come from the host grid
                    // columns. Derived reports also get the Keys, Values and conditions controls.
                    BindingReportDataGridDefaultValues();
                    if (curRep != null && curRep.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }

            }
        }
        #endregion

        #region GETTING CONFIGURATION VALUES
        /// <summary>
        /// Reads each Data child of every ReportData element into a row. The row is appended to
        /// bodyDataSource and to a new collection that is returned, so the returned collection
        /// holds only this call's rows, while bodyDataSource also keeps any rows it had before.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<DevExpReportConfigurationData> tempColGenList = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (XElement xele in XEle.Elements())
            {
                if (xele.Name.ToString() == "ReportData")
                {
                    foreach (XElement childXEle in xele.Elements())
                    {
                        DevExpReportConfigurationData dataModel = GetReportConfigurationData(childXEle);

                        bodyDataSource.Add(dataModel);
                        tempColGenList.Add(dataModel);
                    }
                }
            }
            return tempColGenList;
        }
        /// <summary>
        /// Merges saved Data rows with the current grid columns and returns bodyDataSource itself,
        /// with the rows appended to whatever it already held. In the first pass each saved row is
        /// flagged numeric from its grid column or formula type, and key or value from its formula
        /// name. In the second pass each grid column whose header matches no saved ColumnName
        /// becomes a new row, so columns added to the report since the last save still appear.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            List<string> existingList = new List<string>();
            foreach (XElement xele in xElement.Elements())
            {
                if (xele.Name.ToString() == "ReportData")
                {
                    foreach (XElement childXEle in xele.Elements())
                    {
                        DevExpReportConfigurationData data = GetReportConfigurationData(childXEle);

                        // Columns are matched first by header text equal to ColumnName and then by
                        // BindingMember, so two columns with the same header are told apart by
                        // their binding.
                        var dgCols = list.Where(x => x.Header != null && x.Header.Equals(data.ColumnName)).ToList();
                        if (dgCols != null && dgCols.Count > 0)
                        {
                            // The list comes from GetReportDataGridColumnsList, which keeps only
                            // EntryDataGridTextColumn items, so the cast made by this loop holds.
                            foreach (EntryDataGridTextColumn textColumn in dgCols)
                            {
                                if (textColumn.BindingMember.Equals(data.BindingMember))
                                {
                                    // Quantity, rate and amount column types count as numeric. The
                                    // Values check box is enabled only for numeric rows without a
                                    // DataType.
                                    if (textColumn is EntryDataGridQtyColumn || textColumn is EntryDataGridRateColumn || textColumn is EntryDataGridAmountColumn)
                                    {
                                        data.IsNumericCol = true;
                                    }
                                }
                            }
                        }
                        if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                        {
                            // Formula rows are matched by ColumnName. A FormulaData element
                            // without a ColumnName attribute ends in an exception here.
                            var formulaXEleList = storedFormulaXEle.Elements("FormulaData").Where(x => x.Attribute("ColumnName").Value.Equals(childXEle.Attribute("ColumnName").Value)).ToList();
                            if (formulaXEleList != null && formulaXEleList.Count > 0)
                            {
                                foreach (XElement formulaXele in formulaXEleList)
                                {
                                    if (formulaXele.Attribute("ColumnType") != null)
                                    {
                                        string colType = formulaXele.Attribute("ColumnType").Value;
                                        // A formula typed Amount, Rate or Qty is numeric. The Keys
                                        // and Values lists are checked by the formula's column
                                        // name, which is also its BindingMember when the formula
                                        // was added in this control.
                                        if (colType.Equals("Amount") || colType.Equals("Rate") || colType.Equals("Qty"))
                                        {
                                            data.IsNumericCol = true;
                                        }
                                        if (keysList.Contains(formulaXele.Attribute("ColumnName").Value))
                                        {
                                            data.Keys = true;
                                        }
                                        if (valuesList.Contains(formulaXele.Attribute("ColumnName").Value))
                                        {
                                            data.Values = true;
                                        }
                                    }
                                }
                            }
                        }

                        bodyDataSource.Add(data);
                        existingList.Add(data.ColumnName);
                    }
                }
            }
            // Header is compared with each saved ColumnName by value equality, so a string header
            // equal to a saved name counts as existing.
            var newColumns = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (EntryDataGridTextColumn column in newColumns)
            {
                if (column.Header != null)
                {
                    var newColData = new DevExpReportConfigurationData();
                    // The new row takes its widths from the column's current width. DesignWidth
                    // equals Width, so the row counts as unchanged until edited.
                    newColData.ConfigTypeId = column.ConfigTypeId;
                    newColData.ColumnName = column.Header.ToString();
                    newColData.BindingMember = column.BindingMember;
                    newColData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    newColData.Width = Convert.ToInt32(column.Width.Value);
                    if (keysList.Contains(column.BindingMember))
                    {
                        newColData.Keys = true;
                    }
                    if (valuesList.Contains(column.BindingMember))
                    {
                        newColData.Values = true;
                    }
                    if (column is EntryDataGridQtyColumn || column is EntryDataGridRateColumn || column is EntryDataGridAmountColumn)
                    {
                        newColData.IsNumericCol = true;
                    }
                    // The column is inserted at its RNoPosition when that index lies inside the
                    // current rows, and appended otherwise. With 5 rows, RNoPosition 2 inserts at
                    // index 2 and RNoPosition 7 appends at index 5. Type-1 columns start hidden.
                    // Columns with any other ConfigTypeId are neither inserted nor appended.
                    if (bodyDataSource.Count > column.RNoPosition)
                    {
                        if (column.ConfigTypeId == 0)
                        {
                            bodyDataSource.Insert(column.RNoPosition, newColData);
                        }
                        else if (column.ConfigTypeId == 1)
                        {
                            newColData.IsHidden = true;
                            bodyDataSource.Insert(column.RNoPosition, newColData);
                        }
                    }
                    else
                    {
                        if (column.ConfigTypeId == 0)
                        {
                            bodyDataSource.Add(newColData);
                        }
                        else if (column.ConfigTypeId == 1)
                        {
                            newColData.IsHidden = true;
                            bodyDataSource.Add(newColData);
                        }
                    }
                }
            }
            return bodyDataSource;
        }

        /// <summary>
        /// Turns one Data element into a row. ConfigTypeId and BindingMember are optional and keep
        /// their defaults when absent. RNoPosition, ColumnName, Caption, DesignWidth, Width and
        /// IsHidden are required, and a missing one ends in an exception. IsHidden goes through an
        /// integer, so "1" gives true and "0" gives false, while "true" fails to parse.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            var data = new DevExpReportConfigurationData();

            if (xele.Attribute("ConfigTypeId") != null)
            {
                data.ConfigTypeId = Convert.ToInt32(xele.Attribute("ConfigTypeId").Value);
            }

            data.RNoPosition = Convert.ToInt32(xele.Attribute("RNoPosition").Value);
            data.ColumnName = xele.Attribute("ColumnName").Value;
            if (xele.Attribute("BindingMember") != null)
            {
                data.BindingMember = xele.Attribute("BindingMember").Value;
            }
            // Captions are trimmed on load, so a caption of only spaces reads back as empty and
            // the row counts as unchanged on the next save.
            data.Caption = xele.Attribute("Caption").Value.Trim();
            data.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);
            data.Width = Convert.ToInt32(xele.Attribute("Width").Value);
            data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));
            return data;
        }

        #endregion

        #region DATA GRID BINDING
        /// <summary>
        /// Builds rows from the host grid columns with no caption and with DesignWidth and Width
        /// both set to the column width. Quantity, rate and amount columns are numeric, and type-1
        /// columns are hidden. Rows are appended to bodyDataSource, so callers clear it first. The
        /// grid is then rebound.
        /// </summary>
        private void BindingReportDataGridDefaultValues()
        {
            int maxMenuItemId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                maxMenuItemId = headerData.Report.BaseMenuItemId;
            }
            // Columns from "headerReport" come first, followed by those of "dynamicTTReport".
            List<DataGridColumn> bodyList = GetBodyDataGridHeaderList(maxMenuItemId);
            foreach (EntryDataGridTextColumn tempbodyCol in bodyList)
            {
                DevExpReportConfigurationData bodyData = new DevExpReportConfigurationData();
                bodyData.ConfigTypeId = tempbodyCol.ConfigTypeId;
                bodyData.ColumnName = tempbodyCol.Header.ToString();
                bodyData.BindingMember = tempbodyCol.BindingMember;
                bodyData.DesignWidth = Convert.ToInt32(tempbodyCol.Width.Value);
                bodyData.Width = Convert.ToInt32(tempbodyCol.Width.Value);
                if (tempbodyCol is EntryDataGridQtyColumn || tempbodyCol is EntryDataGridRateColumn || tempbodyCol is EntryDataGridAmountColumn)
                {
                    bodyData.IsNumericCol = true;
                }
                bodyDataSource.Add(bodyData);
                if (bodyData.ConfigTypeId == 1)
                    bodyData.IsHidden = true;

            }
            dgConfiguration.ItemsSource = null;
            dgConfiguration.ItemsSource = bodyDataSource;
        }
        /// <summary>
        /// Returns the EntryDataGridTextColumn columns of the host's "headerReport" grid whose
        /// width is not zero, in column order. When the host has no such grid, the list is empty,
        /// and every saved row then counts as not matching any column.
        /// </summary>
        private List<DataGridColumn> GetReportDataGridColumnsList()
        {
            int maxMenuItemId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                maxMenuItemId = headerData.Report.BaseMenuItemId;
            }
            UserControl uc = _uc;
            List<DataGridColumn> tempFinalList = new List<DataGridColumn>();
            StaticReportDataGrid bodyCtrl = uc.FindName("headerReport") as StaticReportDataGrid;
            if (bodyCtrl != null)
            {
                foreach (DataGridColumn dgCol in bodyCtrl.Columns)
                {
                    if (dgCol is EntryDataGridTextColumn && (dgCol as EntryDataGridTextColumn).Width != 0)
                    {
                        tempFinalList.Add(dgCol);
                    }
                }
            }
            return tempFinalList;
        }

        /// <summary>
        /// Collects the columns used for default rows: EntryDataGridTextColumn items with a
        /// non-zero width and a header, first from "headerReport" and then from "dynamicTTReport".
        /// A "WeekDays" column of the second grid is left out. Either grid may be absent.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedReportId)
        {
            UserControl uc = _uc;
            List<DataGridColumn> tempFinalList = new List<DataGridColumn>();
            
            StaticReportDataGrid bodyCtrl = uc.FindName("headerReport") as StaticReportDataGrid;
            if (bodyCtrl != null)
            {
                foreach (DataGridColumn dgCol in bodyCtrl.Columns)
                {
                    if (dgCol is EntryDataGridTextColumn && (dgCol as EntryDataGridTextColumn).Width != 0)
                    {
                        if (((EntryDataGridTextColumn)dgCol).Header != null)
                        {
                            tempFinalList.Add(dgCol);
                        }
                    }
                }
            }

            EntryDataGrid dynamicTT = uc.FindName("dynamicTTReport") as EntryDataGrid;
            if (dynamicTT != null)
            {
                foreach (DataGridColumn dgCol in dynamicTT.Columns)
                {
                    if (dgCol is EntryDataGridTextColumn && (dgCol as EntryDataGridTextColumn).Width != 0)
                    {
                        if (((EntryDataGridTextColumn)dgCol).Header != null && !((EntryDataGridTextColumn)dgCol).Header.Equals("WeekDays"))
                        {
                            tempFinalList.Add(dgCol);
                        }
                    }
                }
            }
            return tempFinalList;
        }
        #endregion

        #region RESTORE DEFAULT
        /// <summary>
        /// Clears the grid before validating, so it ends up empty even when no report or role is
        /// chosen. After validation, stored formulas and their panels are dropped. The ReportData
        /// format rebuilds rows from the host grid. The StandardColumns format first sets the key
        /// and value controls for derived reports and then binds the default layout.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            bodyDataSource.Clear();
            dgConfiguration.ItemsSource = null;
            if (HeaderValidation())
            {
                storedFormulaXEle = null;
                ClearExistingFormulaColumns();
                if (oldFormatReport)
                {
                    BindingReportDataGridDefaultValues();
                }
                else
                {
                    int maxMenuItemId = headerData.Report.MenuItemId;
                    if (headerData.Report.BaseMenuItemId > 0)
                    {
                        maxMenuItemId = headerData.Report.BaseMenuItemId;
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        dgtcKeys.Visibility = Visibility.Collapsed;
                        dgtcValues.Visibility = Visibility.Collapsed;
                        btnModifyConditions.Visibility = Visibility.Collapsed;
                    }
                    DynamicReportDefaultValuesBinding(maxMenuItemId);
                }
            }
        }
        #endregion

        #region CLEAR
        /// <summary>
        /// Resets both combos and empties the grid. Formulas, grouping and conditions held in
        /// fields are left as they are.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            
            comboReport.Text = null;
            comboUserRole.Text = null;
            bodyDataSource.Clear();
            dgConfiguration.ItemsSource = null;
            oldFormatReport = false;
            
        }
        #endregion

        #region Custom Transactions

        #region COLUMN GENERATION SAVE 
        /// <summary>
        /// Saves the live layout of grid dg as the ReportData configuration of reportId for the
        /// logged-in user's role, not the selected one. It shows a message on an empty result
        /// string and returns 1 whatever the result.
        /// </summary>
        public int SaveReportLayout(DataGrid dg, int reportId)
        {
            XElement xmlVouchr = GetXElementForReportLayout(dg, reportId);
            string outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationSaveProcedure.ToString(), xmlVouchr, TalleTor.LandevelEnums.TransType.ReportConfigurationSaveForExisting.ToString());

            if (string.IsNullOrEmpty(outValue))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Report Layout Saved Successfully.");
            }

            return 1;
        }
        /// <summary>
        /// Builds the ReportData layout from the columns of dg rather than from bodyDataSource,
        /// under the session role id. The local key and value lists stay empty, so
        /// GetGroupByColXEle adds nothing and no grouping is written.
        /// </summary>
        public XElement GetXElementForReportLayout(DataGrid dg, int reportId)
        {
            List<string> keysList = new List<string>();
            List<string> valuesList = new List<string>();
            XElement xmlDocument = new XElement("ReportConfiguration",
                    new XAttribute("MenuItemId", reportId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            XElement reportDataXEle = new XElement("ReportData");
            int i = 0;
            ObservableCollection<DevExpReportConfigurationData> listHeader = DataGridLayoutSavingProcess(dg);
            foreach (DevExpReportConfigurationData item in listHeader)
            {
                if (i < listHeader.Count)
                {
                    if (item.ConfigTypeId == 0)
                    {
                        // Same rule as for bodyDataSource rows: an unchanged, visible type-0
                        // column that has not moved is skipped.
                        if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && !item.IsHidden) || item.RNoPosition > -1)
                        {
                            i = i + 1;
                            XElement xele = new XElement("Data",
                                new XAttribute("RNo", i),
                                new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                new XAttribute("RNoPosition", item.RNoPosition),
                                new XAttribute("ColumnName", item.ColumnName),
                                new XAttribute("BindingMember", item.BindingMember),
                                new XAttribute("Caption", item.Caption),
                                new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                new XAttribute("Width", Convert.ToInt32(item.Width)),
                                new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            reportDataXEle.Add(xele);
                        }
                    }
                    else if (item.ConfigTypeId == 1)
                    {
                        // A type-1 column is skipped only when it has no caption, an unchanged
                        // width, is hidden and has not moved. Caption "", widths 80 and 80,
                        // hidden, RNoPosition -1 is skipped; the same column made visible is
                        // written.
                        if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && item.IsHidden)
                            || item.RNoPosition > -1)
                        {
                            i = i + 1;
                            XElement xele = new XElement("Data",
                                new XAttribute("RNo", i),
                                new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                new XAttribute("RNoPosition", item.RNoPosition),
                                new XAttribute("ColumnName", item.ColumnName),
                                new XAttribute("BindingMember", item.BindingMember),
                                new XAttribute("Caption", item.Caption),
                                new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                new XAttribute("Width", Convert.ToInt32(item.Width)),
                                new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            reportDataXEle.Add(xele);
                        }
                    }
                }
            }
            if (reportDataXEle.HasElements)
            {
                xmlDocument.Add(reportDataXEle);
            }
            xmlDocument = GetGroupByColXEle(keysList, valuesList, xmlDocument);
            return xmlDocument;
        }
        /// <summary>
        /// Turns each non-zero-width column of dg into a row and stores the result in the list
        /// field as well as returning it. The loop casts every column to EntryDataGridTextColumn,
        /// so the grid must hold only that type.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DataGridLayoutSavingProcess(DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (EntryDataGridTextColumn dgCol in dg.Columns)
            {
                if (dgCol.Width != 0)
                {
                    DevExpReportConfigurationData dataMem = new DevExpReportConfigurationData();
                    if (dgCol is EntryDataGridQtyColumn || dgCol is EntryDataGridRateColumn || dgCol is EntryDataGridAmountColumn)
                    {
                        dataMem.IsNumericCol = true;
                    }
                    dataMem.BindingMember = dgCol.BindingMember;
                    // The caption is recorded only when the header differs from the design name.
                    // An unrenamed column gets an empty caption and so counts as unchanged.
                    if (dgCol.DesignName.ToString() != dgCol.Header.ToString()) dataMem.Caption = dgCol.Header.ToString(); else dataMem.Caption = string.Empty;
                    dataMem.ConfigTypeId = dgCol.ConfigTypeId;
                    dataMem.ColumnName = dgCol.DesignName.ToString();
                    dataMem.DesignWidth = Convert.ToInt32(Convert.ToDouble(dgCol.DesignWidth));
                    dataMem.Width = Convert.ToInt32(Convert.ToDouble(dgCol.Width.Value));
                    // RNoPosition is -1 when the column still sits at its designed position and
                    // the current DisplayIndex otherwise. A column designed at 3 and shown at 3
                    // gives -1; shown at 5 it gives 5.
                    if (dgCol.RNoPosition == dgCol.DisplayIndex) dataMem.RNoPosition = -1; else dataMem.RNoPosition = dgCol.DisplayIndex;
                    // Any visibility other than Visible, whether Hidden or Collapsed, counts as
                    // hidden.
                    if (dgCol.Visibility == Visibility.Visible)
                    {
                        dataMem.IsHidden = false;
                    }
                    else
                    {
                        dataMem.IsHidden = true;
                    }
                    list.Add(dataMem);
                }
            }
            return list;
        }

        #endregion

        #region FORMULA GENERATION BUTTONS
        /// <summary>
        /// Checks the typed formula character by character and, when it is valid, adds it as a new
        /// formula column. The text is wrapped in parentheses, so the outermost level is handled
        /// like any group and the last operand is flushed by the final ")". existingVal holds the
        /// previous character, ItemName the operand being read, and iList one entry per open
        /// parenthesis. "Qty*Rate" becomes the tokens "(", "Qty", "*", "Rate", ")".
        /// </summary>
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            bool olnyDigitAndBrackets = false;
            // ColumnNameForLable also picks the next free name, Formula1 to Formula7, into
            // lblFormulaAdd. It returns false when all seven are taken.
            if (ColumnNameForLable())
            {
                string formula = '(' + txtFormulaAdd.Text + ')';
                strList = new List<string>();
                List<int> iList = new List<int>();
                string existingVal = string.Empty;
                string currVal = string.Empty;
                string ItemName = string.Empty;
                if (bodyDataSource.Count > 0)
                {
                    foreach (char listItem in formula.ToArray())
                    {
                        switch (listItem)
                        {
                            // "(" may not follow ")", so "(A)(B)" is rejected. An operand read
                            // just before "(" is checked and flushed ahead of it.
                            case '(':
                                if (existingVal == ")")
                                {
                                    MessageBox.Show("Enter Valid Formula");
                                    return;
                                }
                                else
                                {
                                    iList.Add(1);
                                    existingVal = listItem.ToString();
                                    if (!string.IsNullOrEmpty(ItemName))
                                    {
                                        var itemColumn = bodyDataSource.Where(x => x.BindingMember.Equals(ItemName)).ToList();
                                        decimal v;
                                        // An operand is accepted when it parses as a decimal, is
                                        // "DateTime.Now" (replaced by today's date with a midnight
                                        // time), is "AsAtDate", or equals the BindingMember of
                                        // exactly one row. Anything else stops with a message. A
                                        // binding shared by two rows is rejected.
                                        if (decimal.TryParse(ItemName, out v))
                                            strList.Add(ItemName);
                                        else if (ItemName == "DateTime.Now")
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.Date;
                                            ItemName = dt.ToString();
                                            strList.Add(ItemName);
                                        }
                                        else if (ItemName == "AsAtDate")
                                        {
                                            strList.Add(ItemName);
                                        }
                                        else if (itemColumn != null && itemColumn.Count == 1)
                                            strList.Add(ItemName);
                                        else
                                        {
                                            MessageBox.Show("Enter Valid Column Name");
                                            return;
                                        }
                                        strList.Add(listItem.ToString());
                                        ItemName = string.Empty;
                                    }
                                    else
                                        strList.Add(listItem.ToString());
                                }
                                break;
                            case ')':
                                // ")" may not follow "(" or an operator, so "()" and "(A+)" are
                                // rejected. A ")" with no open parenthesis left is rejected too.
                                if (existingVal == "(" || existingVal == "+" || existingVal == "-" || existingVal == "*" || existingVal == "/")
                                {
                                    MessageBox.Show("Enter Valid Formula");
                                    return;
                                }
                                else
                                {
                                    existingVal = listItem.ToString();
                                    if (iList.Count > 0)
                                        iList.Remove(1);
                                    else
                                    {
                                        MessageBox.Show("Enter Valid Formula");
                                        return;
                                    }
                                    if (!string.IsNullOrEmpty(ItemName))
                                    {
                                        var itemColumn = bodyDataSource.Where(x => x.BindingMember.Equals(ItemName)).ToList();
                                        decimal v;
                                        if (decimal.TryParse(ItemName, out v))
                                            strList.Add(ItemName);
                                        else if (ItemName == "DateTime.Now")
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.Date;
                                            ItemName = dt.ToString();
                                            strList.Add(ItemName);
                                        }
                                        else if (ItemName == "AsAtDate")
                                        {
                                            strList.Add(ItemName);
                                        }
                                        else if (itemColumn != null && itemColumn.Count == 1)
                                            strList.Add(ItemName);
                                        else
                                        {
                                            MessageBox.Show("Enter Valid Column Name");
                                            return;
                                        }
                                        strList.Add(listItem.ToString());
                                        ItemName = string.Empty;

                                    }
                                    else
                                        strList.Add(listItem.ToString());
                                }
                                break;
                            case '+':
                            case '*':
                            case '-':
                            case '/':
                                // "-" may not follow another operator. The other operators also
                                // may not follow "(". So "(-5" is allowed and "(*5" is not.
                                if (listItem == '-')
                                {
                                    if (existingVal == "+" || existingVal == "-" || existingVal == "*" || existingVal == "/")
                                    {
                                        MessageBox.Show("Enter Valid Formula");
                                        return;
                                    }
                                }
                                else
                                {
                                    if (existingVal == "(" || existingVal == "+" || existingVal == "-" || existingVal == "*" || existingVal == "/")
                                    {
                                        MessageBox.Show("Enter Valid Formula");
                                        return;
                                    }
                                }

                                // A "-" right after "(" starts the next operand instead of being
                                // an operator, so "(-5+A)" gives the tokens "(", "-5", "+", "A",
                                // ")". While ItemName holds just "-", the column check below is
                                // skipped.
                                if (existingVal == "(" && listItem == '-')
                                    ItemName += listItem.ToString();
                                else
                                    currVal = listItem.ToString();
                                existingVal = listItem.ToString();
                                // An operand ending before an operator is checked and added,
                                // followed by the operator, and ItemName is emptied for the next
                                // operand.
                                if (!string.IsNullOrEmpty(ItemName))
                                {
                                    var itemColumn = bodyDataSource.Where(x => x.BindingMember.Equals(ItemName)).ToList();
                                    decimal v;
                                    if (decimal.TryParse(ItemName, out v))
                                    {
                                        strList.Add(ItemName);
                                        strList.Add(currVal);
                                        ItemName = string.Empty;
                                    }
                                    else if (ItemName == "DateTime.Now")
                                    {
                                        DateTime dt = DateTime.Now;
                                        dt = dt.Date;
                                        ItemName = dt.ToString();
                                        strList.Add(ItemName);
                                        strList.Add(currVal);
                                        ItemName = string.Empty;
                                    }
                                    else if (ItemName == "AsAtDate")
                                    {
                                        strList.Add(ItemName);
                                        strList.Add(currVal);
                                        ItemName = string.Empty;
                                    }
                                    else if (itemColumn != null && itemColumn.Count == 1)
                                    {
                                        strList.Add(ItemName);
                                        strList.Add(currVal);
                                        ItemName = string.Empty;
                                    }
                                    else
                                    {
                                        if (ItemName != "-")
                                        {
                                            MessageBox.Show("Enter Valid Column Name");
                                            return;
                                        }
                                    }

                                }
                                else
                                {
                                    strList.Add(currVal);
                                }
                                break;
                            default:
                                if (listItem == '(' || listItem == ')' || listItem == '+' || listItem == '-')
                                {
                                    
                                }
                                else
                                {
                                    // Letters, digits and "." build the operand. Such a character
                                    // may not follow ")", so "(A)B" is rejected.
                                    if (existingVal == ")")
                                    {
                                        MessageBox.Show("Enter Valid Formula");
                                        return;
                                    }
                                    else
                                    {
                                        ItemName += listItem.ToString();
                                        existingVal = listItem.ToString();
                                    }
                                }
                                break;
                        }


                    }
                    // Set only after the whole text has been checked and only when the grid has
                    // rows. With an empty grid, no formula is added and no message appears.
                    olnyDigitAndBrackets = true;
                }
                // All parentheses must be closed (iList empty). XEleList turns the tokens into
                // FormulaData. The new row uses the formula name as both ColumnName and
                // BindingMember, takes the current row count as RNoPosition and has width 150.
                // Amount, Qty, Rate and Int count as numeric, and the Total check box sets Total
                // and TotalSum only for numeric rows.
                if (iList.Count == 0 && olnyDigitAndBrackets)
                {
                    XEleList();
                    strList = new List<string>();
                    DevExpReportConfigurationData dataforNewCol = new DevExpReportConfigurationData();
                    dataforNewCol.ColumnName = lblFormulaAdd.Content.ToString();
                    dataforNewCol.Caption = txtFormulaCaptionAdd.Text;
                    dataforNewCol.ColumnType = comboTypeAdd.Text;
                    dataforNewCol.DataType = comboTypeAdd.Text;
                    if (dataforNewCol.ColumnType.Equals("Amount") || dataforNewCol.ColumnType.Equals("Qty") || dataforNewCol.ColumnType.Equals("Rate")
                        || dataforNewCol.ColumnType.Equals("Int"))
                    {
                        dataforNewCol.IsNumericCol = true;
                    }
                    dataforNewCol.BindingMember = dataforNewCol.ColumnName;
                    dataforNewCol.RNoPosition = bodyDataSource.Count;
                    dataforNewCol.Width = 150;
                    if (chbxTotal.IsChecked == true && dataforNewCol.IsNumericCol)
                    {
                        dataforNewCol.Total = true;
                        dataforNewCol.TotalSum = true;
                    }
                    bodyDataSource.Add(dataforNewCol);
                    // OrderBy on IsHidden as 0 or 1 puts visible rows first. OrderBy keeps the
                    // existing order among equal keys, so the new visible formula row lands after
                    // the other visible rows.
                    ObservableCollection<DevExpReportConfigurationData> oCol = new ObservableCollection<DevExpReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = oCol;
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;
                    // Merges the session's formulas into storedFormulaXEle and refreshes the
                    // read-only panels, so the new formula is saved and shown.
                    FinalXElementPreparation();
                    ExistingFormulasBinding();
                }
                else if (olnyDigitAndBrackets)
                {
                    MessageBox.Show("Enter Valid Formula");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information,"User can add 7 Formula Columns only.");
                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
            }
        }
        #endregion

        #region Formula Generation
        /// <summary>
        /// Turns strList into Data steps of a FormulaData element. Each pass takes the first group
        /// closed by ")", writes its steps, removes its tokens from strList and starts over; there
        /// are as many passes as "(" tokens. Steps run left to right, and the placeholder "FS"
        /// fills an operand slot with no token of its own in the group. "(A+B*C)" gives (A, B, +)
        /// then (FS, C, *). "((A+B)*C)" gives (A, B, +) then (FS, C, *).
        /// </summary>
        private XElement XEleList()
        {
            ColumnNameForLable();
            XElement formulaxele = FormulaXElement();
            bool isOperator = false;
            // "FS" is the value an operand slot holds until a token fills it. It is written as is
            // into Value1 or Value2.
            string llstOprtor = "FS";
            string rghtOprtor = "FS";
            string oprator = string.Empty;
            // The number of "(" tokens is fixed here, before any are removed, and sets how many
            // passes run.
            List<string> strOpenList = strList.Where(p => p.Equals("(")).ToList();
            if (strOpenList.Count > 0)
            {
                foreach (string ss in strOpenList)
                {
                    List<int> index = new List<int>();
                    List<string> sList = new List<string>();
                    if (strList != null)
                    {
                        int count = -1;
                        foreach (string items in strList)
                        {
                            count++;
                            if (items == "(")
                            {
                                // A "(" directly before a whole negative number does not start a
                                // new group. Only int.TryParse is used, so "-2.5" leaves variable
                                // at 0 and counts as not negative.
                                bool isForth = false;
                                if (strList.Count > count + 1)
                                {
                                    int variable = 0;
                                    bool entered = int.TryParse(strList[count + 1], out variable);
                                    if (variable < 0)
                                    {
                                        isForth = true;
                                    }
                                }
                                if (!isForth)
                                {
                                    sList = new List<string>();
                                    index = new List<int>();
                                }
                                sList.Add(items);
                                index.Add(count);
                            }
                            else if (items != "(" && items != ")")
                            {
                                sList.Add(items);
                                index.Add(count);
                            }
                            else if (items == ")")
                            {
                                // A ")" directly after a whole negative number is kept inside the
                                // group instead of closing it.
                                bool isNegative = false;
                                if (count - 1 > 0)
                                {
                                    int variable = 0;
                                    bool entered = int.TryParse(strList[count - 1], out variable);
                                    if (variable < 0)
                                    {
                                        isNegative = true;
                                    }
                                }
                                if (!isNegative)
                                {
                                    sList.Add(items);
                                    index.Add(count);
                                    llstOprtor = "FS";
                                    rghtOprtor = "FS";
                                    oprator = string.Empty;
                                    // A group of more than three tokens, such as "(", "A", "+",
                                    // "B", ")", holds at least one operation. Smaller groups like
                                    // "(", "A", ")" are removed without writing a step.
                                    if (sList != null && sList.Count > 3)
                                    {

                                        bool isGenerate = false;
                                        bool isFormulate = false;
                                        List<int> values = new List<int>();
                                        foreach (string list in sList)
                                        {
                                            if (list != "+" && list != "-" && list != "*" && list != "/" && list != "(" && list != ")" && !isOperator)
                                            {
                                                llstOprtor = list;
                                                values.Add(1);
                                            }
                                            else if (list == "+" || list == "-" || list == "*" || list == "/" && !isOperator)
                                            {
                                                oprator = list;
                                                isOperator = true;
                                                values.Add(1);
                                            }
                                            else if (list != "+" && list != "-" && list != "*" && list != "/" && list != "(" && list != ")" && isOperator)
                                            {
                                                rghtOprtor = list;
                                                isOperator = false;
                                                values.Add(1);
                                                isGenerate = true;
                                            }
                                            // The first step of a group is written once a left
                                            // operand, an operator and a right operand are seen.
                                            // Later steps are written after each further operator
                                            // and operand pair, with "FS" as the left operand.
                                            // When only one operand was set, it is moved to the
                                            // right slot.
                                            if (values.Count > 1 && values.Count < 4 && isGenerate && !isFormulate)
                                            {
                                                values = new List<int>();
                                                if (llstOprtor != "FS" && rghtOprtor == "FS")
                                                {
                                                    rghtOprtor = llstOprtor;
                                                    llstOprtor = "FS";
                                                }
                                                formulaxele.Add(PrepareXElement(llstOprtor, rghtOprtor, oprator));
                                                isFormulate = true;
                                                llstOprtor = "FS";
                                                rghtOprtor = "FS";
                                            }
                                            else if (values.Count == 2 && isFormulate)
                                            {
                                                values = new List<int>();
                                                if (llstOprtor != "FS" && rghtOprtor == "FS")
                                                {
                                                    rghtOprtor = llstOprtor;
                                                    llstOprtor = "FS";
                                                }
                                                formulaxele.Add(PrepareXElement(llstOprtor, rghtOprtor, oprator));
                                                llstOprtor = "FS";
                                                rghtOprtor = "FS";
                                            }
                                            else if (values.Count == 2 && !isFormulate && list == ")")
                                            {
                                                values = new List<int>();
                                                if (llstOprtor != "FS" && rghtOprtor == "FS")
                                                {
                                                    rghtOprtor = llstOprtor;
                                                    llstOprtor = "FS";
                                                }
                                                formulaxele.Add(PrepareXElement(llstOprtor, rghtOprtor, oprator));
                                                llstOprtor = "FS";
                                                rghtOprtor = "FS";
                                            }
                                        }
                                        // Indices are removed from the highest down, so each
                                        // earlier index still points at the right token.
                                        index.Reverse();
                                        foreach (int select in index)
                                        {
                                            strList.RemoveAt(select);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        if (index.Count > 0)
                                        {
                                            index.Reverse();
                                            foreach (int select in index)
                                            {
                                                strList.RemoveAt(select);
                                            }
                                        }

                                        break;
                                    }
                                }
                                else
                                {
                                    sList.Add(items);
                                    index.Add(count);
                                }
                            }
                        }
                    }
                }
            }
            // formulaxele is appended to formulaXElement, which is also returned; the caller
            // ignores the return value.
            formulaXElement.Add(formulaxele);
            return formulaXElement;
        }

        /// <summary>
        /// Holds the add panel's name, caption, type, formula text and Total flag. An unset check
        /// box converts to 0.
        /// </summary>
        private XElement FormulaXElement()
        {
            XElement xmlEle = new XElement("FormulaData",
            new XAttribute("ColumnName", lblFormulaAdd.Content),
            new XAttribute("Caption", txtFormulaCaptionAdd.Text),
            new XAttribute("ColumnType", comboTypeAdd.Text),
            new XAttribute("Formula", txtFormulaAdd.Text),
            new XAttribute("Total", Convert.ToInt32(chbxTotal.IsChecked)));
            return xmlEle;
        }

        /// <summary>
        /// One step of a formula: two operands, each a token or "FS", and an operator.
        /// </summary>
        private XElement PrepareXElement(string val1, string val2, string oprat)
        {
            XElement xmlEle = new XElement("Data",
            new XAttribute("Value1", val1),
            new XAttribute("Value2", val2),
            new XAttribute("Operator", oprat));
            return xmlEle;
        }

        /// <summary>
        /// Merges every FormulaData in formulaXElement into storedFormulaXEle, replacing stored
        /// entries with the same ColumnName. When nothing is stored yet, storedFormulaXEle simply
        /// becomes formulaXElement, and from then on both fields refer to one element. Add copies
        /// an element that already has a parent, so stored entries are copies of the session ones.
        /// </summary>
        private XElement FinalXElementPreparation()
        {
            if (storedFormulaXEle != null)
            {
                foreach (XElement xele in formulaXElement.Elements())
                {
                    string columnName = xele.Attribute("ColumnName").Value;
                    var strEleList = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(columnName)).ToList();
                    if (strEleList != null && strEleList.Count > 0)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(columnName)).Remove();
                        storedFormulaXEle.Add(xele);
                    }
                    else if (strEleList.Count == 0) storedFormulaXEle.Add(xele);
                }
            }
            else
                storedFormulaXEle = formulaXElement;
            return storedFormulaXEle;
        }

        /// <summary>
        /// Puts the first name of FormulaColumnList that has no stored FormulaData into
        /// lblFormulaAdd. It returns false only when all seven names are stored. With Formula1 and
        /// Formula3 stored, the label becomes Formula2 and the result is true. With nothing stored,
        /// the label is Formula1.
        /// </summary>
        private bool ColumnNameForLable()
        {
            if (storedFormulaXEle != null)
            {
                int count = 0;
                foreach (string str in FormulaColumnList())
                {
                    var storedEleList = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).ToList();
                    if (storedEleList == null || storedEleList.Count == 0)
                    {
                        lblFormulaAdd.Content = str;
                        break;
                    }
                    else
                    {
                        count++;
                    }
                }
                if (count == 7)
                {
                    return false;
                }
            }
            else
                lblFormulaAdd.Content = "Formula1";

            return true;
        }

        /// <summary>
        /// The seven formula names in order. Because the first free one is taken, a removed name is
        /// reused before higher numbers.
        /// </summary>
        private List<string> FormulaColumnList()
        {
            List<string> formList = new List<string>();
            formList.Add("Formula1");
            formList.Add("Formula2");
            formList.Add("Formula3");
            formList.Add("Formula4");
            formList.Add("Formula5");
            formList.Add("Formula6");
            formList.Add("Formula7");
            return formList;
        }
        #endregion

        #region EXISTING FORMULASB INDING
        /// <summary>
        /// Rebuilds the seven read-only formula panels from storedFormulaXEle: all are cleared,
        /// then each stored FormulaData fills the panel of its ColumnName. Names outside Formula1
        /// to Formula7 show nothing. Each listed name needs ColumnType, Formula and Caption
        /// attributes.
        /// </summary>
        private void ExistingFormulasBinding()
        {
            if (storedFormulaXEle != null)
            {
                ClearExistingFormulaColumns();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    spFormulaDetials.Visibility = Visibility.Visible;
                    if (xele.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = Visibility.Visible;
                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;
                        comboType1.Text = xele.Attribute("ColumnType").Value;
                        txtFormula1.Text = xele.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = Visibility.Visible;
                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;
                        txtFormula2.Text = xele.Attribute("Formula").Value;
                        comboType2.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = Visibility.Visible;
                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;
                        txtFormula3.Text = xele.Attribute("Formula").Value;
                        comboType3.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = Visibility.Visible;
                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;
                        txtFormula4.Text = xele.Attribute("Formula").Value;
                        comboType4.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = Visibility.Visible;
                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;
                        txtFormula5.Text = xele.Attribute("Formula").Value;
                        comboType5.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula6")
                    {
                        wpFormula6.Visibility = Visibility.Visible;
                        txtFormula6.IsEnabled = false;
                        comboType6.IsEnabled = false;
                        txtFormulaCaption6.IsEnabled = false;
                        txtFormula6.Text = xele.Attribute("Formula").Value;
                        comboType6.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption6.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula7")
                    {
                        wpFormula7.Visibility = Visibility.Visible;
                        txtFormula7.IsEnabled = false;
                        comboType7.IsEnabled = false;
                        txtFormulaCaption7.IsEnabled = false;
                        txtFormula7.Text = xele.Attribute("Formula").Value;
                        comboType7.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption7.Text = xele.Attribute("Caption").Value;
                    }
                }
            }
        }

        /// <summary>
        /// The formula panel opens only when the grid has rows, since formulas are checked against
        /// the rows' binding members.
        /// </summary>
        private void btnFormulaColumns_Click(object sender, RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                spFormulaAdd.Visibility = Visibility.Visible;
                ExistingFormulasBinding();
            }
        }

        /// <summary>
        /// Typed characters are accepted only if they are letters, digits or one of . ( ) * - + /.
        /// Spaces and every other character are blocked.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text))
            {
                Func<char, bool> isAllowed = lastChar => char.IsDigit(lastChar) || char.IsLetter(lastChar) || ".()*-+/".IndexOf(lastChar) >= 0;
                if (e.Text.All(isAllowed))
                {
                    e.Handled = false;
                }
                else
                    e.Handled = true;
            }
        }

        #region Remove Button Actions
        /// <summary>
        /// Drops the formula shown in the second panel: its FormulaData is removed from
        /// storedFormulaXEle and formulaXElement, its grid row is removed and the grid rebound, and
        /// the panel is cleared. The first row whose ColumnName matches is the one removed. The
        /// other Remove handlers repeat these steps for their own panels.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula2.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula3 panel and its label.
        /// </summary>
        private void btnF3Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula3.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula3.Visibility = Visibility.Collapsed;
                txtFormula3.Text = string.Empty;
                comboType3.Text = string.Empty;
                txtFormulaCaption3.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula4 panel and its label.
        /// </summary>
        private void btnF4Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula4.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula4.Visibility = Visibility.Collapsed;
                txtFormula4.Text = string.Empty;
                comboType4.Text = string.Empty;
                txtFormulaCaption4.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula5 panel and its label.
        /// </summary>
        private void btnF5Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula5.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula5.Visibility = Visibility.Collapsed;
                txtFormula5.Text = string.Empty;
                comboType5.Text = string.Empty;
                txtFormulaCaption5.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula6 panel and its label.
        /// </summary>
        private void btnF6Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula6.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula6.Visibility = Visibility.Collapsed;
                txtFormula6.Text = string.Empty;
                comboType6.Text = string.Empty;
                txtFormulaCaption6.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula7 panel and its label.
        /// </summary>
        private void btnF7Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula7.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula7.Visibility = Visibility.Collapsed;
                txtFormula7.Text = string.Empty;
                comboType7.Text = string.Empty;
                txtFormulaCaption7.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as btnF2Remove_Click for the Formula1 panel and its label.
        /// </summary>
        private void btnF1Remove1_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula1.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList()[0]);
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                formulaXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                wpFormula1.Visibility = Visibility.Collapsed;
                txtFormula1.Text = string.Empty;
                comboType1.Text = string.Empty;
                txtFormulaCaption1.Text = string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Hides and empties the seven formula panels only. storedFormulaXEle is untouched, so
        /// formulas cleared here are still written on the next save unless storedFormulaXEle is
        /// reset.
        /// </summary>
        private void ClearExistingFormulaColumns()
        {
            wpFormula1.Visibility = Visibility.Collapsed;
            txtFormula1.Text = string.Empty;
            comboType1.Text = string.Empty;
            txtFormulaCaption1.Text = string.Empty;

            wpFormula2.Visibility = Visibility.Collapsed;
            txtFormula2.Text = string.Empty;
            comboType2.Text = string.Empty;
            txtFormulaCaption2.Text = string.Empty;

            wpFormula3.Visibility = Visibility.Collapsed;
            txtFormula3.Text = string.Empty;
            comboType3.Text = string.Empty;
            txtFormulaCaption3.Text = string.Empty;

            wpFormula4.Visibility = Visibility.Collapsed;
            txtFormula4.Text = string.Empty;
            comboType4.Text = string.Empty;
            txtFormulaCaption4.Text = string.Empty;

            wpFormula5.Visibility = Visibility.Collapsed;
            txtFormula5.Text = string.Empty;
            comboType5.Text = string.Empty;
            txtFormulaCaption5.Text = string.Empty;

            wpFormula6.Visibility = Visibility.Collapsed;
            txtFormula6.Text = string.Empty;
            comboType6.Text = string.Empty;
            txtFormulaCaption6.Text = string.Empty;

            wpFormula7.Visibility = Visibility.Collapsed;
            txtFormula7.Text = string.Empty;
            comboType7.Text = string.Empty;
            txtFormulaCaption7.Text = string.Empty;
        }
        #endregion

        #endregion

        #endregion

        #region New Report Generation


        #region FOR NEW GENERATION


        /// <summary>
        /// Menu XML for a new menu item in which positionId fills BaseMenuItemId, TransId and
        /// PositionId. Unlike GetXElementForSaveNewReport, it carries no UserMenuItemId.
        /// </summary>
        private XElement GetXElementForSave(int positionId, string menuName, int menuItemParentId)
        {
            XElement xmlReportConfigurationVouchr = new XElement("Menu",
            new XElement("MenuData", 
            new XAttribute("BaseMenuItemId", positionId),
            new XAttribute("TransId", positionId),
            new XAttribute("UserMenuItemName", menuName),
            new XAttribute("PositionId", positionId),
            new XAttribute("UserRoleId", headerData.UserRole.Id),
            new XAttribute("DefaultVoucherSeries", string.Empty),
            new XAttribute("MenuItemParentId", menuItemParentId)));
            return xmlReportConfigurationVouchr;
        }

        /// <summary>
        /// Builds the StandardColumns configuration saved for a newly created menu item
        /// configMenuItemId. When any key or value is given, rows whose binding is in neither list
        /// are set hidden. This changes the rows in bodyDataSource, not copies. RNo starts at 0.
        /// The condition list must hold at least one entry, because a single-entry list is read at
        /// index 0.
        /// </summary>
        public XElement GetXElementForNewReportGeneration(int configMenuItemId, List<string> keysList, List<string> valuesList, ObservableCollection<ReportConfigConditionsData> conditionsDataList)
        {
            List<string> stdList = new List<string>();
            stdList.AddRange(keysList);
            stdList.AddRange(valuesList);
            XElement xmlReportConfigurationVouchr = new XElement("ReportConfiguration",
            new XAttribute("MenuItemId", configMenuItemId),
            new XAttribute("UserRoleId", headerData.UserRole.Id),
            new XAttribute("ApplyAll",headerData.ApplyAll));
            XElement stdColXEle = new XElement("StandardColumns");
            int rno = 0;
            foreach (DevExpReportConfigurationData column in bodyDataSource)
            {
                if (stdList.Count > 0)
                {
                    if (!stdList.Contains(column.BindingMember))
                    {
                        column.IsHidden = true;
                    }
                }
                if (rno < bodyDataSource.Count)
                {
                    XElement xele = new XElement("Column",
                            new XAttribute("RNo", rno),
                            new XAttribute("Binding", column.BindingMember),
                            new XAttribute("ColumnName", column.ColumnName),
                            new XAttribute("Caption", column.Caption),
                            new XAttribute("DataType", column.DataType),
                            new XAttribute("Width", Convert.ToInt32(column.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(column.IsHidden)),
                            new XAttribute("Total", Convert.ToInt32(column.Total)),
                            new XAttribute("TypeId", column.TypeId),
                            new XAttribute("GroupSum", Convert.ToInt32(column.GroupSum)),
                            new XAttribute("GroupCount", Convert.ToInt32(column.GroupCount)),
                            new XAttribute("TotalSum", Convert.ToInt32(column.TotalSum)),
                            new XAttribute("TotalCount", Convert.ToInt32(column.TotalCount)),
                            new XAttribute("PivotType", Convert.ToInt32(column.PivotType)));
                    stdColXEle.Add(xele);
                }
                rno++;
            }
            if (stdColXEle.HasElements)
            {
                xmlReportConfigurationVouchr.Add(stdColXEle);
            }
            xmlReportConfigurationVouchr = GetGroupByColXEle(keysList, valuesList, xmlReportConfigurationVouchr);
            xmlReportConfigurationVouchr = GetConditionsDataXEle(conditionsDataList, xmlReportConfigurationVouchr);
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                xmlReportConfigurationVouchr.Add(storedFormulaXEle);
            return xmlReportConfigurationVouchr;
        }

        /// <summary>
        /// Appends GroupByData to dataXEle and returns the same element. Null or empty lists add no
        /// child, and GroupByData is added only when it has a child. Keys ["Item"] with no values
        /// gives GroupByData &gt; GroupByKeys &gt; GroupByKeysData ColumnName="Item".
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {

            XElement groupXEle = new XElement("GroupByData");
            if (groupColList != null && groupColList.Count > 0)
            {
                XElement keysXEle = new XElement("GroupByKeys");
                foreach (string groupColItem in groupColList)
                {
                    XElement xEle = new XElement("GroupByKeysData", new XAttribute("ColumnName", groupColItem));
                    keysXEle.Add(xEle);
                }
                groupXEle.Add(keysXEle);
            }
            if (numericColList != null && numericColList.Count > 0)
            {
                XElement valuesXEle = new XElement("GroupByValues");
                foreach (string numericColItem in numericColList)
                {
                    XElement xEle = new XElement("GroupByValuesData", new XAttribute("ColumnName", numericColItem));
                    valuesXEle.Add(xEle);
                }
                groupXEle.Add(valuesXEle);
            }
            if (groupXEle.HasElements)
            {
                dataXEle.Add(groupXEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// Writes conditions in one of two layouts. With more than one entry, rno runs from 1 to
        /// Count and only entries with rno below Count are written, so for 3 entries RNo 1 and 2
        /// are written and the last entry is left out. With one entry, the new layout stores Value
        /// as ConditionFormula and BindingMember as Condition, and only when both are non-empty.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList, XElement dataXEle)
        {
            XElement conditionsXEle = new XElement("Conditions");
            int rno = 0;
            if (conditionsDataList.Count > 1)
            {
                foreach (ReportConfigConditionsData condData in conditionsDataList)
                {
                    rno++;
                    if (rno < conditionsDataList.Count)
                    {
                        XElement condXEle = new XElement("ConditionsData",
                            new XAttribute("RNo", rno),
                            new XAttribute("BindingMember", condData.BindingMember),
                            new XAttribute("Criteria", condData.Criteria),
                            new XAttribute("Value", condData.Value));
                        conditionsXEle.Add(condXEle);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(conditionsDataList[0].Value) && !string.IsNullOrEmpty(conditionsDataList[0].BindingMember))
                {
                    XElement condXEle = new XElement("ConditionsData",
                        new XAttribute("NewConditionFormat", "True"),
                        new XAttribute("ConditionFormula", conditionsDataList[0].Value),
                        new XAttribute("Condition", conditionsDataList[0].BindingMember));
                    conditionsXEle.Add(condXEle);
                }
            }
            if (conditionsXEle.HasElements)
            {
                dataXEle.Add(conditionsXEle);
            }
            return dataXEle;
        }
        #endregion

        #region Binding Values
        /// <summary>
        /// The Values check box is disabled for Text and Date data types. Rows without a DataType
        /// keep it enabled only when numeric. DataType "Amount" stays enabled; no DataType and not
        /// numeric is disabled.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            DevExpReportConfigurationData data = chbx.DataContext as DevExpReportConfigurationData;
            if (data != null)
            {
                if (!string.IsNullOrEmpty(data.DataType))
                {
                    if (data.DataType == "Text" || data.DataType == "Date")
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
                else
                {
                    if (!data.IsNumericCol)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        private void btnModifyConditions_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Entry point for a DevExpress GridControl. The column positions are taken from dg first,
        /// because DynamicReportBindingReportDataGridDefaultValues reads them from the list field
        /// to place each stored column. Then the stored configuration, or the default layout, is
        /// bound.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, GridControl dg)
        {
            bodyDataSource.Clear();
            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, _defaultXElement);
        }
        /// <summary>
        /// Binds the StandardColumns of xEliment with visible columns first. Each column's RNo is
        /// taken from a moved column in the list field with the same ColumnName, or else from its
        /// running position. With A, B and C visible and C moved to 0, the RNo values are A 0, B 1,
        /// C 0, and the later sort gives A, C, B. The RNo attributes of xEliment itself are
        /// rewritten.
        /// </summary>
        private void XElementBindingwithDynamicReportDataGrid(XElement xEliment)
        {
            XElement stdElement = xEliment.Element("StandardColumns");
            // Sorting by IsHidden as 0 or 1 keeps the stored order among visible columns and among
            // hidden ones.
            List<XElement> orderedList = stdElement.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
            XElement stdCols = new XElement("StandardColumns");
            int rno = -1;
            foreach (XElement xele in orderedList)
            {
                rno++;
                string colName = xele.Attribute("ColumnName").Value;
                ObservableCollection<DevExpReportConfigurationData> finalcolsList = new ObservableCollection<DevExpReportConfigurationData>
                                (list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                if (finalcolsList != null && finalcolsList.Count > 0)
                {
                    foreach (DevExpReportConfigurationData finalCol in finalcolsList)
                    {
                        xele.Attribute("RNo").Value = Convert.ToString(finalCol.RNoPosition);
                    }
                }
                else
                    xele.Attribute("RNo").Value = Convert.ToString(rno);
                stdCols.Add(xele);
            }
            DynamicBindingReportDataGrid(stdCols);
        }

        /// <summary>
        /// Records only columns whose VisibleIndex differs from their position in Columns. Columns
        /// [A, B, C] with VisibleIndex [0, 2, 1] record B at 2 and C at 1. BindingMember is the
        /// third dot-separated part of the binding path, so "RowData.Row.Amount" gives "Amount",
        /// and shorter paths leave it unset.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(GridControl dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;
            foreach (GridColumn column in dg.Columns)
            {
                if (column != null && column.VisibleIndex != index)
                {
                    DevExpReportConfigurationData dataMem = new DevExpReportConfigurationData();
                    Binding binding = column.Binding as Binding;
                    if (binding != null)
                    {
                        string[] pathParts = binding.Path.Path.Split('.');
                        if (pathParts != null && pathParts.Count() > 2)
                            dataMem.BindingMember = pathParts[2];
                    }
                    dataMem.ColumnName = column.ActualColumnChooserHeaderCaption.ToString();
                    dataMem.RNoPosition = column.VisibleIndex;
                    list.Add(dataMem);
                }
                index++;
            }
            return list;
        }

        /// <summary>
        /// DataGrid version: only ReportDataGridTextColumnNew columns are recorded, when their
        /// DisplayIndex differs from their position. index counts every column, so other column
        /// types still shift the positions.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;
            foreach (DataGridColumn column in dg.Columns)
            {
                ReportDataGridTextColumnNew textColumn = column as ReportDataGridTextColumnNew;
                if (textColumn != null && textColumn.DisplayIndex != index)
                {
                    DevExpReportConfigurationData dataMem = new DevExpReportConfigurationData();
                    dataMem.ColumnName = textColumn.DesignName.ToString();
                    dataMem.RNoPosition = textColumn.DisplayIndex;
                    list.Add(dataMem);
                }
                index++;
            }
            return list;
        }

        /// <summary>
        /// Loads the stored StandardColumns configuration for the selected report under the
        /// logged-in user's role. Role 1 takes the stored ApplyAll, and other roles get 1 whenever
        /// the attribute exists. With stored columns present, their RNo values come from the list
        /// field, and formulas, grouping and conditions are loaded before binding. Otherwise
        /// xEliment, the default layout, is bound and none of those are read.
        /// </summary>
        private void DynamicReportBindingReportDataGridDefaultValues(GridControl dg, XElement xEliment)
        {
            var curRep = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
            if (curRep != null && curRep.BaseMenuItemId > 0)
            {
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
                btnModifyConditions.Visibility = Visibility.Visible;
            }
            string outValue = string.Empty;
            XElement xmlDocument = new XElement("ReportConfiguration", new XElement("ReportConfigurationData",
                                new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationGetProcedure.ToString(), xmlDocument,
                  TalleTor.LandevelEnums.TransType.ReportConfigurationGetForConfiguration.ToString());

            if (!string.IsNullOrEmpty(outValue))
            {
                XElement xeleConfiguration = XElement.Parse(outValue);
                if (xeleConfiguration.Attribute("ApplyAll") != null)
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(xeleConfiguration.Attribute("ApplyAll").Value);
                    }
                    else
                        headerData.ApplyAll = 1;
                }
                XElement retrievedStdCols = xeleConfiguration.Element("StandardColumns");
                XElement stdCols = new XElement("StandardColumns");
                if (retrievedStdCols != null && retrievedStdCols.HasElements)
                {
                    // Visible columns are ordered first. A stored column found in the moved-column
                    // snapshot takes that position, and the rest take their running index.
                    List<XElement> orderedList = retrievedStdCols.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    int rno = -1;
                    foreach (XElement xele in orderedList)
                    {
                        rno++;
                        string colName = xele.Attribute("ColumnName").Value;
                        ObservableCollection<DevExpReportConfigurationData> finalcolsList = new ObservableCollection<DevExpReportConfigurationData>
                                        (list.Where(x => x.ColumnName == colName));
                        if (finalcolsList != null && finalcolsList.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData finalCol in finalcolsList)
                            {
                                xele.Attribute("RNo").Value = Convert.ToString(finalCol.RNoPosition);
                            }
                        }
                        else
                            xele.Attribute("RNo").Value = Convert.ToString(rno);
                        stdCols.Add(xele);
                    }

                    if (xeleConfiguration.Element("FormulaColumn") != null)
                    {
                        storedFormulaXEle = xeleConfiguration.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }

                    if (xeleConfiguration.Element("GroupByData") != null)
                    {
                        foreach (XElement el in xeleConfiguration.Elements("GroupByData"))
                        {
                            foreach (XElement siblingEle in el.Elements())
                            {
                                if (siblingEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new Helpers.ReportConfigGroupByHelper().GetKeysList(siblingEle);
                                }
                                else if (siblingEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new Helpers.ReportConfigGroupByHelper().GetValuesList(siblingEle);
                                }
                            }
                        }
                    }

                    if (xeleConfiguration.Elements("Conditions") != null)
                    {
                        conditionsList = new Helpers.ReportConfigGroupByHelper().GetConditionsList(xeleConfiguration);
                    }

                    DynamicBindingReportDataGrid(stdCols);
                }
                else
                {
                    XElementBindingwithDynamicReportDataGrid(xEliment);
                }
            }
            else
            {
                XElementBindingwithDynamicReportDataGrid(xEliment);
            }
        }

        /// <summary>
        /// Turns StandardColumns Column elements into rows. RNo, DataType, ColumnName, Caption,
        /// Width, Binding and IsHidden are required; the other attributes keep their defaults when
        /// absent. Keys and Values are set from the shared lists by binding. The rows are sorted by
        /// RNo and swapped in as a new bodyDataSource, with the grid rebound. OrderBy keeps the
        /// element order among equal RNo values.
        /// </summary>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            ObservableCollection<DevExpReportConfigurationData> tempColGenList = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (XElement childXEle in xx.Elements())
            {

                DevExpReportConfigurationData dataModel = new DevExpReportConfigurationData();
                dataModel.RNoPosition = Convert.ToInt32(childXEle.Attribute("RNo").Value);
                dataModel.DataType = childXEle.Attribute("DataType").Value;
                dataModel.ColumnName = childXEle.Attribute("ColumnName").Value;
                dataModel.Caption = childXEle.Attribute("Caption").Value.Trim();
                dataModel.Width = Convert.ToInt32(childXEle.Attribute("Width").Value);
                dataModel.BindingMember = childXEle.Attribute("Binding").Value;
                dataModel.IsHidden = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("IsHidden").Value));
                dataModel.PivotType = Convert.ToInt32(dataModel.PivotType);
                if (childXEle.Attribute("Total") != null)
                {

                    dataModel.Total = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("Total").Value));

                }
                if (childXEle.Attribute("TypeId") != null)
                {
                    dataModel.TypeId = Convert.ToInt32(childXEle.Attribute("TypeId").Value);
                }
                if (childXEle.Attribute("GroupSum") != null)
                {
                    dataModel.GroupSum = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("GroupSum").Value));
                }
                if (childXEle.Attribute("GroupCount") != null)
                {
                    dataModel.GroupCount = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("GroupCount").Value));
                }
                if (childXEle.Attribute("TotalSum") != null)
                {
                    dataModel.TotalSum = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("TotalSum").Value));
                }
                if (childXEle.Attribute("TotalCount") != null)
                {
                    dataModel.TotalCount = Convert.ToBoolean(Convert.ToInt32(childXEle.Attribute("TotalCount").Value));
                }
                if (childXEle.Attribute("PivotType") != null)
                {
                    dataModel.PivotType = Convert.ToInt32(childXEle.Attribute("PivotType").Value);
                }
                if (keysList.Count > 0)
                {
                    if (keysList.Contains(dataModel.BindingMember))
                    {
                        dataModel.Keys = true;
                    }
                }
                if (valuesList.Count > 0)
                {
                    if (valuesList.Contains(dataModel.BindingMember))
                    {
                        dataModel.Values = true;
                    }
                }
                // A column's child elements, its ColumnColor and RowColor rules, stay on the row
                // and are written back on save. RowColor rules are also appended to
                // RowColorXElementList without clearing it first, so each load adds to what
                // earlier loads collected.
                if (childXEle.HasElements)
                {
                    dataModel.ColorXElementList = childXEle.Elements().ToList();
                    foreach (XElement item in childXEle.Elements())
                    {
                        if (item.Name == "RowColor")
                        {
                            RowColorXElementList.Add(item);
                        }
                    }
                }
                tempColGenList.Add(dataModel);
            }
            dgConfiguration.ItemsSource = null;
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>(tempColGenList.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }
        #endregion

        #region Layout Generation
        /// <summary>
        /// Builds the StandardColumns configuration from bodyDataSource in grid order, with RNo
        /// from 0, and is used by Save and Export. For a derived report, keysList and valuesList
        /// are replaced by the rows' current Keys and Values flags, and when any exist every other
        /// row is set hidden, changing the rows themselves. For other reports the fields keep their
        /// loaded values. Grouping, conditions when there are any, and stored formulas follow.
        /// </summary>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
            XElement xmlDocument = new XElement("ReportConfiguration",
                new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                new XAttribute("UserRoleId", headerData.UserRole.Id),
                new XAttribute("ApplyAll",headerData.ApplyAll));
            XElement stdCols = new XElement("StandardColumns");
            int i = 0;
            foreach (DevExpReportConfigurationData item in bodyDataSource)
            {
                var curRep = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
                if (curRep != null)
                {
                    if (curRep.BaseMenuItemId > 0)
                    {
                        keysList = GetKeysList(bodyDataSource);
                        valuesList = GetValuesList(bodyDataSource);
                        List<string> stdList = new List<string>();
                        stdList.AddRange(keysList);
                        stdList.AddRange(valuesList);
                        if (stdList.Count > 0)
                        {
                            if (!stdList.Contains(item.BindingMember))
                            {
                                item.IsHidden = true;
                            }
                            if (stdList.Contains(item.BindingMember) && item.IsHidden)
                            {
                                if (!item.IsHidden)
                                    item.IsHidden = false;
                            }
                        }
                    }
                }

                if (i < bodyDataSource.Count)
                {

                    XElement xele = new XElement("Column",
                            new XAttribute("RNo", i),
                            new XAttribute("Binding", item.BindingMember),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DataType", item.DataType),
                            new XAttribute("Width", Convert.ToInt32(item.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("Total", Convert.ToInt32(item.Total)),
                            new XAttribute("TypeId", item.TypeId),
                            new XAttribute("GroupSum", Convert.ToInt32(item.GroupSum)),
                            new XAttribute("GroupCount", Convert.ToInt32(item.GroupCount)),
                            new XAttribute("TotalSum", Convert.ToInt32(item.TotalSum)),
                            new XAttribute("TotalCount", Convert.ToInt32(item.TotalCount)),
                            new XAttribute("PivotType", Convert.ToInt32(item.PivotType)));
                    // Colour rules are written as child elements of the column. Elements that
                    // already have a parent are added as copies.
                    xele.Add(item.ColorXElementList);

                    stdCols.Add(xele);
                    i = i + 1;
                }
            }
            if (stdCols.HasElements)
            {
                xmlDocument.Add(stdCols);
            }
            xmlDocument = GetGroupByColXEle(keysList, valuesList, xmlDocument);
            if (conditionsList.Count > 0)
            {
                xmlDocument = GetConditionsDataXEle(conditionsList, xmlDocument);
            }
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                xmlDocument.Add(storedFormulaXEle);
            return xmlDocument;
        }

        /// <summary>
        /// Binding members of rows flagged as keys, in grid order; duplicates are kept.
        /// </summary>
        private List<string> GetKeysList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> keysList = new List<string>();
            foreach (DevExpReportConfigurationData item in list)
            {
                if (item.Keys)
                {
                    keysList.Add(item.BindingMember);
                }
            }
            return keysList;
        }

        /// <summary>
        /// Binding members of rows flagged as values, in grid order; duplicates are kept.
        /// </summary>
        private List<string> GetValuesList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> valuesList = new List<string>();
            foreach (DevExpReportConfigurationData item in list)
            {
                if (item.Values)
                {
                    valuesList.Add(item.BindingMember);
                }
            }
            return valuesList;
        }
        #endregion

        #region Configured Values Get With Button
        /// <summary>
        /// Get path for the StandardColumns format. The configuration is fetched with the report's
        /// own id. When one is stored, GetReportColumnsXEleList merges it onto the default layout,
        /// and a non-empty merge loads formulas, grouping and conditions before binding. An empty
        /// merge binds the default layout as is, or falls back to the ReportData path when there is
        /// no default layout. When nothing is stored, the same fallbacks apply.
        /// </summary>
        private void DynamicReportGetButtonConfiguredValuesBinding(int reportId, long userRoleId)
        {

            bodyDataSource.Clear();
            XElement xmlDocument = new XElement("ReportConfiguration", new XElement("ReportConfigurationData",
                                new XAttribute("MenuItemId", reportId),
                                new XAttribute("UserRoleId", userRoleId)));
            string outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationGetProcedure.ToString(), xmlDocument,
                  TalleTor.LandevelEnums.TransType.ReportConfigurationGetForConfiguration.ToString());

            if (!string.IsNullOrEmpty(outValue))
            {
                XElement xeleConfiguration = XElement.Parse(outValue);
                if (headerData.Report.BaseMenuItemId > 0)
                {
                    reportId = headerData.Report.BaseMenuItemId;
                }
                // reportId has been swapped for the base report id when there is one before it is
                // passed here.
                XElement stdCols = GetReportColumnsXEleList(reportId,  xeleConfiguration);
                if (stdCols != null && stdCols.HasElements)
                {
                    if (xeleConfiguration.Element("FormulaColumn") != null)
                    {
                        storedFormulaXEle = xeleConfiguration.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }

                    if (xeleConfiguration.Element("GroupByData") != null)
                    {
                        foreach (XElement el in xeleConfiguration.Elements("GroupByData"))
                        {
                            foreach (XElement siblingEle in el.Elements())
                            {
                                if (siblingEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new Helpers.ReportConfigGroupByHelper().GetKeysList(siblingEle);
                                }
                                else if (siblingEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new Helpers.ReportConfigGroupByHelper().GetValuesList(siblingEle);
                                }
                            }
                        }
                    }

                    if (xeleConfiguration.Elements("Conditions") != null)
                    {
                        conditionsList = new Helpers.ReportConfigGroupByHelper().GetConditionsList(xeleConfiguration);
                    }

                    DynamicBindingReportDataGrid(stdCols);
                }
                else
                {
                    XElement defaultXEle = _defaultXElement;
                    if (defaultXEle != null)
                    {
                        XElement stcCSollatra = defaultXEle.Element("StandardColumns");
                        DynamicBindingReportDataGrid(stcCSollatra);
                    }
                    else
                    {
                        GettingConfigurationValuesOfSelectedReport(headerData.Report.MenuItemId, headerData.UserRole.Id);
                    }
                }
            }
            else
            {
                if (headerData.Report.BaseMenuItemId > 0)
                {
                    reportId = headerData.Report.BaseMenuItemId;
                }
                XElement defaultXEle = _defaultXElement;
                if (defaultXEle != null)
                {
                    XElement stcCSollatra = defaultXEle.Element("StandardColumns");
                    DynamicBindingReportDataGrid(stcCSollatra);
                }
                else
                {
                    GettingConfigurationValuesOfSelectedReport(reportId, headerData.UserRole.Id);
                }
            }
        }

        /// <summary>
        /// Merges stored columns onto the default ones by Binding. Each default column, in default
        /// order, takes Caption, Width, IsHidden and colour rules from the stored column with the
        /// same Binding. Stored columns with no default counterpart follow, each with RNo one past
        /// the count so far. Defaults [A, B, C] with stored [B, X] give A, B, C, X, with X at RNo
        /// "4". With no default layout, or one with no grandchildren, the result is empty.
        /// </summary>
        private XElement GetReportColumnsXEleList(int reportId, XElement configDataXele)
        {
            List<XElement> tempList = new List<XElement>();
            XElement retreivedStdCSollatra = configDataXele.Element("StandardColumns");
            XElement defaultXEle = _defaultXElement;
            if (defaultXEle != null)
            {
                // Takes the grandchildren of the default element, that is the Column elements
                // under its StandardColumns.
                List<XElement> defaultXEleList = defaultXEle.Elements().Elements().ToList();
                if (defaultXEleList != null && defaultXEleList.Count > 0)
                {
                    List<XElement> finalColumnsList = retreivedStdCSollatra != null ? retreivedStdCSollatra.Elements().ToList() : new List<XElement>();
                    List<XElement> tempfinalColumnsList = retreivedStdCSollatra != null ? retreivedStdCSollatra.Elements().ToList() : new List<XElement>();
                    // After this loop, tempfinalColumnsList holds only stored columns whose
                    // Binding has no default counterpart.
                    if (tempfinalColumnsList != null && tempfinalColumnsList.Count > 0)
                    {
                        foreach (XElement reportDataXEle in finalColumnsList)
                        {
                            List<XElement> defaultReportDataXEle = defaultXEleList.Where(x => x.Attribute("Binding").Value.Equals(reportDataXEle.Attribute("Binding").Value)).ToList();
                            if (defaultReportDataXEle != null && defaultReportDataXEle.Count > 0)
                            {
                                tempfinalColumnsList.Remove(reportDataXEle);
                            }
                        }
                    }

                    foreach (XElement reportDataXEle in defaultXEleList)
                    {
                        List<XElement> modifiedReportDataXEle = finalColumnsList.Where(x => x.Attribute("Binding").Value.Equals(reportDataXEle.Attribute("Binding").Value)).ToList();
                        if (modifiedReportDataXEle != null && modifiedReportDataXEle.Count > 0)
                        {
                            // These assignments change the elements of _defaultXElement itself, so
                            // later uses of the default layout see the merged captions, widths and
                            // visibility.
                            reportDataXEle.Attribute("Caption").Value = modifiedReportDataXEle[0].Attribute("Caption").Value;
                            reportDataXEle.Attribute("Width").Value = modifiedReportDataXEle[0].Attribute("Width").Value;
                            reportDataXEle.Attribute("IsHidden").Value = modifiedReportDataXEle[0].Attribute("IsHidden").Value;
                            var elementList = modifiedReportDataXEle.Elements().ToList();
                            foreach (XElement childXEle in modifiedReportDataXEle.Elements())
                            {
                                if (childXEle.Name == "RowColor")
                                {
                                    RowColorXElementList.Add(childXEle);
                                }
                            }
                            reportDataXEle.Add(elementList);
                        }
                        tempList.Add(reportDataXEle);
                    }

                    if (tempfinalColumnsList != null && tempfinalColumnsList.Count > 0)
                    {
                        foreach (XElement reportDataXEle in tempfinalColumnsList)
                        {
                            List<XElement> newReportDataXEle = finalColumnsList.Where(x => x.Attribute("Binding").Value.Equals(reportDataXEle.Attribute("Binding").Value)).ToList();
                            if (newReportDataXEle != null && newReportDataXEle.Count > 0)
                            {
                                reportDataXEle.Attribute("RNo").Value = Convert.ToString(tempList.Count + 1);
                                reportDataXEle.Attribute("Caption").Value = newReportDataXEle[0].Attribute("Caption").Value;
                                reportDataXEle.Attribute("Width").Value = newReportDataXEle[0].Attribute("Width").Value;
                                reportDataXEle.Attribute("IsHidden").Value = newReportDataXEle[0].Attribute("IsHidden").Value;
                            }
                            tempList.Add(reportDataXEle);

                        }
                    }
                }
            }
            return new XElement("StandardColumns", tempList);
        }

        /// <summary>
        /// Restore Default for the StandardColumns format binds the default layout's
        /// StandardColumns, or falls back to the ReportData path when there is no default layout.
        /// The reportId argument is not read.
        /// </summary>
        private void DynamicReportDefaultValuesBinding(int reportId)
        {
            XElement defaultXEle = _defaultXElement;
            if (defaultXEle != null)
            {
                XElement stcCSollatra = defaultXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(stcCSollatra);
            }
            else
            {
                GettingConfigurationValuesOfSelectedReport(headerData.Report.MenuItemId, headerData.UserRole.Id);
            }
        }

        #endregion
        
        /// <summary>
        /// Sends only the selected report's MenuItemId with the
        /// ReportConfigurationClearUserAddedColumns transaction type. An empty result string is
        /// reported as success.
        /// </summary>
        private void btnClearUserAddedColumns_Click(object sender, RoutedEventArgs e)
        {
            XElement xmlDocument = new XElement("Columns",
                new XAttribute("MenuItemId", headerData.Report.MenuItemId));
            string outValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationSaveProcedure.ToString(), xmlDocument,
                TalleTor.LandevelEnums.TransType.ReportConfigurationClearUserAddedColumns.ToString());
            if (string.IsNullOrEmpty(outValue))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "User Added columns cleared successfully.");
            }
        }

        /// <summary>
        /// Saves the current layout as a new menu item. A report must be chosen. The dialog asks
        /// for a name and group-by and condition settings, and a name already used by a type 3 or 9
        /// menu item is refused. Next, a menu id is generated and the menu item is saved; a
        /// non-empty result is parsed as the new item's id, under which the configuration is saved.
        /// On success the grid and formula panels are cleared. An empty name reopens the dialog by
        /// calling this handler again. Any exception is shown in full.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (headerData.Report.MenuItemId > 0)
                {
                    DevExpressReportConfigurationSaveAsWindowNewUC cWin = new DevExpressReportConfigurationSaveAsWindowNewUC(headerData.Report,bodyDataSource,keysList,valuesList,conditionsList);
                    cWin.cwin.ShowDialog();
                    if (cWin.cwin.OKClicked)
                    {
                        string menuName = cWin.txtName.Text;
                        
                        if (!string.IsNullOrEmpty(menuName))
                        {
                            var nameCheck = LoginUserSession._FusilMenuItemDataList.Where
                                                    (x => (x.MenuItemTypeId.Equals(3) ||
                                                        x.MenuItemTypeId.Equals(9)) &&
                                                        x.MenuItemName.Equals(menuName)).ToList();
                            if (nameCheck.Count > 0)
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Given Name Exists Please Select Another Name");
                            }
                            else
                            {
                                // The current report must be in the session menu list under type 3
                                // or 9, since the first match is used.
                                var curRep = LoginUserSession._FusilMenuItemDataList.Where(x => (x.MenuItemTypeId.Equals(3) ||
                            x.MenuItemTypeId.Equals(9)) && x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

                                
                                UserDefinedMenuItemGeneration();

                                XElement xmlDocument = new XElement("Report");
                                // A derived report passes its own base id on to the new item; a
                                // base report becomes the base of the new item.
                                if (curRep.BaseMenuItemId > 0)
                                    xmlDocument = GetXElementForSaveNewReportFromDerivedReport(curRep.BaseMenuItemId, curRep.MenuItemId, menuName, curRep.MenuItemParentId);
                                else
                                    xmlDocument = GetXElementForSaveNewReport(curRep.MenuItemId, menuName, curRep.MenuItemParentId);

                                if (xmlDocument != null)
                                {
                                    string outValue1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationSaveProcedure.ToString(), xmlDocument,
                      TalleTor.LandevelEnums.TransType.MenuItemNewGenerationSave.ToString());
                                    
                                    if (!string.IsNullOrEmpty(outValue1))
                                    {
                                        // The dialog's coded condition and condition text go into
                                        // entry 0. GetConditionsDataXEle then writes them in the
                                        // single-entry layout when the list holds one entry.
                                        cWin._conditionsDataSource[0].Value = cWin.conditionCoding;
                                        cWin._conditionsDataSource[0].BindingMember = cWin.txtCondition.Text;
                                        // Convert.ToInt32 throws if the result is not a whole
                                        // number; the catch below shows that.
                                        int userApplicationMenuItemId = Convert.ToInt32(outValue1);
                                        XElement configXEle = GetXElementForNewReportGeneration(userApplicationMenuItemId, cWin.keysList, cWin.valuesList, cWin._conditionsDataSource);
                                        if (configXEle != null)
                                        {
                                            string outValue2 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpConfigurationSaveProcedure.ToString(),
                                                configXEle, TalleTor.LandevelEnums.TransType.ReportConfigurationSaveForExisting.ToString());
                                            if (string.IsNullOrEmpty(outValue2))
                                            {
                                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Configuration saved successfully.");
                                                bodyDataSource.Clear();
                                                spFormulaAdd.Visibility = Visibility.Collapsed;
                                                txtFormulaAdd.Text = string.Empty;
                                                txtFormulaCaptionAdd.Text = string.Empty;
                                                comboTypeAdd.SelectedIndex = 0;
                                                ClearExistingFormulaColumns();
                                                saveClicked = true;
                                            }
                                        }
                                    }
                                }
                            }


                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter Name.");
                            btnSaveAs_Click(sender, e);
                        }
                    }

                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Report.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.ToString());
            }
        }


        /// <summary>
        /// Only for derived reports. The dialog edits the current grid rows, keys, values and
        /// conditions, and on OK the coded condition and its text go into entry 0 of
        /// conditionsList, to be written on the next save.
        /// </summary>
        private void btnCondition_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (headerData.Report.BaseMenuItemId > 0)
                {
                    DevExpressReportConfigurationSaveAsWindowNewUC cWin = new DevExpressReportConfigurationSaveAsWindowNewUC(bodyDataSource, keysList, valuesList, conditionsList);
                    cWin.cwin.ShowDialog();
                    if (cWin.cwin.OKClicked)
                    {
                        conditionsList[0].Value = cWin.conditionCoding;
                        conditionsList[0].BindingMember = cWin.txtCondition.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Passes UMenuItemId through GetMaxMenuItemId and then CheckMenuItemIdExistOrNot; the
        /// result becomes the UserMenuItemId of the Save As menu XML.
        /// </summary>
        private void UserDefinedMenuItemGeneration()
        {
            UMenuItemId = ch.GetMaxMenuItemId(UMenuItemId);
            UMenuItemId = ch.CheckMenuItemIdExistOrNot(UMenuItemId);
        }

        /// <summary>
        /// Menu XML for a copy of a base report: its id fills BaseMenuItemId, TransId and
        /// PositionId, under the selected role and the report's parent menu.
        /// </summary>
        private XElement GetXElementForSaveNewReport(int positionId, string menuName, int menuItemParentId)
        {
            XElement xmlReportConfigurationVouchr = new XElement("Menu",
            new XElement("MenuData",
            new XAttribute("UserMenuItemId", UMenuItemId),
            new XAttribute("BaseMenuItemId", positionId),
            new XAttribute("TransId", positionId),
            new XAttribute("UserMenuItemName", menuName),
            new XAttribute("PositionId", positionId),
            new XAttribute("UserRoleId", headerData.UserRole.Id),
            new XAttribute("DefaultVoucherSeries", string.Empty),
            new XAttribute("MenuItemParentId", menuItemParentId)));
            return xmlReportConfigurationVouchr;
        }

        /// <summary>
        /// Menu XML for a copy of a derived report: BaseMenuItemId is the derived report's own
        /// base, while TransId and PositionId are the derived report's id.
        /// </summary>
        private XElement GetXElementForSaveNewReportFromDerivedReport(int baseMenuItemId, int positionId, string menuName, int menuItemParentId)
        {
            XElement xmlReportConfigurationVouchr = new XElement("Menu",
            new XElement("MenuData",
            new XAttribute("UserMenuItemId", UMenuItemId),
            new XAttribute("BaseMenuItemId", baseMenuItemId),
            new XAttribute("TransId", positionId),
            new XAttribute("UserMenuItemName", menuName),
            new XAttribute("PositionId", positionId),
            new XAttribute("UserRoleId", headerData.UserRole.Id),
            new XAttribute("DefaultVoucherSeries", string.Empty),
            new XAttribute("MenuItemParentId", menuItemParentId)));
            return xmlReportConfigurationVouchr;
        }

        #region Context Menu
        /// <summary>
        /// Replaces the current row's ColumnColor rules with the dialog's entries. Existing
        /// RowColor rules are kept only when the row's list held more than one element; with a
        /// single element the list ends up holding only the new ColumnColor entries.
        /// </summary>
        private void miColor_Click(object sender, RoutedEventArgs e)
        {
            if (dgConfiguration != null)
            {
                if (dgConfiguration.CurrentItem != null)
                {
                    DevExpReportConfigurationData data = dgConfiguration.CurrentItem as DevExpReportConfigurationData;
                    if (data != null)
                    {
                        ReportColumnsColorAssigningWindowUC cWin = new ReportColumnsColorAssigningWindowUC(data.ColorXElementList, data.ColumnName);
                        if (cWin._cwin.OKClicked)
                        {
                            List<XElement> tempList = new List<XElement>();
                            if (data.ColorXElementList.Count > 1)
                            {
                                foreach (XElement childset in data.ColorXElementList)
                                {
                                    if (childset.Name == "RowColor")
                                    {
                                        tempList.Add(childset);
                                    }
                                }
                            }
                            // Clear empties the old list object before it is replaced, so any
                            // other holder of that object, such as RowColorXElementList after a
                            // row colour edit, is emptied too.
                            data.ColorXElementList.Clear();
                            data.ColorXElementList = tempList;
                            foreach (ReportColumnsColorAssigningWindowData dt in cWin._bodyDataSource)
                            {
                                XElement xele = new XElement("ColumnColor");
                                xele.Add(new XAttribute("Operator", dt.Operator));
                                xele.Add(new XAttribute("Value1", dt.Value1));
                                xele.Add(new XAttribute("Value2", dt.Value2));
                                xele.Add(new XAttribute("Color", dt.Color));
                                data.ColorXElementList.Add(xele);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports a configuration file. The file must end in lower-case ".xml". DTDs are refused
        /// and no resolver is set, so the reader uses only the file's own content. The root's
        /// MenuItemId must equal the selected report's id, and then its StandardColumns are bound.
        /// A file without MenuItemId or StandardColumns changes nothing and shows no message.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = "xml";
            dlg.Filter = "xml files (*.xml)|*.xml";
            if (Convert.ToBoolean(dlg.ShowDialog()))
            {
                string extension = System.IO.Path.GetExtension(dlg.SafeFileName);
                if (!string.IsNullOrEmpty(dlg.FileName) && extension.Equals(".xml"))
                {
                    XElement xEle;
                    System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings
                    {
                        DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                        XmlResolver = null,
                        IgnoreWhitespace = true
                    };
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(dlg.FileName, readerSettings))
                    {
                        xEle = XElement.Load(reader);
                    }
                    if (xEle != null)
                    {
                        if (xEle.Attribute("MenuItemId") != null)
                        {
                            if (Convert.ToInt32(xEle.Attribute("MenuItemId").Value).Equals(headerData.Report.MenuItemId))
                            {
                                XElement stCols = xEle.Element("StandardColumns");
                                if (stCols != null)
                                {
                                    DynamicBindingReportDataGrid(stCols);
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Invalid Report Configuration.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the StandardColumns configuration to a new file named after the report by
        /// default, refusing a file that already exists. The XML comes from
        /// DynamicGetXElementForReportLayoutWithListDataSource, so exporting a derived report also
        /// rebuilds keysList and valuesList and hides unflagged rows, just as saving does.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "xml";
            dlg.FileName = headerData.Report.MenuItemName;
            dlg.Filter = "xml files (*.xml)|*.xml";
            if (Convert.ToBoolean(dlg.ShowDialog()))
            {
                string extension = System.IO.Path.GetExtension(dlg.SafeFileName);

                if (!string.IsNullOrEmpty(dlg.FileName) && extension.Equals(".xml"))
                {
                    if (!File.Exists(dlg.FileName))
                    {
                        XElement xele = new XElement("Report");
                        xele = DynamicGetXElementForReportLayoutWithListDataSource();
                        if (xele != null)
                        {
                            xele.Save(dlg.FileName);
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Report Configuration Exported Successfully.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "File Name already exists.");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current row's RowColor rules with the dialog's entries, each carrying its
        /// Member. The dialog is given the shared RowColorXElementList. Existing ColumnColor rules
        /// are kept only when the row's list held more than one element. RowColorXElementList then
        /// refers to this row's list object, so later changes to one show in the other.
        /// </summary>
        private void miRowColor_Click(object sender, RoutedEventArgs e)
        {
            if (dgConfiguration != null)
            {
                if (dgConfiguration.CurrentItem != null)
                {
                    DevExpReportConfigurationData data = dgConfiguration.CurrentItem as DevExpReportConfigurationData;
                    if (data != null)
                    {
                        ReportRowColorWindowUC cWin = new ReportRowColorWindowUC(RowColorXElementList, data.ColumnName);
                        if (cWin._cwin.OKClicked)
                        {
                            List<XElement> tempList = new List<XElement>();
                            if (data.ColorXElementList.Count > 1)
                            {
                                foreach (XElement childset in data.ColorXElementList)
                                {
                                    if (childset.Name == "ColumnColor")
                                    {
                                        tempList.Add(childset);
                                    }
                                }
                            }
                            data.ColorXElementList.Clear();
                            data.ColorXElementList = tempList;
                            foreach (ReportColumnsColorAssigningWindowData dt in cWin._bodyDataSource)
                            {
                                XElement xele = new XElement("RowColor");
                                xele.Add(new XAttribute("Member", dt.Member));
                                xele.Add(new XAttribute("Operator", dt.Operator));
                                xele.Add(new XAttribute("Value1", dt.Value1));
                                xele.Add(new XAttribute("Value2", dt.Value2));
                                xele.Add(new XAttribute("Color", dt.Color));
                                data.ColorXElementList.Add(xele);
                            }
                            RowColorXElementList = data.ColorXElementList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The button's name without its first three characters is the name of the grid column
        /// whose filter popup it toggles. "btndgtxtColumnName" opens the popup of
        /// "dgtxtColumnName".
        /// </summary>
        private void btndgtxtColumnName_Click(object sender, RoutedEventArgs e)
        {
            string str = (sender as Button).Name;
            if (dgConfiguration.FindName(str.Remove(0, 3)) is EntryDataGridTemplateColumn)
            {
                EntryDataGridTemplateColumn templateCol = dgConfiguration.FindName(str.Remove(0, 3)) as EntryDataGridTemplateColumn;
                if (templateCol.PopupOpen == false) templateCol.PopupOpen = true; else templateCol.PopupOpen = false;
            }
            else
            {
                EntryDataGridTextColumn textCol = dgConfiguration.FindName(str.Remove(0, 3)) as EntryDataGridTextColumn;
                if (textCol.PopupOpen == false) textCol.PopupOpen = true; else textCol.PopupOpen = false;
            }
        }

        /// <summary>
        /// The list's name without its first two characters names the column: "lvdgtxtColumnName"
        /// gives "dgtxtColumnName". Only the first character of the chosen item's text is kept as
        /// ButtonContent, which GetFilterCriteriaForHeader passes on as the filter criteria.
        /// </summary>
        private void lvdgtxtColumnName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string str = (sender as ListView).Name;

            if (dgConfiguration.FindName(str.Remove(0, 2)) is EntryDataGridTemplateColumn)
            {
                EntryDataGridTemplateColumn dgCol = dgConfiguration.FindName(str.Remove(0, 2)) as EntryDataGridTemplateColumn;
                string strValue = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
                dgCol.ButtonContent = strValue;
                dgCol.PopupOpen = false;
            }
            else
            {
                EntryDataGridTextColumn dgCol = dgConfiguration.FindName(str.Remove(0, 2)) as EntryDataGridTextColumn;
                string strValue = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
                dgCol.ButtonContent = strValue;
                dgCol.PopupOpen = false;
            }
        }

        /// <summary>
        /// Return applies the header filter typed in this box; other keys pass through.
        /// </summary>
        private void txtdgtxtColumnName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DoSearchForHeader(sender as TextBox);
            }
        }
        /// <summary>
        /// Active header filters, keyed by the filter text box's name, with the lower-cased text as
        /// the value.
        /// </summary>
        Dictionary<string, string> headerFilterDict = new Dictionary<string, string>();
        /// <summary>
        /// Updates one filter: non-empty text sets or replaces it, and empty text removes it. The
        /// grid is then bound to the filtered list instead of bodyDataSource, so rows added to
        /// bodyDataSource later do not show until the grid is rebound.
        /// </summary>
        private void DoSearchForHeader(TextBox textBox)
        {
            string trigger = textBox.Name;
            string value = textBox.Text.ToLower();

            if (! string.IsNullOrEmpty(value))
            {
                if (headerFilterDict.ContainsKey(trigger))
                {
                    headerFilterDict[trigger] = value;
                }
                else
                {
                    headerFilterDict.Add(trigger, value);
                }
            }
            else
            {
                headerFilterDict.Remove(trigger);
            }
            dgConfiguration.ItemsSource = GetFilterListForHeader();
        }

        List<string> checkedList = new List<string>();
        /// <summary>
        /// Starts from every row and applies each active filter in turn, so rows must pass all of
        /// them. The text box name decides the property: ColumnName, BindingMember or Caption.
        /// Other names are ignored. The criteria come from the column's filter button.
        /// </summary>
        private List<DevExpReportConfigurationData> GetFilterListForHeader()
        {
            List<DevExpReportConfigurationData> returnList = bodyDataSource.ToList<DevExpReportConfigurationData>();
            
            var filterHelper = new ReportFilterHelper();
            string criteria = string.Empty;
            if (headerFilterDict.Keys.Count > 0)
            {
                foreach (var key in headerFilterDict.Keys)
                {
                    var str = key.ToString();
                    switch (str)
                    {
                        case "txtdgtxtColumnName":
                            criteria = GetFilterCriteriaForHeader(str);
                            returnList = filterHelper.GetAdvancedStringFilterList(criteria, returnList, "ColumnName", headerFilterDict[key]).Cast<DevExpReportConfigurationData>().ToList();
                            break;

                        case "txtdgtxtBindingMember":
                            criteria = GetFilterCriteriaForHeader(str);
                            returnList = filterHelper.GetAdvancedStringFilterList(criteria, returnList, "BindingMember", headerFilterDict[key]).Cast<DevExpReportConfigurationData>().ToList();
                            break;
                        case "txtdgtxtCaption":
                            criteria = GetFilterCriteriaForHeader(str);
                            returnList = filterHelper.GetAdvancedStringFilterList(criteria, returnList, "Caption", headerFilterDict[key]).Cast<DevExpReportConfigurationData>().ToList();
                            break;
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Drops the first three characters to find the column, so "txtdgtxtCaption" gives
        /// "dgtxtCaption", and returns that column's ButtonContent. "C" is returned when no such
        /// column is found.
        /// </summary>
        private string GetFilterCriteriaForHeader(string searchString)
        {
            string criteria = "C";
            if (dgConfiguration.FindName(searchString.Remove(0, 3)) is EntryDataGridTemplateColumn)
                criteria = (dgConfiguration.FindName(searchString.Remove(0, 3)) as EntryDataGridTemplateColumn).ButtonContent;
            else if (dgConfiguration.FindName(searchString.Remove(0, 3)) is EntryDataGridTextColumn)
                criteria = (dgConfiguration.FindName(searchString.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
            return criteria;
        }
        #endregion
        #endregion
    }
}
