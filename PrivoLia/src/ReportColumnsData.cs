/*
 * Describes one report grid column: the data member it binds, its caption, width and data type,
 * and whether it needs a total. The setters of ColumnWidth, ColumnDataType, RequiredTotal and
 * BindingMember raise PropertyChanged through FireProperyChanged, so a bound grid can update. The
 * field initialisers supply the starting values.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ReportColumnsData : INotifyPropertyChanged
    {
        #region -Variables Declaration-
        private string bindingMember = string.Empty;
        /// <summary>
        /// RequiredTotal is an int that starts at 0, and nothing here limits it to 0 or 1.
        /// </summary>
        private int requiredTotal = 0;
        private string columnDataType = string.Empty;
        /// <summary>
        /// New columns start 100 units wide.
        /// </summary>
        private double columnWidth = 100;
        private string columnCaption = string.Empty;
        #endregion
        #region -Constructors-
        public ReportColumnsData()
        {
        }
        #endregion

        #region -Notify Property Changed-
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty. The name
        /// passed must match the property name exactly, or bindings on that property won't refresh.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion /*END - Notify Property Changed-*/

        public string ColumnCaption
        {
            get
            {
                return this.columnCaption;
            }
            set
            {
                this.columnCaption = value;
            }
        }
        public double ColumnWidth
        {
            get
            {
                return this.columnWidth;
            }
            set
            {
                this.columnWidth = value;
                FireProperyChanged("ColumnWidth");
            }
        }
        public string ColumnDataType
        {
            get { return columnDataType; }
            set
            {
                columnDataType = value;
                FireProperyChanged("ColumnDataType");
            }
        }
        public int RequiredTotal
        {
            get
            {
                return requiredTotal;
            }
            set
            {
                requiredTotal = value;
                FireProperyChanged("RequiredTotal");
            }

        }
        public string BindingMember
        {
            get
            {
                return bindingMember;
            }
            set
            {
                bindingMember = value;
                FireProperyChanged("BindingMember");
            }
        }
    }    
}
