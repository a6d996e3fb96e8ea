/*
 * Holds the caption to set for one menu item, along with its module, menu type and
 * LandevelMenuItemData. Each setter stores its value and then calls FireProperyChanged. When a
 * listener is attached, that method first replaces a null MenuType or Module with an empty string
 * and a null MenuItemData with a new instance. With no listener attached, nulls stay as assigned.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ToolsModel
{
    public class SetMenuCaptionData : INotifyPropertyChanged
    {
        private string menuType = string.Empty;
        private LandevelMenuItemData menuItemData = new LandevelMenuItemData();
        private string caption = string.Empty;
        private string module = string.Empty;

        public string Module
        {
            get { return module; }
            set { module = value; FireProperyChanged("Module"); }
        }

        public string MenuType
        {
            get { return menuType; }
            set { menuType = value; FireProperyChanged("MenuType"); }
        }

        public LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set { menuItemData = value; FireProperyChanged("MenuItemData"); }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; FireProperyChanged("Caption"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null replacement goes back through the setter, which re-enters this method. For example,
        /// setting MenuType to null with a listener attached stores "", raises MenuType once from
        /// the inner call, and then raises MenuType again from the outer call.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    // Caption is not in this chain, so a null caption is stored and raised as is.
                    if (propertyName.Equals("MenuType") == true)
                    {
                        if (this.MenuType == null)
                        {
                            this.MenuType = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("MenuItemData") == true)
                    {
                        if (this.MenuItemData == null)
                        {
                            this.MenuItemData = new TalleTor.Constants.LandevelMenuItemData();
                        }
                    }
                    else if (propertyName.Equals("Module") == true)
                    {
                        if (this.Module == null)
                        {
                            this.Module = string.Empty;
                        }
                    }

                }
                // This sits outside the name check, so with a handler attached the event is raised
                // for any name, including null or empty.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        }
    }
