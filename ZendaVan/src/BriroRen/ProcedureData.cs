/*
 * Holds one procedure's id, name, code and parameter text, and tells bound listeners through
 * PropertyChanged after each property is set.
 */
using System.ComponentModel;

namespace ZendaVan.BriroRen
{
    public class ProcedureData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 0 until a caller assigns an id.
        /// </summary>
        private long procedureId = 0;
        public long ProcedureId
        {
            get { return procedureId; }
            set
            {
                // Each assignment raises the event, even when the new value equals the old one.
                procedureId = value;
                OnPropertyChanged("ProcedureId");
            }
        }


        /// <summary>
        /// String fields start empty, but setters store whatever is assigned, including null.
        /// </summary>
        private string procedureName = string.Empty;
        public string ProcedureName
        {
            get { return procedureName; }
            set
            {
                procedureName = value;
                OnPropertyChanged("ProcedureName");
            }
        }

        private string procedureCode = string.Empty;
        public string ProcedureCode
        {
            get { return procedureCode; }
            set
            {
                procedureCode = value;
                OnPropertyChanged("ProcedureCode");
            }
        }

        private string procedureparameter = string.Empty;
        public string ProcedureParameter
        {
            get { return procedureparameter; }
            set
            {
                procedureparameter = value;
                OnPropertyChanged("ProcedureParameter");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is subscribed or the name is null or empty; otherwise
        /// sends this object as the sender.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }


}
