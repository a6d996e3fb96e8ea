using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Vertical wrap panel that does not take keyboard focus itself.
    /// </summary>
    public class VerticalWrapPanel : WrapPanel
    {
        public VerticalWrapPanel()
        {
            this.Orientation = Orientation.Vertical;
            this.Focusable = false;
        }

        /// <summary>Set by the vehicle sales invoice's header panel; the panel lays out as a wrap panel.</summary>
        public bool FillHorizontally { get; set; }
    }
}
