/*
 * Implements an on-screen numeric keypad that edits one amount box, txtRate, hosted in a
 * CustomWindow with Ok and Cancel buttons. The constructor styles the keypad buttons from a shared
 * resource dictionary, binds the header to a new KeyboardHeaderData and builds the window. Once
 * the control is loaded, the box is focused with its text selected. Focusing the box makes it the
 * target held in txtbox and sets textboxclicked, which digit presses require. Digit, backspace and
 * dot buttons then edit txtbox at its caret, and digits keep a two-place decimal form when no dot
 * exists yet.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using System.Windows.Input;

namespace CyviRex.OtherUC
{
    /// <summary>
    /// Interaction logic for NumericKeyBoardUC.xaml
    /// </summary>
    public partial class NumericKeyBoardUC : UserControl
    {
        /// <summary>
        /// Header data shown above the keypad; it is created in the constructor and set as the
        /// header panel's DataContext.
        /// </summary>
        public KeyboardHeaderData _headerData;
        /// <summary>
        /// Text box that the keypad buttons edit; it starts as a detached TextBox and is replaced
        /// by txtRate when that box gets focus.
        /// </summary>
        public TextBox txtbox = new TextBox();
        /// <summary>
        /// Compared with the text length before a digit is inserted at the caret.
        /// </summary>
        public int selectionStartIndex = 0;
        private ResourceDictionary MyStyle;
        /// <summary>
        /// Window hosting this control with Ok and Cancel buttons, created in the constructor and
        /// sized to 300 by 400.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Set once txtRate has taken focus; digit buttons do nothing while it is false.
        /// </summary>
        public bool textboxclicked = false;

        public NumericKeyBoardUC(string label)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            // Must be set before ButtonStyle runs, because ButtonStyle reads btnStyle from this
            // dictionary.
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            ButtonStyle();
            _headerData = new KeyboardHeaderData();

            wpheader.DataContext = _headerData;
            lblRate.Text = label;

            cwin = new CustomWindow(this, "Ok", "Cancel", "Keyboard");
            cwin.MinWidth = 150;
            cwin.Width = 300;
            cwin.Height = 400;
            txtRate.GotFocus += new RoutedEventHandler(txtRate_GotFocus);

            this.Loaded += new RoutedEventHandler(NumericKeyBoardUC_Loaded);
        }

        private void NumericKeyBoardUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting all on load makes the first digit replace the whole starting value: with
            // everything selected the prefix and suffix are empty, so pressing 5 gives "5.00".
            txtRate.SelectAll();
            txtRate.Focus();
        }

        private void ButtonStyle()
        {
            Style BtnAmtStyle = (Style)MyStyle["btnStyle"];
            btn1.Style = BtnAmtStyle;
            btn2.Style = BtnAmtStyle;
            btn3.Style = BtnAmtStyle;
            btn4.Style = BtnAmtStyle;
            btn5.Style = BtnAmtStyle;
            btn6.Style = BtnAmtStyle;
            btn7.Style = BtnAmtStyle;
            btn8.Style = BtnAmtStyle;
            btn9.Style = BtnAmtStyle;
            btn0.Style = BtnAmtStyle;
            btnDot.Style = BtnAmtStyle;
            btnBackSpace.Style = BtnAmtStyle;
        }

        #region Textbox events

        private void txtRate_GotFocus(object sender, RoutedEventArgs e)
        {
            textboxclicked = true;
            // A target whose text is exactly "Tab" clears the flag and keeps that target, so
            // digits are ignored; otherwise txtRate becomes the target.
            if (txtbox.Text == "Tab")
            {
                textboxclicked = false;
            }
            else
            {
                txtbox = txtRate;
            }
        }

        #endregion

        #region Keypades

        private void NumericButton_Click(object sender, RoutedEventArgs e)
        {
            if (textboxclicked)
                DecimalTextBoxNumericButtonClick(sender, e, txtbox);
        }

        private void DecimalTextBoxNumericButtonClick(object sender, RoutedEventArgs e, TextBox tb)
        {
            string newValue = string.Empty;
            if (tb.SelectionStart > -1 && selectionStartIndex <= tb.Text.Length)
            {
                string currentString = string.Empty;
                
                int charIndex = 0;
                string frist = string.Empty;
                // Copies the first SelectionStart characters, which is the text left of the caret
                // or selection.
                if (tb.SelectionStart > 0)
                {
                    string str = tb.Text;
                    foreach (char c in str)
                    {
                        if (charIndex == tb.SelectionStart - 1)
                        {
                            currentString += c.ToString();
                            break;
                        }
                        else
                        {
                            currentString += c.ToString();
                        }
                        charIndex++;
                    }
                }
                // Text after the end of the selection; the selected part itself is dropped.
                frist = tb.Text.Remove(0, tb.SelectionStart + tb.SelectionLength);
                // newValue is the prefix plus the digit, so its length is where the caret goes
                // after insertion.
                newValue = currentString + Convert.ToInt32((sender as Button).Content).ToString();
                // Any selection is replaced and the text right of it is kept; with no dot yet the
                // result gets ".00", so "12" plus 5 at the end becomes "125.00" with the caret at 3.
                if (!currentString.Contains('.') && !frist.Contains('.'))
                    currentString = currentString + Convert.ToInt32((sender as Button).Content).ToString() + frist + ".00";
                else
                    currentString = currentString + (Convert.ToInt32((sender as Button).Content)).ToString() + frist;

                // With a dot already present the digit is only inserted: "12.50" with the caret
                // after the dot and 7 pressed gives "12.750" with the caret at 4.
                tb.Text = currentString;
                tb.SelectionStart = newValue.Length;
            }
            else
            {
                // Fallback that appends the digit at the end and moves the caret after it.
                tb.Text = tb.Text + (Convert.ToInt32((sender as Button).Content)).ToString();
                tb.SelectionStart = tb.Text.Length;
            }
            // Focus returns to the box so typing and the caret continue there after a button
            // press.
            tb.Focus();
        }

        private void btnBackSpace_Click(object sender, RoutedEventArgs e)
        {
            btnBackSpaceClickforTextUserName(sender, e, txtbox);
        }

        /// <summary>
        /// Works like a Backspace key. A selection is removed and the caret is left at its start.
        /// Otherwise the character before the caret is removed and the caret steps back one, so
        /// "125.00" with the caret at 3 becomes "12.00" with the caret at 2. At the start of the
        /// text nothing is removed.
        /// </summary>
        private void btnBackSpaceClickforTextUserName(object sender, RoutedEventArgs e, TextBox tb)
        {
            if (tb.SelectionStart > -1 && tb.SelectionStart <= tb.Text.Length)
            {
                int cursorPosition = tb.SelectionStart;
                string modStr = string.Empty;
                if (!string.IsNullOrEmpty(tb.SelectedText))
                {
                    modStr = tb.Text.ToString().Remove(tb.SelectionStart, tb.SelectedText.Length);
                    tb.Text = modStr;
                    tb.Focus();
                    // Setting Text can move the caret, so it is restored and clamped to the new
                    // length.
                    if (cursorPosition >= tb.Text.Length)
                        tb.SelectionStart = tb.Text.Length;
                    else
                        tb.SelectionStart = cursorPosition;
                }
                else
                {
                    if (tb.SelectionStart > 0)
                    {
                        modStr = tb.Text.ToString().Remove(tb.SelectionStart - 1, 1);
                        tb.Text = modStr;
                        tb.Focus();
                        if (cursorPosition >= tb.Text.Length)
                            tb.SelectionStart = cursorPosition - 1;
                        else
                            if (cursorPosition - 1 >= 0)
                            tb.SelectionStart = cursorPosition - 1;
                        else
                            tb.SelectionStart = 0;
                    }
                    else
                    {
                        tb.Focus();
                        tb.SelectionStart = 0;
                    }
                }
            }
            else
            {
                tb.Focus();
                tb.SelectionStart = 0;
            }
        }

        private void btnDot_Click(object sender, RoutedEventArgs e)
        {
            DotButtonClickInTextBox(sender, e, txtbox);
        }

        /// <summary>
        /// Does not insert a dot. It moves the caret to just after the first dot so later digits go
        /// into the decimals; for "125.00" the count reaches 4 at the dot, putting the caret
        /// between "." and "00". Without a dot the caret is left where it is.
        /// </summary>
        private void DotButtonClickInTextBox(object sender, RoutedEventArgs e, TextBox tbText)
        {
            if (tbText != null)
            {
                bool isdot = false;
                int index = 0;
                String Mystring = tbText.Text;
                foreach (char Character in Mystring)
                {
                    index++;

                    if (Character.ToString() == ".")
                    {
                        isdot = true;
                        break;
                    }

                }
                if (isdot)
                {
                    tbText.SelectionStart = index;
                }
                tbText.Focus();
            }
        }
        #endregion
    }

}
