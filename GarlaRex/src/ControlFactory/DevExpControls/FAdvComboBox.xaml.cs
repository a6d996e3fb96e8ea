/*
 * Sets up the advcombo editor for type-ahead lookup: auto-complete, incremental filtering, a popup
 * that opens at once, no validation on each keystroke, and Backspace clearing the selection, at a
 * fixed 150 by 25 size and font size 12. The surrounding user control takes its font size, family
 * and weight from LoginUserSession. A user option chooses whether typed text matches item starts
 * or any part of an item.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory.DevExpControls
{
    /// <summary>
    /// Interaction logic for FAdvComboBox.xaml
    /// </summary>
    public partial class FAdvComboBox : UserControl
    {
        public FAdvComboBox()
        {
            this.InitializeComponent();
            advcombo.AutoComplete = true;
            advcombo.IncrementalFiltering = true;
            advcombo.ImmediatePopup = true;
            advcombo.ValidateOnTextInput = false;
            advcombo.ClearSelectionOnBackspace = true;
            advcombo.Height = 25;
            advcombo.Width = 150;
            advcombo.FontSize = 12;
            advcombo.Padding = new System.Windows.Thickness(2, 4, 0, 0);

            // These settings change the UserControl itself, not advcombo, whose FontSize stays at
            // the 12 set above; only the exact string "Bold" makes the weight bold.
            string FontType = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);
            if (FontType == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            if (LoginUserOptions.AdvMasterFiltering)
                advcombo.FilterCondition = DevExpress.Data.Filtering.FilterCondition.StartsWith;
            else
                advcombo.FilterCondition = DevExpress.Data.Filtering.FilterCondition.Contains;
            advcombo.AssignNullValueOnClearingEditText = true;
        }
    }
}
