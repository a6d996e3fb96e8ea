using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of a fee collection: date, branch, account and how the fees are picked.
    /// </summary>
    public class UkraineFeeCollectionHeaderData : INotifyPropertyChanged
    {
        private CommonMstData _branch = new CommonMstData();
        private CommonMstData _joiningYear = new CommonMstData();
        private int _byFeeComponentWise = 0;
        private CommonMstData _feeComponent = new CommonMstData();
        private int _byStudentWise = 0;
        private CommonMstData _student = new CommonMstData();
        private int _byBothFeeComponentAndStudentWise = 0;
        private int _byEnquiryNoWise = 0;
        private string _enquiryNo = string.Empty;
        private CommonMstData _executive = new CommonMstData();
        private string _remarks = string.Empty;
        private DateTime _date = DateTime.Now;
        private PartyMstData _account = new PartyMstData();

        public CommonMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData JoiningYear { get { return _joiningYear; } set { _joiningYear = value; FirePropertyChanged("JoiningYear"); } }
        public int ByFeeComponentWise { get { return _byFeeComponentWise; } set { _byFeeComponentWise = value; FirePropertyChanged("ByFeeComponentWise"); } }
        public CommonMstData FeeComponent { get { return _feeComponent; } set { _feeComponent = value; FirePropertyChanged("FeeComponent"); } }
        public int ByStudentWise { get { return _byStudentWise; } set { _byStudentWise = value; FirePropertyChanged("ByStudentWise"); } }
        public CommonMstData Student { get { return _student; } set { _student = value; FirePropertyChanged("Student"); } }
        public int ByBothFeeComponentAndStudentWise { get { return _byBothFeeComponentAndStudentWise; } set { _byBothFeeComponentAndStudentWise = value; FirePropertyChanged("ByBothFeeComponentAndStudentWise"); } }
        public int ByEnquiryNoWise { get { return _byEnquiryNoWise; } set { _byEnquiryNoWise = value; FirePropertyChanged("ByEnquiryNoWise"); } }
        public string EnquiryNo { get { return _enquiryNo; } set { _enquiryNo = value; FirePropertyChanged("EnquiryNo"); } }
        public CommonMstData Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public PartyMstData Account { get { return _account; } set { _account = value; FirePropertyChanged("Account"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
