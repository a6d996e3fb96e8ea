/*
 * A settings screen that maps keys and column keys to balance types and to selected accounts or
 * account groups, per ad hoc statement menu. _data is one edit model bound to the entry panels; it
 * also holds the chosen Menu and IsMaster. Added rows go into _bodyDataSource, which is bound to
 * dgOptions, and are saved as XML through SpUpdateCommonTransForMenus. Get reloads saved rows into
 * the grid. View reloads them into configList, sums the fetched account balances per row by type
 * and exports the totals to Excel. Browse copies a workbook into a Documents folder named after
 * the menu id.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Export;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ExcelConfigurationForStatementsUC.xaml
    /// </summary>
    public partial class ExcelConfigurationForStatementsUC : UserControl
    {
        /// <summary>
        /// Shared edit model for the entry fields. AddToDataGrid copies its values into a new row
        /// object, so clearing it afterwards leaves the grid rows intact.
        /// </summary>
        private ExcelConfigData _data = null;
        /// <summary>
        /// Rows shown in dgOptions. ClearValues replaces this collection and rebinds the grid, so
        /// code must read the field each time rather than keep a reference to an older collection.
        /// </summary>
        private ObservableCollection<ExcelConfigData> _bodyDataSource = null;
        private List<MstTypeAccountsData> AdhocList = new List<MstTypeAccountsData>();
        /// <summary>
        /// Balance type labels. SetAccountBalanceByExcelConfiguration switches on these exact
        /// strings, so a label renamed here must also change there.
        /// </summary>
        private List<string> TypeList = new List<string>();
        /// <summary>
        /// Accounts only. Loaded when IsMaster is checked and used to build the checkbox list when
        /// _data.IsMaster is 1.
        /// </summary>
        private List<CommonMstData> OptionValueList = new List<CommonMstData>();
        /// <summary>
        /// Group accounts followed by accounts, from two calls to GetTop50MastersFromDataBase. Used
        /// for the checkbox list when _data.IsMaster is not 1.
        /// </summary>
        private List<CommonMstData> GroupValueList = new List<CommonMstData>();
        /// <summary>
        /// The checkbox list currently bound to the active account combo. AddToDataGrid reads its
        /// Selected flags, and ClearingAndFocusValues rebuilds it with fresh, unticked items.
        /// </summary>
        private List<ReportSelectionCommonMstData> POptionValueList = new List<ReportSelectionCommonMstData>();
        private ListHelper lh = new ListHelper();
        private MSGHelper msh = new MSGHelper();
        private DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Saved rows loaded by ViewClickProcess and read by SetAccountBalanceByExcelConfiguration
        /// when totals are computed.
        /// </summary>
        private List<ExcelConfigData> configList = new List<ExcelConfigData>();
        public ExcelConfigurationForStatementsUC()
        {
            InitializeComponent();
            // _data and _bodyDataSource must exist before they are set as DataContext and
            // ItemsSource below. ApplyItemSourceToCombo queries the database while the control is
            // being built.
            _data = new ExcelConfigData();
            _bodyDataSource = new ObservableCollection<ExcelConfigData>();
            ApplyItemSourceToCombo();
            dgOptions.LoadingRow += dgOptions_LoadingRow;
            wpBrowse.DataContext = _data;
            wpAddingProperties.DataContext = _data;
            dgOptions.ItemsSource = _bodyDataSource;
        }
        private void dgOptions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number; the row at index 0 gets header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void ApplyItemSourceToCombo()
        {
            // The grid's type column and the type combo share this same list instance.
            TypeList = GetTypeList();
            GroupValueList = lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().AccountsGroup, MasterType.GroupAccount);
            GroupValueList.AddRange(lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().AccountsGroup, MasterType.Account));
            // The first checkbox list is built from the group and account list, which matches the
            // group panel.
            POptionValueList = GetComboCheckBoxAccountList(GroupValueList);
            AdhocList = GetAdhocStatementsList();
            comboMenu.ItemsSource = AdhocList;
            comboOptionType.ItemsSource = TypeList;
            comboGroupAccount.ItemsSource = POptionValueList;
            dgtccomboOptionType.ItemsSource = TypeList;
        }
        /// <summary>
        /// Puts an "All" entry with id 0 first, then one entry per input item keeping Id, Name,
        /// TypeId and GroupId; three inputs give four entries. "All" is an ordinary item, so
        /// ticking it adds id 0 to a row's ValueList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList(List<CommonMstData> dataList)
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in dataList)
            {
                ReportSelectionCommonMstData reportData = new ReportSelectionCommonMstData(data.Id, data.Name) { TypeId = data.TypeId, GroupId = data.GroupId };
                list.Add(reportData);
            }
            return list;
        }
        private List<string> GetTypeList()
        {
            List<string> list = new List<string>();
            list.Add("Dr");
            list.Add("Cr");
            list.Add("Dr-Cr");
            list.Add("Cr-Dr");
            list.Add("Opening Dr-Cr");
            list.Add("Opening Cr-Dr");
            list.Add("Opening-Closing (Dr-Cr)");
            list.Add("Opening-Closing (Cr-Dr)");
            list.Add("Opening+Closing (Dr-Cr)");
            list.Add("Opening+Closing (Cr-Dr)");
            return list;
        }
        private List<MstTypeAccountsData> GetAdhocStatementsList()
        {
            List<MstTypeAccountsData> dataList = new List<MstTypeAccountsData>();
            // One menu entry per AdhocStatemts value, with Id set to the value's integer and Name
            // to its description. Because the menu checks require Id > 0, a value of 0 counts as
            // no menu.
            foreach (AdhocStatemts statemts in Enum.GetValues(typeof(AdhocStatemts)))
            {
                MstTypeAccountsData data = new MstTypeAccountsData();
                data.Id = Convert.ToInt32(statemts);
                data.Name = LoginUserSession.GetEnumDescription(statemts);
                dataList.Add(data);
            }
            return dataList;
        }
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            BrowseExcel();
        }
        
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            ConfigurationSavingProcess();
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Resetting IsMaster to 0 before ClearValues makes ClearingAndFocusValues rebuild the
            // list from GroupValueList.
            _data.Menu = null;
            _data.IsMaster = 0;
            ClearValues();
        }
        private void txtOptionKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in any entry field adds the row, the same as the Add button.
            if (e.Key == Key.Return)
            {
                AddToDataGrid();
            }
        }
        private void txtOptionColumnKey_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddToDataGrid();
            }
        }
        private void comboOptionType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddToDataGrid();
            }
        }
        private void comboPOptionValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddToDataGrid();
            }
        }
        private void comboNOptionValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddToDataGrid();
            }
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddToDataGrid();
        }
        /// <summary>
        /// Checks in order that a menu is chosen, that the key, column key and type are filled, and
        /// that at least one checkbox entry is ticked, then appends a row. When the three fields
        /// are filled but no entry is ticked, no row is added.
        /// </summary>
        public void AddToDataGrid()
        {
            if (_data.Menu != null && _data.Menu.Id > 0)
            {
                if (!string.IsNullOrEmpty(_data.OptionKey) && !string.IsNullOrEmpty(_data.OptionColumnKey) && !string.IsNullOrEmpty(_data.OptionType))
                {
                    // Reads the ticks from the list currently bound, which belongs to either the
                    // account or the group mode.
                    List<ReportSelectionCommonMstData> rsmPoption = POptionValueList.Where(x => x.Selected).ToList();
                    if (rsmPoption != null && rsmPoption.Count > 0)
                    {
                        _data.POptionValue = string.Empty;
                        // A new list is made for each add, so rows added earlier keep their own
                        // ValueList.
                        _data.ValueList = new List<ReportSelectionCommonMstData>();
                        // i counts entries so the first name has no separator in front: ticking
                        // "Cash" then "Bank" gives "Cash, Bank".
                        int i = 0;
                        foreach (ReportSelectionCommonMstData data in rsmPoption)
                        {
                            i = i + 1;
                            _data.ValueList.Add(data);
                            if (i == 1)
                                _data.POptionValue = data.Name;
                            else
                                _data.POptionValue = _data.POptionValue + ", " + data.Name;
                        }
                        ExcelConfigData entryData = new ExcelConfigData();
                        entryData.OptionKey = _data.OptionKey;
                        entryData.OptionColumnKey = _data.OptionColumnKey;
                        entryData.OptionType = _data.OptionType;
                        entryData.POptionValue = _data.POptionValue;
                        entryData.ValueList = _data.ValueList;
                        _bodyDataSource.Add(entryData);
                        // Resets the fields only after the row holds its own copies of the values.
                        ClearingAndFocusValues();
                    }
                    else if (string.IsNullOrEmpty(_data.OptionType))
                    {
                        msh.MessageBox(MessageType.Warning, "Please select account.");
                        comboOptionType.Focus();
                    }
                }
                else if (string.IsNullOrEmpty(_data.OptionKey))
                {
                    msh.MessageBox(MessageType.Warning, "Please enter key.");
                    txtOptionKey.Focus();
                }
                else if (string.IsNullOrEmpty(_data.OptionColumnKey))
                {
                    msh.MessageBox(MessageType.Warning, "Please enter Column key.");
                    txtOptionColumnKey.Focus();
                }
                else if (string.IsNullOrEmpty(_data.OptionType))
                {
                    msh.MessageBox(MessageType.Warning, "Please select type.");
                    comboOptionType.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select menu.");
                comboMenu.Focus();
            }
        }
        /// <summary>
        /// Clears the entry fields and rebuilds the checkbox list with unticked items. The list
        /// comes from accounts when IsMaster is 1 and from groups plus accounts otherwise, and only
        /// the combo for that mode is rebound.
        /// </summary>
        private void ClearingAndFocusValues()
        {
            _data.OptionKey = string.Empty;
            _data.OptionColumnKey = string.Empty;
            comboOptionType.SelectedIndex = -1;
            _data.POptionValue = string.Empty;
            if (_data.IsMaster.Equals(1))
            {
                POptionValueList = GetComboCheckBoxAccountList(OptionValueList);
                comboAccount.ItemsSource = POptionValueList;
            }
            else
            {
                POptionValueList = GetComboCheckBoxAccountList(GroupValueList);
                comboGroupAccount.ItemsSource = POptionValueList;
            }
            comboGroupAccount.Text = string.Empty;
            comboAccount.Text = string.Empty;
        }
        private void dgclOptions_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteAlternativeUnitsDataGridRowData();
        }
        /// <summary>
        /// After confirmation, removes the row under the current cell. Selection is switched to
        /// full rows during the delete and back to cell-or-header afterwards.
        /// </summary>
        private void DeleteAlternativeUnitsDataGridRowData()
        {
            var dgClicked = dgOptions.CurrentCell;
            dgOptions.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_bodyDataSource.Count > 0)
            {
                ExcelConfigData dgData = dgOptions.CurrentCell.Item as ExcelConfigData;
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ExcelConfigData lastRow = _bodyDataSource[_bodyDataSource.Count - 1];
                    // Removing the last row leaves the other indexes as they were. Removing an
                    // earlier row shifts the rows below it, so with rows 1 to 3, deleting row 2
                    // means the old row 3 must now show "2".
                    if (dgData == lastRow)
                    {
                        _bodyDataSource.Remove(dgData);
                    }
                    else
                    {
                        _bodyDataSource.Remove(dgData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgOptions, _bodyDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
                }

            }
            dgOptions.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgOptions.Focus();
        }
        /// <summary>
        /// Requires a menu because the copied file is named after the menu id.
        /// </summary>
        private void BrowseExcel()
        {
            if (_data.Menu != null && _data.Menu.Id > 0)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Excel WorkSheet(.xlsx)|*.xlsx|Excel WorkSheet(.xls)|*.xls";
                // On cancel FileName stays empty, and the check below skips the copy.
                dialog.ShowDialog();
                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    // Uses the release location from the database, or the application's base
                    // directory when none is returned.
                    string lcIP = GetReleaseLocation();
                    if (string.IsNullOrEmpty(lcIP))
                        lcIP = AppDomain.CurrentDomain.BaseDirectory;
                    // The extension is the last dot-separated part, so "report.v2.xlsx" gives
                    // "xlsx". A name with no dot is ignored.
                    string[] extensions = dialog.SafeFileName.Split('.');
                    if (extensions != null && extensions.Count() > 1)
                    {
                        ReplaceFileInReleaseLocation(dialog.FileName, extensions[extensions.Count() - 1], lcIP);
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select menu.");
                comboMenu.Focus();
            }
        }
        private void ReplaceFileInReleaseLocation(string sourcePath, string fileExt, string destinationPath)
        {
            // Appends Documents\ so that both "C:\App\" and "C:\App" become "C:\App\Documents\".
            if (!string.IsNullOrEmpty(destinationPath))
            {
                if (destinationPath.EndsWith(@"\"))
                {
                    destinationPath += @"Documents\";
                }
                else
                {
                    destinationPath += @"\Documents\";
                }
                try
                {
                    try
                    {
                        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(destinationPath);
                        if (!directoryInfo.Exists)
                            directoryInfo.Create();

                        // For menu id 7 and extension xlsx the file is "7.xlsx", so each menu
                        // keeps one workbook per extension.
                        string fileName = _data.Menu.Id.ToString() + "." + fileExt;
                        if (System.IO.File.Exists(destinationPath + fileName))
                        {
                            if (msh.MessageBox(MessageType.Confirmation, "Already file exists do you want to rewrite the file? ", "Yes", "No"))
                                System.IO.File.Copy(sourcePath, destinationPath + fileName, true);
                        }
                        else
                            System.IO.File.Copy(sourcePath, destinationPath + fileName, true);
                        msh.MessageBox(MessageType.Confirmation, "File saved successfully.");
                    }
                    catch (Exception)
                    {

                    }
                }
                catch (Exception E)
                {
                    MessageBox.Show(E.Message);
                }
            }
        }
        /// <summary>
        /// Sends an empty Data element with the ReleaseLocation transaction type. Returns the
        /// result, or an empty string when there is none, never null.
        /// </summary>
        public string GetReleaseLocation()
        {
            XElement data = new XElement("Data");
            string result = dch.GetResultFromDataBase(SPName.SpUpdateCommonTransForMenus.ToString(), data, TransType.ReleaseLocation.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return string.Empty;
        }
        private void ConfigurationSavingProcess()
        {
            // Rows are checked before the menu, so an empty grid is reported even when no menu is
            // chosen.
            if (Validation())
            {
                if (_data.Menu != null && _data.Menu.Id > 0)
                {
                    XElement data = SavedXelement();
                    string result = dch.GetResultFromDataBase(SPName.SpUpdateCommonTransForMenus.ToString(), data, TransType.SaveExcelStatementConfiguration.ToString());
                    // An empty procedure result means success. Any other result shows nothing and
                    // leaves the grid as it is.
                    if (string.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.Warning, "Configuration Saved successfully.");
                        ClearValues();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select menu.");
                    comboMenu.Focus();
                }
            }
        }
        /// <summary>
        /// Fails when the grid is empty or when any row lacks the key, column key, type or selected
        /// value names. The first failure shows one message and stops the check.
        /// </summary>
        private bool Validation()
        {
            if (_bodyDataSource != null && _bodyDataSource.Count() > 0)
            {
                foreach (ExcelConfigData model in _bodyDataSource)
                {
                    if (string.IsNullOrEmpty(model.OptionKey) || string.IsNullOrEmpty(model.OptionColumnKey) ||
                        string.IsNullOrEmpty(model.OptionType) || string.IsNullOrEmpty(model.POptionValue))
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter required fields in body.");
                        return false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter atleast one row in body.");
                txtOptionKey.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resets the entry fields and swaps in a new, empty row collection bound to the grid.
        /// </summary>
        private void ClearValues()
        {
            ClearingAndFocusValues();
            _bodyDataSource = new ObservableCollection<ExcelConfigData>();
            dgOptions.ItemsSource = null;
            dgOptions.ItemsSource = _bodyDataSource;
        }
        /// <summary>
        /// Builds a Data root holding the menu id (as MenuItemId and TransId), the user id, the
        /// local date as yyyy-MM-dd, the short local time and IsMaster as CheckOutTransId. Each row
        /// becomes a ConfigData child with Key, ColumnKey, Type and Value, and one ValueData child
        /// per selected id. GetAdhocConfigData reads these same attribute names back.
        /// </summary>
        private XElement SavedXelement()
        {
            XElement data = new XElement("Data",
                                    new XAttribute("MenuItemId", _data.Menu.Id),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("RetrievedDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("RetrievedTime", DateTime.Now.ToShortTimeString()),
                                    new XAttribute("CheckOutTransId", _data.IsMaster),
                                    new XAttribute("TransId", _data.Menu.Id));
            foreach (ExcelConfigData model in _bodyDataSource)
            {
                XElement subData = new XElement("ConfigData",
                                        new XAttribute("Key", model.OptionKey),
                                        new XAttribute("ColumnKey", model.OptionColumnKey),
                                        new XAttribute("Type", model.OptionType),
                                        new XAttribute("Value", model.POptionValue));
                foreach (ReportSelectionCommonMstData rsm in model.ValueList)
                {
                    XElement element = new XElement("ValueData",
                                                new XAttribute("Id", rsm.Id));
                    subData.Add(element);
                } 
                data.Add(subData);
            }
            return data;
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewClickProcess();
        }
        /// <summary>
        /// Loads the saved rows into configList, then uses the same Data element to fetch balance
        /// rows through ExcelAdhocStatementReport. It computes a total per saved row and exports
        /// them. When there are no balance rows it clears the grid instead.
        /// </summary>
        private void ViewClickProcess()
        {
            XElement data = new XElement("Data",
                                        new XAttribute("MenuItemId", _data.Menu.Id));
            string result = dch.GetResultFromDataBase(SPName.SpUpdateCommonTransForMenus.ToString(), data, TransType.GetAdhocConfigData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The returned XML has the layout SavedXelement writes: one child per row, each
                // with ValueData children.
                XElement em = XElement.Parse(result);
                configList.Clear();
                foreach (XElement element in em.Elements())
                {
                    ExcelConfigData model = new ExcelConfigData();
                    model.OptionKey = element.Attribute("Key").Value;
                    model.OptionColumnKey = element.Attribute("ColumnKey").Value;
                    model.OptionType = element.Attribute("Type").Value;
                    model.POptionValue = element.Attribute("Value").Value;
                    if (element.HasElements)
                    {
                        foreach (XElement ele in element.Elements())
                        {
                            // Only ids are rebuilt, with empty names, because the balance step
                            // matches on ids alone.
                            ReportSelectionCommonMstData rs = new ReportSelectionCommonMstData(Convert.ToInt64(ele.Attribute("Id").Value), "");
                            model.ValueList.Add(rs);
                        }
                    }
                    configList.Add(model);
                }
            }
            List<ExcelBalanceData> list = dch.GetReportDataList(SPName.SpUpdateCommonTransForMenus.ToString(), data, TransType.ExcelAdhocStatementReport.ToString(), new ExcelBalanceData()).Cast<ExcelBalanceData>().ToList();
            if (list != null && list.Count() > 0)
            {
                List<ExcelBalanceData> exlist = SetAccountBalanceByExcelConfiguration(list);
                ExcelGenerationProcess(exlist);
            }
            else
                ClearValues();
        }
        /// <summary>
        /// Returns one result per saved row, with Account set to the key, ColumnAccount to the
        /// column key, and Balance summed over the row's ids. Each id uses the first balance row
        /// whose AccountId matches it; an id with no balance row adds nothing. For example, with
        /// type "Dr-Cr", account 5 at Debit 100 and Credit 30 plus account 9 at Debit 20 and Credit
        /// 50 gives 70 + (-30) = 40.
        /// </summary>
        private List<ExcelBalanceData> SetAccountBalanceByExcelConfiguration(List<ExcelBalanceData> list)
        {
            List<ExcelBalanceData> result = new List<ExcelBalanceData>();
            foreach(ExcelConfigData model in configList)
            {
                // The balance starts at zero for each saved row, so totals never carry over
                // between rows.
                decimal balance = 0;
                ExcelBalanceData ebd = new ExcelBalanceData();
                ebd.Account = model.OptionKey;
                ebd.ColumnAccount = model.OptionColumnKey;
                foreach (ReportSelectionCommonMstData rsm in model.ValueList)
                {
                    List<ExcelBalanceData> balanceList = list.Where(x => x.AccountId.Equals(rsm.Id)).ToList();
                    if(balanceList != null && balanceList.Count > 0)
                    {
                        switch (model.OptionType)
                        {
                            case "Dr":
                                balance = balance + balanceList[0].Debit;
                                break;
                            case "Cr":
                                balance = balance + balanceList[0].Credit;
                                break;
                            case "Dr-Cr":
                                balance = balance + (balanceList[0].Debit - balanceList[0].Credit);
                                break;
                            case "Cr-Dr":
                                balance = balance + (balanceList[0].Credit - balanceList[0].Debit);
                                break;
                            case "Opening Dr-Cr":
                                balance = balance + (balanceList[0].OBDebit - balanceList[0].OBCredit);
                                break;
                            case "Opening Cr-Dr":
                                balance = balance + (balanceList[0].OBCredit - balanceList[0].OBDebit);
                                break;
                            case "Opening-Closing (Dr-Cr)":
                                // Opening net minus period net: OBDebit 200, OBCredit 50, Debit 80
                                // and Credit 30 give 150 - 50 = 100.
                                balance = balance + (balanceList[0].OBDebit - balanceList[0].OBCredit) - (balanceList[0].Debit - balanceList[0].Credit);
                                break;
                            case "Opening-Closing (Cr-Dr)":
                                // Same as the case above with the sides swapped: OBCredit 200,
                                // OBDebit 50, Credit 80 and Debit 30 give 150 - 50 = 100.
                                balance = balance + (balanceList[0].OBCredit - balanceList[0].OBDebit) - (balanceList[0].Credit - balanceList[0].Debit);
                                break;
                        }
                    }
                }
                ebd.Balance = balance;
                result.Add(ebd);
            }
            return result;
        }
        private void ExcelGenerationProcess(List<ExcelBalanceData> list)
        {
            ExportMappingValuesToExcel export = new ExportMappingValuesToExcel();
            // Passes the totals as plain objects to the exporter, which adds a sheet named
            // "Client" to a fixed workbook.
            export.AddNewSheetToExistingExcelFileForPL(@"\\fileserver.example\e\Client\Documents\9855.xlsx", list.Cast<object>(), "Client");
        }
        /// <summary>
        /// Switches to the account-only panel and reloads the accounts. ClearValues then rebuilds
        /// the checkbox list, using the accounts only when _data.IsMaster is 1.
        /// </summary>
        private void ckbIsMaster_Checked(object sender, RoutedEventArgs e)
        {
            spGroupValue.Visibility = Visibility.Collapsed;
            spPOptionValue.Visibility = Visibility.Visible;
            OptionValueList = lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().AccountsGroup, MasterType.Account);
            ClearValues();
        }
        /// <summary>
        /// Switches back to the group panel and reloads groups followed by accounts, so the rebuilt
        /// list matches the first one made in ApplyItemSourceToCombo.
        /// </summary>
        private void ckbIsMaster_Unchecked(object sender, RoutedEventArgs e)
        {
            spGroupValue.Visibility = Visibility.Visible;
            spPOptionValue.Visibility = Visibility.Collapsed;
            GroupValueList = lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().AccountsGroup, MasterType.GroupAccount);
            GroupValueList.AddRange(lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().AccountsGroup, MasterType.Account));
            ClearValues();
        }
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetAdhocConfigData();
        }
        /// <summary>
        /// Replaces the grid rows with the saved configuration for the chosen menu. The grid is
        /// emptied first, so an empty result leaves no rows and shows a warning.
        /// </summary>
        private void GetAdhocConfigData()
        {
            if(_data.Menu != null && _data.Menu.Id > 0)
            {
                _bodyDataSource.Clear();
                XElement data = new XElement("Data",
                                       new XAttribute("MenuItemId", _data.Menu.Id));
                string result = dch.GetResultFromDataBase(SPName.SpUpdateCommonTransForMenus.ToString(), data, TransType.GetAdhocConfigData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement em = XElement.Parse(result);
                    // Restores the account or group mode that was saved in CheckOutTransId.
                    _data.IsMaster = Convert.ToInt32(em.Attribute("CheckOutTransId").Value);
                    foreach (XElement element in em.Elements())
                    {
                        ExcelConfigData model = new ExcelConfigData();
                        model.OptionKey = element.Attribute("Key").Value;
                        model.OptionColumnKey = element.Attribute("ColumnKey").Value;
                        model.OptionType = element.Attribute("Type").Value;
                        model.POptionValue = element.Attribute("Value").Value;
                        if (element.HasElements)
                        {
                            foreach(XElement ele in element.Elements())
                            {
                                // Loaded rows hold only ids, with empty names; their saved names
                                // appear in POptionValue instead.
                                ReportSelectionCommonMstData rs = new ReportSelectionCommonMstData(Convert.ToInt64(ele.Attribute("Id").Value), "");
                                model.ValueList.Add(rs);
                            }
                        }
                        _bodyDataSource.Add(model);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "There is no configuration data.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select menu.");
                comboMenu.Focus();
            }
        }
        private void comboMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of menu discards the rows entered so far.
            ClearValues();
        }
    }
}
