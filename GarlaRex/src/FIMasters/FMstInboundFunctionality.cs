/*
 * Recomputes a row's dependent fields whenever one field changes. FInboundProcess first recomputes
 * the changed field from its own inbound function, if it has one, and then InboundProcess finds
 * every field whose parameter list names the changed field. GetInboundValueByMember evaluates each
 * such field through GetInboundValue, which builds arguments from the row's current values and
 * passes them, with the function name and code, to FV2Helper.RunTimeMethodCallingProcess. A scalar
 * result is assigned and that field's own dependents are followed recursively, with inProgress
 * holding the keys already on the current chain so that a cycle ends. Assignments through
 * AssignValueToMember also replay the field control's lost-focus handling, while the
 * WithOutLostFocus variant only raises property change.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaRex.Helpers;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Because this is a struct, each copy carries its own message and inProgress state, so a
    /// chain's cycle tracking belongs to the instance it was started on.
    /// </summary>
    public struct FMstInboundFunctionality
    {
        /// <summary>
        /// Receives the out message of every runtime call and is overwritten each time.
        /// </summary>
        private string message;

        // Fields whose dependents are being followed in the current chain.
        private HashSet<string> inProgress;

        /// <summary>
        /// If the field has inbound parameters, its own value is recomputed and stored first, and
        /// its dependents are followed only when that result is non-null. If it has no parameters,
        /// only its dependents are processed. A null row or an unknown member does nothing.
        /// </summary>
        public void FInboundProcess(FMstDynamicData rowData, string member)
        {
            try
            {
                if (rowData != null)
                {
                    FMstValuesData data = rowData.GetValue(member);
                    if (data != null)
                    {
                        if (data.InboundColFunParameters != null && data.InboundColFunParameters.Count() > 0)
                        {
                            object OutboundValue = GetInboundValue(rowData, data);                           
                            if (OutboundValue != null)
                            {
                                AssignValueToMemberWithOutLostFocus(member, OutboundValue, rowData._MyDict, rowData);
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
                // Exceptions from anywhere in the chain, including recursive dependents, end here
                // as a message box naming the column that started it.
                MessageBox.Show(ex.Message + " Column Name: " + member);
            }
        }

        /// <summary>
        /// Finds every field that lists member among its inbound parameters and recomputes each one
        /// in turn.
        /// </summary>
        private void InboundProcess(FMstDynamicData rowData, string member)
        {
            if (rowData != null && rowData._MyDict != null && rowData._MyDict.Count > 0)
            {
                if (!String.IsNullOrEmpty(member))
                {
                    IEnumerable<KeyValuePair<string, FMstValuesData>> DictByColumn = rowData._MyDict.Where(pair => pair.Value != null && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && (pair.Value.InboundColFunParameters).Contains(member));
                    if (DictByColumn != null)
                    {
                        // Copies the matches before the loop, so the assignments below write to
                        // _MyDict while the loop reads the copy rather than a live query over it.
                        var result = DictByColumn.ToDictionary(x => x.Key, x => x.Value);
                        if (result != null && result.Count() > 0)
                        {
                            for (int i = 0; i < result.Count(); i++)
                            {
                                var item = result.ElementAt(i);
                                GetInboundValueByMember(item, rowData);
                            }
                        }                        
                    }
                }                            
            }
        }

        /// <summary>
        /// Builds one argument per parameter name, in order. For example, with the parameters
        /// ["cs", "ItemId", "Qty"] the arguments are the connection string, the selected item's Id
        /// as a string, and Qty as a decimal.
        /// </summary>
        private object GetInboundValue(FMstDynamicData rowData, FMstValuesData tvData)
        {            
            object res;

            object[] _params = new object[tvData.InboundColFunParameters.Count()];

            for (int i = 0; i < _params.Count(); i++)
            {
                string x = tvData.InboundColFunParameters[i];

                // The name "cs", in any letter case, means the session connection string rather
                // than a field name.
                if (x.ToLower().Equals("cs"))
                {
                    _params[i] = LoginUserSessionForDataLib._connectionString;
                }
                else
                {                    
                    FMstValuesData y = rowData.GetValue(x);                    
                    if (y != null)
                    {
                        switch (y.DataType)
                        {
                            // For combo-style fields the argument is the selected CommonMstData's
                            // Id as text, and it stays null when nothing is selected or the value
                            // is some other type.
                            case "Combo":
                            case "CustomCombo":
                            case "ComboString":
                            case "ImportString":
                                if (y.TValue != null)
                                {
                                    CommonMstData obj_CommonMstData = y.TValue as CommonMstData;
                                    if (obj_CommonMstData != null)
                                        _params[i] = obj_CommonMstData.Id.ToString();
                                }
                                break;
                            case "Decimal":
                            case "Amount":
                            case "Rate":
                            case "Qty":
                                // Numeric field types are converted by the GetMstValuesOfDict
                                // helpers rather than passed as raw values.
                                _params[i] = (new GetMstValuesOfDict()).GetDecimalResultOfMember(y.TValue);
                                break;
                            case "Int":
                                _params[i] = (new GetMstValuesOfDict()).GetIntResultOfMember(y.TValue);
                                break;
                            default:
                                // Any other data type is passed as text; an empty value
                                // leaves the argument null.
                                _params[i] = y.TValue != null ? y.TValue.ToString() : null;
                                break;
                        }
                    }
                    else
                    {
                        // A parameter that names no field ends the loop, so it and every later
                        // argument stay null, but the function is still called with the
                        // full-length array.
                        break;
                    }
                }
            }
            FV2Helper fv2Helpers = new FV2Helper();
            // The raw result is returned, and callers treat null as nothing to assign.
            res = fv2Helpers.RunTimeMethodCallingProcess(_params, tvData.InboundColFunName, tvData.InboundColFunCode, out message);
            return res;
        }
        
        /// <summary>
        /// A Dictionary&lt;string, string&gt; result sets several fields at once, and any other
        /// non-null result sets this field and then recurses into its dependents.
        /// </summary>
        private void GetInboundValueByMember(KeyValuePair<string, FMstValuesData> pair, FMstDynamicData rowData)
        {                        
            if (pair.Value.InboundColFunParameters != null)
            {
                object res = GetInboundValue(rowData, pair.Value);
                if (res != null)
                {
                    if (res is Dictionary<string, string>)
                    {
                        Dictionary<string, string> dict = res as Dictionary<string, string>;
                        foreach (KeyValuePair<string, string> newPair in dict)
                        {
                            // Each key is used as a field name. Keys absent from _MyDict are
                            // skipped, and the dependents of these fields are not followed.
                            AssignValueToMember(newPair.Key, newPair.Value, rowData._MyDict, rowData);
                        }
                    }
                    else
                    {
                        AssignValueToMember(pair.Key, res, rowData._MyDict, rowData);
                        if (inProgress == null)
                            inProgress = new HashSet<string>();
                        // This guards against cycles. If A depends on B and B on A, changing A
                        // recomputes B, then A, then B again, and at that point Add returns false
                        // and the chain stops.
                        if (inProgress.Add(pair.Key))
                        {
                            try
                            {
                                InboundProcess(rowData, pair.Key);
                            }
                            finally
                            {
                                // Removing the key in finally lets later chains, and chains after
                                // an exception, visit this field again.
                                inProgress.Remove(pair.Key);
                            }
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// A FMstValuesData value replaces or adds the whole entry. Any other value is converted to
        /// the existing entry's type and written to both TValue and OldTValue. A null value or an
        /// unknown member changes nothing and raises no notification.
        /// </summary>
        public void AssignValueToMemberWithOutLostFocus(string member, object value, Dictionary<string, FMstValuesData> myDict, FMstDynamicData rowData)
        {
            if (value is FMstValuesData)
            {
                myDict[member] = value as FMstValuesData;

                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    FMstValuesData data = myDict[member];

                    if (value != null)
                    {
                        data.TValue = (new GetMstValuesOfDict()).GetValueByType(data, value);
                        data.OldTValue = data.TValue;
                        
                        myDict[member] = data;

                        rowData.OnpropertyChanged(member);
                    }
                }
            }            
        }

        /// <summary>
        /// Works like AssignValueToMemberWithOutLostFocus, but also replays the field control's
        /// lost-focus handling before notifying.
        /// </summary>
        public void AssignValueToMember(string member, object value, Dictionary<string, FMstValuesData> myDict, FMstDynamicData rowData)
        {
            if (value is FMstValuesData)
            {
                myDict[member] = value as FMstValuesData;

                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    FMstValuesData data = myDict[member];

                    if (value != null)
                    {
                        data.TValue = (new GetMstValuesOfDict()).GetValueByType(data, value);
                        data.OldTValue = data.TValue;
                        
                        myDict[member] = data;

                        ReCallLostFocusEvent(member, data, rowData);                      

                        rowData.OnpropertyChanged(member);
                    }
                }
            }
        }

        /// <summary>
        /// Replays the lost-focus handler of the field's control, passing a column description
        /// built from the entry, with TabName as Address and dontRecallLostFocus set to true.
        /// Entries without an IFMstControls control are skipped.
        /// </summary>
        public void ReCallLostFocusEvent(string member, FMstValuesData data, FMstDynamicData rowData)
        {
            if (data.IFControls != null && data.IFControls is IFMstControls)
            {
                FMstColumnPropertiesData _Data = new FMstColumnPropertiesData();

                _Data.DataType = data.DataType;
                _Data.ColumnName = member;
                _Data.Element = data.Element;
                _Data.Address = data.TabName;

                _Data.dontRecallLostFocus = true;

                IFMstControls obj_IFMstControls = data.IFControls as IFMstControls;
                if (obj_IFMstControls != null)
                    obj_IFMstControls.LostKeyboardFocus(data.Element, _Data, rowData);
            }
        }
    }
}
