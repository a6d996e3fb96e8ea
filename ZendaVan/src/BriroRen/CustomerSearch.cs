/*
 * Opens a modal Customer Search dialog with name and mobile fields in the header, Search and Clear
 * buttons, and a results grid with a Fill button on each row. Search turns the filled fields into
 * a LIKE query over the customer master and loads each match as a grid row. Fill copies the chosen
 * customer into the caller's row data and closes the window; OK does the same when exactly one row
 * is listed. Because the constructor blocks in ShowDialog, the caller reads the filled row data
 * after construction returns.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen
{
    public class CustomerSearch : IMenuItem, ITransactionControls, IDisposable
    {
        private TransHelper.DesignerHelper _dh;
        private CustomGrid mainGrid;
        public TransFeaturesData _configData;
        public CustomWindow cwin;

        /// <summary>
        /// The caller's record that receives the selected customer. It is separate from the per-row
        /// data built for the grid.
        /// </summary>
        private TransDynamicData _rowData;
        public CustomerSearch(TransDynamicData rowData)
        {
            _dh = new TransHelper.DesignerHelper(this);
            mainGrid = new CustomGrid();
            _rowData = rowData;
            _configData = new SystemDefinedColumns(this).GetCustomerSearchCols();
            _configData = new TransHelper.TransConfigJSONHelper(this).ApplyConfiguration((int)FOtherTabs.FOtherTab7, TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            // MainGridProcess adds rows to mainGrid and wraps it in the window grid. Design then
            // fills mainGrid with header and body controls.
            CustomGrid mainWindowGrid = MainGridProcess();
            Design();
            
            cwin = new CustomWindow(mainWindowGrid, "OK", "Close", "Customer Search");
            cwin.Height = 450;
            cwin.Width = 550;
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            // Blocks until the dialog closes, so any filling of _rowData has happened by the time
            // the constructor returns.
            cwin.ShowDialog();
        }
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            TransHelper.FControlsFocusHelper _FCfh = new TransHelper.FControlsFocusHelper();
            _FCfh.ScreenOpenFirstControlGotFocus(_configData);
        }
        private void Design()
        {
            // The header is designed first, and its returned data replaces the configured header
            // data, which GetQuery later reads.
            _configData._headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _configData._headerData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public CustomGrid MainGridProcess()
        {
            CustomGrid mainWindowGrid = new CustomGrid();
            // The first two rows size to their content, and the third takes the remaining height
            // for the results grid.
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);

            mainWindowGrid.Children.Add(mainGrid);
            return mainWindowGrid;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            TransHelper.TransBasicValidations tbv = new TransHelper.TransBasicValidations();
            if (tbv.HeaderValidation(_configData, _configData._headerData))
            {
                tbv = new TransHelper.TransBasicValidations();
                // Body validation runs only after the header passes.
                if (tbv.BodyValidation(_configData))
                {
                    cwin.OKClicked = true;

                    TransBodyFeaturesData _btfd = _dh.GetTransBodyFeaturesData(Helpers.FTabs.B1.ToString(), _configData);

                    // With exactly one listed result, OK selects it as if Fill were pressed. With
                    // none or several, the window closes without filling the caller's row.
                    if (_btfd.dgBody._bodyDataSource.Count == 1)
                    {
                        FillingProcess(_btfd.dgBody._bodyDataSource[0]);
                    }
                    cwin.Close();
                    // Clearing after Close empties the header fields and results.
                    ClearProcess();
                }
            }
        }
        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }
        #region MyRegion
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }


        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // The address prefix tells header controls ("H") from body grid controls ("B");
                // buttons within each are told apart by column name.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Search":
                            SearchProcess();
                            break;
                        case "Clear":
                            ClearProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    // This local is the clicked grid row, found from the button control. It is not
                    // the caller's record held in the field of the same name.
                    TransDynamicData _rowData = _dh.GetRowDataByControls(sender);
                    if (_rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Fill":
                                FillingProcess(_rowData);
                                break;
                        }
                    }
                }
            }
            return 0;
        }
        private void ClearProcess()
        {
            _dh.HeaderClearProcess(_configData, _configData._headerData);
            TransBodyFeaturesData _btfd = _dh.GetTransBodyFeaturesData(Helpers.FTabs.B1.ToString(), _configData);
            // Only the body's source list is emptied here; a search that finds rows assigns it to
            // the grid again.
            _btfd.dgBody._bodyDataSource.Clear();
        }
        private void SearchProcess()
        {
            string cond = GetQuery();
            // An empty query means both name and mobile were blank, so no search runs and the user
            // is prompted instead.
            if (!string.IsNullOrEmpty(cond))
            {
                TransBodyFeaturesData _btfd = _dh.GetTransBodyFeaturesData(Helpers.FTabs.B1.ToString(), _configData);
                // Earlier results are cleared before the query runs, so a search with no matches
                // leaves the grid empty.
                _btfd.dgBody._bodyDataSource.Clear();
                DataTable dtCustomerReport = new GetDataBaseResultHelper().GetDataTableByQuery(cond);
                if (dtCustomerReport != null && dtCustomerReport.Rows.Count > 0)
                {
                    TransBodyFeaturesData _bfeadData = _dh.GetTransBodyFeaturesData(Helpers.FTabs.B1.ToString(), _configData);
                    for (int i = 0; i < dtCustomerReport.Rows.Count; i++)
                    {
                        // Each row starts from the body's column dictionary so it carries every
                        // grid column, then gets the matching customer fields.
                        TransDynamicData _rowData = new TransDynamicData(_bfeadData.dgBody._bodyDict);

                        if (dtCustomerReport.Rows[i]["CustomerId"] != null) _rowData.AssignKeyValue(Helpers.FColumnNames.CustomerId.ToString(), dtCustomerReport.Rows[i]["CustomerId"]);
                        if (dtCustomerReport.Rows[i]["Name"] != null) _rowData.AssignKeyValue(Helpers.FColumnNames.CustName.ToString(), dtCustomerReport.Rows[i]["Name"]);
                        if (dtCustomerReport.Rows[i]["MobileNo"] != null) _rowData.AssignKeyValue(Helpers.FColumnNames.CustMobileNo.ToString(), dtCustomerReport.Rows[i]["MobileNo"]);
                        if (dtCustomerReport.Rows[i]["Email"] != null) _rowData.AssignKeyValue(Helpers.FColumnNames.CustEmail.ToString(), dtCustomerReport.Rows[i]["Email"]);
                        if (dtCustomerReport.Rows[i]["Address1"] != null) _rowData.AddMemberToDict(Helpers.FColumnNames.CustAddress1.ToString(), dtCustomerReport.Rows[i]["Address1"]);
                        if (dtCustomerReport.Rows[i]["Address2"] != null) _rowData.AddMemberToDict(Helpers.FColumnNames.CustAddress2.ToString(), dtCustomerReport.Rows[i]["Address2"]);
                        if (dtCustomerReport.Rows[i]["Address3"] != null) _rowData.AddMemberToDict(Helpers.FColumnNames.CustAddress3.ToString(), dtCustomerReport.Rows[i]["Address3"]);
                        if (dtCustomerReport.Rows[i]["GSTN"] != null) _rowData.AssignKeyValue(Helpers.FColumnNames.CustGSTN.ToString(), dtCustomerReport.Rows[i]["GSTN"]);

                        _bfeadData.dgBody._bodyDataSource.Add(_rowData);
                    }
                    // Points the grid at the filled source list.
                    _bfeadData.dgBody.ItemsSource = _bfeadData.dgBody._bodyDataSource;
                }
                // The header is cleared after every search that runs, with or without matches.
                _dh.HeaderClearProcess(_configData, _configData._headerData);
            }
            else
            {
                new CustomMessageBox(MessageType.Success, "Please Enter Name Or Mobile Number.").ShowDialog();
            }
        }
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        private string GetQuery()
        {
            string cond = string.Empty;

            // Base text for the single-field cases; the two-field case builds its own string.
            string  query = "Select * from dbo." + Helpers.FTables.FCustomerMst.ToString() + " where ";

            if(!string.IsNullOrEmpty(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustName.ToString())) && !string.IsNullOrEmpty(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustMobileNo.ToString())))
            {
                // With name "ann" and mobile "98", the condition becomes Name like '%ann%' and
                // MobileNo Like '%98%', so both must match as substrings.
                cond = "Select * from dbo."+Helpers.FTables.FCustomerMst.ToString()+ " where "+ " Name "+ " like '%" + SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustName.ToString())) + "%' and " + " MobileNo " + " Like '%" + SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustMobileNo.ToString())) + "%'";
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustName.ToString())))
            {
                query = query + " Name like '%" + SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustName.ToString())) + "%'";
                cond = query;

            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustMobileNo.ToString())))
            {
                // A mobile-only search with "98" yields where MobileNo Like '%98%'.
                query = query + "MobileNo " + " Like '%" + SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustMobileNo.ToString())) + "%'";
                cond = query;
            }

            // Returns an empty string when both fields are blank, which SearchProcess treats as
            // nothing to search.
            return cond;
        }
        private void FillingProcess(TransDynamicData rowData)
        {
            // The id is assigned as an int before the rest of the chosen row's fields are carried
            // into the caller's record.
            _rowData.AssignKeyValue(Helpers.FColumnNames.CustomerId.ToString(), rowData.GetIntResultOfMember(Helpers.FColumnNames.CustomerId.ToString()));
            _dh.CarryForwardButtonHeadersFeilds(_rowData, rowData._MyDict);
            cwin.Close();
        }
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
        #endregion
        public void Dispose()
        {
        }
    }
}
