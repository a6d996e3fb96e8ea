/*
 * A horizontal-flow wrap panel that cannot take keyboard focus itself.
 */
using System.Windows.Controls;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class HorizontalWrapPanel : WrapPanel
    {
        public HorizontalWrapPanel()
        {
            Orientation = Orientation.Horizontal;
            Focusable = false;
        }
    }
}
