/*
 * Fills new body rows with defaults chosen by type and recalculates "function" columns, whose
 * values come from C# source stored in the column configuration. For a function column, the row
 * values of the columns named in funParametersArray are read and converted by their DataType. They
 * are then passed to a Process method compiled at run time from Function.FunctionCode. The result
 * is written back to the row, and a single-value result triggers FunctionCalculation for that
 * column, so functions depending on it are recomputed in turn. The public entry points differ only
 * in which function columns they run: those using one changed column, those tied to row adding, or
 * all of them.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct TransactionFunctionalityHelper
    {
        /// <summary>
        /// The new entry's type comes from the first column with that ColumnName: numeric types get
        /// decimal zero, Int gets int zero, Combo an empty CommonMstData, Date the current time,
        /// and anything else an empty string. A key with no matching column is not added. The same
        /// dictionary is returned, and Dictionary.Add throws if the key already exists.
        /// </summary>
        public Dictionary<string, object> AddDefaultValuesToNewRow(Dictionary<string, object> bodyDict, List<TransColumnPropertiesData> ColumnsList, string key)
        {
            string[] VDataType = ColumnsList.Where(x => x.ColumnName.Equals(key)).Select(y => y.DataType).ToArray();

            if (VDataType != null && VDataType.Count() > 0)
            {
                if (VDataType[0].Equals("Decimal") || VDataType[0].Equals("Amount") || VDataType[0].Equals("Rate") || VDataType[0].Equals("Qty"))
                {
                    bodyDict.Add(key, decimal.Zero);
                }
                else if (VDataType[0].Equals("Int"))
                {
                    bodyDict.Add(key, 0);
                }
                else if (VDataType[0].Equals("Combo"))
                {
                    bodyDict.Add(key, new CommonMstData());
                }
                else if (VDataType[0].Equals("Date"))
                {
                    bodyDict.Add(key, DateTime.Now);
                }
                else
                {
                    bodyDict.Add(key, string.Empty);
                }
            }

            return bodyDict;
        }

        /// <summary>
        /// Only function columns whose parameter list contains the changed column's name are
        /// recomputed. For example, if Amount lists Qty and Rate, editing Qty recalculates Amount.
        /// AssigningValueToFunCol calls this again after each write, so the recalculation carries
        /// on through dependent columns.
        /// </summary>
        public void FunctionCalculation(TransColumnPropertiesData[] ColumnsList, TransColumnPropertiesData columnData, TransDynamicData rowData)
        {
            if (rowData != null)
            {
                if (!string.IsNullOrEmpty(columnData.ColumnName))
                {
                    TransColumnPropertiesData[] functioncolsList = ColumnsList.Where(x => x.funParametersArray != null && x.funParametersArray.Count() > 0).ToArray();

                    if (functioncolsList.Count() > 0)
                    {
                        for (int i = 0; i < functioncolsList.Count(); i++)
                        {
                            if (functioncolsList[i].funParametersArray != null && functioncolsList[i].funParametersArray.Length > 0)
                            {
                                List<string> Acm = functioncolsList[i].funParametersArray.Where(x => x.Equals(columnData.ColumnName)).ToList();

                                if (Acm != null && Acm.Count() > 0)
                                {
                                    // One argument per parameter name, in the order of
                                    // funParametersArray, because Process receives them by
                                    // position.
                                    object[] AcmValues = new object[functioncolsList[i].funParametersArray.Count()];

                                    for (int j = 0; j < AcmValues.Count(); j++)
                                    {
                                        string[] VDataType = ColumnsList.Where((TransColumnPropertiesData x) => x.ColumnName.Equals(functioncolsList[i].funParametersArray[j])).Select((TransColumnPropertiesData y) => y.DataType).ToArray();

                                        if (VDataType != null && VDataType.Count() > 0)
                                        {
                                            // Numeric types pass a decimal and Int passes an int.
                                            // Combo types pass the selected record's Id as a
                                            // string, and any other type passes the int reading of
                                            // the member as a string.
                                            switch (VDataType[0])
                                            {
                                                case "Decimal":
                                                case "Amount":
                                                case "Rate":
                                                case "Qty":
                                                    AcmValues[j] = Convert.ToDecimal(rowData.GetDecimalResultOfMember(functioncolsList[i].funParametersArray[j]));
                                                    break;

                                                case "Int":
                                                    AcmValues[j] = Convert.ToInt32(rowData.GetIntResultOfMember(functioncolsList[i].funParametersArray[j]));
                                                    break;

                                                case "Combo":
                                                case "CustomCombo":
                                                case "ComboString":
                                                    AcmValues[j] = rowData.GetCommonMstDataResultOfMember(functioncolsList[i].funParametersArray[j]).Id.ToString();
                                                    break;

                                                default:
                                                    AcmValues[j] = rowData.GetIntResultOfMember(functioncolsList[i].funParametersArray[j]).ToString();
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // A parameter name that matches no column is a special
                                            // value: "cs" passes the session's connection string,
                                            // and any other such name leaves the argument null.
                                            string VfieldMethod = functioncolsList[i].funParametersArray[j];
                                            if (VfieldMethod.Equals("cs"))
                                                AcmValues[j] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                                        }
                                    }

                                    AssigningValueToFunCol(AcmValues, functioncolsList[i], rowData, ColumnsList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only the function columns whose EventType equals the name of FEventTypes.RowAdd, so
        /// their values are computed when a row is created.
        /// </summary>
        public void FunctionCalculationForRowAdd(TransColumnPropertiesData[] ColumnsList, TransDynamicData rowData)
        {
            if (rowData != null)
            {
                TransColumnPropertiesData[] functioncolsList = ColumnsList.Where(x => x.funParametersArray != null && x.funParametersArray.Count() > 0).ToArray();

                if (functioncolsList.Count() > 0)
                {
                    TransColumnPropertiesData[] rowAddFunColsList = functioncolsList.Where(x => x.EventType.Equals(FEventTypes.RowAdd.ToString())).ToArray();

                    if (rowAddFunColsList != null && rowAddFunColsList.Count() > 0)
                    {
                        CalculateFunctions(rowAddFunColsList, ColumnsList, rowData);
                    }
                }
            }
        }
        /// <summary>
        /// Runs every function column once in list order. Each single-value result can still
        /// cascade through FunctionCalculation.
        /// </summary>
        public void FunctionCalculationForAllCols(TransColumnPropertiesData[] ColumnsList, TransDynamicData rowData)
        {
            if (rowData != null)
            {
                TransColumnPropertiesData[] functioncolsList = ColumnsList.Where(x => x.funParametersArray != null && x.funParametersArray.Count() > 0).ToArray();

                if (functioncolsList.Count() > 0)
                {
                    CalculateFunctions(functioncolsList, ColumnsList, rowData);
                }
            }
        }

        /// <summary>
        /// Builds each argument array the same way FunctionCalculation does, without regard to
        /// which column changed.
        /// </summary>
        void CalculateFunctions(TransColumnPropertiesData[] functioncolsList, TransColumnPropertiesData[] ColumnsList, TransDynamicData rowData)
        {
            for (int i = 0; i < functioncolsList.Count(); i++)
            {
                if (functioncolsList[i].funParametersArray != null && functioncolsList[i].funParametersArray.Length > 0)
                {
                    object[] AcmValues = new object[functioncolsList[i].funParametersArray.Count()];

                    for (int j = 0; j < AcmValues.Count(); j++)
                    {
                        string[] VDataType = ColumnsList.Where((TransColumnPropertiesData x) => x.ColumnName.Equals(functioncolsList[i].funParametersArray[j])).Select((TransColumnPropertiesData y) => y.DataType).ToArray();

                        if (VDataType != null && VDataType.Count() > 0)
                        {
                            switch (VDataType[0])
                            {
                                case "Decimal":
                                case "Amount":
                                case "Rate":
                                case "Qty":
                                    AcmValues[j] = Convert.ToDecimal(rowData.GetDecimalResultOfMember(functioncolsList[i].funParametersArray[j]));
                                    break;

                                case "Int":
                                    AcmValues[j] = Convert.ToInt32(rowData.GetIntResultOfMember(functioncolsList[i].funParametersArray[j]));
                                    break;

                                case "Combo":
                                case "CustomCombo":
                                case "ComboString":
                                    AcmValues[j] = rowData.GetCommonMstDataResultOfMember(functioncolsList[i].funParametersArray[j]).Id.ToString();
                                    break;

                                default:
                                    AcmValues[j] = rowData.GetIntResultOfMember(functioncolsList[i].funParametersArray[j]).ToString();
                                    break;
                            }
                        }
                        else
                        {
                            string VfieldMethod = functioncolsList[i].funParametersArray[j];
                            if (VfieldMethod.Equals("cs"))
                                AcmValues[j] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                        }
                    }

                    AssigningValueToFunCol(AcmValues, functioncolsList[i], rowData, ColumnsList);
                }
            }
        }
        /// <summary>
        /// A dictionary result is written to the row key by key as strings and triggers no
        /// dependent recalculation. Any other result goes to the column itself; for ComboString it
        /// is parsed as an Id and paired with the name looked up for that Id, and an unparseable
        /// result gives Id 0. A null result, which also covers compile and run failures, blanks
        /// String columns and leaves other types unchanged.
        /// </summary>
        void AssigningValueToFunCol(object[] arrayvalues, TransColumnPropertiesData colData, TransDynamicData rowData, TransColumnPropertiesData[] ColumnsList)
        {
            object methodResult = RunTimeMethodCallingProcess(arrayvalues, colData);

            if (methodResult != null)
            {
                if (methodResult is Dictionary<string, string>)
                {
                    Dictionary<string, string> rResDict = methodResult as Dictionary<string, string>;

                    foreach (KeyValuePair<string, string> pair in rResDict)
                    {
                        rowData.AssignKeyValue(pair.Key, pair.Value);
                    }
                }
                else
                {
                    switch (colData.DataType)
                    {
                        case "ComboString":
                            long combokey = 0;
                            long.TryParse(methodResult.ToString(), out combokey);
                            rowData.AssignKeyValue(colData.ColumnName, new CommonMstData(combokey, new GarlaRex.Helpers.GetMstListHelper().GetMstNameById(combokey.ToString())));
                            break;
                        default:
                            rowData.AssignKeyValue(colData.ColumnName, methodResult);
                            break;
                    }

                    // The dependent function columns are recomputed with the value just written.
                    FunctionCalculation(ColumnsList, colData, rowData);
                }
            }
            else
            {
                switch (colData.DataType)
                {
                    case "String":
                        rowData.AssignKeyValue(colData.ColumnName, string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Compiles FunctionCode in memory on every call, creates the type FunctionName +
        /// ".Landevel" and invokes its public Process method with the parameters. For example,
        /// FunctionName "Calc" needs a class Landevel in namespace Calc. A missing type or method,
        /// an argument mismatch or an exception inside Process all end in the catch, so the caller
        /// gets null.
        /// </summary>
        public object RunTimeMethodCallingProcess(object[] parameters, TransColumnPropertiesData columnData)
        {
            object methodResult = null;

            try
            {
                if (!string.IsNullOrEmpty(columnData.Function.FunctionCode))
                {
                    // The CompilerVersion provider option selects which C# compiler CodeDom uses.
                    Dictionary<string, string> providerOptions = new Dictionary<string, string>
                        {
                            {"CompilerVersion", "v3.5"}
                        };

                    CSharpCodeProvider provider = new CSharpCodeProvider(providerOptions);
                    CompilerParameters compilerParams = new CompilerParameters
                    {
                        GenerateExecutable = false,
                        GenerateInMemory = true,
                    };

                    // These are the framework assemblies the compiled source may reference.
                    compilerParams.ReferencedAssemblies.Add("System.dll");
                    compilerParams.ReferencedAssemblies.Add("System.Data.dll");
                    compilerParams.ReferencedAssemblies.Add("System.Runtime.Serialization.dll");
                    compilerParams.ReferencedAssemblies.Add("System.Xml.dll");

                    string code = columnData.Function.FunctionCode;

                    CompilerResults result = provider.CompileAssemblyFromSource(compilerParams, new[] { code });

                    // CodeDom's Errors collection also holds warnings, so any entry aborts the
                    // call; the catch below turns this into a null result.
                    if (result.Errors.Count != 0)
                        throw new Exception("Mission failed!");

                    object m_object = result.CompiledAssembly.CreateInstance(columnData.Function.FunctionName + ".Landevel");
                    MethodInfo m_Method = null;

                    // GetMethod finds a public method by name. More than one public Process
                    // overload throws AmbiguousMatchException, which the catch also turns into
                    // null.
                    if (m_object != null)
                        m_Method = m_object.GetType().GetMethod("Process");

                    if (m_Method != null)
                        methodResult = m_Method.Invoke(m_object, parameters);
                }
            }
            catch (Exception)
            {
            }
            return methodResult;
        }
    }
}
