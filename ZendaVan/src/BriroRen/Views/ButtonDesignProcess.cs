/*
 * Loads a saved button layout by button id and turns its JSON into a TransFeaturesData holding
 * window size, header groups and body tabs with their columns. It then builds a grid from that
 * data through DesignerHelper and shows it in a modal window. GetButtonDesignByButtonId drives the
 * flow: GetButtonDesignData runs the query, GetButtonFeaturesData walks the rows, and the header
 * and body filling steps build each column with GetTransColDataByJObject. MainGridProcess must run
 * only after _btnConfigData is filled, because DesignerHelper lays out the header and body from
 * it. The class is also the ITransactionControls target for the controls DesignerHelper creates;
 * every handler returns 0.
 */
using TalleTor.DataModel;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Passes itself to DesignerHelper, so the controls built for the layout call back into the
    /// handlers at the end of this class.
    /// </summary>
    public class ButtonDesignProcess : ITransactionControls
    {
        /// <summary>
        /// Created with this instance as its owner and shared by the grid layout and the row-edit
        /// and lookup calls in the handlers.
        /// </summary>
        private DesignerHelper _dh;
        /// <summary>
        /// Starts as an empty TransFeaturesData(0); parsing adds header groups and body tabs to its
        /// lists rather than replacing them.
        /// </summary>
        private TransFeaturesData _btnConfigData;
        /// <summary>
        /// Gets its three rows in MainGridProcess and is replaced by the grid that
        /// BodyDesignProcess returns.
        /// </summary>
        private CustomGrid mainGrid;
        /// <summary>
        /// Null until GetHeaderDesignProcess returns the header row data that it builds.
        /// </summary>
        private TransDynamicData _headerData;

        #region Constructor
        public ButtonDesignProcess()
        {
            _dh = new DesignerHelper(this);
            mainGrid = new CustomGrid();
            _btnConfigData = new TransFeaturesData(0);
        }
        #endregion

        /// <summary>
        /// Loads the layout for colData.Button.Id into _btnConfigData, builds mainGrid from it,
        /// then opens a 700 by 700 window captioned with the button name; ShowDialog blocks until
        /// the window closes.
        /// </summary>
        public void GetButtonDesignByButtonId(TransColumnPropertiesData colData)
        {
            // The id is cast to Int32 because GetButtonDesignData takes an int.
            _btnConfigData = GetButtonDesignData((Int32)colData.Button.Id, _btnConfigData);
            MainGridProcess();
            CustomWindow windShow = new CustomWindow(mainGrid, "", "Close", colData.Button.Name) { Width = 700, Height = 700 };
            windShow.ShowDialog();
        }

        #region Button Design Process
        /// <summary>
        ///  Get Design by ButtonId from the Database. Get result from Database and fill the values into TransFeaturesData 
        /// </summary>
        /// <param name="buttonId"></param>
        /// <returns></returns>
        public TransFeaturesData GetButtonDesignData(int buttonId,TransFeaturesData configData)
        {
            // Every row this query returns is expected to carry a ButtonDetails field, which
            // GetButtonFeaturesData reads.
            string strQuery = " select * from dbo.LandevelTransUserButtons where ButtonId = " + buttonId.ToString();
            string resultString = new DBHelper().GetJSONResult(strQuery);
            configData = GetButtonFeaturesData(resultString, configData);
            return configData;
        }

        /// <summary>
        /// A null or empty result returns configData unchanged. Otherwise the raw text is kept in
        /// configJSONFormat and parsed as an array of rows. Each ButtonDetails value is itself a
        /// JSON string, so it is parsed a second time into an object. That object holds the window
        /// size and the Header and Body arrays.
        /// </summary>
        public TransFeaturesData GetButtonFeaturesData(string result, TransFeaturesData configData)
        {
            if (!string.IsNullOrEmpty(result))
            {
                configData.configJSONFormat = result;
                JArray masterArray = JArray.Parse(result);
                if (masterArray != null && masterArray.Count() > 0)
                {
                    // Iterate through the values and fill the column details
                    foreach (JObject obj in masterArray)
                    {
                        // Checking for individual Button Details
                        if (obj["ButtonDetails"] != null)
                        {
                            //Logic for column creation 
                            JObject btnConfigInfo = JsonConvert.DeserializeObject<JObject>((string)obj["ButtonDetails"]);
                            // An object with no properties is skipped, so an empty ButtonDetails
                            // adds nothing.
                            if (btnConfigInfo != null && btnConfigInfo.Children().Count() > 0)
                            {
                                // Getiing Middle header details for Button Configuration
                                JToken wHeight = btnConfigInfo["Columns"];
                                // Height and width are read only when present, so a missing key
                                // keeps the value already in configData.
                                if (wHeight.Type == JTokenType.Object)
                                {
                                    if (wHeight[ButtonFeatureEnums.WindowHeight.ToString()] != null)
                                        configData.WindowHeight = (double)wHeight[ButtonFeatureEnums.WindowHeight.ToString()];
                                    if (wHeight[ButtonFeatureEnums.WindowWidth.ToString()] != null)
                                        configData.WindowWidth = (double)wHeight[ButtonFeatureEnums.WindowWidth.ToString()];
                                }
                                // The header is filled only when Header is an array; any other
                                // token type leaves the header lists untouched.
                                JToken btnHeaderData = btnConfigInfo[ButtonFeatureEnums.Header.ToString()];
                                if (btnHeaderData.Type == JTokenType.Array)
                                {
                                    //get Middle header fillling process
                                    configData = HeaderFillingProcess(btnHeaderData, configData);
                                }

                                // Body is handled like Header. When several rows are returned,
                                // their groups and tabs all go into the same configData lists.
                                JToken btnBodyData = btnConfigInfo[ButtonFeatureEnums.Body.ToString()];
                                if (btnBodyData.Type == JTokenType.Array)
                                {
                                    //get Body fillling process
                                    configData = BodyFillingProcess(btnBodyData, configData);
                                }
                            }
                        }
                    }
                }
            }
            // Returns the same instance that was passed in, now filled.
            return configData;
        }

        /// <summary>
        /// Creates one TransHeaderFeaturesData for each header element. Its address and GBName come
        /// from HeaderColumns, and its columns come from HeaderColumnsData. The group is added even
        /// when both keys are missing, so the count of groups always matches the array length.
        /// </summary>
        private TransFeaturesData HeaderFillingProcess(JToken token, TransFeaturesData configData)
        {
            JArray headerArray = JArray.FromObject(token);
            if (headerArray != null)
            {
                foreach (JObject obj in headerArray.Children())
                {
                    TransHeaderFeaturesData tHF = new TransHeaderFeaturesData(0);
                    if (obj[ButtonFeatureEnums.HeaderColumns.ToString()] != null)
                    {
                        JObject mhColObj = JObject.FromObject(obj[ButtonFeatureEnums.HeaderColumns.ToString()]);
                        if (mhColObj[ButtonFeatureEnums.Address.ToString()] != null)
                            tHF.address = (string)mhColObj[ButtonFeatureEnums.Address.ToString()];
                        if (mhColObj[ButtonFeatureEnums.GBName.ToString()] != null)
                            tHF.GBName = (string)mhColObj[ButtonFeatureEnums.GBName.ToString()];
                    }
                    // Get Middle header columns collection
                    if (obj[ButtonFeatureEnums.HeaderColumnsData.ToString()] != null)
                    {
                        JArray headerCols = JArray.FromObject(obj[ButtonFeatureEnums.HeaderColumnsData.ToString()]);
                        if (headerCols != null)
                        {
                            foreach (JObject headerCol in headerCols.Children())
                            {
                                TransColumnPropertiesData headerColData = GetTransColDataByJObject(headerCol);
                                tHF.headerColsList.Add(headerColData);
                            }
                        }
                    }
                    // Added after all of its columns are read, so each group reaches configData
                    // complete.
                    configData.TransHeaderColsList.Add(tHF);
                }
            }
            return configData;
        }

        /// <summary>
        /// Mirrors the header step for body tabs. Address, TabName, RequiredFooter and
        /// DontRequiredDefaultRow come from BodyColumns, with the last two read as integers. The
        /// columns come from BodyColumnsData. Each array element adds exactly one tab.
        /// </summary>
        private TransFeaturesData BodyFillingProcess(JToken token, TransFeaturesData configData)
        {
            JArray bodyArray = JArray.FromObject(token);
            if (bodyArray != null)
            {
                foreach (JObject obj in bodyArray.Children())
                {
                    TransBodyFeaturesData tbF = new TransBodyFeaturesData(0);
                    // Get Body header collection
                    if (obj[ButtonFeatureEnums.BodyColumns.ToString()] != null)
                    {
                        JObject btnColObj = JObject.FromObject(obj[ButtonFeatureEnums.BodyColumns.ToString()]);
                        if (btnColObj[ButtonFeatureEnums.Address.ToString()] != null)
                            tbF.address = (string)btnColObj[ButtonFeatureEnums.Address.ToString()];
                        if (btnColObj[ButtonFeatureEnums.TabName.ToString()] != null)
                            tbF.TabName = (string)btnColObj[ButtonFeatureEnums.TabName.ToString()];
                        if (btnColObj[ButtonFeatureEnums.RequiredFooter.ToString()] != null)
                            tbF.RequiredFooter = (Int32)btnColObj[ButtonFeatureEnums.RequiredFooter.ToString()];
                        if (btnColObj[ButtonFeatureEnums.DontRequiredDefaultRow.ToString()] != null)
                            tbF.DontRequiredDefaultRow = (Int32)btnColObj[ButtonFeatureEnums.DontRequiredDefaultRow.ToString()];

                    }
                    // Get Body Columns collection
                    if (obj[ButtonFeatureEnums.BodyColumnsData.ToString()] != null)
                    {
                        JArray bodyColArray = JArray.FromObject(obj[ButtonFeatureEnums.BodyColumnsData.ToString()]);
                        if (bodyColArray != null)
                        {
                            foreach (JObject bodyCol in bodyColArray.Children())
                            {
                                TransColumnPropertiesData bodyColData = GetTransColDataByJObject(bodyCol);
                                tbF.bodyColsList.Add(bodyColData);
                            }
                        }
                    }
                    // The tab is added whether or not its column keys were present.
                    configData.TransBodyColsList.Add(tbF);
                }
            }
            return configData;
        }

        /// <summary>
        /// ColumnName through Width and Function are read without a presence check. The string
        /// fields become null when their key is missing. MstType, Position, Width and Function are
        /// cast to value types, so every column object must carry them as numbers. Formula and the
        /// three flags are guarded, so a missing flag keeps the default of
        /// TransColumnPropertiesData.
        /// </summary>
        private TransColumnPropertiesData GetTransColDataByJObject(JObject bColDataObj)
        {
            TransColumnPropertiesData bodyColData = new TransColumnPropertiesData();
            bodyColData.ColumnName = (string)bColDataObj[ButtonFeatureEnums.ColumnName.ToString()];
            bodyColData.Caption = (string)bColDataObj[ButtonFeatureEnums.Caption.ToString()];
            bodyColData.DataType = (string)bColDataObj[ButtonFeatureEnums.DataType.ToString()];
            bodyColData.MstTypeGroup.Id = (Int64)bColDataObj[ButtonFeatureEnums.MstType.ToString()];
            bodyColData.ColumnType = (string)bColDataObj[ButtonFeatureEnums.ColumnType.ToString()];
            bodyColData.Formula = (string)bColDataObj[ButtonFeatureEnums.Formula.ToString()];
            bodyColData.Address = (string)bColDataObj[ButtonFeatureEnums.Address.ToString()];
            bodyColData.TableName = (string)bColDataObj[ButtonFeatureEnums.TableName.ToString()];
            bodyColData.TableColumnName = (string)bColDataObj[ButtonFeatureEnums.TableColumnName.ToString()];
            bodyColData.Position = (Int32)bColDataObj[ButtonFeatureEnums.Position.ToString()];
            bodyColData.Width = (Double)bColDataObj[ButtonFeatureEnums.Width.ToString()];
            // Repeats the unguarded read of Formula; the result is the same value whenever the key
            // exists.
            if (bColDataObj[ButtonFeatureEnums.Formula.ToString()] != null)
                bodyColData.Formula = (string)bColDataObj[ButtonFeatureEnums.Formula.ToString()];
            if (bColDataObj[ButtonFeatureEnums.IsRequired.ToString()] != null)
                bodyColData.IsRequired = (Boolean)bColDataObj[ButtonFeatureEnums.IsRequired.ToString()];
            if (bColDataObj[ButtonFeatureEnums.IsReadOnly.ToString()] != null)
                bodyColData.IsReadOnly = (Boolean)bColDataObj[ButtonFeatureEnums.IsReadOnly.ToString()];
            if (bColDataObj[ButtonFeatureEnums.IsHidden.ToString()] != null)
                bodyColData.IsHidden = (Boolean)bColDataObj[ButtonFeatureEnums.IsHidden.ToString()];
            bodyColData.Function.FunctionId = (Int64)bColDataObj[ButtonFeatureEnums.Function.ToString()];
            // The function name, parameters and code are looked up only for a positive id; an id
            // of 0 leaves Function with just the id.
            if (bodyColData.Function.FunctionId > 0)
            {
                FunctionData functionData = new UserTransHelper().GetFunctionDataById(bodyColData.Function.FunctionId);
                bodyColData.Function.FunctionName = functionData.FunctionName;
                bodyColData.Function.FunctionParameter = functionData.FunctionParameter;
                bodyColData.Function.FunctionCode = functionData.FunctionCode;
                if (!string.IsNullOrEmpty(bodyColData.Function.FunctionParameter))
                {
                    // Splits the comma list and drops the first three characters of each non-empty
                    // entry. For example, "xyzA,xyzB" gives {"A","B"}. Non-empty entries must have
                    // at least three characters or Remove throws.
                    string[] funParameters = bodyColData.Function.FunctionParameter.Split(',');
                    if (funParameters != null && funParameters.Count() > 0)
                    {
                        bodyColData.funParametersArray = new string[funParameters.Count()];
                        // The index also advances past empty entries, so "xyzA,,xyzB" gives {"A",
                        // null, "B"} and positions stay aligned with the list.
                        Int32 ind = 0;
                        foreach (string funParameter in funParameters)
                        {
                            if (!string.IsNullOrEmpty(funParameter))
                            {
                                string newFunPara = funParameter.Remove(0, 3);
                                bodyColData.funParametersArray[ind] = newFunPara;
                            }
                            ind++;
                        }
                    }
                }
            }
            return bodyColData;
        }
        /// <summary>
        /// Mehtod will perform to draw body and middle header if required 
        /// </summary>
        private void MainGridProcess()
        {
            // Rows 0 and 1 are Auto and size to their content; row 2 is Star and takes the
            // remaining height for the body.
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());

            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            // The header is drawn before the body. The body step returns the grid that then
            // replaces mainGrid.
            _headerData = _dh.GetHeaderDesignProcess(_btnConfigData, mainGrid, _headerData);
            mainGrid = _dh.BodyDesignProcess(_btnConfigData, mainGrid);
        }
        #endregion
        #region ITransactionControls Regions
        /// <summary>
        /// Method will perform when ever user clicked on Miidle header,Body DatePicker Selected Date Changed even happened
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // Returns 0 with no action, as do the combo, button, check box and key handlers below.
            return 0;
        }
        /// <summary>
        /// Using this method we can perform operations as client required while lostkeyboard focus in Middle header, Body 
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // Header addresses (H) do nothing. For body addresses (B), the edited row is taken
            // from the DataContext of a ComboBox or TextBox sender.
            if (columnData.Address.StartsWith(TabNames.H.ToString()))
            {

            }
            else if (columnData.Address.StartsWith(TabNames.B.ToString()))
            {
                #region Primary
                TransDynamicData activeRowData = null;
                if (sender is ComboBox)
                {

                    ComboBox cmb = sender as ComboBox;
                    if (cmb != null && cmb.DataContext != null)
                    {
                        activeRowData = cmb.DataContext as TransDynamicData;
                    }
                }
                else if (sender is TextBox)
                {
                    TextBox txt = sender as TextBox;
                    if (txt != null && txt.DataContext != null)
                    {
                        activeRowData = txt.DataContext as TransDynamicData;
                    }
                }
                #endregion

                // Collects, across all body tabs, the columns whose Formula text contains the
                // edited column name as a substring. Editing Qty matches both "Qty*Rate" and
                // "FreeQty+1".
                var _bodyFormulaColumns = (from x in _btnConfigData.TransBodyColsList
                                           from y in x.bodyColsList
                                           where !string.IsNullOrEmpty(y.Formula) && y.Formula.Contains(columnData.ColumnName)
                                           select y).ToArray<TransColumnPropertiesData>();
                if (_bodyFormulaColumns != null && _bodyFormulaColumns.Count() > 0)
                {
                    // Finds the body tab by the edited column's address, so the rows of that grid
                    // can be walked.
                    TransBodyFeaturesData bData = _dh.GetTransBodyFeaturesData(columnData.Address, _btnConfigData);
                    for (int i = 0; i < bData.dgBody._bodyDataSource.Count(); i++)
                    {
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Process for calculation formula columns
        /// </summary>
        /// <param name="rowData"></param>
        private void FormulaCalculation(TransDynamicData rowData)
        {
            #region Formula Columns Calculation

            // Splits the row's Formula text on arithmetic operators and parentheses, keeping the
            // names between them. "(Qty*Rate)" gives the tokens "", "Qty", "Rate" and "".
            char[] charsToSplit = new char[] { '+', '-', '*', '/', '(', ')' };
            string[] formulaColumn = rowData._MyDict["Formula"].ToString().Split(charsToSplit);
            if (formulaColumn != null && formulaColumn.Count() > 0)
            {
                for (int i = 0; i < formulaColumn.Count(); i++)
                {
                    // Only tokens that are keys of the row's dictionary are substituted; numbers
                    // and unknown names stay as written.
                    if (rowData._MyDict.ContainsKey(formulaColumn[i]))
                    {
                        // The replacement is plain text and overwrites the row's Formula entry.
                        // Qty=2 and Rate=5 turn "Qty*Rate" into "2*5". A name that appears inside
                        // another name is also replaced.
                        rowData._MyDict["Formula"] = rowData._MyDict["Formula"].ToString().Replace(formulaColumn[i], rowData._MyDict[formulaColumn[i]].ToString());
                    }
                }
                object result = rowData._MyDict["Formula"];
                // DataTable.Compute evaluates the substituted text, so "2*5" yields 10, which is
                // stored under "Gross".
                var computeResult = new DataTable().Compute(result.ToString(), "");
                rowData.AssignKeyValue("Gross", computeResult);
            }
            #endregion
        }
        /// <summary>
        /// When ever combo loaded the method will called and the process will perform as per client requirement
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Methos will called when ever combo selection change event happen
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// When ever button clicked event happen the method will perform
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Using this method we can perform operations as client required
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Passes the row-edit end to DesignerHelper with the grid and its body tab.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            _dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        #endregion
    }
}
