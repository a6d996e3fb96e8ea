/*
 * A DataGrid text column whose cells are styled and filtered according to BndMemDataTypeId, an id
 * compared against mstColumnDataTypes members. The constructor sets a TextBlock element style
 * once. Each time the grid builds a display or editing cell, the overrides pass the base TextBlock
 * or TextBox to the ApplyRowContent methods, which set alignment, padding and a zero default, then
 * attach Loaded, KeyDown and PreviewTextInput handlers. The handlers read BndMemDataTypeId when
 * they run, so numeric columns accept digits only, show 0 or 0.00 for empty text formatted with
 * LoginUserSession._amountDecimalPlaces, and steer the caret around the decimal point. The
 * remaining properties hold column configuration, and a few of them raise PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{

    /// <summary>
    /// Implements INotifyPropertyChanged itself, but only five setters raise the event
    /// (ColumnTypeId, BndMemDataTypeId, ButtonContent, PopupOpen, BindingMember), so bindings to
    /// the other properties never see updates.
    /// </summary>
    public class EntryDataGridMultiTextColumn : DataGridTextColumn, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so raising it needs no subscriber; the null check in
        /// FirePropertyChanged only matters if this field is set to null inside the class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, d) => { };
        private int columnTypeId = 0;
        /// <summary>
        /// Read by the constructor, both ApplyRowContent methods and all four handlers; a value
        /// matching none of the listed mstColumnDataTypes members falls through every branch,
        /// leaving the base element's defaults and no input filter.
        /// </summary>
        private int bndMemDataTypeId = 0;
        private string columnType = string.Empty;
        private string dataType = string.Empty;
        private bool isConfigable = true;
        private int rNoPosition = 0;
        private string designName = string.Empty;
        private double designWidth = 100;
        private double textBoxWidth = 75;
        private string buttonContent = "C";
        private bool popupOpen = false;
        private int configTypeId = 0;
        private object tag;
        private string bindingMember = string.Empty;
        private int typeId = 0;
        public EntryDataGridMultiTextColumn()
        {
            // These width limits apply to every instance whatever its data type.
            MinWidth = 50;
            MaxWidth = 500;
            // This runs during construction, before any object initializer or XAML setter can
            // assign BndMemDataTypeId, so it tests the field's initial value 0; assigning the
            // property later does not rebuild ElementStyle, whereas the ApplyRowContent methods
            // and handlers use the value current when they run.
            if (BndMemDataTypeId == (int)mstColumnDataTypes.varchar
                || BndMemDataTypeId == (int)mstColumnDataTypes.Unknown)
            {
                // Text columns get left-side padding only; ElementStyle targets the TextBlock that
                // GenerateElement returns.
                Setter Alignmentsetter = new Setter();
                Alignmentsetter.Property = TextBlock.PaddingProperty;
                Alignmentsetter.Value = new Thickness(4, 2, 0, 1);
                Style style = new Style(typeof(TextBlock));
                style.Setters.Add(Alignmentsetter);
                ElementStyle = style;
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int32
                || BndMemDataTypeId == (int)mstColumnDataTypes.int64
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
            {
                // Numeric columns align right with a small right padding, so digits line up at the
                // cell's right edge.
                Setter Alignmentsetter = new Setter();
                Alignmentsetter.Property = TextBlock.TextAlignmentProperty;
                Alignmentsetter.Value = TextAlignment.Right;

                Setter paddingsetter = new Setter();
                paddingsetter.Property = TextBlock.PaddingProperty;
                paddingsetter.Value = new Thickness(0, 2, 2, 0);

                Style style = new Style(typeof(TextBlock));
                style.Setters.Add(Alignmentsetter);
                style.Setters.Add(paddingsetter);
                ElementStyle = style;
            }
        }

        /// <summary>
        /// The grid calls this when a cell enters edit mode; it delegates so the same setup is also
        /// reachable through the public method.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return ApplyRowContentForGenerateEditingElement(cell, dataItem);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return ApplyRowContentForGenerateElement(cell, dataItem);
        }

        public TextBox ApplyRowContentForGenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The cast relies on DataGridTextColumn building a TextBox for editing, and that box
            // already carries the column's Binding.
            TextBox tdata = (TextBox)base.GenerateEditingElement(cell, dataItem);
            
            if (BndMemDataTypeId == (int)mstColumnDataTypes.varchar
                || BndMemDataTypeId == (int)mstColumnDataTypes.Unknown)
            {
                tdata.Padding = new Thickness(2, 2, 1, 0);
                tdata.TextAlignment = TextAlignment.Left;
                tdata.VerticalContentAlignment = VerticalAlignment.Stretch;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int32)
            {
                // Writes a starting "0"; the Loaded handler still fills and selects the text if it
                // is empty when the box appears.
                tdata.Text = "0";
                tdata.TextAlignment = TextAlignment.Right;
                tdata.VerticalContentAlignment = VerticalAlignment.Stretch;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
                tdata.Padding = new Thickness(0, 2, 0, 0);
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int64
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
            {
                // int64 shares the "0.00" default with the two decimal types rather than the
                // integer "0".
                tdata.Text = "0.00";
                tdata.TextAlignment = TextAlignment.Right;
                tdata.VerticalContentAlignment = VerticalAlignment.Stretch;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
                tdata.Padding = new Thickness(0, 2, 0, 0);
            }

            // Handlers are attached to each newly generated box, so every box gets one
            // subscription of each; nothing here detaches them.
            tdata.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
            tdata.KeyDown += new KeyEventHandler(textBox_KeyDown);
            tdata.Loaded += new RoutedEventHandler(textBox_Loaded);
            return tdata;
        }

        public TextBlock ApplyRowContentForGenerateElement(DataGridCell cell, object dataItem)
        {
            // Display cells use the TextBlock from DataGridTextColumn, so the ElementStyle set in
            // the constructor applies to it too.
            TextBlock tdata = (TextBlock)base.GenerateElement(cell, dataItem);
            
            if (BndMemDataTypeId == (int)mstColumnDataTypes.varchar
                || BndMemDataTypeId == (int)mstColumnDataTypes.Unknown)
            {
                tdata.Padding = new Thickness(2, 2, 1, 0);
                tdata.TextAlignment = TextAlignment.Left;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int32)
            {
                // SetCurrentValue changes the shown text without replacing the binding on Text, so
                // the bound value can still appear once it updates.
                tdata.SetCurrentValue(TextBlock.TextProperty, "0");
                tdata.TextAlignment = TextAlignment.Right;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
                tdata.Padding = new Thickness(0, 2, 0, 0);
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int64
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
            {
                tdata.SetCurrentValue(TextBlock.TextProperty, "0.00");
                tdata.TextAlignment = TextAlignment.Right;
                tdata.VerticalAlignment = VerticalAlignment.Stretch;
                tdata.Padding = new Thickness(0, 2, 0, 0);
            }

            // Only a Loaded handler is needed because a TextBlock takes no input.
            tdata.Loaded += new RoutedEventHandler(textBlock_Loaded);

            return tdata;
        }

        /// <summary>
        /// Fills an empty display cell when it appears: int32 gets "0", and int64 or decimal types
        /// get 0.00 reformatted with the session's decimal places. Non-empty text, including bound
        /// values, is left unformatted.
        /// </summary>
        private void textBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var tdata = (TextBlock)sender;
            if (tdata != null)
            {
                if (string.IsNullOrEmpty(tdata.Text))
                {
                    if (BndMemDataTypeId == (int)mstColumnDataTypes.int32)
                    {
                        tdata.Text = "0";
                    }
                    else if (BndMemDataTypeId == (int)mstColumnDataTypes.int64
                    || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                    || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
                    {
                        tdata.Text = "0.00";

                        decimal tdataDecimalParseValue = new decimal();
                        // Example: with _amountDecimalPlaces 3, "0.00" parses to 0 and the format
                        // string "N3" yields "0.000" under a culture whose decimal separator is a
                        // period. If parsing fails, the text stays "0.00".
                        if (decimal.TryParse(tdata.Text, out tdataDecimalParseValue))
                        {
                            tdata.Text = tdataDecimalParseValue.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same empty-text defaults as textBlock_Loaded, plus SelectAll so the first digit
        /// typed replaces the default instead of being appended; for the decimal types, selection
        /// happens only when the parse succeeds.
        /// </summary>
        private void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            var tdata = (TextBox)sender;
            if (tdata != null)
            {
                if (string.IsNullOrEmpty(tdata.Text))
                {
                    if (BndMemDataTypeId == (int)mstColumnDataTypes.int32)
                    {
                        tdata.Text = "0";
                        tdata.SelectAll();
                    }
                    else if (BndMemDataTypeId == (int)mstColumnDataTypes.int64
                    || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                    || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
                    {
                        tdata.Text = "0.00";

                        decimal tdataDecimalParseValue = new decimal();
                        if (decimal.TryParse(tdata.Text, out tdataDecimalParseValue))
                        {
                            tdata.Text = tdataDecimalParseValue.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString());
                            tdata.SelectAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// KeyDown fires before the key's text reaches PreviewTextInput, so this can reset the text
        /// or move the caret and let the typed character land at the new position.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (BndMemDataTypeId == (int)mstColumnDataTypes.int32)
            {
                // PreviewTextInput rejects the period in integer columns, so the numpad Decimal
                // key instead moves the caret one place to the right.
                if (e.Key == Key.Decimal)
                    (sender as TextBox).SelectionStart = (sender as TextBox).SelectionStart + 1;
            }
            else if (BndMemDataTypeId == (int)mstColumnDataTypes.int64
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
                || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
            {
                var tdata = (TextBox)sender;
                if (tdata != null)
                {
                    decimal currentValue;
                    // isNumber and currentValue describe the text as it was before this keystroke
                    // is applied.
                    bool isNumber = Decimal.TryParse(tdata.Text, out currentValue);
                    if (string.IsNullOrEmpty(tdata.Text))
                    {
                        tdata.Text = "0.00";
                        tdata.SelectAll();
                    }
                    else if (isNumber && currentValue == 0.00m
                        && e.Key != Key.Left && e.Key != Key.Right)
                    {
                        if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                        {
                            // Writing a different value first makes the second write a real change
                            // even when the text was already 0.00.
                            tdata.Text = "0.01";
                            tdata.Text = "0.00";
                            if (tdata.Text.Contains("."))
                            {
                                int position = tdata.Text.IndexOf('.');
                                // Example: in "0.00" the point is at index 1, so the caret goes to
                                // 2; since the period itself is filtered out, typing 5 there
                                // inserts it and gives "0.500".
                                tdata.SelectionStart = position + 1;
                            }
                        }
                        else
                        {
                            // A caret left of the point means the integer part is being typed, so
                            // the zero is reset and selected and the next digit replaces all of
                            // it; for example, caret at 0 in "0.00" and typing 7 gives "7". Text
                            // without a point makes IndexOf return -1, so this branch never fires
                            // for it.
                            if (tdata.SelectionStart < tdata.Text.IndexOf('.'))
                            {
                                tdata.Text = "0.01";
                                tdata.Text = "0.00";
                                tdata.SelectAll();
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(tdata.Text) && isNumber && currentValue != 0.00m)
                    {
                        // Matches top-row and numpad digit keys only.
                        if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5
                            || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9
                            || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4
                            || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                        {
                            if (!string.IsNullOrEmpty(tdata.SelectedText))
                            {
                                // A selection containing ".00", such as the whole of "12.00" after
                                // SelectAll, becomes a selected 0.00, so the digit's input
                                // overwrites it; typing 5 gives "5". A selection like "12.5" lacks
                                // ".00" and is left to the normal overwrite.
                                if (tdata.SelectedText.Contains(".00"))
                                {
                                    tdata.Text = "0.01";
                                    tdata.Text = "0.00";
                                    tdata.SelectAll();
                                    tdata.Text = tdata.Text;
                                }
                            }
                        }

                        // This is tested separately from the digit check, so a period key moves
                        // the caret just past the existing point; for "12.50" the caret goes to
                        // index 3.
                        if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                        {
                            if (tdata.Text.Contains("."))
                            {
                                int position = tdata.Text.IndexOf('.');
                                tdata.SelectionStart = position + 1;
                            }
                        }
                    }
                }
            }
        }

        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (BndMemDataTypeId == (int)mstColumnDataTypes.int32
               || BndMemDataTypeId == (int)mstColumnDataTypes.int64
               || BndMemDataTypeId == (int)mstColumnDataTypes.decimaltwo
               || BndMemDataTypeId == (int)mstColumnDataTypes.decimalthree)
            {
                // Matches any non-digit, so minus signs, periods and commas are refused (Handled
                // set to true) in all four numeric types; empty composition text does not match
                // and passes. Other data types are not filtered.
                Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        
        
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public int ColumnTypeId
        {
            get
            {
                return columnTypeId;
            }
            set
            {
                columnTypeId = value;
                FirePropertyChanged("ColumnTypeId");
            }
        }

        /// <summary>
        /// Setting this notifies listeners but does not rebuild cells already generated; elements
        /// built later, and all attached handlers, use the new value.
        /// </summary>
        public int BndMemDataTypeId
        {
            get
            {
                return bndMemDataTypeId;
            }
            set
            {
                bndMemDataTypeId = value;
                FirePropertyChanged("BndMemDataTypeId");
            }
        }

        public string ColumnType
        {
            get
            {
                return columnType;
            }
            set
            {
                columnType = value;
            }
        }

        public string DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        /// <summary>
        /// Backed by the field isConfigable and defaults to true.
        /// </summary>
        public bool IsConfigurable
        {
            get
            {
                return isConfigable;
            }
            set
            {
                isConfigable = value;
            }
        }

        public int RNoPosition
        {
            get
            {
                return rNoPosition;
            }
            set
            {
                rNoPosition = value;
            }
        }

        public string DesignName
        {
            get
            {
                return designName;
            }
            set
            {
                designName = value;
            }
        }

        public double DesignWidth
        {
            get
            {
                return designWidth;
            }
            set
            {
                designWidth = value;
            }
        }

        public double TextBoxWidth
        {
            get
            {
                return textBoxWidth;
            }
            set
            {
                textBoxWidth = value;
            }
        }

        /// <summary>
        /// Defaults to "C" and notifies on each set.
        /// </summary>
        public string ButtonContent
        {
            get
            {
                return buttonContent;
            }
            set
            {
                buttonContent = value;
                FirePropertyChanged("ButtonContent");
            }
        }

        public bool PopupOpen
        {
            get
            {
                return popupOpen;
            }
            set
            {
                popupOpen = value;
                FirePropertyChanged("PopupOpen");


            }
        }

        public int ConfigTypeId
        {
            get
            {
                return configTypeId;
            }
            set
            {
                configTypeId = value;
            }
        }

        public string BindingMember
        {
            get
            {
                return bindingMember;
            }
            set
            {
                bindingMember = value;
                FirePropertyChanged("BindingMember");
            }
        }

        public int TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
            }
        }

        public Object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// Skips null or empty names, so this class never raises the all-properties-changed form of
        /// the event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
        }
    }
}
