/*
 * A bindable row of policy detail settings, with ErrorLabel and ToolTip holding validation text.
 * Every setter stores its value and then calls FirePropertyChanged with the property's name, so
 * bound views refresh after each assignment, even when the value is unchanged.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class PolicyDetailData : INotifyPropertyChanged
    {
        /// <summary>
        /// All fields start as empty strings or zero, so a new row never shows null to its
        /// bindings.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private long mstId = 0;
        private string option = string.Empty;
        private int sequence = 0;
        private string separator = string.Empty;
        private int length = 0;

        #region <<< INotifyPropertyChanged >>>

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing while no handler is attached or when the name is null or empty; otherwise
        /// raises the event with this object as sender.
        /// </summary>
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

        #region<<< Properties>>>
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                // The field is assigned before the event, so handlers read the new value.
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        public string Option
        {
            get { return option; }
            set { option = value; FirePropertyChanged("Option"); }
        }

        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        public string Separator
        {
            get { return separator; }
            set { separator = value; FirePropertyChanged("Separator"); }
        }

        public int Length
        {
            get { return length; }
            set { length = value; FirePropertyChanged("Length"); }
        }
        #endregion
    }
}
