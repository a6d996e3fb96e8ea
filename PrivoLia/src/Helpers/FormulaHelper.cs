/*
 * Recomputes formula-driven property values on data-bound objects through reflection, and totals
 * grid columns into a footer object. UpdateFooterDataForFormulaColumns sums one property across
 * the body rows and writes the total as text to the footer. The two CalcaulationForFormula
 * overloads walk a list of XML formula elements in order. For each element they choose a
 * percentage rule, a text concatenation or a formula evaluated through VoucherDataHelper, then
 * write the result back into the named property. State passes between elements through flag
 * properties on the object itself (HitNarr4, HitFormula, IsValidHit) and, in the four-argument
 * overload, through the isCalculate field, so element order and reuse of one instance both change
 * what gets written. Each public calculation method swallows exceptions, so one failing element
 * silently ends the rest of its list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.Helpers
{
    /// <summary>
    /// Holds no per-object state apart from isCalculate, so the same instance can be pointed at
    /// different objects, but that flag carries over between calls.
    /// </summary>
    public class FormulaHelper
    {
        /// <summary>
        /// Only the four-argument overload reads or writes this field.
        /// DecimalValueToStringSettingdataForFirepropertyBased sets it to true, and nothing in the
        /// class sets it back to false. From then on, for the life of the instance, every later
        /// percentage element applies even when HitNarr4 is not True.
        /// </summary>
        bool isCalculate = false;
        public FormulaHelper()
        { }
        /// <summary>
        /// Updating the formula field datagrid 
        /// </summary>
        /// <param name="propertyName">Property of the 'Instance'</param>
        /// <param name="bodyDataObj">Grid bodydata</param>
        /// <param name="footerDataObj">Grid footer data</param>
        /// <param name="ColumnTypeList">Columns of the grids</param>
        public void UpdateFooterDataForFormulaColumns(string propertyName, IEnumerable<object> bodyDataObj, object footerDataObj, List<ColumnTypeConverter> ColumnTypeList)
        {
            // Any exception is discarded, and the footer keeps its previous value. This includes a
            // footer property that cannot take a string, a null list or a null body row.
            try
            {
                // The sum runs only when some column with this exact name is flagged IsTotal.
                // Several matching columns still produce a single total.
                List<ColumnTypeConverter> selectedColumns = ColumnTypeList.Where(x => (x.ColumnName == propertyName && x.IsTotal == true)).ToList();
                if (selectedColumns != null && selectedColumns.Count > 0)
                {
                    decimal outValue = 0;
                    // A row counts only if it has the property and its value parses as a decimal;
                    // other rows are skipped. If no row counts, the sum is 0 and the footer shows
                    // "0". A null value reads as empty, so that row is skipped too.
                    string Total = bodyDataObj.Where(x => x.GetType().GetProperty(propertyName) != null
                    && Convert.ToString(x.GetType().GetProperty(propertyName).GetValue(x)) != string.Empty && decimal.TryParse(x.GetType().GetProperty(propertyName).GetValue(x).ToString(), out outValue))
                                    .Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propertyName).GetValue(x))).ToString();
                    // The total is written as text, for example rows "10", "2.5" and "" give
                    // "12.5". The footer property must therefore accept a string, or SetValue
                    // throws into the catch above.
                    SetData(footerDataObj, propertyName, Total);

                }

            }
            catch
            { }
        }

        /// <summary>
        /// Sets the formula value to total of specific property
        /// </summary>
        /// <param name="obj">Current Object</param>
        /// <param name="pname">Property of the 'Instance'</param>
        /// <param name="value">Calculation Value</param>
        private void SetData(object obj, string pname, string value)
        {
            // Scans the object's public properties for an exact, case-sensitive name match. If no
            // property matches, nothing is written and no error is raised.
            PropertyInfo[] oProperties = obj.GetType().GetProperties();
            foreach (PropertyInfo oProperty in oProperties)
            {
                if (oProperty.Name == pname)
                {
                    if (obj.GetType().GetProperty(oProperty.Name) != null)
                        obj.GetType().GetProperty(oProperty.Name).SetValue(obj, value);
                }
            }
        }
        /// <summary>
        /// For the multitext calculation and normal calculation 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="FormulaEle"></param>
        public void CalcaulationForFormula(object obj, List<XElement> FormulaEle)
        {
            // An exception from any formula element stops the loop at that element. Elements
            // already processed keep their written values, and later ones are skipped.
            try
            {
                if (FormulaEle != null && FormulaEle.Count > 0)
                {
                    // Elements are handled one by one in list order, with no flag checks on the
                    // object.
                    CalucationOfMultiTextColumns(FormulaEle, obj);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Calculation of multitext columns
        /// </summary>
        /// <param name="columnTypeList">Formula details xelement list</param>
        /// <param name="obj">object</param>
        private void CalucationOfMultiTextColumns(List<XElement> columnTypeList, object obj)
        {
            // Order matters here. A formula element earlier in the list can set HitNarr4 to true,
            // which then lets later percentage elements in the same call pass their gate.
            foreach (XElement colobj in columnTypeList)
            {
                // The attribute must be exactly lowercase "true". "True" or any other value sends
                // the element to the formula branch below.
                if (colobj.Attribute("IsPer") != null && colobj.Attribute("IsPer").Value == "true")
                {
                    string targetvar = string.Empty;
                    string tagetvalue = string.Empty;
                    string targetvarOn = string.Empty;
                    string tagetvalueOn = string.Empty;
                    string targetvarBy = string.Empty;
                    string tagetvalueBy = string.Empty;
                    string calcValue = string.Empty;
                    if (colobj.Attribute("ColumnName") != null)
                    {
                        targetvar = colobj.Attribute("ColumnName").Value;
                        // All three operands are read as text through GetPropertyValue, so a
                        // missing property, or a null value, becomes an empty string.
                        tagetvalue = GetPropertyValue(obj, targetvar);
                    }
                    if (colobj.Attribute("PerOn") != null)
                    {
                        targetvarOn = colobj.Attribute("PerOn").Value;
                        tagetvalueOn = GetPropertyValue(obj, targetvarOn);
                    }
                    if (colobj.Attribute("PerBy") != null)
                    {
                        targetvarBy = colobj.Attribute("PerBy").Value;
                        tagetvalueBy = GetPropertyValue(obj, targetvarBy);
                        // PerBy holds a percentage and is turned into a fraction, for example 5
                        // becomes 0.05. Convert.ToDecimal uses the current culture and throws on
                        // text that is not a number.
                        if (!string.IsNullOrEmpty(tagetvalueBy))
                            tagetvalueBy = Convert.ToString(Convert.ToDecimal(tagetvalueBy) / 100);
                    }
                    // The rule runs only when the base value, the PerOn amount and the PerBy rate
                    // are all non-empty. Otherwise the element changes nothing.
                    if (!string.IsNullOrEmpty(tagetvalue) && !string.IsNullOrEmpty(tagetvalueOn) && !string.IsNullOrEmpty(tagetvalueBy))
                    {
                        // Worked example: base 1000, PerOn 200 and PerBy 5 give calcvalue 200 ×
                        // 0.05 = 10, and calcValue 1000 + 10 = 1010.
                        decimal calcvalue = Convert.ToDecimal(tagetvalueOn) * Convert.ToDecimal(tagetvalueBy);
                        calcValue = Convert.ToString(Convert.ToDecimal(tagetvalue) + calcvalue);
                        if (!string.IsNullOrEmpty(calcValue))
                        {
                            // The write happens only when HitNarr4 reads as "True", which is how a
                            // boolean true prints. A null HitNarr4 value throws on ToString and
                            // ends the loop through the caller's catch.
                            if (obj.GetType().GetProperty("HitNarr4") != null && obj.GetType().GetProperty("HitNarr4").GetValue(obj).ToString() == "True")
                            {
                                // Math.Round on a decimal rounds halves to even, so 10.5 becomes
                                // 10 and 11.5 becomes 12. FormulaValue receives only the
                                // percentage amount, as text.
                                decimal outvalue = Math.Round(calcvalue);
                                if (obj.GetType().GetProperty("FormulaValue") != null)
                                    SetData(obj, "FormulaValue", Convert.ToString(outvalue));
                                decimal Cal = Convert.ToDecimal(calcValue);
                                // The target receives the rounded sum through the decimal overload
                                // of SetData, so the target property must be of type decimal.
                                SetData(obj, targetvar, Math.Round(Cal));
                            }
                        }
                    }
                }
                else
                {
                    string targetvar = string.Empty;
                    string targetFormula = string.Empty;
                    if (colobj.Attribute("ColumnName") != null)
                        targetvar = colobj.Attribute("ColumnName").Value;
                    if (colobj.Attribute("Formula") != null)
                        targetFormula = colobj.Attribute("Formula").Value;
                    string Calvalue = string.Empty;
                    // The Name of the property type is compared, so a nullable decimal (named
                    // "Nullable`1") matches neither branch. A missing property yields an empty
                    // string, and the element is skipped.
                    if ("String" == TargertVariableGetType(targetvar, obj))
                    {
                        // With all three attributes present the target gets a plain concatenation.
                        // Without them, the Formula attribute is evaluated instead.
                        if (colobj.Attribute("Value1") != null && colobj.Attribute("Value2") != null && colobj.Attribute("Operator") != null)
                        {
                            Calvalue = GetFormulaValueTextType(colobj.Attribute("Value1").Value, colobj.Attribute("Value2").Value, colobj.Attribute("Operator").Value, obj);
                            // A result of just the operator means both operands were empty. With
                            // operator "+" that case clears the target instead of storing "+".
                            if (Calvalue == "+")
                            {
                                SetData(obj, targetvar, string.Empty);
                            }
                            else
                            {
                                // Both branches write the result as it is, so an empty result also
                                // overwrites the target with an empty string.
                                if (!string.IsNullOrEmpty(Calvalue))
                                {
                                    SetData(obj, targetvar, Calvalue);
                                }
                                else
                                {
                                    SetData(obj, targetvar, Calvalue);
                                }
                            }
                        }
                        else
                        {
                            // Calvalue is still empty at this point and is recomputed inside the
                            // call.
                            DecimalValueToStringSettingdata(Calvalue, targetFormula, targetvar, obj);
                        }
                    }
                    else if ("Decimal" == TargertVariableGetType(targetvar, obj))
                    {
                        // Convert.ToDecimal below throws if the evaluated formula text is not a
                        // number in the current culture.
                        Calvalue = MultiTextColumnFilling(targetFormula, obj);
                        if (!string.IsNullOrEmpty(Calvalue))
                        {
                            decimal Cal = Convert.ToDecimal(Calvalue);
                            SetData(obj, targetvar, Cal);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decmail Calcaultion
        /// </summary>
        /// <param name="Calvalue"></param>
        /// <param name="targetFormula"></param>
        /// <param name="targetvar"></param>
        /// <param name="obj"></param>
        private void DecimalValueToStringSettingdata(string Calvalue, string targetFormula, string targetvar, object obj)
        {
            // The incoming Calvalue is ignored and replaced by the formula result. An invalid
            // formula gives an empty string, and nothing is written.
            Calvalue = MultiTextColumnFilling(targetFormula, obj);
            if (!string.IsNullOrEmpty(Calvalue))
            {
                // The string target is written only when HitFormula reads as "True". A null
                // HitFormula value throws and ends the caller's loop.
                if (obj.GetType().GetProperty("HitFormula") != null && obj.GetType().GetProperty("HitFormula").GetValue(obj).ToString() == "True")
                {
                    SetData(obj, targetvar, Calvalue);
                    // HitNarr4 stays true after this write. As a result, percentage elements later
                    // in the same list, and in later calls on this object, pass their HitNarr4
                    // gate.
                    if (obj.GetType().GetProperty("HitNarr4") != null)
                        obj.GetType().GetProperty("HitNarr4").SetValue(obj, true);
                }
            }
        }
        /// <summary>
        /// Getting the property type of the given object property name
        /// </summary>
        /// <param name="pname">Propertr Name</param>
        /// <param name="obj">Current object</param>
        /// <returns>Property type</returns>
        private string TargertVariableGetType(string pname, object obj)
        {
            // Returns the simple type name of the first public property whose name matches
            // exactly, such as "String" or "Decimal", or an empty string when none matches.
            PropertyInfo[] oProperties = obj.GetType().GetProperties();
            foreach (PropertyInfo oProperty in oProperties)
            {
                if (oProperty.Name == pname)
                {
                    Type targetType = oProperty.PropertyType;
                    return targetType.Name;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Setting the calculation value
        /// </summary>
        /// <param name="obj">Current object</param>
        /// <param name="pname">Property Name</param>
        /// <param name="value">Calucation Value</param>
        private void SetData(object obj, string pname, decimal value)
        {
            // Unlike the string overload, this one does not re-check the property before SetValue.
            // A read-only or non-decimal property throws into the caller's catch.
            PropertyInfo[] oProperties = obj.GetType().GetProperties();
            foreach (PropertyInfo oProperty in oProperties)
            {
                if (oProperty.Name == pname)
                {
                    obj.GetType().GetProperty(oProperty.Name).SetValue(obj, value);
                }
            }
        }
        /// <summary>
        /// multitext fileis and multitezt field calculation
        /// </summary>
        /// <param name="formula">Formula</param>
        /// <param name="obj">Curobject</param>
        private string MultiTextColumnFilling(string formula, object obj)
        {
            List<string> columnFields = new List<string>();
            // The validity check must run first, because the column fields it outputs are the
            // input to GetFormulaValue. An invalid formula returns an empty string rather than a
            // value.
            bool IsValid = new VoucherDataHelper().CheckGivenFormulaIsValidOrNot(formula, obj, out columnFields);
            if (IsValid)
            {
                return new VoucherDataHelper().GetFormulaValue(columnFields, obj);
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Getting the formula value for the given operatdor and value1 &value2
        /// </summary>
        /// <param name="name1">Value1</param>
        /// <param name="name2">Value2</param>
        /// <param name="opt">Operator</param>
        /// <returns>Calcauted values</returns>
        private string GetFormulaValueTextType(string name1, string name2, string opt, object data)
        {
            string calcvale = string.Empty;
            // Each operand is read by property name, so an unknown name contributes an empty
            // string instead of failing.
            string Value1 = GetPropertyValue(data, name1);
            string Value2 = GetPropertyValue(data, name2);
            if (!string.IsNullOrEmpty(opt))
            {
                // For example, values "A" and "B" with operator "-" give "A-B". An empty operator
                // returns an empty string, even if both values are present.
                return calcvale = Value1 + opt + Value2;
            }
            return calcvale;
        }

        /// <summary>
        /// Getting the value of the specific property as text
        /// </summary>
        /// <param name="obj">Current Object</param>
        /// <param name="pname">Property Name</param>
        /// <returns></returns>
        private string GetPropertyValue(object obj, string pname)
        {

            // Finds the first public property with this exact name and turns its value into text.
            // Master-data types yield a name, and other types yield ToString().
            PropertyInfo[] oProperties = obj.GetType().GetProperties();
            foreach (PropertyInfo oProperty in oProperties)
            {
                if (oProperty.Name == pname)
                {
                    Type targetType = oProperty.PropertyType;
                    // Master-data properties are compared by their display name rather than by the
                    // object. A null value reads as empty.
                    if (targetType.Name == "CommonMstData")
                    {
                        System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(pname);
                        CommonMstData proData = (CommonMstData)prop.GetValue(obj);
                        return proData != null ? proData.Name : string.Empty;
                    }
                    else if (targetType.Name == "PartyMstData")
                    {
                        // Party data keeps its name under BaseData, so either a null party or a
                        // null BaseData reads as empty.
                        System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(pname);
                        PartyMstData proData = (PartyMstData)prop.GetValue(obj);
                        return (proData != null && proData.BaseData != null) ? proData.BaseData.Name : string.Empty;
                    }
                    else if (targetType.Name == "ItemMstData")
                    {
                        System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(pname);
                        ItemMstData proData = (ItemMstData)prop.GetValue(obj);
                        return proData != null ? proData.Name : string.Empty;
                    }
                    else
                        return oProperty.GetValue(obj) != null ? oProperty.GetValue(obj).ToString() : string.Empty;
                }
            }
            // Reached only when no property has the given name.
            return string.Empty;
        }
        /// <summary>
        /// For the multitext calculation and normal calculation 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="FormulaEle"></param>
        public void CalcaulationForFormula(object obj, List<XElement> FormulaEle, string property, bool isFormula)
        {
            // As in the two-argument overload, an exception ends processing at the failing
            // element, and earlier writes remain.
            try
            {
                if (FormulaEle != null && FormulaEle.Count > 0)
                {
                    // Here property and isFormula decide whether string formula targets are
                    // written, and writes are wrapped in IsValidHit and HitNarr4 or HitFormula
                    // pulses.
                    CalucationOfMultiTextColumns(FormulaEle, obj, property, isFormula);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Calculation of multitext columns
        /// </summary>
        /// <param name="columnTypeList">Formula details xelement list</param>
        /// <param name="obj">object</param>
        private void CalucationOfMultiTextColumns(List<XElement> columnTypeList, object obj, string property, bool isFormula)
        {
            // Elements are processed in order. A string formula element written earlier sets
            // isCalculate, which opens the percentage gate for every later element.
            foreach (XElement colobj in columnTypeList)
            {
                if (colobj.Attribute("IsPer") != null && colobj.Attribute("IsPer").Value == "true")
                {
                    string targetvar = string.Empty;
                    string tagetvalue = string.Empty;
                    string targetvarOn = string.Empty;
                    string tagetvalueOn = string.Empty;
                    string targetvarBy = string.Empty;
                    string tagetvalueBy = string.Empty;
                    string calcValue = string.Empty;
                    if (colobj.Attribute("ColumnName") != null)
                    {
                        targetvar = colobj.Attribute("ColumnName").Value;
                        tagetvalue = GetPropertyValue(obj, targetvar);
                    }
                    if (colobj.Attribute("PerOn") != null)
                    {
                        targetvarOn = colobj.Attribute("PerOn").Value;
                        tagetvalueOn = GetPropertyValue(obj, targetvarOn);
                    }
                    if (colobj.Attribute("PerBy") != null)
                    {
                        targetvarBy = colobj.Attribute("PerBy").Value;
                        tagetvalueBy = GetPropertyValue(obj, targetvarBy);
                        if (!string.IsNullOrEmpty(tagetvalueBy))
                            tagetvalueBy = Convert.ToString(Convert.ToDecimal(tagetvalueBy) / 100);
                    }
                    if (!string.IsNullOrEmpty(tagetvalue) && !string.IsNullOrEmpty(tagetvalueOn) && !string.IsNullOrEmpty(tagetvalueBy))
                    {
                        decimal calcvalue = Convert.ToDecimal(tagetvalueOn) * Convert.ToDecimal(tagetvalueBy);
                        calcValue = Convert.ToString(Convert.ToDecimal(tagetvalue) + calcvalue);
                        if (!string.IsNullOrEmpty(calcValue))
                        {
                            // The gate passes on HitNarr4 being "True" or on isCalculate. Once
                            // isCalculate has been set on this instance, the HitNarr4 value no
                            // longer matters.
                            if ((obj.GetType().GetProperty("HitNarr4") != null && obj.GetType().GetProperty("HitNarr4").GetValue(obj).ToString() == "True") || isCalculate == true)
                            {
                                // HitFormula is raised to true only around the FormulaValue write
                                // and lowered right after it. Any setter logic on obj that reads
                                // this flag sees it true only during that assignment.
                                if (obj.GetType().GetProperty("HitFormula") != null)
                                    obj.GetType().GetProperty("HitFormula").SetValue(obj, true);
                                if (obj.GetType().GetProperty("FormulaValue") != null)
                                    SetData(obj, "FormulaValue", Convert.ToString(calcvalue));
                                if (obj.GetType().GetProperty("HitFormula") != null)
                                    obj.GetType().GetProperty("HitFormula").SetValue(obj, false);
                                decimal Cal = Convert.ToDecimal(calcValue);
                                // IsValidHit is true only while the target is assigned, and the
                                // target here is also unrounded, for example 1010.25.
                                if (obj.GetType().GetProperty("IsValidHit") != null)
                                    obj.GetType().GetProperty("IsValidHit").SetValue(obj, true);
                                SetData(obj, targetvar, Cal);
                                if (obj.GetType().GetProperty("IsValidHit") != null)
                                    obj.GetType().GetProperty("IsValidHit").SetValue(obj, false);
                            }
                        }
                    }
                }
                else
                {
                    string targetvar = string.Empty;
                    string targetFormula = string.Empty;
                    if (colobj.Attribute("ColumnName") != null)
                        targetvar = colobj.Attribute("ColumnName").Value;
                    if (colobj.Attribute("Formula") != null)
                        targetFormula = colobj.Attribute("Formula").Value;
                    string Calvalue = string.Empty;
                    // Same type dispatch as the two-argument overload. Only non-nullable decimal
                    // and string targets are handled.
                    if ("String" == TargertVariableGetType(targetvar, obj))
                    {
                        if (colobj.Attribute("Value1") != null && colobj.Attribute("Value2") != null && colobj.Attribute("Operator") != null)
                        {
                            Calvalue = GetFormulaValueTextType(colobj.Attribute("Value1").Value, colobj.Attribute("Value2").Value, colobj.Attribute("Operator").Value, obj);
                            // Same concatenation rules as before: a result of only the operator
                            // clears the target, and any other result, empty included, is written
                            // as it is.
                            if (Calvalue == "+")
                            {
                                SetData(obj, targetvar, string.Empty);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(Calvalue))
                                {
                                    SetData(obj, targetvar, Calvalue);
                                }
                                else
                                {
                                    SetData(obj, targetvar, Calvalue);
                                }
                            }
                        }
                        else
                        {
                            // Passes property and isFormula so the callee can decide whether this
                            // string formula target may be written.
                            DecimalValueToStringSettingdataForFirepropertyBased(Calvalue, targetFormula, targetvar, obj, isFormula, property);
                        }
                    }
                    else if ("Decimal" == TargertVariableGetType(targetvar, obj))
                    {
                        // Decimal formula targets are written whenever the formula gives a value,
                        // with no HitNarr4, HitFormula or isFormula check.
                        Calvalue = MultiTextColumnFilling(targetFormula, obj);
                        if (!string.IsNullOrEmpty(Calvalue))
                        {
                            decimal Cal = Convert.ToDecimal(Calvalue);
                            // The IsValidHit pulse marks this one assignment and is cleared
                            // immediately after it.
                            if (obj.GetType().GetProperty("IsValidHit") != null)
                                obj.GetType().GetProperty("IsValidHit").SetValue(obj, true);
                            SetData(obj, targetvar, Cal);
                            if (obj.GetType().GetProperty("IsValidHit") != null)
                                obj.GetType().GetProperty("IsValidHit").SetValue(obj, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decmail Calcaultion
        /// </summary>
        /// <param name="Calvalue"></param>
        /// <param name="targetFormula"></param>
        /// <param name="targetvar"></param>
        /// <param name="obj"></param>
        private void DecimalValueToStringSettingdataForFirepropertyBased(string Calvalue, string targetFormula, string targetvar, object obj, bool isFormula, string property)
        {
            // The incoming Calvalue is discarded. An invalid formula leaves an empty result, and
            // nothing below runs.
            Calvalue = MultiTextColumnFilling(targetFormula, obj);
            if (!string.IsNullOrEmpty(Calvalue))
            {
                if (isFormula)
                {
                    // With isFormula set, the write needs HitFormula to read "True" or the trigger
                    // property to be "GrossMinusDisc". If neither holds, the element changes
                    // nothing and isCalculate is left as it was.
                    if ((obj.GetType().GetProperty("HitFormula") != null && obj.GetType().GetProperty("HitFormula").GetValue(obj).ToString() == "True")|| property.Equals("GrossMinusDisc"))
                    {
                        // HitNarr4 and IsValidHit are raised only for this one assignment and then
                        // lowered. Unlike the two-argument path, HitNarr4 does not stay true
                        // afterwards.
                        if (obj.GetType().GetProperty("HitNarr4") != null)
                            obj.GetType().GetProperty("HitNarr4").SetValue(obj, true);
                        if (obj.GetType().GetProperty("IsValidHit") != null)
                            obj.GetType().GetProperty("IsValidHit").SetValue(obj, true);
                        SetData(obj, targetvar, Calvalue);
                        if (obj.GetType().GetProperty("HitNarr4") != null)
                            obj.GetType().GetProperty("HitNarr4").SetValue(obj, false);
                        if (obj.GetType().GetProperty("IsValidHit") != null)
                            obj.GetType().GetProperty("IsValidHit").SetValue(obj, false);
                        // Setting the field here, rather than a flag on obj, makes the permission
                        // outlast this object and apply to later calls on the same helper
                        // instance.
                        isCalculate = true;
                    }
                }
                else
                {
                    // Without isFormula the string target is written unconditionally once the
                    // formula yields a value.
                    if (obj.GetType().GetProperty("HitNarr4") != null)
                        obj.GetType().GetProperty("HitNarr4").SetValue(obj, true);
                    if (obj.GetType().GetProperty("IsValidHit") != null)
                        obj.GetType().GetProperty("IsValidHit").SetValue(obj, true);
                    SetData(obj, targetvar, Calvalue);
                    if (obj.GetType().GetProperty("HitNarr4") != null)
                        obj.GetType().GetProperty("HitNarr4").SetValue(obj, false);
                    if (obj.GetType().GetProperty("IsValidHit") != null)
                        obj.GetType().GetProperty("IsValidHit").SetValue(obj, false);
                    // Any successful unconditional write also opens the percentage gate for the
                    // rest of this instance's life.
                    isCalculate = true;

                }
            }
        }
    }
}
