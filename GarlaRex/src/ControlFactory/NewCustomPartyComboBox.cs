/*
 * An editable combo box for choosing a party, styled from the logged-in session's font settings.
 * On losing focus, any typed text that did not resolve to a list item is cleared, so the box ends
 * up either empty or showing a real selection. TypeId is a plain stored number that this control
 * never reads itself.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace GarlaRex.ControlFactory
{
    public class NewCustomPartyComboBox : ComboBox
    {
        private int typeId = 0;
        public NewCustomPartyComboBox()
        {
            this.Height = 25;
            this.Width = 150;            
            IsEditable = true;
            this.FontSize = 12;            
            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.GotFocus += new RoutedEventHandler(NewCustomPartyComboBox_GotFocus);
            this.KeyDown += new KeyEventHandler(NewCustomPartyComboBox_KeyDown);
            this.PreviewTextInput += new TextCompositionEventHandler(NewCustomPartyComboBox_PreviewTextInput);
            
            this.Padding = new Thickness(2, 4, 0, 0);

            string fontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;
            // The 12 set above is overwritten here by the session size. Only a style of exactly
            // "Bold" changes the weight; any other value keeps the default.
            this.FontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            this.FontFamily = new FontFamily(TalleTor.Constants.LoginUserSession._appFontType);
            if (fontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
        }

        void NewCustomPartyComboBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed characters are left to the built-in text search, which selects a matching item.
            e.Handled = false;
        }

        void NewCustomPartyComboBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        void NewCustomPartyComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.AllowDrop = false;
        }
        private void text_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                e.Handled = true;
            }
        }

        private void text_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.SelectedIndex = 0;         
        }

        private void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // SelectedIndex stays -1 when the typed text matches no item, so clearing Text drops
            // the unmatched entry. For example, typing "Xyz" when no item has that name leaves an
            // empty box after Tab.
            if (this.SelectedIndex < 0)
            {
                Text = string.Empty;                
            }
        }

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
        
    }
}
