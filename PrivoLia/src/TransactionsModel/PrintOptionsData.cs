/*
 * Holds one print format choice for a transaction: its name, copy count, printer and mode, two
 * selection flags, a prompt setting and an XML element for the format data. Each setter under
 * Notify Properties stores the value and then raises PropertyChanged with its own property name,
 * so a bound grid or form updates. Values are stored exactly as given, and NoOfCopies and
 * DefaultPrinter are free text that nothing here checks.
 */
using System;
using System.Xml.Linq;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PrintOptionsData : INotifyPropertyChanged
    {
        #region -Attributes-
        private bool select = false;
        private string printFormatName = string.Empty;
        private string noOfCopies = string.Empty;
        private string defaultPrinter = string.Empty;
        private string printMode = string.Empty;
        /// <summary>
        /// Kept as an int, not a bool, and starts at 0.
        /// </summary>
        private int doNotShowPromptWhilePrinting = 0;
        private bool selectForPrinter = false;
        #endregion

        #region -Constructors-
        public PrintOptionsData()
        {

        }
        #endregion

        #region -Methods-

        #region /* XMLData Object */
        /// <summary>
        /// Starts null until a caller assigns it, and the class reads nothing from it.
        /// </summary>
        XElement printFormatDataXEle;
        public XElement PrintFormatDataXEle
        {
            get { return printFormatDataXEle; }
            set { printFormatDataXEle = value; }
        }
        /* XMLData Object */
        #endregion

        #endregion /* END - OBJECT Methods Region */

        #region -Notify Property Changed-
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void FirePropertyChanged(string propertyName)
        {
            // No event is raised while nothing is subscribed, or when the name is null or empty.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region -Notify Properties-

        /// <summary>
        /// Select and SelectForPrinter are separate flags. Each starts false and raises its own
        /// change event.
        /// </summary>
        public bool SelectForPrinter
        {
            get
            {
                return selectForPrinter;
            }
            set
            {
                selectForPrinter = value;
                FirePropertyChanged("SelectForPrinter");
            }
        }
        public int DoNotShowPromptWhilePrinting
        {
            get
            {
                return doNotShowPromptWhilePrinting;
            }
            set
            {
                doNotShowPromptWhilePrinting = value;
                FirePropertyChanged("DoNotShowPromptWhilePrinting");
            }
        }
        public bool Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public string PrintFormatName
        {
            get
            {
                return printFormatName;
            }
            set
            {
                printFormatName = value;
                FirePropertyChanged("PrintFormatName");
            }
        }
        /// <summary>
        /// Stored as text, so a caller that needs a number must parse it and handle empty or
        /// non-numeric input.
        /// </summary>
        public string NoOfCopies
        {
            get
            {
                return noOfCopies;
            }
            set
            {
                noOfCopies = value;
                FirePropertyChanged("NoOfCopies");
            }
        }
        public string DefaultPrinter
        {
            get
            {
                return defaultPrinter;
            }
            set
            {
                defaultPrinter = value;
                FirePropertyChanged("DefaultPrinter");
            }
        }
        public string PrintMode
        {
            get
            {
                return printMode;
            }
            set
            {
                printMode = value;
                FirePropertyChanged("PrintMode");
            }
        }
        #endregion
    }
}
