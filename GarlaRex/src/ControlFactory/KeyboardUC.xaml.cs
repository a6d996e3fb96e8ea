/*
 * Provides an on-screen keyboard that edits whichever target the host has armed: a TextBox, or the
 * editable text of a ComboBox whose ItemsSource is a List of CommonMstData or of MstType. The host
 * sets one of the three public *clicked flags and the matching txtbox or cbbox field. Each key
 * handler checks the flags in a fixed order (textbox, combobox, msttype box) and calls the routine
 * for that kind of target, so if more than one flag is true the earliest wins. Character keys
 * insert their current button Content, which btnShift_Click swaps between unshifted and shifted
 * sets, while the combo routines turn a keystroke into a prefix search that selects the first
 * matching item. MobileNoTextBox at the end cancels typed text that contains non-numeric
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.Constants;
using GarlaRex.Helpers;


namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for KeyboardUC.xaml
    /// </summary>
    public partial class KeyboardUC : UserControl
    {
        /// <summary>
        /// Holds which character set the keys show: false for unshifted, true after btnShift_Click
        /// switches to capitals and shifted symbols; since it starts false, the first Shift press
        /// switches to the shifted set.
        /// </summary>
        bool shiftflag = false;
        /// <summary>
        /// Filled in the constructor before ButtonStyle runs, because ButtonStyle reads its
        /// btnStyle entry.
        /// </summary>
        ResourceDictionary MyStyle;

        /// <summary>
        /// Mode flags read by the space, backspace and character key handlers to pick the target;
        /// when none is true a key press does nothing.
        /// </summary>
        public bool textboxclicked = false;
        public bool comboboxclicked = false;
        public bool msttypeboxclicked = false;

        /// <summary>
        /// Targets edited by the keyboard; the host assigns its own controls here. cbbox serves
        /// both the combobox and msttype modes, which differ only in the item type expected in its
        /// ItemsSource.
        /// </summary>
        public TextBox txtbox = new TextBox();
        public ComboBox cbbox = new ComboBox();
        public PasswordBox pwdtxt = new PasswordBox();

        public int selectionStartIndex = 0;

        public KeyboardUC()
        {
            InitializeComponent();

            // The dictionary is loaded from its pack URI before ButtonStyle, which indexes it.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);

            ButtonStyle();
        }


        /// <summary>
        /// Gives every key the same btnStyle from MyStyle; a key that is not listed here does not
        /// get that style.
        /// </summary>
        private void ButtonStyle()
        {
            var BtnStyle = (Style)MyStyle["btnStyle"];
            btnq.Style = BtnStyle;
            btnw.Style = BtnStyle;
            btne.Style = BtnStyle;
            btnr.Style = BtnStyle;
            btnt.Style = BtnStyle;
            btny.Style = BtnStyle;
            btnu.Style = BtnStyle;
            btni.Style = BtnStyle;
            btno.Style = BtnStyle;
            btnp.Style = BtnStyle;
            btna.Style = BtnStyle;
            btns.Style = BtnStyle;
            btnd.Style = BtnStyle;
            btnf.Style = BtnStyle;
            btng.Style = BtnStyle;
            btnh.Style = BtnStyle;
            btnj.Style = BtnStyle;
            btnk.Style = BtnStyle;
            btnl.Style = BtnStyle;
            btnz.Style = BtnStyle;
            btnx.Style = BtnStyle;
            btnc.Style = BtnStyle;
            btnv.Style = BtnStyle;
            btnb.Style = BtnStyle;
            btnn.Style = BtnStyle;
            btnm.Style = BtnStyle;
            btn1.Style = BtnStyle;
            btn2.Style = BtnStyle;
            btn3.Style = BtnStyle;
            btn4.Style = BtnStyle;
            btn5.Style = BtnStyle;
            btn6.Style = BtnStyle;
            btn7.Style = BtnStyle;
            btn8.Style = BtnStyle;
            btn9.Style = BtnStyle;
            btn0.Style = BtnStyle;
            btniphen.Style = BtnStyle;
            btnplus.Style = BtnStyle;
            btnbslash.Style = BtnStyle;
            btnslbrace.Style = BtnStyle;
            btnsrbrace.Style = BtnStyle;
            btnsemicolon.Style = BtnStyle;
            btnopste.Style = BtnStyle;
            btncomma.Style = BtnStyle;
            btnDotKey.Style = BtnStyle;
            btnfslash.Style = BtnStyle;
            btnBackSpace.Style = BtnStyle;
            btnSpaceBar.Style = BtnStyle;
            btnShift.Style = BtnStyle;
        }

        /// <summary>
        /// Shared click handler for the character keys (letters, digits and symbols alike, since
        /// the inserted text is the button's Content); it only picks the routine for the armed
        /// target.
        /// </summary>
        private void NumericButton_Click(object sender, RoutedEventArgs e)
        {

            if (textboxclicked)
            {
                TextBoxCodeNumericButtonClick(sender, e, txtbox);
            }
            else if (comboboxclicked)
            {
                ComboBoxCodeNumericButtonClick(sender, e, cbbox);
            }
            else if (msttypeboxclicked)
            {
                ComboBoxMstTypeNumericButtonClick(sender, e, cbbox);
            }
        }

        /// <summary>
        /// Replaces any selected text with the key's Content and moves the caret one place right.
        /// Example: Text "1234", caret 2 with "3" selected: the selection is cut to give "124", "7"
        /// is inserted at 2 giving "1274", and the caret lands at 3.
        /// </summary>
        private void TextBoxCodeNumericButtonClick(object sender, RoutedEventArgs e, TextBox tb)
        {
            try
            {
                string Content = string.Empty;
                int CursorPositionInText = 0;
                // A caret within 0..Length is the normal case, where the key goes in at the caret
                // rather than at the end.
                if (tb.SelectionStart > -1 && tb.SelectionStart <= tb.Text.Length)
                {
                    string FinalString = string.Empty;
                    CursorPositionInText = tb.SelectionStart;
                    string NewText = string.Empty;
                    if (!string.IsNullOrEmpty(tb.SelectedText))
                    {
                        // The selection is removed first so the key replaces it; SelectionStart
                        // still points at the start of the removed range because Text has not been
                        // reassigned yet.
                        NewText = tb.Text.ToString().Remove(tb.SelectionStart, tb.SelectedText.Length);
                    }
                    else
                    {
                        NewText = tb.Text;
                    }

                    Content = (sender as Button).Content.ToString();

                    FinalString = NewText.Insert(tb.SelectionStart, Content);
                    tb.Text = FinalString;

                    // Moves the caret just past the inserted key when that index fits in the new
                    // text; otherwise the caret goes back to the start.
                    if ((CursorPositionInText + 1) <= tb.Text.Length)
                    {
                        tb.SelectionStart = CursorPositionInText + 1;
                        CursorPositionInText += 1;
                    }
                    else
                    {
                        tb.SelectionStart = 0;
                        CursorPositionInText = 0;
                    }
                }
                else
                {
                    if (tb.SelectionStart == (tb.Text.Length - 1))
                    {
                        string FinalString = string.Empty;
                        string NewText = string.Empty;
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            NewText = tb.Text.ToString().Remove(tb.SelectionStart, tb.SelectedText.Length);
                        }
                        else
                        {
                            NewText = tb.Text;
                        }

                        Content = (sender as Button).Content.ToString();
                        FinalString = NewText.Insert(tb.SelectionStart, Content);
                        tb.Text = FinalString;
                        tb.SelectionStart = tb.Text.Length;
                        CursorPositionInText = tb.Text.Length;
                    }
                    else
                    {
                        // Fallback for a caret outside 0..Length: the key is appended to the end
                        // and the caret placed after it.
                        tb.Text = tb.Text + (sender as Button).Content.ToString();
                        tb.SelectionStart = tb.Text.Length;
                        CursorPositionInText = tb.Text.Length;
                    }
                }
                // Focus goes back to the target so the caret shows there rather than on the
                // keyboard.
                tb.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Turns a keystroke into a prefix search over CommonMstData names: the combo text up to
        /// the caret plus the key, lowercased, is tested with StartsWith against each Name, and the
        /// first hit becomes SelectedItem. Example: items "Apple" and "Apricot", text "Ap" with
        /// caret 2, key "r": the prefix "apr" selects "Apricot". If no Name matches, nothing
        /// changes and the key is dropped.
        /// </summary>
        private void ComboBoxCodeNumericButtonClick(object sender, RoutedEventArgs e, ComboBox combo)
        {
            try
            {

                // The editable ComboBox contains a TextBox in its visual tree; that TextBox's
                // SelectionStart is the caret used to cut the prefix.
                TextBox textbox = DataGridHelper.GetVisualChild<TextBox>(combo);

                List<CommonMstData> s = combo.ItemsSource as List<CommonMstData>;

                if (s != null && s.Count > 0)
                {
                    string x = string.Empty;

                    // A positive caret drops everything from the caret onwards, so text after the
                    // caret is left out of the search; caret 0 uses the whole text.
                    if (textbox.SelectionStart > 0)
                    {
                        x = combo.Text.Remove(textbox.SelectionStart).ToLower(); ;
                    }
                    else
                    {
                        x = combo.Text.ToLower();
                    }

                    x += (sender as Button).Content.ToString().ToLower();

                    foreach (CommonMstData cd in s)
                    {
                        if (cd.Name.ToLower().StartsWith(x))
                        {
                            combo.SelectedItem = cd;

                            // After selecting all and refocusing the combo, the caret is set right
                            // after the typed prefix, e.g. at 3 for "apr".
                            textbox.SelectAll();
                            combo.Focus();
                            textbox.SelectionStart = x.Length;

                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same prefix search as ComboBoxCodeNumericButtonClick, but for an ItemsSource that is a
        /// List&lt;MstType&gt;; a list of any other type fails the cast, s is null and the key is
        /// ignored.
        /// </summary>
        private void ComboBoxMstTypeNumericButtonClick(object sender, RoutedEventArgs e, ComboBox combo)
        {
            try
            {
                TextBox textbox = DataGridHelper.GetVisualChild<TextBox>(combo);

                List<MstType> s = combo.ItemsSource as List<MstType>;

                if (s != null && s.Count > 0)
                {
                    string x = string.Empty;

                    if (textbox.SelectionStart > 0)
                    {
                        x = combo.Text.Remove(textbox.SelectionStart).ToLower(); ;
                    }
                    else
                    {
                        x = combo.Text.ToLower();
                    }

                    x += (sender as Button).Content.ToString().ToLower();

                    // Matching is case-insensitive through ToLower on both sides, and the loop
                    // stops at the first match, so list order decides between several matching
                    // names.
                    foreach (MstType cd in s)
                    {
                        if (cd.Name.ToLower().StartsWith(x))
                        {
                            combo.SelectedItem = cd;

                            textbox.SelectAll();
                            combo.Focus();
                            textbox.SelectionStart = x.Length;

                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends the space key to the armed target, checking the flags in the same order as the
        /// character keys.
        /// </summary>
        private void btnSpaceBar_Click(object sender, RoutedEventArgs e)
        {
            if (textboxclicked)
            {
                TextBoxCodeSpaceBarButtonClick(sender, e, txtbox);
            }
            else if (comboboxclicked)
            {
                ComboBoxCodeSpaceBarButtonClick(sender, e, cbbox);
            }
            else if (msttypeboxclicked)
            {
                MstTypeBoxCodeSpaceBarButtonClick(sender, e, cbbox);
            }
        }

        /// <summary>
        /// Inserts a space at the caret and moves the caret past it; a selection is kept in the
        /// text, not replaced. Example: "abcd" with caret 2 gives left part "ab", right part "cd",
        /// result "ab cd", caret 3.
        /// </summary>
        private void TextBoxCodeSpaceBarButtonClick(object sender, RoutedEventArgs e, TextBox tb)
        {
            try
            {
                if (tb.SelectionStart > -1 && tb.SelectionStart <= tb.Text.Length)
                {
                    //Start Grab Text To left
                    string newText = string.Empty;
                    int i = 0;
                    int origcursorpos = tb.SelectionStart;
                    // The loop copies characters up to index SelectionStart - 1, which is the
                    // first SelectionStart characters; at caret 0 the left part stays empty and
                    // the space goes first.
                    if (tb.SelectionStart > 0)
                    {
                        string text = tb.Text;
                        foreach (char c in text)
                        {
                            if (i == tb.SelectionStart - 1)
                            {
                                newText += c;
                                break;
                            }
                            newText += c;
                            i++;
                        }
                    }
                    //End  Grab Text To left

                    string rightstr = tb.Text.Remove(0, tb.SelectionStart);
                    newText = newText + " " + rightstr;
                    tb.Text = newText;
                    txtbox.Text = newText;
                    // origcursorpos was saved before Text changed, so the caret goes one past the
                    // original caret, just after the new space.
                    tb.SelectionStart = origcursorpos + 1;
                }
                tb.Focus();
            }
            catch { }
        }

        /// <summary>
        /// In the combo modes the space key leaves the text as it is: it selects all of the inner
        /// TextBox text, refocuses the combo, then sets the caret to one more than the length of
        /// the text left after removing the first SelectedText.Length characters. Example: "Apple"
        /// with "ple" selected leaves "le", so the caret goes to 3.
        /// </summary>
        private void ComboBoxCodeSpaceBarButtonClick(object sender, RoutedEventArgs e, ComboBox combo)
        {
            try
            {
                TextBox textbox = DataGridHelper.GetVisualChild<TextBox>(combo);

                if (textbox.SelectionStart > -1 && textbox.SelectionStart <= textbox.Text.Length)
                {
                    //Start Grab Text To left
                    string newText = string.Empty;
                    int i = 0;
                    int origcursorpos = textbox.SelectionStart;
                    if (textbox.SelectionStart > 0)
                    {
                        string text = textbox.Text;
                        foreach (char c in text)
                        {
                            if (i == textbox.SelectionStart - 1)
                            {
                                newText += c;
                                break;
                            }
                            newText += c;
                            i++;
                        }
                    }
                    //End  Grab Text To left

                    string rightstr = textbox.Text.Remove(0, textbox.SelectedText.Length);

                    textbox.SelectAll();
                    combo.Focus();

                    textbox.SelectionStart = rightstr.Length + 1;
                }
                textbox.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Same steps as ComboBoxCodeSpaceBarButtonClick; no item type is read, so the two modes
        /// act alike on the space key.
        /// </summary>
        private void MstTypeBoxCodeSpaceBarButtonClick(object sender, RoutedEventArgs e, ComboBox combo)
        {
            try
            {
                TextBox textbox = DataGridHelper.GetVisualChild<TextBox>(combo);

                if (textbox.SelectionStart > -1 && textbox.SelectionStart <= textbox.Text.Length)
                {
                    //Start Grab Text To left
                    string newText = string.Empty;
                    int i = 0;
                    int origcursorpos = textbox.SelectionStart;
                    if (textbox.SelectionStart > 0)
                    {
                        string text = textbox.Text;
                        foreach (char c in text)
                        {
                            if (i == textbox.SelectionStart - 1)
                            {
                                newText += c;
                                break;
                            }
                            newText += c;
                            i++;
                        }
                    }
                    //End  Grab Text To left

                    string rightstr = textbox.Text.Remove(0, textbox.SelectedText.Length);

                    textbox.SelectAll();
                    combo.Focus();

                    textbox.SelectionStart = rightstr.Length + 1;
                }
                textbox.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Both combo modes call the ComboBox overload of btnBackSpaceClickforTextUserName, chosen
        /// by the static type of cbbox.
        /// </summary>
        private void btnBackSpace_Click(object sender, RoutedEventArgs e)
        {
            if (textboxclicked)
            {
                btnBackSpaceClickforTextUserName(sender, e, txtbox);
            }
            else if (comboboxclicked)
            {
                btnBackSpaceClickforTextUserName(sender, e, cbbox);
            }
            else if (msttypeboxclicked)
            {
                btnBackSpaceClickforTextUserName(sender, e, cbbox);
            }

        }

        /// <summary>
        /// Toggles shiftflag and rewrites the Content of every character key, so later presses
        /// insert the other character set; it stays shifted until Shift is pressed again rather
        /// than resetting after one key.
        /// </summary>
        private void btnShift_Click(object sender, RoutedEventArgs e)
        {
            if (shiftflag)
            {
                shiftflag = false;

                btnq.Content = "q";
                btnw.Content = "w";
                btne.Content = "e";
                btnr.Content = "r";
                btnt.Content = "t";
                btny.Content = "y";
                btnu.Content = "u";
                btni.Content = "i";
                btno.Content = "o";
                btnp.Content = "p";
                btna.Content = "a";
                btns.Content = "s";
                btnd.Content = "d";
                btnf.Content = "f";
                btng.Content = "g";
                btnh.Content = "h";
                btnj.Content = "j";
                btnk.Content = "k";
                btnl.Content = "l";
                btnz.Content = "z";
                btnx.Content = "x";
                btnc.Content = "c";
                btnv.Content = "v";
                btnb.Content = "b";
                btnn.Content = "n";
                btnm.Content = "m";
                btn1.Content = "1";
                btn2.Content = "2";
                btn3.Content = "3";
                btn4.Content = "4";
                btn5.Content = "5";
                btn6.Content = "6";
                btn7.Content = "7";
                btn8.Content = "8";
                btn9.Content = "9";
                btn0.Content = "0";
                btniphen.Content = "-";
                btnplus.Content = "=";
                btnbslash.Content = "\\";
                btnslbrace.Content = "[";
                btnsrbrace.Content = "]";
                btnsemicolon.Content = ";";
                btnopste.Content = "'";
                btncomma.Content = ",";
                btnDotKey.Content = ".";
                btnfslash.Content = "/";
            }
            else
            {
                shiftflag = true;
                btn1.Content = "!";
                btn2.Content = "@";
                btn3.Content = "#";
                btn4.Content = "$";
                btn5.Content = "%";
                btn6.Content = "^";
                btn7.Content = "&";
                btn8.Content = "*";
                btn9.Content = "(";
                btn0.Content = ")";
                btniphen.Content = "_";
                btnplus.Content = "+";
                btnbslash.Content = "|";

                btnq.Content = "Q";
                btnw.Content = "W";
                btne.Content = "E";
                btnr.Content = "R";
                btnt.Content = "T";
                btny.Content = "Y";
                btnu.Content = "U";
                btni.Content = "I";
                btno.Content = "O";
                btnp.Content = "P";
                btnslbrace.Content = "{";
                btnsrbrace.Content = "}";
                btna.Content = "A";
                btns.Content = "S";
                btnd.Content = "D";
                btnf.Content = "F";
                btng.Content = "G";
                btnh.Content = "H";
                btnj.Content = "J";
                btnk.Content = "K";
                btnl.Content = "L";
                btnsemicolon.Content = ":";
                // This key is given a char rather than a string; the key routines call ToString on
                // Content, which yields the double quote either way.
                btnopste.Content = '"';
                btnz.Content = "Z";
                btnx.Content = "X";
                btnc.Content = "C";
                btnv.Content = "V";
                btnb.Content = "B";
                btnn.Content = "N";
                btnm.Content = "M";
                btncomma.Content = "<";
                btnDotKey.Content = ">";
                btnfslash.Content = "?";
            }
        }

        /// <summary>
        /// Deletes the selection if there is one, otherwise the character before the caret, then
        /// sets the caret back. Example: "hello" with caret 3 and no selection removes index 2,
        /// giving "helo" with caret 2; with "ell" selected from 1 it gives "ho" with caret 1.
        /// </summary>
        private void btnBackSpaceClickforTextUserName(object sender, RoutedEventArgs e, TextBox tb)
        {
            try
            {
                if (tb.SelectionStart > -1 && tb.SelectionStart <= tb.Text.Length)
                {
                    int origcursorpos = tb.SelectionStart;
                    string NwText = string.Empty;
                    if (!string.IsNullOrEmpty(tb.SelectedText))
                    {
                        NwText = tb.Text.ToString().Remove(tb.SelectionStart, tb.SelectedText.Length);
                        tb.Text = NwText;
                        tb.Focus();
                        // The caret is clamped to the new Length in case the saved position falls
                        // past the shortened text.
                        if (origcursorpos >= tb.Text.Length)
                            tb.SelectionStart = tb.Text.Length;
                        else
                            tb.SelectionStart = origcursorpos;
                    }
                    else
                    {
                        if (tb.SelectionStart > 0)
                        {
                            NwText = tb.Text.ToString().Remove(tb.SelectionStart - 1, 1);
                            tb.Text = NwText;
                            tb.Focus();
                            if ((origcursorpos - 1) >= tb.Text.Length)
                                tb.SelectionStart = tb.Text.Length;
                            else if ((origcursorpos - 1) >= 0)
                                tb.SelectionStart = origcursorpos - 1;
                            else
                                tb.SelectionStart = 0;
                        }
                        else
                        {
                            // At caret 0 there is nothing to the left, so the text is kept and
                            // only focus and caret are reset.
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
            catch { }
        }

        /// <summary>
        /// For combo targets backspace truncates rather than deleting one character: with the caret
        /// inside the text, everything from the caret on is removed; with the caret at the end or
        /// at 0, NwText stays empty and the text is cleared. Example: "Apricot" with caret 3 gives
        /// "Apr", while caret 7 or 0 clears it.
        /// </summary>
        private void btnBackSpaceClickforTextUserName(object sender, RoutedEventArgs e, ComboBox combo)
        {
            try
            {
                TextBox textbox = DataGridHelper.GetVisualChild<TextBox>(combo);
                string NwText = string.Empty;
                if (textbox.SelectionStart > 0)
                {
                    if (textbox.SelectionStart == combo.Text.Length)
                    {
                        NwText = string.Empty;
                    }
                    else
                    {
                        NwText = combo.Text.Remove(textbox.SelectionStart);
                    }
                }
                combo.Focus();
                combo.Text = NwText;
            }
            catch { }
        }
    }

    /// <summary>
    /// TextBox subclass that cancels typed input containing any non-numeric character, filtering in
    /// PreviewTextInput before the text is inserted.
    /// </summary>
    public class MobileNoTextBox : CustomTextBox
    {
        #region Constructor
        public MobileNoTextBox()
            : base()
        {
            // PreviewTextInput is raised before the text reaches the box, so marking it Handled
            // stops the insert.
            this.PreviewTextInput += new TextCompositionEventHandler(MobileNoTextBox_PreviewTextInput);
            this.KeyDown += new KeyEventHandler(MobileNoTextBox_KeyDown);
        }
        #endregion

        private void MobileNoTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
            }
        }

        #region Validation Methods
        private bool AllAreValidNumericValue(string text)
        {
            foreach (char c in text)
            {
                if (!Char.IsNumber(c))
                {
                    return true;
                }
            }
            return false;
        }




        #endregion
        /// <summary>
        /// Handled is set when the input holds a non-numeric character, which cancels it; input
        /// that is entirely numeric passes. Char.IsNumber also accepts Unicode numeric characters
        /// beyond 0-9, such as superscript digits and fractions.
        /// </summary>
        void MobileNoTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool Valid = AllAreValidNumericValues(e.Text);
            e.Handled = Valid;
        }

        #region Validation Methods
        /// <summary>
        /// Returns true at the first character that is not numeric and false otherwise, so true
        /// here means the text contains a non-numeric character; an empty string returns false and
        /// is let through.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (!Char.IsNumber(c))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion


    }
}
