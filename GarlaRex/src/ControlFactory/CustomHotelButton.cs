/*
 * Subclasses Button with an empty constructor, adding nothing beyond the standard button.
 */
using System.Windows.Controls;
using System.Windows;
using GarlaRex.Helpers;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class CustomHotelButton : System.Windows.Controls.Button
    {
        public CustomHotelButton()
        {
        }
    }
}
