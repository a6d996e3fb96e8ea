/*
 * Opens a modal window for searching the customer master table and for creating a new customer
 * from the header fields, then passes the chosen or created customer back to the parent row. The
 * constructor builds the header and body from the design, applies the role's screen settings and
 * blocks in ShowDialog. The Search, Clear and Fill buttons reach their handlers through
 * ButtonProcess. Search builds a LIKE query from the name and mobile number, clears the body and
 * fills it with matching rows. Fill copies a chosen row to the parent and closes. OK validates,
 * checks for duplicates, takes the next id from a database function, inserts the customer, copies
 * matching header values to the parent and closes. SQL text is built by concatenation, with single
 * quotes doubled by SqlText.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;

using FensaLia.Helpers;
using BrivaVio;

using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Helpers;

using GarlaRex.Rules;
using TalleTor.Rules;

namespace ZendaVan.LandevelDesigner
{
    public class FCustomerCreation : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        /// <summary>
        /// The parent row that receives the chosen or newly created customer's values.
        /// </summary>
        FTransDynamicData _rowData;
        public FCustomerCreation(FTransDynamicData rowData)
        {
            _rowData = rowData;

            _dh = new LandevelTransDesigner(this);

            mainGrid = new CustomGrid();
            FCCDesign fDesign = new FCCDesign(this);

            _configData = fDesign.GetCustomerCreationCols();

            //commom method execution
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(LandevelEnums.FOtherTabs.Customer_Creation), TalleTor.Constants.LoginUserSession._userRoleId, _configData); 

            LandevelTransProcess tDesign = new LandevelTransProcess();
            // The window shows the grid returned here, while the header and body below are built
            // into mainGrid.
            var subGrid = tDesign.MainGridProcess(mainGrid);

            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            cwin = new FICustomWindow(subGrid, "OK", "Close", "Customer  Creations", false, this);

            _configData = SetWindowHeightWidth(_configData);

            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += cwin_Loaded;
            cwin._ButtonOkClickEvent += btnOk_Click;
            // ShowDialog blocks, so the constructor returns only after the window has closed.
            cwin.ShowDialog();
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }
        /// <summary>
        /// A zero size means none was saved, so 400 by 600 is used; the same object is changed and
        /// returned.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;

            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 600;

            return configdata;
        }

        /// <summary>
        /// Header buttons are dispatched by name whatever the row; the body Fill button needs a
        /// non-null row. The base method is always called afterwards.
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
                        default:
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    if (rowData!=null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Fill":
                                FillingProcess(rowData);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

         /// <summary>
         /// An empty query means neither name nor mobile number was entered, so a warning is shown
         /// instead of searching.
         /// </summary>
         void SearchProcess()
        {
            var query = GetQuery();
            if (!string.IsNullOrEmpty(query))
            {
                var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                var bodyDataSource = new FIDevExpHelper().GetBodyDataSource(bfd);

                // The body is cleared before querying, so earlier results disappear even when the
                // new search finds nothing.
                bodyDataSource.Clear();

                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dt != null && dt.Rows.Count > 0)
                {
                    var bfdNew = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each result row starts from a default dictionary of the body's columns,
                        // so columns the query does not fill still exist with default values.
                        FTransDynamicData tData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bfdNew)));
                        if (dt.Rows[i]["CustomerId"] != null)
                            tData.AssignKeyValue(FColumnNames.CustomerId.ToString(), dt.Rows[i]["CustomerId"]);
                        if (dt.Rows[i]["Name"] != null)
                            tData.AssignKeyValue(FColumnNames.CustName.ToString(), dt.Rows[i]["Name"]);
                        if (dt.Rows[i]["MobileNo"] != null)
                            tData.AssignKeyValue(FColumnNames.CustMobileNo.ToString(), dt.Rows[i]["MobileNo"]);
                        if (dt.Rows[i]["Email"] != null)
                            tData.AssignKeyValue(FColumnNames.CustEmail.ToString(), dt.Rows[i]["Email"]);
                        // Address columns go through AddMemberToDict with the text form and the
                        // raw value, unlike the other columns, which use AssignKeyValue.
                        if (dt.Rows[i]["Address1"] != null)
                            tData.AddMemberToDict(FColumnNames.CustAddress1.ToString(), dt.Rows[i]["Address1"].ToString(), dt.Rows[i]["Address1"]);
                        if (dt.Rows[i]["Address2"] != null)
                            tData.AddMemberToDict(FColumnNames.CustAddress2.ToString(), dt.Rows[i]["Address2"].ToString(), dt.Rows[i]["Address2"]);
                        if (dt.Rows[i]["Address3"] != null)
                            tData.AddMemberToDict(FColumnNames.CustAddress3.ToString(), dt.Rows[i]["Address3"].ToString(), dt.Rows[i]["Address3"]);
                        if (dt.Rows[i]["GSTN"] != null)
                            tData.AssignKeyValue(FColumnNames.CustGSTN.ToString(), dt.Rows[i]["GSTN"]);

                        new FIDevExpHelper().AddItemsToSource(bfdNew, tData);
                    }
                    // The search fields are cleared only after results were found; on no match
                    // they stay, so the user can correct them.
                    _fdh.HeaderClearProcess(_configData);
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please Enter Valid Details.").ShowDialog();

                    //focus
                    new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
                }
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please Enter Name Or Mobile Number.").ShowDialog();

                //focus
                new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
            }
        }

         /// <summary>
         /// With both name and mobile entered, both must match as substrings (for example "Ra" and
         /// "98" give Name like '%Ra%' and MobileNo Like '%98%'); with only one entered, only that
         /// column is filtered; with neither, an empty string is returned.
         /// </summary>
         string GetQuery()
        {
            var queryString = string.Empty;
            var queryFront = "Select * from dbo." + FTables.FCustomerMst.ToString() + " where ";

            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) && !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())))
            {
                queryString = "Select * from dbo." + FTables.FCustomerMst.ToString() + " where "
            + " Name" + " " + " like " + "'%" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "%'" + " and " + " MobileNo" + "  Like " +
            "'%" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "%'";
            }

            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())))
            {
                queryFront = queryFront
            + " " + "Name" + " like " + "'%" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "%'";
                queryString = queryFront;
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())))
            {
                queryFront = queryFront + "MobileNo" + " " + " Like " +
                    "'%" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "%'";
                queryString = queryFront;
            }
            return queryString;
        }

        /// <summary>
        /// Doubles each single quote so a value such as O'Neil stays inside its quoted SQL literal;
        /// null is returned as null.
        /// </summary>
        static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Only CustomerId is set directly, as an int, and the remaining header fields are carried
        /// over from the chosen row; the window closes without setting OKClicked.
        /// </summary>
        void FillingProcess(FTransDynamicData rowData)
        {
            _rowData.AssignKeyValue(FColumnNames.CustomerId.ToString(), rowData.GetIntTValue(FColumnNames.CustomerId.ToString()));
            new LandevelFormulaAndFunctionProcess().CarryForwardButtonHeadersFeilds(_rowData,rowData._MyDict);
            cwin.Close();
        }
        /// <summary>
        /// Clears both the header inputs and the body results.
        /// </summary>
        void ClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (new LandevelTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
            {
                if (ColumnNameValidation())
                {
                    // The id is fetched only after validation and the duplicate check pass, and
                    // the insert lists its values positionally in the table's column order.
                    _configData._headerData.AssignKeyValue(FColumnNames.CustomerId.ToString(), GetMaxUserCustomerId());

                    var queryString = "Insert Into dbo." + FTables.FCustomerMst.ToString() + " values (" + _configData._headerData.GetIntTValue(FColumnNames.CustomerId.ToString()) + ",'" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "'," +
                                              "'" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "','" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustEmail.ToString()))
                  + "','" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustAddress1.ToString())) + "','" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustAddress2.ToString())) +
                          "','" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustAddress3.ToString())) + "','" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustGSTN.ToString())) + "')";
                    var insert = new GetDataBaseResultHelper().GetResultFromDB(queryString);
                    // An empty result counts as success; any other text is shown as an error and
                    // the window stays open.
                    if (string.IsNullOrEmpty(insert))
                    {
                        new CustomMessageBox(LandevelEnums.MessageType.Warning, "Customer Created Succesfully.").ShowDialog();
                        // Only keys the parent row already has, and only non-null values, are
                        // copied back, so the parent gains no new columns.
                        for (int i = 0; i < _configData._headerData._MyDict.Count(); i++)
                        {
                            var ele = _configData._headerData._MyDict.ElementAt(i);
                            if (_rowData._MyDict.ContainsKey(ele.Key))
                            {
                                if (ele.Value != null && ele.Value.TValue != null)
                                    _rowData.AssignKeyValue(ele.Key, ele.Value.TValue);
                            }
                        }
                        // The header is cleared after its values have been copied to the parent
                        // row.
                        _fdh.HeaderClearProcess(_configData);
                    }
                    else
                    {
                        new CustomMessageBox(LandevelEnums.MessageType.Error, insert).ShowDialog();
                        return;
                    }
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }
        /// <summary>
        /// A customer is a duplicate only when both Name and MobileNo match exactly; an empty
        /// result or "0" lets creation go ahead.
        /// </summary>
        bool ColumnNameValidation()
        {
            string queryString = "if exists ( select * from dbo." + FTables.FCustomerMst.ToString() + " where Name = '" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustName.ToString())) + "' and MobileNo = '" + SqlText(_configData._headerData.GetStringTValue(FColumnNames.CustMobileNo.ToString())) + "') select 1 else select 0";
            string value = new GetDataBaseResultHelper().GetResultFromDB(queryString);

            if (!string.IsNullOrEmpty(value))
            {
                if (value == "1")
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Warning, "Customer Already Exists").ShowDialog();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// An empty or non-numeric lId is replaced with "100" before it is inserted into the
        /// function call; an empty or unparsable result leaves the id at 0.
        /// </summary>
        int GetMaxUserCustomerId()
        {
            int customerId = 0;
            int lCode;
            string lId = TalleTor.Constants.LoginUserSession._lCodeId;
            if (string.IsNullOrEmpty(lId) || !Int32.TryParse(lId, out lCode))
                lId = "100";

            var queryString = "Select dbo.GetMaxFCustomerId(" + lId + ") ";
            string value = new GetDataBaseResultHelper().GetResultFromDB(queryString);
            if (!string.IsNullOrEmpty(value))
            {
                Int32.TryParse(value, out customerId);
            }
            return customerId;
        }
        public override FTransDynamicData MenuItemClick(Object sender)
        {
            if (sender != null)
            {
                CustomMenuItem currency = sender as CustomMenuItem;

                if (currency != null)
                {
                    // Only the "Delete" menu entry is handled, and it uses the plain row delete,
                    // unlike the charges window; everything else returns null.
                    if (currency.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(currency, _configData, this);
                    }
                }
            }
            return null;
        }
        
        public void GetConfigData(Object sender)
        {
            //Carry out the Master Button Clicking Process

            FConfigHelper fcf = new FConfigHelper();
            // After a successful reassignment, the window is closed and reopened for the same
            // parent row so the new configuration is used.
            if (fcf.AssignSubWindowConfiguration(LandevelEnums.FOtherTabs.Customer_Creation, _configData, this))
            {
                cwin.Close();

                new FCustomerCreation(_rowData);
            }
        }
            
        /// <summary>
        /// Returns fresh design defaults without a window size; the restore handler below adds the
        /// default size.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _transData;
            FCCDesign design = new FCCDesign();
            _transData = design.GetCustomerCreationCols();
            return _transData;
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _transData;
            FCCDesign design = new FCCDesign();
            _transData = design.GetCustomerCreationCols();
          
            _transData = SetWindowHeightWidth(_transData);
            return _transData;
        }
    }
}
