/*
 * A context menu that gets a solid cornsilk background each time one is constructed.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using GarlaRex.Helpers;

namespace GarlaRex.ControlFactory
{
    public class CustomContextMenu : ContextMenu
    {
        public CustomContextMenu()
        {
            Background = new SolidColorBrush(Colors.Cornsilk);
        }
    }
}
