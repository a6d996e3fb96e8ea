/*
 * Represents one row of a master-data import as a change-notifying object whose Name and Type
 * drive a shared error marker. Their setters raise PropertyChanged, then IsValid rewrites
 * ErrorLabel and ToolTip, which notify in turn, so one assignment can raise several events.
 */
using System;
using TalleTor.DataModel;
using System.ComponentModel;
using System.Windows;
namespace PrivoLia
{
    public class AdvanceImportMasterData : INotifyPropertyChanged
    {
        private string name = string.Empty;
        private string group = string.Empty;
        private MstTypeWithGroupListData type;
        private string code = string.Empty;
        private string description = string.Empty;
        private string errorLabel = String.Empty;
        private string toolTip = string.Empty;
        private long mstId = 0;
        public AdvanceImportMasterData()
        {
            type = new MstTypeWithGroupListData();
     
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Drops null or empty names, and notifies before the Type check, so listeners reading Type
        /// during the first "Type" event see null.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (!String.IsNullOrEmpty(propertyName))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // When Type is set to null, it is replaced with a new instance, which raises
                // "Type" a second time.
                if (propertyName == "Type")
                {
                    if (Type == null)
                    {
                        // Goes back through the Type setter and re-enters this method; the new
                        // value is non-null, so this runs only once.
                        Type = new MstTypeWithGroupListData();
                    }
                }
            }
        }
        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }
        public string Name
        {
            get
            {
                return name; 
            }
            set
            {
                name = value; 
                FirePropertyChanged("Name");
                 IsValid(name); 
            }
        }
        /// <summary>
        /// Takes the value to check, not a field name; Name and Type share one marker, so whichever
        /// was set last wins, e.g. an empty Type.Name after a valid Name shows "*" again.
        /// </summary>
        private void IsValid(string fieldname) 
        { 
            if (string.IsNullOrEmpty(fieldname))
            { ErrorLabel = "*"; 
            ToolTip = "Name Should not be Empty"; 
            } 
            else 
            { 
                ErrorLabel = "";
                ToolTip = ""; 
            } 
        }
        public string Group { get { return group; } set { group = value; FirePropertyChanged("Group"); } }
        /// <summary>
        /// A null value has already been replaced inside FirePropertyChanged when type.Name is
        /// read, so IsValid checks the new instance's Name.
        /// </summary>
        public MstTypeWithGroupListData Type { get { return type; } set { type = value; FirePropertyChanged("Type"); IsValid(type.Name); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
    }
    
}
