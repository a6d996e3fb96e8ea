using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a cheque deposit: branch, date and the bank account deposited into; the
    /// ...Configuration fields keep the values last saved as the screen's defaults.
    /// </summary>
    public class ChequeDepositsHeaderData : INotifyPropertyChanged
    {
        private CommonMstData branch = new CommonMstData();
        private DateTime date = DateTime.Now;
        private string nameOfAccount = string.Empty;
        private string accountNo = string.Empty;
        private CommonMstData branchForConfiguration = new CommonMstData();
        private string nameOfAccountConfiguration = string.Empty;
        private string accountNoConfiguration = string.Empty;

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string NameOfAccount
        {
            get { return nameOfAccount; }
            set { nameOfAccount = value; FirePropertyChanged("NameOfAccount"); }
        }

        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; FirePropertyChanged("AccountNo"); }
        }

        public CommonMstData BranchForConfiguration
        {
            get { return branchForConfiguration; }
            set { branchForConfiguration = value; FirePropertyChanged("BranchForConfiguration"); }
        }

        public string NameOfAccountConfiguration
        {
            get { return nameOfAccountConfiguration; }
            set { nameOfAccountConfiguration = value; FirePropertyChanged("NameOfAccountConfiguration"); }
        }

        public string AccountNoConfiguration
        {
            get { return accountNoConfiguration; }
            set { accountNoConfiguration = value; FirePropertyChanged("AccountNoConfiguration"); }
        }

        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
