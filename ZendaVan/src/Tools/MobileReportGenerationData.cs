/*
 * Groups styling for a value and its caption: integer bold values, font sizes and styles kept as
 * strings, and one FusilMobileAppColors object for each color. Each setter raises PropertyChanged
 * for its own name only. A change made inside a color object, such as a new ColorCode, fires on
 * that object and is not passed on here. Listeners on this class therefore see only when a whole
 * color object is replaced.
 */
using System.ComponentModel;


namespace ZendaVan.Tools
{
    public class MobileReportGenerationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        int isBold = 0;
        public int IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                OnPropertyChanged("IsBold");
            }
        }

        int isCaptionBold = 0;
        public int IsCaptionBold
        {
            get { return isCaptionBold; }
            set
            {
                isCaptionBold = value;
                OnPropertyChanged("IsCaptionBold");
            }
        }

        /// <summary>
        /// Font sizes are plain strings with no parsing or validation, and each starts as an empty
        /// string.
        /// </summary>
        string captionFontSize = string.Empty;
        public string CaptionFontSize
        {
            get { return captionFontSize; }
            set
            {
                captionFontSize = value;
                OnPropertyChanged("CaptionFontSize");
            }
        }

        string captionFontStyle = string.Empty;
        public string CaptionFontStyle
        {
            get { return captionFontStyle; }
            set
            {
                captionFontStyle = value;
                OnPropertyChanged("CaptionFontStyle");
            }
        }


        /// <summary>
        /// Neither color setter checks for null. A null assignment stays null and no default color
        /// object is put back.
        /// </summary>
        FusilMobileAppColors captionColor = new FusilMobileAppColors();
        public FusilMobileAppColors CaptionColor
        {
            get { return captionColor; }
            set
            {
                captionColor = value;
                OnPropertyChanged("CaptionColor");
            }
        }

        string valueFontSize = string.Empty;
        public string ValueFontSize
        {
            get { return valueFontSize; }
            set
            {
                valueFontSize = value;
                OnPropertyChanged("ValueFontSize");
            }
        }

        string valueFontStyle = string.Empty;
        public string ValueFontStyle
        {
            get { return valueFontStyle; }
            set
            {
                valueFontStyle = value;
                OnPropertyChanged("ValueFontStyle");
            }
        }


        FusilMobileAppColors valueColor = new FusilMobileAppColors();
        public FusilMobileAppColors ValueColor
        {
            get { return valueColor; }
            set
            {
                valueColor = value;
                OnPropertyChanged("ValueColor");
            }
        }

        /// <summary>
        /// Nothing is raised while no handler is attached. Setters do not compare values, so
        /// repeating an assignment still notifies.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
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
