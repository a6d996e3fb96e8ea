/*
 * Lets a user pick a window by tab name and a user role, lists that window's configurable header
 * labels and body columns in two grids, and saves the rows as XML through a stored procedure.
 * Loading builds a fresh instance of the window with GetUserControl and walks its visual tree.
 * Rows stored for the tab and role are shown, and body columns missing from them are appended from
 * the control. Restore Default reads only that fresh instance. Save numbers rows in grid order and
 * clears the form on success. The tab-name strings key the combo list, the control factory and
 * every reader and writer branch.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using System.Xml.Linq;
using ZendaVan.Configuration;
using ZendaVan.Settings;
using RalbeFen.AutoModule;
using RalbeFen.LandevelDynamicReports;
using RalbeFen.Helpers;
using RalbeFen.Tools;
using RalbeFen.Transactions;


namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for ConfigurationForCustomWindowsUC.xaml
    /// </summary>
    public partial class ConfigurationForCustomWindowsUC : UserControl
    {
        #region Declarations
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Used for every error, validation and success message box in this control.
        /// </summary>
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Style dictionary loaded once in the constructor. Both grids take their column-header,
        /// row-header and grid styles from it by key.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Selection state for the form. It is bound as DataContext of wpTransactionDetails, and
        /// its TabName and UserRole.Id are the keys sent with every load and save request.
        /// clearProcess resets both.
        /// </summary>
        public TransactionConfigurationHeaderData hData;
        /// <summary>
        /// Role list shown in comboUserRole. The constructor fills it from ch.GetUserRolesList.
        /// </summary>
        List<CommonMstData> UserRolesList = new List<CommonMstData>();
        /// <summary>
        /// Tab names shown in comboTabName. A window is built for a name only if GetUserControl has
        /// a case for it.
        /// </summary>
        List<string> TabItemsList = new List<string>();
        /// <summary>
        /// Header-label rows. The same instance stays bound to dgHeaderConfig for the control's
        /// lifetime. Loaders clear and refill it rather than replacing it, so the binding made in
        /// the constructor keeps working.
        /// </summary>
        ObservableCollection<TransactionConfigurationBodyData> screenConfigHeaderDataSource;
        /// <summary>
        /// Body-column rows. Unlike the header list, this field is replaced by a new collection in
        /// every Filling* method and in DynamicBindingReportDataGrid, and each of them rebinds
        /// dgBodyConfig. Read it through the field rather than keeping an earlier reference.
        /// </summary>
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        #endregion
        /// <summary>
        /// Styles the two grids, creates the helpers and the empty row collections, and gives hData
        /// a role and an empty tab before it becomes the DataContext. The SelectionChanged handlers
        /// are attached last, after both combo sources are set.
        /// </summary>
        public ConfigurationForCustomWindowsUC()
        {
            this.InitializeComponent();


            // Pack URI into the referenced LandevelResourcesLib assembly. The dictionary loads
            // when Source is set, and a key missing from it gives a null style in the lookups
            // below.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            dgHeaderConfig.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgHeaderConfig.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgHeaderConfig.Style = (Style)MyStyle["CustomDataGridStyle"];

            dgBodyConfig.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgBodyConfig.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgBodyConfig.Style = (Style)MyStyle["CustomDataGridStyle"];

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();

            hData = new TransactionConfigurationHeaderData();
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
            // Created here but bound to dgBodyConfig only by the loaders, and each of them sets
            // ItemsSource itself.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>();

            // For role id 1, id 1 and a fixed name are written onto the UserRole object hData
            // already holds. Any other id is looked up through lh, and the result replaces that
            // object.
            if (LoginUserSession._userRoleId == 1)
            {
                hData.UserRole.Id = 1;
                hData.UserRole.Name = "Administrator";
            }
            else
                hData.UserRole = lh.GetCommonMstData(LoginUserSession._userRoleId);

            // An empty tab name means no tab is selected. GetUserControl has no case for it, so a
            // load without a chosen tab works against a blank UserControl whose lookups find
            // nothing.
            string tabName = String.Empty;
            hData.TabName = tabName;

            // The role list comes from ch.GetUserRolesList, not from this class's private
            // GetUserRolesList.
            UserRolesList = ch.GetUserRolesList();

            TabItemsList = GetTabItemsList();

            comboUserRole.ItemsSource = UserRolesList;
            comboTabName.ItemsSource = TabItemsList;
            


            // Controls in wpTransactionDetails bind against hData, whose TabName and UserRole the
            // Get, Restore Default and Save handlers read.
            wpTransactionDetails.DataContext = hData;

            // Both handlers empty the grids, so rows loaded for one tab or role are never shown or
            // saved under another.
            comboUserRole.SelectionChanged += comboUserRole_SelectionChanged;
            comboTabName.SelectionChanged+=comboTabName_SelectionChanged;

        }

        /// <summary>
        /// Any tab change drops the loaded rows. Get or Restore Default must run again for the new
        /// tab.
        /// </summary>
        private void comboTabName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            screenConfigBodyDataSource.Clear();
            screenConfigHeaderDataSource.Clear();
        }

        /// <summary>
        /// Same reset as a tab change, so a save can't write rows loaded for an earlier role under
        /// the new UserRoleId.
        /// </summary>
        private void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            screenConfigBodyDataSource.Clear();
            screenConfigHeaderDataSource.Clear();
        }
        /// <summary>
        /// Fixed list of window names offered in comboTabName. Each string is matched by exact,
        /// case-sensitive comparison in GetUserControl and in the tab checks of the load, restore
        /// and save paths. Renaming one here means renaming it in all of those places.
        /// </summary>
        private List<string> GetTabItemsList()
        {
            List<string> TabList = new List<string>();
            TabList.Add("Payments");
            TabList.Add("Charges Deductions");
            TabList.Add("LoyalityPoints Redemption");
            TabList.Add("Bills Adjustments");
            TabList.Add("Vehicle Creation");
            TabList.Add("Footwear PurchaseVouchers SizeWise Window");
            TabList.Add("Manual Attendance");
            TabList.Add("Print Barcodes");
            TabList.Add("Search Panel");
            TabList.Add("Search Panel For Branch");
            TabList.Add("Negative Barcode Window");
            TabList.Add("Add Products to Body Window");
            TabList.Add("Import Customers");
            TabList.Add("Barcode Modification Window");
            TabList.Add("Duplicate Barcode Popup Window");
            TabList.Add("Duplicate Barcode Popup Window For Purchase");
            TabList.Add("OS or PV Modify Window");
            TabList.Add("OS or PV Modify By Style No Window");
            TabList.Add("Product Size Details of Garments");
            TabList.Add("SM Search Panel");
            TabList.Add("SM Duplicate Barcode Popup Window");
            TabList.Add("Available Barcode Popup Window");
            TabList.Add("Stock Search Report");
            TabList.Add("Accounting POS Exchange");
            TabList.Add("SM POS Tender Window");
            TabList.Add("SM Customer Creation Window");
            TabList.Add("SM Print Barcodes");
            TabList.Add("CSR");
            TabList.Add("Hold Transaction Details");
            TabList.Add("SM Hold Transaction Details");
            TabList.Add("Loyality Card Issues Window");
            TabList.Add("SM MRP And Rate Updation Window");
            TabList.Add("Barcode Wise Ageing Report");
            TabList.Add("Old Gold Details");
            TabList.Add("HSP Search Panel");
            TabList.Add("HSP Investigation Results");
            TabList.Add("HSP Medicines Modify Window");
            TabList.Add("M PRODUCT");
            TabList.Add("Jewellery Search Panel");
            TabList.Add("Product Rates and Attributies Of Garments");
            TabList.Add("HSP Medicines Exchange");
            TabList.Add("Retail POS Tender Window");
            TabList.Add("Buy Back");
            TabList.Add("Vehicle Chassis No");


            return TabList;
        }
        /// <summary>
        /// Builds a role list from the login session's master data: USER-type entries, excluding
        /// GroupId 1 and inactive ones, with an Administrators entry of id 1 at the front. It also
        /// sets comboUserRole's source itself.
        /// </summary>
        private List<CommonMstData> GetUserRolesList()
        {
            List<CommonMstData> UserRolesList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.USER)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            CommonMstData commonMstData = new CommonMstData(1, "Administrators");
            // Inserted at index 0 so the administrator entry is always first. Its id 1 matches the
            // id the constructor gives the administrator role.
            UserRolesList.Insert(0, commonMstData);
            comboUserRole.ItemsSource = UserRolesList;
            return UserRolesList;
        }
        /// <summary>
        /// Loads the configuration for hData's tab and role. The window control is built first
        /// because both outcomes need it: stored data is merged with its live fields, and without
        /// stored data its fields are the whole result. A role must be selected, because
        /// UserRole.Id is read directly when the request is built.
        /// </summary>
        private void GetDefaultConfiguraionData()
        {
            var userControl = GetUserControl(hData.TabName);

            // The request is a CustomWindowConfiguration element with no children, carrying only
            // the TabName and UserRoleId attributes. Save uses the same root shape.
            XElement xEleData = new XElement("CustomWindowConfiguration",
                                                new XAttribute("TabName", hData.TabName),
                                                new XAttribute("UserRoleId", hData.UserRole.Id)
                                            );
            // SELECT call. The result is read as an XML string whose Header and Body children hold
            // the stored rows.
            string returnStringData = dch.GetResultFromDataBase(SPName.pAtGetTransactionCustomWindowConfiguration.ToString(), xEleData, TransType.SELECT.ToString());
            // A null or empty result means nothing is stored for this tab and role, so defaults
            // come from the control. A non-empty string that isn't well-formed XML makes
            // XElement.Parse throw, and this method has no catch.
            if (!String.IsNullOrEmpty(returnStringData))
            {

                var dataXEle = XElement.Parse(returnStringData);
                // Picks a reader by tab name. The four search-panel tabs and the garments rates
                // tab use the reader that also loads Binding and DataType. SM Print Barcodes reads
                // only Header, and the two hold tabs read only Body. CSR matches body rows against
                // TextBoxes. Every other tab uses the plain reader.
                if (hData.TabName == "Search Panel")
                {

                    GetExistedConfigurationValuesForSearchPanel(dataXEle, userControl);
                }
                else if (hData.TabName == "Search Panel For Branch")
                {
                    GetExistedConfigurationValuesForSearchPanel(dataXEle, userControl);
                }
                else if (hData.TabName == "Jewellery Search Panel")
                {
                    GetExistedConfigurationValuesForSearchPanel(dataXEle, userControl);
                }

                else if (hData.TabName == "SM Search Panel")
                {
                    GetExistedConfigurationValuesForSearchPanel(dataXEle, userControl);
                }

                else if (hData.TabName == "SM Print Barcodes")
                {
                    GetExistedConfigurationValuesForSMPrintBarcodes(dataXEle, userControl);
                }

                else if (hData.TabName == "CSR")
                {
                    GetExistedConfigurationValuesForCSR(dataXEle, userControl);
                }

                else if (hData.TabName == "Hold Transaction Details")
                {
                    GetExistedConfigurationValuesForHoldTransactionDetails(dataXEle, userControl);
                }

                else if (hData.TabName == "SM Hold Transaction Details")
                {
                    GetExistedConfigurationValuesForHoldTransactionDetails(dataXEle, userControl);
                }


                else if (hData.TabName == "Product Rates and Attributies Of Garments")
                {
                    GetExistedConfigurationValuesForSearchPanel(dataXEle, userControl);
                }
                else
                {
                    GetExistedConfigurationValues(dataXEle, userControl);
                }
             
            }
            else
            {
                // Nothing is stored. Header rows come from the control's labels, and body rows
                // come from its grid columns, or for CSR from the TextBoxes of a
                // SalesRateModificationUC. These appenders don't clear the grids; btnGet_Click has
                // already emptied both.
                if (userControl != null)
                {
                    GetWindowHeaderFields(userControl);
                    if (hData.TabName == "CSR")
                        GetWindowBodyFieldsForCSR(userControl);
                    else
                        GetWindowBodyFields(userControl);
                }
            }
        }

        /// <summary>
        /// Header-only reader. When the root has children, only elements named Header are used.
        /// When it has none, the header defaults come from the control and no body rows are
        /// produced.
        /// </summary>
        private void GetExistedConfigurationValuesForSMPrintBarcodes(XElement dataXEle, UserControl uc)
        {
            if (dataXEle.HasElements)
            {
                foreach (var xData in dataXEle.Elements())
                {

                    if (xData.Name.ToString().Equals("Header"))
                    {
                        var customLabel = GetHeaderCustomLabelList(uc);
                        FillingHeaderValues(customLabel, xData);

                    }

                }
            }
            else
            {

                if (uc != null)
                {
                    GetWindowHeaderFields(uc);
                }
            }
        }

        /// <summary>
        /// Plain reader for most tabs. Each child named exactly Header or Body (case-sensitive) is
        /// handled, and other element names are skipped. If a name repeats, the later element wins,
        /// because the header list is cleared and the body collection replaced on each pass. A root
        /// with no children counts as nothing stored.
        /// </summary>
        private void GetExistedConfigurationValues(XElement dataXEle, UserControl uc)
        {
            if (dataXEle.HasElements)
            {
                foreach (var xData in dataXEle.Elements())
                {

                    if (xData.Name.ToString().Equals("Header"))
                    {
                        var customLabel = GetHeaderCustomLabelList(uc);
                        FillingHeaderValues(customLabel, xData);

                    }
                    else if (xData.Name.ToString().Equals("Body"))
                    {
                        var customColumns = GetBodyDataGridHeaderList(uc);
                        FillingBodyValues(customColumns, xData);

                    }
                }
            }
            else
            {

                // Fallback for an empty root: the control's header labels and grid columns,
                // appended to the grids btnGet_Click has just emptied.
                if (uc != null)
                {
                    GetWindowHeaderFields(uc);
                    GetWindowBodyFields(uc);
                }
            }
        }

        /// <summary>
        /// Same flow as GetExistedConfigurationValues, but body rows go through
        /// FillingBodyValuesForSearchPanel. Each stored BodyData must therefore also carry Binding
        /// and DataType.
        /// </summary>
        private void GetExistedConfigurationValuesForSearchPanel(XElement dataXEle, UserControl uc)
        {
            if (dataXEle.HasElements)
            {
                foreach (var xData in dataXEle.Elements())
                {

                    if (xData.Name.ToString().Equals("Header"))
                    {
                        var customLabel = GetHeaderCustomLabelList(uc);
                        FillingHeaderValues(customLabel, xData);

                    }
                    else if (xData.Name.ToString().Equals("Body"))
                    {
                        var customColumns = GetBodyDataGridHeaderList(uc);
                        FillingBodyValuesForSearchPanel(customColumns, xData);
                    }
                }
            }
            else
            {

                if (uc != null)
                {
                    GetWindowHeaderFields(uc);
                    GetWindowBodyFields(uc);
                }
            }
        }
        /// <summary>
        /// Body-only reader. A stored Header element is ignored, so the header grid stays empty
        /// when data exists. The empty-root fallback still loads both the header labels and the
        /// grid columns from the control.
        /// </summary>
        private void GetExistedConfigurationValuesForHoldTransactionDetails(XElement dataXEle, UserControl uc)
        {

            if (dataXEle.HasElements)
            {
                foreach (var xData in dataXEle.Elements())
                {
                    if (xData.Name.ToString().Equals("Body"))
                    {
                        var customColumns = GetBodyDataGridHeaderList(uc);
                        FillingBodyValuesForHoldTransactionDetails(customColumns, xData);
                    }
                }
            }
            else
            {
                if (uc != null)
                {
                    GetWindowHeaderFields(uc);
                    GetWindowBodyFields(uc);
                }
            }
        }

        /// <summary>
        /// CSR reader. Headers are read as usual, but body rows are matched against TextBoxes
        /// rather than DataGrid columns, and the fallback also uses the TextBox list.
        /// </summary>
        private void GetExistedConfigurationValuesForCSR(XElement dataXEle, UserControl uc)
        {
            if (dataXEle.HasElements)
            {
                foreach (var xData in dataXEle.Elements())
                {

                    if (xData.Name.ToString().Equals("Header"))
                    {
                        var customLabel = GetHeaderCustomLabelList(uc);
                        FillingHeaderValues(customLabel, xData);

                    }
                    else if (xData.Name.ToString().Equals("Body"))
                    {
                        // The TextBox list comes from a separately built SalesRateModificationUC,
                        // not from uc.
                        var customColumns = GetBodyDataGridHeaderListForCSR(uc);
                        FillingBodyValuesForCSR(customColumns, xData);
                    }
                }
            }
            else
            {

                if (uc != null)
                {
                    GetWindowHeaderFields(uc);
                    GetWindowBodyFieldsForCSR(uc);
                }
            }
        }

        /// <summary>
        /// Builds body rows from stored BodyData elements, then appends a default row for each
        /// configurable grid column whose Header matches no stored ColumnName. Example: stored Qty,
        /// Rate and grid columns Qty, Rate, Amount give rows Qty and Rate in stored order with
        /// stored values, then Amount with its grid width. Stored rows whose column no longer
        /// exists in the grid are kept.
        /// </summary>
        private void FillingBodyValues(List<DataGridColumn> labelsList, XElement bodyXEle)
        {
            try
            {
                ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();

                List<string> existingList = new List<string>();
                foreach (XElement xEle in bodyXEle.Elements())
                {
                    TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                    // Every attribute read here is required. A missing one makes .Value throw
                    // NullReferenceException, which the catch below reports as a message, leaving
                    // the body grid as it was before this call.
                    entryData.ColumnName = xEle.Attribute("ColumnName").Value;
                    entryData.Caption = xEle.Attribute("Caption").Value;
                    entryData.DesignWidth = Convert.ToInt32(xEle.Attribute("DesignWidth").Value);
                    entryData.Width = Convert.ToInt32(xEle.Attribute("Width").Value);
                    // IsHidden is stored as an integer string: "1" becomes 1 and then true, "0"
                    // becomes false. Any nonzero number also gives true, and non-numeric text
                    // throws FormatException.
                    entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                    dataSource.Add(entryData);

                    // Stored names are collected so the merge below can skip columns that are
                    // already configured.
                    existingList.Add(entryData.ColumnName);
                }

                // Header is typed object, so the check compares objects with the stored strings. A
                // column whose Header isn't a string with the same text counts as missing and is
                // appended.
                var labelsListList = labelsList.Where(colName => !existingList.Contains(colName.Header)).ToList();
                foreach (DataGridColumn dgColumn in labelsListList)
                {
                    if (dgColumn is EntryDataGridTextColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        // Width.Value is the numeric part of the DataGridLength regardless of its
                        // unit. Convert.ToInt32 rounds half to even: 120.5 gives 120 and 121.5
                        // gives 122. Appended rows leave Caption and IsHidden at the row type's
                        // defaults.
                        entryData.Width = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridTemplateColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridComboBoxColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                }


                // The new collection replaces the field and is rebound, so rows that were already
                // in the body grid are dropped rather than merged.
                screenConfigBodyDataSource = dataSource;
                dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Same as FillingBodyValues, except that each stored BodyData also needs Binding and
        /// DataType attributes, which fill BindingMember and ColumnType. Appended grid columns get
        /// no binding or type.
        /// </summary>
        private void FillingBodyValuesForSearchPanel(List<DataGridColumn> labelsList, XElement bodyXEle)
        {
            try
            {
                ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();

                List<string> existingList = new List<string>();
                foreach (XElement xEle in bodyXEle.Elements())
                {
                    TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                    entryData.ColumnName = xEle.Attribute("ColumnName").Value;
                    entryData.BindingMember = xEle.Attribute("Binding").Value;
                    entryData.ColumnType = xEle.Attribute("DataType").Value;
                    entryData.Caption = xEle.Attribute("Caption").Value;
                    entryData.DesignWidth = Convert.ToInt32(xEle.Attribute("DesignWidth").Value);
                    entryData.Width = Convert.ToInt32(xEle.Attribute("Width").Value);
                    entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                    dataSource.Add(entryData);
                    existingList.Add(entryData.ColumnName);
                }

                var labelsListList = labelsList.Where(colName => !existingList.Contains(colName.Header)).ToList();
                foreach (DataGridColumn dgColumn in labelsListList)
                {
                    if (dgColumn is EntryDataGridTextColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridTemplateColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridComboBoxColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                }
                screenConfigBodyDataSource = dataSource;
                dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Same steps and required attributes as FillingBodyValuesForSearchPanel, used for the two
        /// hold-transaction tabs.
        /// </summary>
        private void FillingBodyValuesForHoldTransactionDetails(List<DataGridColumn> labelsList, XElement bodyXEle)
        {
            try
            {
                ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();

                List<string> existingList = new List<string>();
                foreach (XElement xEle in bodyXEle.Elements())
                {
                    TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                    entryData.ColumnName = xEle.Attribute("ColumnName").Value;
                    entryData.BindingMember = xEle.Attribute("Binding").Value;
                    entryData.ColumnType = xEle.Attribute("DataType").Value;
                    entryData.Caption = xEle.Attribute("Caption").Value;
                    entryData.DesignWidth = Convert.ToInt32(xEle.Attribute("DesignWidth").Value);
                    entryData.Width = Convert.ToInt32(xEle.Attribute("Width").Value);
                    entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                    dataSource.Add(entryData);
                    existingList.Add(entryData.ColumnName);
                }

                var labelsListList = labelsList.Where(colName => !existingList.Contains(colName.Header)).ToList();
                foreach (DataGridColumn dgColumn in labelsListList)
                {
                    if (dgColumn is EntryDataGridTextColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridTemplateColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                    else if (dgColumn is EntryDataGridComboBoxColumn)
                    {
                        TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                        entryData.ColumnName = dgColumn.Header.ToString();
                        entryData.Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        entryData.DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgColumn).Width.Value);
                        dataSource.Add(entryData);
                    }
                }
                screenConfigBodyDataSource = dataSource;
                dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// CSR version of the merge. Defaults come from TextBoxes, which are matched to stored rows
        /// by Name instead of a column Header. Example: stored A, B and TextBoxes A, C keep rows A
        /// and B and append row C.
        /// </summary>
        private void FillingBodyValuesForCSR(List<TextBox> labelsList, XElement bodyXEle)
        {
            try
            {
                ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();

                List<string> existingList = new List<string>();
                foreach (XElement xEle in bodyXEle.Elements())
                {
                    TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                    entryData.ColumnName = xEle.Attribute("ColumnName").Value;
                    entryData.BindingMember = xEle.Attribute("Binding").Value;
                    entryData.ColumnType = xEle.Attribute("DataType").Value;
                    entryData.Caption = xEle.Attribute("Caption").Value;
                    entryData.DesignWidth = Convert.ToInt32(xEle.Attribute("DesignWidth").Value);
                    entryData.Width = Convert.ToInt32(xEle.Attribute("Width").Value);
                    entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                    dataSource.Add(entryData);
                    existingList.Add(entryData.ColumnName);
                }

                // Name is both the match key and the ColumnName of appended rows. Renaming a
                // TextBox in the CSR window therefore leaves its old stored row in place and adds
                // a new default row under the new name.
                var labelsListList = labelsList.Where(colName => !existingList.Contains(colName.Name)).ToList();
                foreach (TextBox dgColumn in labelsListList)
                {

                    TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                    entryData.ColumnName = dgColumn.Name;
                    // TextBox.Width is NaN unless set explicitly, and Convert.ToInt32 of NaN
                    // throws OverflowException. Here the catch reports it and leaves the body grid
                    // as it was.
                    entryData.Width = Convert.ToInt32(dgColumn.Width);
                    entryData.DesignWidth = Convert.ToInt32(dgColumn.Width);
                    dataSource.Add(entryData);

                }
                screenConfigBodyDataSource = dataSource;
                dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the header rows from stored HeaderData elements, in stored order. There is no
        /// try/catch, so a missing ColumnName, Caption or IsHidden attribute throws to the caller.
        /// </summary>
        private void FillingHeaderValues(List<CustomLabel> labelsList, XElement headerXEle)
        {
            // Cleared first, so a second Header element replaces the rows rather than extending
            // them.
            screenConfigHeaderDataSource.Clear();
            foreach (XElement xEle in headerXEle.Elements())
            {
                TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                entryData.ColumnName = xEle.Attribute("ColumnName").Value;
                // ParentName and ConfigTypeId are optional. When absent, they keep the row type's
                // defaults.
                if (xEle.Attribute("ParentName") != null)
                    entryData.ParentName = xEle.Attribute("ParentName").Value;
                entryData.Caption = xEle.Attribute("Caption").Value;
                entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                if (xEle.Attribute("ConfigTypeId") != null)
                    entryData.ConfigTypeId = Convert.ToInt32(xEle.Attribute("ConfigTypeId").Value);
                screenConfigHeaderDataSource.Add(entryData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
        /// <summary>
        /// Appends one header row per configurable label found by GetHeaderCustomLabelList, in
        /// traversal order. The label's Text becomes ColumnName and its element Name becomes
        /// ParentName; TypeId and ConfigTypeId are copied as they are. The list isn't cleared here,
        /// so callers clear it first.
        /// </summary>
        private void GetWindowHeaderFields(UserControl uc)
        {
            var headerCustomLabelList = GetHeaderCustomLabelList(uc);
            foreach (var xx in headerCustomLabelList)
            {
                TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                entryData.ColumnName = xx.Text;
                entryData.TypeId = xx.TypeId;
                entryData.ParentName = xx.Name.ToString();
                // Only Collapsed counts as hidden; a label with Visibility.Hidden is recorded as
                // visible. For ConfigTypeId 6 labels, the traversal has already copied the
                // container's visibility onto the label.
                if (xx.Visibility == Visibility.Collapsed)
                    entryData.IsHidden = true;
                else
                    entryData.IsHidden = false;
                entryData.ConfigTypeId = xx.ConfigTypeId;
                screenConfigHeaderDataSource.Add(entryData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
        /// <summary>
        /// Appends one body row per configurable grid column. Each row takes the column's Header,
        /// its Width (also used as DesignWidth) and whether it is Collapsed. Rows go into the
        /// current body collection, which isn't cleared here.
        /// </summary>
        private void GetWindowBodyFields(UserControl uc)
        {
            var getHeaderList = GetBodyDataGridHeaderList(uc);
            foreach (var dtGridCols in getHeaderList)
            {
                TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                // The three branches do the same thing. GetBodyDataGridHeaderList returns only
                // these three column types, so one branch always matches.
                if (dtGridCols is EntryDataGridTemplateColumn)
                {
                    entryData.ColumnName = dtGridCols.Header.ToString();
                    entryData.DesignWidth = Convert.ToInt32(dtGridCols.Width.Value);
                    entryData.Width = Convert.ToInt32(dtGridCols.Width.Value);
                    if (dtGridCols.Visibility == Visibility.Collapsed)
                    {
                        entryData.IsHidden = true;
                    }
                    else
                    {
                        entryData.IsHidden = false;
                    }
                }
                else if (dtGridCols is EntryDataGridTextColumn)
                {
                    entryData.ColumnName = dtGridCols.Header.ToString();
                    entryData.DesignWidth = Convert.ToInt32(dtGridCols.Width.Value);
                    entryData.Width = Convert.ToInt32(dtGridCols.Width.Value);
                    if (dtGridCols.Visibility == Visibility.Collapsed)
                    {
                        entryData.IsHidden = true;
                    }
                    else
                    {
                        entryData.IsHidden = false;
                    }
                }
                else if (dtGridCols is EntryDataGridComboBoxColumn)
                {
                    entryData.ColumnName = dtGridCols.Header.ToString();
                    entryData.DesignWidth = Convert.ToInt32(dtGridCols.Width.Value);
                    entryData.Width = Convert.ToInt32(dtGridCols.Width.Value);
                    if (dtGridCols.Visibility == Visibility.Collapsed)
                    {
                        entryData.IsHidden = true;
                    }
                    else
                    {
                        entryData.IsHidden = false;
                    }
                }

                screenConfigBodyDataSource.Add(entryData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
        /// <summary>
        /// Returns the configurable columns of the window's DataGrid named dgBody, in column order.
        /// Only EntryDataGridTemplateColumn, EntryDataGridTextColumn and
        /// EntryDataGridComboBoxColumn are considered, and any column whose ConfigTypeId is -1 is
        /// skipped. If there is no dgBody, or it isn't an EntryDataGrid, the list is empty.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(UserControl uc)
        {
            List<DataGridColumn> bodyDataGridColumnlist = new List<DataGridColumn>();
            var bodyDataGrid = uc.FindName("dgBody") as EntryDataGrid;
            if (bodyDataGrid != null)
            {
                foreach (var b in bodyDataGrid.Columns)
                {
                    if (b is EntryDataGridTemplateColumn)
                    {
                        // A ConfigTypeId of -1 keeps a column out of the configuration grid
                        // entirely. Such a column is never shown, merged or saved.
                        if (!((EntryDataGridTemplateColumn)b).ConfigTypeId.Equals(-1))
                        {
                            bodyDataGridColumnlist.Add(b);
                        }
                    }
                    else if (b is EntryDataGridTextColumn)
                    {
                        if (!((EntryDataGridTextColumn)b).ConfigTypeId.Equals(-1))
                        {
                            bodyDataGridColumnlist.Add(b);
                        }
                    }
                    else if (b is EntryDataGridComboBoxColumn)
                    {
                        if (!((EntryDataGridComboBoxColumn)b).ConfigTypeId.Equals(-1))
                        {
                            bodyDataGridColumnlist.Add(b);
                        }
                    }
                }

            }
            return bodyDataGridColumnlist;
        }
        /// <summary>
        /// CSR counterpart of GetWindowBodyFields: one row per TextBox, named by its Name, with its
        /// Width as both widths and Collapsed meaning hidden. An unset Width is NaN and makes
        /// Convert.ToInt32 throw OverflowException, which isn't caught here.
        /// </summary>
        private void GetWindowBodyFieldsForCSR(UserControl uc)
        {
            var getHeaderList = GetBodyDataGridHeaderListForCSR(uc);
            foreach (var dtGridCols in getHeaderList)
            {
                TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();


                entryData.ColumnName = dtGridCols.Name;
                entryData.DesignWidth = Convert.ToInt32(dtGridCols.Width);
                entryData.Width = Convert.ToInt32(dtGridCols.Width);
                if (dtGridCols.Visibility == Visibility.Collapsed)
                {
                    entryData.IsHidden = true;
                }
                else
                {
                    entryData.IsHidden = false;
                }


                screenConfigBodyDataSource.Add(entryData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
        /// <summary>
        /// Collects the first TextBox from each StackPanel directly inside wpBody of a newly built
        /// SalesRateModificationUC(0, 0, 0, 0). The window passed in doesn't affect the result.
        /// </summary>
        private List<TextBox> GetBodyDataGridHeaderListForCSR(UserControl uc)
        {
            List<TextBox> bodyDataGridColumnlist = new List<TextBox>();
            var customUC = new SalesRateModificationUC(0, 0, 0, 0);
            if (customUC != null)
            {
                var bodyWrapPanel = customUC.wpBody;
                if (bodyWrapPanel != null)
                {
                    // The foreach casts are unchecked. Every child of wpBody must be a StackPanel,
                    // and each StackPanel's first child must be a TextBox, or InvalidCastException
                    // is thrown. An empty StackPanel contributes nothing.
                    foreach (StackPanel sp in bodyWrapPanel.Children)
                    {
                        foreach (TextBox b in sp.Children)
                        {
                            bodyDataGridColumnlist.Add(b);
                            // Stops after the first child, so each StackPanel yields at most one
                            // TextBox.
                            break;
                        }
                    }

                }
            }
            return bodyDataGridColumnlist;
        }
        /// <summary>
        /// Entry point of the label traversal. Starting from the Grid named headerGrid, direct
        /// CustomGroupBox and CustomTabControl children are walked recursively, and configurable
        /// CustomLabels are added in visit order. Each call also sets RNoPosition on the labels it
        /// finds, and can change the visibility of ConfigTypeId 6 labels, so it mutates the control
        /// it reads.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelList(UserControl uc)
        {
            List<CustomLabel> labelList = new List<CustomLabel>();
            // If there is no headerGrid, as with the blank UserControl built for an unknown tab,
            // the list is empty.
            Grid headerGrid = uc.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                foreach (UIElement ui in headerGrid.Children)
                {
                    if (ui is CustomGroupBox)
                    {
                        IFUIElementIsGroupBox(ui, labelList);
                    }
                    else if (ui is CustomTabControl)
                    {
                        IFUIElementIsCustomTabControl(ui, labelList);
                    }
                }
            }
            return labelList;
        }
        /// <summary>
        /// Visits every tab item through Items and each item's Content, so unselected tabs are
        /// included. Content that is a CustomGroupBox, CustomGrid, CustomScrollViewer or WrapPanel
        /// is descended into; anything else is skipped. Returns the same list it was given.
        /// </summary>
        private List<CustomLabel> IFUIElementIsCustomTabControl(UIElement ui, List<CustomLabel> lblList)
        {
            CustomTabControl tabControl = ui as CustomTabControl;
            if (tabControl != null && tabControl.Items.Count > 0)
            {
                // The foreach casts each item to CustomTabItem, so any other item type throws
                // InvalidCastException.
                foreach (CustomTabItem tabItem in tabControl.Items)
                {
                    if (tabItem != null && tabItem.Content != null)
                    {
                        if (tabItem.Content is CustomGroupBox)
                        {
                            UIElement element = tabItem.Content as UIElement;
                            if (element != null)
                            {
                                IFUIElementIsGroupBox(element, lblList);
                            }
                        }

                        else if (tabItem.Content is CustomGrid)
                        {
                            // A CustomGrid inside a tab is scanned one level deep. Its
                            // CustomGroupBox children and nested CustomTabControls (recursively)
                            // are followed; other children, including direct WrapPanels, are not.
                            CustomGrid grd = tabItem.Content as CustomGrid;
                            if (grd != null)
                            {
                                foreach (UIElement ui1 in grd.Children)
                                {
                                    if (ui1 is CustomGroupBox)
                                    {
                                        IFUIElementIsGroupBox(ui1, lblList);
                                    }
                                    else if (ui1 is CustomTabControl)
                                    {
                                        IFUIElementIsCustomTabControl(ui1, lblList);
                                    }
                                }
                            }
                        }
                        else if (tabItem.Content is CustomScrollViewer)
                        {
                            UIElement element = tabItem.Content as UIElement;
                            if (element != null)
                            {
                                IFUIElementIsScrollViewer(element, lblList);
                            }
                        }
                        else if (tabItem.Content is WrapPanel)
                        {
                            UIElement element = tabItem.Content as UIElement;
                            if (element != null)
                            {
                                IFUIElementIsWrapPanel(element, lblList);
                            }
                        }
                    }
                }
            }
            return lblList;
        }
        /// <summary>
        /// Follows a CustomGroupBox into its Content when that is a CustomScrollViewer or a
        /// WrapPanel. Other content, such as a Grid, is not searched.
        /// </summary>
        private List<CustomLabel> IFUIElementIsGroupBox(UIElement ui, List<CustomLabel> lblList)
        {
            CustomGroupBox groupBox = ui as CustomGroupBox;
            if (groupBox != null && groupBox.Content != null)
            {

                if (groupBox.Content is CustomScrollViewer)
                {
                    UIElement element = groupBox.Content as UIElement;
                    if (element != null)
                    {
                        IFUIElementIsScrollViewer(element, lblList);
                    }
                }
                else if (groupBox.Content is WrapPanel)
                {
                    UIElement element = groupBox.Content as UIElement;
                    if (element != null)
                    {

                        IFUIElementIsWrapPanel(element, lblList);
                    }
                }
            }
            return lblList;
        }
        private List<CustomLabel> IFUIElementIsScrollViewer(UIElement ui, List<CustomLabel> lblList)
        {
            CustomScrollViewer scrollViewer = ui as CustomScrollViewer;
            if (scrollViewer != null && scrollViewer.Content != null)
            {
                // Only a WrapPanel directly inside the scroll viewer is searched. Any other
                // content yields no labels.
                UIElement element = scrollViewer.Content as WrapPanel;
                if (element != null)
                {
                    IFUIElementIsWrapPanel(element, lblList);
                }
            }
            return lblList;
        }
        /// <summary>
        /// Collects configurable CustomLabels from a WrapPanel's children. A StackPanel child gives
        /// labels from its nested StackPanels and then its own label. A WrapPanel child gives its
        /// StackPanels' labels, labels from WrapPanels two levels down, and nested
        /// CustomGroupBoxes. A CustomGroupBox child is searched recursively. Labels with
        /// IsConfigurable false are skipped.
        /// </summary>
        private List<CustomLabel> IFUIElementIsWrapPanel(UIElement ui, List<CustomLabel> lblList)
        {
            // The position counter is local to this call, so numbering restarts at 0 for every
            // WrapPanel visited, including ones reached through recursion. Example: two group
            // boxes with three labels each give positions 0, 1, 2 and 0, 1, 2, so RNoPosition is
            // only an order within one panel.
            int k = 0;
            WrapPanel wPanel = ui as WrapPanel;
            if (wPanel != null)
            {
                foreach (UIElement i in wPanel.Children)
                {
                    if (i is StackPanel)
                    {
                        StackPanel sp = i as StackPanel;

                        // Labels nested one StackPanel deeper are taken first, so they get lower
                        // positions than the StackPanel's own label.
                        foreach (var child in sp.Children)
                        {
                            if (child is StackPanel)
                            {
                                CustomLabel lb1 = DataGridHelper.GetVisualChild<CustomLabel>(child as StackPanel) as CustomLabel;
                                {
                                    if (lb1 != null && lb1.IsConfigurable)
                                    {
                                        lb1.RNoPosition = k++;
                                        lblList.Add(lb1);
                                    }
                                }
                            }
                        }

                        // The StackPanel's own label. It is numbered even if it was already added
                        // from a nested StackPanel. Such a label ends up with the later position
                        // but still appears once in the list.
                        CustomLabel lb = DataGridHelper.GetVisualChild<CustomLabel>(i as StackPanel) as CustomLabel;
                        {
                            if (lb != null && lb.IsConfigurable)
                            {
                                lb.RNoPosition = k++;
                                // Copying the StackPanel's Visibility onto the label lets
                                // GetWindowHeaderFields, which checks only the label's own
                                // Visibility, record a collapsed group as hidden.
                                if (lb.ConfigTypeId == 6)// 6 radio buttons
                                    lb.Visibility = i.Visibility;
                                // Prevents the same label being listed twice when the
                                // nested-StackPanel loop above has already added it.
                                if (!lblList.Contains(lb))
                                    lblList.Add(lb);
                            }
                        }
                    }
                    else if (i is WrapPanel)
                    {

                        // For a WrapPanel child: its own StackPanels give labels, nested
                        // WrapPanels are searched two levels down, and CustomGroupBoxes are
                        // recursed into.
                        foreach (UIElement c in (i as WrapPanel).Children)
                        {
                            if (c is StackPanel)
                            {
                                CustomLabel lb = DataGridHelper.GetVisualChild<CustomLabel>(c as StackPanel) as CustomLabel;
                                if (lb != null && lb.IsConfigurable)
                                {
                                    lb.RNoPosition = k++;
                                    lblList.Add(lb);
                                }
                            }
                            else if (c is WrapPanel)
                            {
                                // Only WrapPanels inside this WrapPanel are followed, and only
                                // their StackPanel children are read. StackPanels placed directly
                                // in it are not.
                                if ((c as WrapPanel).Children.Count > 0)
                                {
                                    foreach (var child in (c as WrapPanel).Children)
                                    {
                                        if (child is WrapPanel)
                                        {
                                            if ((child as WrapPanel).Children.Count > 0)
                                            {
                                                foreach (UIElement ui1 in (child as WrapPanel).Children)
                                                {
                                                    if (ui1 is StackPanel)
                                                    {
                                                        CustomLabel lb1 = DataGridHelper.GetVisualChild<CustomLabel>(ui1 as StackPanel) as CustomLabel;
                                                        if (lb1 != null && lb1.IsConfigurable)
                                                        {
                                                            lb1.RNoPosition = k++;
                                                            lblList.Add(lb1);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (c is GroupBox)
                            {
                                // A plain GroupBox is skipped. Only a CustomGroupBox is followed,
                                // and that recursion starts its own position counter at 0.
                                if (c is CustomGroupBox)
                                {
                                    IFUIElementIsGroupBox(c, lblList);
                                }
                            }
                        }
                    }
                    else if (i is GroupBox)
                    {
                        // Same rule for a GroupBox placed directly in the panel: only a
                        // CustomGroupBox is searched.
                        if (i is CustomGroupBox)
                        {
                            IFUIElementIsGroupBox(i, lblList);
                        }
                    }
                    
                }
            }
            return lblList;
        }

        /// <summary>
        /// Empties both grids before loading, because the default-field loaders append rather than
        /// replace.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            GetDefaultConfiguraionData();
        }
        /// <summary>
        /// Returns true only when hData has a Transaction with MenuItemId above 0 and a UserRole
        /// with Id above 0. Otherwise it shows a message and returns false, checking the
        /// transaction first. Only the missing-role case moves focus to comboUserRole.
        /// </summary>
        private bool HeaderValidation()
        {
            if (hData.Transaction != null && hData.Transaction.MenuItemId > 0)
            {
                if (hData.UserRole != null && hData.UserRole.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Authendication, "Please Select User Role.");
                    comboUserRole.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Authendication, "Please Select Transaction.");
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the grids from a fresh instance of the selected window, ignoring anything
        /// stored. Nothing is written until Save. Header rows always come from the control's
        /// labels; body rows depend on the tab.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)//ResetButton
        {
            screenConfigBodyDataSource.Clear();
            screenConfigHeaderDataSource.Clear();
            var userControl = GetUserControl(hData.TabName);
            if (userControl != null)
            {
                GetWindowHeaderFields(userControl);
                // Search-panel and hold tabs take their body from the control's own
                // StandardColumns XML. SM Print Barcodes and the garments rates tab get no body
                // rows. CSR uses the TextBox list, and all other tabs use the grid columns.
                if (hData.TabName == "Search Panel")
                {
                    DynamicReportDefaultValuesBinding(userControl);
                }
                else if (hData.TabName == "Jewellery Search Panel")
                {
                    DynamicReportDefaultValuesBindingforJewellerySearchpanel(userControl);
                }
                else if (hData.TabName == "Search Panel For Branch")
                {
                    DynamicReportDefaultValuesBindingForBranch(userControl);
                }

                else if (hData.TabName == "SM Search Panel")
                {
                    DynamicReportDefaultValuesBindingForSM(userControl);
                }
                else if (hData.TabName == "SM Print Barcodes")
                {
                }
                else if (hData.TabName == "CSR")
                {
                    GetWindowBodyFieldsForCSR(userControl);
                }
                else if (hData.TabName == "Hold Transaction Details")
                {
                    DynamicReportDefaultValuesBindingForHoldTransactionDetails(userControl);
                }
                else if (hData.TabName == "SM Hold Transaction Details")
                {
                    DynamicReportDefaultValuesBindingForSMHoldTransactionDetails(userControl);
                }

                else if (hData.TabName == "Product Rates and Attributies Of Garments")
                {

                }

                else
                {
                    GetWindowBodyFields(userControl);
                }
            }
        }
        /// <summary>
        /// Default body for Search Panel: asks the SearchPanelUC for its column XML and binds its
        /// StandardColumns element. The as-cast relies on GetUserControl having built a
        /// SearchPanelUC for this tab; any other type gives null, and the call on it throws
        /// NullReferenceException.
        /// </summary>
        private void DynamicReportDefaultValuesBinding(UserControl uc)
        {
            SearchPanelUC searchPanelUC = uc as SearchPanelUC;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                // Column XML without a StandardColumns child gives null here, and
                // DynamicBindingReportDataGrid then throws when it enumerates it.
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);

            }
        }
        /// <summary>
        /// Same steps for the jewellery search panel control.
        /// </summary>
        private void DynamicReportDefaultValuesBindingforJewellerySearchpanel(UserControl uc)
        {
            SearchPanelJewllary searchPanelUC = uc as SearchPanelJewllary;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);

            }
        }
        /// <summary>
        /// Same steps for the branch search panel control.
        /// </summary>
        private void DynamicReportDefaultValuesBindingForBranch(UserControl uc)
        {
            SearchPanelForBranchUC searchPanelUC = uc as SearchPanelForBranchUC;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);
            }
        }

        /// <summary>
        /// Same steps for the hold-transaction details control.
        /// </summary>
        private void DynamicReportDefaultValuesBindingForHoldTransactionDetails(UserControl uc)
        {
            HoldTransactionCancellationDetailsUC searchPanelUC = uc as HoldTransactionCancellationDetailsUC;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);
            }
        }

        /// <summary>
        /// Same steps for the SM hold-transaction details control.
        /// </summary>
        private void DynamicReportDefaultValuesBindingForSMHoldTransactionDetails(UserControl uc)
        {
            SMHoldTransactionCancellationDetailsUC searchPanelUC = uc as SMHoldTransactionCancellationDetailsUC;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);
            }
        }
        /// <summary>
        /// Same steps for the SM search panel control.
        /// </summary>
        private void DynamicReportDefaultValuesBindingForSM(UserControl uc)
        {
            SMSearchPanelUC searchPanelUC = uc as SMSearchPanelUC;
            var bodyListXEle = searchPanelUC.GetColumnXElementList();
            if (bodyListXEle != null)
            {
                XElement bxEle = bodyListXEle.Element("StandardColumns");
                DynamicBindingReportDataGrid(bxEle);
            }
        }
        /// <summary>
        /// Turns a StandardColumns element into body rows sorted by RNo. RNo, ColumnName, Caption,
        /// Width, Binding and IsHidden are required, with no catch: a missing one throws
        /// NullReferenceException and non-numeric text throws FormatException. TypeId and DataType
        /// are optional. DesignWidth is not set, so it keeps the row type's default.
        /// </summary>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            foreach (var xd in xx.Elements())
            {
                TransactionConfigurationBodyData entryData = new TransactionConfigurationBodyData();
                entryData.RNoPosition = Convert.ToInt32(xd.Attribute("RNo").Value);
                entryData.ColumnName = xd.Attribute("ColumnName").Value;
                // Caption is trimmed, so leading or trailing spaces in the control's captions
                // don't reach the grid or a later save.
                entryData.Caption = xd.Attribute("Caption").Value.Trim();
                entryData.Width = Convert.ToInt32(xd.Attribute("Width").Value);
                entryData.BindingMember = xd.Attribute("Binding").Value;
                entryData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xd.Attribute("IsHidden").Value));
                if (xd.Attribute("TypeId") != null)
                {
                    entryData.TypeId = Convert.ToInt32(xd.Attribute("TypeId").Value);
                }
                if (xd.Attribute("DataType") != null)
                {
                    entryData.ColumnType = xd.Attribute("DataType").Value;
                }
                dataSource.Add(entryData);
            }
            // Unbinding first and clearing the old collection before swapping in the sorted one
            // means no rows from a previous load remain in the grid or in the discarded
            // collection.
            dgBodyConfig.ItemsSource = null;
            screenConfigBodyDataSource.Clear();
            // OrderBy is stable. Example: RNo 3, 1, 2 becomes 1, 2, 3, and rows with equal RNo
            // keep their XML order.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(dataSource.OrderBy(x => x.RNoPosition));
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveProcess();
        }

        /// <summary>
        /// Writes the current grids for hData's tab and role with the UPDATE call. A null or empty
        /// result counts as success: a message is shown and the form is cleared. Any other result
        /// shows nothing and leaves the grids as they are.
        /// </summary>
        private void SaveProcess()
        {
            XElement bXEle = GetXElementForScreenConfigurationDataNew();
            string returnStringData = dch.GetResultFromDataBase(SPName.AtUpdateTransactionCustomWindowConfiguration.ToString(), bXEle, TransType.UPDATE.ToString());
            if (String.IsNullOrEmpty(returnStringData))
            {
                msh.MessageBox(MessageType.Authendication, "Configuration Saved Successfully.");

                clearProcess();
            }
        }

        /// <summary>
        /// Serialises both grids into a CustomWindowConfiguration element. RNo is renumbered from 1
        /// in grid order, so the saved order follows the on-screen order, not any RNoPosition
        /// loaded earlier. Example: three header rows get RNo 1, 2, 3, and the body count restarts
        /// at 1.
        /// </summary>
        private XElement GetXElementForScreenConfigurationDataNew()
        {
            XElement bXEle = new XElement("CustomWindowConfiguration", new XAttribute("TabName", hData.TabName), new XAttribute("UserRoleId", hData.UserRole.Id));

            int i = 0;
            XElement HeaderXEle = new XElement("Header");
            foreach (var x in screenConfigHeaderDataSource)
            {
                i = i + 1;
                    // XAttribute rejects a null value with ArgumentNullException, so ColumnName,
                    // ParentName and Caption must be non-null on every header row. IsHidden is
                    // written as 1 or 0, the form the readers parse back.
                    XElement hXData = new XElement("HeaderData",
                                                    new XAttribute("RNo", i),
                                                    new XAttribute("ColumnName", x.ColumnName),
                                                    new XAttribute("ParentName", x.ParentName),
                                                    new XAttribute("TypeId", x.TypeId),
                                                    new XAttribute("Caption", x.Caption),
                                                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden)),
                                                    new XAttribute("ConfigTypeId", x.ConfigTypeId)
                                                  );
                    HeaderXEle.Add(hXData);
            }
            // Header and Body are added only when they have rows. A save with both grids empty
            // sends just the root with its two attributes, which a later load treats as nothing
            // stored and answers with the control's defaults.
            if (HeaderXEle.HasElements)
            {
                bXEle.Add(HeaderXEle);
            }

            XElement BodyXEle = new XElement("Body");
            int j = 0;
            // For these tabs, each BodyData also carries Binding and DataType. Both must be
            // non-null on every row, or the XAttribute constructor throws.
            if (hData.TabName == "Search Panel" || hData.TabName == "SM Search Panel" || hData.TabName == "CSR" || hData.TabName == "Search Panel For Branch" || hData.TabName == "Hold Transaction Details" || hData.TabName == "SM Hold Transaction Details" || hData.TabName == "Jewellery Search Panel")
            {
                foreach (var x in screenConfigBodyDataSource)
                {
                    j = j + 1;
                    XElement xData = new XElement("BodyData",
                                                    new XAttribute("RNo", j),
                                                    new XAttribute("ColumnName", x.ColumnName),
                                                    new XAttribute("Binding", x.BindingMember),
                                                    new XAttribute("Caption", x.Caption),
                                                    new XAttribute("DataType", x.ColumnType),
                                                    new XAttribute("DesignWidth", Convert.ToInt32(x.DesignWidth)),
                                                    new XAttribute("Width", Convert.ToInt32(x.Width)),
                                                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden))
                                                );
                    BodyXEle.Add(xData);
                }
            }
            else
            {
                // All other tabs save the six-attribute form that FillingBodyValues reads.
                foreach (var x in screenConfigBodyDataSource)
                {
                    j = j + 1;
                    XElement xData = new XElement("BodyData",
                                                    new XAttribute("RNo", j),
                                                    new XAttribute("ColumnName", x.ColumnName),
                                                    new XAttribute("Caption", x.Caption),
                                                    new XAttribute("DesignWidth", Convert.ToInt32(x.DesignWidth)),
                                                    new XAttribute("Width", Convert.ToInt32(x.Width)),
                                                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden))
                                                );
                    BodyXEle.Add(xData);
                }
            }
            if (BodyXEle.HasElements)
            {
                bXEle.Add(BodyXEle);
            }
            return bXEle;
        }

        /// <summary>
        /// Same reset that follows a successful save.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            clearProcess();
        }
        /// <summary>
        /// Resets the selection and empties both grids. UserRole becomes null, so a role must be
        /// picked again before a load can read hData.UserRole.Id.
        /// </summary>
        private void clearProcess()
        {
            string tabName = String.Empty;
            hData.TabName = tabName;
            hData.UserRole = null;
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
        }
        /// <summary>
        /// Maps a tab name to a new instance of that window's control, each built through its
        /// constructor taking true. A name with no case, including the empty string, returns the
        /// plain UserControl created up front; its FindName lookups find nothing, so its header and
        /// body lists come back empty. Every call constructs a new instance, so changes made by the
        /// label traversal never carry over between loads.
        /// </summary>
        private UserControl GetUserControl(string tabName)
        {
            UserControl userControl = new UserControl();
            switch (tabName)
            {
                case "Payments":
                    userControl = new PaymentsUC(true);
                    break;
                case "Charges Deductions":
                    userControl = new ChargesDeductionsUC(true);
                    break;
                case "LoyalityPoints Redemption":
                    userControl = new LoyalityPointsUC(true);
                    break;
                case "Bills Adjustments":
                    userControl = new BillsAdjustment(true);
                    break;
                case "Vehicle Creation":
                    userControl = new NewCustomerAndVehicleCreationUC(true);
                    break;

                case "Footwear PurchaseVouchers SizeWise Window":
                    userControl = new FootwearPurchaseVouchersSizeWiseDataUC(true);
                    break;

                case "Manual Attendance":
                    userControl = new StudentManualAttendanceUC(true);
                    break;

                case "Print Barcodes":
                    userControl = new PrintBarcodeUC(true);
                    break;

                case "Search Panel":
                    userControl = new SearchPanelUC(true);
                    break;

                case "Search Panel For Branch":
                    userControl = new SearchPanelForBranchUC(true);
                    break;

                case "Negative Barcode Window":
                    userControl = new RetailNegativeBarcodesUC(true);
                    break;

                case "Add Products to Body Window":
                    userControl = new ExcessAdvAddProductsWindowUC(true);
                    break;

                case "Import Customers":
                    userControl = new ImportCustomerUC(true);
                    break;

                case "Barcode Modification Window":
                    userControl = new BarcodeModificationModifyWindowUC(true);
                    break;

                // Both duplicate-barcode tab names build the same control type. Their stored
                // configurations still differ by the TabName sent to the database.
                case "Duplicate Barcode Popup Window":
                    userControl = new DuplicateBarcodePopUpUC(true);
                    break;

                case "Duplicate Barcode Popup Window For Purchase":
                    userControl = new DuplicateBarcodePopUpUC(true);
                    break;

                case "OS or PV Modify Window":
                    userControl = new AccountingEditBodyWindow(true);
                    break;

                case "OS or PV Modify By Style No Window":
                    userControl = new OpeningStockAdvanceModifyByStyleNoWindowUC(true);
                    break;

                case "Product Size Details of Garments":
                    userControl = new ProductDetailsGarmentsUC(true);
                    break;

                case "SM Search Panel":
                    userControl = new SMSearchPanelUC(true);
                    break;

                case "SM Duplicate Barcode Popup Window":
                    userControl = new DuplicateSMBarcodePopUpUC(true);
                    break;

                case "Available Barcode Popup Window":
                    userControl = new BarcodeWindowUC(true);
                    break;

                case "Stock Search Report":
                    userControl = new StockSearchReportUC(true);
                    break;

                case "Accounting POS Exchange":
                    userControl = new AccountingExchangeUC(true);
                    break;

                case "SM POS Tender Window":
                    userControl = new SMTenderWindowUC(true);
                    break;

                case "SM Customer Creation Window":
                    userControl = new CustomerWindowUC(true);
                    break;

                case "SM Print Barcodes":
                    userControl = new SMPrintBarcodesUC(true);
                    break;

                case "CSR":
                    userControl = new SalesRateModificationUC(true);
                    break;

                case "Hold Transaction Details":
                    userControl = new HoldTransactionCancellationDetailsUC(true);
                    break;
                case "SM Hold Transaction Details":
                    userControl = new SMHoldTransactionCancellationDetailsUC(true);
                    break;

                case "Loyality Card Issues Window":
                    userControl = new LoyalityCardIssuesNewUC(true);
                    break;

                case "SM MRP And Rate Updation Window":
                    userControl = new CustomMRPAndRateUpdationWindow(true);
                    break;

                case "Barcode Wise Ageing Report":
                    userControl = new AccountingBarcodeStockAgingReportUC(true);
                    break;
                case "Old Gold Details":
                    userControl = new OldGoldWindowUC(true);
                    break;

                case "HSP Search Panel":
                    userControl = new HSPSearchPanel(true);
                    break;

                case "HSP Investigation Results":
                    userControl = new InvestigationsWindowUC(true);
                    break;

                case "HSP Medicines Modify Window":
                    userControl = new MedicinesEditBodyWindow(true);
                    break;

                case "M PRODUCT":
                    userControl = new MProductPanelUC(true);
                    break;

                case "Jewellery Search Panel":
                    userControl = new RalbeFen.Helpers.SearchPanelJewllary(true);
                    break;

                case "HSP Medicines Exchange":
                    userControl = new HSPMedicinesSalesExchangeUC(true);
                    break;
                case "Retail POS Tender Window":
                    userControl = new RetailPOSTenderWindowUC(true);
                    break;
                case "Vehicle Chassis No":
                    userControl = new ChassisNoSalesUC(true);
                    break;


            }
            return userControl;
        }

        /// <summary>
        /// Moves keyboard focus to the CheckBox whose Loaded event fired. The unchecked as-cast
        /// means this handler must only be attached to CheckBoxes.
        /// </summary>
        private void cbBHidden_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }


    }
}
