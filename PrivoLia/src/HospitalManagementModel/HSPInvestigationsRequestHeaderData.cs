using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Header of an investigations request: the patient (the basic info it extends), branch, price
    /// list, package, doctors, the accounts it posts to and the reference documents.
    /// </summary>
    public class HSPInvestigationsRequestHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        public new event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private PrivoLia.Helpers.HSPInvestigationsRequestViewModel _viewModel;

        public HSPInvestigationsRequestHeaderData(PrivoLia.Helpers.HSPInvestigationsRequestViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        public new string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }

        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }

        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }

        private CommonMstData packages = new CommonMstData();
        public CommonMstData Packages { get { return packages; } set { packages = value; FirePropertyChanged("Packages"); } }

        private CommonMstData patientAccount = new CommonMstData();
        public CommonMstData PatientAccount { get { return patientAccount; } set { patientAccount = value; FirePropertyChanged("PatientAccount"); } }

        private CommonMstData salesAccount = new CommonMstData();
        public CommonMstData SalesAccount { get { return salesAccount; } set { salesAccount = value; FirePropertyChanged("SalesAccount"); } }

        private CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }

        private CommonMstData cardAccount = new CommonMstData();
        public CommonMstData CardAccount { get { return cardAccount; } set { cardAccount = value; FirePropertyChanged("CardAccount"); } }

        private CommonMstData doctor = new CommonMstData();
        public CommonMstData Doctor { get { return doctor; } set { doctor = value; FirePropertyChanged("Doctor"); } }

        private CommonMstData referenceDoctor = new CommonMstData();
        public CommonMstData ReferenceDoctor { get { return referenceDoctor; } set { referenceDoctor = value; FirePropertyChanged("ReferenceDoctor"); } }

        private bool isCreditBill = false;
        public bool IsCreditBill { get { return isCreditBill; } set { isCreditBill = value; FirePropertyChanged("IsCreditBill"); } }

        private string refBillNo = string.Empty;
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }

        private string lRNo = string.Empty;
        public string LRNo { get { return lRNo; } set { lRNo = value; FirePropertyChanged("LRNo"); } }

        private DateTime lRDate = DateTime.Now;
        public DateTime LRDate { get { return lRDate; } set { lRDate = value; FirePropertyChanged("LRDate"); } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
    }
}
