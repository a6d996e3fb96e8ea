using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A user role that may use a hotel section.
    /// </summary>
    public class HotelSectionApplicableUserRole : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData userRole = new CommonMstData();
        public CommonMstData UserRole { get { return userRole; } set { userRole = value; FirePropertyChanged("UserRole"); } }

        private ObservableCollection<HotelSectionApplicableUserRole> appUserRoleDataSource = new ObservableCollection<HotelSectionApplicableUserRole>();
        public ObservableCollection<HotelSectionApplicableUserRole> AppUserRoleDataSource { get { return appUserRoleDataSource; } set { appUserRoleDataSource = value; FirePropertyChanged("AppUserRoleDataSource"); } }

        private string errorLabel = string.Empty;
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }

        private string toolTip = string.Empty;
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }
    }
}
