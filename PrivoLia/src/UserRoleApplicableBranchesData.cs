/*
 * A bindable row pairing a branch with its error and tooltip text. Branch starts as an empty
 * CommonMstData, and each setter raises PropertyChanged through FirePropertyChanged.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class UserRoleApplicableBranchesData : INotifyPropertyChanged
    {

        private CommonMstData branch;
        private string errorLabel = string.Empty;
        private string tooltip = string.Empty;

        #region << constructor >>
        public UserRoleApplicableBranchesData()
        {
            // Without a subscriber the null replacement never runs, so this default is what keeps
            // Branch non-null at first.
            branch = new CommonMstData();
            
        }
        #endregion

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return tooltip; }
            set { tooltip = value; FirePropertyChanged("ToolTip"); }
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            //if branch is null then create object.

            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the null check. With a subscriber, assigning null to
                    // Branch first notifies with null. The replacement then sets Branch again,
                    // which raises a second Branch notification carrying the new object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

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
        #endregion
    }
}
