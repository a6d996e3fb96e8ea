/*
 * Adds a Selected flag to the report model, announced through a separate event from the inherited
 * Id, MstId and Name notifications. Setting Selected calls this class's own FirePropertyChanged,
 * which hides the base method and invokes only the private handler field.
 */
using System;

namespace GarlaRex.UserReports.Models
{
    public class ReportSelectionCMD : ReportCMD, System.ComponentModel.INotifyPropertyChanged
    {
        #region Variables
        private bool selected = false;

        #endregion

        #region public property

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                FirePropertyChanged("Selected");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public ReportSelectionCMD()
        {
        }
        public ReportSelectionCMD(long id, string name) : base(id, name)
        {
        }
        /// <summary>
        /// Listing INotifyPropertyChanged again maps the interface to this event, so bindings hear
        /// "Selected" here. Handlers are also added to ReportCMD's event, which raises Id, MstId and Name changes.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // A handler attached through a ReportCMD-typed reference reaches only the base event,
            // so it never hears Selected.
            add { propertyChanged += value; base.PropertyChanged += value; }
            remove { propertyChanged -= value; base.PropertyChanged -= value; }
        }

        /// <summary>
        /// This field starts null, so FirePropertyChanged skips raising Selected until a handler
        /// subscribes.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (propertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
