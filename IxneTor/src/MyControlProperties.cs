/*
 * Holds the layout and formatting of one placed control: position, size, font, alignment, BL
 * values, formats, print fields and flags, plus nested function, barcode and FI column data. Each
 * backed setter stores a value and calls FiredProperty, which raises PropertyChanged and then
 * derives dependent values. Left or Top recompute DraftLeft and Margin, Width recomputes
 * DraftWidth, and a null DecimalPlaces, DateFormat or FooterAfterBody becomes empty. DraftPrint
 * scales horizontal values by 7.2, and other modes copy them unchanged. For a GroupBox, a move is
 * replayed onto the labels of every panel in _groupBoxList. All of this derived work runs only
 * while a handler is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Xml.Linq;

namespace IxneTor
{
    public class MyControlProperties : INotifyPropertyChanged
    {
        public double __footerTop = 0;
        /// <summary>
        /// Tag, ColumnType, FormulaColumn and MemberValue are public members without notifying
        /// setters, so writing them raises no PropertyChanged and bound views are not refreshed.
        /// </summary>
        public object Tag { get; set; }
        private int _wordWrap;
        private double _left = 0;
        private double _top = 0;
        /// <summary>
        /// The default size is 50 by 25 with Tahoma Regular at font size 12, left aligned, so a
        /// fresh control is visible before any setting is applied.
        /// </summary>
        private double _width = 50;
        private double _height = 25;
        private double _fontSize = 12;
        private string _fontType = "Tahoma";
        private string _fontStyle = "Regular";
        private string _alignment = "Left";
        private string _decimalPlaces = string.Empty;
        private string dateFormat = string.Empty;
        private string _pageNo = string.Empty;
        private string _noOfPages = string.Empty;
        private string _printDate = string.Empty;
        private string _printTime = string.Empty;
        private string prefix = string.Empty;
        private string suffix = string.Empty;
        /// <summary>
        /// The four BL values are ints that start at 0 and trigger no derived updates.
        /// </summary>
        private int blLeft = 0;
        private int blTop = 0;
        private int blRight = 0;
        private int blBottom = 0;
        private int _amountInWords = 0;
        private int _doNotIfPrintNoValue = 0;
        public string ColumnType = string.Empty;
        private int _isFooterTitle = 0;
        /// <summary>
        /// DraftWidth and DraftLeft hold the horizontal values after print-mode scaling. They are
        /// rewritten whenever Width, Left or Top changes while a handler is attached, so a value
        /// assigned to them directly is overwritten by the next such change.
        /// </summary>
        private double draftWidth = 0;
        private string footerAfterBody = string.Empty;
        private int _isImage = 0;
        private string colValue = string.Empty;
        public string FormulaColumn = string.Empty;
        /// <summary>
        /// Each instance creates its own nested data objects, so two controls share them only if a
        /// caller replaces a reference.
        /// </summary>
        public FunctionColumnData FunctioncolumnData = new FunctionColumnData();
        public BarcodeImagePropertiesData BarcodeImagePropertiesData = new BarcodeImagePropertiesData();
        public AddFIColumnData FIColumnData = new AddFIColumnData();
        private int isPrinted = 0;
        /// <summary>
        /// IsPrinted is a stored int flag with notification, and nothing in this class resets it.
        /// </summary>
        public int IsPrinted
        {
            get { return isPrinted; }
            set
            {
                isPrinted = value;
                FiredProperty("IsPrinted");
            }
        }
        public string FooterAfterBody
        {
            get { return footerAfterBody; }
            set {
                footerAfterBody = value;
                FiredProperty("FooterAfterBody");
            }
        }
        public string MemberValue = string.Empty;
        public double DraftWidth
        {
            get { return draftWidth; }
            set
            {
                draftWidth = value;
                FiredProperty("DraftWidth");
            }
        }
        private double draftLeft = 0;
        public double DraftLeft
        {
            get { return draftLeft; }
            set
            {
                draftLeft = value;
                FiredProperty("DraftLeft");
            }
        }
        /// <summary>
        /// Starts as LaserPrint. Any value other than exactly DraftPrint, compared
        /// case-sensitively, takes the unscaled path. Changing it does not recompute DraftLeft,
        /// DraftWidth or Margin until Left, Top or Width is set again.
        /// </summary>
        private string printMode = "LaserPrint";
        public string PrintMode
        {
            get { return printMode; }
            set
            {
                printMode = value;
                FiredProperty("PrintMode");
            }
        }
        /// <summary>
        /// Type is compared with GroupBox on every Left or Top change while a handler is attached.
        /// Equals is called on it, so it must not be null at that point.
        /// </summary>
        private string type = string.Empty;
        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                FiredProperty("Type");
            }
        }
        /// <summary>
        /// Margin is derived as (DraftLeft, Top, 0, 0) on each Left or Top change, so it is in
        /// scaled units horizontally and unscaled units vertically.
        /// </summary>
        private Thickness _margin;
        public Thickness Margin
        {
            get { return _margin; }
            set
            {
                _margin = value;
                FiredProperty("Margin");
            }
        }
        public double Left
        {
            get { return _left; }
            set
            {
                _left = value;
                FiredProperty("Left");
            }
        }
        public double Top
        {
            get { return _top; }
            set
            {
                _top = value;
                FiredProperty("Top");
            }
        }
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                FiredProperty("Width");
            }
        }
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                FiredProperty("Height");
            }
        }
        public double FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                FiredProperty("FontSize");
            }
        }
        public string FontType
        {
            get { return _fontType; }
            set
            {
                _fontType = value;
                FiredProperty("FontType");
            }
        }
        public string FontStyle
        {
            get { return _fontStyle; }
            set
            {
                _fontStyle = value;
                FiredProperty("FontStyle");
            }
        }
        public string Prefix
        {
            get { return prefix; }
            set
            {
                prefix = value;
                FiredProperty("Prefix");
            }
        }
        public string Suffix
        {
            get { return suffix; }
            set
            {
                suffix = value;
                FiredProperty("Suffix");
            }
        }
        public int BLLeft
        {
            get { return blLeft; }
            set
            {
                blLeft = value;
                FiredProperty("BLLeft");
            }
        }
        public int BLTop
        {
            get { return blTop; }
            set
            {
                blTop = value;
                FiredProperty("BLTop");
            }
        }
        public int BLRight
        {
            get { return blRight; }
            set
            {
                blRight = value;
                FiredProperty("BLRight");
            }
        }
        public int BLBottom
        {
            get { return blBottom; }
            set
            {
                blBottom = value;
                FiredProperty("BLBottom");
            }
        }
        public string Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                FiredProperty("Alignment");
            }
        }
        public string DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                _decimalPlaces = value;
                FiredProperty("DecimalPlaces");
            }
        }
        public string DateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                FiredProperty("DateFormat");
            }
        }
        public string PageNo
        {
            get { return _pageNo; }
            set
            {
                _pageNo = value;
                FiredProperty("PageNo");
            }
        }
        public string NoOfPages
        {
            get { return _noOfPages; }
            set
            {
                _noOfPages = value;
                FiredProperty("NoOfPages");
            }
        }
        public string PrintDate
        {
            get { return _printDate; }
            set
            {
                _printDate = value;
                FiredProperty("PrintDate");
            }
        }
        public string PrintTime
        {
            get { return _printTime; }
            set
            {
                _printTime = value;
                FiredProperty("PrintTime");
            }
        }
        private string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                FiredProperty("Title");
            }
        }
        private string _text = string.Empty;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                FiredProperty("Text");
            }
        }
        #region Events / Firings
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first and then applies the derived updates. Those updates go through
        /// property setters and re-enter this method with names such as DraftLeft and Margin, which
        /// match no branch and stop there.
        /// </summary>
        private void FiredProperty(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A change to Left or Top recomputes the scaled left and Margin. For example,
                    // in DraftPrint with Left 10 and Top 20, DraftLeft becomes 72 and Margin
                    // becomes (72, 20, 0, 0); in LaserPrint the same values give DraftLeft 10 and
                    // Margin (10, 20, 0, 0).
                    if (propertyName.Equals("Left") || propertyName.Equals("Top"))
                    {
                        if (printMode.Equals("DraftPrint"))
                        {                            
                            DraftLeft = _left * 7.2;
                            Margin = new Thickness(draftLeft, _top, 0, 0);
                         }
                        else
                        {
                            DraftLeft = _left;
                            Margin = new Thickness(draftLeft, _top, 0, 0);
                        }
                        // For a group box, the move delta is the current position minus
                        // previousGBLeft and previousGBTop. These start at 0, so the first move
                        // after creation shifts the children by the full position.
                        if (Type.Equals("GroupBox"))
                        {
                            double detLeft = 0;
                            double detTop = 0;
                            if (printMode.Equals("DraftPrint"))
                            {
                                // The draft delta is in scaled units. For example, previousGBLeft
                                // 5 and a new Left of 10 give detLeft 72 - 36 = 36, while detTop
                                // is never scaled.
                                detLeft = (_left * 7.2) - (previousGBLeft * 7.2);
                                detTop = _top - previousGBTop;
                            }
                            else
                            {
                                detLeft = _left - previousGBLeft;
                                detTop = _top - previousGBTop;
                            }
                            // previousGBLeft and previousGBTop are written inside the label loops,
                            // so they advance only when at least one child label exists. With no
                            // labels, the next move is measured from the older origin.
                            if (_groupBoxList.Count > 0)
                            {
                                foreach (GroupBoxPanel dg in _groupBoxList)
                                {
                                    if (dg._listTitles.Count > 0)
                                    {
                                        foreach (TitleLabel tLabel in dg._listTitles)
                                        {
                                            // In a draft child move, the child's PrintMode is set
                                            // first so that its own Left setter takes the draft
                                            // path. Left then gains detLeft / 7.2, and DraftLeft
                                            // is reset to Left * 7.2, which replaces the earlier
                                            // DraftLeft increment. For example, detLeft 36 moves a
                                            // child from Left 3 to 8 and sets its DraftLeft to
                                            // 57.6.
                                            if (printMode.Equals("DraftPrint"))
                                            {
                                                tLabel.MyProperties.PrintMode = printMode;
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.DraftLeft + detLeft;
                                                tLabel.MyProperties.Left = tLabel.MyProperties.Left + (detLeft / 7.2);                                              
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.Left * 7.2;
                                                previousGBLeft = _left;
                                                
                                                tLabel.MyProperties.Top = tLabel.MyProperties.Top + (detTop);
                                                previousGBTop = _top;
                                            }
                                            else
                                            {
                                                // A non-draft child move adds the unscaled delta to
                                                // Left and copies the result into DraftLeft. Top
                                                // gets the same detTop in both modes.
                                                tLabel.MyProperties.Left = tLabel.MyProperties.Left + detLeft;
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.Left;
                                                previousGBLeft = _left;

                                                tLabel.MyProperties.Top = tLabel.MyProperties.Top + (detTop);
                                                previousGBTop = _top;
                                            }
                                        }
                                    }
                                    if (dg._fieldLablesList.Count > 0)
                                    {
                                        // Field labels get the same treatment as title labels, so
                                        // a change to one branch must be mirrored in the other.
                                        foreach (FieldLabel tLabel in dg._fieldLablesList)
                                        {
                                            if (printMode.Equals("DraftPrint"))
                                            {
                                                tLabel.MyProperties.PrintMode = printMode;
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.DraftLeft + detLeft;
                                                tLabel.MyProperties.Left = tLabel.MyProperties.Left + (detLeft / 7.2);
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.Left * 7.2;
                                                previousGBLeft = _left;

                                                tLabel.MyProperties.Top = tLabel.MyProperties.Top + (detTop);
                                                previousGBTop = _top;
                                            }
                                            else
                                            {
                                                tLabel.MyProperties.Left = tLabel.MyProperties.Left + detLeft;
                                                tLabel.MyProperties.DraftLeft = tLabel.MyProperties.Left;
                                                previousGBLeft = _left;

                                                tLabel.MyProperties.Top = tLabel.MyProperties.Top + (detTop);
                                                previousGBTop = _top;
                                            }
                                        }                                      
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("DecimalPlaces"))
                    {
                        // Setting DecimalPlaces to null re-enters the setter with an empty string.
                        // That second call finds a non-null value and stops, so null never
                        // persists while a handler is attached.
                        if (DecimalPlaces == null)
                        {
                            DecimalPlaces = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("DateFormat"))
                    {
                        if (DateFormat == null)
                        {
                            DateFormat = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("FontType") || propertyName.Equals("FontStyle"))
                    {
                    }
                    else if (propertyName.Equals("Width"))
                    {
                        // Width 50 in DraftPrint gives DraftWidth 360; in other modes DraftWidth
                        // equals Width.
                        if (printMode.Equals("DraftPrint"))
                        {
                            DraftWidth = _width * 7.2;
                        }
                        else
                        {
                            DraftWidth = _width;
                        }
                    }
                    else if (propertyName.Equals("FooterAfterBody"))
                    {
                        // Applies the same null-to-empty normalisation as DecimalPlaces and
                        // DateFormat.
                        if (FooterAfterBody == null)
                            FooterAfterBody = string.Empty;
                    }
                }
            }
        }
        public int AmountInWords
        {
            get { return _amountInWords; }
            set
            {
                _amountInWords = value;
                FiredProperty("AmountInWords");
            }
        }
        /// <summary>
        /// DoNotPrintIfNoValue is backed by _doNotIfPrintNoValue, and the event carries the
        /// property name, not the field name.
        /// </summary>
        public int DoNotPrintIfNoValue
        {
            get { return _doNotIfPrintNoValue; }
            set
            {
                _doNotIfPrintNoValue = value;
                FiredProperty("DoNotPrintIfNoValue");
            }
        }
        public int WordWrap
        {
            get { return _wordWrap; }
            set
            {
                _wordWrap = value;
                FiredProperty("WordWrap");
            }
        }
        public int IsFooterTitle
        {
            get { return _isFooterTitle; }
            set
            {
                _isFooterTitle = value;
                FiredProperty("IsFooterTitle");
            }
        }
        public int IsImage
        {
            get { return _isImage; }
            set
            {
                _isImage = value;
                FiredProperty("IsImage");
            }
        }
        /// <summary>
        /// Serialises Text, FontSize, FontType and FontStyle as attributes of a Title XML element,
        /// for example &lt;Title Value="Total" FontSize="12" FontType="Tahoma" FontStyle="Regular"
        /// /&gt;. Position, size and the other settings are not included. Text must not be null,
        /// because XAttribute rejects a null value.
        /// </summary>
        public override string ToString()
        {
            XElement titlestr = new XElement("Title");
            titlestr.Add(new XAttribute("Value", _text));
            titlestr.Add(new XAttribute("FontSize", _fontSize));
            titlestr.Add(new XAttribute("FontType", _fontType));
            titlestr.Add(new XAttribute("FontStyle", _fontStyle));
            return titlestr.ToString();
        }

        #endregion Events / Firings
        /// <summary>
        /// The list is public and starts empty, so panels must be added by other code before a
        /// GroupBox move affects any labels.
        /// </summary>
        public List<GroupBoxPanel> _groupBoxList;
        /// <summary>
        /// The last group box origin, in unscaled units, used to compute move deltas; both values
        /// start at 0.
        /// </summary>
        public double previousGBLeft = 0;
        public double previousGBTop = 0;
        /// <summary>
        /// Margin is seeded from the default Left and Top, giving (0, 0, 0, 0), because field
        /// initialisers do not trigger FiredProperty.
        /// </summary>
        public MyControlProperties()
        {
            _margin = new Thickness(_left, _top, 0, 0);
            _groupBoxList = new List<GroupBoxPanel>();
        }
    }
}
