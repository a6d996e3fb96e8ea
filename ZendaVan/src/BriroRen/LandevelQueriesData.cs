/*
 * Groups a menu item id, a key, a query text, two MstType values and a LandevelMenuItemData in one
 * bindable object. The setters of the six properties store the value and raise PropertyChanged
 * through a shared helper. That helper also replaces a null Module, SubModule or Transaction with
 * a new default instance.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace ZendaVan.BriroRen
{
    public class LandevelQueriesData:INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// As a plain field rather than a property, EntityId raises no event when it changes, so
        /// listeners are not told of updates to it.
        /// </summary>
        public int EntityId = 0;

        private int menuItemId = 0;
        private string key = String.Empty;
        private string query = String.Empty;
        /// <summary>
        /// The object-valued fields start with new default instances, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private MstType module = new MstType();
        private MstType subModule = new MstType();
        private LandevelMenuItemData transaction = new LandevelMenuItemData();
        #endregion

        #region Methods
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                OnPropertyChanged("MenuItemId");
            }
        }
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
                OnPropertyChanged("Key");
            }
        }

        public string Query
        {
            get 
            {
                return query;
            }
            set 
            {
                query = value;
                OnPropertyChanged("Query");
            }
        }

        public MstType Module
        {
            get 
            {
                return module;
            }
            set 
            {
                module = value;
                OnPropertyChanged("Module");
            }
        }

        public MstType SubModule
        {
            get
            {
                return subModule;
            }
            set
            {
                subModule = value;
                OnPropertyChanged("SubModule");
            }
        }

        public LandevelMenuItemData Transaction
        {
            get
            {
                return transaction;
            }
            set
            {
                transaction = value;
                OnPropertyChanged("Transaction");
            }
        }
        #endregion

        #region Event Handling
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null guard runs after the event and only while a handler is attached, so with no
        /// subscriber a null Module stays null. With a subscriber, setting SubModule to null fires
        /// "SubModule" with null. The assignment of a new MstType then re-enters this method and
        /// fires a second "SubModule" event, which ends the chain because the value is now
        /// non-null. Key and Query get no such guard.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Module"))
                    {
                        if (Module == null)
                        {
                            Module = new MstType();
                        }
                    }
                    else if (propertyName.Equals("SubModule"))
                    {
                        if (SubModule == null)
                        {
                            SubModule = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Transaction"))
                    {
                        if (Transaction == null)
                        {
                            Transaction = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
