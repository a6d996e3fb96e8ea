/*
 * Holds one column's display and schema settings (caption, width, position, column, table, data
 * type, required flag, tab, address) with its menu item, module and submodule, and raises
 * PropertyChanged on every set so bound views refresh. Each setter stores the value first, then
 * calls OnPropertyChanged. When a listener is attached, a null Module, SubModule, TableName or
 * DataType is swapped for a default through a second setter call, so listeners see two
 * notifications. With no listener, nulls are kept.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace ZendaVan.Masters
{
    public class MstColumnPropertiesData : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged EventHandler this will fire pointing to our event name
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// MenuItem, SubModule and Module start as new instances, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private CommonMstData menuItem = new CommonMstData();

        public CommonMstData MenuItem
        {
            get { return menuItem; }
            set { menuItem = value; OnPropertyChanged("MenuItem"); }
        }

        private MstType subModule = new MstType();

        public MstType SubModule
        {
            get { return subModule; }
            set { subModule = value; OnPropertyChanged("SubModule"); }
        }

        private MstType module = new MstType();

        public MstType Module
        {
            get { return module; }
            set { module = value; OnPropertyChanged("Module"); }
        }

        private int position = 0;
        public int Position
        {
            get { return position; }
            set { position = value; OnPropertyChanged("Position"); }
        }

        private int requiredTabNames = 0;

        public int RequiredTabNames
        {
            get
            {
                return requiredTabNames;
            }
            set
            {
                requiredTabNames = value;
                OnPropertyChanged("RequiredTabNames");
            }
        }


        private string caption = string.Empty;
        public string Caption
        {
            get { return caption; }
            set { caption = value; OnPropertyChanged("Caption"); }
        }

        private double width = 0;
        public double Width
        {
            get { return width; }
            set { width = value; OnPropertyChanged("Width"); }
        }

        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; OnPropertyChanged("ColumnName"); }
        }


        private string tableName = string.Empty;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; OnPropertyChanged("TableName"); }
        }

        private string dataType = string.Empty;
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; OnPropertyChanged("DataType"); }
        }

        private bool isRequired = false;
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; OnPropertyChanged("IsRequired"); }
        }
        private string tabName = string.Empty;
        public string TabName
        {
            get { return tabName; }
            set { tabName = value; OnPropertyChanged("TabName"); }
        }

        private string address = string.Empty;
        public string Address
        {
            get { return address; }
            set { address = value; OnPropertyChanged("Address"); }
        }
        /// <summary>
        /// this fires the event if someone happens to be listening
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // The null defaults below run only while PropertyChanged has a subscriber; with none,
            // a null Module or DataType stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners receive this notification with the raw value, including null,
                    // before any replacement below runs.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Module"))
                    {
                        // Assigning through the property re-enters this method with "Module" and
                        // raises a second event; the recursion ends because the new value is
                        // non-null.
                        if (Module == null)
                        {
                            Module = new MstType();
                        }
                    }
                    else if (propertyName.Equals("SubModule"))
                    {
                        if (SubModule == null)
                        {
                            SubModule = new MstType();
                        }
                    }
                    else if (propertyName.Equals("TableName"))
                    {
                        // For example, setting TableName to null with a listener attached ends
                        // with string.Empty after two notifications.
                        if (TableName == null)
                        {
                            TableName = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("DataType"))
                    {
                        // DataType follows the same pattern as TableName: a null value becomes
                        // string.Empty through a second setter call.
                        if (DataType == null)
                        {
                            DataType = string.Empty;
                        }
                    }
                }
            }
        }
    }
}
