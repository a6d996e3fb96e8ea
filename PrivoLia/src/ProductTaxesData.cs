/*
 * Holds one tax-setting record (a tax class, a tax rate, an effective-from date and a master id)
 * as a bindable object that reports each property assignment through PropertyChanged. Each setter
 * stores its value and then calls FirePropertyChanged with the property's name. That method raises
 * the event only when a handler is subscribed. For TaxClass and TaxRate it also replaces a null
 * value with a fresh CommonMstData, which reenters the setter and raises a second event.
 * Subscriptions go through a lock-free add/remove pair, and three read-only properties format the
 * effective date as text.
 */
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// Has the members data as in Config.TaxingClass Table
    /// </summary>
    public class ProductTaxesData : INotifyPropertyChanged
    {
        private long transId;
        private long mstId;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// Starts as the local clock reading taken when the object is constructed, including the
        /// time of day.
        /// </summary>
        private System.DateTime effectiveFrom = System.DateTime.Now;

        /// <summary>
        /// Backed by masterName, which is declared further down. Like every setter here, it raises
        /// a notification on each assignment, even when the new value equals the old one.
        /// </summary>
        public string MasterName
        {
            get { return masterName; }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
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

        /// <summary>
        /// Transaction ID 
        /// </summary>       
        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// Mster ID
        /// </summary>
        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// Effective date from
        /// </summary>
        public System.DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// Rebuilt from effectiveFrom on every read. Month and day are zero-padded to two digits,
        /// the hyphens are literal and the time of day is dropped. Assigning EffectiveFrom raises a
        /// notice named only EffectiveFrom, so a binding on this string sees the change only if it
        /// also watches that name.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return effectiveFrom.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Uses the same parts as DateAsyyyyMMdd in day-month-year order, so day 5 of month 3 gives
        /// 05-03 followed by the year.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return effectiveFrom.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return effectiveFrom.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Class name
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Assigning null stores null and raises TaxClass. If a handler is attached,
        /// FirePropertyChanged then assigns a new CommonMstData, which raises TaxClass a second
        /// time with a non-null value.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Rate 
        /// </summary>
        private CommonMstData taxRate = new CommonMstData();
        public CommonMstData TaxRate
        {
            get { return taxRate; }
            set
            {
                taxRate = value;
                FirePropertyChanged("TaxRate");
            }
        }

        private string masterName = string.Empty;
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Holds the combined invocation list of all subscribers, or null when there are none. Add
        /// and remove swap it atomically.
        /// </summary>
        private PropertyChangedEventHandler PropertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Reads the current list, builds a new one with value appended, and installs it only
            // if the field still holds what was read. If another thread changed the field in the
            // meantime, the loop retries with the newer list, so concurrent subscriptions are not
            // lost.
            add
            {
                PropertyChangedEventHandler _currentPropertyChangedHandler = PropertyChangedEvent;
                PropertyChangedEventHandler _PropertyChangedHandler;
                do
                {
                    _PropertyChangedHandler = _currentPropertyChangedHandler;
                    PropertyChangedEventHandler _newPropertyChangedHandler =
                        (PropertyChangedEventHandler)System.Delegate.Combine(_PropertyChangedHandler, value);
                    _currentPropertyChangedHandler =
                        System.Threading.Interlocked.
                        CompareExchange<PropertyChangedEventHandler>
                        (ref PropertyChangedEvent, _newPropertyChangedHandler, _PropertyChangedHandler);

                } while (_currentPropertyChangedHandler != _PropertyChangedHandler);
            }
            // Uses the same compare-and-swap retry as add. Delegate.Remove drops the last matching
            // occurrence and leaves the list unchanged when value is not subscribed.
            remove
            {
                PropertyChangedEventHandler _currentPropertyChangedHandler = PropertyChangedEvent;
                PropertyChangedEventHandler _PropertyChangedHandler;
                do
                {
                    _PropertyChangedHandler = _currentPropertyChangedHandler;
                    PropertyChangedEventHandler _newPropertyChangedHandler =
                        (PropertyChangedEventHandler)System.Delegate.Remove(_PropertyChangedHandler, value);
                    _currentPropertyChangedHandler =
                        System.Threading.Interlocked.
                        CompareExchange<PropertyChangedEventHandler>
                        (ref PropertyChangedEvent,
                        _newPropertyChangedHandler,
                        _PropertyChangedHandler);

                } while (_currentPropertyChangedHandler != _PropertyChangedHandler);
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChangedEvent != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    //Notify prop changed
                    this.PropertyChangedEvent(
                        this,
                        new PropertyChangedEventArgs(propertyName));

                    // The null replacement sits inside the subscriber check, so with no handler
                    // attached a null TaxClass or TaxRate stays null. The replacement assignment
                    // reenters this method with a non-null value, which ends the recursion after
                    // one level.
                    if (propertyName == "TaxClass")
                    {
                        //Take care of nulls
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxRate")
                    {
                        //Take care of nulls
                        if (TaxRate == null)
                        {
                            TaxRate = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion

    }
}
