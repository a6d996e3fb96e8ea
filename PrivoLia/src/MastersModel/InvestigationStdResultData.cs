/*
 * Holds one row of an investigation's standard results: a test name, a standard result, a menu
 * item id, a row number, a selection flag, an error label, a tooltip and a separate Resultstd
 * text. Most setters store the value and call FirePropertyChanged, which only raises
 * PropertyChanged with the property's name. There are no fix-ups or cross-property rules, and no
 * value is validated.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    public class InvestigationStdResultData : INotifyPropertyChanged
    {
        public String TestName
        {
            get
            {
                return testName;
            }
            set
            {
                testName = value;
                FirePropertyChanged("TestName");
            }
        }
        public String StdResult
        {
            get
            {
                return stdresult;
            }
            set
            {
                stdresult = value;
                FirePropertyChanged("StdResult");
            }
        }

        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        /// <summary>
        /// RNo and Selectd raise no change event, so anything bound to them does not hear about
        /// updates made in code.
        /// </summary>
        public int RNo
        {
            get
            {
                return rNo;
            }
            set
            {
                rNo = value;
            }
        }
        /// <summary>
        /// Selectd is a plain int flag with no range check; any value is stored as given.
        /// </summary>
        public int Selectd
        {
            get
            {
                return  selectd;
            }
            set
            {
                selectd = value;
            }
        }
        /// <summary>
        /// ErrorLabel and ToolTip raise events like the data properties, so a view bound to them
        /// refreshes when a message is set or cleared.
        /// </summary>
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
        /// <summary>
        /// Resultstd has its own field and event name, separate from StdResult; setting one never
        /// changes the other.
        /// </summary>
        public string Resultstd
        {
            get { return resultstd; }
            set
            {
                resultstd = value;
                FirePropertyChanged("Resultstd");

            }
        }

        /// <summary>
        /// The event stays null until a handler subscribes, and FirePropertyChanged then does
        /// nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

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

        /// <summary>
        /// The strings start empty rather than null and the ints at zero, so a new row reads as
        /// blank.
        /// </summary>
        string testName = string.Empty;
        string stdresult = string.Empty;
        int menuItemId = 0;
        int rNo = 0;
        int selectd = 0;
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        string resultstd = string.Empty;
    }
   
}
