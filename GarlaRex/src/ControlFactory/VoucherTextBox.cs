/*
 * Creates a disabled, styled text box that shows the last voucher number. Its position comes from
 * a margin chosen by the session screen size.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class VoucherTextBox : TextBox
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
        public VoucherTextBox()
        {
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["VoucherTextBoxStyle"];
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.Height = 18;
            this.FontSize = 12;
            this.MinWidth = 75;
            string fnt = LoginUserSession._appFontType;
            // Disabled so the number is shown but cannot be edited.
            this.IsEnabled = false;
            this.ToolTip = "Last Voucher No";
            if (!string.IsNullOrEmpty(fnt))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fnt);
            }
            string sizee = LoginUserSession._appScreenSize;
            // The top margin of -23 moves the box up by 23 units. The left offset is 658 for
            // Small, 728 for Large, and 672 for Medium or any other value, including null.
            if (sizee == "Small")
            {
                this.Margin = new Thickness(658, -23, 0, 1);
            }
            else if (sizee == "Large")
                this.Margin = new Thickness(728, -23, 0, 0);
            else if (sizee == "Medium")
                this.Margin = new Thickness(672, -23, 0, 1);
            else
                this.Margin = new Thickness(672, -23, 0, 1);
        }
    }
}
