using TalleTor.Constants;
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Date picker whose empty state is the session default date, while opening the calendar offers
    /// today's date instead.
    /// </summary>
    public class TransDefaultDatePicker : DatePicker
    {
        public string SeleDateAsStr
        {
            get
            {
                // Throws if nothing is selected; the SelectedDateChanged handler refills null with
                // _defaultDate.
                return SelectedDate.Value.ToString("yyyy-MM-dd");
            }
        }
        public void ClearSelDate()
        {
            this.SelectedDate = LoginUserSession._defaultDate;
        }
        public TransDefaultDatePicker()
        {
            this.SelectedDateChanged += TransDefaultDatePicker_SelectedDateChanged;
            this.CalendarOpened += TransDefaultDatePicker_CalendarOpened;
            this.Height = 25;
            this.Width = 150;

            string fnt = LoginUserSession._appFontType;
            string fnt2 = LoginUserSession._appFontStyle;
            int fnt3 = LoginUserSession._appFontSize;
            
            if (!string.IsNullOrEmpty(fnt))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fnt);
            }
            
            if (fnt2 == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            else if (fnt2 == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (fnt2 == "Regular")
            {
                this.FontWeight = FontWeights.Regular;
            }
            else
            {
                this.FontWeight = FontWeights.Normal;
            }
            // Sets the culture for the whole thread, so dates shown elsewhere on this thread also
            // use this short pattern.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            string dateformats = LoginUserSession.GetEnumDescription(PrivoLia.DateFormat.YYYY_MM_DD);
            ci.DateTimeFormat.ShortDatePattern = dateformats;
            Thread.CurrentThread.CurrentCulture = ci;

            // Only 13 and 14 are honoured; every other size becomes 12.
            if (fnt3 == 13)
            {
                this.FontSize = fnt3;
            }
            else if (fnt3 == 14)
            {
                this.FontSize = fnt3;
            }
            else
            {
                this.FontSize = 12;
            }
           
        }

        /// <summary>
        /// When the selection is empty or still the placeholder default date, the calendar opens on
        /// today's date instead.
        /// </summary>
        void TransDefaultDatePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            if (this.SelectedDate == null || !(this.SelectedDate.HasValue))
            {
                this.SelectedDate = DateTime.Now;
            }
            else if (this.SelectedDate == LoginUserSession._defaultDate)
            {
                this.SelectedDate = DateTime.Now;
            }
        }
        void TransDefaultDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refilling with _defaultDate keeps the selection from ever being null.
            if (this.SelectedDate == null || !(this.SelectedDate.HasValue))
            {
                this.SelectedDate = LoginUserSession._defaultDate;
            }
        }

    }
}
