using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A class master of the school: its master record, sequence, holiday list and previous class,
    /// and the grids of sections, exams, subjects, fee structures and applicable branches. A cleared
    /// holiday list or previous class comes back as an empty record while the screen listens.
    /// </summary>
    public class LocalClassData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private string sequence = string.Empty;
        private CommonMstData holidayList = new CommonMstData();
        private CommonMstData previousClass = new CommonMstData();
        private ObservableCollection<ClassMasterFeeStructureData> sectionDataSource = new ObservableCollection<ClassMasterFeeStructureData>();
        private ObservableCollection<ClassMasterExamTypesData> examsDataSource = new ObservableCollection<ClassMasterExamTypesData>();
        private ObservableCollection<SubjectData> subjectDataSource = new ObservableCollection<SubjectData>();
        private ObservableCollection<FeeStructureData> feeStructureDataSource = new ObservableCollection<FeeStructureData>();
        private ObservableCollection<UserRoleApplicableBranchesData> applicableBranchesDataSource = new ObservableCollection<UserRoleApplicableBranchesData>();

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public string Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        public CommonMstData HolidayList
        {
            get { return holidayList; }
            set { holidayList = value; FirePropertyChanged("HolidayList"); }
        }

        public CommonMstData PreviousClass
        {
            get { return previousClass; }
            set { previousClass = value; FirePropertyChanged("PreviousClass"); }
        }

        public ObservableCollection<ClassMasterFeeStructureData> SectionDataSource
        {
            get { return sectionDataSource; }
            set { sectionDataSource = value; FirePropertyChanged("SectionDataSource"); }
        }

        public ObservableCollection<ClassMasterExamTypesData> ExamsDataSource
        {
            get { return examsDataSource; }
            set { examsDataSource = value; FirePropertyChanged("ExamsDataSource"); }
        }

        public ObservableCollection<SubjectData> SubjectDataSource
        {
            get { return subjectDataSource; }
            set { subjectDataSource = value; FirePropertyChanged("SubjectDataSource"); }
        }

        public ObservableCollection<FeeStructureData> FeeStructureDataSource
        {
            get { return feeStructureDataSource; }
            set { feeStructureDataSource = value; FirePropertyChanged("FeeStructureDataSource"); }
        }

        public ObservableCollection<UserRoleApplicableBranchesData> ApplicableBranchesDataSource
        {
            get { return applicableBranchesDataSource; }
            set { applicableBranchesDataSource = value; FirePropertyChanged("ApplicableBranchesDataSource"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName == "HolidayList" && HolidayList == null)
                {
                    HolidayList = new CommonMstData();
                }
                else if (propertyName == "PreviousClass" && PreviousClass == null)
                {
                    PreviousClass = new CommonMstData();
                }
            }
        }
    }
}
