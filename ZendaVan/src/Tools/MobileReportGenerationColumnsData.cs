/*
 * Describes one report column for binding: name, binding path, data type, caption, sort text,
 * position, a width starting at 100, several integer values starting at 0, an MstType and a
 * Properties string. Every setter raises PropertyChanged through FirePropertyChanged. When
 * handlers are attached, FirePropertyChanged replaces a null MstType with a new one by re-entering
 * the MstType setter. Styling is kept in the public proprtiesdata field, a
 * MobileReportGenerationData object that raises its own change events.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace ZendaVan.Tools
{
    public class MobileReportGenerationColumnsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                FirePropertyChanged("ColumnName");
            }
        }

        string binding = string.Empty;
        public string Binding
        {
            get { return binding; }
            set
            {
                binding = value;
                FirePropertyChanged("Binding");
            }
        }

        string dataType = string.Empty;
        public string DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                FirePropertyChanged("DataType");
            }
        }

        int position = 0;
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                FirePropertyChanged("Position");
            }
        }

        string caption = string.Empty;
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                FirePropertyChanged("Caption");
            }
        }

        string orderBy = string.Empty;
        public string OrderBy
        {
            get { return orderBy; }
            set
            {
                orderBy = value;
                FirePropertyChanged("OrderBy");
            }
        }

        /// <summary>
        /// Default width is 100. The setter takes any int, including zero or negative values,
        /// without checking.
        /// </summary>
        int width = 100;
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                FirePropertyChanged("Width");
            }
        }

        /// <summary>
        /// Unlike UserRole in MobileReportDetailsData, this setter has no null fallback of its own.
        /// If null is assigned while no handler is attached, MstType stays null.
        /// </summary>
        MstType mstType = new MstType();
        public MstType MstType
        {
            get { return mstType; }
            set
            {
                mstType = value;
                FirePropertyChanged("MstType");
            }
        }

        int multiSelection = 0;
        public int MultiSelection
        {
            get { return multiSelection; }
            set
            {
                multiSelection = value;
                FirePropertyChanged("MultiSelection");
            }
        }

        int isHidden = 0;
        public int IsHidden
        {
            get { return isHidden; }
            set
            {
                isHidden = value;
                FirePropertyChanged("IsHidden");
            }
        }

        int wrap = 0;
        public int Wrap
        {
            get { return wrap; }
            set
            {
                wrap = value;
                FirePropertyChanged("Wrap");
            }
        }

        int isTotal = 0;
        public int IsTotal
        {
            get { return isTotal; }
            set
            {
                isTotal = value;
                FirePropertyChanged("IsTotal");
            }
        }

        string properties = string.Empty;
        public string Properties
        {
            get { return properties; }
            set
            {
                properties = value;
                FirePropertyChanged("Properties");
            }
        }

        /// <summary>
        /// This is a public field, not a property, so swapping in a new object raises no event on
        /// this column. Edits inside it raise events only on the nested object's own
        /// PropertyChanged. Nothing in this class links it to the Properties string.
        /// </summary>
        public MobileReportGenerationData proprtiesdata = new MobileReportGenerationData();

        private void FirePropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    // The MstType handlers run before the replacement, so they see null first.
                    // They then get a second MstType event once the new object is set.
                    if (PropertyName.Equals("MstType"))
                    {
                        if (MstType == null)
                        {
                            MstType = new MstType();
                        }
                    }
                }
            }
        }
    }
}
