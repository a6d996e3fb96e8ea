/*
 * Holds a name and an image path for binding, with ErrorLabel and ToolTip carrying display text
 * alongside them. Every setter stores the value and then calls FirePropertyChanged with the
 * property's own name, so a bound view refreshes after each assignment. No field is checked or
 * converted on the way in.
 */
using System.ComponentModel;
using TalleTor.Constants;
namespace CalneRio.FinMgmtModel
{
    public class ChitFundImageInfodata : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Both fields start as empty strings rather than null, so readers can use them before
        /// anything is assigned; a setter can still store null.
        /// </summary>
        private string masterName = string.Empty;
        private string imagePath = string.Empty;
        
        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }
        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }


        #endregion

        #region Fields Property
        public string MasterName
        {
            get
            {
                return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only for a non-empty name and only when a handler is attached;
        /// otherwise setting a property just stores the value.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
    }
}
