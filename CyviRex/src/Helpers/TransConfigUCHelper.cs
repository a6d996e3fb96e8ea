/*
 * Chooses a control for a transaction id: 9211 and 9213 both get a new LuggageBookingUC built with
 * true, and every other id gets an empty UserControl.
 */
using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace CyviRex.Helpers
{
    public class TransConfigUCHelper
    {
        public UserControl GetSelectedTransIdUserControlName(int selectedTransId)
        {
            UserControl userControl = new UserControl();
            switch (selectedTransId)
            {
                case 9211:
                    return new AlneVel.Luggage.LuggageBookingUC(true);
                case 9213:
                    return new AlneVel.Luggage.LuggageBookingUC(true);

                default:
                    break;
            }
            // Only ids without a case reach here, so this method never returns null.
            return userControl;
        }
    }
}
