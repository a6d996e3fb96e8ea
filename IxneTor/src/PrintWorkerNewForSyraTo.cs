/*
 * Turns print-design formulas and filter conditions into values from the report's data objects.
 * GetFormula and GetBodyFormula split a formula on + - * / ( ) and put a number read from header
 * or body data in place of each operand name. The resulting numeric text is what
 * ExecuteFormulaAndGetResult can evaluate through DataTable.Compute, which throws on names it does
 * not know. Every member lookup goes through GetBodyValueInDict, which searches an object's
 * dictionary-typed properties by reflection. GetBodySumValue and GetBodyMemberValidation read body
 * groups from the class's _bodyObj, while GetBodyFormula also reads row XML from _bodysList.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using IxneTor;
using System.Collections.Generic;
using TalleTor.DataModel;
using System.Xml.Linq;
using TalleTor.LandevelDesigner;
using System.Data;

namespace IxneTor
{
    /// <summary>
    /// Printing Worker New Class For SyraTo
    /// </summary>
    public partial class PrintWorkerNewForSyraTo
    {
        /// <summary>
        /// Evaluates an arithmetic expression with DataTable.Compute, which needs no columns when
        /// the text holds only numbers and operators; for example "2.5+4*2" gives "10.5". Null or
        /// empty input, a null result and any evaluation error all come back as an empty string, so
        /// callers cannot tell a failed formula from an empty one.
        /// </summary>
        private string ExecuteFormulaAndGetResult(string formula)
        {
            try
            {
                if (string.IsNullOrEmpty(formula) == false)
                {
                    var dt = new DataTable();
                    var data = dt.Compute(formula, "");
                    if (data != null)
                    {
                        return data.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills a header formula with numbers by looking up each operand in headerObj's
        /// dictionaries and writing the value back in its place; for example "Price*Qty" with Price
        /// "2.5" and Qty "4" becomes "2.5*4". A formula made only of operators, such as "()", has
        /// no operands and yields an empty string rather than the formula.
        /// </summary>
        private string GetFormula(string formula, Object headerObj)
        {
            var operators = new char[] { '+', '-', '*', '/', '(', ')' };
            // Splitting on the operators drops the empty strings between adjacent operators, as in
            // "(A+B)", so only real operands are looked up.
            var array = formula.Split(operators, StringSplitOptions.RemoveEmptyEntries);
            if (array != null && array.Count() > 0)
            {
                int pos = 0;
                for (int i = 0; i < array.Count(); i++)
                {
                    decimal dvalue = 0;
                    // A missing member reads as an empty string, and any text that fails to parse
                    // leaves dvalue at 0, so such operands are written as "0".
                    string val = GetBodyValueInDict(headerObj, array[i]);
                    if (decimal.TryParse(val, out dvalue))
                    {
                    }
                    // Each operand is replaced only at its own place, searched from the end of the
                    // previous replacement, so other operands and inserted numbers stay untouched.
                    var at = formula.IndexOf(array[i], pos, StringComparison.Ordinal);
                    formula = formula.Remove(at, array[i].Length).Insert(at, dvalue.ToString());
                    // pos advances by the inserted number's length, not the operand's, because the
                    // replacement changes the formula's length; replacing "Qty" at index 0 with
                    // "12" sets pos to 2.
                    pos = at + dvalue.ToString().Length;
                }
                return formula;
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the Body Formula Value.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="bodyName"></param>
        /// <param name="condition"></param>
        /// <returns>string</returns>
        private string GetBodyFormula(string formula, string bodyName, string condition)
        {
            // Builds a body-level formula by putting one aggregate number in place of each
            // operand; splitting and in-place replacement work as in GetFormula, including the
            // empty result when the formula has no operands.
            var operators = new char[] { '+', '-', '*', '/', '(', ')' };
            var array = formula.Split(operators, StringSplitOptions.RemoveEmptyEntries);
            if (array != null && array.Count() > 0)
            {
                int pos = 0;
                for (int i = 0; i < array.Count(); i++)
                {
                    decimal d = 0;
                    // The fallback is the total over the body group's objects from
                    // GetBodySumValue, whatever condition is asked for. It stays when the XML path
                    // below finds nothing, fails, or gives zero or less.
                    d = GetBodySumValue(bodyName, array[i]);

                    try
                    {
                        // Only the first _bodysList entry whose BodyRootName equals bodyName is
                        // used, and only when one of its columns has a Title exactly equal to the
                        // operand.
                        var lisss = _bodysList.Where(x => x.BodyRootName.Equals(bodyName)).ToList();
                        if (lisss != null && lisss.Count() > 0)
                        {
                            var ddd = lisss[0].BodyColumnsList.Where(x => x.Title.Equals(array[i])).ToList();
                            if (ddd != null && ddd.Count() > 0)
                            {
                                if (lisss[0].BodyRowsXEle != null && lisss[0].BodyRowsXEle.HasElements)
                                {
                                    var result = string.Empty;
                                    // Each row is a "Data" element under BodyRowsXEle, and the
                                    // operand names its attribute; for rows with Qty="2" and
                                    // Qty="4", Sum gives 6, Min 2, Max 4 and Avg 3. A condition
                                    // other than these four leaves result empty, so the fallback
                                    // stays. A row without the attribute, a non-numeric value, or
                                    // Min, Max or Avg over no rows throws, and the catch below
                                    // keeps the fallback.
                                    if (condition == "Sum")
                                    {
                                        result = lisss[0].BodyRowsXEle.Descendants("Data").Sum(y => Convert.ToDouble(y.Attribute(array[i]).Value)).ToString();
                                    }
                                    if (condition == "Min")
                                    {
                                        result = lisss[0].BodyRowsXEle.Descendants("Data").Min(y => Convert.ToDouble(y.Attribute(array[i]).Value)).ToString();
                                    }
                                    if (condition == "Max")
                                    {
                                        result = lisss[0].BodyRowsXEle.Descendants("Data").Max(y => Convert.ToDouble(y.Attribute(array[i]).Value)).ToString();
                                    }
                                    if (condition == "Avg")
                                    {
                                        result = lisss[0].BodyRowsXEle.Descendants("Data").Average(y => Convert.ToDouble(y.Attribute(array[i]).Value)).ToString();
                                    }
                                    decimal dg = 0;
                                    if (decimal.TryParse(result, out dg))
                                    {
                                        // The aggregate replaces the fallback only when it is
                                        // above zero, so a Sum of 0 or a negative Min still yields
                                        // the total from GetBodySumValue.
                                        if (dg > 0)
                                            d = dg;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Each operand is replaced only at its own place, as in GetFormula.
                    var at = formula.IndexOf(array[i], pos, StringComparison.Ordinal);
                    formula = formula.Remove(at, array[i].Length).Insert(at, d.ToString());
                    pos = at + d.ToString().Length;
                }
                return formula;
            }
            return string.Empty;
        }

        /// <summary>
        /// Getting Body Sum Value
        /// </summary>
        /// <param name="bodyName"></param>
        /// <param name="member"></param>
        /// <returns>decimal</returns>
        private decimal GetBodySumValue(string bodyName, string member)
        {
            // Body groups come from _bodyObj, which must be a List<PrintingDataObjects> here; any
            // other type, an empty list, no group named bodyName or a null ObjList gives 0.
            var ObjList = _bodyObj as List<PrintingDataObjects>;
            if (ObjList != null && ObjList.Count() > 0)
            {
                // Only the first group with a matching Name is totalled.
                var PrintingDataObjectList = ObjList.Where(x => x.Name.Equals(bodyName)).ToList();
                if (PrintingDataObjectList != null && PrintingDataObjectList.Count() > 0)
                {
                    if (PrintingDataObjectList[0].ObjList != null)
                    {
                        var total = 0.0M;
                        foreach (var obj in PrintingDataObjectList[0].ObjList)
                        {
                            var val = 0.0M;
                            string result = GetBodyValueInDict(obj, member);
                            // A value that is missing or does not parse adds 0, so values "3",
                            // "n/a" and "4.5" total 7.5.
                            if (decimal.TryParse(result, out val))
                            {
                            }
                            total += val;
                        }
                        return total;
                    }
                }
            }
            return 0.0M;
        }

        /// <summary>
        /// Getting Body Object Value in Dictionary
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="member"></param>
        /// <returns>string</returns>
        private string GetBodyValueInDict(Object obj, string member)
        {
            string result = string.Empty;
            // Reads public properties by reflection, so obj must not be null. Only properties
            // whose type name contains "Dictionary" are searched, and the first one holding the
            // member with a non-null value gives the result. When several do, the order
            // GetProperties returns decides which one wins.
            var properties = obj.GetType().GetProperties();
            foreach (var xProperty in properties)
            {
                if (xProperty != null)
                {
                    Type t = xProperty.PropertyType;
                    if (t != null)
                    {
                        if (t.Name.Contains("Dictionary"))
                        {
                            if (obj.GetType().GetProperty(xProperty.Name).GetValue(obj, null) is Dictionary<string, Object>)
                            {
                                var dictObj = (Dictionary<string, Object>)obj.GetType().GetProperty(xProperty.Name).GetValue(obj, null);
                                if (dictObj != null && dictObj.Count() > 0)
                                {
                                    // A key that is present with a null value is skipped, and the
                                    // search moves on to the next property.
                                    if (dictObj.ContainsKey(member) && dictObj[member] != null)
                                    {
                                        return GetValueOfDict(dictObj[member], 0);
                                    }
                                }
                            }
                            else if (obj.GetType().GetProperty(xProperty.Name).GetValue(obj, null) is Dictionary<string, FTransValuesData>)
                            {
                                // A Dictionary<string, FTransValuesData> entry is read through its
                                // TValue, and a null entry or null TValue moves on to the next
                                // property.
                                var dictObj = (Dictionary<string, FTransValuesData>)obj.GetType().GetProperty(xProperty.Name).GetValue(obj, null);
                                if (dictObj != null && dictObj.Count() > 0)
                                {
                                    if (dictObj.ContainsKey(member) && dictObj[member] != null)
                                    {
                                        var objj = dictObj[member];
                                        if (objj != null && objj.TValue != null)
                                        {
                                            return GetValueOfDict(objj.TValue, 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Nothing found gives an empty string, which callers parse as 0 or compare as text.
            return result;
        }

        /// <summary>
        /// Getting Filter List by Condition
        /// </summary>
        /// <param name="bodyObjList"></param>
        /// <param name="member"></param>
        /// <param name="condition"></param>
        /// <param name="conditionValue"></param>
        /// <returns>List of Object</returns>
        private List<Object> GetFilterListByCondition(IEnumerable<Object> bodyObjList, string member, string condition, string conditionValue)
        {
            // Returns a new list holding, in input order, the objects whose member value passes
            // the condition; a member missing from an object is tested as an empty string.
            var tempList = new List<Object>();
            foreach (var body in bodyObjList)
            {
                var bodyValStr = GetBodyValueInDict(body, member);
                if (GetResultByFunctionCondition(condition, conditionValue, bodyValStr))
                    tempList.Add(body);
            }
            return tempList;
        }

        /// <summary>
        /// Getting Result by Function Condition
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="conditionValue"></param>
        /// <param name="value"></param>
        /// <returns>bool</returns>
        private bool GetResultByFunctionCondition(string condition, string conditionValue, string value)
        {
            // Condition names must match exactly, including case, and an unknown name returns
            // false. "Contains" and "Doesn't Contains" ignore case by lowering both sides.
            if (condition.Equals("Contains"))
            {
                if (value.ToLower().Contains(conditionValue.ToLower()))
                    return true;
            }
            else if (condition.Equals("Equals"))
            {
                // When conditionValue parses as a decimal, "Equals" compares numbers, so "2.50"
                // equals "2.5"; otherwise it compares the strings ordinally and with case.
                var d = 0.0M;
                var x = Decimal.TryParse(conditionValue, out d);
                if (x)
                {
                    var dd = 0.0M;
                    Decimal.TryParse(value, out dd);
                    if (dd.Equals(Convert.ToDecimal(conditionValue)))
                        return true;
                }
                else
                {
                    if (value.Equals(conditionValue))
                        return true;
                }
            }
            else if (condition.Equals("Not Equals"))
            {
                // "Not Equals" compares the raw strings without the numeric step, so "2.50" and
                // "2.5" count as not equal here.
                if (!value.Equals(conditionValue))
                    return true;
            }
            else if (condition.Equals("Doesn't Contains"))
            {
                if (!value.ToLower().Contains(conditionValue.ToLower()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Getting Body Member Validation by out Object List and DataType
        /// </summary>
        /// <param name="bodyobj"></param>
        /// <param name="member"></param>
        /// <param name="dataType"></param>
        /// <param name="bodyName"></param>
        /// <param name="bodyobjList"></param>
        /// <returns>bool</returns>
        private bool GetBodyMemberValidation(IEnumerable<Object> bodyobj, string member, out string dataType, string bodyName, out IEnumerable<Object> bodyobjList)
        {
            // Clearing the outs first means every false return leaves dataType empty. bodyobjList,
            // however, keeps the group's ObjList once a group named bodyName is reached, even if
            // the result is false.
            bodyobjList = null;
            dataType = string.Empty;
            if (bodyobj != null)
            {
                int count = 0;
                foreach (var xobj in bodyobj)
                {
                    var group = xobj as PrintingDataObjects;
                    {
                        if (group != null)
                        {
                            if (group.Name.Equals(bodyName))
                            {
                                bodyobjList = group.ObjList;
                                foreach (var body in group.ObjList)
                                {
                                    count++;
                                    // Only the first object of the group is inspected, and
                                    // reaching a second object means the first lacked the member,
                                    // so the method returns false. count is not reset between
                                    // groups, so a later group with the same name is never
                                    // inspected.
                                    if (count == 1)
                                    {
                                        var properties = body.GetType().GetProperties();
                                        foreach (var xProperty in properties)
                                        {
                                            if (xProperty != null)
                                            {
                                                Type t = xProperty.PropertyType;
                                                if (t != null)
                                                {
                                                    // For a dictionary property, dataType is the runtime
                                                    // type name of the stored value, for example
                                                    // "Decimal" for a boxed decimal. It comes from the
                                                    // first dictionary, in property order, that holds
                                                    // the member.
                                                    if (t.Name.Contains("Dictionary"))
                                                    {
                                                        if (body.GetType().GetProperty(xProperty.Name).GetValue(body, null) is Dictionary<string, Object>)
                                                        {
                                                            var dictObj = (Dictionary<string, Object>)body.GetType().GetProperty(xProperty.Name).GetValue(body, null);
                                                            if (dictObj != null && dictObj.Count() > 0)
                                                            {
                                                                if (dictObj.ContainsKey(member))
                                                                {
                                                                    var obj = dictObj[member];
                                                                    var type = obj.GetType();
                                                                    dataType = type.Name.ToString();
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                        else if (body.GetType().GetProperty(xProperty.Name).GetValue(body, null) is Dictionary<string, FTransValuesData>)
                                                        {
                                                            var dictObj = (Dictionary<string, FTransValuesData>)body.GetType().GetProperty(xProperty.Name).GetValue(body, null);
                                                            if (dictObj != null && dictObj.Count() > 0)
                                                            {
                                                                if (dictObj.ContainsKey(member))
                                                                {
                                                                    var objj = dictObj[member];
                                                                    if (objj != null && objj.TValue != null)
                                                                    {
                                                                        var type = objj.TValue.GetType();
                                                                        dataType = type.Name.ToString();
                                                                        return true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // For any non-dictionary property, the check looks
                                                        // for a property named member on the object itself
                                                        // and reports its declared type name, for example
                                                        // "String". Because it runs at the first such
                                                        // property met, a matching plain property can win
                                                        // over dictionaries listed after it.
                                                        var propertyInfo = properties.Where(x => x.Name.Equals(member)).ToList();
                                                        if (propertyInfo != null && propertyInfo.Count > 0)
                                                        {
                                                            dataType = propertyInfo[0].PropertyType.Name;
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // False also covers a null bodyobj, no group named bodyName, a group with no objects,
            // or a single object lacking the member.
            return false;
        }
    }
}
