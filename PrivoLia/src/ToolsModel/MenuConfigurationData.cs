/*
 * Holds a menu entry's display name, module, menu item data and Hide flag. Name and Module are
 * plain properties, while MenuItemData and Hide route through FirePropertyChanged, which calls no
 * event handler. Its only effect is to swap a null MenuItemData for an empty object, and only
 * while something is subscribed to PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace PrivoLia.ToolsModel
{
    public class MenuConfigurationData
    {
        private string name = string.Empty;
        private string module = string.Empty;
        /// <summary>
        /// Starts as an empty object, so MenuItemData is non-null until something assigns null.
        /// </summary>
        private LandevelMenuItemData menuItemData = new LandevelMenuItemData();
        private int hide = 0;

        #region <<< INotifyPropertyChanged >>>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setting MenuItemData here re-enters the setter and this method once more. That nested
        /// call stops because the value is no longer null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    if (propertyName.Equals("MenuItemData"))
                    {
                        if (MenuItemData == null)
                        {
                            MenuItemData = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }
        #endregion

        #region <<< Properties >>>
        public LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set
            {
                menuItemData = value;
                FirePropertyChanged("MenuItemData");
            }
        }
     
        /// <summary>
        /// Menu Item Name to Display
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        public string Module
        {
            get { return module; }
            set { module = value; }
        }

        /// <summary>
        /// It Denotes the corresponding menu items should be hiden from UI Screen. 0 - Show  1- Hide
        /// </summary>
        public int Hide
        {
            get { return hide; }
            set
            {
                hide = value;
                FirePropertyChanged("Hide");
            }
        }
        #endregion
    }
}
