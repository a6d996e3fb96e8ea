/*
 * Holds one item's reorder settings (reorder, minimum and maximum levels) as a bindable object,
 * with the branch and location they apply to plus error and tooltip text. Every setter stores the
 * value and then calls FirePropertyChanged. That method notifies handlers and, for Branch and
 * Location, swaps a null value for a new empty instance. Branch and Location start as new
 * instances, so they are null only if set so explicitly.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ItemReorderData:INotifyPropertyChanged
    {
        private int mstId=0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// The three levels are stored as given; nothing in this class checks their order or sign.
        /// </summary>
        private decimal reorderLevel=0;
        private decimal minLevel=0;
        private decimal maxLevel=0;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData location=new CommonMstData();

        /// <summary>
        /// Nothing is raised, and no null is replaced, unless a handler is attached and the name is
        /// non-empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null Branch is replaced only after handlers have already seen the null.
                    // The replacement goes through the setter, so handlers receive a second Branch
                    // notification carrying the new empty PartyMstData. That pass ends because
                    // Branch is no longer null. Location follows the same path with CommonMstData.
                    if (propertyName == "Branch")
                    {

                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                }
            }
        }

        #region PropertyVariables

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public int MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public decimal ReorderLevel
        {
            get
            {
                return reorderLevel;
            }
            set
            {
                reorderLevel = value;
                FirePropertyChanged("ReorderLevel");
            }
        }
        public decimal MinLevel
        {
            get
            {
                return minLevel;
            }
            set
            {
                minLevel = value;
                FirePropertyChanged("MinLevel");
            }
        }
        public decimal MaxLevel
        {
            get
            {
                return maxLevel;
            }
            set
            {
                maxLevel = value;
                FirePropertyChanged("MaxLevel");
            }
        }
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        } 
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
