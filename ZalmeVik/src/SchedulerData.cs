using System.ComponentModel;

namespace ZalmeVik
{
    //Backup schedule that BackupSchedulerUC binds to (spBackUp)
    public class SchedulerData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private string path;
        public string Path
        {
            get { return path; }
            set { path = value; OnPropertyChanged("Path"); }
        }

        private int portNo;
        public int PortNo
        {
            get { return portNo; }
            set { portNo = value; OnPropertyChanged("PortNo"); }
        }

        private string takeBackUpDaily;
        public string TakeBackUpDaily
        {
            get { return takeBackUpDaily; }
            set { takeBackUpDaily = value; OnPropertyChanged("TakeBackUpDaily"); }
        }

        private int hours1;
        public int Hours1
        {
            get { return hours1; }
            set { hours1 = value; OnPropertyChanged("Hours1"); }
        }

        private int minutes1;
        public int Minutes1
        {
            get { return minutes1; }
            set { minutes1 = value; OnPropertyChanged("Minutes1"); }
        }

        private int hours2;
        public int Hours2
        {
            get { return hours2; }
            set { hours2 = value; OnPropertyChanged("Hours2"); }
        }

        private int minutes2;
        public int Minutes2
        {
            get { return minutes2; }
            set { minutes2 = value; OnPropertyChanged("Minutes2"); }
        }

        private int hours3;
        public int Hours3
        {
            get { return hours3; }
            set { hours3 = value; OnPropertyChanged("Hours3"); }
        }

        private int minutes3;
        public int Minutes3
        {
            get { return minutes3; }
            set { minutes3 = value; OnPropertyChanged("Minutes3"); }
        }
    }

    //One backup time of a day
    public class TimerData
    {
        public int Hours { get; set; }
        public int Minutes { get; set; }
    }

    //One scheduled backup task (a row of dbo.ZalmeVik) shown in dgBody
    public class TaskDetailsData
    {
        public string TaskName { get; set; }
        public string Time { get; set; }
        public string FolderPath { get; set; }
    }

    //Command data of the scheduler (BackupSchedulerUC.datalist)
    public class CMDData
    {
    }
}
