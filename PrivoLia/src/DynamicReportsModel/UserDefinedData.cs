/*
 * Holds one row of menu item data for a user role, namely base and user menu item ids and names,
 * role, position, parent menu item name, and the Select and ApplyAll values. Each field is exposed
 * as a property that reports changes through PropertyChanged.
 */
using System.ComponentModel;

namespace PrivoLia.DynamicReportsModel
{
    public class UserDefinedData : INotifyPropertyChanged
    {
        string baseMenuItemName = string.Empty;
        public int BaseMenuItemId
        {
            get { return baseMenuItemId; }
            set
            {
                baseMenuItemId = value;
                FireProperyChanged("BaseMenuItemId");
            }
        }
        public int UserRoleId
        {
            get { return userRoleId; }
            set
            {
                userRoleId = value;
                FireProperyChanged("UserRoleId");
            }
        }
        /// <summary>
        /// Stores the name without raising PropertyChanged, so bound views are not told when it
        /// changes.
        /// </summary>
        public string ParentMenuItemName 
        {
            get { return parentMenuItemName; }
            set
            {
                parentMenuItemName = value;
            }
        }
          public string Position
          {
              get { return position; }
              set
              {
                  position = value;
                  FireProperyChanged("Position");
              }
          }
        /// <summary>
        /// These fields back the properties declared above them and start at zero or the empty
        /// string.
        /// </summary>
        string userMenuItemName = string.Empty;
        string userRole = string.Empty;
        string applyAll = string.Empty;
        int select = 0;
        long userMenuItemId = 0;
        string position = string.Empty;
        string parentMenuItemName = string.Empty;
        int baseMenuItemId = 0;
        int userRoleId = 0;
        public long UserMenuItemId
        {
            get { return userMenuItemId; }
            set
            {
                userMenuItemId = value;
                FireProperyChanged("UserMenuItemId");
            }
        }
        /// <summary>
        /// Select is an int rather than a bool and is stored exactly as given.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FireProperyChanged("Select");
            }
        }
        public string BaseMenuItemName
        {
            get { return baseMenuItemName; }
            set
            {
                baseMenuItemName = value;
                FireProperyChanged("BaseMenuItemName");
            }
        }
        public string UserMenuItemName
        {
            get { return userMenuItemName; }
            set
            {
                userMenuItemName = value;
                FireProperyChanged("UserMenuItemName");
            }
        }
        public string UserRole
        {
            get { return userRole; }
            set
            {
                userRole = value;
                FireProperyChanged("UserRole");
            }
        }
        public string ApplyAll
        {
            get { return applyAll; }
            set
            {
                applyAll = value;
                FireProperyChanged("ApplyAll");
            }
        }

        /// <summary>
        /// Has no default handler, so FireProperyChanged raises nothing until a listener
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Also skips null or empty names, so this method never raises the empty-name notification
        /// that tells bindings to refresh every property.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
