using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// A user role master and its role type.
    /// </summary>
    public class UserRoleMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private CommonMstData _roleTypeData = new CommonMstData();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public CommonMstData RoleTypeData { get { return _roleTypeData; } set { _roleTypeData = value; FirePropertyChanged("RoleTypeData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
