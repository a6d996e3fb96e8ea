/*
 * Holds stock reorder limits for one product at a branch and location, plus error label and
 * tooltip text for showing messages. Every setter stores its value and raises PropertyChanged
 * through FirePropertyChanged. The reorder, minimum and maximum levels are stored exactly as
 * given, with no comparison between them in this class. Branch and Location start as empty
 * objects; while a listener is attached, a null assignment is replaced with a fresh PartyMstData
 * or CommonMstData.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductReorderData : INotifyPropertyChanged
    {
        #region PROPERTIES
     
        string errorLabel = string.Empty;
        string toolTip = string.Empty;

        int mstId = 0;
        decimal reorderLevel = 0;
        decimal minLevel = 0;
        decimal maxLevel = 0;
        /// <summary>
        /// Branch is a PartyMstData while Location is a CommonMstData, so the two null replacements
        /// below create different types.
        /// </summary>
        PartyMstData branch = new PartyMstData();
        CommonMstData location = new CommonMstData();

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

        public  int MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public decimal ReorderLevel
        {
            get { return reorderLevel; }
            set
            {
                reorderLevel = value;
                FirePropertyChanged("ReorderLevel");
            }
        }

        public decimal MinLevel
        {
            get { return minLevel; }
            set
            {
                minLevel = value;
                FirePropertyChanged("MinLevel");
            }
        }
     
        public decimal MaxLevel
        {
            get { return maxLevel; }
            set
            {
                maxLevel = value;
                FirePropertyChanged("MaxLevel");
            }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        #endregion PROPERTIES

        #region ProertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler exists and the name is non-empty. The null
        /// replacement happens after listeners have already seen the null value, so they get a
        /// second notification carrying the new instance.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each branch checks only the property that was just named, so setting Branch
                    // never touches Location, and vice versa.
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

        #endregion ProertyChange

    }
}
