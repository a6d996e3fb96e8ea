/*
 * Holds the layout and printing options of one printable body: fonts for rows, subtotals and page
 * totals, sizes and position, grouping and totals switches, and border-line switches. Every
 * property setter raises PropertyChanged with its own name. Besides raising the event,
 * FirePropertyChanged keeps the four header and border-line switches from conflicting: when one is
 * set to 1, it resets others to 0. Those resets happen inside the raise, so they run only while at
 * least one handler is subscribed. With no handler, the switches are stored exactly as set and
 * nothing is reset.
 */
using System;
using System.ComponentModel;

namespace IxneTor
{
    public class PrintableBodyPropertiesData : INotifyPropertyChanged
    {
        /// <summary>
        /// These three are public fields rather than properties, so assigning them raises no change
        /// event, and none of the reset rules in FirePropertyChanged involve them.
        /// </summary>
        public bool _IsExistingBodyPropertiesData = false;

        public bool subtotals = false;
        public bool isGSBValues = false;

        private string key = string.Empty;
        /// <summary>
        /// Each setter passes its own property name as a string literal, and the rules in
        /// FirePropertyChanged compare against these same literals. Renaming a property means
        /// changing its string in both places.
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; FirePropertyChanged("Key"); }
        }


        private string values = string.Empty;
        public string Values
        {
            get { return values; }
            set { values = value; FirePropertyChanged("Values"); }
        }


        /// <summary>
        /// Body rows, subtotals and page totals each keep their own font size, type and style, all
        /// defaulting to 12.0, "Tahoma" and "Regular"; changing one group leaves the other two as
        /// they are.
        /// </summary>
        private double _fontSize = 12.0;
        public double FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; FirePropertyChanged("FontSize"); }
        }

        private double height = 200.0;
        public double Height
        {
            get { return height; }
            set { height = value; FirePropertyChanged("Height"); }
        }

        private double left = 0.0;
        public double Left
        {
            get { return left; }
            set { left = value; FirePropertyChanged("Left"); }
        }

        private string _fontType = "Tahoma";
        public string FontType
        {
            get { return _fontType; }
            set { _fontType = value; FirePropertyChanged("FontType"); }
        }

        private string _fontStyle = "Regular";
        public string FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; FirePropertyChanged("FontStyle"); }
        }

        private double _subTotalsFontSize = 12.0;
        public double SubTotalsFontSize
        {
            get { return _subTotalsFontSize; }
            set { _subTotalsFontSize = value; FirePropertyChanged("SubTotalsFontSize"); }
        }

        private string _subTotalsFontType = "Tahoma";
        public string SubTotalsFontType
        {
            get { return _subTotalsFontType; }
            set { _subTotalsFontType = value; FirePropertyChanged("SubTotalsFontType"); }
        }

        private string _subTotalsFontStyle = "Regular";
        public string SubTotalsFontStyle
        {
            get { return _subTotalsFontStyle; }
            set { _subTotalsFontStyle = value; FirePropertyChanged("SubTotalsFontStyle"); }
        }

        /// <summary>
        /// ColumnHeaderHeight is a double while RowHeight below is an int, though both default to
        /// 25, so a fractional row height cannot be stored.
        /// </summary>
        private double columnHeaderHeight = 25;
        public double ColumnHeaderHeight
        {
            get { return columnHeaderHeight; }
            set { columnHeaderHeight = value; FirePropertyChanged("ColumnHeaderHeight"); }
        }

        private int rowHeight = 25;
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; FirePropertyChanged("RowHeight"); }
        }

        private int groupSimilarProducts = 0;
        public int GroupSimilarProducts
        {
            get { return groupSimilarProducts; }
            set { groupSimilarProducts = value; FirePropertyChanged("GroupSimilarProducts"); }
        }

        private int requiredGroupTitles = 0;
        public int RequiredGroupTitles
        {
            get { return requiredGroupTitles; }
            set { requiredGroupTitles = value; FirePropertyChanged("RequiredGroupTitles"); }
        }

        private string gsbValues = string.Empty;
        public string GSBValues
        {
            get { return gsbValues; }
            set { gsbValues = value; FirePropertyChanged("GSBValues"); }
        }


        private string bodyName = string.Empty;
        public string BodyName
        {
            get { return bodyName; }
            set { bodyName = value; FirePropertyChanged("BodyName"); }
        }

        private int groupWiseSubTotals = 0;
        public int GroupWiseSubTotals
        {
            get { return groupWiseSubTotals; }
            set { groupWiseSubTotals = value; FirePropertyChanged("GroupWiseSubTotals"); }
        }

        private int subTotal = 0;
        public int SubTotal
        {
            get { return subTotal; }
            set { subTotal = value; FirePropertyChanged("SubTotal"); }
        }

        private int printOnlySubTotals = 0;
        public int PrintOnlySubTotals
        {
            get { return printOnlySubTotals; }
            set { printOnlySubTotals = value; FirePropertyChanged("PrintOnlySubTotals"); }
        }

        private string pageTotalValues = string.Empty;
        public string PageTotalValues
        {
            get { return pageTotalValues; }
            set { pageTotalValues = value; FirePropertyChanged("PageTotalValues"); }
        }

        private double _pageTotalsFontSize = 12.0;
        public double PageTotalsFontSize
        {
            get { return _pageTotalsFontSize; }
            set { _pageTotalsFontSize = value; FirePropertyChanged("PageTotalsFontSize"); }
        }

        private string _pageTotalsFontType = "Tahoma";
        public string PageTotalsFontType
        {
            get { return _pageTotalsFontType; }
            set { _pageTotalsFontType = value; FirePropertyChanged("PageTotalsFontType"); }
        }

        private string _pageTotalsFontStyle = "Regular";
        public string PageTotalsFontStyle
        {
            get { return _pageTotalsFontStyle; }
            set { _pageTotalsFontStyle = value; FirePropertyChanged("PageTotalsFontStyle"); }
        }

        private int printPageTotals = 0;
        public int PrintPageTotals
        {
            get { return printPageTotals; }
            set { printPageTotals = value; FirePropertyChanged("PrintPageTotals"); }
        }

        private int requiredBandColumns = 0;
        public int RequiredBandColumns
        {
            get { return requiredBandColumns; }
            set { requiredBandColumns = value; FirePropertyChanged("RequiredBandColumns"); }
        }

        private int rowMargin = 0;
        public int RowMargin
        {
            get { return rowMargin; }
            set { rowMargin = value; FirePropertyChanged("RowMargin"); }
        }

        private int multiplePrinters = 0;
        public int MultiplePrinters
        {
            get { return multiplePrinters; }
            set { multiplePrinters = value; FirePropertyChanged("MultiplePrinters"); }
        }

        private int broughtForward = 0;
        public int BroughtForward
        {
            get { return broughtForward; }
            set { broughtForward = value; FirePropertyChanged("BroughtForward"); }
        }

        /// <summary>
        /// BroughtForwardText and CarriedOver both hold text and start with non-empty defaults,
        /// unlike the other strings here, which start empty; BroughtForward is the int switch
        /// beside them.
        /// </summary>
        private string broughtForwardText = "Brought Forward";
        public string BroughtForwardText
        {
            get { return broughtForwardText; }
            set { broughtForwardText = value; FirePropertyChanged("BroughtForwardText"); }
        }

        private string carriedOver = "Carried Over";
        public string CarriedOver
        {
            get { return carriedOver; }
            set { carriedOver = value; FirePropertyChanged("CarriedOver"); }
        }

        private int position = 0;
        public int Position
        {
            get { return position; }
            set { position = value; FirePropertyChanged("Position"); }
        }

        private int productVariantWisePrinting = 0;
        public int ProductVariantWisePrinting
        {
            get { return productVariantWisePrinting; }
            set { productVariantWisePrinting = value; FirePropertyChanged("ProductVariantWisePrinting"); }
        }

        private int productTypeWisePrinting = 0;
        public int ProductTypeWisePrinting
        {
            get { return productTypeWisePrinting; }
            set { productTypeWisePrinting = value; FirePropertyChanged("ProductTypeWisePrinting"); }
        }

        private double top = 0.0;
        public double Top
        {
            get { return top; }
            set { top = value; FirePropertyChanged("Top"); }
        }

        /// <summary>
        /// FirePropertyChanged cross-checks the four int switches from here down. Only the value 1
        /// triggers a reset, so any other value, including 2 or -1, is stored and announced without
        /// touching the other switches.
        /// </summary>
        private int doNotPrintBodyHeader = 0;
        public int DoNotPrintBodyHeader
        {
            get { return doNotPrintBodyHeader; }
            set
            {
                doNotPrintBodyHeader = value;
                FirePropertyChanged("DoNotPrintBodyHeader");
            }
        }

        private int doNotPrintHeaderBorderLines = 0;
        public int DoNotPrintHeaderBorderLines
        {
            get { return doNotPrintHeaderBorderLines; }
            set
            {
                doNotPrintHeaderBorderLines = value;
                FirePropertyChanged("DoNotPrintHeaderBorderLines");
            }
        }

        private int doNotPrintBodyBorderLines = 0;
        public int DoNotPrintBodyBorderLines
        {
            get { return doNotPrintBodyBorderLines; }
            set
            {
                doNotPrintBodyBorderLines = value;
                FirePropertyChanged("DoNotPrintBodyBorderLines");
            }
        }

        private int printBorderLinesForEveryRow = 0;
        public int PrintBorderLinesForEveryRow
        {
            get { return printBorderLinesForEveryRow; }
            set
            {
                printBorderLinesForEveryRow = value;
                FirePropertyChanged("PrintBorderLinesForEveryRow");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event for the given name first, then applies the reset rule for that name.
        /// Each reset goes back through a setter and raises its own event, which a listener
        /// receives after the triggering one. The rules run on every assignment, so setting a
        /// switch to 1 when it is already 1 applies the resets again.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Setting PrintBorderLinesForEveryRow to 1 clears both
                    // DoNotPrint...BorderLines switches. Traced: the event for
                    // PrintBorderLinesForEveryRow is raised, then DoNotPrintHeaderBorderLines = 0
                    // raises its event, but its rule checks for 1 and does nothing.
                    // DoNotPrintBodyBorderLines = 0 behaves the same way, so the chain ends after
                    // three events.
                    if (propertyName.Equals("PrintBorderLinesForEveryRow"))
                    {
                        if (this.PrintBorderLinesForEveryRow == 1)
                        {
                            this.DoNotPrintHeaderBorderLines = 0;
                            this.DoNotPrintBodyBorderLines = 0;
                        }
                    }
                    else if (propertyName.Equals("DoNotPrintHeaderBorderLines"))
                    {
                        // Setting DoNotPrintHeaderBorderLines to 1 clears
                        // PrintBorderLinesForEveryRow and DoNotPrintBodyHeader. Both resets write
                        // 0, so their own rules do not fire again and the chain cannot loop.
                        if (this.DoNotPrintHeaderBorderLines == 1)
                        {
                            this.PrintBorderLinesForEveryRow = 0;
                            this.DoNotPrintBodyHeader = 0;
                        }
                    }
                    else if (propertyName.Equals("DoNotPrintBodyBorderLines"))
                    {
                        // Setting DoNotPrintBodyBorderLines to 1 clears only
                        // PrintBorderLinesForEveryRow; DoNotPrintHeaderBorderLines and
                        // DoNotPrintBodyHeader keep their values.
                        if (this.DoNotPrintBodyBorderLines == 1)
                        {
                            this.PrintBorderLinesForEveryRow = 0;
                        }
                    }
                    else if(propertyName.Equals("DoNotPrintBodyHeader"))
                    {
                        // Together with the rule for DoNotPrintHeaderBorderLines, this keeps
                        // DoNotPrintBodyHeader and DoNotPrintHeaderBorderLines from both being 1
                        // while a handler is subscribed. Whichever is set to 1 last stays 1, and
                        // the other becomes 0.
                        if(this.DoNotPrintBodyHeader == 1)
                        {
                            this.DoNotPrintHeaderBorderLines = 0;
                        }
                    }
                }
            }
        }
    }
}
