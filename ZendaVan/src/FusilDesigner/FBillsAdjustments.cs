/*
 * Shows a modal bills-adjustments window for one parent transaction row and writes the user's
 * adjustments back into that row. The constructor runs the whole flow. It loads a stored query
 * from the FusilBA table, fills its @@#-delimited placeholders from the row and the login session,
 * and runs it. It then builds read-only grid columns from the result columns and either restores
 * adjustments saved earlier in the row or loads the query rows. Checkbox handlers spread an amount
 * over the pending balances. OK stores the whole configuration back into the row under the BA key,
 * which is what a later reopening restores.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System.Data;
using static GarlaRex.Data.GenConstants;
using System.Text.RegularExpressions;
using TalleTor.FusilEnums;
using Helpers = ZendaVan.BriroRen.Helpers;
using GarlaRex.Data;

namespace ZendaVan.FusilDesigner
{
    public class FBillsAdjustments : FusilBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Design helper bound to this window; it builds the header and body and handles row
        /// deletion against _configData.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Inner grid that receives the header and body; MainGridProcess gives it three rows and
        /// wraps it in the outer grid handed to the window.
        /// </summary>
        CustomGrid mainGrid;//fusil grid variable creation
        public FICustomWindow cwin;
        /// <summary>
        /// Parent transaction row: the source of placeholder values and amounts, and the target
        /// that receives the BA configuration and carried-forward totals on OK.
        /// </summary>
        FTransDynamicData _rowData;
        /// <summary>
        /// Kept so that GetConfigData can rebuild the window with the same pending type.
        /// </summary>
        int _pendingType;
        /// <summary>
        /// Opens the bills adjustments window for the given row and pending type
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="pendingType"></param>
        public FBillsAdjustments(FTransDynamicData rowData, int pendingType)
        {
            // Both fields must be set before the design call, which reads _rowData and
            // _pendingType; that call also ends in ShowDialog, so the constructor does not return
            // until the window closes.
            _rowData = rowData;
            _pendingType = pendingType;
            _dh = new FusilTransDesigner(this);//Intializing Design helper connected to base trans
            mainGrid = new CustomGrid();//Empting the main grid
            BANewDesingAndFillingProcess(_pendingType);//For Scraping Desing process(for both RV/PV).
        }
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper cf = new FControlsFocusHelper();
            cf.ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Method is used to design main grid in fusil control
        /// </summary>
        /// <returns>Return's the bill adjustment grid</returns>
        public CustomGrid MainGridProcess()
        {
            // Adds three rows to the shared mainGrid and wraps it in a new outer grid; each call
            // appends three more rows, so it is called once per design.
            CustomGrid _maingrid = new CustomGrid();//Custom grid initialisation
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5,GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45,GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50,GridUnitType.Star);          
            //Adding Top Grid
            _maingrid.Children.Add(mainGrid);
            return _maingrid;
        }

        /// <summary>
        /// Method is used to configure window height and width based on config data
        /// </summary>
        /// <param name="configdata">Return Config Data</param>
        /// <returns>Return's the Config DATA</returns>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // A size of 0 is taken as unset and replaced by the 550 x 850 default; the same object
            // is changed and returned.
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 550;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 850;
            return configdata;
        }

        /// <summary>
        /// Only a context-menu item whose header is "Delete" is handled, through the design helper;
        /// any other sender or header returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if(cm!=null)
                {
                    if(cm.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(cm, _configData,this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// When the B1 grid has rows, the header must pass validation before the window closes;
        /// with no rows it closes without validation. In both cases the full configuration is
        /// stored in the row under BA and the body totals are carried forward into it.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            //Checking grid contains atleast certain number of data
            BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
            if (_bfd.dgBody._bodyDataSource.Count() >0)
            {
                FusilTransValidationHelper fvh = new FusilTransValidationHelper();
                if(fvh.HeaderValidation(_configData,_configData._headerData))
                {
                    //Closing Event
                    cwin.OKClicked = true;
                    _rowData.AssignKeyValue(Helpers.FColumnNames.BA.ToString(), _configData);
                    FusilFormulaAndFunctionProcess RutValidation = new FusilFormulaAndFunctionProcess();
                    RutValidation.CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                    cwin.Close();
                }
            }
            else
            {
                //Closing Event
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(Helpers.FColumnNames.BA.ToString(), _configData);
                FusilFormulaAndFunctionProcess RutValidation = new FusilFormulaAndFunctionProcess();
                RutValidation.CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
        }
        
        //FILL
        //B1
        public void BANewDesingAndFillingProcess(int pendingTypeId)
        {
            //Get Resource from fusil Ba sp.
            FusilBAData _bAData = new FusilBAData();

            //Get Query From Table
            string _query = "Select * from dbo."+Helpers.FTables.FusilBA.ToString();
            // The first row of the FusilBA table supplies the query template and the MultiBranch
            // flag; with no rows the query stays empty and no window is opened.
            DataTable _Resourcequerydata = new GetDataBaseResultHelper().GetDataTableByQuery(_query);
            if (_Resourcequerydata != null && _Resourcequerydata.Rows.Count > 0)
            {
                _bAData.Query = _Resourcequerydata.Rows[0]["Query"].ToString();
                _bAData.MultiBranch = Convert.ToInt32(_Resourcequerydata.Rows[0]["MultiBranch"]);
            }
            if (!string.IsNullOrEmpty(_bAData.Query))
            {
                //Get the Data From Query
                String[] pvalue = Regex.Split(_bAData.Query, "@@#");
                if (pvalue != null && pvalue.Count() > 0)
                {
                    foreach (string st in pvalue)
                    {
                        // The check runs against the query as replaced so far, so a token is
                        // handled once: Replace swaps every occurrence together, and later
                        // duplicate pieces no longer match.
                        if (_bAData.Query.Contains("@@#" + st + "@@#"))
                        {
                            // Stays empty when no value is found, so the marker is replaced with
                            // nothing.
                            string actualValue = string.Empty;
                            //Replace the value
                            if (st.Equals(GenConstants.FColumnNames.PendingTypeId))
                                actualValue = pendingTypeId.ToString();
                            else if (st.Equals(GenConstants.FColumnNames.Branch))
                            {
                                // MultiBranch 1 builds the value from every branch id in the
                                // user's session list through PrepareQueryHelper; any other value
                                // uses the single branch of the row.
                                if(_bAData.MultiBranch == 1)
                                {
                                    //Add Brach List
                                    List<string> Branchlist = new List<string>();
                                    for (int j = 0; j < LoginUserSession._userRequiredBranchesList.Count(); j++)
                                    {
                                        Branchlist.Add(LoginUserSession._userRequiredBranchesList[j].BranchId.ToString());
                                    }
                                    PrepareQueryHelper _pathash = new PrepareQueryHelper();
                                    actualValue = _pathash.list(Branchlist);
                                }
                                else
                                {
                                    // Takes the Branch column when the row has it, otherwise
                                    // TransBranch.
                                    long branch = 0;
                                    if (_rowData._MyDict.ContainsKey(Helpers.FColumnNames.Branch.ToString()))
                                        branch = _rowData.GetCMDTValue(Helpers.FColumnNames.Branch.ToString()).Id;
                                    else
                                        branch = _rowData.GetCMDTValue(FCols.TransBranch.ToString()).Id;
                                    actualValue = branch.ToString();
                                }
                            }

                            else if (st.Equals(GenConstants.FColumnNames.Party))
                            {
                                // Takes the Party column when the row has it, otherwise
                                // PartyHeader.
                                long party = 0;
                                if (_rowData._MyDict.ContainsKey(Helpers.FColumnNames.Party.ToString()))
                                    party = _rowData.GetCMDTValue(Helpers.FColumnNames.Party.ToString()).Id;
                                else
                                    party = _rowData.GetCMDTValue(FCols.PartyHeader.ToString()).Id;
                                actualValue = party.ToString();
                            }
                            else
                            {
                                // Any other token is looked up as a column of the row; single
                                // quotes in the formatted value are doubled so it can sit inside a
                                // quoted SQL literal.
                                FTransValuesData cv = _rowData.GetValue(st);
                                if (cv != null && cv.TValue != null)
                                {
                                    FV2DesignerHelper _hp = new FV2DesignerHelper();
                                    actualValue = _hp.GetValueForFilling(cv.DataType, cv.TValue).ToString().Replace("'", "''");
                                }
                            }
                            _bAData.Query = _bAData.Query.Replace("@@#" + st + "@@#", actualValue).Trim();
                        }
                    }
                }
                //After _query modification the data assigned
                DataTable dtForBA = new GetDataBaseResultHelper().GetDataTableByQuery(_bAData.Query);
                // The window is designed and shown only when the filled query returns a table,
                // even an empty one.
                if (dtForBA != null)
                {
                    GetWindowDesingByColumns(dtForBA);
                }
            }
        }

        /// <summary>
        /// Method is used to get Window Design By Columns
        /// </summary>
        /// <param name="dt">Take DataTable</param>
        private void GetWindowDesingByColumns(DataTable dt)
        {
            //Get All Header Column Names
            List<TransColumnPropertiesData> listtrans = new List<TransColumnPropertiesData>();
            // Each result column becomes a read-only B1 column 120 wide. Position is the running
            // count, so columns keep the query's order.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                TransColumnPropertiesData trancolumn = new TransColumnPropertiesData();
                // Only columns of .NET type Decimal are treated as decimal; every other type, text
                // included, is marked Numeric.
                if (dt.Columns[i].DataType.Name.Equals("Decimal"))
                {
                    trancolumn.DataType = FDataTypes.Decimal.ToString();
                }
                else
                {
                    trancolumn.DataType = FDataTypes.Numeric.ToString();
                }
                trancolumn.Width = 120;
                trancolumn.ColumnName = dt.Columns[i].ColumnName;
                trancolumn.IsReadOnly = true;
                trancolumn.Address = Helpers.FTabs.B1.ToString();
                trancolumn.Position = listtrans.Count();
                //Set IsHidden
                if (trancolumn.ColumnName.Equals(GenConstants.FColumnNames.BAPendingId))
                {
                    // The pending id stays hidden but is mapped to the PendingId column of
                    // FBillsAdj, so it travels with the saved row.
                    trancolumn.IsHidden = true;
                    trancolumn.TableName = Helpers.FTables.FBillsAdj.ToString();
                    trancolumn.TableColumnName = Helpers.FTableColumns.PendingId.ToString();
                }
                if (trancolumn.ColumnName.Equals(GenConstants.FColumnNames.AgainstTransId))
                {
                    trancolumn.IsHidden = true;
                }
                
               
                listtrans.Add(trancolumn);
            }
            //Get Bills Adjustments Configuration Data
            FBADesign ctrlHelperForBA = new FBADesign(this);
            // Replaces any earlier _configData with the BA layout built from these columns; the
            // functionality list and the role-based screen configuration are then applied on top
            // of it.
            _configData = ctrlHelperForBA.GetBACols(listtrans);

            //Function
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            _configData.screenFunctionalityList.AddRange(ctrlHelperForBA.GetFunctionality(_configData));
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.BillsAdjustments), LoginUserSession._userRoleId, _configData);

            // The outer grid must exist before the header and body are designed into mainGrid,
            // which it wraps.
            CustomGrid _maingrid = MainGridProcess();

            //Create Header 
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            //Create Body
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            //To assign Existing Data
            if (_rowData.GetTValue(Helpers.FColumnNames.BA.ToString()) != null && _rowData.GetTValue(Helpers.FColumnNames.BA.ToString()) is FTransFeaturesData)
            {
                // Adjustments saved by an earlier OK take precedence over fresh query rows.
                GetExistingData((FTransFeaturesData)_rowData.GetTValue(Helpers.FColumnNames.BA.ToString()));
            }
            else
            {
                // Each query row becomes a body row built from the body's default dictionary; only
                // result columns that exist in that dictionary are copied.
                BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    FTransDynamicData rowdata = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_bfd.dgBody._bodyDict));
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (rowdata._MyDict.ContainsKey(dt.Columns[i].ColumnName))
                            rowdata.AssignKeyValue(dt.Columns[i].ColumnName, dt.Rows[j][dt.Columns[i].ColumnName]);
                    }
                    _bfd.dgBody._bodyDataSource.Add(rowdata);
                }
            }

            //Window
            cwin = new FICustomWindow(_maingrid, "OK", "Close", "Bills Adjustments", false, this);
            // Applies the 550 x 850 default when the configuration leaves the size at 0.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += cwin_Loaded;
            cwin._ButtonOkClickEvent += btnOk_Click;
            // Blocks until the window closes; the OK handler and focus handler are attached first
            // so they take effect during the dialog.
            cwin.ShowDialog();//OTS Window opening
        }

        /// <summary>
        /// Method is used to get Existing Data
        /// </summary>
        /// <param name="existConfigData">Take Config Data</param>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            // Header values are copied key by key for every key of the freshly designed header,
            // taken from the saved header.
            for (int i = 0; i < _configData._headerData._MyDict.Count(); i++)
            {
                KeyValuePair<string, FTransValuesData> _hdata = _configData._headerData._MyDict.ElementAt(i);
                if (_configData._headerData._MyDict.ContainsKey(_hdata.Key))
                    _configData._headerData.AssignKeyValue(_hdata.Key, existConfigData._headerData.GetTValue(_hdata.Key));
            }
            // Each saved body with rows is matched by address to the current body, placed in a new
            // collection and rebound, and its summary is recomputed.
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD _bfdtemp = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        _bfdtemp.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        _bfdtemp.dgBody.ItemsSource = _bfdtemp.dgBody._bodyDataSource;
                        _bfdtemp.dgBody.UpdateSummaryData(_bfdtemp);
                    }
                }
            }
        }

        /// <summary>
        /// Header checkboxes (address starting with H) drive auto-adjust; body checkboxes (address
        /// starting with B) need a row and drive a single-row adjust. The base handler always runs
        /// afterwards and supplies the return value.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(Helpers.FTabs.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case GenConstants.FColumnNames.BAAutoAdjust:
                            AutoAdjustCheckBoxProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case GenConstants.FColumnNames.BAAdjust:
                                AdjustCheckboxProcess(rowData);
                                break;
                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Method is used to spread the amount over the pending balances
        /// </summary>
        private void AutoAdjustCheckBoxProcess()
        {
            // Checked: the amount (HAmount if the row has it, else BillValue) fills the balances
            // in grid order. For 1000 over balances 400, 500, 300, 200, the adjustments are 400,
            // 500, 100, 0. Unchecked: every adjustment is reset to 0.
            if (_configData._headerData.GetBooleanTValue(GenConstants.FColumnNames.BAAutoAdjust))
            {
                decimal _Amount = _rowData.GetDecimalTValue(GenConstants.FColumnNames.BillValue);
                if (_rowData._MyDict.ContainsKey(GenConstants.FColumnNames.HAmount))
                    _Amount = _rowData.GetDecimalTValue(GenConstants.FColumnNames.HAmount);
                // An amount of 0 or less leaves the current adjustments unchanged.
                if (_Amount > 0)
                {
                    decimal _remainingVal = 0;
                    _remainingVal = _Amount;
                    BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
                    for (int i = 0; i < _bfd.dgBody._bodyDataSource.Count(); i++)
                    {
                        if (_remainingVal > 0)
                        {
                            decimal _Balanceamount = _bfd.dgBody._bodyDataSource[i].GetDecimalTValue(GenConstants.FColumnNames.BABalance);
                            // When the remainder exceeds the balance, the full balance is taken
                            // and the loop moves on.
                            if (_remainingVal > _Balanceamount)
                            {
                                _remainingVal = _remainingVal - _Balanceamount;
                                _bfd.dgBody._bodyDataSource[i].AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, _Balanceamount);
                            }
                            else
                            {
                                if (_remainingVal == _Balanceamount)
                                    _bfd.dgBody._bodyDataSource[i].AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, _Balanceamount);
                                else
                                {
                                    _bfd.dgBody._bodyDataSource[i].AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, _remainingVal);
                                }

                                // Deducts what was just assigned; after a partial fill this leaves
                                // 0, so all later rows get 0.
                                _remainingVal -= _bfd.dgBody._bodyDataSource[i].GetDecimalTValue(GenConstants.FColumnNames.BAAdjustments);
                            }
                        }
                        else
                        {
                            _bfd.dgBody._bodyDataSource[i].AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, Convert.ToDecimal(0));
                        }
                    }
                    _bfd.dgBody.UpdateSummaryData(_bfd);
                }
            }
            else
            {
                //Adjust Amount assigned 0
                BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
                // Clearing the auto-adjust box resets every row, including any adjusted by hand.
                for (int i = 0; i < _bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    _bfd.dgBody._bodyDataSource[i].AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, Convert.ToDecimal(0));
                }
                 _bfd.dgBody.UpdateSummaryData(_bfd);
            }
        }

        /// <summary>
        /// Method is used to adjust the amount for all check the value
        /// </summary>
        /// <param name="rowData">Take's the Row Data</param>
        private void AdjustCheckboxProcess(FTransDynamicData rowData)
        {
            // Checking a row's Adjust box sets its adjustment to the full balance; unchecking sets
            // it to 0. The body summary is then recomputed.
            BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
            if (rowData.GetBooleanTValue(GenConstants.FColumnNames.BAAdjust))
            {
                rowData.AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, rowData.GetDecimalTValue(GenConstants.FColumnNames.BABalance));
            }
            else
            {
                rowData.AssignKeyValue(GenConstants.FColumnNames.BAAdjustments, Convert.ToDecimal(0));
            }
            _bfd.dgBody.UpdateSummaryData(_bfd);
        }
        #region IFSubWindowConfig
        /// <summary>
        /// When the configuration helper reports the new sub-window settings were applied, this
        /// window closes and a new instance is built, which reruns the query and opens a fresh
        /// dialog.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper cnh = new FConfigHelper();
            if (cnh.AssignSubWindowConfiguration(TalleTor.LandevelEnums.FOtherTabs.BillsAdjustments, _configData, this))
            {
                cwin.Close();
                new FBillsAdjustments(_rowData, _pendingType);
            }
        }
        #endregion
        #region Override
        /// <summary>
        /// Returns the default BA column layout from FScreenConfigData without running the pending
        /// query.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            List<TransColumnPropertiesData> list = new FScreenConfigData().BANewDesingAndFillingProcess();
            FBADesign ctrlHelperForBA = new FBADesign(this);
            return ctrlHelperForBA.GetBACols(list);
        }
        /// <summary>
        /// Same default layout as the configuration button, plus the default window size.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            List<TransColumnPropertiesData> list = new FScreenConfigData().BANewDesingAndFillingProcess();
            FBADesign ctrlHelperForBA = new FBADesign(this);
            FTransFeaturesData configdata = ctrlHelperForBA.GetBACols(list);
            configdata = SetWindowHeightWidth(configdata);
            return configdata;
        }
        #endregion
    }
}
