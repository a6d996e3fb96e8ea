/*
 * A bindable shortcut assignment made of a user, a menu item with its module and menu type, a
 * shortcut key and an ApplyAll flag. Each setter stores its value and calls FireProperyChanged,
 * which swaps a null string for an empty one and a null object for a new instance before raising
 * the event. PropertyChanged starts with a no-op handler, so that replacement runs even when no
 * view is bound.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class UsersShortcutsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Object and string fields start non-null, matching what the replacement enforces after
        /// every later assignment.
        /// </summary>
        private CommonMstData user = new CommonMstData();
        private string menuType = string.Empty;
        private string shortcutKey = string.Empty;
        private LandevelMenuItemData menuItemData = new LandevelMenuItemData();
        private string module = string.Empty;
        private int applyAll = 0;

        #region <<< INotifyPropertyChanged Members >>>
        /// <summary>
        /// The empty handler makes the event non-null from construction, so the null check in
        /// FireProperyChanged passes and the null replacement happens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler((c, g) => { });
        /// <summary>
        /// This method replaces a null MenuType, ShortcutKey or Module with an empty string,
        /// and a null User or MenuItemData with an empty object, then raises PropertyChanged.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Each replacement assigns through the property setter, which calls this
                    // method again with the same name. The new value is not null, so the nested
                    // call just raises the event. Assigning null to MenuType therefore raises
                    // MenuType twice: first from the nested call with the empty string, then from
                    // this outer call.
                    if (propertyName.Equals("MenuType"))
                    {
                        if (MenuType == null)
                        {
                            MenuType = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("User"))
                    {
                        if (User == null)
                        {
                            User = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("MenuItemData"))
                    {
                        if (MenuItemData == null)
                        {
                            MenuItemData = new LandevelMenuItemData();
                        }
                    }
                    else if (propertyName.Equals("ShortcutKey"))
                    {
                        if (ShortcutKey == null)
                        {
                            ShortcutKey = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Module"))
                    {
                        if (this.Module == null)
                        {
                            this.Module = string.Empty;
                        }
                    }
                }
                // This call sits outside the name check, so a null or empty name still notifies,
                // just without any replacement.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region <<< Properties >>>
        public CommonMstData User
        {
            get 
            { 
                return user; 
            }
            set 
            { 
                user = value;
                 FireProperyChanged("User");
            }
        }

        public string Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
                FireProperyChanged("Module");
            }
        }

        public string MenuType
        {
            get 
            { 
                return menuType; 
            }
            set 
            { 
                menuType = value;
                FireProperyChanged("MenuType");
            }
        }

        public LandevelMenuItemData MenuItemData
        {
            get 
            { 
                return menuItemData;
            }
            set 
            { 
                menuItemData = value;
                FireProperyChanged("MenuItemData");
            }
        }
        public string ShortcutKey
        {
            get 
            { 
                return shortcutKey; 
            }
            set 
            { 
                shortcutKey = value;
                FireProperyChanged("ShortcutKey");
            }
        }

        /// <summary>
        /// ApplyAll is an int, so its name matches none of the replacement cases and it is only
        /// raised.
        /// </summary>
        public int ApplyAll
        {
            get
            {
                return applyAll;
            }
            set
            {
                applyAll = value;
                FireProperyChanged("ApplyAll");
            }
        }
        #endregion
    }
}
