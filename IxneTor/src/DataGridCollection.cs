/*
 * Groups a PrintableDataGrid, a ListBox, an int selection and an arbitrary object into one
 * bindable holder. Each setter stores the value and then raises PropertyChanged with the
 * property's name through FiredProperty, without checking the value.
 */
namespace IxneTor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;

    public class DataGridCollection : INotifyPropertyChanged
    {
        #region Varibale declaration
        /// <summary>
        /// Both controls are created when the holder is constructed, so getters return instances
        /// rather than null until a caller assigns null; creating the WPF ListBox this way needs a
        /// thread that can create WPF controls.
        /// </summary>
        private PrintableDataGrid gd = new PrintableDataGrid();
        /// <summary>
        /// A plain int with no bounds check against any list's size.
        /// </summary>
        private int selectedBody = 0;
        /// <summary>
        /// Starts as a bare object instead of null, so readers get a non-null value before anything
        /// is assigned.
        /// </summary>
        private object requiredBodyData = new object();
        private ListBox lb = new ListBox();
        #endregion

        #region Properties
        public ListBox Lb
        {
            get
            {
                return this.lb;
            }
            set
            {
                this.lb = value;
                this.FiredProperty("Lb");
            }
        }

        public object RequiredBodyData
        {
            get
            {
                return this.requiredBodyData;
            }
            set
            {
                this.requiredBodyData = value;
                this.FiredProperty("RequiredBodyData");
            }
        }

        public int SelectedBody
        {
            get
            {
                return this.selectedBody;
            }
            set
            {
                this.selectedBody = value;
                this.FiredProperty("SelectedBody");
            }
        }

        public PrintableDataGrid PrintableDG
        {
            get
            {
                return this.gd;
            }
            set
            {
                this.gd = value;
                this.FiredProperty("PrintableDG");
            }
        }
        #endregion

        #region Methods

        #region Constructor
        public DataGridCollection() { }  	
        #endregion

        public event PropertyChangedEventHandler PropertyChanged; 	
        
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is not null or
        /// empty; otherwise it does nothing.
        /// </summary>
        private void FiredProperty(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // Raise the PropertyChanged event, passing the name of the property whose value has changed.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }          
        }
        #endregion
    }
}
