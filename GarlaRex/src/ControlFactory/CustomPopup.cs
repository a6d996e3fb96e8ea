/*
 * A small non-focusable popup, 100 by 125, that closes itself as soon as the mouse leaves it or it
 * loses keyboard focus.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class CustomPopup : Popup
    {
        public CustomPopup()
        {
            this.Width = 100;
            this.Height = 125;
            this.Focusable = false;

            this.MouseLeave += new MouseEventHandler(CustomPopup_MouseLeave);
            this.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(CustomPopup_LostKeyboardFocus);
        }

        void CustomPopup_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.IsOpen = false;
        }

        void CustomPopup_MouseLeave(object sender, MouseEventArgs e)
        {
            this.IsOpen = false;
        }
    }
}
