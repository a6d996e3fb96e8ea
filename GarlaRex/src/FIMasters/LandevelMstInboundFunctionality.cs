/*
 * Recomputes the fields of one row when an input column changes, by calling a function resolved at
 * run time whose arguments are read from other columns of the same row. FInboundProcess first
 * fills the changed column from its own function, if it has one, then hands off to InboundProcess.
 * InboundProcess finds every field that lists the column as an input and recomputes each one
 * through GetInboundValueByMember. Each recomputed value goes back into the row's dictionary and
 * re-enters FInboundProcess, so changes spread along chains of columns. The activeMembers set,
 * shared across the recursion, stops a chain that loops back on itself.
 */
#region Pre-Processor

#endregion

#region NameSpaces

using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaRex.FIMasters;

#endregion

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Holds the shared state of one recalculation pass. The struct's methods change their own
    /// fields, so the activeMembers set created during a pass stays visible to the recursive calls
    /// within it.
    /// </summary>
    public struct LandevelMstInboundFunctionality
    {
        #region Properties
            
            /// <summary>
            /// Receives the message text given back by the most recent runtime function call.
            /// </summary>
            string message;

            /// <summary>
            /// Names of the columns whose dependents are being recomputed further up the current
            /// call chain. It is created on first use and emptied as each level ends.
            /// </summary>
            HashSet<string> activeMembers;

        #endregion

        #region Methods

            #region InBound

            /// <summary>
            /// Reports any exception in a message box together with the column name, and does not
            /// pass it on.
            /// </summary>
            public void FInboundProcess(FMstDynamicData rowData, string member)
            {
                try
                {
                    if(rowData != null)
                    {
                        FMstValuesData tvData = rowData.GetValue(member); ;

                        if (tvData != null)
                        {
                            // A column with its own input list is recomputed first, and its
                            // dependents are visited only when that gives a non-null value. A
                            // column with no input list goes straight to its dependents.
                            if(tvData.InboundColFunParameters != null && tvData.InboundColFunParameters.Count() > 0)
                            {
                                object inBoundValue = GetInboundValue(rowData, tvData);

                                if (inBoundValue != null)
                                {
                                    // The value is written without replaying the control's
                                    // lost-focus handling, because this column is the one that
                                    // just changed.
                                    AssignValueToMemberWithOutLostFocus(member, inBoundValue, rowData._MyDict, rowData);

                                    InboundProcess(rowData, member);
                                }
                            }
                            else
                            {
                                InboundProcess(rowData, member);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " Column Name: " + member);
                }
            }

            /// <summary>
            /// Does nothing when the row, its dictionary or the member name is missing or empty.
            /// </summary>
            private void InboundProcess(FMstDynamicData rowData, string member)
            {
                if (rowData != null && rowData._MyDict != null && rowData._MyDict.Count > 0)
                {
                    if (!string.IsNullOrEmpty(member))
                    {
                        // Selects every field whose input list names this member. For example, if
                        // Total lists Qty and Rate, a change to Qty selects Total.
                        var result = rowData._MyDict.Where(pair => pair.Value != null && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));

                        if (result != null)
                        {
                            Dictionary<string, FMstValuesData> newFilteredDict = result.ToDictionary(x => x.Key, x => x.Value);

                            if (newFilteredDict != null && newFilteredDict.Count() > 0)
                            {
                                if (activeMembers == null) activeMembers = new HashSet<string>();

                                // A member already being processed higher up the chain is not
                                // processed again, so a cycle among input columns ends here.
                                if (!activeMembers.Add(member)) return;

                                try
                                {
                                    for (int i = 0; i < newFilteredDict.Count(); i++)
                                    {
                                        var pair = newFilteredDict.ElementAt(i);

                                        // Each dependent field may start its own chain through
                                        // FInboundProcess.
                                        GetInboundValueByMember(pair, rowData);
                                    }
                                }
                                finally
                                {
                                    // Runs even when a dependent throws, so the member is not left
                                    // marked active for later passes.
                                    activeMembers.Remove(member);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Fills the argument array in the same order as the field's input names and calls the
            /// stored function with it.
            /// </summary>
            private object GetInboundValue(FMstDynamicData rowData, FMstValuesData tvData)
            {
                Object[] parameters = new Object[tvData.InboundColFunParameters.Count()];
                Object inBoundValue = null;

                for (int i = 0; i < parameters.Count(); i++)
                {
                    string colParam = tvData.InboundColFunParameters[i];

                    // The input name "cs", in any letter case, is given the session connection
                    // string instead of a column value.
                    if (colParam.ToLower().Equals("cs"))
                    {
                        parameters[i] = LoginUserSessionForDataLib._connectionString;
                    }
                    else
                    {
                        FMstValuesData nextData = rowData.GetValue(colParam);

                        if (nextData != null)
                        {
                            switch (nextData.DataType)
                            {
                                case "Combo":
                                case "CustomCombo":
                                case "ComboString":
                                case "ImportString":
                                    {
                                        if (nextData.TValue != null)
                                        {
                                            // Combo-type columns pass the Id of the selected
                                            // CommonMstData as a string. If the value is not a
                                            // CommonMstData, the slot stays null.
                                            CommonMstData comboId = nextData.TValue as CommonMstData;

                                            if (comboId != null)
                                                parameters[i] = comboId.Id.ToString();
                                        }
                                        break;
                                    }
                                case "Decimal":
                                case "Amount":
                                case "Rate":
                                case "Qty":
                                    {
                                        parameters[i] = new GetMstValuesOfDict().GetDecimalResultOfMember(nextData.TValue);
                                        break;
                                    }
                                case "Int":
                                    {
                                        parameters[i] = new GetMstValuesOfDict().GetIntResultOfMember(nextData.TValue);
                                        break;
                                    }
                                default:
                                    // A null TValue leaves the slot null.
                                    parameters[i] = nextData.TValue != null ? nextData.TValue.ToString() : null;
                                    break;
                            }
                        }
                        else
                        {
                            // An input name with no matching column stops the filling. The
                            // remaining slots stay null, and the function is still called.
                            break;
                        }
                    }
                }

                GarlaRex.Helpers.FV2Helper fv2Helper = new GarlaRex.Helpers.FV2Helper();

                // The function name and code stored on the field choose what runs, and any message
                // from the call is kept in message.
                inBoundValue = fv2Helper.RunTimeMethodCallingProcess(parameters, tvData.InboundColFunName, tvData.InboundColFunCode, out message);

                return inBoundValue;
            }

            /// <summary>
            /// Applies one dependent's new value. A null result changes nothing.
            /// </summary>
            private void GetInboundValueByMember(KeyValuePair<string, FMstValuesData> pair, FMstDynamicData rowData)
            {
                if (pair.Value.InboundColFunParameters != null)
                {
                    object inBoundValue = GetInboundValue(rowData, pair.Value);

                    if (inBoundValue != null)
                    {
                        // A dictionary result sets several columns at once, keyed by column name.
                        // Those columns are assigned with lost-focus replay but are not passed on
                        // to FInboundProcess.
                        if(inBoundValue is Dictionary<string, string>)
                        {
                            Dictionary<string, string> outBoundValue = inBoundValue as Dictionary<string, string>;

                            foreach (KeyValuePair<string, string> item in outBoundValue)
                            {
                                AssignValueToMember(item.Key, item.Value, rowData._MyDict, rowData);
                            }
                        }
                        else
                        {
                            AssignValueToMember(pair.Key, inBoundValue, rowData._MyDict, rowData);

                            // Continues the chain from the dependent. Because the dependent has
                            // its own input list, FInboundProcess runs its function again before
                            // reaching its dependents. For A to B to A, the second visit to A
                            // stops in InboundProcess, since A is still active.
                            FInboundProcess(rowData, pair.Key);
                        }
                    }
                }
            }

            /// <summary>
            /// Matches AssignValueToMember except that the control's lost-focus handling is never
            /// replayed.
            /// </summary>
            public void AssignValueToMemberWithOutLostFocus(string member, object value, Dictionary<string, FMstValuesData> myDict, FMstDynamicData rowData)
            {
                FMstValuesData newData = value as FMstValuesData;

                if (newData != null)
                {
                    // A whole FMstValuesData result replaces the entry, adding it if the key is
                    // new.
                    myDict[member] = newData;

                    rowData.OnpropertyChanged(member);
                }
                else
                {
                    // A plain value for a column not in the dictionary, or a null value, is
                    // ignored.
                    if (myDict.ContainsKey(member))
                    {
                        FMstValuesData data = myDict[member];

                        if (value != null)
                        {
                            data.TValue = new GetMstValuesOfDict().GetValueByType(data, value);

                            // Setting OldTValue equal to the new value makes the stored and
                            // previous values agree after a computed assignment.
                            data.OldTValue = data.TValue;

                            myDict[member] = data;

                            rowData.OnpropertyChanged(member);
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a computed value into the row's dictionary, converting it to the column's
            /// type through GetValueByType, then raises the property change.
            /// </summary>
            public void AssignValueToMember(string member, object value, Dictionary<string, FMstValuesData> myDict, FMstDynamicData rowData)
            {
                FMstValuesData newData = value as FMstValuesData;

                if (newData != null)
                {
                    myDict[member] = newData;

                    rowData.OnpropertyChanged(member);
                }
                else
                {
                    if (myDict.ContainsKey(member))
                    {
                        FMstValuesData data = myDict[member];

                        if (value != null)
                        {
                            data.TValue = new GetMstValuesOfDict().GetValueByType(data, value);

                            data.OldTValue = data.TValue;

                            myDict[member] = data;

                            // Replays the control's lost-focus handling before the property change
                            // is raised, and only for plain values, not for whole-entry
                            // replacements.
                            ReCallLostFocusEvent(member, data, rowData);

                            rowData.OnpropertyChanged(member);
                        }
                    }
                }
            }

            /// <summary>
            /// Acts only when the field's control implements IFMstControls.
            /// </summary>
            public void ReCallLostFocusEvent(string member, FMstValuesData data, FMstDynamicData rowData)
            {
                if (data.IFControls != null)
                {
                    if (data.IFControls is IFMstControls)
                    {
                        // Describes the column to the control by its type, name, element and tab
                        // name, with the dontRecallLostFocus flag set.
                        FMstColumnPropertiesData table1 = new FMstColumnPropertiesData()
                        {
                            DataType = data.DataType,
                            ColumnName = member,
                            Element = data.Element,
                            Address = data.TabName,
                            dontRecallLostFocus = true
                        };

                        IFMstControls changedControl = data.IFControls as IFMstControls;

                        if (changedControl != null) changedControl.LostKeyboardFocus(data.Element, table1, rowData);
                    }
                }
            }

            #endregion
        #endregion
    }
}
