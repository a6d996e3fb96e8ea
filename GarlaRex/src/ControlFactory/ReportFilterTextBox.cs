/*
 * Filter text box with the same ReportTextBoxStyle as the advanced filter box but a plain bottom
 * margin, left alignment and a minimum width of 55.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportFilterTextBox : TextBox
    {
        public ReportFilterTextBox()
        {
            ResourceDictionary myResourceDictionary = new ResourceDictionary();
            myResourceDictionary.Source =
            new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)myResourceDictionary["ReportTextBoxStyle"];
            Margin = new Thickness(0, 0, 0, 10);
            Padding = new Thickness(5, 1, 0, 0);
            HorizontalAlignment = HorizontalAlignment.Left;
            Height = 21;
            FontSize = 13;
            // MinWidth keeps the left-aligned box from shrinking below 55 when its text is short
            // or empty.
            MinWidth = 55;

        }
    }
}
