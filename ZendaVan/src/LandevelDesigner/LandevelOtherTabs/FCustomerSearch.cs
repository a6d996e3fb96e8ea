/*
 * Opens a modal customer lookup dialog. The user searches the customer master by name, mobile
 * number or both, sees the matches in a body grid, and the chosen customer is copied into the row
 * the dialog was opened for. The constructor builds the column layout, overlays the saved screen
 * settings for the logged-in user's role, designs the header and body into mainGrid and then
 * blocks in ShowDialog. Header buttons reach SearchProcess or ClearProcess through ButtonProcess.
 * A body Fill button, or OK with exactly one result row, goes through FillingProcess, which writes
 * into the caller's _rowData. _configData is shared by every step and holds both the header inputs
 * and the result rows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using TalleTor.LandevelDesigner;
using GarlaRex.Rules;
using System.Data;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;


namespace ZendaVan.LandevelDesigner.LandevelOtherTabs
{
    public class FCustomerSearch : LandevelBaseTrans, IFSubWindowConfig
    {
        #region Global Variables
        /// <summary>
        /// Designer that lays the header and body controls out from _configData and performs row
        /// deletion for the context menu.
        /// </summary>
        private LandevelTransDesigner _dh;
        /// <summary>
        /// Inner grid that receives the designed controls; it is nested inside the grid returned by
        /// MainGridProcess, and that outer grid is what the window shows.
        /// </summary>
        CustomGrid mainGrid;
        /// <summary>
        /// Kept as a field so the OK handler, FillingProcess and GetConfigData can close the
        /// dialog.
        /// </summary>
        public FICustomWindow cwin;
        /// <summary>
        /// Row of the calling screen that receives the selected customer's id and carried-forward
        /// fields; it is also handed to the new instance when the dialog is reopened.
        /// </summary>
        FTransDynamicData _rowData;
        #endregion

        public FCustomerSearch(FTransDynamicData rowData)
        {
            #region Variables Initialization
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            FCCDesign h_designcontrols = new FCCDesign(this);
            _configData = h_designcontrols.GetCustomerSearchCols();
            // The design's column layout is overlaid with the saved settings for the
            // CustomerSearch tab and the user's role, and the result replaces the design defaults.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CustomerSearch), LoginUserSession._userRoleId, _configData);          
            // Row definitions are added to mainGrid before the header and body are designed into
            // it; grid is the outer container passed to the window.
            CustomGrid grid = this.MainGridProcess();
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            // Body design returns the grid it filled, and that grid is stored back into mainGrid.
            mainGrid = this._dh.BodyDesignProcess(_configData, mainGrid);

            cwin = new FICustomWindow(grid, "OK", "Close", "Customer  Search", false,this);
            // A stored size of 0 means no size was saved, so defaults are applied before the
            // window is sized.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            #endregion
            // Handlers are attached before ShowDialog because ShowDialog is modal and the
            // constructor does not continue until the window closes.
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin._ButtonOkClickEvent += new GarlaRex.ControlFactory.FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.ShowDialog();
        }

        /// <summary>
        /// Runs once the window has loaded, so focus can be set on the first control of the
        /// configured screen.
        /// </summary>
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper focusHelper = new FControlsFocusHelper();
            focusHelper.ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Treats a height or width of 0 as unset and substitutes 450 high and 550 wide; non-zero
        /// values pass through unchanged.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 450;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 550;

            return configdata;
        }

        /// <summary>
        /// Builds the outer grid and gives mainGrid three rows: the first two size to their content
        /// and the third takes the remaining height. mainGrid is then nested inside the outer grid,
        /// which is returned.
        /// </summary>
        public CustomGrid MainGridProcess()
        {
            #region Main Grid

            #region Variables Initialization
            CustomGrid grid = new CustomGrid();
            #endregion

            #region Grid Row Cols Defination
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());

            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            #endregion

            grid.Children.Add(mainGrid);
            #endregion

            return grid;
        }

        /// <summary>
        /// Header validation runs first, and body validation runs only if it passes, each with its
        /// own helper. When both pass, OKClicked is set so the caller can tell OK from Close. If
        /// the search left exactly one row, that row is filled into the caller's row automatically;
        /// with zero or several rows nothing is filled. The dialog is then closed and the inputs
        /// and results are cleared.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LandevelTransValidationHelper validationhelper = new LandevelTransValidationHelper();
            if (validationhelper.HeaderValidation(_configData, _configData._headerData))
            {
                validationhelper = new LandevelTransValidationHelper();
                if (validationhelper.BodyValidation(_configData))
                {
                    cwin.OKClicked = true;
                    BFD bfd = this._fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    if (bfd.dgBody._bodyDataSource.Count == 1)
                    {
                        FillingProcess(bfd.dgBody._bodyDataSource[0]);
                    }
                    cwin.Close();
                    ClearProcess();
                }
            }
        }

        #region Methods
        /// <summary>
        /// Dispatches designer buttons by address prefix. Columns whose Address starts with H are
        /// header buttons (Search, Clear); those starting with B are body row buttons (Fill,
        /// handled only when a row is supplied). Other names fall through, and base.ButtonProcess
        /// is called in every case, including null columnData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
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
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Fill":
                                FillingProcess(rowData);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Clears both the header inputs and the body result rows.
        /// </summary>
        private void ClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        /// <summary>
        /// Runs a search only when GetQuery produced SQL, that is when a name or a mobile number
        /// was entered; otherwise it shows a warning and leaves the grid untouched.
        /// </summary>
        private void SearchProcess()
        {
            string sql = GetQuery();
            if (!string.IsNullOrEmpty(sql))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                ObservableCollection<FTransDynamicData> dSource = new FIDevExpHelper().GetBodyDataSource(bfd);
                // Previous results are removed before the new query runs, so a search with no
                // matches leaves the body empty.
                dSource.Clear();
                DataTable dtSearch = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
                if (dtSearch != null && dtSearch.Rows.Count > 0)
                {
                    BFD p_bfd = this._fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    for (int i = 0; i < dtSearch.Rows.Count; i++)
                    {
                        // Each result row starts from the body's default dictionary, so every body
                        // column exists before database values are assigned.
                        FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(p_bfd)));
                        // Database columns CustomerId, Name, MobileNo, Email and GSTN are written
                        // to the matching body columns with AssignKeyValue.
                        if (dtSearch.Rows[i]["CustomerId"] != null)
                            rowData.AssignKeyValue(FColumnNames.CustomerId.ToString(), dtSearch.Rows[i]["CustomerId"]);
                        if (dtSearch.Rows[i]["Name"] != null)
                            rowData.AssignKeyValue(FColumnNames.CustName.ToString(), dtSearch.Rows[i]["Name"]);
                        if (dtSearch.Rows[i]["MobileNo"] != null)
                            rowData.AssignKeyValue(FColumnNames.CustMobileNo.ToString(), dtSearch.Rows[i]["MobileNo"]);
                        if (dtSearch.Rows[i]["Email"] != null)
                            rowData.AssignKeyValue(FColumnNames.CustEmail.ToString(), dtSearch.Rows[i]["Email"]);
                        // The three address columns go through AddMemberToDict, which receives
                        // both the text form and the raw value, unlike the other fields.
                        if (dtSearch.Rows[i]["Address1"] != null)
                            rowData.AddMemberToDict(FColumnNames.CustAddress1.ToString(),dtSearch.Rows[i]["Address1"].ToString(), dtSearch.Rows[i]["Address1"]);
                        if (dtSearch.Rows[i]["Address2"] != null)
                            rowData.AddMemberToDict(FColumnNames.CustAddress2.ToString(), dtSearch.Rows[i]["Address2"].ToString(), dtSearch.Rows[i]["Address2"]);
                        if (dtSearch.Rows[i]["Address3"] != null)
                            rowData.AddMemberToDict(FColumnNames.CustAddress3.ToString(), dtSearch.Rows[i]["Address3"].ToString(), dtSearch.Rows[i]["Address3"]);
                        if(dtSearch.Rows[i]["GSTN"]!=null)
                            rowData.AssignKeyValue(FColumnNames.CustGSTN.ToString(), dtSearch.Rows[i]["GSTN"]);

                        new FIDevExpHelper().AddItemsToSource(p_bfd, rowData);
                    }
                }
                else
                    new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Enter Valid Details.").ShowDialog();

                // Header inputs are cleared after every search that ran, whether or not any rows
                // were found.
                _fdh.HeaderClearProcess(_configData);
            }
            else
                new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Enter Name Or Mobile Number.").ShowDialog();

        }        

        /// <summary>
        /// Builds the search SQL from the header's name and mobile number. With both filled, it
        /// produces Name and MobileNo LIKE conditions joined by AND. With only one filled, it
        /// produces a single LIKE condition. With neither, it returns an empty string, which
        /// SearchProcess treats as missing input. Example: name Ra with no mobile number yields
        /// "... where  Name like '%Ra%'", which matches any name containing Ra.
        /// </summary>
        private string GetQuery()
        {
            string sql = string.Empty;
            string lastString = "Select * from dbo." + FTables.FCustomerMst.ToString() + " where ";

            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) &&
                !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())))
            {
                // query for name and mobile no 
                sql = "Select * from dbo." + FTables.FCustomerMst.ToString() + " where  Name  like '%" + EscapeSqlValue(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "%' and  MobileNo  Like '%" + EscapeSqlValue(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "%'";
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())))
            {
                // query for name
                lastString += " Name like '%" + EscapeSqlValue(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "%'";
                sql = lastString;
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())))
            {
                // query for mobile no
                lastString += "MobileNo  Like '%" + EscapeSqlValue(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "%'";
                sql = lastString;
            }
            else
                sql = string.Empty;

            return sql;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal (ab'c becomes
        /// ab''c); null is returned as null.
        /// </summary>
        private string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies the chosen customer's id into the caller's row as an int, carries the selected
        /// row's dictionary fields over through the formula helper, and then closes the dialog.
        /// </summary>
        private void FillingProcess(FTransDynamicData rowData)
        {
            _rowData.AssignKeyValue(FColumnNames.CustomerId.ToString(), rowData.GetIntTValue(FColumnNames.CustomerId.ToString()));
            LandevelFormulaAndFunctionProcess fhelper = new LandevelFormulaAndFunctionProcess();  
            fhelper.CarryForwardButtonHeadersFeilds(_rowData,rowData._MyDict);         
            cwin.Close();
         }
        #endregion

        #region Context Menu Process Start
        /// <summary>
        /// Only a Delete item is handled, and it returns the designer's delete result; any other
        /// item, a sender that is not a CustomMenuItem, or null returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    switch (item.Header.ToString())
                    {
                        case "Delete":
                            return this._dh.RowDeleteProcess(item, this._configData, this);
                    }
                }
            }
            return null;
        }
        #endregion

        #region Sub Window Config Methods
        /// <summary>
        /// Once the sub-window configuration has been saved, the dialog is closed and a new
        /// FCustomerSearch is opened for the same caller row so the new layout takes effect; the
        /// new instance shows its own modal dialog.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.CustomerSearch, this._configData, this))
            {
                cwin.Close();
                new FCustomerSearch(this._rowData);
            }
        }

        /// <summary>
        /// Returns the design's column layout without the saved screen settings or the default
        /// window size.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new FCCDesign(this).GetCustomerSearchCols();
        }

        /// <summary>
        /// Restore returns the design's column layout with the default window size applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData = new FCCDesign(this).GetCustomerSearchCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
        #endregion
    }
}
