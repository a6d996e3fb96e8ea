/*
 * Provides a WPF control in which a report and a user role are picked, the report's columns are
 * loaded into an editable grid, and the resulting column settings are written as XML and passed to
 * the database. The header fields live in headerData, the data context of the header panel, while
 * the grid rows live in bodyDataSource; several methods replace bodyDataSource with a new
 * collection and then rebind dgConfiguration to it. Loading runs from btnGet_Click or
 * GettingConfigurationValuesOfSelectedDynamicReport into
 * DynamicReportBindingReportDataGridDefaultValues, which merges saved settings with the report's
 * full column list, while btnRestoreDefault_Click rebuilds the rows from the column list alone.
 * Saving runs ValidTransaction and then GetXElementForSave, which adds group-by keys and values,
 * conditions and per-column color rules. Header text boxes narrow the grid by column name, binding
 * member or caption, each using a criterion picked from a popup list.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
namespace GarlaRex.UserReports
{
    public partial class LandevelV2ReportConfigurationUC : UserControl
    {
        #region Variables And Declarations

        /// <summary>
        /// Data context of wpReportDetails. Its Report, UserRole, ApplyAll and EnableMsgBox values
        /// are read by HeaderValidation and written into the root attributes of the saved XML.
        /// </summary>
        public PrivoLia.ReportConfigurationHeaderData headerData;
        /// <summary>
        /// Report menu items offered by comboReport. AssignDefaultValues looks up its preset report
        /// in this list, so the list must be filled first, as the constructor does.
        /// </summary>
        public List<LandevelMenuItemData> headerReportsList;
        public List<CommonMstData> headerUserslist;

        /// <summary>
        /// Rows shown in the configuration grid. Several methods assign a new collection to this
        /// field, so the grid must be rebound after each assignment, and any code holding the
        /// previous collection no longer sees the grid's rows.
        /// </summary>
        public ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData> bodyDataSource;
        /// <summary>
        /// Holds the formula element and the key and value column lists that GetXElementForSave
        /// rebuilds on each save.
        /// </summary>
        ReportFeaturesData reportConfigData;
        ResourceDictionary MyStyle;
        List<String> strList;
        /// <summary>
        /// Added to the saved XML only when it is non-null and has child elements. The constructor
        /// starts it as null.
        /// </summary>
        XElement storedFormulaXEle;

        /// <summary>
        /// Becomes true after a save that returns an empty result. It is public so the hosting code
        /// can read it.
        /// </summary>
        public bool saveClicked = false;
        private int formulaColCount = 0;
        /// <summary>
        /// After an OK in the row color dialog, this refers to the same list object as the current
        /// row's colorsColumnXEle rather than to a copy.
        /// </summary>
        public List<XElement> RowColorXElementList = new List<XElement>();
        /// <summary>
        /// Serialized by GetConditionsDataXEle, and only when it holds at least one entry.
        /// </summary>
        ObservableCollection<ReportConfigConditionsData> conditionsList;
        private DataConnHelper dch;
        private ConfigurationHelper ch;
        private List<MstType> pivotTypesList;
        /// <summary>
        /// Maps a filter text box name to its lowercased search text. An entry exists only while
        /// that box holds non-empty text.
        /// </summary>
        Dictionary<string, string> headerFilterDict = new Dictionary<string, string>();
        #endregion Variables And Declarations

        #region [ Constructor ]
        /// <summary>
        /// The pivot type list is built before any rows exist because every pivot type lookup reads
        /// it. The grid is bound to the empty collection, and the Hide header menu is attached
        /// before the header combos receive their lists.
        /// </summary>
        public LandevelV2ReportConfigurationUC()
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            // GetPivotTypesList assigns the field itself as well as returning the list, so both
            // refer to the same list.
            pivotTypesList = GetPivotTypesList();
            headerData = new ReportConfigurationHeaderData();
            bodyDataSource = new ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData>();
            reportConfigData = new ReportFeaturesData();
            dgConfiguration.ItemsSource = bodyDataSource;
            DataGridCheckBoxColumnsContextMenuMechanism();
            // Binding the header panel to headerData lets the combo selections flow into Report
            // and UserRole, which validation and save read later.
            wpReportDetails.DataContext = headerData;
            headerReportsList = GetReportsList();
            headerUserslist = ch.GetUserRolesList();
            comboReport.ItemsSource = headerReportsList;
            comboUserRole.ItemsSource = headerUserslist;

            // Setting Source loads the resource dictionary, so the three style lookups below must
            // come after this assignment.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            dgConfiguration.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgConfiguration.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgConfiguration.Style = (Style)MyStyle["CustomDataGridStyle"];

            // Gives each row a one-based number in its row header.
            dgConfiguration.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgConfiguration_LoadingRow);

            strList = new List<string>();

            // Starts the formula element with an empty FormulaColumn root.
            reportConfigData.FormulaEle = new XElement("FormulaColumn");
            storedFormulaXEle = null;

            conditionsList = new ObservableCollection<ReportConfigConditionsData>();

            comboReport.SelectionChanged += comboReport_SelectionChanged;
            comboUserRole.SelectionChanged += comboUserRole_SelectionChanged;

            // The pivot type column takes its choices from the same list that the pivot lookups
            // search.
            dgtReportColumnsPivotType.ItemsSource = pivotTypesList;
        }

        /// <summary>
        /// Adds one MstType for each DXPivotType enum value, with Id set to the enum's integer
        /// value and the text taken from its description. An enum member whose value is 2 becomes
        /// an MstType with Id 2.
        /// </summary>
        private List<MstType> GetPivotTypesList()
        {
            pivotTypesList = new List<MstType>();
            foreach (DXPivotType pivotType in Enum.GetValues(typeof(DXPivotType)))
            {
                string description = LoginUserSession.GetEnumDescription(pivotType);
                pivotTypesList.Add(new MstType(Convert.ToInt32(pivotType), description));
            }
            return pivotTypesList;
        }

        /// <summary>
        /// Presets the header for a report chosen elsewhere and locks the report combo. The menu
        /// item id must match an entry in headerReportsList, since indexing the first match of an
        /// empty result throws.
        /// </summary>
        public void AssignDefaultValues(LandevelMenuItemData fmData)
        {
            headerData.Report = headerReportsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            headerData.Module = headerData.Report.Module;
            headerData.EnableMsgBox = headerData.EnableMsgBox;
            // The role is chosen by ListHelper from the loaded user role list.
            headerData.UserRole = new ListHelper().GetUserRoleData(headerUserslist);
            // A disabled report combo also makes btnSave_Click keep the grid rows after a
            // successful save.
            comboReport.IsEnabled = false;
            btnClear.Visibility = Visibility.Collapsed;
        }

        private void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the Keys and Values columns only for reports whose BaseMenuItemId is greater than
        /// zero, and collapses them otherwise.
        /// </summary>
        private void comboReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int mId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                mId = headerData.Report.BaseMenuItemId;
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
            }
            else
            {
                dgtcKeys.Visibility = Visibility.Collapsed;
                dgtcValues.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// GetIndex is zero-based, so the first row is labelled "1" and the tenth row "10".
        /// </summary>
        private void dgConfiguration_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Uses a TextBlock as the Hide column header instead of plain text so that a context menu
        /// with Check All and Uncheck All can be attached to it.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem miHideCheckAll = new MenuItem();
            miHideCheckAll.Header = "Check All";
            miHideCheckAll.Click += new RoutedEventHandler(
                miCofigurationHideCheckAll_Click);

            MenuItem miHideUncheckAll = new MenuItem();
            miHideUncheckAll.Header = "Uncheck All";
            miHideUncheckAll.Click += new RoutedEventHandler(
                miCofigurationHideUncheckAll_Click);

            // Create the ContextMenu to attach to the DataGridColumnHeader.
            ContextMenu headerMenu = new ContextMenu();
            headerMenu.Items.Add(miHideCheckAll);
            headerMenu.Items.Add(miHideUncheckAll);

            TextBlock Header = new TextBlock();
            Header.Text = "Hide";
            Header.ContextMenu = headerMenu;

            dgtxtIsHidden.Header = Header;
        }

        /// <summary>
        /// Sets IsHidden to 1 on every row that has 0, then copies the same row objects into a new
        /// collection and rebinds, so the grid reads each row again. With no rows it does nothing.
        /// </summary>
        private void miCofigurationHideCheckAll_Click(object sender,
            RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData> list =
                    new ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData>();

                foreach (TalleTor.DataModel.LandevelReportColumnsData reportData in bodyDataSource)
                {
                    if (reportData.IsHidden == 0)
                    {
                        reportData.IsHidden = 1;
                    }
                    list.Add(reportData);
                }

                // Clearing ItemsSource before assigning the new collection makes the grid drop its
                // current binding and rebuild all rows.
                dgConfiguration.ItemsSource = null;
                bodyDataSource = list;
                dgConfiguration.ItemsSource = bodyDataSource;
            }
        }

        /// <summary>
        /// Mirror of Check All: every row with IsHidden 1 is set to 0, and the rows are rebound
        /// through a new collection.
        /// </summary>
        private void miCofigurationHideUncheckAll_Click(object sender,
            RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData> list =
                   new ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData>();

                foreach (TalleTor.DataModel.LandevelReportColumnsData reportData in bodyDataSource)
                {
                    if (reportData.IsHidden == 1)
                    {
                        reportData.IsHidden = 0;
                    }
                    list.Add(reportData);
                }

                dgConfiguration.ItemsSource = null;
                bodyDataSource = list;
                dgConfiguration.ItemsSource = bodyDataSource;
            }
        }

        #endregion Constructor

        #region [ Button Click Events ]

        /// <summary>
        /// Keeps the session menu items whose type id equals the Report enum value or equals 9.
        /// Order follows the session list.
        /// </summary>
        public List<LandevelMenuItemData> GetReportsList()
        {
            List<LandevelMenuItemData> _tmpReportDataList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)LandevelEnums.MenuItemType.Report) ||
                                                    x.MenuItemTypeId.Equals(9)).ToList();
            return _tmpReportDataList;
        }

        /// <summary>
        /// Loads the grid only after a report and a user role pass HeaderValidation.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (HeaderValidation())
            {
                DynamicReportGetButtonConfiguredValuesBinding();
            }
        }

        /// <summary>
        /// Clears the current rows, fetches the report's column data by its MenuItemId, and merges
        /// it with any saved configuration.
        /// </summary>
        private void DynamicReportGetButtonConfiguredValuesBinding()
        {
            bodyDataSource.Clear();

            LandevelUserReportsHelper fdData = new LandevelUserReportsHelper();
            LandevelUserReportData reportData = fdData.GetDynamicUserReportData(headerData.Report.MenuItemId);

            DynamicReportBindingReportDataGridDefaultValues(reportData);
        }

        /// <summary>
        /// Rebuilds the rows from the report's own column list and ignores any saved configuration.
        /// The grid is cleared and unbound before validation, so a failed validation or missing
        /// column data leaves it empty.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            bodyDataSource.Clear();
            dgConfiguration.ItemsSource = null;
            if (HeaderValidation())
            {
                LandevelUserReportsHelper fdData = new LandevelUserReportsHelper();
                LandevelUserReportData reportData = fdData.GetDynamicUserReportData(headerData.Report.MenuItemId);
                if (reportData != null && reportData.reportColumnsList != null)
                {
                    // The collection holds the same column objects that the report data returned,
                    // so the pivot assignments below change those objects.
                    bodyDataSource = new ObservableCollection<LandevelReportColumnsData>(reportData.reportColumnsList);

                    for (int i = 0; i < bodyDataSource.Count; i++)
                    {
                        // Picks a default pivot type id from the column name using case-sensitive
                        // Equals. "Branch", "BranchId" and "Date" get id 0, "Product" and
                        // "ProductId" get id 1, "Qty" and "Gross" get id 3, and every other name,
                        // including "branch" in lower case, gets id 2.
                        if (bodyDataSource[i].ColumnName.Equals("Branch") || bodyDataSource[i].ColumnName.Equals("BranchId") ||
                            bodyDataSource[i].ColumnName.Equals("Date"))
                        {
                            bodyDataSource[i].PivotTypeCMD = GetDefaultPivotTypeById(0);
                        }
                        else if (bodyDataSource[i].ColumnName.Equals("Product") || bodyDataSource[i].ColumnName.Equals("ProductId"))
                        {
                            bodyDataSource[i].PivotTypeCMD = GetDefaultPivotTypeById(1);
                        }
                        else if (bodyDataSource[i].ColumnName.Equals("Qty") || bodyDataSource[i].ColumnName.Equals("Gross"))
                        {
                            bodyDataSource[i].PivotTypeCMD = GetDefaultPivotTypeById(3);
                        }
                        else
                        {
                            bodyDataSource[i].PivotTypeCMD = GetDefaultPivotTypeById(2);
                        }
                    }

                    dgConfiguration.ItemsSource = bodyDataSource;
                }
            }
        }

        /// <summary>
        /// Public entry for hosting code that already holds the report data. headerData.Report must
        /// be set first, because the merge looks up the report's menu item by its MenuItemId.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(LandevelUserReportData reportData)
        {
            bodyDataSource.Clear();
            DynamicReportBindingReportDataGridDefaultValues(reportData);
        }
        /// <summary>
        /// Returns the first pivot type with Id 2, or a new MstType when the list is null, empty or
        /// has no such entry.
        /// </summary>
        private MstType GetDefaultPivotType()
        {
            if (pivotTypesList != null && pivotTypesList.Count > 0)
            {
                List<MstType> mstType = pivotTypesList.Where(x => x.Id.Equals(2)).ToList();
                if (mstType != null && mstType.Count > 0)
                    return mstType[0];
            }
            return new MstType();
        }
        /// <summary>
        /// Returns the first pivot type whose Id matches, or a new MstType instead of null, so
        /// callers can read Id from the result without a null check.
        /// </summary>
        private MstType GetDefaultPivotTypeById(long id)
        {
            if (pivotTypesList != null && pivotTypesList.Count > 0)
            {
                List<MstType> mstType = pivotTypesList.Where(x => x.Id.Equals(id)).ToList();
                if (mstType != null && mstType.Count > 0)
                    return mstType[0];
            }
            return new MstType();
        }
        /// <summary>
        /// Builds the grid rows for the selected report. When a saved configuration exists, its
        /// columns come first in saved order, and report columns whose names are not in it are
        /// appended with their report settings. For example, saved A and B with report columns A, B
        /// and C give rows A, B and C, where C keeps its report pivot type. Without a saved
        /// configuration, every report column gets a default pivot type chosen by name.
        /// </summary>
        private void DynamicReportBindingReportDataGridDefaultValues(LandevelUserReportData reportData)
        {
            // The selected report must be present in the session menu list, since the first match
            // is indexed directly.
            LandevelMenuItemData _tmpReportParentData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
            if (_tmpReportParentData != null && _tmpReportParentData.BaseMenuItemId > 0)
            {
                // This method only makes the Keys and Values columns visible and never collapses
                // them.
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
            }

            LandevelUserReportsHelper fdData = new LandevelUserReportsHelper();
            ReportFeaturesData featuresData = fdData.GetConfigurationData(_tmpReportParentData);

            // The branch depends only on whether the configured list is null. A non-null empty
            // list still takes this branch, so every report column is then appended without the
            // name-based pivot defaults.
            if (featuresData.configColumnsList != null)
            {
                bodyDataSource.Clear();
                // EnableMsgBox is taken from the saved configuration, so the header reflects the
                // stored value.
                headerData.EnableMsgBox = featuresData.EnableMsgBox;
                bodyDataSource = new ObservableCollection<LandevelReportColumnsData>(featuresData.configColumnsList);
                for (int i = 0; i < bodyDataSource.Count; i++)
                {
                    // Swaps each saved pivot type for the entry with the same Id from
                    // pivotTypesList, so the row's value is an item of the same list the pivot
                    // type column offers. An Id not in the list gives a new MstType.
                    bodyDataSource[i].PivotTypeCMD = GetDefaultPivotTypeById(bodyDataSource[i].PivotTypeCMD.Id);
                }
                // Names are compared exactly, so a saved column whose name differs only in case
                // from a report column leaves that report column in the appended list.
                List<LandevelReportColumnsData> list = reportData.reportColumnsList.Where(x => !featuresData.configColumnsList.Select(y => y.ColumnName).Contains(x.ColumnName)).ToList();

                if (list != null && list.Count() > 0)
                {
                    foreach (LandevelReportColumnsData reportColData in list)
                    {
                        bodyDataSource.Add(reportColData);
                    }
                }
            }
            else
            {
                // These assignments change the objects inside reportData itself before they are
                // wrapped in the new collection.
                for (int i = 0; i < reportData.reportColumnsList.Count; i++)
                {
                    if (reportData.reportColumnsList[i].ColumnName.Equals("Branch") || reportData.reportColumnsList[i].ColumnName.Equals("BranchId") ||
                            reportData.reportColumnsList[i].ColumnName.Equals("Date"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(0);
                    }
                    else if (reportData.reportColumnsList[i].ColumnName.Equals("Product") || reportData.reportColumnsList[i].ColumnName.Equals("ProductId"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(1);
                    }
                    else if (reportData.reportColumnsList[i].ColumnName.Equals("Qty") || reportData.reportColumnsList[i].ColumnName.Equals("Gross"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(3);
                    }
                    else
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(2);
                    }
                    
                }
                bodyDataSource = new ObservableCollection<LandevelReportColumnsData>(reportData.reportColumnsList);
            }
            // Rebinding is needed in both branches because bodyDataSource was replaced by a new
            // collection.
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        /// <summary>
        /// Passes only when the header is valid and the grid has at least one row. Each failure
        /// shows one error dialog and returns false.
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
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Body Shold not be empty.");
                    cmb.ShowDialog();
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the report before the user role, so only the first missing field is reported. Its
        /// combo gets focus and the method returns false. An id of 0 or less counts as not
        /// selected.
        /// </summary>
        private bool HeaderValidation()
        {
            if (headerData.Report != null && headerData.Report.MenuItemId>0)
            {
                if (headerData.UserRole != null && headerData.UserRole.Id > 0)
                {
                    return true;
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please Select User Role.");
                    cmb.ShowDialog();
                    comboUserRole.Focus();
                }
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please Select Report.");
                cmb.ShowDialog();
                comboReport.Focus();
            }
            return false;
        }

        /// <summary>
        /// Sends the built XML together with the stored procedure name and the Save transaction
        /// type. Nothing is sent when validation fails.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                XElement reportColumnsXEle = new XElement("Report");
                reportColumnsXEle = GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.ReportConfiguration_Transactions.ToString(),
                                                    reportColumnsXEle,
                                                    TransType.Save.ToString());
                // An empty or null result from the stored procedure is treated as success. Any
                // other text means the save did not complete, and that text is shown.
                if (string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(MessageType.Error, "Configuration saved successfully.").ShowDialog();
                    // When the report combo is enabled, the grid is emptied after saving. When it
                    // was locked by AssignDefaultValues, the rows stay for further edits.
                    if (comboReport.IsEnabled)
                    {
                        dgConfiguration.ItemsSource = null;
                        bodyDataSource = new ObservableCollection<TalleTor.DataModel.LandevelReportColumnsData>();
                    }
                    saveClicked = true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, result).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Produces a ReportConfiguration root with MenuItemId, UserRoleId, ApplyAll and
        /// EnableMsgBox attributes, then a StandardColumns element with one Column per grid row in
        /// grid order, then the GroupByData, Conditions and formula elements when each has content.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement fRootEle = new XElement("ReportConfiguration",
                                    new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                    new XAttribute("UserRoleId", headerData.UserRole.Id),
                                    new XAttribute("ApplyAll", headerData.ApplyAll),
                                    new XAttribute("EnableMsgBox", headerData.EnableMsgBox));
            XElement columnsListXEle = new XElement("StandardColumns");
            int count = 0;
            reportConfigData.keysList = new List<string>();
            reportConfigData.valuesList = new List<string>();
            foreach (TalleTor.DataModel.LandevelReportColumnsData fRepoConfigCols in bodyDataSource)
            {
                // The same menu item lookup runs for every row, and it needs the selected report
                // to be in the session list.
                LandevelMenuItemData _tmpReportParentData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
                if (_tmpReportParentData != null && _tmpReportParentData.BaseMenuItemId > 0)
                {
                    // The key and value lists are rebuilt from every row of the grid on each pass
                    // of this loop. They are not updated for reports without a
                    // BaseMenuItemId, so GetGroupByColXEle at the end gets the empty lists
                    // set before the loop.
                    reportConfigData.keysList = GetKeysList(bodyDataSource);
                    reportConfigData.valuesList = GetValuesList(bodyDataSource);
                    List<string> tmpKVList = new List<string>();
                    tmpKVList.AddRange(reportConfigData.keysList);
                    tmpKVList.AddRange(reportConfigData.valuesList);
                    if (tmpKVList.Count > 0)
                    {
                        // For reports with a base menu item, once any row is marked as a key or a
                        // value, every row whose name is in neither list is set hidden. Keys
                        // {Branch} and values {Qty} make a Product row IsHidden 1. The change is
                        // made on the grid row itself, so it remains after saving.
                        if (!tmpKVList.Contains(fRepoConfigCols.ColumnName))
                        {
                            fRepoConfigCols.IsHidden = 1;
                        }
                        if (tmpKVList.Contains(fRepoConfigCols.ColumnName) && fRepoConfigCols.IsHidden == 1)
                        {
                            if (fRepoConfigCols.IsHidden == 0)
                                fRepoConfigCols.IsHidden = 0;
                        }
                    }
                }

                if (count < bodyDataSource.Count)
                {
                    // RNo is the zero-based position of the row in the grid, so the first row has
                    // RNo 0. Boolean-like flags and Width pass through Convert.ToInt32, and
                    // PivotType needs a non-null PivotTypeCMD on every row.
                    XElement columnXEle = new XElement("Column",
                                                    new XAttribute("RNo", count),
                                                    new XAttribute("Binding", fRepoConfigCols.ColumnName),
                                                    new XAttribute("ColumnName", fRepoConfigCols.ColumnName),
                                                    new XAttribute("Caption", fRepoConfigCols.Caption),
                                                    new XAttribute("DataType", fRepoConfigCols.DataType),
                                                    new XAttribute("Width", Convert.ToInt32(fRepoConfigCols.Width)),
                                                    new XAttribute("IsHidden", Convert.ToInt32(fRepoConfigCols.IsHidden)),
                                                    new XAttribute("Total", Convert.ToInt32(fRepoConfigCols.Total)),
                                                    new XAttribute("TypeId", fRepoConfigCols.TypeId),
                                                    new XAttribute("GroupSum", Convert.ToInt32(fRepoConfigCols.GroupSum)),
                                                    new XAttribute("GroupCount", Convert.ToInt32(fRepoConfigCols.GroupCount)),
                                                    new XAttribute("TotalSum", Convert.ToInt32(fRepoConfigCols.TotalSum)),
                                                    new XAttribute("TotalCount", Convert.ToInt32(fRepoConfigCols.TotalCount)),
                                                    new XAttribute("PivotType", fRepoConfigCols.PivotTypeCMD.Id),
                                                    new XAttribute("DynamicObject", 0)
                                                    );
                    // Adds each ColumnColor and RowColor element of the row as a child of its
                    // Column. LINQ to XML copies an element that already has a parent, so the
                    // row's own list stays unchanged.
                    columnXEle.Add(fRepoConfigCols.colorsColumnXEle);
                    columnsListXEle.Add(columnXEle);
                    count++;
                }
            }

            // An empty grid leaves out the StandardColumns element rather than writing an empty
            // one.
            if (columnsListXEle.HasElements)
            {
                fRootEle.Add(columnsListXEle);
            }

            // The keys and values lists here are either the empty lists set before the loop or the
            // lists built from the grid rows inside it.
            fRootEle = GetGroupByColXEle(reportConfigData.keysList, reportConfigData.valuesList, fRootEle);

            if (conditionsList.Count>0)
            {
                fRootEle = GetConditionsDataXEle(conditionsList, fRootEle);
            }

            if (storedFormulaXEle!=null && storedFormulaXEle.HasElements)
                fRootEle.Add(storedFormulaXEle);
            return fRootEle;
        }

        /// <summary>
        /// With two or more entries, every entry except the last is written as a ConditionsData
        /// element with a one-based RNo, so three entries give RNo 1 and 2. With exactly one entry,
        /// a NewConditionFormat element is written that takes ConditionFormula from Value and
        /// Condition from BindingMember, and only when both are non-empty. The list must hold at
        /// least one entry, because the single-entry branch reads index 0.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList,XElement dataXEle)
        {
            XElement condListEle = new XElement("Conditions");
            int condCount = 0;
            if (conditionsDataList.Count > 1)
            {
                foreach (ReportConfigConditionsData conditions in conditionsDataList)
                {
                    condCount++;
                    if (condCount < conditionsDataList.Count)
                    {
                        XElement condDataXEle = new XElement("ConditionsData",
                                                            new XAttribute("RNo", condCount),
                                                            new XAttribute("BindingMember", conditions.BindingMember),
                                                            new XAttribute("Criteria", conditions.Criteria),
                                                            new XAttribute("Value", conditions.Value)
                            );
                        condListEle.Add(condDataXEle);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(conditionsDataList[0].Value) && !string.IsNullOrEmpty(conditionsDataList[0].BindingMember))
                {
                    XElement condDataXEle = new XElement("ConditionsData",
                                                         new XAttribute("NewConditionFormat", "True"),
                                                         new XAttribute("ConditionFormula", conditionsDataList[0].Value),
                                                         new XAttribute("Condition", conditionsDataList[0].BindingMember)
                                                        );
                    condListEle.Add(condDataXEle);
                }
            }

            // The Conditions element is added only when at least one ConditionsData was produced.
            if (condListEle.HasElements)
            {
                dataXEle.Add(condListEle);
            }

            return dataXEle;
        }

        /// <summary>
        /// Writes GroupByKeys with one GroupByKeysData per key column and GroupByValues with one
        /// GroupByValuesData per value column, leaving out any part whose list is null or empty.
        /// Keys {Branch} and no values give GroupByData holding only GroupByKeys. When both lists
        /// are empty, no GroupByData is added.
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {
            XElement groupDataListEle = new XElement("GroupByData");
            if (groupColList != null && groupColList.Count > 0)
            {
                XElement KeyListEle = new XElement("GroupByKeys");
                foreach (string col in groupColList)
                {
                    XElement groupColXEle = new XElement("GroupByKeysData", new XAttribute("ColumnName", col));
                    KeyListEle.Add(groupColXEle);
                }
                groupDataListEle.Add(KeyListEle);
            }

            if (numericColList != null && numericColList.Count > 0)
            {
                XElement valuesListEle = new XElement("GroupByValues");
                foreach (string col in numericColList)
                {
                    XElement numerixColXEle = new XElement("GroupByValuesData", new XAttribute("ColumnName", col));
                    valuesListEle.Add(numerixColXEle);
                }
                groupDataListEle.Add(valuesListEle);
            }

            if (groupDataListEle.HasElements)
            {
                dataXEle.Add(groupDataListEle);
            }

            return dataXEle;
        }

        /// <summary>
        /// Returns the names of rows whose Keys flag is set, in grid order.
        /// </summary>
        private List<string> GetKeysList(ObservableCollection<LandevelReportColumnsData> list)
        {
            List<string> _keyList = new List<string>();
            foreach (LandevelReportColumnsData column in list)
            {
                if (column.Keys)
                {
                    _keyList.Add(column.ColumnName);
                }
            }
            return _keyList;
        }

        /// <summary>
        /// Returns the names of rows whose Values flag is set, in grid order.
        /// </summary>
        private List<string> GetValuesList(ObservableCollection<LandevelReportColumnsData> list)
        {
            List<string> _valList = new List<string>();
            foreach (LandevelReportColumnsData column in list)
            {
                if (column.Values)
                {
                    _valList.Add(column.ColumnName);
                }
            }
            return _valList;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Edits the column color rules of the current grid row. Nothing changes unless the dialog
        /// reports OKClicked. On OK, existing RowColor entries are kept first and every ColumnColor
        /// entry is replaced by the dialog rows, so [RowColor r1, ColumnColor c1] with two dialog
        /// rows becomes r1 followed by two new ColumnColor entries.
        /// </summary>
        private void miColor_Click(object sender, RoutedEventArgs e)
        {
            if (dgConfiguration != null && dgConfiguration.CurrentItem != null)
            {
                LandevelReportColumnsData reportColumnsData = dgConfiguration.CurrentItem as LandevelReportColumnsData;

                if (reportColumnsData != null)
                {
                    ReportColumnsColorAssigningWindowUC _cWin = new ReportColumnsColorAssigningWindowUC(reportColumnsData.colorsColumnXEle,
                        reportColumnsData.ColumnName);

                    if (_cWin._cwin.OKClicked)
                    {
                        List<XElement> tmpList = new List<XElement>();
                        // When the list holds any entry, the RowColor entries are
                        // carried over. All ColumnColor entries are then rebuilt from the dialog
                        // rows.
                        if (reportColumnsData.colorsColumnXEle.Count > 0)
                        {
                            foreach (XElement xEle in reportColumnsData.colorsColumnXEle)
                            {
                                if (xEle.Name == "RowColor")
                                {
                                    tmpList.Add(xEle);
                                }
                            }
                        }
                        // Clearing empties the old list object before the new list replaces it, so
                        // any other reference to the old list, such as RowColorXElementList, then
                        // sees an empty list.
                        reportColumnsData.colorsColumnXEle.Clear();

                        reportColumnsData.colorsColumnXEle = tmpList;

                        foreach (ReportColumnsColorAssigningWindowData data in _cWin._bodyDataSource)
                        {
                            // Each dialog row becomes one ColumnColor element with Operator,
                            // Value1, Value2 and Color attributes.
                            XElement set = new XElement("ColumnColor");
                            set.Add(new XAttribute("Operator", data.Operator));
                            set.Add(new XAttribute("Value1", data.Value1));
                            set.Add(new XAttribute("Value2", data.Value2));
                            set.Add(new XAttribute("Color", data.Color));

                            reportColumnsData.colorsColumnXEle.Add(set);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of miColor_Click for row colors: existing ColumnColor entries are kept and every
        /// RowColor entry is rebuilt from the dialog rows, each with an extra Member attribute.
        /// </summary>
        private void miRowColor_Click(object sender, RoutedEventArgs e)
        {
            if (dgConfiguration != null && dgConfiguration.CurrentItem != null)
            {
                LandevelReportColumnsData reportColumnsData = dgConfiguration.CurrentItem as LandevelReportColumnsData;

                if (reportColumnsData != null)
                {
                    ReportRowColorWindowUC _cWin = new ReportRowColorWindowUC(reportColumnsData.colorsColumnXEle,
                        reportColumnsData.ColumnName);

                    if (_cWin._cwin.OKClicked)
                    {
                        List<XElement> tmpList = new List<XElement>();
                        if (reportColumnsData.colorsColumnXEle.Count > 0)
                        {
                            foreach (XElement xEle in reportColumnsData.colorsColumnXEle)
                            {
                                if (xEle.Name == "ColumnColor")
                                {
                                    tmpList.Add(xEle);
                                }
                            }
                        }
                        reportColumnsData.colorsColumnXEle.Clear();

                        reportColumnsData.colorsColumnXEle = tmpList;

                        foreach (ReportColumnsColorAssigningWindowData data in _cWin._bodyDataSource)
                        {
                            XElement set = new XElement("RowColor");
                            set.Add(new XAttribute("Member", data.Member));
                            set.Add(new XAttribute("Operator", data.Operator));
                            set.Add(new XAttribute("Value1", data.Value1));
                            set.Add(new XAttribute("Value2", data.Value2));
                            set.Add(new XAttribute("Color", data.Color));

                            reportColumnsData.colorsColumnXEle.Add(set);
                        }
                        // RowColorXElementList now shares the current row's list, so later edits
                        // to that row's colors also show through it.
                        RowColorXElementList = reportColumnsData.colorsColumnXEle;
                    }
                }
            }
        }

        #endregion [ Button Click Events ]

        #region [ Other Events ]
        /// <summary>
        /// Toggles the criterion popup of a header column. Dropping the first three characters of
        /// the button name gives the column name, so "btndgtxtColumnName" opens or closes the popup
        /// of "dgtxtColumnName". A column that is not a template column is treated as a text
        /// column.
        /// </summary>
        private void btndgtxtColumnName_Click(object sender, RoutedEventArgs e)
        {
            var b = (sender as Button);
            string _tmpStr = b.Name;
            if (dgConfiguration.FindName(_tmpStr.Remove(0, 3)) is
               EntryDataGridTemplateColumn)
            {
                EntryDataGridTemplateColumn _tmpColumn = (dgConfiguration.FindName(_tmpStr.Remove(0, 3))) as EntryDataGridTemplateColumn;
                if (_tmpColumn.PopupOpen == false)
                    _tmpColumn.PopupOpen = true;
                else
                    _tmpColumn.PopupOpen = false;
            }
            else
            {
                EntryDataGridTextColumn _tmpTextColumn = (dgConfiguration.FindName(_tmpStr.Remove(0, 3))) as EntryDataGridTextColumn;
                if (_tmpTextColumn.PopupOpen == false)
                    _tmpTextColumn.PopupOpen = true;
                else
                    _tmpTextColumn.PopupOpen = false;
            }
        }
        /// <summary>
        /// Dropping the first two characters of the list name gives the column name, so
        /// "lvdgtxtColumnName" targets "dgtxtColumnName". The column's ButtonContent becomes the
        /// first character of the selected item's text, so an item reading "Abc" sets "A", and the
        /// popup closes.
        /// </summary>
        private void lvdgtxtColumnName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var lv = (sender as ListView);
            string _tmpStr = lv.Name;
            if (dgConfiguration.FindName(_tmpStr.Remove(0, 2)) is
                EntryDataGridTemplateColumn)
            {
                EntryDataGridTemplateColumn _tmpDGCol =
                    (dgConfiguration.FindName(_tmpStr.Remove(0, 2))) as EntryDataGridTemplateColumn;
                string _tmpAlphabet = ((lv.SelectedItem as ListViewItem).Content).ToString().Remove(1);
                _tmpDGCol.ButtonContent = _tmpAlphabet;
                _tmpDGCol.PopupOpen = false;
            }
            else
            {
                
                EntryDataGridTextColumn _tmpDGTextCol =
                    (dgConfiguration.FindName(_tmpStr.Remove(0, 2))) as EntryDataGridTextColumn;
                string _tmpAlphabet = ((lv.SelectedItem as ListViewItem).Content).ToString().Remove(1);
                _tmpDGTextCol.ButtonContent = _tmpAlphabet;
                _tmpDGTextCol.PopupOpen = false;
            }
        }
        /// <summary>
        /// The filter is applied only when Enter is pressed, not on each keystroke.
        /// </summary>
        private void txtdgtxtColumnName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                DoSearchForHeader(sender as TextBox);
            }
        }
        /// <summary>
        /// Stores the lowercased text under the text box name, or removes that entry when the text
        /// is empty, then rebinds the grid to a filtered list. The grid is then bound to that list
        /// rather than to bodyDataSource, though both hold the same row objects.
        /// </summary>
        private void DoSearchForHeader(TextBox textBox)
        {
            string name = textBox.Name;
            string searchString = textBox.Text.ToLower();

            if (!string.IsNullOrEmpty(searchString))
            {
                if (headerFilterDict.ContainsKey(name))
                {
                    headerFilterDict[name] = searchString;
                }
                else
                {
                    headerFilterDict.Add(name, searchString);
                }
            }
            else
            {
                headerFilterDict.Remove(name);
            }
            dgConfiguration.ItemsSource = GetFilterListForHeader();
        }
        /// <summary>
        /// Starts from all rows in bodyDataSource and applies each stored filter in turn, so
        /// filters combine and a row must pass all of them. Names other than the three handled text
        /// boxes are skipped. With no filters the full row list is returned.
        /// </summary>
        private List<LandevelReportColumnsData> GetFilterListForHeader()
        {
            List<LandevelReportColumnsData> tempList = bodyDataSource.ToList();
            ReportFilterHelper _tmpHelper = new ReportFilterHelper();
            string filterCriteria = string.Empty;

            if (headerFilterDict.Keys.Count > 0)
            {
                foreach (object key in headerFilterDict.Keys)
                {
                    string keyString = key.ToString();
                    switch (keyString)
                    {
                        case "txtdgtxtColumnName":
                            filterCriteria = GetFilterCriteriaForHeader(keyString);
                            tempList = _tmpHelper.GetAdvancedStringFilterList(filterCriteria, tempList, "ColumnName", headerFilterDict[keyString]).Cast<LandevelReportColumnsData>().ToList();
                            break;
                        case "txtdgtxtBindingMember":
                            filterCriteria = GetFilterCriteriaForHeader(keyString);
                            tempList = _tmpHelper.GetAdvancedStringFilterList(filterCriteria, tempList, "BindingMember", headerFilterDict[keyString]).Cast<LandevelReportColumnsData>().ToList();
                            break;
                        case "txtdgtxtCaption":
                            filterCriteria = GetFilterCriteriaForHeader(keyString);
                            tempList = _tmpHelper.GetAdvancedStringFilterList(filterCriteria, tempList, "Caption", headerFilterDict[keyString]).Cast<LandevelReportColumnsData>().ToList();
                            break;
                    }
                }
            }
            return tempList;
        }
        /// <summary>
        /// Dropping the first three characters of the text box name gives the column name, so
        /// "txtdgtxtCaption" reads the criterion of "dgtxtCaption". It returns that column's
        /// ButtonContent, or "C" when no matching column is found.
        /// </summary>
        private string GetFilterCriteriaForHeader(string searchString)
        {
            string result = "C";
            if (dgConfiguration.FindName(searchString.Remove(0, 3)) is EntryDataGridTemplateColumn)
                result = (dgConfiguration.FindName(searchString.Remove(0, 3)) as EntryDataGridTemplateColumn).ButtonContent;
            else if (dgConfiguration.FindName(searchString.Remove(0, 3)) is EntryDataGridTextColumn)
                result = (dgConfiguration.FindName(searchString.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
            return result;
        }
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnCondition_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion [ Other Events ]

    }
}
