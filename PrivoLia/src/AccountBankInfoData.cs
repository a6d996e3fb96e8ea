/*
 * Holds up to three sets of bank account details and a long identifier as plain properties that
 * raise change notifications, so a binding or other listener can track edits. Each setter stores
 * the new value and then calls the one private notifier with the property's own name as a string
 * literal. The notifier does nothing when no handler is attached. No setter compares the old and
 * new values, so assigning an unchanged value still notifies.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountBankInfoData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Identifier of the record these details belong to; it stays 0 until set.
        /// </summary>
        private long mstId;
        /// <summary>
        /// The string fields start as empty strings rather than null, so a fresh instance reads as
        /// blank. The setters still accept and store null unchanged.
        /// </summary>
        private string accountNo1 = string.Empty;
        private string accountName1 = string.Empty;
        private string bankName1 = string.Empty;
        private string bankBranch1 = string.Empty;
        private string ifscCode1 = string.Empty;
        private string micrCode1 = string.Empty;
        private string branchDetails1 = string.Empty;

        /// <summary>
        /// Second account set, mirroring the first field for field; its properties end in 2 and
        /// notify under names ending in 2.
        /// </summary>
        private string accountNo2 = string.Empty;
        private string accountName2 = string.Empty;
        private string bankName2 = string.Empty;
        private string bankBranch2 = string.Empty;
        private string ifscCode2 = string.Empty;
        private string micrCode2 = string.Empty;
        private string branchDetails2 = string.Empty;

        /// <summary>
        /// Third account set, with the same seven fields as the first two.
        /// </summary>
        private string accountNo3 = string.Empty;
        private string accountName3 = string.Empty;
        private string bankName3 = string.Empty;
        private string bankBranch3 = string.Empty;
        private string ifscCode3 = string.Empty;
        private string micrCode3 = string.Empty;
        private string branchDetails3 = string.Empty;

        /// <summary>
        /// Does nothing beyond the field initializers, so every instance starts with MstId 0 and
        /// all account strings empty.
        /// </summary>
        public AccountBankInfoData()
        {
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        /// <summary>
        /// The notification name must match the property name exactly. A renamed property whose
        /// literal is left unchanged would leave bound controls showing stale text.
        /// </summary>
        public string AccountNo1
        {
            get { return accountNo1; }
            set { accountNo1 = value; FirePropertyChanged("AccountNo1"); }
        }

        public string AccountName1
        {
            get { return accountName1; }
            set { accountName1 = value; FirePropertyChanged("AccountName1"); }
        }

        public string BankName1
        {
            get { return bankName1; }
            set { bankName1 = value; FirePropertyChanged("BankName1"); }
        }

        public string BankBranch1
        {
            get { return bankBranch1; }
            set { bankBranch1 = value; FirePropertyChanged("BankBranch1"); }
        }

        public string IFSCCode1
        {
            get { return ifscCode1; }
            set { ifscCode1 = value; FirePropertyChanged("IFSCCode1"); }
        }

        public string MICRCode1
        {
            get { return micrCode1; }
            set { micrCode1 = value; FirePropertyChanged("MICRCode1"); }
        }

        public string BranchDetails1
        {
            get { return branchDetails1; }
            set { branchDetails1 = value; FirePropertyChanged("BranchDetails1"); }
        }

        public string AccountNo2
        {
            get { return accountNo2; }
            set { accountNo2 = value; FirePropertyChanged("AccountNo2"); }
        }

        public string AccountName2
        {
            get { return accountName2; }
            set { accountName2 = value; FirePropertyChanged("AccountName2"); }
        }

        public string BankName2
        {
            get { return bankName2; }
            set { bankName2 = value; FirePropertyChanged("BankName2"); }
        }

        public string BankBranch2
        {
            get { return bankBranch2; }
            set { bankBranch2 = value; FirePropertyChanged("BankBranch2"); }
        }

        public string IFSCCode2
        {
            get { return ifscCode2; }
            set { ifscCode2 = value; FirePropertyChanged("IFSCCode2"); }
        }

        public string MICRCode2
        {
            get { return micrCode2; }
            set { micrCode2 = value; FirePropertyChanged("MICRCode2"); }
        }

        public string BranchDetails2
        {
            get { return branchDetails2; }
            set { branchDetails2 = value; FirePropertyChanged("BranchDetails2"); }
        }

        public string AccountNo3
        {
            get { return accountNo3; }
            set { accountNo3 = value; FirePropertyChanged("AccountNo3"); }
        }

        public string AccountName3
        {
            get { return accountName3; }
            set { accountName3 = value; FirePropertyChanged("AccountName3"); }
        }

        public string BankName3
        {
            get { return bankName3; }
            set { bankName3 = value; FirePropertyChanged("BankName3"); }
        }

        public string BankBranch3
        {
            get { return bankBranch3; }
            set { bankBranch3 = value; FirePropertyChanged("BankBranch3"); }
        }

        public string IFSCCode3
        {
            get { return ifscCode3; }
            set { ifscCode3 = value; FirePropertyChanged("IFSCCode3"); }
        }

        public string MICRCode3
        {
            get { return micrCode3; }
            set { micrCode3 = value; FirePropertyChanged("MICRCode3"); }
        }

        public string BranchDetails3
        {
            get { return branchDetails3; }
            set { branchDetails3 = value; FirePropertyChanged("BranchDetails3"); }
        }

        /// <summary>
        /// Shared by every setter above; raises PropertyChanged for the given name with this
        /// instance as the sender.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached the event field is null, so this check avoids invoking null
            // and the change is simply not reported.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised. Every caller here passes a
                // non-empty literal, so this guard never suppresses one of these notifications.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
