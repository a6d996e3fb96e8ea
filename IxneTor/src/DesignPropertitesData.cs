/*
 * Stores the design and printing settings of a layout as bindable properties: the Header, Body,
 * Footer and FixedBody section values, printer choice, print mode and method, copy count, header
 * and footer rules, orientation, and several on/off switches. Most switches are ints that start at
 * 0, and a few values are strings or bools. Every setter stores the value and then calls
 * FirePropertyChanged with its own name, so a bound view sees the change after the field already
 * holds it. No setter here changes another property, so each setting is read and written on its
 * own.
 */
using System.ComponentModel;

namespace IxneTor
{
    public class DesignPropertitesData : INotifyPropertyChanged
    {
        /// <summary>
        /// The int fields below hold switch and section values and all start at 0 except
        /// verticalPrinting. The string fields start empty rather than null.
        /// </summary>
        private int header = 0;
        private int body = 0;
        private int footer = 0;
        private string position = string.Empty;
        private int fixedBody = 0;
        private int applyToAllUsers = 0;
        private string defaultPrinter = string.Empty;
        private int doNotShowPromptWhilePrinting = 0;
        private string printMode = string.Empty;
        /// <summary>
        /// The copy count is kept as a string, and this class does no numeric parsing or range
        /// check on it.
        /// </summary>
        private string noOfCopies = string.Empty;
        private int printTwoCopiesInTheSamePage = 0;
        private int shouldNotPrintHeaderOnEveryPage = 0;
        private int footerShouldPrintOnEveryPage = 0;
        private int printFooterOnLastPageWhereFooterDesigned = 0;
        private int landscape = 0;
        /// <summary>
        /// These two bools start false and, like the other fields, are plain stored values with
        /// change notification.
        /// </summary>
        private bool propOkClick = false;
        private string loadExistingDesign = string.Empty;
        private string printMethod = string.Empty;            
        private bool btnBrowseClick = false;
        private int showPrintPreview = 0;
        private int mBF=0;
        private int mH=0;
        private int pwdForSC=0;
        /// <summary>
        /// Starts at 1 while horizontalPrinting starts at 0, so a new instance begins with vertical
        /// printing set. Setting either one does not reset the other.
        /// </summary>
        private int verticalPrinting = 1;
        private int horizontalPrinting = 0;
        public int VerticalPrinting
        {
            get { return verticalPrinting; }
            set
            {
                verticalPrinting = value;
                FirePropertyChanged("VerticalPrinting");
            }
        }
        public int HorizontalPrinting
        {
            get { return horizontalPrinting; }
            set
            {
                horizontalPrinting = value;
                FirePropertyChanged("HorizontalPrinting");
            }
        }
        /// <summary>
        /// PwdForSC, MH and MBF follow the same store-then-notify pattern as the other setters. The
        /// notification carries the exact property name, so bindings keyed on that name update.
        /// </summary>
        public int PwdForSC
        {
            get { return pwdForSC; }
            set 
            {
                pwdForSC = value;
                FirePropertyChanged("PwdForSC");
            }
        }
        public int MH
        {
            get { return mH; }
            set 
            {
                mH = value;
                FirePropertyChanged("MH");
            }
        }
        public int MBF
        {
            get { return mBF; }
            set {
                mBF = value;
                FirePropertyChanged("MBF");
            }
        }
        public int ShowPrintPreview
        {
            get { return showPrintPreview; }
            set { 
                showPrintPreview = value;
                FirePropertyChanged("ShowPrintPreview");
            }
        }
        /// <summary>
        /// Bool setters notify on every assignment, so setting true twice raises two events. A
        /// handler that acts on true must tolerate repeats.
        /// </summary>
        public bool BtnBrowseClick
        {
            get { return btnBrowseClick; }
            set {
                btnBrowseClick = value;
                FirePropertyChanged("BtnBrowseClick");
            }
        }
        /// <summary>
        /// PrintMethod and LoadExistingDesign are free strings with no validation and stay empty
        /// until set.
        /// </summary>
        public string PrintMethod
        {
            get { return printMethod; }
            set {
                printMethod = value;
                FirePropertyChanged("PrintMethod");
            }
        }
        public string LoadExistingDesign
        {
            get { return loadExistingDesign; }
            set {
                loadExistingDesign = value;
                FirePropertyChanged("LoadExistingDesign");
            }
        }
        public bool PropOkClick
        {
            get { return propOkClick; }
            set {
                propOkClick = value;
                FirePropertyChanged("PropOkClick");
            }
        }
        /// <summary>
        /// Header, Body and Footer are ints with no range checks, so negative or zero values are
        /// stored as given.
        /// </summary>
        public int Header
        {
            get { return header; }
            set {
                header = value;
                FirePropertyChanged("Header");
            }
        }
        public int Body
        {
            get { return body; }
            set {
                body = value;
                FirePropertyChanged("Body");
            }
        }
        public int Footer
        {
            get { return footer; }
            set {
                footer = value;
                FirePropertyChanged("Footer");
            }
        }
        public string Position
        {
            get { return position; }
            set {
                position = value;
                FirePropertyChanged("Position");
            }
        }
        public int FixedBody
        {
            get { return fixedBody; }
            set {
                fixedBody = value;
                FirePropertyChanged("FixedBody");
            }
        }
        public int ApplyToAllUsers
        {
            get { return applyToAllUsers; }
            set {
                applyToAllUsers = value;
                FirePropertyChanged("ApplyToAllUsers");
            }
        }
        /// <summary>
        /// DefaultPrinter is stored exactly as given, and an empty string is its starting value.
        /// </summary>
        public string DefaultPrinter
        {
            get { return defaultPrinter; }
            set {
                defaultPrinter = value;
                FirePropertyChanged("DefaultPrinter");
            }
        }
        public int DoNotShowPromptWhilePrinting
        {
            get { return doNotShowPromptWhilePrinting; }
            set {
                doNotShowPromptWhilePrinting = value;
                FirePropertyChanged("DoNotShowPromptWhilePrinting");
            }
        }
        public string PrintMode
        {
            get { return printMode; }
            set {
                printMode = value;
                FirePropertyChanged("PrintMode");
            }
        }
        public string NoOfCopies
        {
            get { return noOfCopies; }
            set {
                noOfCopies = value;
                FirePropertyChanged("NoOfCopies");
            }
        }
        public int PrintTwoCopiesInTheSamePage
        {
            get { return printTwoCopiesInTheSamePage; }
            set {
                printTwoCopiesInTheSamePage = value;
                FirePropertyChanged("PrintTwoCopiesInTheSamePage");
            }
        }
        public int ShouldNotPrintHeaderOnEveryPage
        {
            get { return shouldNotPrintHeaderOnEveryPage; }
            set
            {
                shouldNotPrintHeaderOnEveryPage = value;
                FirePropertyChanged("ShouldNotPrintHeaderOnEveryPage");
            }
        }
        public int FooterShouldPrintOnEveryPage
        {
            get { return footerShouldPrintOnEveryPage; }
            set {
                footerShouldPrintOnEveryPage = value;
                FirePropertyChanged("FooterShouldPrintOnEveryPage");
            }
        }
        public int PrintFooterOnLastPageWhereFooterDesigned
        {
            get { return printFooterOnLastPageWhereFooterDesigned; }
            set {
                printFooterOnLastPageWhereFooterDesigned = value;
                FirePropertyChanged("PrintFooterOnLastPageWhereFooterDesigned");
            }
        }
        public int Landscape
        {
            get { return landscape; }
            set {
                landscape = value;
                FirePropertyChanged("Landscape"); 
            }
        }

        /// <summary>
        /// Until a handler attaches, setters still store their values but raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips raising when no handler is attached or the name is null or empty. Otherwise it
        /// passes this instance as the sender, so a handler shared across instances can tell them
        /// apart.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
