/*
 * Holds one set of page and print settings as mutable values: the page size, two sets of four edge
 * offsets as doubles, a printer name, a mode string, and a series of int switches and counts that
 * all start at 0. Only PrintMode raises PropertyChanged from its setter. Every other property and
 * field changes silently, so a listener sees those changes only if a caller raises the event
 * itself through the public FirePropertyChanged. Nothing here checks ranges or links one value to
 * another.
 */
using System.ComponentModel;

namespace IxneTor
{
    public class PrintModeData : INotifyPropertyChanged
    {
        /// <summary>
        /// Like the other int settings, this starts at 0 and stores whatever int it is given; no
        /// setter in this class limits it to 0 and 1.
        /// </summary>
        private int fixedBody = 0;
        public int FixedBody
        {
            get { return fixedBody; }
            set { fixedBody = value; }
        }

        public int PwdForSC { get; set; }
        private int isMultipleBodies = 0;
        public int IsMultipleBodies
        {
            get { return isMultipleBodies; }
            set { isMultipleBodies = value; }
        }

        private int noOfRows = 0;
        public int NoOfRows
        {
            get { return noOfRows; }
            set { noOfRows = value; }
        }

        private int noOfColumns = 0;
        public int NoOfColumns
        {
            get { return noOfColumns; }
            set { noOfColumns = value; }
        }

        private int multipleBodyAndFooter = 0;
        public int MultipleBodyAndFooter
        {
            get { return multipleBodyAndFooter; }
            set { multipleBodyAndFooter = value; }
        }

        private int multipleHeader = 0;
        public int MultipleHeader
        {
            get { return multipleHeader; }
            set { multipleHeader = value; }
        }


        /// <summary>
        /// These four are public fields rather than properties, so they cannot raise a change event
        /// and do not appear when reflection lists the type's properties.
        /// </summary>
        public int PrintMethod = 0;
        public int MenuItemId = 0;
        public int VerticalPrinting = 0;
        public int HorizontalPrinting = 0;

        private string defaultPrinter = string.Empty;
        public string DefaultPrinter
        {
            get { return defaultPrinter; }
            set { defaultPrinter = value; }
        }

        private int doNotShowPromptWhilePrinting = 0;
        public int DoNotShowPromptWhilePrinting
        {
            get { return doNotShowPromptWhilePrinting; }
            set { doNotShowPromptWhilePrinting = value; }
        }

        private int noOfCopies = 0;
        public int NoOfCopies
        {
            get { return noOfCopies; }
            set { noOfCopies = value; }
        }

        private int printTwoCopiesInTheSamePage = 0;
        public int PrintTwoCopiesInTheSamePage
        {
            get { return printTwoCopiesInTheSamePage; }
            set { printTwoCopiesInTheSamePage = value; }
        }

        private int shouldNotPrintHeaderOnEveryPage = 0;
        public int ShouldNotPrintHeaderOnEveryPage
        {
            get { return shouldNotPrintHeaderOnEveryPage; }
            set { shouldNotPrintHeaderOnEveryPage = value; }
        }

        private int footerShouldPrintOnEveryPage = 0;
        public int FooterShouldPrintOnEveryPage
        {
            get { return footerShouldPrintOnEveryPage; }
            set { footerShouldPrintOnEveryPage = value; }
        }

        private int printFooterOnLastPageWhereFooterDesigned = 0;
        public int PrintFooterOnLastPageWhereFooterDesigned
        {
            get { return printFooterOnLastPageWhereFooterDesigned; }
            set { printFooterOnLastPageWhereFooterDesigned = value; }
        }

        private int landscape = 0;
        public int Landscape
        {
            get { return landscape; }
            set { landscape = value; }
        }

        private int showPrintPreview = 0;
        public int ShowPrintPreview
        {
            get { return showPrintPreview; }
            set { showPrintPreview = value; }
        }
        /// <summary>
        /// Both page defaults use one scale of 96 units per inch: 1056 / 11 = 96 and 816 / 8.5 =
        /// 96. A new size given in inches has to be multiplied by 96 to match them.
        /// </summary>
        private double pageHeight = 1056.0; //11 inch
        public double PageHeight
        {
            get { return pageHeight; }
            set { pageHeight = value; }
        }

        private double pageWidth = 816.0;		//8.5 inch
        public double PageWidth
        {
            get { return pageWidth; }
            set { pageWidth = value; }
        }

        /// <summary>
        /// Left, Top, Right and Bottom default to 0.0 and are kept apart from the BL set below; no
        /// code here ties either set to PageHeight or PageWidth.
        /// </summary>
        private double left = 0.0;
        public double Left
        {
            get { return left; }
            set { left = value; }

        }

        private double top = 0.0;

        public double Top
        {
            get { return top; }
            set { top = value; }
        }

        private double right = 0.0;
        public double Right
        {
            get { return right; }
            set { right = value; }
        }

        private double bottom = 0.0;
        public double Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        /// <summary>
        /// A second, independent set of four edge values, also starting at 0.0; setting a value in
        /// one set never changes the other.
        /// </summary>
        private double bLLeft = 0.0;

        public double BLLeft
        {
            get { return bLLeft; }
            set { bLLeft = value; }
        }

        private double bLTop = 0.0;

        public double BLTop
        {
            get { return bLTop; }
            set { bLTop = value; }
        }

        private double bLRight = 0.0;
        public double BLRight
        {
            get { return bLRight; }
            set { bLRight = value; }
        }

        private double bLBottom = 0.0;
        public double BLBottom
        {
            get { return bLBottom; }
            set { bLBottom = value; }
        }

        /// <summary>
        /// The only setter in this class that notifies; it raises "PrintMode" on every assignment,
        /// even when the new string equals the old one.
        /// </summary>
        private string printMode = "LaserPrint";
        public string PrintMode
        {
            get { return printMode; }
            set { printMode = value; FirePropertyChanged("PrintMode"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can announce a change for a property whose setter stays silent,
        /// for example by calling it with "NoOfCopies" after setting NoOfCopies. With no
        /// subscriber, or with a null or empty name, it does nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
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
