/*
 * Recalculates the dependent fields of a dynamic row after one field changes. When the changed
 * field has inbound parameters, FInboundProcess first computes its own value. InboundProcess then
 * finds the fields that list it as a parameter, and GetInboundValueByMember computes and assigns
 * each of them. Each value comes from a function run through
 * FV2Helper.RunTimeMethodCallingProcess, which is fed the current row values of the named
 * parameters. A dependent that gets a single value is passed back to FInboundProcess, so changes
 * cascade along the chain of dependencies.
 */
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaRex.Helpers
{
    public struct LandevelInboundFunctionality
    {
        /// <summary>
        /// Receives the message output of the most recent runtime function call.
        /// </summary>
        private string message;

        /// <summary>
        /// Entry point after the field named member changes. If the field has parameters, its own
        /// value is computed and written without replaying lost focus, and then its dependents are
        /// processed; a null result skips both steps. Without parameters, only the dependents are
        /// processed. A null row or an unknown member does nothing, and any exception is shown in a
        /// message box with the column name instead of propagating.
        /// </summary>
        public void FInboundProcess(FTransDynamicData rowData, string member)
        {
            try
            {
                if (rowData != null)
                {
                    var isValueExists = rowData.GetValue(member);

                    if (isValueExists != null)
                    {
                        bool isInboundColumnParametersExists = ((isValueExists.InboundColFunParameters != null) && (isValueExists.InboundColFunParameters.Count() > 0));

                        if (isInboundColumnParametersExists)
                        {
                            var value = GetInboundValue(rowData, isValueExists);

                            if (value != null)
                            {
                                AssignValueToMemberWithOutLostFocus(member, value, rowData._MyDict, rowData);
                                //INBOUNDCOLUMNPROCESS
                                InboundProcess(rowData, member);
                            }
                        }
                        else
                        {
                            //INBOUNDCOLUMNPROCESS
                            InboundProcess(rowData, member);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " Column Name: " + member);
            }
        }

        /// <summary>
        /// Finds every field whose parameter list names the member and recalculates each of them. A
        /// field that lists itself is not picked up again on its own change.
        /// </summary>
        private void InboundProcess(FTransDynamicData rowData, string member)
        {
            if (rowData != null)
            {
                if (rowData._MyDict != null)
                {
                    if (rowData._MyDict.Count > 0)
                    {
                        if (!String.IsNullOrEmpty(member))
                        {
                            var _Dict = rowData._MyDict.Where(pair => pair.Key != member && pair.Value != null && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));
                            if (_Dict != null)
                            {
                                // The query is turned into a dictionary before the loop, so the
                                // set of dependents is fixed before their assignments write back
                                // into _MyDict.
                                Dictionary<string, FTransValuesData> _InboundDictionary = _Dict.ToDictionary(x => x.Key, x => x.Value);
                                if (_InboundDictionary != null && _InboundDictionary.Count() > 0)
                                {
                                    // Dependents are handled in the dictionary's enumeration
                                    // order, and each one may cascade further through
                                    // FInboundProcess before the next one starts.
                                    for (int i = 0; i < _InboundDictionary.Count(); i++)
                                    {
                                        KeyValuePair<string, FTransValuesData> pair = _InboundDictionary.ElementAt(i);

                                        GetInboundValueByMember(pair, rowData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one argument per parameter name, in list order, and calls the runtime function
        /// named by InboundColFunName and InboundColFunCode. A parameter named "cs", in any letter
        /// case, receives the session connection string instead of a row value. For example, the
        /// parameters [cs, Qty, Rate] yield [connection string, Qty as decimal, Rate as decimal].
        /// </summary>
        private object GetInboundValue(FTransDynamicData rowData, FTransValuesData tvData)
        {
            object[] values = new object[tvData.InboundColFunParameters.Count()];

            for (int i = 0; i < values.Count(); i++)
            {
                var paramName = tvData.InboundColFunParameters[i];

                if (paramName.ToLower().Equals("cs"))
                {
                    values[i] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                    continue;
                }

                var isValueExists = rowData.GetValue(paramName);

                if (isValueExists != null)
                {
                    // Combo-type fields pass the selected Id as a string, numeric types pass
                    // decimal or int results, and anything else passes its text. A default-typed
                    // field with a null value leaves the slot null.
                    switch (isValueExists.DataType)
                    {
                        case "Combo":
                        case "CustomCombo":
                        case "ComboString":
                        case "ImportString":
                            if (isValueExists.TValue != null)
                            {
                                var cmdData = isValueExists.TValue as CommonMstData;

                                if (cmdData != null)
                                    values[i] = cmdData.Id.ToString();
                            }
                            break;

                        case "Decimal":
                        case "Amount":
                        case "Rate":
                        case "Qty":
                            values[i] = new GetValuesOfDict().GetDecimalResultOfMember(isValueExists.TValue);
                            break;

                        case "Int":
                            values[i] = new GetValuesOfDict().GetIntResultOfMember(isValueExists.TValue);
                            break;
                        default:
                            values[i] = isValueExists.TValue != null ? isValueExists.TValue.ToString() : null;
                            break;
                    }
                }
                else
                {
                    // A parameter that is not in the row stops the filling. That slot and every
                    // later one stay null, and the function is still called with the partly filled
                    // array.
                    break;
                }
            }

            GarlaRex.Helpers.FV2Helper helper = new GarlaRex.Helpers.FV2Helper();

            var result = helper.RunTimeMethodCallingProcess(values, tvData.InboundColFunName, tvData.InboundColFunCode, out message);

            return result;
        }

        //Assign value
        private void GetInboundValueByMember(KeyValuePair<string, FTransValuesData> pair, FTransDynamicData rowData)
        {
            // A Dictionary<string, string> result is treated as several outputs: each key is
            // assigned with lost-focus replay, but no further cascade starts from those keys. Any
            // other non-null result is written to the dependent itself, which then goes through
            // FInboundProcess so that fields depending on it are recalculated. A null result
            // changes nothing.
            if (pair.Value.InboundColFunParameters != null)
            {
                var result = GetInboundValue(rowData, pair.Value);

                if (result != null)
                {
                    if (result is Dictionary<string, string>)
                    {
                        Dictionary<string, string> resultDict = result as Dictionary<string, string>;

                        foreach (var item in resultDict)
                        {
                            AssignValueToMember(item.Key, item.Value, rowData._MyDict, rowData);
                        }
                    }
                    else
                    {
                        AssignValueToMember(pair.Key, result, rowData._MyDict, rowData);

                        FInboundProcess(rowData, pair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a value into the row without replaying lost focus. A whole FTransValuesData
        /// replaces the entry, and any other non-null value is converted by GetValueByType into the
        /// entry's TValue. A missing key or a null value changes nothing. OldTValue is set to the
        /// same object, so GetDevExpGridControlValues later treats the field as unchanged, and a
        /// property change for member is raised after the write.
        /// </summary>
        public void AssignValueToMemberWithOutLostFocus(string member, object value, Dictionary<string, FTransValuesData> myDict, FTransDynamicData rowData)
        {
            var transObj = value as TalleTor.LandevelDesigner.FTransValuesData;

            if (transObj != null)
            {
                myDict[member] = transObj;
                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    var getDict = myDict[member];

                    if (value != null)
                    {
                        getDict.TValue = new GetValuesOfDict().GetValueByType(getDict, value);
                        getDict.OldTValue = getDict.TValue;
                        myDict[member] = getDict;
                        rowData.OnpropertyChanged(member);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same write rules as AssignValueToMemberWithOutLostFocus. The difference is
        /// that a converted value also replays the field's lost-focus handling before the property
        /// change is raised, while replacing a whole FTransValuesData does not.
        /// </summary>
        public void AssignValueToMember(string member, object value, Dictionary<string, FTransValuesData> myDict, FTransDynamicData rowData)
        {
            var transObj = value as TalleTor.LandevelDesigner.FTransValuesData;

            if (transObj != null)
            {
                myDict[member] = transObj;
                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    var getDict = myDict[member];

                    if (value != null)
                    {
                        getDict.TValue = new GetValuesOfDict().GetValueByType(getDict, value);
                        getDict.OldTValue = getDict.TValue;
                        myDict[member] = getDict;
                        ReCallLostFocusEvent(member, getDict, rowData);
                        rowData.OnpropertyChanged(member);
                    }
                }
            }
        }

        //recall - lostfocus
        public void ReCallLostFocusEvent(string member, FTransValuesData data, FTransDynamicData rowData)
        {
            // Replays lost focus only when IFControls holds an IFControls object. A temporary
            // column description is built from the value data, with TabName as the address and
            // dontRecallLostFocus set, and it is passed along with the field's element and the
            // row.
            if (data.IFControls != null)
            {
                if (data.IFControls is IFControls)
                {
                    TransColumnPropertiesData colData = new TransColumnPropertiesData();
                    colData.DataType = data.DataType;
                    colData.ColumnName = member;
                    colData.Element = data.Element;
                    colData.Address = data.TabName;
                    colData.dontRecallLostFocus = true;
                    IFControls ifControlObj = data.IFControls as IFControls;

                    if (ifControlObj != null)
                        ifControlObj.LostKeyboardFocus(data.Element, colData, rowData);
                }
            }
        }
    }
}
