/*
 * Computes a charge for a duration by compiling and running C# source text at runtime through
 * FV2Helper. The source comes from a dbo.LandevelFunctions row whose resolved name matches, where
 * the FunctionCode column holds JSON wrapping the code. If no row gives code, a built-in source
 * string is used instead. GetCharges drives the path: it checks the helper's dictionary, falls
 * back through GetTotalChargeAmtFunctionStr, GetFunctionDataByName, GetJSONResult and
 * GetFunctionData, then calls RunTimeMethodCallingProcess with the duration as the only argument.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using FV2Helper = GarlaRex.Helpers.FV2Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace PrivoLia.Helpers
{
    public class ParkingCalcHelper
    {
        /// <summary>
        /// Returns the database source for the name, or the built-in default when the lookup gives
        /// null or an empty string.
        /// </summary>
        private string GetTotalChargeAmtFunctionStr(string functionName)
        {
            string functionCode = string.Empty;
            functionCode = GetTotalChargeAmtFunctionCodeFromDB(functionName);
            if (string.IsNullOrEmpty(functionCode))
                functionCode = GetTotalChargeAmtDefaultFunctionCode();
            return functionCode;
        }
        public string GetTotalChargeAmtFunctionCodeFromDB(string functionName)
        {
            return GetFunctionDataByName(functionName);
        }
        /// <summary>
        /// Matches rows by the name that dbo.LandevelToolMstName returns for each FunctionId and
        /// serializes the result table to a JSON array. It returns the code of the first row that
        /// yields non-empty code, skipping rows without code. It returns an empty string when no
        /// row matches or the response is empty.
        /// </summary>
        public string GetFunctionDataByName(string functionName)
        {
            string code = string.Empty;
            // A null name becomes empty, and single quotes are doubled so a name with an
            // apostrophe stays inside one SQL string literal.
            string safeFunctionName = (functionName ?? string.Empty).Replace("'", "''");
            string query = "Select *, dbo.LandevelToolMstName(FunctionId) as FunName " +
                " from dbo.LandevelFunctions Where dbo.LandevelToolMstName(FunctionId) = '" + safeFunctionName + "'";
            string response = GetJSONResult(query);
            if (!string.IsNullOrEmpty(response))
            {
                // JsonConvert writes a DataTable as an array of row objects keyed by column name,
                // which is why the response parses as a JArray.
                var output = JArray.Parse(response);
                if (output != null)
                {
                    if (output.Count() > 0)
                    {
                        foreach (JObject jugroup in output)
                        {
                            FunctionData viewgrp = GetFunctionData(jugroup);
                            if (!string.IsNullOrEmpty(viewgrp.FunctionCode))
                            {
                                code = viewgrp.FunctionCode;
                                break;
                            }
                        }
                    }
                }
            }
            return code;
        }
        /// <summary>
        /// Maps one serialized row. The FunctionCode column is itself JSON text, and the source
        /// string sits three levels down at Code.FunctionCode.FunctionCode.
        /// </summary>
        private FunctionData GetFunctionData(JObject jobj)
        {
            FunctionData viewgrp = new FunctionData();
            viewgrp.FunctionId = (long)(int)jobj["FunctionId"];
            if (jobj["FunName"] != null)
                viewgrp.FunctionName = (string)jobj["FunName"];
            viewgrp.FunctionParameter = (string)jobj["FunctionParameter"];
            if (jobj["FunctionCode"] != null)
            {
                JObject joResponse = null;
                string codeText = (string)jobj["FunctionCode"];
                // Malformed JSON in the column is caught and treated as no code, so the caller
                // moves on to the next row.
                try
                {
                    if (!string.IsNullOrEmpty(codeText))
                        joResponse = JsonConvert.DeserializeObject<JObject>(codeText);
                }
                catch (JsonException)
                {
                    joResponse = null;
                }
                if (joResponse != null)
                {
                    if (joResponse.Children().Count() > 0)
                    {
                        var code = joResponse["Code"];
                        // If the parsed object has no "Code" key, code is null and the row
                        // gives no code.
                        if (code != null && code.Type == JTokenType.Object)
                        {
                            var functionCode = joResponse.SelectToken("Code.FunctionCode");
                            if (functionCode != null)
                            {
                                // SelectToken reaches Code.FunctionCode, and that token's own
                                // FunctionCode property holds the text. For
                                // {"Code":{"FunctionCode":{"FunctionCode":"..."}}} the innermost
                                // string is taken.
                                viewgrp.FunctionCode = (string)(functionCode["FunctionCode"]);
                            }
                        }
                    }
                }
            }
            return viewgrp;
        }
        /// <summary>
        /// Runs the raw query through GetDataBaseResultHelper and returns the whole table as JSON
        /// text.
        /// </summary>
        public string GetJSONResult(string query)
        {
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            return PrepareJSONStringByGivenDataTable(dt);
        }
        private string PrepareJSONStringByGivenDataTable(DataTable dt)
        {
            return JsonConvert.SerializeObject(dt);
        }
        /// <summary>
        /// Fallback source with namespace GetTotalChargeAmt, class Landevel and a static
        /// Process(int) returning decimal. It charges 15 for a duration of 2 or less and adds 10
        /// for each whole unit from 3 up to the duration. For example, duration 5 gives 15 + 10×3 =
        /// 45, and zero or negative durations give 15.
        /// </summary>
        public string GetTotalChargeAmtDefaultFunctionCode()
        {
            string code = " using System;" + Environment.NewLine +
                          " namespace GetTotalChargeAmt" + Environment.NewLine +
                          "    {" + Environment.NewLine +
                          "        public class Landevel" + Environment.NewLine +
                          "        {" + Environment.NewLine +
                          "            public static decimal Process(int duration)" + Environment.NewLine +
                          "            {" + Environment.NewLine +
                          "                decimal totalAmount = decimal.Zero;" + Environment.NewLine +
                          "                if (duration <= 2)" + Environment.NewLine +
                          "                {" + Environment.NewLine +
                          "                    totalAmount = (1 * 15);" + Environment.NewLine +
                          "                }" + Environment.NewLine +
                          "                else" + Environment.NewLine +
                          "                {" + Environment.NewLine +
                          "                    totalAmount = 1 * 15 ;" + Environment.NewLine +
                          "                    if (duration > 2)" + Environment.NewLine +
                          "                    {" + Environment.NewLine +
                          "                        for (int i = 3; i <= duration; i++)" + Environment.NewLine +
                          "                        {" + Environment.NewLine +
                          "                            totalAmount = totalAmount + 10;" + Environment.NewLine +
                          "                        }" + Environment.NewLine +
                          "                    }" + Environment.NewLine +
                          "                }" + Environment.NewLine +
                          "                return totalAmount;" + Environment.NewLine +
                          "            }" + Environment.NewLine +
                          "        }" + Environment.NewLine +
                          "    }";
            return code;

        }
        /// <summary>
        /// Entry point. The function name here is also the key looked up in the database and in the
        /// helper's dynamic class dictionary.
        /// </summary>
        public decimal GetCharges(int duration)
        {
            try
            {
                string functionName = "GetTotalChargeAmt";
                // The duration is boxed into a one-element argument array to match Process(int
                // duration) in the default source.
                object[] parameters ={duration};
                string code = string.Empty;
                var fv2helper = new FV2Helper();
                // When the helper reports the name already present, empty code is passed and the
                // database is not queried at all.
                if (fv2helper.CheckDynamicClassDictionaryExists(functionName))
                {
                    code = string.Empty;
                }
                else
                {
                    code = GetTotalChargeAmtFunctionStr(functionName);
                }
                string createdMethodDefinition = string.Empty;
                var result = fv2helper.RunTimeMethodCallingProcess(parameters, functionName,
                    code, out createdMethodDefinition);
                // Only a boxed decimal is returned. A null result or any other type, such as an
                // int, falls through to zero.
                if (result != null)
                {
                    if (result is decimal)
                    {
                        return Convert.ToDecimal(result);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return decimal.Zero;
        }
    }
}
