/*
 * Holds the settings of a function column as eight bindable strings: a data source and member, a
 * condition with its value, a second member-condition-value triple, and a printable value. All of
 * them start empty rather than null. Every setter stores the value first and then raises
 * PropertyChanged with its own name.
 */
using System.ComponentModel;

namespace IxneTor
{
   public class FunctionColumnData:INotifyPropertyChanged
    {
        /// <summary>
        /// The Sub fields mirror Member, Condition and ConditionValue as a second triple. No code
        /// here links the two triples or checks what a condition string contains.
        /// </summary>
        private string data = string.Empty;
        private string member = string.Empty;
        private string condition = string.Empty;
        private string conditionValue = string.Empty;
        private string subMember = string.Empty;
        private string subCondition = string.Empty;
        private string subConditionValue = string.Empty;
        private string printableValue = string.Empty;
        public string Data
        {
            get { return data; }
            set
            {
                data = value;
                FirePropertyChanged("Data");
            }
        }
        public string Member
        {
            get { return member; }
            set
            {
                member = value;
                FirePropertyChanged("Member");
            }
        }
        public string Condition
        {
            get { return condition; }
            set
            {
                condition = value;
                FirePropertyChanged("Condition");
            }
        }
        public string ConditionValue
        {
            get { return conditionValue; }
            set
            {
                conditionValue = value;
                FirePropertyChanged("ConditionValue");
            }
        }
        public string SubMember
        {
            get { return subMember; }
            set
            {
                subMember = value;
                FirePropertyChanged("SubMember");
            }
        }
        public string SubCondition
        {
            get { return subCondition; }
            set
            {
                subCondition = value;
                FirePropertyChanged("SubCondition");
            }
        }
        public string SubConditionValue
        {
            get { return subConditionValue; }
            set
            {
                subConditionValue = value;
                FirePropertyChanged("SubConditionValue");
            }
        }
        /// <summary>
        /// PrintableValue is stored apart from Data, so setting one never updates the other.
        /// </summary>
        public string PrintableValue
        {
            get { return printableValue; }
            set
            {
                printableValue = value;
                FirePropertyChanged("PrintableValue");
            }
        }
        /// <summary>
        /// PropertyChanged stays null until a view subscribes, so early assignments are kept but
        /// raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only for a non-empty name with a handler attached. It raises on every set, even
        /// when the value is unchanged.
        /// </summary>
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
    }
}
