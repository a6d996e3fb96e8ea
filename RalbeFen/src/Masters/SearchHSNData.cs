/*
 * Holds the strings and selection flag shown for one HSN search entry, each as a property that
 * notifies listeners when assigned. Setters store the value and call OnPropertyChanged, which
 * raises the event and then, for the four string properties, swaps a null value for an empty
 * string by assigning through the setter again. Selected, being a bool, only raises the
 * notification.
 */
using System.ComponentModel;
namespace RalbeFen.Masters
{
   public class SearchHSNData : INotifyPropertyChanged
    {
        #region SearchHSN:String
        /// <summary>
        /// SearchHSN
        /// </summary>
        private string searchhSN = string.Empty;

        public string SearchHSN
        {
            get
            {
                return searchhSN;
            }
            set
            {
                searchhSN = value;
                OnPropertyChanged("SearchHSN");
            }
        }
        #endregion
        #region Description : string
        /// <summary>
        /// Description
        /// </summary>
        private string description = string.Empty;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        #endregion

        #region Selected : bool
        /// <summary>
        /// selected
        /// </summary>
        private bool selected = false;

        /// <summary>
        /// Selected has no branch in OnPropertyChanged, so each assignment raises exactly one
        /// notification, whether or not the value changed.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                OnPropertyChanged("Selected");
            }
        }
        #endregion

        #region BHSNName : string
        /// <summary>
        /// BHSNName
        /// </summary>
        private string bHSNName = string.Empty;
        /// <summary>
        /// Starts as an empty string, so reading it before any assignment never yields null.
        /// </summary>
        public string BHSNName
        {
            get
            {
                return bHSNName;
            }
            set
            {
                bHSNName = value;
                OnPropertyChanged("BHSNName");
            }
        }
        #endregion

        #region BHSNDescription : string
        /// <summary>
        /// BHSNDescription
        /// </summary>
        private string bHSNDescription = string.Empty;
        public string BHSNDescription
        {
            get
            {
                return bHSNDescription;
            }
            set
            {
                bHSNDescription = value;
                OnPropertyChanged("BHSNDescription");
            }
        }
        #endregion
        #region privatemethods
        /// <summary>
        /// Notifies first and then, when the named string property is null, sets it to
        /// string.Empty, which re-enters this method once more; setting Description to null with a
        /// handler attached raises "Description" twice, first with null and then with the empty
        /// string. With no handler attached, nothing is raised and the null is kept.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // SearchHSN and Description share an if/else chain while BHSNName and
                    // BHSNDescription are tested by separate ifs; since a name can match only one
                    // test, at most one branch runs either way.
                    if (propertyName.Equals("SearchHSN"))
                    {
                        if (SearchHSN == null)
                        {
                            SearchHSN = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Description"))
                    {
                        if (Description == null)
                        {
                            Description = string.Empty;
                        }
                    }
                    if (propertyName.Equals("BHSNName"))
                    {
                        if (BHSNName == null)
                        {
                            BHSNName = string.Empty;
                        }
                    }
                    if (propertyName.Equals("BHSNDescription"))
                    {
                        if (BHSNDescription == null)
                        {
                            BHSNDescription = string.Empty;
                        }
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Raised from every setter, including when the assigned value is unchanged, because the
        /// setters do not compare old and new values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
