/*
 * Builds the 150×25 date editor used by the control factory. Its font follows the login session,
 * and typed input is masked as a date-time in a culture that carries the day-month-year pattern.
 * It is disabled for certain non-admin users. The constructor does all the work, and the
 * date-changed override only forwards to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System;
using System.Windows.Media;
using System.Globalization;
using TalleTor;
using TalleTor.DataModel;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.DateEdit
    /// </summary>
    public class FDevExpDatePricker : DateEdit
    {
        #region********************Constructors*************
        /// <summary>
        /// Constructor of FDevExpDatePricker
        /// </summary>
        public FDevExpDatePricker()
            : base()
        {
            this.Height = 25;
            this.Width = 150;
           
            string _appFontName = LoginUserSession._appFontType;
            string _appFontStyle = LoginUserSession._appFontStyle;
            int _appFontSize = LoginUserSession._appFontSize;
            if (!string.IsNullOrEmpty(_appFontName))
            {
                this.FontFamily = new FontFamily(_appFontName);
            }

            // "Bold", "UltraBold" and "Regular" map to the matching weight, and any other value,
            // including null, falls back to Normal.
            if (_appFontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            else if (_appFontStyle == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_appFontStyle == "Regular")
            {
                this.FontWeight = FontWeights.Regular;
            }
            else
            {
                this.FontWeight = FontWeights.Normal;
            }
            // A separate culture object is created from the current culture's name, so its short
            // date pattern can be replaced without altering the thread's own culture.
            CultureInfo cultureinfo = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            
            string _culturalFormat = LoginUserSession.GetEnumDescription(PrivoLia.DateFormat.DMY);
            cultureinfo.DateTimeFormat.ShortDatePattern = _culturalFormat;
            // Only sizes 13 and 14 are honoured; any other session size, such as 11 or 16, becomes
            // 12.
            if (_appFontSize == 13)
            {
                this.FontSize = _appFontSize;
            }
            else if(_appFontSize == 14)
            {
                this.FontSize = _appFontSize;
            }
            else
            {
                this.FontSize = 12;//by default size  
            }
            Getusername();
            this.MaskType = MaskType.DateTime;
            this.MaskCulture = cultureinfo;
           
        }

        protected override void OnDateTimeChanged(DateTime oldDateTime, DateTime dateTime)
        {
             bool hasdatechanged = false;
            base.OnDateTimeChanged(oldDateTime, dateTime);

        }
        
        /// <summary>
        /// Disables the editor when the session approval value equals 2 and the non-admin
        /// validation helper returns true; otherwise the enabled state is left as it is.
        /// </summary>
        private void Getusername()
        {
            if (LoginUserSession._approval == 2)
            {
                if (UserValidationHelper.ValidationForNonAdminUser())
                {
                    this.IsEnabled = false;
                }
            }
        }

        #endregion************Event Handler End************
    }
    // Clas End################################################################################
}
