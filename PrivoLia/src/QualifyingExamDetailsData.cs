using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The student's tenth and twelfth qualifying examinations on the application form.
    /// </summary>
    public class QualifyingExamDetailsData : INotifyPropertyChanged
    {
        private string tenthNameoftheExamination = string.Empty;
        private string tenthRegisterNo = string.Empty;
        private string tenthYearofPass = string.Empty;
        private string tenthBoardofEducation = string.Empty;
        private CommonMstData tenthMediumofInstruction = new CommonMstData();
        private string tenthMarksObtained = string.Empty;
        private string twelthNameoftheExamination = string.Empty;
        private string twelthRegisterNo = string.Empty;
        private string twelthYearofPass = string.Empty;
        private string twelthBoardofEducation = string.Empty;
        private CommonMstData twelthMediumofInstruction = new CommonMstData();
        private string twelthMarksObtained = string.Empty;

        public string TenthNameoftheExamination
        {
            get { return tenthNameoftheExamination; }
            set { tenthNameoftheExamination = value; FirePropertyChanged("TenthNameoftheExamination"); }
        }

        public string TenthRegisterNo
        {
            get { return tenthRegisterNo; }
            set { tenthRegisterNo = value; FirePropertyChanged("TenthRegisterNo"); }
        }

        public string TenthYearofPass
        {
            get { return tenthYearofPass; }
            set { tenthYearofPass = value; FirePropertyChanged("TenthYearofPass"); }
        }

        public string TenthBoardofEducation
        {
            get { return tenthBoardofEducation; }
            set { tenthBoardofEducation = value; FirePropertyChanged("TenthBoardofEducation"); }
        }

        public CommonMstData TenthMediumofInstruction
        {
            get { return tenthMediumofInstruction; }
            set { tenthMediumofInstruction = value; FirePropertyChanged("TenthMediumofInstruction"); }
        }

        public string TenthMarksObtained
        {
            get { return tenthMarksObtained; }
            set { tenthMarksObtained = value; FirePropertyChanged("TenthMarksObtained"); }
        }

        public string TwelthNameoftheExamination
        {
            get { return twelthNameoftheExamination; }
            set { twelthNameoftheExamination = value; FirePropertyChanged("TwelthNameoftheExamination"); }
        }

        public string TwelthRegisterNo
        {
            get { return twelthRegisterNo; }
            set { twelthRegisterNo = value; FirePropertyChanged("TwelthRegisterNo"); }
        }

        public string TwelthYearofPass
        {
            get { return twelthYearofPass; }
            set { twelthYearofPass = value; FirePropertyChanged("TwelthYearofPass"); }
        }

        public string TwelthBoardofEducation
        {
            get { return twelthBoardofEducation; }
            set { twelthBoardofEducation = value; FirePropertyChanged("TwelthBoardofEducation"); }
        }

        public CommonMstData TwelthMediumofInstruction
        {
            get { return twelthMediumofInstruction; }
            set { twelthMediumofInstruction = value; FirePropertyChanged("TwelthMediumofInstruction"); }
        }

        public string TwelthMarksObtained
        {
            get { return twelthMarksObtained; }
            set { twelthMarksObtained = value; FirePropertyChanged("TwelthMarksObtained"); }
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
