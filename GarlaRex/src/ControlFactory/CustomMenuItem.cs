/*
 * A menu item that forwards its click to whichever callback its constructor received. The
 * IMenuItem constructors pass the sender to MenuItemClickEvent, and the IFContextMenu constructor
 * passes it to MenuItemClick. The parameterless and name-only constructors attach no click
 * handler. Constructors that take a name use it for both Name and Header.
 */
using System.Windows.Controls;
using System.Windows;
using TalleTor.Rules;
using GarlaRex.Rules;

namespace GarlaRex.ControlFactory
{
    public class CustomMenuItem : MenuItem
    {
        /// <summary>
        /// Empty after the name-taking constructors; left null by the parameterless and
        /// IMenuItem-only ones.
        /// </summary>
        public string address;
        private IMenuItem _iMenuItem;
        private IFContextMenu _icontextMenu;

        public CustomMenuItem()
        {

        }
        public CustomMenuItem(IMenuItem iMenuItem, string name)
        {
            address = string.Empty;
            _iMenuItem = iMenuItem;
            // WPF rejects a Name that is not a valid element name, so the string must be usable as
            // an identifier.
            this.Name = name;
            this.Header = name;
            Click += new RoutedEventHandler(CustomMenuItem_Click);
        }
        public CustomMenuItem(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
            Click += new RoutedEventHandler(CustomMenuItem_Click);
        }
        public CustomMenuItem(IFContextMenu ifTMenuItem, string name)
        {
            address = string.Empty;
            _icontextMenu = ifTMenuItem;
            this.Name = name;
            this.Header = name;
            Click += new RoutedEventHandler(FTCustomMenuItem_Click);
        }
        public CustomMenuItem(string name)
        {
            address = string.Empty;
            this.Name = name;
            this.Header = name;
        }
        private void CustomMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMenuItem != null)
                _iMenuItem.MenuItemClickEvent(sender);
        }

        private void FTCustomMenuItem_Click(object sender, RoutedEventArgs e)
        {
            FTransDynamicData sequenceData = null;
            if (_icontextMenu != null)
                sequenceData = _icontextMenu.MenuItemClick(sender);
        }
    }
}
