using System;
using System.ComponentModel;
using PrivoLia.MastersModel;

namespace PrivoLia
{
    /// <summary>
    /// One loyalty card issue row: the party and card number, the customer's details and the
    /// points given; the first row also holds the voucher's date, branch and remarks. Changing the
    /// points updates the view model's footer total.
    /// </summary>
    public class LoyalityCardIssueData : INotifyPropertyChanged
    {
        private LoyalityCardIssueViewModel _viewModel = null;
        private DateTime date = DateTime.Now;
        private CommonMstData headerBranch = new CommonMstData();
        private CommonMstData branch = new CommonMstData();
        private PartyMstData party = new PartyMstData();
        private string cardNo = string.Empty;
        private string customerName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string mobileNo = string.Empty;
        private string email = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private decimal availablePoints = 0;

        public LoyalityCardIssueData()
        {
        }

        public LoyalityCardIssueData(LoyalityCardIssueViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public CommonMstData HeaderBranch
        {
            get { return headerBranch; }
            set { headerBranch = value; FirePropertyChanged("HeaderBranch"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public PartyMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; FirePropertyChanged("CardNo"); }
        }

        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; FirePropertyChanged("CustomerName"); }
        }

        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public decimal AvailablePoints
        {
            get { return availablePoints; }
            set
            {
                availablePoints = value;
                FirePropertyChanged("AvailablePoints");
                if (_viewModel != null)
                    _viewModel.UpdateFooterData();
            }
        }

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
