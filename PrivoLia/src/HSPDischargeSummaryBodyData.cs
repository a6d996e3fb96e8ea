/*
 * Holds one medicine row of a discharge summary, adding medicine, quantity, route, frequency,
 * food, duration, line text and a row number to the patient basic info it inherits. Each setter
 * stores its value and calls the private FirePropertyChanged. That method raises PropertyChanged
 * for the given name and, for Medicines only, replaces a null value with a new CommonMstData. The
 * replacement depends on a handler being attached, so with no subscriber a null Medicines stays
 * null.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{ 
    public class HSPDischargeSummaryBodyData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Created empty so a new row has a medicine object to bind to before one is chosen.
        /// </summary>
        CommonMstData medicines = new CommonMstData();
        decimal qty = decimal.Zero;
        /// <summary>
        /// Text fields start as empty strings, so readers can use them without a null check unless
        /// null is assigned.
        /// </summary>
        string route = string.Empty;
        string frequency = string.Empty;
        string food = string.Empty;
        string duration = string.Empty;
        string lineInfo = string.Empty;
        /// <summary>
        /// Row number, 0 until a caller assigns one; nothing in this class numbers rows by itself.
        /// </summary>
        int rNo = 0;
        #endregion Variables

        #region Constructor

        public HSPDischargeSummaryBodyData()
        {
        }

        #endregion Constructor

        #region PropertyReturns

        public CommonMstData Medicines
        {
            get { return medicines; }
            // The value is stored before the notification. With a handler attached, assigning null
            // leads to a second "Medicines" notification once the empty replacement is set.
            set
            {
                medicines = value;
                FirePropertyChanged("Medicines");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public string Route
        {
            get { return route; }
            set
            {
                route = value;
                FirePropertyChanged("Route");
            }
        }

        public string Frequency
        {
            get { return frequency; }
            set
            {
                frequency = value;
                FirePropertyChanged("Frequency");
            }
        }

        public string Food
        {
            get { return food; }
            set
            {
                food = value;
                FirePropertyChanged("Food");
            }
        }

        public string Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                FirePropertyChanged("Duration");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
            }
        }
        #endregion PropertyReturns

        #region INotifyPropertyChanged Members

        /// <summary>
        /// function used to fire the property changed event to the handler        
        /// </summary>
        /// <param name="propertyName">string: parameter with the property name to be fired</param>
        private void FirePropertyChanged(string propertyName)
        {
            // Returns without doing anything when no handler is attached. Both the event and the
            // Medicines null replacement are skipped in that case.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Runs after handlers have already seen the new value. For example, Medicines
                    // = null with one subscriber raises "Medicines" with null, then sets a new
                    // CommonMstData, which raises "Medicines" again and stops because the value is
                    // no longer null.
                    if (propertyName == "Medicines")
                    {
                        if (Medicines == null)
                        {
                            Medicines = new CommonMstData();
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
    }
