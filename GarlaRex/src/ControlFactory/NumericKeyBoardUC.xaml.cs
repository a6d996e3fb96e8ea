/*
 * An on-screen numeric keypad, hosted in its own dialog window, for entering a rate into txtRate.
 * The digit, dot and backspace buttons edit whichever text box the txtbox field holds. That field
 * only points at txtRate after txtRate has received focus, which the Loaded handler forces. The
 * dot button only moves the caret past an existing dot, and backspace removes either the selection
 * or the character before the caret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.DataModel;


namespace GarlaRex.ControlFactory
{    
    public partial class NumericKeyBoardUC : UserControl
    {
        public KeyboardHeaderData _headerData;
        ResourceDictionary MyStyle;
        public CustomWindow cwin;
        /// <summary>
        /// Starts as a detached placeholder box. txtRate_GotFocus swaps in txtRate, and the button
        /// handlers edit whatever this field holds.
        /// </summary>
        public TextBox txtbox = new TextBox();
        public int selectionStartIndex = 0;
        /// <summary>
        /// Set when txtRate gains focus. Digit presses are ignored while it is false, but backspace
        /// and dot are not gated by it.
        /// </summary>
        public bool textboxclicked = false;

        public NumericKeyBoardUC(string label)
        {
            InitializeComponent();
            
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            ButtonStyle();

            _headerData = new KeyboardHeaderData();
            this.wpheader.DataContext = _headerData;
            this.lblRate.Text = label;

            cwin = new CustomWindow(this, "Ok", "Cancel", "Keyboard");
            cwin.MinWidth = 150;
            cwin.Width = 300;
            cwin.Height = 400;

            //initialize events
            txtRate.GotFocus += new RoutedEventHandler(txtRate_GotFocus);
            this.Loaded += new RoutedEventHandler(NumericKeyBoardUC_Loaded);
        }       
        private void NumericKeyBoardUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing txtRate raises its GotFocus, which is what points txtbox at it. Selecting
            // everything first means the first key replaces the old value: "45.00" fully selected
            // plus keypad 7 gives "7.00".
            this.txtRate.SelectAll();
            this.txtRate.Focus();
        }        
        private void ButtonStyle()
        {
            Style sty = (Style)MyStyle["btnStyle"];
            this.btn1.Style = sty;
            this.btn2.Style = sty;
            this.btn3.Style = sty;

            this.btn4.Style = sty;
            this.btn5.Style = sty;
            this.btn6.Style = sty;

            this.btn7.Style = sty;
            this.btn8.Style = sty;
            this.btn9.Style = sty;

            this.btn0.Style = sty;
            this.btnDot.Style = sty;
            this.btnBackSpace.Style = sty;
            
        }
      
        private void txtRate_GotFocus(object sender, RoutedEventArgs e)
        {
            textboxclicked = true;
            // If txtbox currently reads "Tab", digit entry is switched off and txtbox is left
            // unchanged. Otherwise txtRate becomes the target.
            if (txtbox.Text == "Tab")
            {
                textboxclicked = false;
            }
            else
            {
                txtbox = txtRate;
            }
        }
        private void NumericButton_Click(object sender, RoutedEventArgs e)
        {
            if(textboxclicked)
            DecimalTextBoxNumericButtonClick(sender, e, txtbox);
        }

        /// <summary>
        /// Inserts the pressed digit at the caret: text before the caret is kept, the digit
        /// appended, any selection replaced, the text after it kept and, if no dot is present yet,
        /// ".00" added. Example: "12" with the caret at 2 and key 5 gives "125.00" with the caret
        /// at 3.
        /// </summary>
        private void DecimalTextBoxNumericButtonClick(object sender, RoutedEventArgs e,TextBox tb)
        {
            string firstPart = string.Empty;
            // selectionStartIndex is a separate public field, not the caret position. When it
            // exceeds the text length, the digit is simply appended at the end.
            if (tb.SelectionStart > -1 && (selectionStartIndex <= tb.Text.Length))
            {
                string partOne = string.Empty;
                int x = 0;
                if (tb.SelectionStart > 0)
                {
                    string strText = tb.Text;
                    foreach (char c in strText)
                    {
                        if (x == tb.SelectionStart - 1)
                        {
                            partOne = partOne + c.ToString();
                            break;
                        }
                        partOne = partOne + c.ToString();
                        x++;
                    }
                }
                // partTwo is everything after the current selection, so a selected range is
                // dropped. For example, "1234" with "23" selected leaves "4".
                string partTwo = tb.Text.Remove(0, tb.SelectionStart + tb.SelectionLength);
                // firstPart is used only to place the caret right after the inserted digit. The
                // button Content must convert to an integer for this to work.
                firstPart = partOne + Convert.ToInt32((sender as Button).Content).ToString();
                if (!partOne.Contains('.') && !partTwo.Contains('.'))
                    partOne = partOne +
                    Convert.ToInt32((sender as Button).Content).ToString()
                    + partTwo + ".00";
                else
                {
                    // With a dot already present, no suffix is added. For example, "12.50" with
                    // the caret at 1 and key 7 gives "172.50", with the caret at 2.
                    partOne = partOne + Convert.ToInt32((sender as Button).Content).ToString() + partTwo;
                }
                tb.Text = partOne;
                tb.SelectionStart = firstPart.Length;
            }
            else
            {
                tb.Text = tb.Text + Convert.ToInt32((sender as Button).Content).ToString();
                tb.SelectionStart = tb.Text.Length;
            }
            tb.Focus();
        }
       
       
        private void btnBackSpace_Click(object sender, RoutedEventArgs e)
        {
            btnBackSpaceClickforTextUserName(sender, e, txtbox);
        }

        private void btnBackSpaceClickforTextUserName(object sender, RoutedEventArgs e, TextBox tb)
        {
            if (tb.SelectionStart > -1 && (tb.SelectionStart <= tb.Text.Length))
            {
                int selectStart = tb.SelectionStart;
                string textVal = string.Empty;
                // With a selection, the selected text is removed and the caret stays where the
                // selection began, capped at the new length.
                if (!string.IsNullOrEmpty(tb.SelectedText))
                {
                    textVal = tb.Text.ToString().Remove(tb.SelectionStart, tb.SelectedText.Length);
                    tb.Text = textVal;
                    tb.Focus();
                    if (selectStart < tb.Text.Length)
                        tb.SelectionStart = selectStart;
                    else
                        tb.SelectionStart = tb.Text.Length;
                }
                else
                {
                    if (tb.SelectionStart > 0)
                    {
                        // Without a selection, the character left of the caret is removed, and
                        // both caret branches end one place back. For example, "125" with the
                        // caret at 3 becomes "12" with the caret at 2.
                        textVal = tb.Text.ToString().Remove(tb.SelectionStart - 1, 1);
                        tb.Text = textVal;
                        tb.Focus();
                        if (selectStart < tb.Text.Length)
                            tb.SelectionStart = selectStart - 1;
                        else if (selectStart - 1 >= 0)
                            tb.SelectionStart = selectStart - 1;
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
            DotButtonClickInTextBox(sender, e, this.txtbox);
        }

        private void DotButtonClickInTextBox(object sender, RoutedEventArgs e,TextBox tbText)
        {
            if (tbText != null)
            {
                bool isDecimalExist = false;
                int selectIndex = 0;
                string text = tbText.Text;
                // The dot key inserts nothing. It counts characters up to and including the first
                // dot and puts the caret just after it, so "12.00" gets the caret at 3. Text
                // without a dot is only refocused.
                foreach (char c in text)
                {
                    selectIndex = selectIndex + 1;
                    if (c.ToString() == ".")
                    {
                        isDecimalExist = true;
                        break;
                    }
                }
                if (isDecimalExist)
                {
                    tbText.SelectionStart = selectIndex;
                }
                tbText.Focus();
            }           
        }
    }
}
