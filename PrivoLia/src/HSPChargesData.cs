/*
 * Holds one charge line for data binding: the selected charge master entry, its amount, a master
 * id, and an error label with its tool tip text. Each property setter stores the value and then
 * calls FirePropertyChanged. That method raises PropertyChanged and, for Charges only, replaces a
 * null entry with a new CommonMstData.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class HSPChargesData : INotifyPropertyChanged
    {

        #region Variables

        /// <summary>
        /// Starts as an empty CommonMstData so bound members of Charges have an object from
        /// construction; a null can still be stored later through the setter.
        /// </summary>
        CommonMstData charges = new CommonMstData();
        decimal amount = decimal.Zero;

        long mstId;

        /// <summary>
        /// ErrorLabel and ToolTip start as empty strings, not null, so bound text shows nothing
        /// until a message is assigned.
        /// </summary>
        string errorLabel = string.Empty;
        string toolTip = string.Empty;


        #endregion Variables

        #region Constructor

        public HSPChargesData()
        {
        }

        #endregion

        #region Property Returns

        public CommonMstData Charges
        {
            get { return charges; }
            // With a handler attached, setting null raises "Charges" twice: once with null, then
            // again from the nested set that installs a new CommonMstData.
            set
            {
                charges = value;

                FirePropertyChanged("Charges");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;

                FirePropertyChanged("Amount");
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
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }


    
        #endregion Property Returns

        #region INotifyPropertyChanged Members

        /// <summary>
        /// function used to fire the property changed event to the handler        
        /// </summary>
        /// <param name="propertyName">string: parameter with the property name to be fired</param>
        private void FirePropertyChanged(string propertyName)
        {
            // Without a subscriber the method returns at once, so the null replacement below never
            // runs and Charges can stay null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The event fires before the replacement, so handlers first read Charges as
                    // null. The nested setter call ends the recursion because its own pass finds a
                    // non-null value.
                    if (propertyName.Equals("Charges"))
                    {
                        if (Charges == null)
                        {
                            Charges = new CommonMstData();
                        }
                    }

                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
