using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One qualification row of an employee (also used for the employee's shift rows: Name, Shifts
    /// and EffectiveFrom). ErrorLabel and ToolTip carry the row's validation message.
    /// </summary>
    public class EmployeeEducationalInfoData : INotifyPropertyChanged
    {
        private string qualification = string.Empty;
        private string university = string.Empty;
        private int passingYear = 0;
        private string specialisation = string.Empty;
        private decimal percentage = decimal.Zero;
        private string name = string.Empty;
        private CommonMstData shifts = new CommonMstData();
        private DateTime effectiveFrom = DateTime.Now;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public string Qualification
        {
            get { return qualification; }
            set { qualification = value; FirePropertyChanged("Qualification"); }
        }

        public string University
        {
            get { return university; }
            set { university = value; FirePropertyChanged("University"); }
        }

        public int PassingYear
        {
            get { return passingYear; }
            set { passingYear = value; FirePropertyChanged("PassingYear"); }
        }

        public string Specialisation
        {
            get { return specialisation; }
            set { specialisation = value; FirePropertyChanged("Specialisation"); }
        }

        public decimal Percentage
        {
            get { return percentage; }
            set { percentage = value; FirePropertyChanged("Percentage"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public CommonMstData Shifts
        {
            get { return shifts; }
            set { shifts = value; FirePropertyChanged("Shifts"); }
        }

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public string EffectiveFromAsyyyyMMdd { get { return EffectiveFrom.ToString("yyyy-MM-dd"); } }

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
