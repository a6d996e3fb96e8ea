/*
 * Computes a charge for a duration and a head count by running a C# function compiled at run time.
 * GetCharges asks FV2Helper about an entry for the function name. When there is none, it supplies
 * source text: first the code stored in dbo.FusilFunctions, read through a SQL query whose rows
 * come back as JSON, and otherwise a built-in default. The helper then runs the function with the
 * two integers. A decimal result is returned, and anything else gives zero.
 */
using TalleTor;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json;

namespace PrivoLia
{
    public class HallInAndOutViewModel
    {
        public HallInAndOutViewModel()
        {
            
        }

        #region Premium Ten
        /// <summary>
        /// To Get Charges amount for a given day and no of persons.
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="noOfPersons"></param>
        /// <returns></returns>
        public decimal GetChargesForPremiumTen(int duration, int noOfPersons)
        {
            // Delegates to GetCharges, which always uses the function name GetTotalChargeAmt
            // whatever the caller is pricing.
            return GetCharges(duration, noOfPersons);
        }
        #endregion
        #region Private APIS

        private string GetTotalChargeAmtFunctionStr(string functionName)
        {
            string str = string.Empty;
            //To Get Function Run time Format
            str = GetTotalChargeAmtFunctionCodeFromDB(functionName);
            // An empty string covers both the case with no matching row and rows whose
            // FunctionCode column held no usable JSON-wrapped code; either way the built-in
            // default source is used.
            if (string.IsNullOrEmpty(str))
                str = GetTotalChargeAmtDefaultFunctionCode();

            return str;
        }

        /// <summary>
        /// To Get Function Code by FunctionName.
        /// </summary>
        /// <returns></returns>
        public string GetTotalChargeAmtFunctionCodeFromDB(string functionName)
        {
            return GetFunctionDataByName(functionName);
        }

        /// <summary>
        /// To Get Function Data By Function Name.
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public string GetFunctionDataByName(string functionName)
        {
            string strFunctionCode = string.Empty;
            //To Get Function Code
            string safeFunctionName = (functionName ?? string.Empty).Replace("'", "''");
            string query = "Select *, dbo.FusilToolMstName(FunctionId) as FunName  from dbo.FusilFunctions Where dbo.FusilToolMstName(FunctionId) = '" + safeFunctionName + "'";
            string jsonString = GetJSONResult(query);
            if (!string.IsNullOrEmpty(jsonString))
            {
                // The text is an array with one object per table row, keyed by column name,
                // because Newtonsoft serializes a DataTable that way.
                var functionDataList = Newtonsoft.Json.Linq.JArray.Parse(jsonString);
                if (functionDataList != null && functionDataList.Count() > 0)
                {
                    // The first row whose code extracts to a non-empty string wins; later rows,
                    // including duplicates of the same name, are ignored.
                    foreach (Newtonsoft.Json.Linq.JObject jobj in functionDataList)
                    {
                        FunctionData functionData = GetFunctionData(jobj);
                        if (!string.IsNullOrEmpty(functionData.FunctionCode))
                        {
                            strFunctionCode = functionData.FunctionCode;
                            break;
                        }
                    }
                }

            }

            return strFunctionCode;
        }

        /// <summary>
        /// To Get Function Data Object.
        /// </summary>
        /// <param name="jobj"></param>
        /// <returns></returns>
        private FunctionData GetFunctionData(Newtonsoft.Json.Linq.JObject jobj)
        {
            FunctionData functionData = new FunctionData();
            // The column value is read as an int and then widened, so it must fit in the int
            // range.
            functionData.FunctionId = (long)(int)jobj["FunctionId"];
            if (jobj["FunName"] != null)
                functionData.FunctionName = (string)jobj["FunName"];
            functionData.FunctionParameter = (string)jobj["FunctionParameter"];
            if (jobj["FunctionCode"] != null)
            {
                //Need to identify Whether Function Code is Json Object or Not.
                Newtonsoft.Json.Linq.JObject json = null;
                // The column must hold JSON text: plain source code fails to parse, the
                // JsonException is swallowed, and FunctionCode is not assigned, so the caller
                // skips the row.
                string codeText = (string)jobj["FunctionCode"];
                try
                {
                    if (!string.IsNullOrEmpty(codeText))
                        json = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(codeText);
                }
                catch (JsonException)
                {
                    json = null;
                }
                if (json != null && json.Children().Count() > 0)
                {
                    var jToken = json["Code"];
                    if (jToken != null && jToken.Type == Newtonsoft.Json.Linq.JTokenType.Object)
                    {
                        // The source text is read from a FunctionCode property inside the token at
                        // Code.FunctionCode, so the stored JSON must have the shape
                        // {"Code":{"FunctionCode":{"FunctionCode":"..."}}}.
                        var jtWithChildName = json.SelectToken("Code.FunctionCode");
                        if (jtWithChildName != null)
                        {
                            functionData.FunctionCode = (string)jtWithChildName["FunctionCode"];
                        }
                    }
                }
            }

            return functionData;
        }


        /// <summary>
        /// To Get Data From Database By Using Table Query And Convert That Data Into Json. 
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public string GetJSONResult(string query)
        {
            // The query string is passed through unchanged, so any values in it must already be
            // escaped, as GetFunctionDataByName does.
            GetDataBaseResultHelper getDataBaseResultHelper = new GetDataBaseResultHelper();
            DataTable dt = getDataBaseResultHelper.GetDataTableByQuery(query);
            return PrepareJSONStringByGivenDataTable(dt);
        }

        /// <summary>
        /// To Prepare Json String Using DataTable Data
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string PrepareJSONStringByGivenDataTable(DataTable dt)
        {

            string jsonString = string.Empty;

            //To Get Data From DataTable And Prepare Json Object and Convert it to String Object        
            jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(dt);

            return jsonString;
        }

        #region DefaultImplementationCode

        public string GetTotalChargeAmtDefaultFunctionCode()
        {
            // Fallback pricing source: 25 per person for the first unit of duration, then 20 per
            // person for each further unit. For duration 3 and 2 persons, the first unit gives
            // 25*2 = 50, and i = 2 and i = 3 add 20*2 each, for a total of 90. A duration of 1 or
            // less gives duration*25*noOfPersons, which is 0 for duration 0 and negative for a
            // negative duration.
            string str = " using System;" + Environment.NewLine +
           " namespace GetTotalChargeAmt" + Environment.NewLine +
           "    {" + Environment.NewLine +
           "        public class Fusil" + Environment.NewLine +
           "        {" + Environment.NewLine +
           "            public static decimal Process(int duration, int noOfPersons)" + Environment.NewLine +
           "            {" + Environment.NewLine +
           "                decimal totalAmount = decimal.Zero;" + Environment.NewLine +
           "                if (duration <= 1)" + Environment.NewLine +
           "                {" + Environment.NewLine +
           "                    totalAmount = (duration * 25) * noOfPersons;" + Environment.NewLine +
           "                }" + Environment.NewLine +
           "                else" + Environment.NewLine +
           "                {" + Environment.NewLine +
           "                    totalAmount = 1 * 25 * noOfPersons;" + Environment.NewLine +
           "                    if (duration > 1)" + Environment.NewLine +
           "                    {" + Environment.NewLine +
           "                        for (int i = 2; i <= duration; i++)" + Environment.NewLine +
           "                        {" + Environment.NewLine +
           "                            totalAmount = totalAmount + (noOfPersons * 20);" + Environment.NewLine +
           "                        }" + Environment.NewLine +
           "                    }" + Environment.NewLine +
           "                }" + Environment.NewLine +
           "                return totalAmount;" + Environment.NewLine +
           "            }" + Environment.NewLine +
           "        }" + Environment.NewLine +
           "    }";

            return str;
        }

        #endregion 

        #endregion

        #region Call Dynamicly compiled function and get the charges
        /// <summary>
        /// To Get Charges From Dynamic C# compiled.
        /// </summary>
        /// <returns></returns>
        private decimal GetCharges(int duration, int noOfPersons)
        {
            string functionName = "GetTotalChargeAmt";
            // The argument order must match the Process(int duration, int noOfPersons) signature
            // declared in the default source.
            object[] objArr = new object[] { duration, noOfPersons };
            string str = string.Empty;
            FV2Helper helper = new FV2Helper();
            // When the helper reports an entry for the name, an empty source string is passed and
            // neither the database lookup nor the default source is used.
            if (helper.CheckDynamicClassDictionaryExists(functionName))
            {
                str = string.Empty;
            }
            else
            {
                str = GetTotalChargeAmtFunctionStr(functionName);
            }

            string outputString;
            var response = helper.RunTimeMethodCallingProcess(objArr, functionName, str, out outputString);
            if (response != null)
            {
                // Only a boxed decimal is accepted; a null response or a result of any other type,
                // such as an int, falls through to zero.
                if (response is decimal)
                {
                    return Convert.ToDecimal(response);
                }
            }

            return decimal.Zero;
        } 
        #endregion

    }
}
