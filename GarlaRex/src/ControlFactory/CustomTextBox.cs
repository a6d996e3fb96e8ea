/*
 * A 150 by 25 text box styled from TextBoxStyle whose font follows the session. The family is used
 * when set, the weight comes from the style name, and only sizes 13 and 14 are kept. It adds a
 * MaxLength alias, an entry setting and a required flag that marks the box when it is left empty.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomTextBox : TextBox
    {
        ResourceDictionary MyStyle = new ResourceDictionary();

        public CustomTextBox()
        {
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TextBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            this.Padding = new Thickness(2, 3, 0, 0);

            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fontType))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fontType);
            }

            // Any style name other than Bold, UltraBold or Regular, including null, gives Normal.
            if (fontStyle == "Bold")
            {
                this.FontWeight = System.Windows.FontWeights.Bold;
            }
            else if (fontStyle == "UltraBold")
            {
                this.FontWeight = System.Windows.FontWeights.UltraBold;
            }
            else if (fontStyle == "Regular")
            {
                this.FontWeight = System.Windows.FontWeights.Regular;
            }
            else
            {
                this.FontWeight = System.Windows.FontWeights.Normal;
            }

            // Sizes other than 13 and 14, such as 16, fall back to 12.
            if (fontSize == 13)
            {
                this.FontSize = fontSize;
            }
            else if (fontSize == 14)
            {
                this.FontSize = fontSize;

            }
            else
            {
                this.FontSize = 12;
            }

        }

        /// <summary>
        /// The most characters the box takes: its MaxLength.
        /// </summary>
        public int MaxCharacters
        {
            get { return MaxLength; }
            set { MaxLength = value; }
        }

        // Entry setting that the screens' markup gives the box, as on DecimalTextBox.
        public string MaxLengthEntryType { get; set; }

        private bool isRequired;
        /// <summary>
        /// A required box left empty turns light yellow when it loses focus, the mark the
        /// required-field validation gives a field that fails.
        /// </summary>
        public bool IsRequired
        {
            get { return isRequired; }
            set
            {
                // The handler is attached only on a false-to-true change and detached only on
                // true-to-false, so setting true twice leaves one handler. Removing it through a
                // new delegate works because delegates for the same method on the same instance
                // compare equal.
                if (value && !isRequired)
                    this.LostFocus += new RoutedEventHandler(RequiredTextBox_LostFocus);
                else if (!value && isRequired)
                    this.LostFocus -= new RoutedEventHandler(RequiredTextBox_LostFocus);
                isRequired = value;
            }
        }

        void RequiredTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Whitespace-only text counts as empty; filled text clears the local background so the
            // style's background shows again.
            if (string.IsNullOrEmpty(this.Text.Trim()))
                this.Background = Brushes.LightYellow;
            else
                this.ClearValue(BackgroundProperty);
        }
    }
}
