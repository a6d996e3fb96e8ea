/*
 * Holds three int settings, a name, a pivot string and a CommonMstData role, and tells listeners
 * of each change: every setter stores its value, then calls FirePropertyChanged with the
 * property's own name.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ToolsModel
{
    public class DevExpPivotData : INotifyPropertyChanged
    {
        #region [ Properties ]
        public int HideSubTotals
        {
            get { return hideSubTotals; }
            set { hideSubTotals = value; FirePropertyChanged("HideSubTotals"); }
        }
        public int ClassicView
        {
            get { return classicView; }
            set { classicView = value; FirePropertyChanged("ClassicView"); }
        }
        public int ApplyAll
        {
            get { return applyAll; }
            set { applyAll = value; FirePropertyChanged("ApplyAll"); }
        }
        public CommonMstData UserRole
        {
            get { return userRole; }
            set { userRole = value; FirePropertyChanged("UserRole"); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }
        public string Pivot
        {
            get { return pivot; }
            set { pivot = value; FirePropertyChanged("Pivot"); }
        }
        #endregion

        #region [ Variables ]
        /// <summary>
        /// Starts non-null, so readers of UserRole see an object until null is assigned.
        /// </summary>
        private CommonMstData userRole = new CommonMstData();
        private string pivot = string.Empty;
        private string name = string.Empty;
        private int applyAll = 0;
        private int classicView = 0;
        private int hideSubTotals = 0;
        #endregion

        #region [ PropertyChanged ]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty.
        /// Afterwards a null UserRole is swapped for a new CommonMstData, which re-enters once with
        /// a non-null value and stops. With no subscriber, a null role stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "UserRole") { if (UserRole == null) { UserRole = new CommonMstData(); } }
                }
            }
        }
        #endregion
    }
}
