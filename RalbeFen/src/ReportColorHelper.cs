/*
 * Maps a field's value to a brush using color rules held in XML. AssignColumnColors selects the
 * child whose Binding attribute equals the field name, AssignColors walks that element's rule
 * children in document order and returns the first match, and SetColorBrush turns the rule's Color
 * text into a brush. Any path without a match yields a transparent brush.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using System.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using FensaLia;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
namespace RalbeFen
{
    public class ReportColorHelper
    {
        public ReportColorHelper()
        { }

        public Brush AssignColumnColors(string fieldName, string fieldValue, XElement ColumnsColorXele)
        {
            // Several elements may share a Binding, but only the first in document order is used
            // below.
            List<XElement> ColorBindingCollection = ColumnsColorXele.Elements().Where(x => x.Attribute("Binding") != null && x.Attribute("Binding").Value.Equals(fieldName)).ToList();
            if (ColorBindingCollection != null && ColorBindingCollection.Count > 0)
            {
                // If the first bound element has no children, the result is transparent even when
                // a later element with the same Binding has rules.
                if (ColorBindingCollection[0].HasElements)
                {
                    return AssignColors(fieldValue, ColorBindingCollection[0], "ColumnColor");
                }
            }
            return SetColorBrush("Transparent");
        }

        public Brush AssignColors(string fieldValue, XElement ColumnsColorXele, string color)
        {
            // The first matching rule wins. Rules lacking Operator, Value1 or Color are skipped.
            foreach (XElement element in ColumnsColorXele.Elements(color))
            {
                if (element.Attribute("Operator") != null && element.Attribute("Value1") != null && element.Attribute("Color") != null)
                {
                    if (element.Attribute("Operator").Value == "==")
                    {
                        decimal decValue;
                        decValue = 0.0M;
                        if (decimal.TryParse(fieldValue, out decValue))
                        {
                            // G29 drops trailing zeros, so "5.50" formats as "5.5" and matches a
                            // Value1 of "5.5" but not "5.50".
                            string decValueString = decValue.ToString("G29");
                            if (element.Attribute("Value1").Value == decValueString)
                            {
                                return SetColorBrush(element.Attribute("Color").Value);
                            }
                        }
                        else
                        {
                            // For non-numeric values the comparison ignores case, so "Open"
                            // matches "open".
                            if (element.Attribute("Value1").Value.ToLower() == fieldValue.ToLower())
                            {
                                return SetColorBrush(element.Attribute("Color").Value);
                            }
                        }
                    }
                    else if (element.Attribute("Operator").Value == "Is Between")
                    {
                        if (element.Attribute("Value2") != null)
                        {
                            decimal decValue = 0.0M;
                            decimal decValue2 = 0.0M;
                            if (decimal.TryParse(element.Attribute("Value1").Value, out decValue) && decimal.TryParse(element.Attribute("Value2").Value, out decValue2))
                            {
                                decimal fieldDecValue = 0.0M;
                                // A failed parse leaves fieldDecValue at 0, so text values fall
                                // into any range that covers 0.
                                decimal.TryParse(fieldValue, out fieldDecValue);
                                // The range is half-open: with Value1 10 and Value2 20, a value of
                                // 10 matches but 20 does not.
                                if (decValue <= fieldDecValue && fieldDecValue < decValue2)
                                {
                                    return SetColorBrush(element.Attribute("Color").Value);
                                }
                            }
                        }
                    }
                }

            }
            return SetColorBrush("Transparent");
        }

        public Brush SetColorBrush(string str)
        {
            // Color names or hex text such as "#FF00FF00" are parsed here, and text the converter
            // rejects raises an exception that is not caught.
            return (SolidColorBrush)new BrushConverter().ConvertFromString(str);
        }

    }
}
