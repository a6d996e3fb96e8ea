/*
 * Recalculates derived values in a transaction made of one header record and one or more body
 * grids, reading and writing each record through its key-value dictionary. Formula columns
 * substitute row or header values into an arithmetic expression that DataTable.Compute evaluates.
 * Function columns gather their parameter values into a positional array, run them through
 * FV2Helper, and then recursively recalculate any function column that takes the updated column as
 * a parameter. Numeric body columns are summed into matching header columns. When a combo
 * selection changes, the columns that depend on it are refreshed in a chain, or cleared when no
 * selection with Id above zero exists.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using GarlaRex.Helpers;
namespace GarlaRex.FIMasters
{
    /// <summary>
    /// A mutable struct with one field, so each copy a caller holds keeps its own message text.
    /// </summary>
    public struct LandevelMstFormulaAndFunctionProcess
    {
        /// <summary>
        /// Filled through the out argument of RunTimeMethodCallingProcess whenever
        /// AssigningValueToFunCol runs, and overwritten by every later call.
        /// </summary>
        string message;
        #region Trasactions

        /// <summary>
        /// Calculating the funcation for all header columns when loading data
        /// </summary>
        /// <param name="configData"></param>
        public void TransHeaderFunctionsLoadingProcess(FMstFeaturesData configData)
        {
            // File columns are skipped. Each remaining header column acts as a trigger with event
            // type None, so only function columns whose EventType equals "None" and which list
            // that column as a parameter are recalculated. The header object is passed as both the
            // row and the header.
            var datatypeOtherFilter = configData.HeaderColsList.Where(x => !x.DataType.Equals(FDataTypes.File.ToString())).ToList();
            if (datatypeOtherFilter != null && datatypeOtherFilter.Count > 0)
            {
                for (int i = 0; i < datatypeOtherFilter.Count; i++)
                {
                    LandevelFunctionCalculation(datatypeOtherFilter[i], configData._headerData, FEventTypes.None.ToString(), configData.HeaderColsList, configData._headerData);
                }
            }
            // Runs after the function loop, so dependency refresh sees any combo values the
            // functions just assigned.
            DependenctyColumnProcessForAllHeaderColumns(configData.HeaderColsList, configData._headerData);
        }

        /// <summary>
        /// Filling the Carry forward data in header if it is exist in body && Or Body column has Dependency column for Header
        /// </summary>
        /// <param name="headerData"></param>
        /// <param name="myDict"></param>
        public void CarryForwardButtonHeadersFeilds(FMstDynamicData headerData, Dictionary<string, FMstValuesData> myDict)
        {
            // Copies only keys the header already has; other entries are ignored. For example, if
            // myDict holds A and B and the header holds only A, only A is assigned. ElementAt(i)
            // re-walks the dictionary's enumeration order on each pass.
            for (int i = 0; i < myDict.Count(); i++)
            {
                var item = myDict.ElementAt(i);
                if (headerData._MyDict.ContainsKey(item.Key))
                {
                    headerData.AssignKeyValue(item.Key, item.Value);
                }
            }
        }

        //==> Carry forwarding the Total to Header Columns
        #region body to header carray Forward Process - Totals

        public void CarryForwordTotals(MstBFD[] bfdList, FMstDynamicData rowData)
        {
            // An empty array does nothing. Each body writes its totals into the same rowData, so
            // when two bodies share a column name, the later body's sum wins.
            if (bfdList.Count() > 0)
            {
                for (int i = 0; i < bfdList.Count(); i++)
                {
                    CalculateSummaryValues(bfdList[i], rowData);
                }
            }
        }

        public void CalculateSummaryValues(MstBFD bfd, FMstDynamicData rowData)
        {
            if (bfd.bodyColsList.Count > 0)
            {
                // Only Amount, Qty, Rate and Decimal columns are summed here. Int is not included,
                // unlike in the carry-forward methods further down.
                var summaryColsList = bfd.bodyColsList.Where(x => x.DataType.Equals(FDataTypes.Amount.ToString()) ||
                                                                            x.DataType.Equals(FDataTypes.Qty.ToString()) ||
                                                                            x.DataType.Equals(FDataTypes.Rate.ToString()) ||
                                                                            x.DataType.Equals(FDataTypes.Decimal.ToString()))
                                                             .ToList();

                if (summaryColsList != null && summaryColsList.Count() > 0)
                {
                    List<FMstDynamicData> bodyData;
                    FIMstDevExpHelper helper = new FIMstDevExpHelper();
                    bodyData = helper.GetBodyDataSource(bfd).ToList();

                    if (bodyData != null)
                    {
                        for (int i = 0; i < summaryColsList.Count(); i++)
                        {
                            // Sums GetDecimalTValue over every body row and writes the total under
                            // the same column name. For rows with Amount 10 and 15.5 the result is
                            // 25.5. An empty body list gives 0, which overwrites the previous
                            // value.
                            rowData.AssignKeyValue(summaryColsList[i].ColumnName, bodyData.Sum(x => x.GetDecimalTValue(summaryColsList[i].ColumnName)));
                        }
                    }


                }
            }
        }

        #endregion


        #endregion

        #region Formula Calculations

        /// <summary>
        /// Formula Calculation for header cols and body cols Except Transactions
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="headerData"></param>
        /// <param name="colsList"></param>
        public void AllFormulaColsCalculation(FMstDynamicData rowData, FMstDynamicData headerData, List<FMstColumnPropertiesData> colsList)
        {
            // Formula columns are evaluated in list order. A formula that reads another formula
            // column therefore sees that column's new value only if the other column comes earlier
            // in the list.
            var formulColsList = colsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();
            if (formulColsList != null && formulColsList.Count > 0)
            {
                if (formulColsList != null && formulColsList.Count() > 0)
                {
                    for (int i = 0; i < formulColsList.Count(); i++)
                    {
                        TransFormulaCalcualtion(formulColsList[i].Formula, formulColsList[i].ColumnName, rowData, headerData);
                    }
                }
            }
        }

        /// <summary>
        /// Header formulas are evaluated with rowData searched first and the header second. Body
        /// formulas then run either over every row of each body or only over rowData, depending on
        /// whether the changed column is a header column.
        /// </summary>
        public void FormulaCalculation(FMstDynamicData rowData, FMstFeaturesData configData, FMstColumnPropertiesData columnData)
        {
            #region Header

            if (configData.HeaderColsList != null && configData.HeaderColsList.Count() > 0)
            {
                var headerformulColsList = configData.HeaderColsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();

                if (headerformulColsList != null && headerformulColsList.Count > 0)
                {
                    if (headerformulColsList != null && headerformulColsList.Count() > 0)
                    {
                        for (int i = 0; i < headerformulColsList.Count(); i++)
                        {
                            TransFormulaCalcualtion(headerformulColsList[i].Formula, headerformulColsList[i].ColumnName, rowData, configData._headerData);
                        }
                    }
                }
            }

            #endregion

            #region Body

            if (configData.BfdList != null)
            {
                for (int j = 0; j < configData.BfdList.Count; j++)
                {
                    var bodyformulColsList = configData.BfdList[j].bodyColsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();

                    if (bodyformulColsList != null && bodyformulColsList.Count > 0)
                    {
                        if (bodyformulColsList != null && bodyformulColsList.Count() > 0)
                        {
                            for (int k = 0; k < bodyformulColsList.Count(); k++)
                            {
                                // A changed column whose address starts with "H" can affect every
                                // body row, so each row in the grid's data source is recomputed.
                                // Any other change recomputes only the given rowData.
                                if (columnData.Address.StartsWith("H"))
                                {
                                    if (configData.BfdList[j].dgBody != null)
                                    {
                                        for (int m = 0; m < configData.BfdList[j].dgBody._bodyDataSource.Count(); m++)
                                        {
                                            TransFormulaCalcualtion(bodyformulColsList[k].Formula, bodyformulColsList[k].ColumnName, configData.BfdList[j].dgBody._bodyDataSource[m], configData._headerData);
                                        }
                                    }
                                }
                                else
                                {
                                    TransFormulaCalcualtion(bodyformulColsList[k].Formula, bodyformulColsList[k].ColumnName, rowData, configData._headerData);
                                }
                            }
                        }
                    }

                    // The grid summary is refreshed for each body that has a grid, even when that
                    // body has no formula columns.
                    if (configData.BfdList[j].dgBody != null)
                        configData.BfdList[j].dgBody.UpdateSummaryData(configData.BfdList[j]);
                }
            }

            #endregion
        }

        /// <summary>
        /// Replaces each operand name in the formula with its current value, evaluates the
        /// resulting text, and stores the result in the target column. Any exception along the way
        /// leaves the target unchanged.
        /// </summary>
        private void TransFormulaCalcualtion(string formula, string columnName, FMstDynamicData rowData, FMstDynamicData headerData)
        {
            try
            {
                // Splitting on operators and parentheses leaves the operand names. For example,
                // "Qty*Rate-(Disc)" yields "Qty", "Rate", "", "Disc", "".
                char[] delimiterChars = { '+', '-', '*', '/', '(', ')' };
                string[] parsedexpArr = formula.Split(delimiterChars);
                if (parsedexpArr != null && parsedexpArr.Count() > 0)
                {
                    // The DataTable is used only for its Compute expression evaluator; it holds no
                    // rows or columns.
                    var simpleFormComputer = new DataTable();

                    for (int i = 0; i < parsedexpArr.Count(); i++)
                    {
                        if (rowData != null && rowData._MyDict.ContainsKey(parsedexpArr[i]))
                        {
                            // The lookarounds accept a match only when it is bounded by an
                            // operator, a parenthesis or the end of the string, so "Qty" is not
                            // replaced inside "Qty2". The row value takes precedence over a header
                            // value with the same name.
                            formula = Regex.Replace(formula, "(?<![^-+*/()])" + Regex.Escape(parsedexpArr[i]) + "(?![^-+*/()])",
                                                    m => rowData.GetTValue(parsedexpArr[i]).ToString());
                        }
                        else if (headerData != null && headerData._MyDict.ContainsKey(parsedexpArr[i]))
                        {
                            formula = Regex.Replace(formula, "(?<![^-+*/()])" + Regex.Escape(parsedexpArr[i]) + "(?![^-+*/()])",
                                                    m => headerData.GetTValue(parsedexpArr[i]).ToString());
                        }
                    }

                    // Evaluates the substituted text; for example, "5*20-(10)" gives 90. An
                    // operand found in neither dictionary stays as a name, Compute throws, and the
                    // catch below leaves the column as it was.
                    var formulaResult = simpleFormComputer.Compute(formula, "");
                    // The result goes to the row and also to the header when the header holds the
                    // column. When both arguments are the same header object, it is assigned
                    // twice.
                    if (rowData._MyDict.ContainsKey(columnName))
                        rowData.AssignKeyValue(columnName, formulaResult);
                    if (headerData._MyDict.ContainsKey(columnName))
                        headerData.AssignKeyValue(columnName, formulaResult);
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Function Calculations

        #region Transactions =>on load: carry forwarding header data to body data calculation

        /// <summary>
        /// Calculating CarryForward HeaderToBody Function for all body rows when loading data or adding row
        /// </summary>
        public void LandevelFunctionCalculationCarryForwardHeaderToBody(FMstDynamicData rowData, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            if (rowData != null && colsList != null)
            {
                // Only columns marked CarryForwardHeaderToBody are considered; each copies the
                // header value stored under the same column name.
                var carryfordColsList = colsList.Where(colData => (colData.EventType != null && colData.EventType.Equals(FEventTypes.CarryForwardHeaderToBody.ToString())));

                if (carryfordColsList != null)
                {
                    var bodyColsList = carryfordColsList.ToList();


                    if (bodyColsList != null && bodyColsList.Count > 0)
                    {
                        for (int i = 0; i < bodyColsList.Count(); i++)
                        {
                            // A null header value leaves the row's existing value untouched rather
                            // than clearing it.
                            FMstValuesData definValue = headerData.GetValue(bodyColsList[i].ColumnName);
                            if (definValue != null)
                            {
                                rowData.AssignKeyValue(bodyColsList[i].ColumnName, definValue);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Transactions => Add Button Function Calculation On Add new Row
        /// <summary>
        /// Calculating the funcation for all body rows when loading data or adding row
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="colsList"></param>
        /// <param name="headerData"></param>
        public void LandevelFunctionCalculationInRowAdd(FMstDynamicData rowData, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            if (rowData != null && colsList != null)
            {
                // Every function column of the row is recomputed regardless of EventType. Cascades
                // triggered inside FunctionCalculation may recompute some columns more than once.
                var funColsList = colsList.Where(colData => colData.funParametersArray != null &&
                                                                  colData.funParametersArray.Count() > 0);

                if (funColsList != null)
                {
                    var bodyColsList = funColsList.ToList();

                    if (bodyColsList != null && bodyColsList.Count > 0)
                    {
                        FunctionCalculation(bodyColsList, rowData, headerData, colsList, string.Empty);
                    }
                }
            }
        }
        #endregion

        #region General Function Calculation With Event Process
        /// <summary>
        /// Landevel Calculation For every Iteam event changes.We Have to parameterize the Event type what we want to do
        /// </summary>
        /// <param name="columnData"></param>
        /// <param name="rowData"></param>
        /// <param name="eventType"></param>
        /// <param name="colsList"></param>
        /// <param name="headerData"></param>
        public void LandevelFunctionCalculation(FMstColumnPropertiesData columnData, FMstDynamicData rowData, string eventType, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            if (rowData != null && colsList != null)
            {
                if (!string.IsNullOrEmpty(columnData.ColumnName))
                {
                    // Selects function columns that take the changed column as a parameter and
                    // whose EventType exactly equals eventType. For example, if Amount has
                    // parameters Qty and Rate, a change to Qty recalculates Amount only when
                    // Amount's EventType matches.
                    var funColsList = colsList.Where(colData => colData.funParametersArray != null &&
                                                                  colData.funParametersArray.Count() > 0 &&
                                                                   colData.funParametersArray.Contains(columnData.ColumnName) &&
                                                                   colData.EventType != null && colData.EventType.Equals(eventType));
                    if (funColsList != null)
                    {
                        var bodyColsList = funColsList.ToList();

                        if (bodyColsList != null && bodyColsList.Count > 0)
                        {
                            FunctionCalculation(bodyColsList, rowData, headerData, colsList, string.Empty);
                        }
                    }
                }
            }
        }
        #endregion

        #region Calculating Body Funtions When Change Any header Column Data
        /// <summary>
        /// Calculationg summary value for Whole Body FunctionColumn When Change Any Header Columns Data
        /// </summary>
        /// <param name="columnData"></param>
        /// <param name="headerData"></param>
        /// <param name="configData"></param>
        public void LandevelFunctionCalculationInBody(FMstColumnPropertiesData columnData, FMstDynamicData headerData, FMstFeaturesData configData)
        {
            // Only header columns, identified by an "H" address prefix, trigger this. Body columns
            // are handled row by row elsewhere.
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                if (configData.BfdList != null && configData.BfdList.Count > 0)
                {
                    for (int i = 0; i < configData.BfdList.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(columnData.ColumnName) &&
                             configData.BfdList[i].dgBody != null &&
                             configData.BfdList[i].dgBody._bodyDataSource.Count > 0)
                        {
                            // Unlike LandevelFunctionCalculation, EventType is not checked, so any
                            // body function that takes the header column as a parameter is
                            // recalculated.
                            var funColsList = configData.BfdList[i].bodyColsList.Where(colData => colData.funParametersArray != null &&
                                                                  colData.funParametersArray.Count() > 0 &&
                                                                   colData.funParametersArray.Contains(columnData.ColumnName));
                            if (funColsList != null)
                            {
                                var bodyColsList = funColsList.ToList();

                                if (bodyColsList != null && bodyColsList.Count > 0)
                                {
                                    for (int j = 0; j < configData.BfdList[i].dgBody._bodyDataSource.Count; j++)
                                    {
                                        // Each row is passed with the body's own column list, so
                                        // cascading recalculation stays within that body's
                                        // columns.
                                        FunctionCalculation(bodyColsList, configData.BfdList[i].dgBody._bodyDataSource[j], headerData, configData.BfdList[i].bodyColsList, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Transactions Process=> Fetching all function data of the transaction

        public void LandevelAllFunctionCalculation(FMstDynamicData rowData, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData, string transactionType)
        {
            if (rowData != null && colsList != null)
            {
                // All function columns are taken. transactionType is then passed on so
                // FunctionCalculation can skip columns that name a table.
                var funColsList = colsList.Where(colData => colData.funParametersArray != null &&
                                                                 colData.funParametersArray.Count() > 0);

                if (funColsList != null)
                {
                    var bodyColsList = funColsList.ToList();

                    if (bodyColsList != null && bodyColsList.Count > 0)
                    {
                        FunctionCalculation(bodyColsList, rowData, headerData, colsList, transactionType);
                    }
                }
            }
        }

        #endregion

        #region Main Function Calculation

        /// <summary>
        /// calculate the all function cols
        /// </summary>
        /// <param name="funColsList"></param>
        /// <param name="rowData"></param>
        /// <param name="headerData"></param>
        /// <param name="colsList"></param>
        /// <param name="transactionType"></param>
        private void FunctionCalculation(List<FMstColumnPropertiesData> funColsList, FMstDynamicData rowData, FMstDynamicData headerData, List<FMstColumnPropertiesData> colsList, string transactionType)
        {
            if (funColsList != null && funColsList.Count > 0)
            {
                for (int i = 0; i < funColsList.Count(); i++)
                {
                    // With an empty transactionType every column runs. Otherwise only columns with
                    // an empty TableName run; for example, a column with TableName "T" is skipped
                    // under any non-empty transactionType.
                    if (string.IsNullOrEmpty(transactionType) ||
                        (string.IsNullOrEmpty(funColsList[i].TableName) && !string.IsNullOrEmpty(transactionType)))
                    {
                        // One slot per parameter, in the parameter order that the runtime function
                        // receives.
                        object[] arrayValues = new object[funColsList[i].funParametersArray.Count()];

                        for (int j = 0; j < arrayValues.Count(); j++)
                        {
                            string parameterName = funColsList[i].funParametersArray[j];

                            #region Connection String

                            // A parameter named "cs", in any letter case, receives the session
                            // connection string instead of a column value.
                            if (parameterName.ToLower().Equals("cs"))
                            {
                                arrayValues[j] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                                continue;
                            }

                            #endregion

                            // The row is searched first and the header second, so a body column
                            // shadows a header column of the same name.
                            FMstValuesData mValue = rowData.GetValue(parameterName);

                            if (mValue == null)
                            {
                                mValue = headerData.GetValue(parameterName);
                            }

                            if (mValue != null)
                            {
                                switch (mValue.DataType)
                                {

                                    // Combo-style values pass their Id as a string. A null TValue
                                    // passes "0". A non-null TValue that is not CommonMstData
                                    // leaves the slot null.
                                    case "Combo":
                                    case "CustomCombo":
                                    case "ComboString":
                                    case "ImportString":
                                        if (mValue.TValue != null)
                                        {
                                            CommonMstData ft = mValue.TValue as CommonMstData;
                                            if (ft != null)
                                                arrayValues[j] = ft.Id.ToString();
                                        }
                                        else
                                        {
                                            arrayValues[j] = "0";
                                        }
                                        break;
                                    case "Decimal":
                                    case "Amount":
                                    case "Rate":
                                    case "Qty":
                                        // Numeric types are converted through GetMstValuesOfDict,
                                        // so the function receives a decimal rather than the
                                        // stored object.
                                        arrayValues[j] = new GetMstValuesOfDict().GetDecimalResultOfMember(mValue.TValue);
                                        break;

                                    case "Int":
                                        arrayValues[j] = new GetMstValuesOfDict().GetIntResultOfMember(mValue.TValue);
                                        break;

                                    case "Date":
                                        arrayValues[j] = new GetMstValuesOfDict().GetDateTimeValue(mValue.TValue);
                                        break;

                                    // This default branch covers every data type not listed in the
                                    // cases above.
                                    default:
                                        // A null TValue of any data type not listed above passes
                                        // an empty string.
                                        arrayValues[j] = Convert.ToString(mValue.TValue);
                                        break;
                                }
                            }
                            else
                            {
                                // Ends only the parameter loop. Any remaining slots stay null, and
                                // the function call below still runs with that partial array.
                                break;
                            }
                        }

                        // Runs the function and assigns its result before the cascade, so
                        // dependent functions read the fresh value.
                        AssigningValueToFunCol(arrayValues, funColsList[i], rowData);

                        #region If Fun column dependent on another funColumn

                        // Recalculates every column that lists this function column as a
                        // parameter. The recursion stops when no column does.
                        FunctionCalculationWithInFunctionParameters(funColsList[i], rowData, headerData, colsList);

                        #endregion
                    }
                }
            }
        }

        //function col has dependency on another function col
        private void FunctionCalculationWithInFunctionParameters(FMstColumnPropertiesData funColData, FMstDynamicData rowData, FMstDynamicData headerData, List<FMstColumnPropertiesData> colsList)
        {
            // The search runs within colsList only, without an EventType or TableName filter,
            // because an empty transactionType is passed on.
            var funColsList = colsList.Where(colData => colData.funParametersArray != null &&
                                                                         colData.funParametersArray.Count() > 0 &&
                                                                           colData.funParametersArray.Contains(funColData.ColumnName));
            if (funColsList != null)
            {
                List<FMstColumnPropertiesData> funParaColsList = funColsList.ToList();

                if (funParaColsList != null && funParaColsList.Count > 0)
                {
                    FunctionCalculation(funParaColsList, rowData, headerData, colsList, string.Empty);
                }
            }
        }
        #endregion       


        /// <summary>
        ///  Assigning the fuction value to the function columns
        /// </summary>
        /// <param name="arrayvalues"></param>
        /// <param name="funColData"></param>
        /// <param name="rowData"></param>
        private void AssigningValueToFunCol(object[] arrayvalues, FMstColumnPropertiesData funColData, FMstDynamicData rowData)
        {
            // Calls the runtime function identified by FunctionName and FunctionCode with the
            // positional argument array; any message is written into the struct's field.
            var result = new FV2Helper().RunTimeMethodCallingProcess(arrayvalues, funColData.Function.FunctionName, funColData.Function.FunctionCode, out message);
            #region Assign Function Values

            if (result != null)
            {
                // A Dictionary<string, string> result fills several columns at once, one per key.
                // Any other non-null result goes to the function column itself. A null result
                // assigns nothing.
                if (result is Dictionary<string, string>)
                {
                    var resultData = result as Dictionary<string, string>;
                    foreach (var resultValue in resultData)
                    {
                        rowData.AssignKeyValue(resultValue.Key, resultValue.Value);
                    }
                }
                else
                {
                    rowData.AssignKeyValue(funColData.ColumnName, result);
                }
            }

            #endregion
        }
        #endregion

        #region Carry Forward ==> Body Totals to Header and Multi Body to Header   
        public void CarryForwardBodyTotalsToHeader(FMstColumnPropertiesData columnData, FMstDynamicData rowData, FMstFeaturesData configData)
        {
            if (rowData != null && columnData != null)
            {
                // Only a change to a body column, identified by a "B" address prefix, triggers the
                // carry-forward.
                if (columnData.Address.StartsWith("B"))
                {
                    #region Transaction Header Carry Forward Process For Every Body Column

                    // Picks header columns whose names also exist in the changed row, which are
                    // the body columns mirrored in the header.
                    var filterList = configData.HeaderColsList.Where(x => rowData._MyDict.ContainsKey(x.ColumnName)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // The body is located from the changed column's address, so only that grid
                        // is summed.
                        var bfd = new FIMstDevExpHelper().GetBFD(columnData.Address, configData);
                        var bodyDataSource = new FIMstDevExpHelper().GetBodyDataSource(bfd);
                        if (bodyDataSource != null && bodyDataSource.Count() > 0)
                        {
                            for (int i = 0; i < filterList.Count(); i++)
                            {
                                // Int is summed here too, unlike in CalculateSummaryValues. Header
                                // columns of any other type keep their values.
                                if (filterList[i].DataType.Equals(FDataTypes.Qty.ToString()) ||
                                    filterList[i].DataType.Equals(FDataTypes.Rate.ToString()) ||
                                    filterList[i].DataType.Equals(FDataTypes.Int.ToString()) ||
                                    filterList[i].DataType.Equals("Decimal") ||
                                    filterList[i].DataType.Equals(FDataTypes.Amount.ToString()))
                                {
                                    // For example, Qty values of 2, 3 and 5 across the rows set
                                    // the header Qty to 10. An empty body skips this step, so the
                                    // header keeps its previous totals.
                                    configData._headerData.AssignKeyValue(filterList[i].ColumnName, bodyDataSource.Sum(x => x.GetDecimalTValue(filterList[i].ColumnName)));
                                }
                            }
                        }
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Repeats the header carry-forward for every body and needs no triggering column. Bodies
        /// are processed in list order, so a column name shared by two bodies ends up with the
        /// later body's sum.
        /// </summary>
        public void CarryForwardAllBodyTotalsToHeader(FMstFeaturesData configData)
        {
            for (int i = 0; i < configData.BfdList.Count(); i++)
            {
                #region Transaction Header Carry Forward Process For Every Body Column

                var bfd = new FIMstDevExpHelper().GetBFD(configData.BfdList[i].address, configData);

                // Here the filter runs the other way: body columns that also exist in the header.
                var filterList = bfd.bodyColsList.Where(x => configData._headerData._MyDict.ContainsKey(x.ColumnName)).ToList();

                var bodyDataSource = new FIMstDevExpHelper().GetBodyDataSource(bfd);

                if (bodyDataSource != null && bodyDataSource.Count() > 0)
                {
                    for (int j = 0; j < filterList.Count(); j++)
                    {
                        if (filterList[j].DataType.Equals(FDataTypes.Qty.ToString()) ||
                            filterList[j].DataType.Equals(FDataTypes.Rate.ToString()) ||
                            filterList[j].DataType.Equals(FDataTypes.Int.ToString()) ||
                            filterList[j].DataType.Equals("Decimal") ||
                            filterList[j].DataType.Equals(FDataTypes.Amount.ToString()))
                        {
                            configData._headerData.AssignKeyValue(filterList[j].ColumnName, bodyDataSource.Sum(x => x.GetDecimalTValue(filterList[j].ColumnName)));
                        }
                    }
                }

                #endregion
            }
        }

        #endregion

        #region Dependency Column Process

        /// <summary>
        /// For each header combo that has a selected Id above zero, refreshes the header columns
        /// that depend on it. Unlike DependenctyColumnProcess, this neither recurses into
        /// grandchildren nor clears anything when no Id is selected.
        /// </summary>
        public void DependenctyColumnProcessForAllHeaderColumns(List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            if (colsList != null && colsList.Count > 0)
            {
                for (int i = 0; i < colsList.Count(); i++)
                {
                    if (colsList[i].DataType.Equals(FDataTypes.Combo.ToString()) ||
                        colsList[i].DataType.Equals(FDataTypes.CustomCombo.ToString()) ||
                        colsList[i].DataType.Equals(FDataTypes.ComboString.ToString()))
                    {
                        var value = headerData.GetCMDTValue(colsList[i].ColumnName);
                        // A null value or an Id of zero or less is treated as no selection and
                        // skipped.
                        if (value != null && value.Id > 0)
                        {
                            var depList = colsList.Where(colData => colData.DependenctyDependent != null &&
                                                              !string.IsNullOrEmpty(colData.DependenctyDependent) &&
                                                             colData.DependenctyDependent.Equals(colsList[i].ColumnName));
                            if (depList != null)
                            {
                                var depColsList = depList.ToList();

                                if (depColsList != null && depColsList.Count > 0)
                                {
                                    for (int j = 0; j < depColsList.Count(); j++)
                                    {
                                        // The header record is passed as both the row and the
                                        // header.
                                        SetDependecyProcess(depColsList[j], headerData, value, colsList, headerData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the columns whose DependenctyDependent names the changed column, then recurses
        /// so that each dependent's own dependents are refreshed as well.
        /// </summary>
        public void DependenctyColumnProcess(FMstColumnPropertiesData columnData, FMstDynamicData rowData, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            if (rowData != null)
            {
                var depColumnList = colsList.Where(colData => (colData.DependenctyDependent != null &&
                                                                   colData.DependenctyDependent.Equals(columnData.ColumnName)));
                if (depColumnList != null)
                {
                    var depColsList = depColumnList.ToList();

                    if (depColsList != null && depColsList.Count > 0)
                    {
                        // The parent's selected value decides the branch: an Id above zero reloads
                        // the dependents; anything else clears them.
                        CommonMstData value = rowData.GetCMDTValue(columnData.ColumnName);
                        if (value != null && value.Id > 0)
                        {
                            for (int i = 0; i < depColsList.Count(); i++)
                            {
                                SetDependecyProcess(depColsList[i], rowData, value, colsList, headerData);

                                #region Processing dependency sub child columns

                                // Finds the dependent column's definition by name and recurses
                                // with the first match, so a chain A→B→C refreshes C after B.
                                List<FMstColumnPropertiesData> depSubList = colsList.Where(x => x.ColumnName.Equals(depColsList[i].ColumnName)).ToList();

                                if (depSubList != null && depSubList.Count() > 0)
                                {
                                    DependenctyColumnProcess(depSubList[0], rowData, colsList, headerData);
                                }

                                #endregion
                            }
                        }
                        else
                        {
                            // With no valid parent selection, each dependent is set to null and
                            // its own dependents are cleared recursively. For example, clearing A
                            // nulls B and then C.
                            for (int r = 0; r < depColsList.Count(); r++)
                            {
                                rowData.AssignKeyValue(depColsList[r].ColumnName, null);

                                var depSubList = colsList.Where(x => x.ColumnName.Equals(depColsList[r].ColumnName)).ToList();
                                if (depSubList != null && depSubList.Count() > 0)
                                {
                                    DependenctyColumnProcess(depSubList[0], rowData, colsList, headerData);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetDependecyProcess(FMstColumnPropertiesData depColData, FMstDynamicData rowData, CommonMstData value, List<FMstColumnPropertiesData> colsList, FMstDynamicData headerData)
        {
            // Delegates the refresh of the dependent combo to FIMstDependencyHelper, using the
            // parent's selected value and passing null as the last argument.
            new FIMstDependencyHelper().DependencyProcessForTransactionComboBox(depColData, rowData, value, colsList, headerData, null);
        }

        #endregion
    }
}
