using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// Bank account of a teacher being imported.
    /// </summary>
    public class ImportStudentBankDetailsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string teacher = string.Empty;
        public string Teacher { get { return teacher; } set { teacher = value; FirePropertyChanged("Teacher"); } }

        private string bankName = string.Empty;
        public string BankName { get { return bankName; } set { bankName = value; FirePropertyChanged("BankName"); } }

        private string accountNo = string.Empty;
        public string AccountNo { get { return accountNo; } set { accountNo = value; FirePropertyChanged("AccountNo"); } }

        private string bankBranch = string.Empty;
        public string BankBranch { get { return bankBranch; } set { bankBranch = value; FirePropertyChanged("BankBranch"); } }

        private string iFSCCode = string.Empty;
        public string IFSCCode { get { return iFSCCode; } set { iFSCCode = value; FirePropertyChanged("IFSCCode"); } }
    }
}
