using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the trial balance tree: an account, or a group above accounts (GroupId 1 in
    /// BaseData), with its opening, debit, credit and closing amounts. Every setter raises
    /// PropertyChanged.
    /// </summary>
    public class TrailBalanceTreeViewSampleData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private string accountName;
        private decimal openingBal;
        private decimal openingBalInCC;
        private string openingBalStr;
        private decimal closeingBal;
        private string closeingBalStr;
        private decimal dr;
        private decimal cr;
        private decimal debitInCC;
        private decimal creditInCC;
        private long treeId;
        private bool isBold;
        private string openingBalInCCStr;
        private decimal closeingBalInCC;
        private string closeingBalInCCStr;
        private string debit;
        private string credit;
        private string debitInCCStr;
        private string creditInCCStr;

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }
        public string AccountName
        {
            get { return accountName; }
            set { accountName = value; FirePropertyChanged("AccountName"); }
        }
        public decimal OpeningBal
        {
            get { return openingBal; }
            set { openingBal = value; FirePropertyChanged("OpeningBal"); }
        }
        public decimal OpeningBalInCC
        {
            get { return openingBalInCC; }
            set { openingBalInCC = value; FirePropertyChanged("OpeningBalInCC"); }
        }
        public string OpeningBalStr
        {
            get { return openingBalStr; }
            set { openingBalStr = value; FirePropertyChanged("OpeningBalStr"); }
        }
        public decimal CloseingBal
        {
            get { return closeingBal; }
            set { closeingBal = value; FirePropertyChanged("CloseingBal"); }
        }
        public string CloseingBalStr
        {
            get { return closeingBalStr; }
            set { closeingBalStr = value; FirePropertyChanged("CloseingBalStr"); }
        }
        public decimal Dr
        {
            get { return dr; }
            set { dr = value; FirePropertyChanged("Dr"); }
        }
        public decimal Cr
        {
            get { return cr; }
            set { cr = value; FirePropertyChanged("Cr"); }
        }
        public decimal DebitInCC
        {
            get { return debitInCC; }
            set { debitInCC = value; FirePropertyChanged("DebitInCC"); }
        }
        public decimal CreditInCC
        {
            get { return creditInCC; }
            set { creditInCC = value; FirePropertyChanged("CreditInCC"); }
        }
        public long TreeId
        {
            get { return treeId; }
            set { treeId = value; FirePropertyChanged("TreeId"); }
        }
        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; FirePropertyChanged("IsBold"); }
        }
        public string OpeningBalInCCStr
        {
            get { return openingBalInCCStr; }
            set { openingBalInCCStr = value; FirePropertyChanged("OpeningBalInCCStr"); }
        }
        public decimal CloseingBalInCC
        {
            get { return closeingBalInCC; }
            set { closeingBalInCC = value; FirePropertyChanged("CloseingBalInCC"); }
        }
        public string CloseingBalInCCStr
        {
            get { return closeingBalInCCStr; }
            set { closeingBalInCCStr = value; FirePropertyChanged("CloseingBalInCCStr"); }
        }
        public string Debit
        {
            get { return debit; }
            set { debit = value; FirePropertyChanged("Debit"); }
        }
        public string Credit
        {
            get { return credit; }
            set { credit = value; FirePropertyChanged("Credit"); }
        }
        public string DebitInCCStr
        {
            get { return debitInCCStr; }
            set { debitInCCStr = value; FirePropertyChanged("DebitInCCStr"); }
        }
        public string CreditInCCStr
        {
            get { return creditInCCStr; }
            set { creditInCCStr = value; FirePropertyChanged("CreditInCCStr"); }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
