/*
 * Small filter button, 25 by 24, that takes ButtonStyle from the resource library's button
 * dictionary, cannot take focus and sits at the left.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportFilterButton : Button     
    {
 
        public ReportFilterButton() 
        { 
            ResourceDictionary MyStyle = new ResourceDictionary();
            MyStyle.Source =
            new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/ButtonStyle.xaml", UriKind.RelativeOrAbsolute);
            
            // The key here is ButtonStyle, not the ReportButtonStyle used by ReportDataGridButton.
            this.Style = (Style)MyStyle["ButtonStyle"];

            Height = 24;
            Width = 25;
            Focusable = false;
            HorizontalAlignment = HorizontalAlignment.Left;
        }
    }
}
