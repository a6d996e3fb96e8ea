/*
 * Holds one rule row for colouring report columns as bindable strings: a member, an operator, up
 * to two values, a colour and a display colour. Each setter except DisplayColor raises
 * PropertyChanged.
 */
using System.Windows;
using System.Windows.Media;
using System.Xml.XPath;
using System.ComponentModel;
namespace PrivoLia
{
    public class ReportColumnsColorAssigningWindowData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// All fields start as empty strings, so bound text never sees null until a caller sets it.
        /// </summary>
        private string member = string.Empty;
        private string _operator = string.Empty;
        private string value1 = string.Empty;
        private string value2 = string.Empty;
        private string color = string.Empty;
        private string displayColor = string.Empty;
        #endregion

        #region Public Properties
        public string Member
        {
            get { return member; }
            set
            {
                member = value;
                FirePropertyChanges("Member");
            }
        }

        public string Operator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                FirePropertyChanges("Operator");
            }
        }

        public string Value1
        {
            get { return value1; }
            set
            {
                value1 = value;
                FirePropertyChanges("Value1");
            }
        }

        public string Value2
        {
            get { return value2; }
            set
            {
                value2 = value;
                FirePropertyChanges("Value2");
            }
        }
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        /// <summary>
        /// Setting DisplayColor sends no change notice, so a bound view does not refresh when only
        /// this value changes.
        /// </summary>
        public string DisplayColor
        {
            get { return displayColor; }
            set
            {
                displayColor = value;
            }
        }
        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised only when a handler is attached and the name is not empty. Callers
        /// pass literal strings, so renaming a property means changing its string too.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
