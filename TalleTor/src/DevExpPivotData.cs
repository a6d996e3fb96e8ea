/*
 * Holds a named pivot entry for data binding: a pivot string, a name, a user role object and three
 * integer settings. Each setter stores its value and then calls FirePropertyChanged with the
 * property's own name. Bound listeners therefore see every assignment, even one that repeats the
 * current value.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace TalleTor
{
    public class DevExpPivotData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty CommonMstData, so UserRole is non-null before any assignment.
        /// </summary>
        private CommonMstData userRole = new CommonMstData();

        private string pivot = string.Empty;

        private string name = string.Empty;

        /// <summary>
        /// These three integers start at 0, and their setters accept any int without a range check.
        /// </summary>
        private int applyAll = 0;

        private int classicView = 0;

        private int hideSubTotals = 0;

        public int HideSubTotals
        {
            get
            {
                return hideSubTotals;
            }

            set
            {
                hideSubTotals = value;
                FirePropertyChanged("HideSubTotals");
            }
        }

        public int ClassicView
        {
            get
            {
                return classicView;
            }

            set
            {
                classicView = value;
                FirePropertyChanged("ClassicView");
            }
        }

        public int ApplyAll
        {
            get
            {
                return applyAll;
            }

            set
            {
                applyAll = value;
                FirePropertyChanged("ApplyAll");
            }
        }

        public CommonMstData UserRole
        {
            get
            {
                return userRole;
            }

            set
            {
                userRole = value;
                FirePropertyChanged("UserRole");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Pivot
        {
            get
            {
                return pivot;
            }

            set
            {
                pivot = value;
                FirePropertyChanged("Pivot");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty; with
        /// no subscribers it does nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Once listeners have seen a null UserRole, it is replaced with a new empty
                    // object. That assignment goes back through the setter and fires "UserRole" a
                    // second time, and it stops there because the value is now non-null. With no
                    // subscriber attached, a null assignment is kept.
                    if (propertyName == "UserRole")
                    {
                        if (UserRole == null)
                        {
                            UserRole = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
