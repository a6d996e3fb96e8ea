using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using IxneTor;

namespace ValdaVio
{
    /// <summary>
    /// The print worker with sub-totals: IxneTor.PrintWorker's value filling (header and footer
    /// fields, property values, formulas), plus formulas of body columns, the body and sub-total
    /// fonts, and UpdatePrintXML, which fills and prints a design through PrintWorkerNewForSyraTo.
    /// </summary>
    public class PrintWorkerNew : PrintWorker
    {
        /// <summary>
        /// Footer items are filled as header items are: each field takes its value from the
        /// footer object when it is marked IsFooterTitle, else from the header object.
        /// </summary>
        public void GetFooterPrintDesignValues(XElement sourceXEle, object headerobj, IEnumerable<object> bodyobj, object footerobj)
        {
            GetHeaderPrintDesignValues(sourceXEle, headerobj, bodyobj, footerobj);
        }

        /// <summary>
        /// The value of a formula column of a body row: the formula's names are looked up in the
        /// row's object, then in the row as filled so far, and cut to the columns' decimal places.
        /// An invalid formula gives an empty value.
        /// </summary>
        public string GetFormulaColumnValueForBody(string formula, object item, XElement rowXEle, XElement bodyXEle)
        {
            List<string> tokens;
            if (CheckGivenFormulaIsValidOrNot(formula, item, item, rowXEle, out tokens))
            {
                return GetFormulaValue(tokens, item, item, bodyXEle, rowXEle);
            }
            return string.Empty;
        }

        /// <summary>
        /// A sub-total row's cell takes the font set under the body's SubTotals element.
        /// </summary>
        public void GetSubTotalsFontStyles(XElement bodyXEle, Label lbl)
        {
            XElement subTotals = bodyXEle.Element("SubTotals");
            if (subTotals != null)
            {
                SetFont(lbl, subTotals.Attribute("SubTotalsFontSize"), subTotals.Attribute("SubTotalsFontType"), subTotals.Attribute("SubTotalsFontStyle"));
            }
        }

        /// <summary>
        /// A body row's cell takes the column's own row font where it has one, else the body's
        /// font.
        /// </summary>
        public void GetFontStylesOfBody(XElement bodyXEle, XElement columnXEle, Label lbl)
        {
            SetFont(lbl, bodyXEle.Attribute("FontSize"), bodyXEle.Attribute("FontType"), bodyXEle.Attribute("FontStyle"));
            if (columnXEle != null)
            {
                SetFont(lbl, columnXEle.Attribute("ColumnRowsFontSize"), columnXEle.Attribute("ColumnRowsFontType"), columnXEle.Attribute("ColumnRowsFontStyle"));
            }
        }

        /// <summary>
        /// Fills the design with the header, body and footer objects and prints it, noOfCopies
        /// times, on defaultPrinter (an empty name is the default printer).
        /// </summary>
        public XElement UpdatePrintXML(object headerobj, IEnumerable<object> bodyobj, object footerobj, XElement designXEle, int noOfCopies, string defaultPrinter)
        {
            return new PrintWorkerNewForSyraTo().UpdatePrintXML(headerobj, bodyobj, footerobj, designXEle, noOfCopies, defaultPrinter, null, 0, 0);
        }

        public XElement UpdatePrintXML(object headerobj, IEnumerable<object> bodyobj, object footerobj, XElement designXEle)
        {
            return UpdatePrintXML(headerobj, bodyobj, footerobj, designXEle, 1, string.Empty);
        }

        /// <summary>
        /// Empty or unset attributes leave that part of the font as it is.
        /// </summary>
        private static void SetFont(Label lbl, XAttribute size, XAttribute type, XAttribute style)
        {
            double fontSize;
            if (size != null && double.TryParse(size.Value, out fontSize) && fontSize > 0)
                lbl.FontSize = fontSize;
            if (type != null && !string.IsNullOrWhiteSpace(type.Value))
                lbl.FontFamily = new FontFamily(type.Value);
            if (style != null && !string.IsNullOrWhiteSpace(style.Value))
                lbl.FontWeight = style.Value == "Bold" ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
