/*
 * Drives the e-invoice settings screen. It lays out header fields from EinvoiceSettingsDesign,
 * fetches saved login details through the saveGSPAccDetails procedure, and saves entered details
 * both through that procedure and into a local login table. The constructor must read the
 * authorization key and the company database name before GetData starts, because both the load and
 * the save requests send them. Header button clicks arrive through ButtonProcess and are routed by
 * column name. After a load, Update is shown and Save hidden when a record came back, and the
 * reverse when none did.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using System.Threading.Tasks;

namespace ZendaVan.EInvoiceReports
{
    public class EInvoiceSettingsUC : LandevelBaseTrans
    {
        public CustomGrid mainGrid;
        public CustomGrid mainGridPanel;
        public LandevelTransProcess _oth;
        LandevelTransDesigner _dh;
        DataConnHelper _dch;
        internal FTransViewModel _viewModel;
        /// <summary>
        /// _authkey comes from the first SecurityAuthorization row and _dbName from the
        /// getDataBaseNameForClient procedure. Each stays null if its lookup finds nothing, and
        /// requests send an empty string in place of a null key.
        /// </summary>
        string _authkey, _dbName;
        MSGHelper _msgh;

        public EInvoiceSettingsUC(TalleTor.Constants.LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _dch = new DataConnHelper();
            // Configuration is built in three steps on one object: empty features for id 0, then
            // the fixed groups and columns from EinvoiceSettingsDesign, then the per-menu-item and
            // per-role screen settings. Design reads the result, so these steps must come first.
            _configData = new FTransFeaturesData(0);
            _configData = new EinvoiceSettingsDesign(this).GetSystemDefinedColumns(_configData);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            this.Loaded += BaseTransaction_Loaded;
            // GetAuthKey and GetDataBaseName run synchronously so both fields are set before
            // GetData starts. GetData is not awaited, so the constructor returns while the load is
            // still running.
            GetAuthKey();
            GetDataBaseName();
            GetData();
        }

        /// <summary>
        /// async void lets the constructor and the Refresh button start the load without waiting;
        /// an exception inside is not handed back to the caller.
        /// </summary>
        private async void GetData()
        {
            await GetDataFromLandevel();
        }

        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, this.FMData, this);
        }

        private void Design()
        {
            this.Content = mainGridPanel;

            // The header is laid out before the body, and the grid returned by BodyDesignProcess
            // replaces mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public override int ButtonProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Only header columns are routed here; the design gives every header column an address
            // of H0, H1 or H2. Base processing runs after the switch for every click, whether a
            // case matched or not.
            if (columnData.Address.StartsWith("H"))
            {
                switch (columnData.ColumnName)
                {
                    case "SaveSettings":
                        UploadButtonClick("Save");
                        break;
                    case "Update":
                        UploadButtonClick("Update");
                        break;
                    case "GetAuthToken":
                        GetAuthTokenProcess();
                        break;
                    case "Refresh":
                        GetData();
                        break;
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Lets ButtonProcess return at once while the save continues after the click handler has
        /// finished.
        /// </summary>
        async void UploadButtonClick(string type)
        {
            await UploadButtonProcess(type);
        }

        async Task UploadButtonProcess(string type)
        {
            // The request goes ahead when any one of user name, password or GSTIN is non-empty.
            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EInvoiceEnums.UserName.ToString())) || !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EInvoiceEnums.Password.ToString())) || !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EInvoiceEnums.GSTIN.ToString())))
            {
                // Status is always sent as 0. GetDataFromLandevel later shows a returned Status of
                // "1" as Active and any other value as In Active.
                XElement clientXE = new XElement(DataBaseEnums.GSPData.ToString(),
                            new XAttribute(EInvoiceEnums.CompanyName.ToString(), _dbName),
                            new XAttribute(EInvoiceEnums.AuthorizedKey.ToString(), _authkey ?? string.Empty),
                            new XAttribute(EInvoiceEnums.GSTIN.ToString(), _configData._headerData.GetStringTValue(EInvoiceEnums.GSTIN.ToString())),
                            new XAttribute(EInvoiceEnums.MachineId.ToString(), LoginUserSession._serverMachineId),
                            new XAttribute(EInvoiceEnums.UserName.ToString(), _configData._headerData.GetStringTValue(EInvoiceEnums.UserName.ToString())),
                            new XAttribute(EInvoiceEnums.Password.ToString(), _configData._headerData.GetStringTValue(EInvoiceEnums.Password.ToString())),
                            new XAttribute(EInvoiceEnums.Status.ToString(), 0));
                string clientresult = await _dch.GetXMLResultFromClientAuthDB(SPName.saveGSPAccDetails.ToString(), clientXE, TransType.fusiongspdetail.ToString());
                // An empty reply from the client request counts as success, and only then is the
                // local table rewritten.
                if (string.IsNullOrEmpty(clientresult))
                {
                    var sb = new System.Text.StringBuilder();
                    string query = @"Delete from dbo.GSP_EInvoiceAPILoginDetails";
                    // Delete and insert go out as one batch, so the local table ends up holding
                    // just the row entered here. Each value passes through EscapeSqlValue first.
                    string insertQuery = @"Insert Into dbo.GSP_EInvoiceAPILoginDetails(UserName,Password,GSTIN) Values('" + EscapeSqlValue(_configData._headerData.GetStringTValue(EInvoiceEnums.UserName.ToString())) + "','" + EscapeSqlValue(_configData._headerData.GetStringTValue(EInvoiceEnums.Password.ToString())) + "','" + EscapeSqlValue(_configData._headerData.GetStringTValue(EInvoiceEnums.GSTIN.ToString())) + "')";
                    sb.AppendLine(query); sb.AppendLine(insertQuery);
                    string result = new GetDataBaseResultHelper().GetResultFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        // type is the literal passed in by ButtonProcess, and Enum.ToString gives
                        // the member name, so "Save" and "Update" match these cases. Any other
                        // value shows no message.
                        if (type == EInvoiceEnums.Save.ToString())
                        {
                            _msgh.MessageBox(MessageType.Success, "Setup saved successfully.");
                        }
                        else if (type == EInvoiceEnums.Update.ToString())
                        {
                            _msgh.MessageBox(MessageType.Success, "Setup updated successfully.");
                        }
                    }
                }
            }
            else
            {
                _msgh.MessageBox(MessageType.Success, "Please Enter Valid Fields");
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays one SQL string literal, for example
            // O'Neil becomes O''Neil. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        private void GetAuthKey()
        {
            string query = @"select top(1) AuthorizedKey from dbo.SecurityAuthorization ";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                _authkey = result;
            }
        }

        private void GetDataBaseName()
        {
            var _dbXE = new XElement(DataBaseEnums.Data.ToString());
            // DataBaseName is taken from the first row only; a null table or an empty one leaves
            // _dbName unchanged.
            DataTable dt = new DataConnHelper().GetDataTableFromDataBase(SPName.getDataBaseNameForClient.ToString(), _dbXE, TransType.dbname.ToString());
            if (dt != null && dt.Rows.Count > 0)
            {
                _dbName = dt.Rows[0]["DataBaseName"].ToString();
            }
        }

        private async Task GetDataFromLandevel()
        {
            // Uses the same procedure as the save but with trans type fusiongspget, and sends only
            // the authorization key.
            XElement clientXE = new XElement(DataBaseEnums.GSPData.ToString(), new XAttribute(EInvoiceEnums.AuthorizedKey.ToString(), this._authkey ?? string.Empty));
            string clientresult = await _dch.GetXMLResultFromClientAuthDB(SPName.saveGSPAccDetails.ToString(), clientXE, TransType.fusiongspget.ToString());
            if (!string.IsNullOrEmpty(clientresult))
            {
                XElement eInvoiceclientData = XElement.Parse(clientresult);
                // Fields are copied only when the reply's root element is GSPData; any other root
                // leaves the header and the buttons untouched.
                if (eInvoiceclientData.Name.ToString() == DataBaseEnums.GSPData.ToString())
                {
                    if (eInvoiceclientData.Attribute(EInvoiceEnums.UserName.ToString()).Value != null)
                        _configData._headerData.AssignKeyValue(EInvoiceEnums.UserName.ToString(), eInvoiceclientData.Attribute(EInvoiceEnums.UserName.ToString()).Value);
                    if (eInvoiceclientData.Attribute(EInvoiceEnums.Password.ToString()).Value != null)
                        _configData._headerData.AssignKeyValue(EInvoiceEnums.Password.ToString(), eInvoiceclientData.Attribute(EInvoiceEnums.Password.ToString()).Value);
                    if (eInvoiceclientData.Attribute(EInvoiceEnums.GSTIN.ToString()).Value != null)
                        _configData._headerData.AssignKeyValue(EInvoiceEnums.GSTIN.ToString(), eInvoiceclientData.Attribute(EInvoiceEnums.GSTIN.ToString()).Value);
                    if (eInvoiceclientData.Attribute(EInvoiceEnums.Status.ToString()).Value != null)
                    {
                        string status = eInvoiceclientData.Attribute(EInvoiceEnums.Status.ToString()).Value;
                        // "1" shows as Active; any other text, including the "0" written by a
                        // save, shows as In Active.
                        if (status == "1")
                        {
                            _configData._headerData.AssignKeyValue(EInvoiceEnums.Status.ToString(), "Active");
                        }
                        else
                        {
                            _configData._headerData.AssignKeyValue(EInvoiceEnums.Status.ToString(), "In Active");
                        }
                    }
                    this.ReadonlyColumn(EInvoiceEnums.GSTIN.ToString());
                    SaveAndUpdateBtnVisibleProcess();
                }
            }
            else
            {
                // With no record, Save is shown and Update hidden, so the first entry goes through
                // the Save path.
                UpdateBtnCollapsedProcess();
            }
        }

        private void SaveAndUpdateBtnVisibleProcess()
        {
            // Controls are found by column name among the header columns; a control that is
            // missing or is not a Button is left alone.
            UIElement saveBtn = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), EInvoiceEnums.SaveSettings.ToString()) as UIElement;
            if (saveBtn != null && saveBtn is Button)
            {
                ((Button)saveBtn).Visibility = Visibility.Collapsed;
            }
            UIElement updateBtn = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), EInvoiceEnums.Update.ToString()) as UIElement;
            if (updateBtn != null && updateBtn is Button)
            {
                ((Button)updateBtn).Visibility = Visibility.Visible;
            }
        }

        private void UpdateBtnCollapsedProcess()
        {
            UIElement saveBtn = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), EInvoiceEnums.SaveSettings.ToString()) as UIElement;
            if (saveBtn != null && saveBtn is Button)
            {
                ((Button)saveBtn).Visibility = Visibility.Visible;
            }
            UIElement updateBtn = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), EInvoiceEnums.Update.ToString()) as UIElement;
            if (updateBtn != null && updateBtn is Button)
            {
                ((Button)updateBtn).Visibility = Visibility.Collapsed;
            }
        }

        private void ReadonlyColumn(string colName)
        {
            // The header value carries its rendered control in Element; with no control there is
            // nothing to lock.
            FTransValuesData userData = _configData._headerData.GetValue(colName);
            if (userData != null && userData.Element != null)
            {
                FV2DesignerHelper fV2DesignerHelper = new FV2DesignerHelper();
                fV2DesignerHelper.GetUIElementAndSetReadOnly(userData.Element);
            }
        }

        async void GetAuthTokenProcess(){
            try
            {
                EInvHelper einv = new EInvHelper();
                // The status call is awaited before the token request, so the two never overlap.
                // Exceptions from either are caught here and never shown.
                await einv.GetEInvStatus(); 
                await einv.GetAuthToken();
            }
            catch { }
        }
    }
}
