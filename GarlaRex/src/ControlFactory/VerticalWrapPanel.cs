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

        /// <summary>
        /// Whether the panel stretches over the width its parent gives it (else it keeps to the
        /// left, as wide as its columns).
        /// </summary>
        public bool FillHorizontally
        {
            get { return HorizontalAlignment == System.Windows.HorizontalAlignment.Stretch; }
            set { HorizontalAlignment = value ? System.Windows.HorizontalAlignment.Stretch : System.Windows.HorizontalAlignment.Left; }
        }
    }
}
