/*
 * Holds a color choice plus the error text, tooltip and master name shown with it, each raising
 * PropertyChanged on set. When a handler is attached, setting Color to null makes
 * FirePropertyChanged assign a new empty CommonMstData, which raises a second Color event. With no
 * handler attached, nothing is raised and a null Color stays null.
 */
using BrivaVio;
using System.ComponentModel;

namespace PrivoLia
{
    public class VehicleModelColorData : INotifyPropertyChanged
    {
        #region "Properties"

        private CommonMstData color = new CommonMstData();

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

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

        private string masterName = string.Empty;

        public string MasterName
        {
            get { return masterName; }
            set { masterName = value; FirePropertyChanged("MasterName"); }
        }

        #endregion "Properties"

        public VehicleModelColorData()
        { }

        #region "Fire Field Properties"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing, including the null replacement, when no handler is attached or the name is
        /// empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion "FireFieldProperties"
    }
}
