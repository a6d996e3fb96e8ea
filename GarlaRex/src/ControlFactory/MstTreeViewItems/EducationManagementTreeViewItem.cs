using System.ComponentModel;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node of the education masters. Each screen fills and reads only the record of its own
    /// master (area, fee structure, fee component, student, admission type, teacher, subject or
    /// academic year); the others stay empty.
    /// </summary>
    public class EducationManagementTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private AreaMstData areaMstData = new AreaMstData();
        public AreaMstData AreaMstData
        {
            get { return areaMstData; }
            set
            {
                areaMstData = value;
                FirePropertyChanged("AreaMstData");
            }
        }

        private LocalFeeStructureData feeStructureMstData = new LocalFeeStructureData();
        public LocalFeeStructureData FeeStructureMstData
        {
            get { return feeStructureMstData; }
            set
            {
                feeStructureMstData = value;
                FirePropertyChanged("FeeStructureMstData");
            }
        }

        private LocalFeeComponentData feeComponentMstData = new LocalFeeComponentData();
        public LocalFeeComponentData FeeComponentMstData
        {
            get { return feeComponentMstData; }
            set
            {
                feeComponentMstData = value;
                FirePropertyChanged("FeeComponentMstData");
            }
        }

        public LocalStudentData _studentMstData = new LocalStudentData();

        public AdmissionTypesData _admissionTypesMstData = new AdmissionTypesData();
        public AdmissionTypesData admissionTypesMstData
        {
            get { return _admissionTypesMstData; }
            set
            {
                _admissionTypesMstData = value;
                FirePropertyChanged("admissionTypesMstData");
            }
        }

        public LocalTeachersData _teachersMstData = new LocalTeachersData();

        private LocalSubjectsData subjectsMstData = new LocalSubjectsData();
        public LocalSubjectsData SubjectsMstData
        {
            get { return subjectsMstData; }
            set
            {
                subjectsMstData = value;
                FirePropertyChanged("SubjectsMstData");
            }
        }

        private LocalAcademicYearData academicYearMstData = new LocalAcademicYearData();
        public LocalAcademicYearData AcademicYearMstData
        {
            get { return academicYearMstData; }
            set
            {
                academicYearMstData = value;
                FirePropertyChanged("AcademicYearMstData");
            }
        }

        public EducationManagementTreeViewItem()
        {
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
