/*
 * A non-focusable scroll viewer that takes ScrollViewerStyle from the shared CustomStyle.xaml
 * dictionary, which each instance loads into its own field.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomScrollViewer : ScrollViewer
    {
        ResourceDictionary MyStyle = new ResourceDictionary();

        public CustomScrollViewer()
        {
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["ScrollViewerStyle"];
            this.Focusable = false;
        }
    }
}
