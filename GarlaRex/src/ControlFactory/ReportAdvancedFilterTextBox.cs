/*
 * Text box for report advanced filters that takes ReportTextBoxStyle from the resource library's
 * text box dictionary, then sets its own margin, padding, height and font size.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportAdvancedFilterTextBox : TextBox
    {
        public ReportAdvancedFilterTextBox()
        {
            ResourceDictionary myResourceDictionary = new ResourceDictionary();
            myResourceDictionary.Source =
            new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)myResourceDictionary["ReportTextBoxStyle"];
            // The negative top margin of 33 pulls the box up over whatever sits above it in the
            // layout.
            Margin = new Thickness(25, -33, 20, 10);
            Padding = new Thickness(5, 1, 0, 0);
            Height = 21;
            FontSize = 13;
        }
    }
}
