/*
 * Links an export column, described by its display name, binding path and data type, to a mapping
 * field and a column index. Each of the five setters stores its value and then raises
 * PropertyChanged with the property name, so a bound grid can show and edit the mapping. All
 * strings start empty and ColumnIndex starts at 0.
 */
using System;
using System.Web;
using System.ComponentModel;


namespace PrivoLia
{
    public class ExportMappingColumnsData : INotifyPropertyChanged
    {
        private String designName = String.Empty;
        private String bindingPath = String.Empty;
        private String dataType = String.Empty;
        private String mappingField = String.Empty;
        private int columnIndex=0;
        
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


        /// <summary>
        /// MappingField is free text, and nothing here checks it against BindingPath or DesignName.
        /// </summary>
        public String MappingField 
        {
            get
            {
                return mappingField;
            }
            set
            {
                mappingField = value;
                FirePropertyChanged("MappingField");
            }
        }

        /// <summary>
        /// ColumnIndex starts at 0, so an instance that was never assigned cannot be told apart
        /// from one mapped to index 0.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return columnIndex;
            }
            set
            {
                columnIndex = value;
                FirePropertyChanged("ColumnIndex");
            }
        }
    #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// If there is no subscriber, or the name is null or empty, this does nothing. Otherwise it
        /// raises PropertyChanged with this object as sender.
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
