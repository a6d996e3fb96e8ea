using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A student master: general, passport and qualifying exam details.
    /// </summary>
    public class LocalUkraineStudentMasterData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private UkraineStudentGeneralInfo _studentGeneralInfo = new UkraineStudentGeneralInfo();
        private UkraineStudentPassportInfo _studentPassportInfo = new UkraineStudentPassportInfo();
        private UkraineStudentQualifyingExamDetails _studentQualifyingExamDetails = new UkraineStudentQualifyingExamDetails();
        private string _signaturePath = string.Empty;
        private string _imagePath = string.Empty;

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public UkraineStudentGeneralInfo StudentGeneralInfo { get { return _studentGeneralInfo; } set { _studentGeneralInfo = value; FirePropertyChanged("StudentGeneralInfo"); } }
        public UkraineStudentPassportInfo StudentPassportInfo { get { return _studentPassportInfo; } set { _studentPassportInfo = value; FirePropertyChanged("StudentPassportInfo"); } }
        public UkraineStudentQualifyingExamDetails StudentQualifyingExamDetails { get { return _studentQualifyingExamDetails; } set { _studentQualifyingExamDetails = value; FirePropertyChanged("StudentQualifyingExamDetails"); } }
        public string SignaturePath { get { return _signaturePath; } set { _signaturePath = value; FirePropertyChanged("SignaturePath"); } }
        public string ImagePath { get { return _imagePath; } set { _imagePath = value; FirePropertyChanged("ImagePath"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
