using System.Collections.ObjectModel;
using System.ComponentModel;
using PrivoLia.HospitalManagementModel;

namespace PrivoLia
{
    /// <summary>
    /// A doctor master: its master record, the doctor's details (employee type, department, fee ...),
    /// personal, contact and qualification details, and the grids of specializations and
    /// consultation fees.
    /// </summary>
    public class LocalDoctorsData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private DoctorsMstData doctorsmstData = new DoctorsMstData();
        private DoctorsPersonalInfoMstData doctorsPersonalInfoMstData = new DoctorsPersonalInfoMstData();
        private DoctorsContactInfoMstData doctorsContactInfoMstData = new DoctorsContactInfoMstData();
        private DoctorsQualificationMstData doctorsQualificationMstData = new DoctorsQualificationMstData();
        private ObservableCollection<DoctorsSpecializationMstData> doctorsSpecializationDataSource = new ObservableCollection<DoctorsSpecializationMstData>();
        private ObservableCollection<DoctorsFeesMstData> consultationFeeDetailsDataSource = new ObservableCollection<DoctorsFeesMstData>();

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public DoctorsMstData DoctorsmstData
        {
            get { return doctorsmstData; }
            set { doctorsmstData = value; FirePropertyChanged("DoctorsmstData"); }
        }

        public DoctorsPersonalInfoMstData DoctorsPersonalInfoMstData
        {
            get { return doctorsPersonalInfoMstData; }
            set { doctorsPersonalInfoMstData = value; FirePropertyChanged("DoctorsPersonalInfoMstData"); }
        }

        public DoctorsContactInfoMstData DoctorsContactInfoMstData
        {
            get { return doctorsContactInfoMstData; }
            set { doctorsContactInfoMstData = value; FirePropertyChanged("DoctorsContactInfoMstData"); }
        }

        public DoctorsQualificationMstData DoctorsQualificationMstData
        {
            get { return doctorsQualificationMstData; }
            set { doctorsQualificationMstData = value; FirePropertyChanged("DoctorsQualificationMstData"); }
        }

        public ObservableCollection<DoctorsSpecializationMstData> DoctorsSpecializationDataSource
        {
            get { return doctorsSpecializationDataSource; }
            set { doctorsSpecializationDataSource = value; FirePropertyChanged("DoctorsSpecializationDataSource"); }
        }

        public ObservableCollection<DoctorsFeesMstData> ConsultationFeeDetailsDataSource
        {
            get { return consultationFeeDetailsDataSource; }
            set { consultationFeeDetailsDataSource = value; FirePropertyChanged("ConsultationFeeDetailsDataSource"); }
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
