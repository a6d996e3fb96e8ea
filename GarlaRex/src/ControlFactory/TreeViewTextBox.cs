/*
 * Creates a text box with the shared tree-view text box style and a fixed height of 25.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class TreeViewTextBox : TextBox
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
        public TreeViewTextBox()
        {
            // Source must be set before the style lookup on the next line.
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TreeViewTextBoxStyle"];
            this.Height = 25;
        }
    }
}
