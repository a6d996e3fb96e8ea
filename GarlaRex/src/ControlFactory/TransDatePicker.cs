using TalleTor.Constants;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Date picker that falls back to the server date whenever its selection is cleared.
    /// </summary>
    public class TransDatePicker : DatePicker
    {
        TalleTor.Helpers.ListHelper lh;
        public string SeleDateAsStr
        {
            get
            {
                // Throws if no date is selected; the SelectedDateChanged handler normally refills
                // an empty selection first.
                return SelectedDate.Value.ToString("yyyy-MM-dd");
            }
        }
        public void ClearSelDate()
        {
            // While _approval is 1 the current date is kept rather than being reset to the server
            // date.
            if (LoginUserSession._approval == 1)
            {

            }
            else
                this.SelectedDate = lh.GetServerDate();
        }
        public TransDatePicker()
        {
            lh = new TalleTor.Helpers.ListHelper();
            this.SelectedDateChanged += TransDatePicker_SelectedDateChanged;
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
            // Changes the culture of the whole calling thread, not just this control, so every
            // date shown on that thread uses the short pattern read from the enum.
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

        void TransDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection raises this event, and the server date is put back, so the
            // picker never stays empty.
            if (this.SelectedDate == null || !(this.SelectedDate.HasValue))
            {
                this.SelectedDate = lh.GetServerDate();
            }
        }

        private bool focusNextControl;
        /// <summary>
        /// Whether Enter in the picker moves the focus on to the next control.
        /// </summary>
        public bool FocusNextControl
        {
            get { return focusNextControl; }
            set
            {
                if (value && !focusNextControl)
                    this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(FocusNext_PreviewKeyDown);
                else if (!value && focusNextControl)
                    this.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(FocusNext_PreviewKeyDown);
                focusNextControl = value;
            }
        }

        void FocusNext_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
                this.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
        }
    }
}
