/*
 * Button that takes ReportButtonStyle from the resource library's button dictionary and cannot
 * take keyboard focus.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridButton : Button
    {
        /// <summary>
        /// Each button loads its own copy of the dictionary when it is built.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        public ReportDataGridButton()
        {
            MyStyle.Source =
            new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/ButtonStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["ReportButtonStyle"];
            Focusable = false;
        }
    }
}
