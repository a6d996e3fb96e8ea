/*
 * Evaluates per-column formulas and runtime functions for a transaction made of a header record
 * and body grids, and keeps dependent values in step. Arithmetic formulas are rewritten with
 * current row or header values and computed by DataTable.Compute. Function columns gather named
 * parameters from the row, falling back to the header, call a runtime method, and then re-run
 * every function that takes their result as input. Body numeric columns are summed into matching
 * header or row fields, and combo selections are pushed to the columns that depend on them. All
 * working state lives in the passed row, header and configuration objects, and the struct itself
 * holds only the message returned by the runtime call.
 */
using GarlaRex.Rules;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Helper objects such as FIDevExpHelper, GetValuesOfDict and FV2Helper are created fresh
    /// inside each method, so no state carries between calls except the message field.
    /// </summary>
    public struct LandevelFormulaAndFunctionProcess
    {
        /// <summary>
        /// Written through the out parameter of the runtime function call in AssigningValueToFunCol
        /// and not read anywhere else in this struct.
        /// </summary>
        string message;

        #region For Asslined HeaderFunctions/

        /// <summary>
        /// Runs on the header as a whole: the header record serves as both the row and the header
        /// for every function lookup, and combo dependencies are applied only after all functions
        /// have run, so the dependency step sees the values those functions produced.
        /// </summary>
        public void TransHeaderFunctionsLoadingProcess(FTransFeaturesData configData)
        {
            // Every header column except those of the Account data type acts as a trigger; each
            // one fires the functions that list it as a parameter.
            List<TransColumnPropertiesData> nonFormulaList = configData.HeaderColsList.Where(x => !x.DataType.Equals(LandevelEnums.FDataTypes.Account.ToString())).ToList();

            if (nonFormulaList != null && nonFormulaList.Count > 0)
            {
                for (int headercount = 0; headercount < nonFormulaList.Count; headercount++)
                {
                    TransColumnPropertiesData colData = nonFormulaList[headercount];
                    FTransDynamicData headerData = configData._headerData;
                    // The event type is passed as its enum name, so only function columns whose
                    // EventType string equals that name are picked up by
                    // LandevelFunctionCalculation.
                    LandevelEnums.FEventTypes eventType = LandevelEnums.FEventTypes.sa;
                    LandevelFunctionCalculation(colData, headerData, eventType.ToString(), configData.HeaderColsList
                                                  , configData._headerData
                                                  );

                }
            }

            // Processes the full header column list, not only the filtered one, so Account-typed
            // combos still push values to their dependents.
            DependenctyColumnProcessForAllHeaderColumns(configData.HeaderColsList, configData._headerData);
        }


        #endregion For Asslined HeaderFunctions


        #region For Default/Converted Header Into Body

        /// <summary>
        /// Copies values into the header only for keys the header already has; keys in myDict that
        /// the header lacks are ignored, so this never adds new fields to the header.
        /// </summary>
        public void CarryForwardButtonHeadersFeilds(FTransDynamicData headerData, Dictionary<string, FTransValuesData> myDict)
        {
            for (int dicCount = 0; dicCount < myDict.Count(); dicCount++)
            {
                KeyValuePair<string, FTransValuesData> item = myDict.ElementAt(dicCount);

                if (headerData._MyDict.ContainsKey(item.Key))
                {
                    headerData.AssignKeyValue(item.Key, item.Value);
                }

            }

        }

        #endregion For Default Header Into Body


        #region New For Installment Requirment Related

        /// <summary>
        /// With several grids that share a column name, each grid overwrites the previous total, so
        /// the row keeps the sum from the last grid in the array.
        /// </summary>
        public void CarryForwordTotals(BFD[] bfdList, FTransDynamicData rowData)
        {

            if (bfdList.Count() > 0)
            {
                for (int count = 0; count < bfdList.Count(); count++)
                {
                    BFD bfd = bfdList[count];
                    CalculateSummaryValues(bfd, rowData);
                }
            }
        }

        /// <summary>
        /// Writes, for each numeric body column, the sum of that column over all rows of the grid
        /// into the field of the same name on rowData. For example, body Amount values 10 and 20.5
        /// give rowData Amount 30.5.
        /// </summary>
        public void CalculateSummaryValues(BFD bfd, FTransDynamicData rowData)
        {
            if (bfd.bodyColsList.Count > 0)
            {
                // Only these four data types are summed here; Int columns are not, unlike in the
                // carry-forward-to-header methods further down.
                List<TransColumnPropertiesData> summaryColsList = bfd.bodyColsList.Where(x => (x.DataType.Equals("Amount")
                                       || x.DataType.Equals("Qty") ||
                                        x.DataType.Equals("Rate")
                || x.DataType.Equals("Decimal"))).ToList();

                if (summaryColsList != null && summaryColsList.Count() > 0)
                {
                    List<FTransDynamicData> bodyCols;
                    bodyCols = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();

                    if (bodyCols != null)
                    {
                        for (int i = 0; i < summaryColsList.Count(); i++)
                        {
                            // Sum runs at once inside the loop, so the lambda reads the current
                            // column name before i moves on.
                            rowData.AssignKeyValue(summaryColsList[i].ColumnName, bodyCols.Sum(x => x.GetDecimalTValue(summaryColsList[i].ColumnName)));
                        }
                    }
                }
            }
        }

        #endregion New For Installment Requirment Related

        #region Formula Calculations

        /// <summary>
        /// Formulas run in list order against the same row, so a formula that reads a column
        /// computed later in the list uses that column's old value.
        /// </summary>
        public void AllFormulaColsCalculation(FTransDynamicData rowData, FTransDynamicData headerData, List<TransColumnPropertiesData> colsList)
        {

            List<TransColumnPropertiesData> formulaList = colsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();
            if (formulaList != null && formulaList.Count > 0)
            {
                if (formulaList != null && formulaList.Count() > 0)
                {
                    for (int formulacount = 0; formulacount < formulaList.Count(); formulacount++)
                    {
                        TransFormulaCalcualtion(formulaList[formulacount].Formula, formulaList[formulacount].ColumnName, rowData, headerData);
                    }
                }
            }

        }
        /// <summary>
        /// Header formulas run first so that body formulas reading header fields see fresh results.
        /// After that, each grid's body formulas are re-evaluated and the grid's summary is
        /// refreshed.
        /// </summary>
        public void FormulaCalculation(FTransDynamicData rowData, FTransFeaturesData configData, TransColumnPropertiesData columnData)
        {
            if (configData.HeaderColsList != null && configData.HeaderColsList.Count() > 0)
            {
                List<TransColumnPropertiesData> formulaList = configData.HeaderColsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();
                if (formulaList != null && formulaList.Count > 0)
                {
                    if (formulaList != null && formulaList.Count() > 0)
                    {
                        for (int formulacount = 0; formulacount < formulaList.Count(); formulacount++)
                        {
                            TransFormulaCalcualtion(formulaList[formulacount].Formula, formulaList[formulacount].ColumnName, rowData, configData._headerData);
                        }
                    }
                }
            }

            // FOR BODY DATASOURCES CALCULATIONS AS WELL

            if (configData.BfdList != null)
            {
                for (int bfdcount = 0; bfdcount < configData.BfdList.Count; bfdcount++)
                {
                    List<TransColumnPropertiesData> formulaList = configData.BfdList[bfdcount].bodyColsList.Where(y => (!string.IsNullOrEmpty(y.Formula))).ToList();
                    if (formulaList != null && formulaList.Count > 0)
                    {
                        for (int formulacount = 0; formulacount < formulaList.Count(); formulacount++)
                        {
                            // A change to a header column ("H" address) can affect every body row,
                            // so each body formula is recomputed for every row; a change to a body
                            // column only needs the edited row.
                            if (columnData.Address.StartsWith("H"))
                            {
                                if (configData.BfdList[bfdcount].dgBody != null)
                                {
                                    for (int bodyrowCount = 0; bodyrowCount < configData.BfdList[bfdcount].dgBody._bodyDataSource.Count(); bodyrowCount++)
                                    {
                                        TransFormulaCalcualtion(formulaList[formulacount].Formula, formulaList[formulacount].ColumnName, configData.BfdList[bfdcount].dgBody._bodyDataSource[bodyrowCount], configData._headerData);
                                    }
                                }
                            }
                            else
                            {
                                // rowData is the edited body row here, and header values still act
                                // as the fallback for names that row lacks.
                                TransFormulaCalcualtion(formulaList[formulacount].Formula, formulaList[formulacount].ColumnName, rowData, configData._headerData);
                            }
                        }
                    }

                    // Refreshes the grid's summaries even when the grid has no formula columns, so
                    // totals follow any value changed above.
                    if (configData.BfdList[bfdcount].dgBody != null) configData.BfdList[bfdcount].dgBody.UpdateSummaryData(configData.BfdList[bfdcount]);
                }
            }

        }

        /// <summary>
        /// Replaces each operand name with its current value and evaluates the resulting text. For
        /// example, "Qty*Rate" with Qty 3 and Rate 2.5 becomes "3*2.5", and the column gets 7.5.
        /// Any exception during substitution or evaluation is caught and discarded, which leaves
        /// the target column unchanged.
        /// </summary>
        private void TransFormulaCalcualtion(string formula, string columnName, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            try
            {
                // Only these characters separate operands, so a formula with spaces around a name
                // yields tokens such as "Qty " that match no key and are left unreplaced.
                char[] delimiterChars = { '+', '-', '*', '/' ,'(',')'};
                string[] formulaParametersArray;

                formulaParametersArray = formula.Split(delimiterChars);

                if (formulaParametersArray != null && formulaParametersArray.Count() > 0)
                {
                    for (int formulaCount = 0; formulaCount < formulaParametersArray.Count(); formulaCount++)
                    {
                        if (rowData != null && rowData._MyDict.ContainsKey(formulaParametersArray[formulaCount]))
                        {
                            // The lookarounds match the name only when it stands alone between
                            // operators, parentheses or the string ends, so a name that is part of
                            // a longer name is not replaced. Row values take precedence over
                            // header values with the same name.
                            formula = Regex.Replace(formula, "(?<![^-+*/()])" + Regex.Escape(formulaParametersArray[formulaCount]) + "(?![^-+*/()])",
                                                    m => rowData.GetTValue(formulaParametersArray[formulaCount]).ToString());
                        }
                        else if (headerData != null && headerData._MyDict.ContainsKey(formulaParametersArray[formulaCount]))
                        {
                            formula = Regex.Replace(formula, "(?<![^-+*/()])" + Regex.Escape(formulaParametersArray[formulaCount]) + "(?![^-+*/()])",
                                                    m => headerData.GetTValue(formulaParametersArray[formulaCount]).ToString());
                        }

                    }

                    object result;
                    DataTable dt = new DataTable();
                    // Tokens that are not field names, such as numeric literals, reach Compute
                    // unchanged and are read as constants.
                    result = dt.Compute(formula, "");
                    // The result goes into every record that has the target column, so a formula
                    // column present in both row and header updates both.
                    if (rowData._MyDict.ContainsKey(columnName))
                        rowData.AssignKeyValue(columnName, result);
                    if (headerData._MyDict.ContainsKey(columnName))
                        headerData.AssignKeyValue(columnName, result);

                }
            }
            catch (Exception)
            {

            }

        }
        #endregion Formula Calculations


        #region CarryForwordHeaderToBody
        /// <summary>
        /// Copies header values into the row for each column marked with the "ba" event type, and
        /// skips header fields that have no value object.
        /// </summary>
        public void LandevelFunctionCalculationCarryForwardHeaderToBody(FTransDynamicData rowData, List<TransColumnPropertiesData> colsList,
                                                                      FTransDynamicData headerData)
        {

            if (rowData != null && colsList != null)
            {
                // Only the EventType decides which columns are copied; the column's formula or
                // function settings play no part.
                IEnumerable<TransColumnPropertiesData> eventTypeColsList = colsList.Where(colData => (colData.EventType != null
                                                                 && colData.EventType.Equals(LandevelEnums.FEventTypes.ba.ToString())));

                if (eventTypeColsList != null)
                {
                    List<TransColumnPropertiesData> formulCols;
                    formulCols = eventTypeColsList.ToList();

                    if (formulCols != null && formulCols.Count > 0)
                    {
                        for (int c = 0; c < formulCols.Count(); c++)
                        {
                            FTransValuesData objData = headerData.GetValue(formulCols[c].ColumnName);

                            if (objData != null)
                            {
                                // The header's value object is assigned as it stands, so the row
                                // field takes on the header's stored value and data type.
                                rowData.AssignKeyValue(formulCols[c].ColumnName, objData);
                            }
                        }
                    }
                }
            }
        }
        #endregion CarryForwordHeaderToBody


        // For Row Add FUnctionals like disable/enable/readonly
        public void LandevelFunctionCalculationInRowAdd(FTransDynamicData rowData, List<TransColumnPropertiesData> colsList,
                                                                      FTransDynamicData headerData)
        {

            // Used when a row is added. Every column that has function parameters runs, with no
            // trigger or event filter; the empty transaction type also disables the TableName
            // filter in FunctionCalculation.
            if (rowData != null && colsList != null)
            {
                IEnumerable<TransColumnPropertiesData> funColsList = colsList.Where(colData => (colData.funParametersArray != null
                                                                   && colData.funParametersArray.Count() > 0));

                if (funColsList != null)
                {
                    List<TransColumnPropertiesData> formulCols;
                    formulCols = funColsList.ToList();

                    if ((formulCols != null && formulCols.Count > 0))
                    {
                        FunctionCalculation(formulCols, rowData, headerData, colsList
                                                  , string.Empty
                                                  );
                    }
                }
            }
        }

        # region Button Functions

        /// <summary>
        /// Runs only those function columns that take the changed column as a parameter and that
        /// are registered for the given event type. Each run then cascades to the functions that
        /// depend on its result.
        /// </summary>
        public void LandevelFunctionCalculation(TransColumnPropertiesData columnData, FTransDynamicData rowData, string eventType, List<TransColumnPropertiesData> colsList
                                    , FTransDynamicData headerData
                                    )
        {

            if (rowData != null && colsList != null)
            {
                if (!string.IsNullOrEmpty(columnData.ColumnName))
                {
                    // Unlike LandevelFunctionCalculationInBody, this also filters by EventType, so
                    // a function bound to another event does not fire here even if it reads the
                    // changed column.
                    IEnumerable<TransColumnPropertiesData> funColsList = colsList.Where(colData => (colData.funParametersArray != null
                                                                                && colData.funParametersArray.Count() > 0
                                                                                && colData.funParametersArray.Contains(columnData.ColumnName)
                                                                                && colData.EventType != null
                                                                                && colData.EventType.Equals(eventType)));
                    if (funColsList != null)
                    {

                        List<TransColumnPropertiesData> formulCols;
                        formulCols = funColsList.ToList();

                        if ((formulCols != null && formulCols.Count > 0))
                        {
                            FunctionCalculation(formulCols, rowData, headerData, colsList
                                             , string.Empty
                                             );
                        }
                    }
                }
            }


        }

        #endregion Button Functions


        /// <summary>
        /// After a header field changes, re-runs in each body grid the body functions that take
        /// that header field as a parameter, once for every body row. Each grid uses its own column
        /// list for the cascade, and no event type is checked.
        /// </summary>
        public void LandevelFunctionCalculationInBody(TransColumnPropertiesData columnData, FTransDynamicData headerData, FTransFeaturesData configData
            )
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                if (configData.BfdList != null && configData.BfdList.Count > 0)
                {
                    for (int bfdCount = 0; bfdCount < configData.BfdList.Count; bfdCount++)
                    {
                        if (!string.IsNullOrEmpty(columnData.ColumnName) && configData.BfdList[bfdCount].dgBody != null && configData.BfdList[bfdCount].dgBody._bodyDataSource.Count > 0)
                        {
                            // The header column name is matched against body function parameter
                            // names, and FunctionCalculation resolves it through the header
                            // fallback because body rows do not carry it.
                            IEnumerable<TransColumnPropertiesData> funColsList = configData.BfdList[bfdCount].bodyColsList.Where(colData => (colData.funParametersArray != null
                                                                                       && colData.funParametersArray.Count() > 0
                                                                                       && colData.funParametersArray.Contains(columnData.ColumnName)));

                            if (funColsList != null)
                            {

                                List<TransColumnPropertiesData> formulCols;
                                formulCols = funColsList.ToList();

                                if ((formulCols != null && formulCols.Count > 0))
                                {
                                    // Each body row is a separate row context, while the header
                                    // stays the same for all rows.
                                    for (int bodyrowcount = 0; bodyrowcount < configData.BfdList[bfdCount].dgBody._bodyDataSource.Count; bodyrowcount++)
                                    {
                                        FunctionCalculation(formulCols, configData.BfdList[bfdCount].dgBody._bodyDataSource[bodyrowcount], headerData, configData.BfdList[bfdCount].bodyColsList
                                       , string.Empty
                                      );
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // For All Functional-- Print/Save
        public void LandevelAllFunctionCalculation(FTransDynamicData rowData, List<TransColumnPropertiesData> colsList,
                                                                      FTransDynamicData headerData, string transactionType, bool isEdit_View_Reprint)
        {

            // Runs every function column, for example before print or save. In edit, view or
            // reprint mode, and whenever a transaction type is given, only columns with an empty
            // TableName are run.
            if (rowData != null && colsList != null)
            {
                IEnumerable<TransColumnPropertiesData> funColsList = colsList.Where(colData => (colData.funParametersArray != null
                                                                   && colData.funParametersArray.Count() > 0));

                if (funColsList != null)
                {
                    List<TransColumnPropertiesData> formulCols;
                    formulCols = funColsList.ToList();

                    // This pre-filter keeps the same columns that a non-empty transactionType
                    // would keep in FunctionCalculation, so it matters mainly when transactionType
                    // is empty.
                    if (isEdit_View_Reprint)
                    {
                        IEnumerable<TransColumnPropertiesData> allCallBackColsList = formulCols.Where(colData => (string.IsNullOrEmpty(colData.TableName)));
                        if (allCallBackColsList != null) formulCols = allCallBackColsList.ToList();
                    }

                    if ((formulCols != null && formulCols.Count > 0))
                    {
                        FunctionCalculation(formulCols, rowData, headerData, colsList
                                                  , transactionType
                                                  );
                    }
                }
            }
        }


        /// <summary>
        /// For each function column, builds an argument array from its parameter names, calls the
        /// runtime function, stores the result, and then recursively runs the functions that read
        /// this column. The cascade continues until no column takes the latest result as a
        /// parameter.
        /// </summary>
        private void FunctionCalculation(List<TransColumnPropertiesData> funColsList, FTransDynamicData rowData, FTransDynamicData headerData, List<TransColumnPropertiesData> colsList
                                    , string transactionType
                                    )
        {
            if (funColsList != null && funColsList.Count > 0)
            {
                for (int formulaCol = 0; formulaCol < funColsList.Count(); formulaCol++)
                {
                    // With no transaction type every column runs; with one, only columns without a
                    // TableName run.
                    if (string.IsNullOrEmpty(transactionType) ||
                        (string.IsNullOrEmpty(funColsList[formulaCol].TableName) && (!string.IsNullOrEmpty(transactionType))))
                    {
                        object[] paramsArray = new object[funColsList[formulaCol].funParametersArray.Count()];
                        for (int p = 0; p < paramsArray.Count(); p++)
                        {
                            string paramName = funColsList[formulaCol].funParametersArray[p];

                            // The parameter name "cs", in any letter case, is not a field: it
                            // receives the session connection string.
                            if (paramName.ToLower().Equals("cs"))
                            {
                                paramsArray[p] = LoginUserSessionForDataLib._connectionString;
                            }
                            else
                            {
                                // Row fields win; the header is consulted only when the row has no
                                // value object under that name.
                                FTransValuesData valObj = rowData.GetValue(paramName);
                                if (valObj == null) // in case of Assigned body function if any body functions are there then it will go and check with the corosponed header
                                {
                                    valObj = headerData.GetValue(paramName);
                                }

                                if (valObj != null)
                                {

                                    switch (valObj.DataType)
                                    {

                                        // Combo-like values are passed as the selected item's Id
                                        // in text form. A null value passes "0", and a non-null
                                        // value that is not CommonMstData leaves the slot null.
                                        case "Combo":
                                        case "CustomCombo":
                                        case "ComboString":
                                        case "ImportString":
                                            if (valObj.TValue != null)
                                            {
                                                CommonMstData data = valObj.TValue as CommonMstData;
                                                if (data != null) paramsArray[p] = data.Id.ToString();
                                            }
                                            else { paramsArray[p] = "0"; }
                                            break;
                                        case "Decimal":
                                        case "Amount":
                                        case "Rate":
                                        case "Qty":
                                            paramsArray[p] = new GetValuesOfDict().GetDecimalResultOfMember(valObj.TValue);
                                            break;
                                        case "Int":
                                            paramsArray[p] = new GetValuesOfDict().GetIntResultOfMember(valObj.TValue);
                                            break;
                                        case "Date":
                                            paramsArray[p] = new GetValuesOfDict().GetDateTimeValue(valObj.TValue);
                                            break;

                                        // Any other data type, including none of the listed ones,
                                        // is passed as text via Convert.ToString, which yields an
                                        // empty string for a null value.
                                        default:
                                            paramsArray[p] = Convert.ToString(valObj.TValue);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Stops filling parameters at the first name found in neither
                                    // row nor header. That slot and every later one stay null, and
                                    // the function is still called below with them.
                                    break;
                                }
                            }
                        }

                        // The result is stored before the cascade so that dependent functions read
                        // the new value.
                        AssigningValueToFunCol(paramsArray, funColsList[formulaCol], rowData);
                        // Dependents are collected from the full column list and run with an empty
                        // transaction type, so the TableName filter does not apply to them.
                        FunctionCalculationWithInFunctionParameters(funColsList[formulaCol], rowData, headerData, colsList);
                    }
                }
            }
        }

        /// <summary>
        /// Finds every column whose function takes funColData's column as a parameter and runs
        /// those functions against the same row and header.
        /// </summary>
        private void FunctionCalculationWithInFunctionParameters(TransColumnPropertiesData funColData, FTransDynamicData rowData, FTransDynamicData headerData
                                            , List<TransColumnPropertiesData> colsList
                                            )
        {
            IEnumerable<TransColumnPropertiesData> funColsList = colsList.Where(colData => (colData.funParametersArray != null
                                                                    && colData.funParametersArray.Count() > 0
                                                                    && colData.funParametersArray.Contains(funColData.ColumnName)));

            if (funColsList != null)
            {
                List<TransColumnPropertiesData> formulCols;
                formulCols = funColsList.ToList();

                if ((formulCols != null && formulCols.Count > 0))
                {
                    FunctionCalculation(formulCols, rowData, headerData, colsList
                                      , string.Empty
                                      );
                }
            }

        }

        /// <summary>
        /// Calls the runtime method named by the column's Function settings with the prepared
        /// arguments. A null result leaves the row unchanged.
        /// </summary>
        private void AssigningValueToFunCol(object[] arrayvalues, TransColumnPropertiesData funColData, FTransDynamicData rowData)
        {
            object result;
            result = new FV2Helper().RunTimeMethodCallingProcess(arrayvalues, funColData.Function.FunctionName, funColData.Function.FunctionCode, out message);
            if (result != null)
            {
                // A string dictionary result lets one function set several fields at once: each
                // key names a row field and receives its string value, possibly including fields
                // other than the function column.
                if (result is Dictionary<string, string>)
                {
                    Dictionary<string, string> dict = result as Dictionary<string, string>;
                    foreach (KeyValuePair<string, string> item in dict)
                    {
                        rowData.AssignKeyValue(item.Key, item.Value);
                    }
                }
                else
                {
                    // Any other non-null result is stored as-is under the function column's own
                    // name.
                    rowData.AssignKeyValue(funColData.ColumnName, result);
                }
            }

        }


        #region CarryForward BodyDetails Totals to the Header calculation

        /// <summary>
        /// When a body cell changes ("B" address), each numeric header field that shares a name
        /// with a field of the edited row is reset to the sum of that field over all rows of the
        /// edited row's grid. For example, body Qty values 1, 2 and 4 set header Qty to 7.
        /// </summary>
        public void CarryForwardBodyTotalsToHeader(TransColumnPropertiesData columnData, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData != null && columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    // Matching is by name against the edited row's fields, so only header columns
                    // that also exist in the body rows are considered.
                    List<TransColumnPropertiesData> filterList = configData.HeaderColsList.Where(x => (rowData._MyDict.ContainsKey(x.ColumnName))).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        BFD bfd = new FIDevExpHelper().GetBFD(columnData.Address, configData);
                        ObservableCollection<FTransDynamicData> bodyCols = new FIDevExpHelper().GetBodyDataSource(bfd);

                        if (bodyCols != null && bodyCols.Count() > 0)
                        {

                            for (int i = 0; i < filterList.Count(); i++)
                            {
                                // The header column's own data type decides whether it is summed;
                                // Int is included here alongside Amount, Qty, Rate and Decimal.
                                if (filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Amount.ToString()) || filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Qty.ToString()) ||
                                 filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Rate.ToString()) ||
                                 filterList[i].DataType.Equals("Decimal") || filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Int.ToString()))
                                {
                                    // Totals are only written when the grid has rows; an empty
                                    // grid leaves the header totals at their previous values.
                                    configData._headerData.AssignKeyValue(filterList[i].ColumnName, bodyCols.Sum(x => x.GetDecimalTValue(filterList[i].ColumnName)));
                                }
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Recomputes header totals from every body grid. Where grids share a column name, the grid
        /// later in the list overwrites the earlier total.
        /// </summary>
        public void CarryForwardAllBodyTotalsToHeader(FTransFeaturesData configData)
        {
            for (int bodyCount = 0; bodyCount < configData.BfdList.Count(); bodyCount++)
            {
                BFD columnData = new FIDevExpHelper().GetBFD(configData.BfdList[bodyCount].address, configData);

                // Here the body column's data type, not the header's, decides below whether the
                // field is summed.
                List<TransColumnPropertiesData> filterList = columnData.bodyColsList.Where(x => (configData._headerData._MyDict.ContainsKey(x.ColumnName))).ToList();

                ObservableCollection<FTransDynamicData> bodyCols = new FIDevExpHelper().GetBodyDataSource(columnData);


                // A grid with no rows is skipped, so its header totals keep whatever they held
                // before.
                if (bodyCols != null && bodyCols.Count() > 0)
                {

                    for (int i = 0; i < filterList.Count(); i++)
                    {
                        if (filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Amount.ToString()) || filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Qty.ToString()) ||
                         filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Rate.ToString()) ||
                         filterList[i].DataType.Equals("Decimal") || filterList[i].DataType.Equals(LandevelEnums.FDataTypes.Int.ToString()))
                        {
                            configData._headerData.AssignKeyValue(filterList[i].ColumnName, bodyCols.Sum(x => x.GetDecimalTValue(filterList[i].ColumnName)));
                        }
                    }
                }
            }


        }
        #endregion CarryForward BodyDetails Totals to the Header calculation

        /// <summary>
        /// For each header combo with a selected item (Id above zero), pushes that selection to the
        /// header columns that name it as their dependency parent. This runs in a single pass in
        /// list order, without recursion, and an empty or zero selection leaves dependents
        /// untouched.
        /// </summary>
        public void DependenctyColumnProcessForAllHeaderColumns(List<TransColumnPropertiesData> colsList, FTransDynamicData headerData)
        {
            if (colsList != null && colsList.Count() > 0)
            {
                for (int colCount = 0; colCount < colsList.Count(); colCount++)
                {
                    if (colsList[colCount].DataType.Equals(LandevelEnums.FDataTypes.MasterCombo.ToString()) || colsList[colCount].DataType.Equals(LandevelEnums.FDataTypes.CustomCombo.ToString()) ||
                        colsList[colCount].DataType.Equals(LandevelEnums.FDataTypes.Combo.ToString())
                        )
                    {
                        CommonMstData commonMstCombo = headerData.GetCMDTValue(colsList[colCount].ColumnName);
                        if (commonMstCombo != null && commonMstCombo.Id > 0)
                        {
                            // Dependents are found by the name stored in DependenctyDependent; a
                            // column may depend on only one parent, but a parent may have many
                            // dependents.
                            IEnumerable<TransColumnPropertiesData> dependentCols = colsList.Where(colData => (colData.DependenctyDependent != null && !string.IsNullOrEmpty(colData.DependenctyDependent)
                                                                                       && colData.DependenctyDependent.Equals(colsList[colCount].ColumnName)));

                            if (dependentCols != null)
                            {
                                List<TransColumnPropertiesData> depColsList = dependentCols.ToList();
                                if (depColsList != null && depColsList.Count > 0)
                                {
                                    for (int depCount = 0; depCount < depColsList.Count(); depCount++)
                                    {
                                        // The header is passed as both the row and the header
                                        // context, since all of these columns live in the header.
                                        SetDependecyProcess(depColsList[depCount], headerData, commonMstCombo, colsList, headerData);
                                    }
                                }
                            }


                        }
                    }
                }
            }
        }


        #region Dependency Column Process

        /// <summary>
        /// Propagates a combo change to its dependent columns and then recurses on each dependent,
        /// so a chain A to B to C is processed down to C. A selection with Id above zero is applied
        /// to dependents; otherwise each dependent is set to null before its own dependents are
        /// processed.
        /// </summary>
        public void DependenctyColumnProcess(TransColumnPropertiesData columnData, FTransDynamicData rowData, List<TransColumnPropertiesData> colsList
                       , FTransDynamicData headerData
            )
        {
            if (rowData != null)
            {
                IEnumerable<TransColumnPropertiesData> dependentCols = colsList.Where(colData => (colData.DependenctyDependent != null
                                                                           && colData.DependenctyDependent.Equals(columnData.ColumnName)));

                if (dependentCols != null)
                {
                    List<TransColumnPropertiesData> depColsList = dependentCols.ToList();
                    if (depColsList != null && depColsList.Count > 0)
                    {
                        // Dependents are found before the parent's value is read, so a column with
                        // no dependents returns without reading its value.
                        CommonMstData commonMstCombo = rowData.GetCMDTValue(columnData.ColumnName);
                        if (commonMstCombo != null && commonMstCombo.Id > 0)
                        {
                            for (int depCount = 0; depCount < depColsList.Count(); depCount++)
                            {
                                // The dependent is updated first, and the recursion then handles
                                // its own dependents using the value it now holds.
                                SetDependecyProcess(depColsList[depCount], rowData, commonMstCombo, colsList, headerData);
                                List<TransColumnPropertiesData> dependColData = colsList.Where(x => (x.ColumnName.Equals(depColsList[depCount].ColumnName))).ToList();
                                if (dependColData != null && dependColData.Count() > 0)
                                {
                                    // Only the first column with the dependent's name is used for
                                    // the recursion.
                                    DependenctyColumnProcess(dependColData[0], rowData, colsList, headerData);
                                }
                            }
                        }
                        else
                        {
                            // An empty selection or an Id of zero or below clears the whole chain
                            // instead of leaving stale dependent values.
                            for (int depCount = 0; depCount < depColsList.Count(); depCount++)
                            {
                                rowData.AssignKeyValue(depColsList[depCount].ColumnName, null);
                                List<TransColumnPropertiesData> dependColData = colsList.Where(x => (x.ColumnName.Equals(depColsList[depCount].ColumnName))).ToList();
                                if (dependColData != null && dependColData.Count() > 0)
                                {
                                    DependenctyColumnProcess(dependColData[0], rowData, colsList, headerData);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Forwards to FIDependencyHelper with a null final argument, passing the header separately
        /// so that body-row dependents can also read header values.
        /// </summary>
        public void SetDependecyProcess(TransColumnPropertiesData depColData, FTransDynamicData rowData, CommonMstData value, List<TransColumnPropertiesData> colsList, FTransDynamicData headerData)
        {
            // Added headerData for Body-Header Dependency

            new FIDependencyHelper().DependencyProcessForTransactionComboBox(depColData, rowData, value, colsList, headerData, null);
        }

        #endregion Dependency Column Process
    }
}
