using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One subject row of a class master (and of a student's optional subjects).
    /// </summary>
    public class SubjectData : INotifyPropertyChanged
    {
        private CommonMstData subject = new CommonMstData();
        private string description = string.Empty;

        public CommonMstData Subject
        {
            get { return subject; }
            set { subject = value; FirePropertyChanged("Subject"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        private string subjectType = string.Empty;

        /// <summary>The subject's type name, as the student's optional subjects show it.</summary>
        public string SubjectType
        {
            get { return subjectType; }
            set { subjectType = value; FirePropertyChanged("SubjectType"); }
        }

        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        /// <summary>"*" on a row the screen's validation rejects (a repeated subject), with the reason in ToolTip.</summary>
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
