/*
 * Describes one column available for export. It holds a display name, a binding path into the row
 * object, a data type label and an element number. Every setter stores its value and then raises
 * PropertyChanged with the property's name, so any bound view updates as columns are edited.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace PrivoLia
{
    public class ExportColumnsData : INotifyPropertyChanged
    {
        private String designName = String.Empty;
        private String bindingPath = String.Empty;
        private String dataType = String.Empty;
        private int elementNo = 0;

        /// <summary>
        /// ElementNo is a plain int that starts at 0. Nothing here checks that it is unique or in
        /// range among the columns.
        /// </summary>
        public int ElementNo
        {
            get
            {
                return elementNo;
            }
            set
            {
                elementNo = value;
                FirePropertyChanged("ElementNo");
            }
        }

        public String DesignName
        {
            get
            {
                return designName;
            }
            set
            {
                designName = value;
                FirePropertyChanged("DesignName");
            }
        }

        public String BindingPath
        {
            get
            {
                return bindingPath;
            }
            set
            {
                bindingPath = value;
                FirePropertyChanged("BindingPath");
            }
        }

        public String DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
                FirePropertyChanged("DataType");
            }
        }
        
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when there is a subscriber and the name is not null or empty. Each
        /// setter passes its own property name.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

    }
}
