/*
 * Provides a stack panel that lays out its children from top to bottom.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class VerticalStackPanel : StackPanel
    {
        public VerticalStackPanel()
        {
            this.Orientation = Orientation.Vertical;
        }
    }
}
