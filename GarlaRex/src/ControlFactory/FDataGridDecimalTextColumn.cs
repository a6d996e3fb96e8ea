/*
 * Defines a text column for decimal amounts. Its cells display right-aligned. Read-only columns
 * get a shaded, non-focusable cell and a disabled editor, while editable columns get a TextBox
 * whose focus, key and text-input events are handled here and passed on to the column's public
 * events. Both constructors build the same styles from either column description type. While
 * editing, PreviewKeyDown reshapes the text and caret around the keystroke, PreviewTextInput then
 * decides whether the typed character is let through, and tb_GotFocus selects everything so the
 * first keystroke replaces the whole value.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor.DataModel;

#endregion

namespace GarlaRex.ControlFactory
{
    public class FDataGridDecimalTextColumn : DataGridTextColumn
    {
        #region Event

        public delegate void TextBoxKeyboardFocusChangedEventHandler(object sender, KeyboardFocusChangedEventArgs e);

        public delegate void TextBoxTextCompositionEventHandler(object sender, TextCompositionEventArgs e);

        public delegate void TextBoxKeyEventHandler(object sender, KeyEventArgs e);

        public delegate void TextBoxGotFocusEventHandler(object sender, RoutedEventArgs e);

        public event TextBoxKeyboardFocusChangedEventHandler LostKeyboardFocusEvent;

        public event TextBoxTextCompositionEventHandler PreviewTextInputEvent;

        public event TextBoxKeyEventHandler PreviewKeyDownEvent;

        public event TextBoxGotFocusEventHandler GotFocusEvent;

        #endregion

        /// <summary>
        /// The TextBlock style always right-aligns and pads the displayed value; the gradient
        /// background and black foreground are added only for read-only columns, so editable cells
        /// keep the grid's default colours.
        /// </summary>
        public FDataGridDecimalTextColumn(TransColumnPropertiesData columnData)
        {
            var myBrush = new LinearGradientBrush();
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            var setterColor = new Setter();
            setterColor.Property = TextBlock.ForegroundProperty;
            setterColor.Value = Brushes.Black;
            var setterBkg = new Setter();
            setterBkg.Property = TextBlock.BackgroundProperty;
            setterBkg.Value = myBrush;
            var setterTextAlignment = new Setter();
            setterTextAlignment.Property = TextBlock.TextAlignmentProperty;
            setterTextAlignment.Value = TextAlignment.Right;
            var padding = new Setter();
            padding.Property = TextBlock.PaddingProperty;
            padding.Value = new Thickness(0, 2, 2, 0);
           
            var styleTextBoc = new Style(typeof (TextBlock));
            styleTextBoc.Setters.Add(setterTextAlignment);
            styleTextBoc.Setters.Add(padding);
            if (columnData.IsReadOnly)
            {
                styleTextBoc.Setters.Add(setterBkg);

                styleTextBoc.Setters.Add(setterColor);
            }
            ElementStyle = styleTextBoc;

            var styleTextbox = new Style(typeof (TextBox));
            // Tag gives each editing TextBox its column description, so subscribers of the public
            // events can identify the column from the sender.
            styleTextbox.Setters.Add(new Setter(FrameworkElement.TagProperty, columnData));
            styleTextbox.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Right));
            // A read-only column gets a disabled editor and no event setters, so none of the key
            // or text handling below runs for it.
            if (columnData.IsReadOnly)
                styleTextbox.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));
            else
            {
                // The EventSetters attach the handlers to every TextBox that takes this style,
                // which is how each generated editor reaches the column's handlers.
                styleTextbox.Setters.Add(new EventSetter(UIElement.LostKeyboardFocusEvent,
                    new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.PreviewTextInputEvent,
                    new TextCompositionEventHandler(tb_PreviewTextInput)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.PreviewKeyDownEvent,
                    new KeyEventHandler(tb_PreviewKeyDown)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.GotFocusEvent,
                    new RoutedEventHandler(tb_GotFocus)));
            }
            EditingElementStyle = styleTextbox;
            if (columnData.IsReadOnly)
            {
                // An unfocusable cell style keeps read-only cells from taking keyboard focus.
                Style style = new Style(typeof (DataGridCell));
                style.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                CellStyle = style;
            }
        }

        /// <summary>
        /// Same as the TransColumnPropertiesData constructor apart from the parameter type; both
        /// have to be changed together.
        /// </summary>
        public FDataGridDecimalTextColumn(FMstColumnPropertiesData columnData)
        {
            var myBrush = new LinearGradientBrush();
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            var setterColor = new Setter();
            setterColor.Property = TextBlock.ForegroundProperty;
            setterColor.Value = Brushes.Black;
            var setterBkg = new Setter();
            setterBkg.Property = TextBlock.BackgroundProperty;
            setterBkg.Value = myBrush;
            var setterTextAlignment = new Setter();
            setterTextAlignment.Property = TextBlock.TextAlignmentProperty;
            setterTextAlignment.Value = TextAlignment.Right;
            var padding = new Setter();
            padding.Property = TextBlock.PaddingProperty;
            padding.Value = new Thickness(0, 2, 2, 0);

            var styleTextBoc = new Style(typeof (TextBlock));
            styleTextBoc.Setters.Add(setterTextAlignment);
            styleTextBoc.Setters.Add(padding);
            if (columnData.IsReadOnly)
            {
                styleTextBoc.Setters.Add(setterBkg);

                styleTextBoc.Setters.Add(setterColor);
            }
            ElementStyle = styleTextBoc;

            var styleTextbox = new Style(typeof (TextBox));
            styleTextbox.Setters.Add(new Setter(FrameworkElement.TagProperty, columnData));
            styleTextbox.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Right));
            if (columnData.IsReadOnly)
                styleTextbox.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));
            else
            {
                styleTextbox.Setters.Add(new EventSetter(UIElement.LostKeyboardFocusEvent,
                    new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.PreviewTextInputEvent,
                    new TextCompositionEventHandler(tb_PreviewTextInput)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.PreviewKeyDownEvent,
                    new KeyEventHandler(tb_PreviewKeyDown)));
                styleTextbox.Setters.Add(new EventSetter(UIElement.GotFocusEvent,
                    new RoutedEventHandler(tb_GotFocus)));
            }
            EditingElementStyle = styleTextbox;
            if (columnData.IsReadOnly)
            {
                Style style = new Style(typeof (DataGridCell));
                style.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                CellStyle = style;
            }
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The base DataGridTextColumn produces a TextBox as its editing element, which the
            // cast relies on. The values set here are local values on the instance, so they take
            // precedence over the EditingElementStyle setters; the padding also differs from the
            // display style's.
            var textbox = (TextBox) base.GenerateEditingElement(cell, dataItem);
            textbox.TextAlignment = TextAlignment.Right;
            textbox.VerticalContentAlignment = VerticalAlignment.Stretch;
            textbox.VerticalAlignment = VerticalAlignment.Stretch;
            textbox.Padding = new Thickness(0, 2, 0, 0);
            // The editing style's event setters already attach these handlers, so they are added
            // here only when there is no editing style.
            if (EditingElementStyle == null)
            {
                textbox.PreviewTextInput += tb_PreviewTextInput;
                textbox.KeyDown += tb_PreviewKeyDown;
            }
            return textbox;
        }

        private void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var thisTextBox = sender as TextBox;
                if (thisTextBox != null)
                {
                    if (GotFocusEvent != null)
                        GotFocusEvent(sender, e);
                    // Subscribers run before SelectAll, so they see the caret as focus left it;
                    // the selection then lets the first typed digit replace the whole value.
                    thisTextBox.SelectAll();
                }
            }
        }

        private void tb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != null)
            {
                var thisTextBox = sender as TextBox;
                if (thisTextBox != null)
                {
                    if (PreviewKeyDownEvent != null)
                        PreviewKeyDownEvent(sender, e);
                    // PreviewKeyDownProcess runs after the subscribers whether or not one of them
                    // set e.Handled.
                    PreviewKeyDownProcess(thisTextBox, e);
                }
            }
        }

        /// <summary>
        /// Runs before the key's character reaches the box, so each branch reshapes the current
        /// text and caret for the character that PreviewTextInput is about to let through or
        /// swallow. Errors from the parsing and text updates are shown in a message box instead of
        /// leaving the handler.
        /// </summary>
        private void PreviewKeyDownProcess(TextBox tb, KeyEventArgs e)
        {
            try
            {
                decimal currentValue;
                // An empty box becomes "0.00", fully selected, so the next typed digit replaces
                // all of it; pressing "7" in an empty box leaves "7".
                if (string.IsNullOrEmpty(tb.Text))
                {
                    tb.Text = "0.00";
                    tb.SelectAll();
                }
                else if (decimal.TryParse(tb.Text, out currentValue) && currentValue == 0 && e.Key != Key.Left && e.Key != Key.Right)
                {
                    // A zero value such as "0" or "0.00" is handled here for every key except Left
                    // and Right, which fall through to the last branch. For the decimal key the
                    // text is reset to "0.00" and the caret put after the point, at index 2.
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // The intermediate "0.01" makes the final "0.00" a real change of text
                        // even when the box already holds "0.00".
                        tb.Text = "0.01";
                        tb.Text = "0.00";
                        if (tb.Text.Contains("."))
                        {
                            int decIndex = tb.Text.IndexOf('.');
                            tb.SelectionStart = decIndex + 1;
                        }
                    }
                    else
                    {
                        // For other keys the value is reset and selected only while the caret sits
                        // before the point, such as caret 0 in "0.00" where the point is at index
                        // 1. In "0" there is no point, so IndexOf returns -1 and nothing changes.
                        if (tb.SelectionStart < tb.Text.IndexOf('.'))
                        {
                            tb.Text = "0.01";
                            tb.Text = "0.00";
                            tb.SelectAll();
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(tb.Text))
                {
                    // Reached for non-zero or unparsable text, and for arrow keys on a zero value;
                    // the text is not empty here because the first branch catches that. A digit
                    // typed over a selection containing ".00", such as all of "12.00", resets the
                    // box to a selected "0.00", so the digit replaces it.
                    if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 ||
                        e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 ||
                        e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 ||
                        e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 ||
                        e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (tb.SelectedText.Contains(".00"))
                            {
                                tb.Text = "0.01";
                                tb.Text = "0.00";
                                tb.SelectAll();
                                tb.Text = tb.Text;
                            }
                        }
                    }
                    // The decimal key only moves the caret past an existing point, to index 3 in
                    // "12.50"; the '.' character itself is swallowed by PreviewTextInputProcess,
                    // so pressing it does not add a second point.
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        if (tb.Text.Contains("."))
                        {
                            int decIndex = tb.Text.IndexOf('.');
                            tb.SelectionStart = decIndex + 1;
                        }
                    }
                    // KeyInterop gives the Win32 virtual-key code. For D0 to D9 those codes equal
                    // the character codes of '0' to '9', so this test is true for top-row digits,
                    // while numeric-keypad codes do not map to digit characters.
                    if (char.IsNumber((char) KeyInterop.VirtualKeyFromKey(e.Key)) || e.Key == Key.Decimal ||
                        e.Key == Key.OemPeriod)
                    {
                        double tbValue;
                        // The text is re-parsed as a double and written back with six decimals, so
                        // "12.5" becomes "12.500000"; if parsing fails, tbValue stays 0 and the
                        // box reads "0.000000". Then the selection is restored by index, or the
                        // whole text is reselected if it was all selected.
                        bool isParsedSuccess = double.TryParse(tb.Text, out tbValue);
                        int caret = tb.SelectionStart;
                        int length = tb.SelectionLength;
                        bool allSelected = length == tb.Text.Length;
                        tb.Text = tbValue.ToString("0.000000");
                        if (allSelected) tb.SelectAll(); else tb.Select(caret, length);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender != null)
            {
                var thisTextBox = sender as TextBox;
                if (thisTextBox != null)
                {
                    if (PreviewTextInputEvent != null)
                        PreviewTextInputEvent(sender, e);
                    PreviewTextInputProcess(thisTextBox, e);
                }
            }
        }

        private void PreviewTextInputProcess(TextBox tb, TextCompositionEventArgs e)
        {
            // e.Handled is replaced with the filter's result here, so a value set by a
            // PreviewTextInputEvent subscriber does not stand; an empty box is then seeded with
            // "0.00".
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(tb.Text))
            {
                tb.Text = "0.00";
            }
        }

        /// <summary>
        /// Only the first character decides. A digit or an empty string gives false, so the input
        /// passes; anything else gives true, so the input is swallowed. For example, "5" passes
        /// while "." or "a" is blocked.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char Char in text)
            {
                if (char.IsNumber(Char))
                    return false;
                return true;
            }
            return false;
        }

        private void cb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                var thisTextBox = sender as TextBox;
                if (thisTextBox != null)
                {
                    if (LostKeyboardFocusEvent != null)
                        LostKeyboardFocusEvent(sender, e);
                }
            }
        }
    }
}
