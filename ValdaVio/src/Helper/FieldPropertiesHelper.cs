using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace ValdaVio.Helper
{
    /// <summary>
    /// Applies a printed field's own settings from its design element to its label: a numeric
    /// value gets the DecimalPlaces ("0" to "4"), then Prefix and Suffix are put around the text,
    /// and WordWrap 1 wraps it within the label's width.
    /// </summary>
    public class FieldPropertiesHelper
    {
        public void SetAdditionalPropertiesOfPrintableLabel(MyPrintableLabel label, XElement xele)
        {
            string content = label.Content == null ? string.Empty : label.Content.ToString();
            string decimalPlaces = Attribute(xele, "DecimalPlaces");
            decimal number;
            int places;
            if (int.TryParse(decimalPlaces, out places) && places >= 0 && places <= 4
                && decimal.TryParse(content, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
            {
                content = number.ToString("F" + places, CultureInfo.CurrentCulture);
            }
            if (content.Length > 0)
            {
                content = Attribute(xele, "Prefix") + content + Attribute(xele, "Suffix");
            }
            if (Attribute(xele, "WordWrap") == "1")
            {
                label.Content = new TextBlock { Text = content, TextWrapping = TextWrapping.Wrap };
            }
            else
            {
                label.Content = content;
            }
        }

        private static string Attribute(XElement xele, string name)
        {
            XAttribute att = xele.Attribute(name);
            return att == null ? string.Empty : att.Value;
        }
    }
}
