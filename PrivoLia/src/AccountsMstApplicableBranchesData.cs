/*
 * Wraps one selected branch record together with error label and tooltip text for display, and
 * raises a change notification on each assignment. If a handler is attached, setting Branch to
 * null is followed at once by a replacement empty record.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountsMstApplicableBranchesData : INotifyPropertyChanged
    {
        private CommonMstData branch;
        private string errorLabel = string.Empty;
        private string tooltip = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public AccountsMstApplicableBranchesData()
        {
            branch = new CommonMstData();
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return tooltip; }
            set { tooltip = value; FirePropertyChanged("ToolTip"); }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The replacement assignment re-enters the setter, so listeners see two Branch
                    // notifications, first for null and then for the new record. With no handler
                    // attached, the null is kept.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
