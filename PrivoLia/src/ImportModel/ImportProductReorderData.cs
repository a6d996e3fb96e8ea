/*
 * Holds one row of a product reorder import for binding: the branch and location plus reorder,
 * minimum and maximum levels. Each setter stores its value and raises PropertyChanged. While a
 * handler is attached, FirePropertyChanged replaces a null Branch or Location with a new empty
 * object. Product has no validation here, so ErrorLabel and ToolTip change only when set directly.
 */
namespace PrivoLia.ImportModel
{
#pragma warning disable 1591
    using System.ComponentModel;
    using TalleTor.Constants;

    public class ImportProductReorderData : INotifyPropertyChanged
    {
        #region Variable Declaration
        private string product = string.Empty;
        private PartyMstData branch;
        private CommonMstData location;
        /// <summary>
        /// The three levels are independent decimals. Nothing checks that MinLevel is at most
        /// ReorderLevel, that ReorderLevel is at most MaxLevel, or that any level is non-negative.
        /// </summary>
        private decimal reorderLevel = 0;
        private decimal minLevel = 0;
        private decimal maxLevel = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        #endregion

        #region Constructor
        /// <summary>
        /// Creates Branch and Location so a new row never exposes null for them until null is
        /// assigned.
        /// </summary>
        public ImportProductReorderData()
        {
            branch = new PartyMstData();
            location = new CommonMstData();
        }
        #endregion Constructor

        #region Public Member


        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");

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
        #endregion Public Member

        #region Property Changed Event Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Acts only with a subscriber and a non-empty name. A null Branch or Location is first
        /// reported as null, then replaced through its setter, which raises the same name once more
        /// with the new object.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }

                    if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
