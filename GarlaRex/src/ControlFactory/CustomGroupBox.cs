/*
 * A group box styled from the resource library's GroupBoxStyle and kept out of keyboard focus.
 * Each instance loads its own copy of the dictionary into MyStyle.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class CustomGroupBox : GroupBox
    {
        private ResourceDictionary MyStyle = new ResourceDictionary();

        public CustomGroupBox()
        {
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/GroupBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)MyStyle["GroupBoxStyle"];
            Focusable = false;
        }
    }
}
