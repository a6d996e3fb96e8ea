using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace ValdaVio
{
    /// <summary>
    /// A label printed on a page. Built from a design element, it shows one attribute of it (the
    /// value or the caption) at the element's Left/Top, in its size, font and alignment; built
    /// from four widths, it is an empty cell with those black border lines (left, top, right,
    /// bottom), as the body grid draws its rows.
    /// </summary>
    public class MyPrintableLabel : Label
    {
        public MyPrintableLabel(double left, double top, double right, double bottom)
        {
            this.Padding = new Thickness(0);
            this.BorderBrush = Brushes.Black;
            this.BorderThickness = new Thickness(left, top, right, bottom);
        }

        public MyPrintableLabel(XElement xele, string contentAttribute)
            : this(0, 0, 0, 0)
        {
            XAttribute content = xele.Attribute(contentAttribute);
            this.Content = content != null ? content.Value : string.Empty;
            double value;
            if (TryGet(xele, "Left", out value)) Canvas.SetLeft(this, value);
            if (TryGet(xele, "Top", out value)) Canvas.SetTop(this, value);
            if (TryGet(xele, "Width", out value) && value > 0) this.Width = value;
            if (TryGet(xele, "Height", out value) && value > 0) this.Height = value;
            if (TryGet(xele, "FontSize", out value) && value > 0) this.FontSize = value;
            if (xele.Attribute("FontType") != null && !string.IsNullOrEmpty(xele.Attribute("FontType").Value))
                this.FontFamily = new FontFamily(xele.Attribute("FontType").Value);
            if (xele.Attribute("FontStyle") != null && xele.Attribute("FontStyle").Value == "Bold")
                this.FontWeight = FontWeights.Bold;
            if (xele.Attribute("Alignment") != null)
            {
                switch (xele.Attribute("Alignment").Value)
                {
                    case "Right": this.HorizontalContentAlignment = HorizontalAlignment.Right; break;
                    case "Center": this.HorizontalContentAlignment = HorizontalAlignment.Center; break;
                    default: this.HorizontalContentAlignment = HorizontalAlignment.Left; break;
                }
            }
        }

        private static bool TryGet(XElement xele, string name, out double value)
        {
            value = 0;
            XAttribute att = xele.Attribute(name);
            return att != null && double.TryParse(att.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
