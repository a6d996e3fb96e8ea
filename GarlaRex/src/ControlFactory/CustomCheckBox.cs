/*
 * A plain CheckBox subclass whose constructor adds no settings or behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomCheckBox : CheckBox
    {
        public CustomCheckBox()
        {
        }
    }
}
