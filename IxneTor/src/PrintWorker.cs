/*
 * Fills a print design's XML elements with values taken from header, body and footer objects,
 * writing each result into the element's existing Value attribute in place.
 * GetHeaderPrintDesignValues walks the child elements and, through SetFieldValue, picks a plain
 * reflected property, an arithmetic formula, a conditional sum over body rows, or an amount
 * spelled out in words. Formulas pass through four steps: CheckGivenFormulaIsValidOrNot splits and
 * checks the Title, GetFormulaValue turns each name into numeric text, GetValue collapses brackets
 * innermost first, and GetNormalValue folds what remains from left to right. The class holds no
 * fields, so every call works only on its arguments and the elements it is given.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Windows.Documents;
using ValdaVio.Helper;

namespace IxneTor
{
    public class PrintWorker
    {
        /// <summary>
        ///Get Values for Print Separator Titles of Print Header 
        /// </summary>
        /// <param name="sourceXEle">XML Element of Separator</param>
        /// <param name="headerobj">Header Data</param>
        /// <param name="bodyobj">Body Data</param>
        /// <param name="footerobj">Footer</param>
        public void GetHeaderPrintDesignValues(XElement sourceXEle, Object headerobj, IEnumerable<Object> bodyobj, Object footerobj)
        {
            // Each child element is one printable field, and its result always lands in that
            // element's Value attribute. Elements whose Title is empty are skipped and keep their
            // current Value.
            foreach (XElement xdata in sourceXEle.Elements())
            {
                // Title holds a property name or a formula. For function columns it only needs to
                // be non-empty for the element to be processed.
                string ptitle = xdata.Attribute("Title").Value;
                int isfooterTitle = 0;

                // IsFooterTitle must hold an integer. Any value other than 0 makes the footer
                // object the source instead of the header; without the attribute the header is
                // used.
                if (xdata.Attribute("IsFooterTitle") != null)
                { isfooterTitle = Convert.ToInt32(xdata.Attribute("IsFooterTitle").Value); }

                //If Separators Title List Having Data 
                if (!String.IsNullOrEmpty(ptitle))
                {
                    //Getting Acc. AmountWord
                    #region Test

                    if (xdata.Attribute("AmountInWords") != null)
                    {
                        // Only a positive AmountInWords turns on the spelled-out form. A value of
                        // 0 or less fills the element like any other field.
                        if (Convert.ToInt32(xdata.Attribute("AmountInWords").Value) > 0)
                        {
                            string amount = string.Empty;

                            if (isfooterTitle == 0)
                            {
                                // The two-argument lookup prints decimal properties with four
                                // places, so 1234.5 comes back as "1234.5000" and parses cleanly
                                // below.
                                amount = GetPropertyValue(headerobj, ptitle);
                            }
                            else
                            {
                                amount = GetPropertyValue(footerobj, ptitle);
                            }

                            decimal value;
                            // A Title that is a formula or a function column finds no property,
                            // returns an empty string and fails this parse.
                            bool bResult = decimal.TryParse(amount, out value);

                            if (bResult)
                            {
                                GettingValueOfAmountInWordsProcess(value, xdata);
                            }
                            else
                            {

                                // The fallback first computes the field the normal way and then
                                // spells out whatever number was written into Value. A non-numeric
                                // result stays as written.
                                SetFieldValue(isfooterTitle, xdata, headerobj, bodyobj, footerobj, ptitle);
                                amount = xdata.Attribute("Value").Value;
                                bResult = decimal.TryParse(amount, out value);
                                if (bResult)
                                {
                                    GettingValueOfAmountInWordsProcess(value, xdata);
                                }
                            }
                        }
                        else
                        {
                            SetFieldValue(isfooterTitle, xdata, headerobj, bodyobj, footerobj, ptitle);
                        }
                    }
                    else
                    {
                        // Without AmountInWords the element is filled as a formula, function,
                        // barcode or plain property column.
                        SetFieldValue(isfooterTitle, xdata, headerobj, bodyobj, footerobj, ptitle);
                    }
                    #endregion

                }
            }
        }

        /// <summary>
        ///Getting Decimal Value to Words Value 
        /// </summary>
        /// <param name="dValue">decimalvalue</param>
        /// <param name="xdata">Xml Element</param>
        void GettingValueOfAmountInWordsProcess(decimal dValue, XElement xdata)
        {
            long actualValue = 0;
            string strValue = string.Empty;
            string decimalstrValue = string.Empty;
            string dateformat = string.Empty;
            // The amount is first rounded to the element's DecimalPlaces, so 1234.567 with the
            // default becomes 1234.57, and those rounded cents are what get spelled out.
            decimal decimalplc = Convert.ToDecimal(SetDecimalPlacesForBandColumns(xdata, dValue));
            // The whole part must fit in a long. If it does not, nothing is written and Value
            // keeps its previous text.
            if (long.TryParse(Math.Floor(decimalplc).ToString(), out actualValue))
            {
                if (xdata.Attribute("DateFormat") != null)
                {
                    dateformat = xdata.Attribute("DateFormat").Value;
                }

                // The DateFormat attribute picks the wording. US style and a blank format parse
                // the whole part as an int, so anything above int.MaxValue leaves the words empty.
                // India style passes the full long to NumberToWords. Any other DateFormat text
                // leaves the whole-number words empty.
                if (dateformat == "Amount Format US")
                {
                    int val = 0;
                    if (int.TryParse(Math.Floor(decimalplc).ToString(), out val))
                    {
                        strValue = new PrintFunctionsManager().NumberToText(val, true);
                    }
                }
                else if (dateformat == "Amount Format India")
                {
                    strValue = new PrintFunctionsManager().NumberToWords(actualValue);
                }
                else if (string.IsNullOrWhiteSpace(dateformat))
                {
                    int val = 0;
                    if (int.TryParse(Math.Floor(decimalplc).ToString(), out val))
                    {
                        strValue = new PrintFunctionsManager().NumberToText(val, true);
                    }
                }

                // Deci is the rounded fraction. For 1234.57 it is 0.57, and for 1234.00 it equals
                // zero, so no fraction words are produced.
                var Deci = decimalplc - actualValue;
                if (Deci != 0)
                {
                    // The digits after the '.' are read as a whole number. The scale from rounding
                    // is kept, so 1234.5 with two places arrives as 0.50 and gives 50, and 0.05
                    // gives 5.
                    string[] strSplitVal = Deci.ToString().Split('.');
                    if (strSplitVal != null && strSplitVal.Count() > 1)
                    {
                        int val1 = 0;
                        if (int.TryParse(strSplitVal[1], out val1))
                        {
                            if (dateformat == "Amount Format US")
                                decimalstrValue = new PrintFunctionsManager().NumberToText(val1, true);
                            else if (dateformat == "Amount Format India")
                            {
                                decimalstrValue = new PrintFunctionsManager().NumberToWords(val1);
                            }
                            else if (string.IsNullOrWhiteSpace(dateformat))
                            {
                                decimalstrValue = new PrintFunctionsManager().NumberToText(val1, true);
                            }
                        }

                    }
                }
                string premain = string.Empty;
                if (xdata.Attribute("Prefix") != null)
                {
                    premain = xdata.Attribute("Prefix").Value;
                }
                string suffix = string.Empty;
                if (xdata.Attribute("Suffix") != null)
                {
                    suffix = xdata.Attribute("Suffix").Value;
                }
                // Prefix may carry two labels split on the case-sensitive text "And". The part
                // before it always leads, and the part after it is placed behind the fraction
                // words only when there is a fraction. Example: with Prefix "Rupees And Paise",
                // Suffix " Only" and 12.50, the result is "Rupees " + words for 12 + " And " +
                // words for 50 + " Paise Only". For 12.00 it is "Rupees " + words for 12 + "
                // Only".
                string[] words = premain.Split(new string[] { "And" }, System.StringSplitOptions.None);
                if (words != null && words.Count() > 0)
                {
                    premain = words[0];
                }
                if (!string.IsNullOrEmpty(decimalstrValue))
                {
                    if (words.Count() > 1)
                        suffix = words[1] + suffix;

                    strValue = premain + strValue + " And " + decimalstrValue + suffix;
                }
                else
                {
                    strValue = premain + strValue + suffix;
                }
                // This overwrites Value, so the element must already carry a Value attribute.
                xdata.Attribute("Value").Value = strValue;
            }
        }

        /// <summary>
        ///Set Decimal Places For Bands Columns.  
        /// </summary>
        /// <param name="rowXele">Column Element</param>
        /// <param name="decimalValue">Decimal Value</param>
        /// <returns>string specify decimalvalue</returns>
        public string SetDecimalPlacesForBandColumns(XElement rowXele, decimal decimalValue)
        {
            // by default 2 decimal places
            string strDecimalValue = decimalValue.ToString("0.00");

            // DecimalPlaces "0" through "4" set the digits after the point. Any other text keeps
            // two. Formatting rounds, so 7.456 gives "7.46" with "2" and "7" with "0". The
            // separator follows the current culture.
            if (rowXele.Attribute("DecimalPlaces") != null)
            {
                if (rowXele.Attribute("DecimalPlaces").Value == "0")
                    strDecimalValue = decimalValue.ToString("0");
                else if (rowXele.Attribute("DecimalPlaces").Value == "1")
                    strDecimalValue = decimalValue.ToString("0.0");
                else if (rowXele.Attribute("DecimalPlaces").Value == "2")
                    strDecimalValue = decimalValue.ToString("0.00");
                else if (rowXele.Attribute("DecimalPlaces").Value == "3")
                    strDecimalValue = decimalValue.ToString("0.000");
                else if (rowXele.Attribute("DecimalPlaces").Value == "4")
                    strDecimalValue = decimalValue.ToString("0.0000");
            }
            // The caller converts this text back with Convert.ToDecimal, which reads it in the
            // same culture.
            return strDecimalValue;
        }

        /// <summary>
        ///Setting Header and Footer Title Field Value 
        /// </summary>
        /// <param name="isfooterTitle">Footer Title or Not</param>
        /// <param name="xdata">XML Element</param>
        /// <param name="headerobj">Inovice Header Data</param>
        /// <param name="footerobj">Invoice Foote Data</param>
        private void SetFieldValue(int isfooterTitle, XElement xdata, Object headerobj, IEnumerable<Object> bodyobj, Object footerobj, string pname)
        {

            // The column kind comes from FormulaColumn or ColumnType, and the first match wins in
            // this order: Formula, Function, BarcodeImage, then a plain property.
            string FormulaColumn = string.Empty;
            string Columntype = string.Empty;

            if (xdata.Attribute("FormulaColumn") != null)
            { FormulaColumn = xdata.Attribute("FormulaColumn").Value; }

            if (xdata.Attribute("ColumnType") != null)
            { Columntype = xdata.Attribute("ColumnType").Value; }

            if (FormulaColumn.Equals("Formula") || Columntype.Equals("Formula"))
            {
                // The Title is evaluated as an expression over header and footer properties,
                // whatever isfooterTitle says. Value changes only if the formula passes
                // validation.
                GetFormulaColumnValue(xdata, headerobj, footerobj);
            }
            else if (Columntype.Equals("Function"))
            {
                // The function result is written even when it is empty, so a condition that
                // matches nothing clears Value.
                string amount = GetFunctionColumnValue(xdata, headerobj, bodyobj, footerobj);
                xdata.Attribute("Value").Value = amount;
            }
            else if (Columntype.Equals("BarcodeImage"))
            {
                // Barcode image elements keep whatever Value they already hold.
                return;
            }
            else
            {
                if (isfooterTitle == 0)
                {
                    // Plain columns copy one property through the three-argument lookup, which
                    // applies the element's DoNotPrintIfNoValue setting.
                    xdata.Attribute("Value").Value = GetPropertyValue(headerobj, pname, xdata);
                }
                else
                {
                    xdata.Attribute("Value").Value = GetPropertyValue(footerobj, pname, xdata);
                }
            }
        }
        /// <summary>
        /// Fills the design with the header, body and footer objects and prints one copy on
        /// defaultPrinter; the work is PrintWorkerNew's.
        /// </summary>
        public XElement UpdatePrintXML(Object headerobj, IEnumerable<Object> bodyobj, Object footerobj, XElement designXEle, string defaultPrinter)
        {
            return new ValdaVio.PrintWorkerNew().UpdatePrintXML(headerobj, bodyobj, footerobj, designXEle, 1, defaultPrinter);
        }


        /// <summary>
        ///Get Property Value for Column Binding properties 
        /// </summary>
        /// <param name="obj">Header Data or Footer Data Obj</param>
        /// <param name="pname"> Column Binding Path Property</param>
        /// <param name="xdata">Current Xml Element</param>
        public string GetPropertyValue(Object obj, string pname, XElement xdata)
        {
            // GetProperty matches the exact, case-sensitive public property name. An unknown name
            // returns an empty string, and a null obj fails at GetType.
            PropertyInfo prObj = obj.GetType().GetProperty(pname);
            if (prObj != null)
            {
                var type = prObj.PropertyType;
                // Master-data properties print a display name instead of the object's ToString
                // text. They are matched by the short type name.
                if (type.Name == "CommonMstData")
                {
                    CommonMstData mst = (CommonMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.Name;
                }
                else if (type.Name == "PartyMstData")
                {
                    PartyMstData mst = (PartyMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "ItemMstData")
                {
                    ItemMstData mst = (ItemMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "SizeSetSizesData")
                {
                    SizeSetSizesData mst = (SizeSetSizesData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "HotelRoomTypesMstData")
                {
                    HotelRoomTypesMstData mst = (HotelRoomTypesMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "VehicleMstData")
                {
                    VehicleMstData mst = (VehicleMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "BarcodePolicyMstData")
                {
                    BarcodePolicyMstData mst = (BarcodePolicyMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "Decimal")
                {
                    decimal d;
                    // When DoNotPrintIfNoValue is "1", zero prints as empty and a non-zero value
                    // falls through to the plain conversion at the end, so 5.5 prints as "5.5".
                    // Without the flag every value gets four places, for example "5.5000". A
                    // nullable decimal has the type name "Nullable`1" and never reaches this
                    // branch.
                    bool bResult = decimal.TryParse(prObj.GetValue(obj, null).ToString(), out d);
                    if (bResult)
                    {
                        if (xdata.Attribute("DoNotPrintIfNoValue") != null && xdata.Attribute("DoNotPrintIfNoValue").Value.Equals("1"))
                        {
                            if (d.Equals(decimal.Zero))
                            {
                                return string.Empty;
                            }
                        }
                        else
                        {
                            return d.ToString("0.0000");
                        }
                    }
                }
                else if (type.Name == "MstType")
                {
                    MstType mst = (MstType)prObj.GetValue(obj, null);
                    if (mst != null) return mst.Name;
                }
                // This is reached for other types and for known types whose value is null. A null
                // value of a non-decimal type yields an empty string here.
                return Convert.ToString(prObj.GetValue(obj, null));
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Get Formula Column Value 
        /// </summary>
        /// <param name="xdata">Xml Element</param>
        /// <param name="headerobj">Header Data</param>
        /// <param name="footerobj">Footer Data</param>
        private void GetFormulaColumnValue(XElement xdata, Object headerobj, Object footerobj)
        {
            List<string> list = new List<string>();
            // One pass both checks the Title and splits it into tokens. Names are searched on the
            // header and then the footer; no row element is involved here.
            bool Bvalid = CheckGivenFormulaIsValidOrNot(xdata.Attribute("Title").Value, headerobj, footerobj, null, out list);
            if (Bvalid)
            {
                // The header is passed in the body slot. With no column element, GetFormulaValue
                // resolves names against the header first and then the footer. Value is written
                // even if the result is empty.
                xdata.Attribute("Value").Value = GetFormulaValue(list, headerobj, footerobj, null, null);
            }
        }

        /// <summary>
        ///Get Formula Value Based on Given Formula 
        /// </summary>
        /// <param name="formula">Formula</param>
        /// <param name="bodyobj">Body Obj</param>
        /// <param name="footerobj">Footer Obj</param>
        /// <param name="xcoldata">Column Band Properties Xml Element</param>
        /// <returns>Formula's Result Value</returns>
        protected string GetFormulaValue(List<string> formula, Object bodyobj, Object footerobj, XElement xcoldata, XElement xrowdata)
        {
            string value = string.Empty;

            // lststr collects the expression with every name replaced by numeric text, ready for
            // the bracket pass and the left-to-right pass.
            List<string> lststr = new List<string>();
            int i = 0;
            foreach (var xdata in formula)
            {
                // Index 0 and the last index hold the "(" and ")" that
                // CheckGivenFormulaIsValidOrNot wraps around the whole Title, so only the
                // formula's own brackets remain. Title "Qty*Rate" arrives as "(", "Qty", "*",
                // "Rate", ")" and only the middle three are used.
                if (i != 0 && i < formula.Count() - 1)
                {
                    if (xdata == "(" || xdata == ")" || xdata == "+" || xdata == "-" || xdata == "/" || xdata == "*")
                    {
                        lststr.Add(xdata);
                    }
                    else
                    {
                        decimal d = 0;
                        // In row mode, with a column element given, names are looked up on the
                        // body row object (passed as both sources) and then on the row's XML
                        // attributes. The result is then cut to the column's DecimalPlaces.
                        if (bodyobj != null && xcoldata != null)
                        {
                            string fmValue = GetPropertyValueOfFormula(xdata, bodyobj, bodyobj, xrowdata);

                            if (!string.IsNullOrEmpty(fmValue))
                            {
                                fmValue = GetDecimalPlacesOfValuesBasedColumnProperties(xdata, fmValue, xcoldata);

                                lststr.Add(fmValue);
                            }
                            else
                            {
                                // A token that resolves to nothing is kept only if it is a number
                                // itself, such as "100". Otherwise it is dropped from the
                                // expression.
                                if (decimal.TryParse(xdata, out d))
                                {
                                    lststr.Add(d.ToString());
                                }
                            }
                        }
                        else if (bodyobj != null && footerobj != null)
                        {
                            string fmValue = GetPropertyValueOfFormula(xdata, bodyobj, footerobj, null);

                            if (!string.IsNullOrEmpty(fmValue))
                            {
                                lststr.Add(fmValue);
                            }
                            else
                            {
                                if (decimal.TryParse(xdata, out d))
                                {
                                    lststr.Add(d.ToString());
                                }
                            }
                        }
                    }
                }
                i++;
            }

            if (lststr.Count() > 0)
            {
                List<string> finalString = new List<string>();
                // Brackets are collapsed first and the flat remainder is then folded. For
                // "(1+2)*3" the bracket pass leaves "3", "*", "3" and the second pass gives 9.
                if (lststr.Contains("("))
                {
                    //Value Calculation in Bracket
                    GetValue(lststr, out finalString);

                    //Value Calculation Outside Bracket
                    GetNormalValue(finalString, out finalString);
                }
                else
                    GetNormalValue(lststr, out finalString);

                // Only the first remaining token is read, and the result is empty if it is not a
                // number. Decimal scale from the arithmetic survives, so 2.0000 * 3.5000 prints as
                // "7.00000000".
                if (finalString != null)
                {
                    if (finalString.Count() > 0)
                    {
                        decimal d = 0; ;
                        if (decimal.TryParse(finalString[0], out d))
                        {
                            value = d.ToString();
                        }
                    }
                }

            }

            return value;
        }

        /// <summary>
        /// Get Value based on Given Formula
        /// </summary>
        /// <param name="dataList">Formula List String</param>
        /// <param name="finalList">List String Value after Operation</param>
        List<string> GetValue(List<string> dataList, out List<string> finalList)
        {
            // value1 holds the running result inside the bracket and value2 the latest operand. j
            // counts tokens since the current "(", k is the list index, and indexvalue gathers the
            // indices of the bracket being reduced.
            decimal value1 = 0;
            decimal value2 = 0;
            decimal finalResult = 0;
            string operation = string.Empty;
            int j = 0;
            int k = 0;
            int bracketcount = 0;
            List<int> indexvalue = new List<int>();

            // The list is copied into an array so that the bracket's result can be written in
            // place of its ")".
            string[] array = new string[dataList.Count()];

            foreach (string s in dataList)
            {
                array[bracketcount] = s;
                bracketcount++;
            }

            bool flag = false;
            bracketcount = 0;

            foreach (string s in array)
            {
                // Every "(" met before the first ")" restarts the collection. The pair that gets
                // reduced is therefore the first closing bracket with its nearest opening one,
                // which is the innermost bracket.
                if (s == "(" && flag == false)
                {
                    value1 = 0;
                    value2 = 0;
                    operation = string.Empty;
                    indexvalue = new List<int>();

                    indexvalue.Add(k);
                    j = 0;

                }
                else if (s == ")")
                {
                    // Reaching ")" stops collection, and the bracket's result will replace this
                    // ")" slot.
                    flag = true;

                    indexvalue.Add(k);
                }
                else if (flag == false)
                {
                    indexvalue.Add(k);
                    if (s != "+" && s != "-" && s != "/" && s != "*")
                    {
                        if (j == 0)
                            value1 = Convert.ToDecimal(s);
                        else
                            value2 = Convert.ToDecimal(s);
                    }
                    else if (s == "+" || s == "-" || s == "/" || s == "*")
                    {
                        // When a bracket holds several operators, the pending one is applied as
                        // soon as the next operator arrives. There is no precedence, so "(1+2*3)"
                        // is worked as (1+2)*3 = 9.
                        if (j > 1)
                            value1 = ApplyOperation(value1, value2, operation);
                        operation = s;
                    }
                    j++;
                }
                k++;
                if (flag)
                {
                    #region Operation Cal
                    // A bracket holding a single number, such as "(5)", has no operation and
                    // yields that number.
                    if (!string.IsNullOrEmpty(operation))
                    {
                        switch (operation)
                        {
                            case "+":
                                finalResult = value1 + value2;
                                break;
                            case "-":
                                finalResult = value1 - value2;
                                break;
                            case "*":
                                finalResult = value1 * value2;
                                break;
                            case "/":
                                // A zero divisor leaves finalResult at 0.
                                if (value2 != 0)
                                    finalResult = value1 / value2;
                                break;
                        }
                    }
                    else
                    {
                        finalResult = value1;
                    }
                    #endregion
                    // At this point bracketcount equals the index of the ")".
                    array[bracketcount] = finalResult.ToString();
                    break;
                }
                bracketcount++;
            }

            dataList = array.ToList<string>();

            //Remove Ele in List
            int m = 0;
            // Indices are removed from the highest down so that lower ones stay valid, and the
            // highest is skipped because it now holds the result. For "(", "1", "+", "2", ")",
            // "*", "3", indices 0–4 are collected, slot 4 becomes "3" and 0–3 are removed, leaving
            // "3", "*", "3".
            indexvalue.Reverse();

            foreach (int val in indexvalue)
            {
                if (m != 0)
                    dataList.RemoveAt(val);

                m++;
            }

            //Get Value intil found the Bracket
            if (dataList.Contains("("))
            {
                GetValue(dataList, out finalList);
            }
            else
            {
                finalList = dataList;
            }

            return dataList;
        }

        /// <summary>
        /// Folds two operands into the running value inside a bracket. A zero divisor gives 0, and
        /// an empty or unknown operator returns value1 unchanged.
        /// </summary>
        private decimal ApplyOperation(decimal value1, decimal value2, string operation)
        {
            switch (operation)
            {
                case "+": return value1 + value2;
                case "-": return value1 - value2;
                case "*": return value1 * value2;
                case "/": return value2 != 0 ? value1 / value2 : 0;
            }
            return value1;
        }

        /// <summary>
        /// Get Normal Value other than Bracket Calculation
        /// </summary>
        /// <param name="dataList">List String Inputs</param>
        /// <param name="finalList">Based On Operations of Values Getting Output Values</param>
        /// <returns>List of String Values based Operation On Before List String Values</returns>
        List<string> GetNormalValue(List<string> dataList, out List<string> finalList)
        {
            // Each pass reduces only the first operand–operator–operand triple and then recurses,
            // so evaluation runs strictly left to right: "1", "+", "2", "*", "3" becomes "3", "*",
            // "3" and then "9".
            decimal value1 = 0;
            decimal value2 = 0;
            decimal finalResult = 0;
            string operation = string.Empty;
            int j = 0;
            int k = 0;
            int l = 0;
            List<int> indexvalue = new List<int>();

            string[] array = new string[dataList.Count()];

            foreach (string s in dataList)
            {
                array[l] = s;
                l++;
            }

            bool flag = false;
            l = 0;

            foreach (string s in array)
            {
                if (flag == false)
                {
                    indexvalue.Add(k);
                    if (s != "+" && s != "-" && s != "/" && s != "*")
                    {
                        // value1 starts at 0, so a leading operator works against zero: "-", "5"
                        // gives -5.
                        if (j == 0)
                            value1 = Convert.ToDecimal(s);
                        else
                        {
                            value2 = Convert.ToDecimal(s);
                            // The second operand ends the scan, and the result overwrites that
                            // operand's slot.
                            flag = true;
                        }
                    }
                    else if (s == "+" || s == "-" || s == "/" || s == "*")
                    {
                        operation = s;
                    }
                    j++;
                }
                k++;
                if (flag)
                {
                    #region Operation Cal
                    if (!string.IsNullOrEmpty(operation))
                    {
                        switch (operation)
                        {
                            case "+":
                                finalResult = value1 + value2;
                                break;
                            case "-":
                                finalResult = value1 - value2;
                                break;
                            case "*":
                                finalResult = value1 * value2;
                                break;
                            case "/":
                                if (value2 != 0)
                                    finalResult = value1 / value2;
                                // A zero divisor leaves finalResult at 0.
                                break;
                        }
                    }
                    #endregion
                    // l is the index of the second operand here.
                    array[l] = finalResult.ToString();
                    break;
                }
                l++;
            }

            dataList = array.ToList<string>();

            int m = 0;
            // As in GetValue, indices are removed from the highest down, skipping the highest,
            // which now holds the result.
            indexvalue.Reverse();
            foreach (int val in indexvalue)
            {
                if (m != 0)
                    dataList.RemoveAt(val);
                m++;
            }

            // Another pass runs only when this one reduced a pair, so a list that ends in an
            // operator stops here instead of recursing forever.
            if (flag && (dataList.Contains("*") || dataList.Contains("/") || dataList.Contains("+") || dataList.Contains("-")))
            {
                GetNormalValue(dataList, out finalList);
            }
            else
            {
                finalList = dataList;
            }
            return dataList;
        }

        /// <summary>
        /// Get Value of Property based on Path match the Value From Formula
        /// </summary>
        /// <param name="name">Formula String Value</param>
        /// <param name="headerobj">Header Data</param>
        /// <param name="footerobj">Footer Data</param>
        /// <returns>Property Value as String</returns>
        string GetPropertyValueOfFormula(string name, Object headerobj, Object footerobj, XElement xrowdata)
        {
            // The lookup tries the first object, then the second, then the row's XML attribute of
            // the same name. Each later source is used only when the earlier ones gave an empty
            // string. A literal such as "100" finds nothing anywhere and comes back empty, so
            // callers treat it as a number.
            string value = GetPropertyValue(headerobj, name);
            if (value != null && string.IsNullOrEmpty(value))
            {
                value = GetPropertyValue(footerobj, name);
            }

            if (value != null && string.IsNullOrEmpty(value))
            {
                if (xrowdata != null)
                {
                    decimal d;
                    // Numeric tokens are never looked up as attributes.
                    bool bResult = decimal.TryParse(name, out d);
                    if (!bResult)
                    {
                        // XName rejects text that is not a valid XML name, such as a name with a
                        // space. The exception message is shown in a message box and the value
                        // stays empty.
                        try
                        {
                            if (xrowdata.Attribute(name) != null)
                                value = xrowdata.Attribute(name).Value;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }

            decimal value1;
            bool value1result = decimal.TryParse(value, out value1);

            if (value1result)
            {
                // A zero from the first source is retried against the footer object. If the footer
                // lacks the property, the zero is kept.
                if (value1 == 0)
                {
                    string footerValue = GetPropertyValue(footerobj, name);
                    if (!string.IsNullOrEmpty(footerValue))
                        value = footerValue;
                }
            }

            // The text comes straight from GetPropertyValue, so decimals arrive with four places,
            // for example "12.5000".
            return value;
        }

        /// <summary>
        /// Cuts fmValue to the DecimalPlaces of the column called name under xcoldata's Columns
        /// element. Extra digits are dropped, not rounded, so "12.3456" with "2" becomes "12.34".
        /// </summary>
        string GetDecimalPlacesOfValuesBasedColumnProperties(string name, string fmValue, XElement xcoldata)
        {
            string value = string.Empty;

            value = fmValue;

            XElement xcolumns = xcoldata.Element("Columns");
            foreach (XElement coldata in xcolumns.Elements())
            {
                if (coldata.Attribute("Name") != null)
                {
                    if (coldata.Attribute("Name").Value == name)
                    {
                        if (coldata.Attribute("DecimalPlaces") != null)
                        {
                            // A value without a '.' is returned unchanged.
                            int position = value.IndexOf('.');

                            if (position >= 0)
                            {
                                int decimalvalue = position;
                                // With "0" the point itself is kept, so "12.3456" becomes "12.",
                                // which still parses as 12. Any DecimalPlaces outside 0–4 cuts at
                                // the point and gives "12".
                                if (coldata.Attribute("DecimalPlaces").Value == "0")
                                    decimalvalue += 1;
                                else if (coldata.Attribute("DecimalPlaces").Value == "1")
                                    decimalvalue += 2;
                                else if (coldata.Attribute("DecimalPlaces").Value == "2")
                                    decimalvalue += 3;
                                else if (coldata.Attribute("DecimalPlaces").Value == "3")
                                    decimalvalue += 4;
                                else if (coldata.Attribute("DecimalPlaces").Value == "4")
                                    decimalvalue += 5;

                                // A value that already has fewer digits, such as "12.3" with "4",
                                // is left alone.
                                if (value.Length >= decimalvalue)
                                    value = value.Remove(decimalvalue);
                            }
                            // The first matching column that has DecimalPlaces ends the search. A
                            // same-named column without it is passed over.
                            break;
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Scans the Title one character at a time inside an extra pair of brackets and builds the
        /// token list that GetFormulaValue expects. It returns false on a structural error or on a
        /// name that cannot be resolved. In that case strList holds only the tokens gathered so
        /// far.
        /// </summary>
        protected bool CheckGivenFormulaIsValidOrNot(string title, Object headerobj, Object footerobj, XElement xrowdata, out List<string> strList)
        {
            string str = "(" + title + ")";
            strList = new List<string>();

            // cValue holds one entry for each "(" that is still open.
            List<int> cValue = new List<int>();
            // s1 is the previous character, used to reject bad neighbours.
            string s1 = string.Empty;
            string operations = string.Empty;
            // columnstr gathers the characters of the current name or number until a bracket or
            // operator ends it.
            string columnstr = string.Empty;

            bool bValid = false;

            foreach (var s in str.ToArray())
            {
                if (s == '(')
                {
                    // A "(" straight after ")" fails, as in "(a)(b)".
                    if (s1 == ")")
                    {
                        return false;
                    }
                    cValue.Add(1);
                    s1 = s.ToString();
                    if (!string.IsNullOrEmpty(columnstr))
                    {
                        string value = GetPropertyValue(headerobj, columnstr);
                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            value = GetPropertyValue(footerobj, columnstr);
                        }

                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            if (xrowdata != null)
                            {
                                decimal d;
                                bool bResult = decimal.TryParse(columnstr, out d);
                                if (!bResult)
                                {
                                    try
                                    {
                                        if (xrowdata.Attribute(columnstr) != null)
                                            value = xrowdata.Attribute(columnstr).Value;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }

                        decimal dValue;
                        bool bResult1 = decimal.TryParse(columnstr, out dValue);

                        if (bResult1)
                        {
                            strList.Add(columnstr);
                        }
                        else if (string.IsNullOrEmpty(value))
                        {
                            strList.Add(columnstr);
                        }
                        else
                        {
                            return false;
                        }
                        strList.Add(s.ToString());
                        columnstr = string.Empty;
                    }
                    else
                        strList.Add(s.ToString());
                }
                else if (s == ')')
                {
                    // A ")" straight after "(" or an operator fails, so "()" and "(a+)" are
                    // rejected. An empty Title also fails, because it becomes "()".
                    if (s1 == "(" || s1 == "+" || s1 == "-" || s1 == "*" || s1 == "/")
                    {
                        return false;
                    }
                    s1 = s.ToString();

                    // A ")" with no open bracket left fails. For example "a)" becomes "(a))", and
                    // its last ")" has nothing to close.
                    if (cValue.Count > 0)
                    {
                        cValue.Remove(1);
                    }
                    else
                    {
                        return false;
                    }

                    if (!string.IsNullOrEmpty(columnstr))
                    {
                        string value = GetPropertyValue(headerobj, columnstr);
                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            value = GetPropertyValue(footerobj, columnstr);
                        }

                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            if (xrowdata != null)
                            {
                                decimal d;
                                bool bResult = decimal.TryParse(columnstr, out d);
                                if (!bResult)
                                {
                                    try
                                    {
                                        if (xrowdata.Attribute(columnstr) != null)
                                            value = xrowdata.Attribute(columnstr).Value;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }

                        // Before ")" or an operator, a name passes if it is a number or resolves
                        // to non-empty text on the header, footer or row. A decimal property
                        // always passes, even at zero, because it prints as "0.0000"; a null or
                        // empty string property fails.
                        decimal dValue;
                        bool bResult1 = decimal.TryParse(columnstr, out dValue);

                        if (bResult1)
                        {
                            strList.Add(columnstr);
                        }
                        else if (!string.IsNullOrEmpty(value))
                        {
                            strList.Add(columnstr);
                        }
                        else
                        {
                            return false;
                        }
                        strList.Add(s.ToString());
                        columnstr = string.Empty;
                    }
                    else
                        strList.Add(s.ToString());
                }
                else if (s == '+' || s == '*' || s == '-' || s == '/')
                {
                    // An operator straight after "(" or another operator fails. A formula
                    // therefore cannot start with a sign: "-5" becomes "(-5)" and is rejected, and
                    // "a*-b" fails too.
                    if (s1 == "(" || s1 == "+" || s1 == "-" || s1 == "*" || s1 == "/")
                    {
                        return false;
                    }
                    operations = s.ToString();

                    s1 = s.ToString();

                    if (!string.IsNullOrEmpty(columnstr))
                    {
                        string value = GetPropertyValue(headerobj, columnstr);
                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            value = GetPropertyValue(footerobj, columnstr);
                        }

                        if (value != null && string.IsNullOrEmpty(value))
                        {
                            if (xrowdata != null)
                            {
                                decimal d;
                                bool bResult = decimal.TryParse(columnstr, out d);
                                if (!bResult)
                                {
                                    try
                                    {
                                        if (xrowdata.Attribute(columnstr) != null)
                                            value = xrowdata.Attribute(columnstr).Value;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }

                        decimal dValue;
                        bool bResult1 = decimal.TryParse(columnstr, out dValue);

                        if (bResult1)
                        {
                            strList.Add(columnstr);
                        }
                        else if (!string.IsNullOrEmpty(value))
                        {
                            strList.Add(columnstr);
                        }
                        else
                        {
                            return false;
                        }

                        strList.Add(operations);
                        columnstr = string.Empty;
                    }
                    else
                    {
                        strList.Add(operations);
                    }
                }
                else if (s != '(' && s != ')' && s != '+')
                {
                    // Any other character, spaces included, joins the current name. So "Qty *
                    // Rate" produces the name "Qty ", which matches no property. A name right
                    // after ")" fails, as in "(a)b".
                    if (s1 == ")")
                    {
                        return false;
                    }
                    columnstr = columnstr + s.ToString();

                    s1 = s.ToString();
                }
                // bValid turns true after the first character, so the result is true unless some
                // rule returned false earlier.
                bValid = true;
            }
            return bValid;
        }

        /// <summary>
        /// Works like the three-argument lookup but ignores DoNotPrintIfNoValue, so decimals always
        /// come back with four places. A CommonMstData property named productalias, in any letter
        /// case, returns its VoucherSeriesText instead of its Name. Formulas, function columns and
        /// the amount-in-words check use this overload.
        /// </summary>
        public string GetPropertyValue(Object obj, string pname)
        {
            PropertyInfo prObj = obj.GetType().GetProperty(pname);
            if (prObj != null)
            {
                var type = prObj.PropertyType;
                if (type.Name == "CommonMstData")
                {
                    CommonMstData mst = (CommonMstData)prObj.GetValue(obj, null);
                    if (mst != null)
                    {
                        if (pname.ToLower().Equals("productalias"))
                            return mst.VoucherSeriesText;
                        else
                            return mst.Name;
                    }
                }
                else if (type.Name == "PartyMstData")
                {
                    PartyMstData mst = (PartyMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "ItemMstData")
                {
                    ItemMstData mst = (ItemMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "SizeSetSizesData")
                {
                    SizeSetSizesData mst = (SizeSetSizesData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "HotelRoomTypesMstData")
                {
                    HotelRoomTypesMstData mst = (HotelRoomTypesMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "VehicleMstData")
                {
                    VehicleMstData mst = (VehicleMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "BarcodePolicyMstData")
                {
                    BarcodePolicyMstData mst = (BarcodePolicyMstData)prObj.GetValue(obj, null);
                    if (mst != null) return mst.BaseData.Name;
                }
                else if (type.Name == "Decimal")
                {
                    decimal d;
                    bool bResult = decimal.TryParse(prObj.GetValue(obj, null).ToString(), out d);
                    if (bResult)
                    {
                        return d.ToString("0.0000");
                    }
                }
                else if (type.Name == "MstType")
                {
                    MstType mst = (MstType)prObj.GetValue(obj, null);
                    if (mst != null) return mst.Name; 
                }
                return Convert.ToString(prObj.GetValue(obj, null));
            }
            else
                return string.Empty;
        }

        /// <summary>
        ///Get Function Column Values
        /// </summary>
        /// <param name="xdata">XML Element</param>
        /// <param name="headerobj">Header Data</param>
        /// <param name="footerobj">Footer Data</param>
        /// <returns>Formula's Result Value</returns>
        string GetFunctionColumnValue(XElement xdata, Object headerobj, IEnumerable<Object> bodyobj, Object footerobj)
        {
            string amount = string.Empty;
            string printableValue = string.Empty;
            string tagMemberValue = string.Empty;
            string tagMember = string.Empty;
            string conditionStr = string.Empty;
            string conditionValue = string.Empty;

            // Every child element must carry all five attributes, and only the last child's values
            // are used.
            foreach (XElement mdata in xdata.Elements())
            {
                tagMemberValue = mdata.Attribute("Data").Value;
                tagMember = mdata.Attribute("Member").Value;
                conditionStr = mdata.Attribute("Condition").Value;
                conditionValue = mdata.Attribute("ConditionValue").Value;
                printableValue = mdata.Attribute("PrintableValue").Value;
            }

            string PrintlebleValue = string.Empty;

            // "Body" selects the body group named "Body1". Any value other than Header or Footer
            // is used directly as a group name.
            if (tagMemberValue.Equals("Body"))
            {
                PrintlebleValue = "Body1";
            }
            else
            {
                PrintlebleValue = tagMemberValue;
            }

            string bodyMemberDataType = string.Empty;
            string vDataType = string.Empty;
            IEnumerable<object> selectBodyMember = null;

            if (!tagMemberValue.Equals("Header") && !tagMemberValue.Equals("Footer"))
            {
                // Both the filter member and the summed member must exist on the first row of the
                // group. The second call's list is the one that gets filtered, and its data type
                // decides whether a sum is possible.
                bool bMember = GetBodyMemberValidation(bodyobj, tagMember, out bodyMemberDataType, PrintlebleValue, out selectBodyMember);
                bool bPrintable = GetBodyMemberValidation(bodyobj, printableValue, out vDataType, PrintlebleValue, out selectBodyMember);

                if (bMember && bPrintable)
                {
                    List<object> lstReqData = new List<object>();

                    if (selectBodyMember != null)
                    {
                        if (conditionStr.Equals("Contains"))
                        {
                            // Contains ignores case, so ConditionValue "tax" matches "Service
                            // Tax".
                            lstReqData = selectBodyMember.Where(x => (x.GetType().GetProperty(tagMember).GetValue(x, null).ToString().ToLower().Contains(conditionValue.ToLower()))).ToList();
                        }
                        else if (conditionStr.Equals("Equals"))
                        {
                            decimal d = 0;
                            bool bResult = decimal.TryParse(conditionValue, out d);
                            if (bResult)
                            {
                                // A numeric ConditionValue matches only members whose boxed value
                                // is a decimal of equal value. So 5 matches 5.00m but not an int
                                // 5.
                                lstReqData = selectBodyMember.Where(x => x.GetType().GetProperty(tagMember).GetValue(x, null).Equals(Convert.ToDecimal(conditionValue))).ToList();
                            }
                            else
                            {
                                // Otherwise the comparison is case-sensitive, and only string
                                // members can match.
                                lstReqData = selectBodyMember.Where(x => (x.GetType().GetProperty(tagMember).GetValue(x, null).Equals(conditionValue))).ToList();
                            }
                        }
                        else if (conditionStr.Equals("Not Equals"))
                        {
                            // A numeric ConditionValue is compared as a decimal, other text as a
                            // string. Against a non-decimal member a numeric value matches every row.
                            decimal d = 0;
                            object conditionObj = decimal.TryParse(conditionValue, out d) ? (object)d : conditionValue;
                            lstReqData = selectBodyMember.Where(x => !(x.GetType().GetProperty(tagMember).GetValue(x, null).Equals(conditionObj))).ToList();
                        }
                        else if (conditionStr.Equals("Doesn't Contains"))
                        {
                            // Doesn't Contains ignores case and keeps the rows that Contains would
                            // drop.
                            lstReqData = selectBodyMember.Where(x => !(x.GetType().GetProperty(tagMember).GetValue(x, null).ToString().ToLower().Contains(conditionValue.ToLower()))).ToList();
                        }
                    }

                    // An unrecognised Condition leaves the list empty. A sum is made only for
                    // Decimal or Int32 members, so a nullable member, which reports "Nullable`1",
                    // is not summed. For example, two matching rows holding 10.50 and 4.25 give
                    // "14.75".
                    if (lstReqData.Count > 0)
                    {
                        if (vDataType.Equals("Decimal") || vDataType.Equals("Int32"))
                        {
                            amount = lstReqData.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(printableValue).GetValue(x, null))).ToString();
                        }
                    }
                }
            }
            else if (tagMemberValue.Equals("Header") || tagMemberValue.Equals("Footer"))
            {
                string PropertyValue = string.Empty;
                if (tagMemberValue.Equals("Header"))
                {
                    // Header and footer members go through the two-argument lookup, so decimals
                    // are compared as four-place text: ConditionValue "5" does not equal "5.0000".
                    PropertyValue = GetPropertyValue(headerobj, tagMember);
                }
                else if (tagMemberValue.Equals("Footer"))
                {
                    PropertyValue = GetPropertyValue(footerobj, tagMember);
                }

                if (!string.IsNullOrEmpty(PropertyValue))
                {
                    if (conditionStr.Equals("Contains"))
                    {
                        // The direction is reversed here: the condition text must contain the
                        // property text. So ConditionValue "Cash,Card" matches a property value of
                        // "Card", and case counts.
                        if (conditionValue.Contains(PropertyValue))
                        {
                            // The printable value is read from the same object the condition was
                            // tested on.
                            amount = GetPropertyValue(tagMemberValue.Equals("Footer") ? footerobj : headerobj, printableValue);
                        }
                    }
                    else if (conditionStr.Equals("Equals"))
                    {
                        if (conditionValue.Equals(PropertyValue))
                        {
                            amount = GetPropertyValue(tagMemberValue.Equals("Footer") ? footerobj : headerobj, printableValue);
                        }
                    }
                    else if (conditionStr.Equals("Not Equals"))
                    {
                        if (!conditionValue.Equals(PropertyValue))
                        {
                            amount = GetPropertyValue(tagMemberValue.Equals("Footer") ? footerobj : headerobj, printableValue);
                        }
                    }
                    else if (conditionStr.Equals("Doesn't Contains"))
                    {
                        if (!conditionValue.Contains(PropertyValue))
                        {
                            amount = GetPropertyValue(tagMemberValue.Equals("Footer") ? footerobj : headerobj, printableValue);
                        }
                    }
                }
            }
            // The result is empty when nothing matched, when the source property was empty, or
            // when the body group failed validation.
            return amount;
        }

        /// <summary>
        /// Finds the PrintingDataObjects group in bodyobj whose Name equals bodyName and checks
        /// that its first object has a public property named member. On success dataType gets the
        /// property type's short name, such as "Decimal" or "Int32". bodyobjList is set as soon as
        /// the name matches, even when false is returned.
        /// </summary>
        bool GetBodyMemberValidation(IEnumerable<Object> bodyobj, string member, out string dataType, string bodyName, out IEnumerable<object> bodyobjList)
        {
            bodyobjList = null;
            dataType = string.Empty;
            if (bodyobj != null)
            {
                int i = 0;
                foreach (Object mEle in bodyobj)
                {
                    PrintingDataObjects ele = mEle as PrintingDataObjects;
                    if (ele != null)
                    {
                        if (ele.Name.Equals(bodyName))
                        {
                            bodyobjList = ele.ObjList;
                            foreach (Object obj in ele.ObjList)
                            {
                                i++;
                                // Only the first object is inspected. Reaching a second object
                                // means the first lacked the member, so the method returns false.
                                // The counter is not reset between groups.
                                if (i == 1)
                                {
                                    PropertyInfo[] pInfo = obj.GetType().GetProperties();
                                    List<PropertyInfo> PropertyList = pInfo.Where(x => x.Name.Equals(member)).ToList();

                                    if (PropertyList != null && PropertyList.Count > 0)
                                    {
                                        dataType = PropertyList[0].PropertyType.Name;
                                        return true;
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

            // The method also returns false when bodyobj is null, when no group has the name, or
            // when the group's list is empty.
            return false;
        }

    }
}
