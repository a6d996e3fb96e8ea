using System;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Media;
using System.Windows;
using System.Globalization;
using TalleTor;
using System.Threading;
using TalleTor.LandevelEnums;
namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Date picker that falls back to the server date and may be locked for some users.
    /// </summary>
    public class HeaderDatePicker : DatePicker
    {
        private ListHelper lh;
        public string SeleDateAsStr
        {
            get { return SelectedDate.Value.ToString("yyyy-MM-dd"); }
        }

        public void ClearSelDate()
        {
            // In Approval mode, clearing keeps the current date.
            if(LoginUserSession._approval == (int)AplicationApproval.Approval)
            {
                return;
            }
            SelectedDate = lh.GetServerDate();
        }

        public HeaderDatePicker()
        {
            this.lh = new ListHelper();
            SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(HeaderDatePicker_SelectedDateChanged);
            Height = 25;
            Width = 150;

            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fontType))
            {
                FontFamily = new FontFamily(fontType);
            }

            if (fontStyle == "Bold")
            {
                FontWeight = FontWeights.Bold;

            }
            else if (fontStyle == "UltraBold")
            {
                FontWeight = FontWeights.UltraBold;
            }
            else if (fontStyle == "Regular")
            {
                FontWeight = FontWeights.Regular;
            }
            else
            {
                FontWeight = FontWeights.Normal;
            }

            // This replaces the whole current thread's culture, so every later date formatting on
            // this thread uses the app's short date pattern, not only this picker.
            CultureInfo customCulture = CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            string dateValue = LoginUserSession.GetEnumDescription(PrivoLia.DateFormat.DateWithOutTime);
            customCulture.DateTimeFormat.ShortDatePattern = dateValue;

            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            // Only sizes 13 and 14 are used; any other session size gives 12.
            if (fontSize == 13)
            {
                FontSize = fontSize;
            }
            else if (fontSize == 14)
            {
                FontSize = fontSize;
            }
            else
            {
                FontSize = 12;
            }
            Getusername();
        }
        void HeaderDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared date snaps back to the server date, so a change never leaves the picker
            // empty.
            if (!SelectedDate.HasValue)
            {
                SelectedDate = lh.GetServerDate();
            }
        }
        private void Getusername()
        {
            // Locked only in AdvApproval mode when the non-admin check returns true.
            if (LoginUserSession._approval == (int)AplicationApproval.AdvApproval)
            {
                if (UserValidationHelper.ValidationForNonAdminUser())
                {
                    IsEnabled = false;

                }
            }
        }
    }
}
