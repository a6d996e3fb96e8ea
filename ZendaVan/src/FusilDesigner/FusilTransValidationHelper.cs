/*
 * Checks a transaction's header and body values before saving. The checks are driven by column
 * settings in the configuration data, and failures are reported to the user through message boxes.
 * Each required column is checked in one of two ways. A plain value check goes through
 * CheckTValue. A ValidationColumn or WarningColumn instead has its named function run at runtime
 * by CheckValidationColumns and AssigningValueToFunCol. That call stores its text in the message
 * field, which the header and body checks read right after a failed validation-column check. Body
 * groups are checked only when KeyCondition passes, and the first failure stops the whole check.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Linq;
using System.Collections.Generic;
using System;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.FusilDesigner
{
    public struct FusilTransValidationHelper
    {
        /// <summary>
        /// Filled from the out parameter of every runtime function call in AssigningValueToFunCol.
        /// It therefore always holds the text of the most recent call, and may be null or empty.
        /// </summary>
        public string message;

        /// <summary>
        /// header records validation based on configuration data col properties in mst_header config data.
        /// </summary>
        /// <param name="headerData">header data based on which we are going to save transaction</param>
        /// <returns>returns true if entered header value and required fields follows</returns>
        public bool HeaderValidation(FTransFeaturesData configData, FTransDynamicData headerData)
        {
            bool bFlag = false;
            // An empty header column list means there is nothing to check, so the else branch
            // returns true.
            if (configData.HeaderColsList.Count() > 0)
            {
                var resLst = new List<TransColumnPropertiesData>();

                // Only header field definitions flagged RequiredValidation contribute columns, and
                // of those only the columns marked IsRequired.
                var hfdList = configData.HfdList.Where(x => x.RequiredValidation).ToList();
                if (hfdList != null && hfdList.Count() > 0)
                {
                    for (int i = 0; i < hfdList.Count; i++)
                    {
                        // A column is matched to a header field definition by Address. If several
                        // definitions share one address, the same columns are added once for each
                        // of them.
                        var cols = configData.HeaderColsList.Where(x => x.Address.Equals(hfdList[i].address)
                                           && x.IsRequired).ToList();

                        resLst.AddRange(cols);
                    }
                }
                // The private overload shows any dialogs and returns false on the first failure.
                // Here that result is simply passed on.
                bFlag = HeaderValidation(resLst, headerData);
                if (!bFlag)
                {
                    return false;
                }
            }
            else
                bFlag = true;

            return bFlag;
        }

        /// <summary>
        /// header records validation based on filtered list which is required fields
        /// </summary>
        /// <param name="colsList">col properties list which are required</param>
        /// <param name="headerData">header values from ui editors where validation should be done</param>
        private bool HeaderValidation(List<TransColumnPropertiesData> colsList, FTransDynamicData headerData)
        {
            // Starts as false and holds the result of the last column checked. If every required
            // column's GetValue returns null, no check runs and the method returns false.
            bool bFlag = false;
            if (colsList.Count > 0)
            {
                for (int i = 0; i < colsList.Count; i++)
                {
                    var val = headerData.GetValue(colsList[i].ColumnName);
                    // A column with no entry in the header data is skipped, not treated as a
                    // failure.
                    if (val != null)
                    {

                        switch (val.DataType)
                        {
                            case "ValidationColumn":
                                // The header data is passed both as row data and as header data,
                                // so function parameters are resolved from the header only.
                                bFlag = CheckValidationColumns(colsList[i].funParametersArray, colsList[i].Function.FunctionName
                                    , colsList[i].Function.FunctionCode, headerData, headerData);
                                break;
                            case "WarningColumn":
                                bFlag = CheckValidationColumns(colsList[i].funParametersArray, colsList[i].Function.FunctionName
                                    , colsList[i].Function.FunctionCode, headerData, headerData);
                                break;
                            default:
                                bFlag = headerData.CheckTValue(val);
                                break;
                        }

                        // Warning columns can be overridden. On failure the user is asked whether
                        // to save anyway: Yes continues to the next column, No stops with false.
                        if (val.DataType.Equals(FDataTypes.WarningColumn.ToString()))
                        {
                            if (!bFlag)
                            {
                                // The caption is used for display, falling back to the column name
                                // when the caption is empty.
                                string colVal = colsList[i].Caption == string.Empty ?
                                        colsList[i].ColumnName : colsList[i].Caption;

                                GarlaRex.ControlFactory.CustomMessageBox customMessageBox =
                                     new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error,
                                     colVal + " \n Are you sure want to save the transaction ?"
                                     , "Yes", "No");
                                customMessageBox.ShowDialog();
                                if (customMessageBox.OKClicked)
                                {
                                    bFlag = true;
                                }
                                else
                                    return false;
                            }
                        }
                        else
                        {
                            if (!bFlag)
                            {
                                string colVal = colsList[i].Caption == string.Empty ?
                                         colsList[i].ColumnName : colsList[i].Caption;

                                if (val.DataType.Equals(FDataTypes.ValidationColumn.ToString()))
                                {
                                    // The text returned by the runtime function is shown before
                                    // the caption. Without it, only the caption appears.
                                    if (message != null && !string.IsNullOrEmpty(message))
                                    {
                                        new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error
                                                , message + colVal).ShowDialog();
                                    }
                                    else
                                        new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error
                                               , colVal).ShowDialog();
                                    return false;
                                }

                                // Reached only for plain required columns whose CheckTValue
                                // failed.
                                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error,
                                             "Please Enter Required Field '" + colVal + "'").ShowDialog();

                                return false;

                            }
                        }
                    }
                }
            }
            else
                bFlag = true;

            return bFlag;
        }

        /// <summary>
        /// Builds one argument for each name in funParArray, in order, and then runs the function.
        /// A null or empty parameter array returns true without calling any function.
        /// </summary>
        public bool CheckValidationColumns(string[] funParArray, string funName, string funCode, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            if (funParArray != null && funParArray.Count() > 0)
            {
                object[] parmValues = new object[funParArray.Count()];

                for (int i = 0; i < parmValues.Count(); i++)
                {
                    string funName1 = funParArray[i];
                    // The name "cs", in any letter case, is not looked up in the data. The session
                    // connection string is passed in its place.
                    if (funName1.ToLower().Equals("cs"))
                    {
                        parmValues[i] = LoginUserSessionForDataLib._connectionString;
                        continue;
                    }
                    // The row's own values take priority. The header is searched only when the row
                    // has no entry with this name.
                    var vals = rowData.GetValue(funName1);
                    if (vals == null)
                        vals = headerData.GetValue(funName1);
                    if (vals != null)
                    {
                        switch (vals.DataType)
                        {
                            case "Combo":
                            case "CustomCombo":
                            case "ComboString":
                            case "ImportString":
                                // Combo-style values hold a CommonMstData, and the function
                                // receives its Id as a string. Any other object type leaves the
                                // argument null.
                                if (vals.TValue != null)
                                {
                                    CommonMstData cd = vals.TValue as CommonMstData;
                                    if (cd != null)
                                        parmValues[i] = cd.Id.ToString();
                                }
                                break;
                            case "Decimal":
                            case "Amount":
                            case "Rate":
                            case "Qty":
                                // Numeric types are converted by the GetValuesOfDict helpers
                                // rather than passed as stored objects.
                                parmValues[i] = new GarlaRex.Helpers.GetValuesOfDict().
                                    GetDecimalResultOfMember(vals.TValue);
                                break;
                            case "Int":
                                parmValues[i] = new GarlaRex.Helpers.GetValuesOfDict().
                                    GetIntResultOfMember(vals.TValue);
                                break;
                            default:
                                parmValues[i] = vals.TValue?.ToString();
                                break;
                        }
                        // A name found in either source moves on to the next parameter.
                        continue;
                    }
                    // A name found in neither source ends argument building. This entry and all
                    // later ones stay null, but the function is still called with the array.
                    break;
                }

                return AssigningValueToFunCol(parmValues, funName, funCode, rowData);

            }
            else return true;
        }

        /// <summary>
        /// Turns the runtime function's result into a pass or fail by reading it as lowercased
        /// text. For example, a result of True becomes "true" and passes, while 0 fails.
        /// </summary>
        private bool AssigningValueToFunCol(object[] arrayvalues, string functionName, string funCode, FTransDynamicData rowData)
        {
            var res = new GarlaRex.Helpers.FV2Helper().RunTimeMethodCallingProcess(arrayvalues, functionName, funCode
                , out message);
            if (res != null)
            {
                // Only "1" and "true" pass. "0", "false", any other text and a null result all
                // fall through to false.
                switch (res.ToString().ToLower())
                {
                    case "1":
                        return true;
                    case "0":
                        return false;
                    case "true":
                        return true;
                    case "false":
                        return false;
                }
            }
            return false;

        }

        /// <summary>
        /// body validation check based on configuration data
        /// </summary>
        /// <returns>returns true if body data is correct or valid else return false</returns>
        public bool BodyValidation(FTransFeaturesData configData)
        {

            // Starts true so that an empty BfdList, or one whose groups are all skipped by
            // KeyCondition, passes.
            bool bFlag = true;
            foreach (var item in configData.BfdList)
            {
                // Groups whose key condition does not hold are not validated at all.
                if (KeyCondition(item, configData))
                {
                    bFlag = BodyFieldsValidationForSave(item, configData);
                    if (!bFlag)
                    {
                        return false;
                    }
                }
            }
            return bFlag;
        }

        /// <summary>
        /// checks the body cols which are req and in bfd list
        /// </summary>
        /// <param name="bfd">it me single bfd row from the configdata.bfdlist</param>
        /// <param name="configData">full configdata irrespective of any screen</param>
        /// <returns>returns true if validation succeeds</returns>
        private bool BodyFieldsValidationForSave(BFD bfd, FTransFeaturesData configData)
        {
            // Returns false if rows exist but none of them yields a required value to check,
            // because no check ever sets the flag.
            bool bFlag = false;
            // With no required columns the group passes, even when the body has no rows.
            var cols = bfd.bodyColsList.Where(x => x.IsRequired).ToList();
            if (cols != null && cols.Count > 0)
            {
                // The row count and each row's data come from helper classes, not from configData.
                int rowsCnt = new FusilDesignerHelper().GetRowsCountOfBody(bfd);
                if (rowsCnt > 0)
                {
                    for (int i = 0; i < rowsCnt; i++)
                    {
                        // One-based row number, used only in the messages shown to the user.
                        int rowNo = i + 1;
                        var so = new GarlaRex.Helpers.FIDevExpHelper().GetRowDataByIndex(bfd, i);
                        if (so != null)
                        {
                            for (int k = 0; k < cols.Count(); k++)
                            {
                                var val = so.GetValue(cols[k].ColumnName);
                                if (val != null)
                                {
                                    switch (val.DataType)
                                    {
                                        case "ValidationColumn":
                                            bFlag = CheckValidationColumns(cols[k].funParametersArray, cols[k].Function.FunctionName
                                                , cols[k].Function.FunctionCode, so, configData._headerData);
                                            break;
                                        case "WarningColumn":
                                            bFlag = CheckValidationColumns(cols[k].funParametersArray, cols[k].Function.FunctionName
                                                , cols[k].Function.FunctionCode, so, configData._headerData);
                                            break;
                                        default:
                                            bFlag = so.CheckTValue(val);
                                            break;
                                    }

                                    if (val.DataType.Equals(FDataTypes.WarningColumn.ToString()))
                                    {
                                        if (!bFlag)
                                        {
                                            string colVal = cols[k].Caption == string.Empty ?
                                                            cols[k].ColumnName : cols[k].Caption;

                                            // Unlike the header check, this Yes/No prompt uses the
                                            // Warning message type and names the failing row.
                                            GarlaRex.ControlFactory.CustomMessageBox customMessageBox =
                                                 new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning,
                                                 colVal + "\n In Body, Row No '" + rowNo.ToString() + "' \n Are you sure want to save the transaction ?"
                                                 , "Yes", "No");
                                            customMessageBox.ShowDialog();
                                            if (customMessageBox.OKClicked)
                                            {
                                                bFlag = true;
                                            }
                                            else
                                                return false;
                                        }
                                    }
                                    else
                                    {
                                        if (!bFlag)
                                        {
                                            string colVal = cols[k].Caption == string.Empty ?
                                                         cols[k].ColumnName : cols[k].Caption;

                                            if (val.DataType.Equals(FDataTypes.ValidationColumn.ToString()))
                                            {
                                                // When the function returned text, only that text is
                                                // shown, without the caption or row number.
                                                if (message != null && !string.IsNullOrEmpty(message))
                                                {
                                                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error
                                                            , message).ShowDialog();
                                                }
                                                else
                                                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error
                                                           , colVal + "\n In Body, Row No '" + rowNo.ToString() + "'")
                                                   .ShowDialog();
                                                return false;
                                            }

                                            new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error,
                                                         "Please Enter Required Field '" + colVal + "'\n In Body, Row No '" + rowNo.ToString() + "'")
                                                         .ShowDialog();

                                            return false;

                                        }
                                    }

                                }
                            }
                        }
                    }

                }
                else
                {
                    // An empty body is accepted unless the group sets CheckBody, in which case the
                    // user is told to enter body rows.
                    if (!bfd.CheckBody)
                        return true;

                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error,
                                  "Please Enter body").ShowDialog();

                    return false;

                }
            }
            else
                bFlag = true;

            return bFlag;
        }


        /// <summary>
        /// Decides whether a body group is validated, using the header value named by the group's
        /// Key. An empty Key, or a header value that is missing, null or empty text, means the
        /// group is always checked.
        /// </summary>
        public bool KeyCondition(BFD bfd, FTransFeaturesData configData)
        {
            if (!string.IsNullOrEmpty(bfd.Key))
            {
                var so = configData._headerData.GetValue(bfd.Key);
                if (so != null && so.TValue != null && !string.IsNullOrEmpty(so.TValue.ToString()))
                {
                    // A non-empty key value must also pass the header's own value check and the
                    // group's condition. Otherwise the method falls through to false and the group
                    // is skipped.
                    if (configData._headerData.CheckTValue(so))
                    {
                        if (CheckCondition(bfd.Condition, bfd.ConditionValue, so.TValue))
                        {
                            return true;
                        }
                    }
                }
                else
                    return true;

            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// Compares the header value with ConditionValue as decimals. For example, GreaterThan with
        /// ConditionValue "0" is true for a value of 5 and false for 0. An empty condition is
        /// always true.
        /// </summary>
        private bool CheckCondition(string condition, string conValue, object pVal)
        {
            if (!string.IsNullOrEmpty(condition))
            {
                decimal val1 = 0;
                // A value that cannot be parsed compares as 0, because TryParse leaves the result
                // at 0 on failure.
                decimal.TryParse(pVal.ToString(), out val1);

                decimal val2 = 0;
                decimal.TryParse(conValue, out val2);

                // Only GreaterThan and LessThan are recognised. Any other condition name returns
                // false.
                switch (condition)
                {
                    case "GreaterThan":
                        if (val1 > val2)
                            return true;
                        break;
                    case "LessThan":
                        if (val1 < val2)
                            return true;
                        break;
                }
            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// Checks each required column in every row with CheckTValue alone, without dialogs or
        /// runtime functions. It returns false at the first failing value.
        /// </summary>
        public bool BodyFieldsValidation(List<TransColumnPropertiesData> colsList, System.Collections.ObjectModel.ObservableCollection<FTransDynamicData> _bodyDataSource)
        {

            // Returns true when there are no required columns. When there are, an empty data
            // source or rows with no matching values leave it false.
            bool bFlag = false;
            var cols = colsList.Where(x => x.IsRequired).ToArray();
            if (cols != null && cols.Count() > 0)
            {
                for (int i = 0; i < _bodyDataSource.Count(); i++)
                {
                    if (i < _bodyDataSource.Count())
                    {
                        for (int k = 0; k < cols.Count(); k++)
                        {
                            // Missing values are skipped, not counted as failures.
                            var val = _bodyDataSource[i].GetValue(cols[k].ColumnName);
                            if (val != null)
                            {
                                bFlag = _bodyDataSource[i].CheckTValue(val);
                                if (!bFlag)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            else
                bFlag = true;

            return bFlag;
        }

        /// <summary>
        /// Same row-by-row required-value check as the overload above, applied to master column
        /// properties and master dynamic rows.
        /// </summary>
        public bool BodyFieldsValidation(List<FMstColumnPropertiesData> colsList, System.Collections.ObjectModel.ObservableCollection<GarlaRex.FIMasters.FMstDynamicData> _bodyDataSource)
        {

            // Follows the same outcome rules: true with no required columns, false at the first
            // failed value, and false when no value was checked.
            bool bFlag = false;
            var cols = colsList.Where(x => x.IsRequired).ToArray();
            if (cols != null && cols.Count() > 0)
            {
                for (int i = 0; i < _bodyDataSource.Count(); i++)
                {
                    if (i < _bodyDataSource.Count())
                    {
                        for (int k = 0; k < cols.Count(); k++)
                        {
                            var val = _bodyDataSource[i].GetValue(cols[k].ColumnName);
                            if (val != null)
                            {
                                bFlag = _bodyDataSource[i].CheckTValue(val);
                                if (!bFlag)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            else
                bFlag = true;

            return bFlag;
        }
    }
}
