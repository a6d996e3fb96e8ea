/*
 * Holds one report condition as a bindable object: four string properties and a boolean flag, each
 * setter storing its value and then calling FirePropertyChanges with the property's name. That
 * helper raises PropertyChanged. For Criteria, BindingMember and Operators, it then turns a null
 * value into an empty string by assigning the property again, which raises a second notification.
 * The whole helper is skipped when nothing is subscribed, so without a subscriber a null
 * assignment stays null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ReportConfigConditionsData : INotifyPropertyChanged
    {
        public bool NewConditionFormat
        {
            get { return newConditionFormat; }
            set
            {
                newConditionFormat = value;
                FirePropertyChanges("NewConditionFormat");
            }
        }
        /// <summary>
        /// Starts as an empty string, but a later null assignment is only turned back into an empty
        /// string while PropertyChanged has a subscriber.
        /// </summary>
        string bindingMember = string.Empty;
        
        public string Operators
        {
            get { return operators; }
            set
            {
                operators = value;
                FirePropertyChanges("Operators");
            }
        }

        public string BindingMember
        {
            get { return bindingMember; }
            set
            {
                bindingMember = value;
                FirePropertyChanges("BindingMember");
            }
        }

        string criteria = string.Empty;

        public string Criteria
        {
            get { return criteria; }
            set
            {
                criteria = value;
                FirePropertyChanges("Criteria");
            }
        }
        /// <summary>
        /// Backing field for Value; unlike Criteria, BindingMember and Operators, a null assigned
        /// here is stored and left as null.
        /// </summary>
        string strvalue = string.Empty;

        public string Value
        {
            get { return strvalue; }
            set
            {
                strvalue = value;
                FirePropertyChanges("Value");
            }
        }
        string operators = string.Empty;
        /// <summary>
        /// Plain flag with no reaction in FirePropertyChanges beyond the notification itself.
        /// </summary>
        bool newConditionFormat = false;

        public ReportConfigConditionsData()
        { 
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Raise the PropertyChanged event passing the name of the property whose value has changed.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning String.Empty re-enters this method under the same name and raises
                    // a second notification; that second pass finds a non-null value, so the
                    // recursion stops after one extra call.
                    if (propertyName.Equals("Criteria"))
                    {
                        if (Criteria == null)
                            Criteria = String.Empty;
                    }
                    else if (propertyName.Equals("BindingMember"))
                    {
                        if (BindingMember == null)
                            BindingMember = String.Empty;
                    }
                    else if (propertyName.Equals("Operators"))
                    {
                        if (Operators == null)
                            Operators = String.Empty;
                    }
                }
            }
        }
    }

}
