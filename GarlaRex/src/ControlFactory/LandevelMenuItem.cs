/*
 * A menu item that carries a LandevelMenuItemData instance in a public field.
 */
using System.Windows.Controls;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class LandevelMenuItem : MenuItem
    {
        public LandevelMenuItemData _Data = new LandevelMenuItemData();

   
    }
}
