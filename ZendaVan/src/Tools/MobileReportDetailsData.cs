/*
 * Bundles a menu item, a user role, a column count starting at 2, a position, an integer ApplyAll
 * value and a query string for binding, and raises PropertyChanged from each setter. UserRole is
 * the only member kept non-null: both the notifier and the setter replace a null role with a new
 * CommonMstData. MenuItem has no such fallback and can hold null.
 */
using TalleTor.Constants;
using System.ComponentModel;
namespace ZendaVan.Tools
{
    public class MobileReportDetailsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        CommonMstData menuItem = new CommonMstData();
        public CommonMstData MenuItem
        {
            get { return menuItem; }
            set
            {
                menuItem = value;
                OnPropertyChanged("MenuItem");
            }
        }

        CommonMstData userRole = new CommonMstData();
        public CommonMstData UserRole
        {
            get { return userRole; }
            set
            {
                userRole = value;
                OnPropertyChanged("UserRole");
                // This check runs after the notification, so handlers first see UserRole as null.
                // When handlers exist, the re-entrant notifier has already replaced the value and
                // this branch finds it non-null.
                if (userRole == null)
                {
                    userRole = new CommonMstData();
                }
            }
        }


        /// <summary>
        /// Starts at 2. The setter accepts any int, including zero or negative values, without
        /// checking.
        /// </summary>
        int listOfColumns = 2;
        public int ListOfColumns
        {
            get { return listOfColumns; }
            set
            {
                listOfColumns = value;
                OnPropertyChanged("ListOfColumns");
            }
        }

        int position = 0;
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        int applyAll = 0;
        public int ApplyAll
        {
            get { return applyAll; }
            set
            {
                applyAll = value;
                OnPropertyChanged("ApplyAll");
            }
        }

        /// <summary>
        /// The query is stored exactly as given, and null is not turned back into an empty string.
        /// </summary>
        string query = string.Empty;
        public string Query
        {
            get { return query; }
            set
            {
                query = value;
                OnPropertyChanged("Query");
            }
        }

        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    if (PropertyName == "UserRole")
                    {
                        if (UserRole == null)
                        {
                            // This assignment re-enters this method. The second pass finds a
                            // non-null role and stops, so handlers get two UserRole notifications.
                            // With no handler attached, the UserRole setter puts back the default.
                            UserRole = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
