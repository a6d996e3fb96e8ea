/*
 * Builds a WPF settings screen for the EWB API login details (GSTIN, user id and password) and
 * keeps them in two stores: a client authorization database reached through DataConnHelper and the
 * local dbo.GSP_EwbAPILoginDetails table. EWBSettingsDesign supplies the header column
 * definitions, and the screen configuration helper then adjusts them per role. The constructor
 * loads the authorization key and database name synchronously, then starts an asynchronous fetch
 * that fills the header fields and chooses which of the Save and Update buttons is visible. Header
 * button clicks are routed through ButtonProcess to save or update, refresh, or token requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Data;
using System.Xml.Linq;

using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalleTor.Constants;

using GarlaRex.ControlFactory;

using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using GarlaRex;

using FensaLia;

namespace ZendaVan.EInvoiceReports
{
    /// <summary>
    ///  Transaction
    /// </summary>
    public class EWBTaxProSettingsUC : LandevelBaseTrans
    {
        #region declaration

        /// <summary>
        /// Grid that the designer fills with header and body controls; MainGridProcess wraps it
        /// into mainGridPanel.
        /// </summary>
        public CustomGrid mainGrid;

        /// <summary>
        /// Outer panel returned by MainGridProcess; Design sets it as the control's Content.
        /// </summary>
        public CustomGrid mainGridPanel;

        /// <summary>
        /// Screen process helper that builds the outer panel and runs the loading process when the
        /// control is Loaded.
        /// </summary>
        public LandevelTransProcess _oth;

        /// <summary>
        /// Designer bound to this control; it lays out the header and body and finds header
        /// controls by column name.
        /// </summary>
        LandevelTransDesigner _dh;

        /// <summary>
        /// Connection helper shared by the fetch and save calls to the client authorization
        /// database.
        /// </summary>
        DataConnHelper _dch;

        /// <summary>
        /// Authorization key read from dbo.SecurityAuthorization; it stays null when that query
        /// returns nothing.
        /// </summary>
        private string _authkey;
        /// <summary>
        /// Database name sent as CompanyName on save; filled by GetDataBaseName.
        /// </summary>
        private string _dbName;
        #endregion

        #region Constructors

        /// <summary>
        /// View model built from the menu item data in the constructor.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Message helper used for the success and validation messages after save or update.
        /// </summary>
        GarlaRex.MSGHelper _msgh;

        /// <summary>
        /// Order matters here: _configData must hold its columns before MainGridProcess and Design
        /// use it, and _authkey must be loaded before GetData sends it.
        /// </summary>
        public EWBTaxProSettingsUC(LandevelMenuItemData fmData)
            : base(fmData)
        {

            // Keeps the menu item data for the view model and for ScreenLoadingProcess.
            FMData = fmData;

            // The view model is built from FMData, so FMData has to be assigned first.
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            _dch = new DataConnHelper();

            // A fresh features object that the system-defined columns are added to below.
            _configData = new FTransFeaturesData();

            // Adds the fixed header groups and columns; the same object comes back, so the
            // assignment keeps the reference unchanged.
            _configData = new EWBSettingsDesign(this).GetSystemDefinedColumns(_configData);
            // Applies the saved screen configuration for this menu item and the logged-in user's
            // role on top of the system-defined columns.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            mainGridPanel = _oth.MainGridProcess(mainGrid);

            // Design needs _configData and mainGridPanel, so it runs after both are ready.
            Design();
            // Loading process is deferred to the Loaded event so it runs once the control is in
            // the visual tree.
            this.Loaded += BaseTransaction_Loaded;

            // Both lookups run synchronously, so _authkey and _dbName are set before the fetch
            // started by GetData builds its XML.
            GetAuthKey();
            GetDataBaseName();
            // Fire-and-forget: the constructor returns when GetData reaches its first await, and
            // the fields are filled later.
            GetData();
        }

        /// <summary>
        /// Async void wrapper so the constructor and the Refresh button can start the fetch without
        /// awaiting it.
        /// </summary>
        async void GetData()
        {
            await GetDataFromLandevel();
        }

        /// <summary>
        /// Runs the shared loading process with the edit transaction id, the viewClicked flag, the
        /// menu data and this control.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// Puts the outer panel on screen, then lays out the header and body into mainGrid.
        /// </summary>
        void Design()
        {
            this.Content = mainGridPanel;

            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            // BodyDesignProcess returns the grid to use, so mainGrid is replaced by its result.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles clicks on header buttons; every click, handled or not, still reaches the base
        /// ButtonProcess.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Header addresses come from FTabs values such as "H0", so only header columns pass
            // this check.
            if (columnData.Address.StartsWith("H"))
            {
                // Case labels match the column names made in EWBSettingsDesign, where
                // EWBEnums.SaveSettings.ToString() gives "SaveSettings", and so on; other names
                // are ignored here.
                switch (columnData.ColumnName)
                {
                    case "SaveSettings":
                        UploadButtonClick("Save");
                        break;
                    case "GetAuthToken":
                        GetAuthTokenProcess();
                        break;
                    case "Update":
                        UploadButtonClick("Update");
                        break;
                    case "Refresh":
                        GetData();
                        break;
                }
            }
            // The base handler runs after the dispatch above, but the async save or fetch started
            // above may still be in progress.
            return base.ButtonProcess(sender, columnData, rowData);
        }
        #endregion

        #region UploadButtonProcess

        /// <summary>
        /// Async void wrapper so the synchronous ButtonProcess can start the save without awaiting
        /// it.
        /// </summary>
        async void UploadButtonClick(string type)
        {
            await UploadButtonProcess(type);
        }

        /// <summary>
        /// Saves the three login fields, first to the client authorization database and then to the
        /// local table; type only picks the success message.
        /// </summary>
        async Task UploadButtonProcess(string type)
        {
            // All three of user id, password and GSTIN must be non-empty; if any is missing,
            // nothing is sent.
            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EWBEnums.EWBUserId.ToString())) &&
                !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EWBEnums.EWBPassword.ToString())) &&
                !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(EWBEnums.EWBGSTIN.ToString())))
            {

                // Request payload: company name, authorization key and machine id identify the
                // client, the three fields carry the login, and Status is sent as 0.
                XElement clientXE = new XElement("GSPData",
                    new XAttribute("CompanyName", _dbName),
                    new XAttribute("AuthorizedKey", _authkey),
                    new XAttribute("MachineId", LoginUserSession._serverMachineId),
                    new XAttribute("EwbGSTIN", _configData._headerData.GetStringTValue(EWBEnums.EWBGSTIN.ToString())),
                    new XAttribute("EwbUserID", _configData._headerData.GetStringTValue(EWBEnums.EWBUserId.ToString())),
                    new XAttribute("EwbPassword", _configData._headerData.GetStringTValue(EWBEnums.EWBPassword.ToString())),
                    new XAttribute("Status", 0)
                    );

                // Sends the payload with the SaveLandevelClientData transaction type; an empty
                // result string counts as success.
                string clientresult = await _dch.GetXMLResultFromClientAuthDB(SPName.spCRUD_EWBAPILoginDetails.ToString(), clientXE, TransType.SaveLandevelClientData.ToString());

                // The local table is written only when the client database call returned an empty
                // result.
                if (string.IsNullOrEmpty(clientresult))
                {
                    StringBuilder sb = new StringBuilder();
                    // Clears every row first, so the table keeps exactly the one login row
                    // inserted next.
                    string query = "Delete from dbo.GSP_EwbAPILoginDetails";
                    // Each value goes through SqlEscape, so a quote inside a field stays part of
                    // the value instead of ending the SQL string literal.
                    string insertQuery = "Insert Into dbo.GSP_EwbAPILoginDetails(EwbGSTIN,EwbUserId,EwbPassword) Values('"
                           + SqlEscape(_configData._headerData.GetStringTValue(EWBEnums.EWBGSTIN.ToString())) + "','"
                              + SqlEscape(_configData._headerData.GetStringTValue(EWBEnums.EWBUserId.ToString())) + "','"
                               + SqlEscape(_configData._headerData.GetStringTValue(EWBEnums.EWBPassword.ToString())) + "')";
                    sb.AppendLine(query);
                    sb.AppendLine(insertQuery);
                    // Delete and insert are sent together as one two-line batch; again an empty
                    // result means success.
                    string result = new GetDataBaseResultHelper().GetResultFromDB(sb.ToString());
                    // No message is shown when either result is non-empty.
                    if (string.IsNullOrEmpty(result))
                    {
                        // "Save" and "Update" both run the same delete-and-insert and differ only
                        // in the message text.
                        if (type == "Save")
                        {
                            _msgh.MessageBox(MessageType.Successful, "Setup saved successfully.");
                        }
                        else if (type == "Update")
                        {
                            _msgh.MessageBox(MessageType.Successful, "Setup updated successfully.");
                        }
                    }
                }
            }
            else
            {
                // Shown whenever any of the three required fields is empty.
                _msgh.MessageBox(MessageType.Successful, "Please Enter Valid Fields");
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL literal.
        /// </summary>
        static string SqlEscape(string value)
        {
            // Example: the value O'Neil becomes O''Neil; a null stays null, and concatenating null
            // in C# adds nothing, so the column gets an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Used once a stored login exists: hides Save and shows Update, so further changes go
        /// through Update.
        /// </summary>
        void SaveAndUpdateBtnVisibleProcess()
        {
            UIElement j = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), "SaveSettings") as UIElement;
            if (j != null)
            {
                if (j is Button)
                {
                    (j as Button).Visibility = Visibility.Collapsed;
                }
            }

            UIElement k = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), "Update") as UIElement;
            if (k != null)
            {
                if (k is Button)
                {
                    (k as Button).Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Used when no stored login exists: shows Save and hides Update.
        /// </summary>
        void UpdateBtnCollapsedProcess()
        {
            UIElement j = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), "SaveSettings") as UIElement;
            if (j != null)
            {
                if (j is Button)
                {
                    (j as Button).Visibility = Visibility.Visible;
                }
            }

            UIElement k = _dh.GetControlByColumnName(_configData.HeaderColsList.ToArray(), "Update") as UIElement;
            if (k != null)
            {
                if (k is Button)
                {
                    (k as Button).Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Reads the first AuthorizedKey row; an empty result leaves _authkey unchanged.
        /// </summary>
        void GetAuthKey()
        {
            // top(1) with no ORDER BY takes whichever row the server returns first.
            string SQLSelectAuthKey = "select top(1) AuthorizedKey from dbo.SecurityAuthorization ";
            string result = new GetDataBaseResultHelper().GetResultFromDB(SQLSelectAuthKey);
            if (!string.IsNullOrEmpty(result))
            {
                _authkey = result;
            }
        }
        /// <summary>
        /// Sets _dbName as a side effect and always returns an empty string, so callers must read
        /// _dbName instead of the return value.
        /// </summary>
        string GetDataBaseName()
        {
            string result = string.Empty;
            XElement xe = new XElement("Data");
            // An empty Data element is all the stored procedure is sent for this lookup.
            DataTable dtDataBaseDetails = new DataConnHelper().GetDataTableFromDataBase(SPName.spCRUD_GetDataBaseName.ToString(), xe, TransType.GetLandevelDataFromClient.ToString());
            if (dtDataBaseDetails != null && dtDataBaseDetails.Rows.Count > 0)
            {
                // Only the first row's DataBaseName is used; with no rows, _dbName keeps its
                // previous value.
                _dbName = dtDataBaseDetails.Rows[0]["DataBaseName"].ToString();
            }
            return result;
        }

        /// <summary>
        /// Fetches the stored login for this authorization key, writes it into the header fields,
        /// and sets the buttons and read-only state from whether a record came back.
        /// </summary>
        private async Task GetDataFromLandevel()
        {
            // Precondition: _authkey must already be set, because XAttribute rejects a null value.
            XElement clientXE = new XElement("GSPData",
                new XAttribute("AuthorizedKey", _authkey)
                );

            // Same stored procedure as the save path, called with the GetLandevelClientData
            // transaction type.
            string clientresult = await _dch.GetXMLResultFromClientAuthDB(SPName.spCRUD_EWBAPILoginDetails.ToString(), clientXE, TransType.GetLandevelClientData.ToString());

            // An empty result means there is no stored login, so the screen stays in Save mode.
            if (!string.IsNullOrEmpty(clientresult))
            {
                // Parse throws on malformed XML, and nothing here catches it.
                XElement eInvoiceclientData = XElement.Parse(clientresult);
                // Only a GSPData root is read; any other root leaves the fields and button
                // visibility unchanged.
                if (eInvoiceclientData.Name.ToString() == "GSPData")
                {
                    
                    // Attribute(...).Value is read directly, so each attribute is expected to be
                    // present.
                    if (eInvoiceclientData.Attribute("EwbUserID").Value != null)
                        _configData._headerData.AssignKeyValue(EWBEnums.EWBUserId.ToString(), eInvoiceclientData.Attribute("EwbUserID").Value);
                    if (eInvoiceclientData.Attribute("EwbPassword").Value != null)
                        _configData._headerData.AssignKeyValue(EWBEnums.EWBPassword.ToString(), eInvoiceclientData.Attribute("EwbPassword").Value);
                    if (eInvoiceclientData.Attribute("EwbGSTIN").Value != null)
                        _configData._headerData.AssignKeyValue(EWBEnums.EWBGSTIN.ToString(), eInvoiceclientData.Attribute("EwbGSTIN").Value);
                    // Status is shown as text rather than the raw flag.
                    if (eInvoiceclientData.Attribute("Status").Value != null)
                    {
                        string status = eInvoiceclientData.Attribute("Status").Value;
                        // Only the exact string "1" gives Active; "0", as sent by the save path,
                        // or any other value gives In Active.
                        if (status == "1")
                        {
                            _configData._headerData.AssignKeyValue(EWBEnums.Status.ToString(), "Active");
                        }
                        else
                        {
                            _configData._headerData.AssignKeyValue(EWBEnums.Status.ToString(), "In Active");
                        }
                    }
                    // A GSTIN that is already stored is locked against editing; user id and
                    // password stay editable.
                    ReadonlyColumn(EWBEnums.EWBGSTIN.ToString());
                    // A loaded record switches the screen from Save to Update.
                    SaveAndUpdateBtnVisibleProcess();
                }
            }
            else
            {
                // No stored record: Save is shown and Update hidden.
                UpdateBtnCollapsedProcess();
            } 
        }

        /// <summary>
        /// Makes the UI element bound to a header column read-only; nothing happens if the column
        /// or its element is missing.
        /// </summary>
        void ReadonlyColumn(string colName)
        {
            // Looks up the header value entry that holds the bound UI element for the column.
            FTransValuesData IsCheck = _configData._headerData.GetValue(colName);

            if (IsCheck != null && IsCheck.Element != null)
            {
                var fv2Helper = new GarlaRex.Helpers.FV2DesignerHelper();
                fv2Helper.GetUIElementAndSetReadOnly(IsCheck.Element);
            }
        }

        /// <summary>
        /// Runs the token steps in order: status query first, then token request.
        /// </summary>
        private async void GetAuthTokenProcess()
        {
            try
            {
                // A new helper is created per click, so nothing from earlier clicks is carried
                // over.
                EWBCancelHelper ewbh = new EWBCancelHelper();

                // GetAuthToken runs only after GetEwbStatus has finished; the empty catch below
                // ends the process silently if either throws.
                await ewbh.GetEwbStatus();
                await ewbh.GetAuthToken();
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// In this file Screen Configuration will be applied like System Defined and User Defined.
    /// </summary>
    public class EWBSettingsDesign
    {

        /// <summary>
        /// The owner passed to the constructor, cast to IFContextMenu; it is null when the owner
        /// does not implement that interface.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Accepts any object; the cast uses as, so a non-matching type does not throw.
        /// </summary>
        public EWBSettingsDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// To defines System Defined, here define System defined columns and groupboxes.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default view setting name for this screen to "EWB".
            configData.DefaultVS = "EWB";
            #region H0
            // Header group H0: a 40-unit-high strip holding the four action buttons.
            HFD H0 = new HFD();
            H0.MaxHeaderHeight = 40;
            H0.GridLength = 40;
            // The group's address is the "H0" text that every column in this group carries.
            H0.address = FTabs.H0.ToString();
            // The counter is pre-incremented, so the positions run 1 to 4: Save, Update, Refresh,
            // Get AuthToken.
            int H0Pos = 0;
            // ButtonProcess dispatches these buttons by their column names, and the Address
            // starting with "H" routes them there.
            configData.HeaderColsList.Add(SaveSettings(++H0Pos, H0.address));
            configData.HeaderColsList.Add(EWBUpdate(++H0Pos, H0.address));
            configData.HeaderColsList.Add(EWBRefresh(++H0Pos, H0.address));
            configData.HeaderColsList.Add(GetAuthToken(++H0Pos, H0.address));

            #endregion

            #region H1
            // Header group H1, "API Settings", has its client and GSP/ASP columns added to
            // HeaderColsList with positions 1 to 7.
            HFD H1 = new HFD();
            H1.MaxHeaderHeight = 400;
            H1.GridLength = 40;
            H1.GBName = "API Settings";
            H1.RowDefinitions = 0;
            H1.ColumnDefinitions = 0;
            H1.address = FTabs.H1.ToString();

            // Positions restart at 1 for each group, so a column is identified by its address
            // together with its position.
            int H1Pos = 0;
            configData.HeaderColsList.Add(ClientId(++H1Pos, H1.address));
            configData.HeaderColsList.Add(ClientSecret(++H1Pos, H1.address));
            configData.HeaderColsList.Add(GSPUserId(++H1Pos, H1.address));
            configData.HeaderColsList.Add(GSPName(++H1Pos, H1.address));
            configData.HeaderColsList.Add(ASPUserId(++H1Pos, H1.address));
            configData.HeaderColsList.Add(ASPPassword(++H1Pos, H1.address));
            configData.HeaderColsList.Add(BaseURL(++H1Pos, H1.address));
            #endregion

            #region H2
            // Header group H2, "API Login Details", holds the fields that the save and fetch paths
            // read and write.
            HFD H2 = new HFD();
            H2.MaxHeaderHeight = 400;
            H2.GridLength = 40;
            H2.GBName = "API Login Details";
            // Unlike H1, this group is given one row definition.
            H2.RowDefinitions = 1;
            H2.ColumnDefinitions = 0;
            H2.address = FTabs.H2.ToString();

            int H2Pos = 0;
            // Positions 1 to 4: GSTIN, user id, password and the read-only status text.
            configData.HeaderColsList.Add(EWBGSTIN(++H2Pos, H2.address));
            configData.HeaderColsList.Add(EWBUserId(++H2Pos, H2.address));
            configData.HeaderColsList.Add(EWBPassword(++H2Pos, H2.address));
            configData.HeaderColsList.Add(EWBStatus(++H2Pos, H2.address));

            #endregion

            // Group layouts are registered in the order H0, then H2.
            configData.HfdList.Add(H0);
            configData.HfdList.Add(H2);

            
            // Returns the same object it was given, now holding the added columns and groups.
            return configData;
        }

        /// <summary>
        /// Builds a list of screen-level functionality entries; the checks on the header and body
        /// group lists add nothing, so the list comes back empty.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screensEvents = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
            }
            return screensEvents;
        }


        /// <summary>
        /// Read-only text column for the client secret in the API Settings group.
        /// </summary>
        TransColumnPropertiesData ClientSecret(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.ClientSecret.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "Client Secret",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Read-only numeric column for the client id.
        /// </summary>
        TransColumnPropertiesData ClientId(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.ClientId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Client Id",
                IsReadOnly = true,
            };
            return col1;
        }

        TransColumnPropertiesData GSPUserId(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.GSPUserId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "GSP UserId",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Editable text column for the GSP name; it is not marked required.
        /// </summary>
        TransColumnPropertiesData GSPName(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.GSPName.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "GSP Name",
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Editable numeric column for the ASP user id, marked required.
        /// </summary>
        TransColumnPropertiesData ASPUserId(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.ASPUserId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "ASP UserId",
                IsRequired = true,
                IsReadOnly = false,
            };
            return col1;
        }

        TransColumnPropertiesData ASPPassword(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.ASPPassword.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "ASP Password",
                IsRequired = true,
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Editable required text column for the base URL.
        /// </summary>
        TransColumnPropertiesData BaseURL(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.BaseURL.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "Base URL",
                IsReadOnly = false,
                IsRequired = true,
            };
            return col1;
        }

        /// <summary>
        /// Required GSTIN column; once a stored record loads, ReadonlyColumn locks it.
        /// </summary>
        TransColumnPropertiesData EWBGSTIN(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.EWBGSTIN.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "EWB GSTIN",
                IsReadOnly = false,
                IsRequired = true,
            };
            return col1;
        }

        TransColumnPropertiesData EWBUserId(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.EWBUserId.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "EWB UserId",
                IsReadOnly = false,
                IsRequired = true,
            };
            return col1;
        }

        TransColumnPropertiesData EWBPassword(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.EWBPassword.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "EWB Password",
                IsRequired = true,
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Read-only status column; the fetch fills it with Active or In Active, never the raw
        /// flag.
        /// </summary>
        TransColumnPropertiesData EWBStatus(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.Status.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "Status",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Read-only text column captioned App_Key.
        /// </summary>
        TransColumnPropertiesData AppKey(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.AppKey.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "App_Key",
                IsReadOnly = true,
            };
            return col1;
        }

        TransColumnPropertiesData AuthToken(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.AuthToken.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "AuthToken",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Read-only text column captioned Token Exp.
        /// </summary>
        TransColumnPropertiesData TokenExp(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.TokenExp.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "Token Exp",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Read-only text column captioned SEK.
        /// </summary>
        TransColumnPropertiesData SEK(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.SEK.ToString(),
                DataType = FDataTypes.VarcharControl.ToString(),
                Position = position,
                Address = address,
                Caption = "SEK",
                IsReadOnly = true,
            };
            return col1;
        }

        /// <summary>
        /// Button column captioned Save; its visibility is toggled against Update after each fetch.
        /// </summary>
        TransColumnPropertiesData SaveSettings(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.SaveSettings.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Save",
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Button column whose name, Update, is what ButtonProcess matches to run an update.
        /// </summary>
        TransColumnPropertiesData EWBUpdate(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.Update.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Update",
                IsReadOnly = false,
            };
            return col1;
        }

        TransColumnPropertiesData EWBRefresh(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.Refresh.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Refresh",
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Button column that starts the token process; IsReadOnly is left at its default.
        /// </summary>
        TransColumnPropertiesData GetAuthToken(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.GetAuthToken.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Get AuthToken",
            };
            return col1;
        }

        /// <summary>
        /// Button column captioned Save Login Details, with the name from
        /// EWBEnums.SaveLoginDetails.
        /// </summary>
        TransColumnPropertiesData SaveLoginDetails(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.SaveLoginDetails.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Save Login Details",
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Button column captioned Default Production.
        /// </summary>
        TransColumnPropertiesData DefaultProduction(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.DefaultProduction.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Default Production",
                IsReadOnly = false,
            };
            return col1;
        }

        /// <summary>
        /// Button column captioned Default SandBox Setting.
        /// </summary>
        TransColumnPropertiesData DefaultSandBoxSetting(int position, string address)
        {
            TransColumnPropertiesData col1 = new TransColumnPropertiesData
            {
                ColumnName = EWBEnums.DefaultSandBoxSetting.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Default SandBox Setting",
                IsReadOnly = false,
            };
            return col1;
        }
    }
}
