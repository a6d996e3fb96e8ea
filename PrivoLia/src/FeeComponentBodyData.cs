using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One route row of a fee component, with the row's error mark.
    /// </summary>
    public class FeeComponentBodyData : INotifyPropertyChanged
    {
        private CommonMstData route = new CommonMstData();
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public CommonMstData Route
        {
            get { return route; }
            set { route = value; FirePropertyChanged("Route"); }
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

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
