/*
 * Holds the settings of one body column in a printable table: naming, alignment, decimal places,
 * column type, size, two font sets, format, formula, footer, prefix and suffix, band and body
 * names, and flags. Each setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and keeps WordWrap and MultiLinePrint from both being 1: setting either one to 1
 * resets the other to 0. That rule runs only while a handler is attached. Each column also carries
 * its own AddFIColumnData and an IsFIColumn field.
 */
using System;
using System.ComponentModel;

namespace IxneTor
{
    public class PrintableBodyColumnPropertiesData : INotifyPropertyChanged
    {
        private string title = string.Empty;
        private string name = string.Empty;
        private string caption = string.Empty;
        /// <summary>
        /// Both alignments default to Left, decimal places to "2" as a string, column type to
        /// NonNumericColumn, and both font sets to Tahoma Regular at size 12.
        /// </summary>
        private string columnHeaderAlignment = "Left";
        private string alignment = "Left";
        private string decimalPlaces = "2";
        private string coloumType = "NonNumericColumn";
        /// <summary>
        /// Height starts at 0 and width at 100, and nothing here derives one from the other or from
        /// font size.
        /// </summary>
        private double height = 0;
        private double width = 100;
        private double fontSize = 12;
        private string fontType = "Tahoma";
        private string fontStyle = "Regular";
        private int wordWrap = 0;
        private int printPageTotals = 0;
        private int hide = 0;
        /// <summary>
        /// isFormula is a bool, while most other switches in this class are ints.
        /// </summary>
        private bool isFormula = false;
        private string formulaName = string.Empty;
        private string formula = string.Empty;
        private string columnDataType = string.Empty;
        private double columnRowsFontSize = 12;
        private string columnRowsFontType = "Tahoma";
        private string columnRowsFontStyle = "Regular";
        private string columnFormat = string.Empty;
        private int isFooterAlso = 0;
        private string prefix = string.Empty;
        private string suffix = string.Empty;
        private string bandColumn = string.Empty;
        private string bodyName = string.Empty;
        private int multiLinePrint = 0;
        /// <summary>
        /// Each column creates its own AddFIColumnData. IsFIColumn is a public field, so changing
        /// it raises no PropertyChanged.
        /// </summary>
        public AddFIColumnData _fiColumnPropertiesData = new AddFIColumnData();
        public bool IsFIColumn = false;        
        private int uLWithBold = 0;
        private string depBinding = string.Empty;
        public string BodyName
        {
            get { return bodyName; }
            set
            {
                bodyName = value;
                FirePropertyChanged("BodyName");
            }
        }
        public string BandColumn
        {
            get { return bandColumn; }
            set {
                bandColumn = value;
                FirePropertyChanged("BandColumn");
            }
        }
        public string Prefix
        {
            get { return prefix; }
            set {
                prefix = value;
                FirePropertyChanged("Prefix");
            }
        }
        public string Suffix
        {
            get { return suffix; }
            set {
                suffix = value;
                FirePropertyChanged("Suffix");
            }
        }
        /// <summary>
        /// IsFooterAlso is an int flag with no link to any other property in this class.
        /// </summary>
        public int IsFooterAlso
        {
            get { return isFooterAlso; }
            set {
                isFooterAlso = value;
                FirePropertyChanged("IsFooterAlso");
            }
        }
        public string FormulaName
        {
            get { return formulaName; }
            set {
                formulaName = value;
                FirePropertyChanged("FormulaName");
            }
        }
        /// <summary>
        /// Formula and FormulaName are stored independently of IsFormula, so setting a formula does
        /// not set the flag.
        /// </summary>
        public string Formula
        {
            get { return formula; }
            set {
                formula = value;
                FirePropertyChanged("Formula");
            }
        }
        public string ColumnFormat
        {
            get { return columnFormat; }
            set {
                columnFormat = value;
                FirePropertyChanged("ColumnFormat");
            }
        }
        /// <summary>
        /// The ColumnRows font properties are separate from FontSize, FontType and FontStyle, so
        /// the two font sets can differ, and changing one set never updates the other.
        /// </summary>
        public string ColumnRowsFontStyle
        {
            get { return columnRowsFontStyle; }
            set {
                columnRowsFontStyle = value;
                FirePropertyChanged("ColumnRowsFontStyle");
            }
        }
        public string ColumnRowsFontType
        {
            get { return columnRowsFontType; }
            set {
                columnRowsFontType = value;
                FirePropertyChanged("ColumnRowsFontType");
            }
        }
        public double ColumnRowsFontSize
        {
            get { return columnRowsFontSize; }
            set {
                columnRowsFontSize = value;
                FirePropertyChanged("ColumnRowsFontSize");
            }
        }
        public string ColumnDataType
        {
            get { return columnDataType; }
            set { 
                columnDataType = value;
                FirePropertyChanged("ColumnDataType");
            }
        }
        public int WordWrap
        {
            get { return wordWrap; }
            set {
                wordWrap = value;
                FirePropertyChanged("WordWrap");
            }
        }
        public int PrintPageTotals
        {
            get { return printPageTotals; }
            set {
                printPageTotals = value;
                FirePropertyChanged("PrintPageTotals");
            }
        }
        /// <summary>
        /// Hide, PrintPageTotals and WordWrap are ints with no range check. In this class only the
        /// value 1 has special meaning, and only for WordWrap and MultiLinePrint.
        /// </summary>
        public int Hide
        {
            get { return hide; }
            set {
                hide = value;
                FirePropertyChanged("Hide");
            }
        }
        public string Title
        {
            get { return title; }
            set {
                title = value;
                FirePropertyChanged("Title");
            }
        }
        public string Name
        {
            get { return name; }
            set {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        public string Caption
        {
            get { return caption; }
            set {
                caption = value;
                FirePropertyChanged("Caption");
            }
        }
        public string ColumnHeaderAlignment
        {
            get { return columnHeaderAlignment; }
            set {
                columnHeaderAlignment = value;
                FirePropertyChanged("ColumnHeaderAlignment");
            }
        }
        public string Alignment
        {
            get { return alignment; }
            set {
                alignment = value;
                FirePropertyChanged("Alignment");
            }
        }
        /// <summary>
        /// DecimalPlaces is text, so a value such as "2" is not checked as a number here.
        /// </summary>
        public string DecimalPlaces
        {
            get { return decimalPlaces; }
            set {
                decimalPlaces = value;
                FirePropertyChanged("DecimalPlaces");
            }
        }
        /// <summary>
        /// ColumnType is backed by the field coloumType, and the event carries the property name
        /// ColumnType.
        /// </summary>
        public string ColumnType
        {
            get { return coloumType; }
            set {
                coloumType = value;
                FirePropertyChanged("ColumnType");
            }
        }
        public double Height
        {
            get { return height; }
            set { 
                height = value;
                FirePropertyChanged("Height");
            }
        }
        public double Width
        {
            get { return width; }
            set {
                width = value;
                FirePropertyChanged("Width");
            }
        }
        public double FontSize
        {
            get { return fontSize; }
            set {
                fontSize = value;
                FirePropertyChanged("FontSize");
            }
        }
        public string FontType
        {
            get { return fontType; }
            set {
                fontType = value;
                FirePropertyChanged("FontType");
            }
        }
        public string FontStyle
        {
            get { return fontStyle; }
            set {
                fontStyle = value;
                FirePropertyChanged("FontStyle");
            }
        }
        public bool IsFormula
        {
            get { return isFormula; }
            set {
                isFormula = value;
                FirePropertyChanged("IsFormula");
            }
        }
        public int ULWithBold
        {
            get { return uLWithBold; }
            set {
                uLWithBold = value;
                FirePropertyChanged("ULWithBold");
            }
        }
        /// <summary>
        /// DepBinding, BandColumn and BodyName are free strings that start empty, with no
        /// validation here.
        /// </summary>
        public string DepBinding
        {
            get { return depBinding; }
            set {
                depBinding = value;
                FirePropertyChanged("DepBinding");
            }
        }
        /// <summary>
        /// MultiLinePrint defaults to 0 like WordWrap, so a new column has neither set.
        /// </summary>
        public int MultiLinePrint
        {
            get { return multiLinePrint; }
            set {
                multiLinePrint = value;
                FirePropertyChanged("MultiLinePrint");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This method is public, so other code can raise a notification for any name. Calling it
        /// with WordWrap or MultiLinePrint reapplies the exclusion rule using the current values.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Setting WordWrap to 1 writes MultiLinePrint = 0 through its setter, which
                    // re-enters this method. Because that value is 0, the second branch does
                    // nothing, so the chain stops after one step. Setting WordWrap to 0 or 2
                    // leaves MultiLinePrint untouched.
                    if (propertyName.Equals("WordWrap"))
                    {
                        if (WordWrap == 1)
                        {
                            MultiLinePrint = 0;
                        }
                    }
                    // The mirror rule: MultiLinePrint 1 forces WordWrap to 0. For example,
                    // WordWrap 1 followed by MultiLinePrint 1 ends with WordWrap 0 and
                    // MultiLinePrint 1, so whichever was set to 1 last wins.
                    if (propertyName.Equals("MultiLinePrint"))
                    {
                        if (MultiLinePrint == 1)
                        {
                            WordWrap = 0;
                        }
                    }
                }
            }
        }
    }
}
