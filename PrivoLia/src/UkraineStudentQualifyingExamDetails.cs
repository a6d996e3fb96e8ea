using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A student's tenth and twelfth qualifying exam details.
    /// </summary>
    public class UkraineStudentQualifyingExamDetails : INotifyPropertyChanged
    {
        private string _tenthNameoftheExamination = string.Empty;
        private string _twelthNameoftheExamination = string.Empty;
        private string _tenthRegisterNo = string.Empty;
        private string _twelthRegisterNo = string.Empty;
        private string _tenthYearofPass = string.Empty;
        private string _twelthYearofPass = string.Empty;
        private string _tenthBoardofEducation = string.Empty;
        private string _twelthBoardofEducation = string.Empty;
        private string _tenthMarksObtained = string.Empty;
        private string _twelthMarksObtained = string.Empty;
        private CommonMstData _tenthMediumofInstruction = new CommonMstData();
        private CommonMstData _twelthMediumofInstruction = new CommonMstData();

        public string TenthNameoftheExamination { get { return _tenthNameoftheExamination; } set { _tenthNameoftheExamination = value; FirePropertyChanged("TenthNameoftheExamination"); } }
        public string TwelthNameoftheExamination { get { return _twelthNameoftheExamination; } set { _twelthNameoftheExamination = value; FirePropertyChanged("TwelthNameoftheExamination"); } }
        public string TenthRegisterNo { get { return _tenthRegisterNo; } set { _tenthRegisterNo = value; FirePropertyChanged("TenthRegisterNo"); } }
        public string TwelthRegisterNo { get { return _twelthRegisterNo; } set { _twelthRegisterNo = value; FirePropertyChanged("TwelthRegisterNo"); } }
        public string TenthYearofPass { get { return _tenthYearofPass; } set { _tenthYearofPass = value; FirePropertyChanged("TenthYearofPass"); } }
        public string TwelthYearofPass { get { return _twelthYearofPass; } set { _twelthYearofPass = value; FirePropertyChanged("TwelthYearofPass"); } }
        public string TenthBoardofEducation { get { return _tenthBoardofEducation; } set { _tenthBoardofEducation = value; FirePropertyChanged("TenthBoardofEducation"); } }
        public string TwelthBoardofEducation { get { return _twelthBoardofEducation; } set { _twelthBoardofEducation = value; FirePropertyChanged("TwelthBoardofEducation"); } }
        public string TenthMarksObtained { get { return _tenthMarksObtained; } set { _tenthMarksObtained = value; FirePropertyChanged("TenthMarksObtained"); } }
        public string TwelthMarksObtained { get { return _twelthMarksObtained; } set { _twelthMarksObtained = value; FirePropertyChanged("TwelthMarksObtained"); } }
        public CommonMstData TenthMediumofInstruction { get { return _tenthMediumofInstruction; } set { _tenthMediumofInstruction = value; FirePropertyChanged("TenthMediumofInstruction"); } }
        public CommonMstData TwelthMediumofInstruction { get { return _twelthMediumofInstruction; } set { _twelthMediumofInstruction = value; FirePropertyChanged("TwelthMediumofInstruction"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
