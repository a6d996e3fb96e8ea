using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class GRNVouchersHeaderData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    

        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }
    }
}
