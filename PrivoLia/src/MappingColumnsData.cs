/*
 * Holds one mapping between a column index, a mapping column name and a display name. All three
 * values are given at construction and can be changed later through notifying setters. Because
 * there is no parameterless constructor, every instance must be created with all three values.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace PrivoLia
{
    public class MappingColumnsData : INotifyPropertyChanged
    {
        private int columnIndexNo = 0;
        private String mappingColumn = String.Empty;
        private String designName = String.Empty;

        public int ColumnIndexNo
        {
            get
            {
                return columnIndexNo;
            }
            set
            {
                columnIndexNo = value;
                FirePropertyChanged("ColumnIndexNo");
            }
        }

        public String MappingColumn
        {
            get
            {
                return mappingColumn;
            }
            set
            {
                mappingColumn = value;
                FirePropertyChanged("MappingColumn");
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

        /// <summary>
        /// The constructor writes the fields directly instead of going through the setters, so
        /// building an object raises no PropertyChanged. This is also why nothing can be subscribed
        /// to the event at this point. The string arguments are stored as given, null included.
        /// </summary>
        public MappingColumnsData(int columnIndex, String strMappingColumn, String strDesignName)
        {
            columnIndexNo = columnIndex;
            mappingColumn = strMappingColumn;
            designName = strDesignName;
        }
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter calls this after storing its value. It does nothing when there is no
        /// subscriber or when the name is null or empty.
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
