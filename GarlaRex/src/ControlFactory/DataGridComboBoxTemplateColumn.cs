/*
 * Builds a DataGrid template column for a lookup field from column metadata, either the
 * transaction kind or the master-screen kind. The display template is a TextBlock bound to the
 * Name of the row's value, and the editing template is a BodyCustomComboBox whose selected item is
 * bound to the row's value itself. Call a DataGridComboBoxProcess overload once to fill in the
 * header, width and both templates. Every combo created from the template sends its events through
 * the private cb_ handlers, which pass them on to the public events. Subscribers can attach at any
 * time, because each handler reads its event field only when the combo event fires.
 */
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    public class DataGridComboBoxTemplateColumn:DataGridTemplateColumn
    {
        public delegate void ComboGotKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e);
        public delegate void ComboLoadedEvent(object sender, RoutedEventArgs e);
        public delegate void ComboLostKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e);
        public delegate void ComboPreviewKeyDownEventHandler(object sender, KeyEventArgs e);
        public delegate void ComboPreviewKeyUpEventHandler(object sender, KeyEventArgs e);
        public delegate void ComboSelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
        public delegate void ComboTextCompositionEventHandler(object sender, TextCompositionEventArgs e);
        public event ComboGotKeyboardFocusEvent GotKeyboardFocusEvent;
        public event ComboLoadedEvent comboLoadedEvent;
        public event ComboLostKeyboardFocusEvent LostKeyboardFocusEvent;
        public event ComboTextCompositionEventHandler comboPreviewTextInput;
        public event ComboSelectionChangedEventHandler ComboSelectionChanged;
        public event ComboPreviewKeyDownEventHandler ComboPreviewKeyDownEvent;
        public event ComboPreviewKeyUpEventHandler ComboPreviewKeyUpEvent;
        public DataGridComboBoxTemplateColumn()
        {
            
        }
        #region "Transaction Screen"
        public void DataGridComboBoxProcess(TransColumnPropertiesData data)
        {
            // The Caption is compared only with string.Empty: Caption "" and ColumnName "Account"
            // give the header "Account", but a null Caption is not equal to string.Empty, so the
            // header becomes null.
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);

            // A width of zero or less leaves the column's default width in place.
            if (data.Width > 0)
                this.Width = data.Width;

            // The factory is a blueprint, so the grid builds a separate TextBlock from it for each
            // cell.
            FrameworkElementFactory SP = GetFrameWorkFactoryForTextBlock();
            SP.Name = data.ColumnName;
            // The path reaches into the row's value: ColumnName "Account" binds to
            // row.Account.Name, so the cell shows the name of whatever object the combo stored.
            Binding objTextBlockName = new Binding(data.ColumnName+ ".Name");
            objTextBlockName.Mode = BindingMode.TwoWay;
            objTextBlockName.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            SP.SetBinding(TextBlock.TextProperty, objTextBlockName);

            FrameworkElementFactory cb = GetFrameWorkFactoryForComboBox();
            cb.Name = data.ColumnName;

            // The combo's SelectedItem binds straight to the row property, so choosing an entry
            // stores the whole item object in the row, and the display template then reads its
            // Name.
            Binding b = new Binding(data.ColumnName);
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb.SetBinding(ComboBox.SelectedItemProperty, b);
            
            // A read-only column keeps the grid from entering edit mode, and its display TextBlock
            // gets the gray, right-aligned style; the editing template is still built.
            if (data.IsReadOnly)
            {
                this.IsReadOnly = true;
                Style readOnlyStyle = GetReadOnlyStyleForTextBlock();

                SP.SetValue(TextBlock.StyleProperty, readOnlyStyle);
            }
            // "Name" matches the ".Name" path of the display binding, so the same text shows
            // whether or not the cell is being edited.
            cb.SetValue(ComboBox.DisplayMemberPathProperty, "Name");
            // The metadata object travels in Tag, so a subscriber can read the column's settings
            // from the sender it receives.
            cb.SetValue(ComboBox.TagProperty, data);
            cb.SetValue(ComboBox.IsEnabledProperty, true);

            // Handlers added to the factory are attached to every combo built from it.
            cb.AddHandler(ComboBox.PreviewTextInputEvent, new TextCompositionEventHandler(cb_PreviewTextInput));
            cb.AddHandler(ComboBox.LoadedEvent, new RoutedEventHandler(cb_Loaded));
            cb.AddHandler(ComboBox.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus));
            cb.AddHandler(ComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(cb_SelectionChanged));

            cb.AddHandler(ComboBox.PreviewKeyDownEvent, new KeyEventHandler(cb_PreviewKeyDown));
            cb.AddHandler(ComboBox.PreviewKeyUpEvent, new KeyEventHandler(cb_PreviewKeyUp));

            // The grid shows the CellTemplate normally and swaps in the CellEditingTemplate when
            // the cell enters edit mode.
            DataTemplate dt1 = new DataTemplate();            
            dt1.VisualTree = SP; //Used to bind the control to label textblock.
            this.CellTemplate = dt1;

            DataTemplate dt2 = new DataTemplate();
            dt2.VisualTree = cb;
            this.CellEditingTemplate = dt2;
        }
        #endregion

        #region "Master Screen Template Generation"
        /// <summary>
        /// Takes the same steps as the transaction overload, here for master-screen metadata; keep
        /// the two in step when changing either.
        /// </summary>
        public void DataGridComboBoxProcess(FMstColumnPropertiesData data)
        {
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);

            if (data.Width > 0)
                this.Width = data.Width;

            FrameworkElementFactory SP = GetFrameWorkFactoryForTextBlock();
            SP.Name = data.ColumnName;
            Binding objTextBlockName = new Binding(data.ColumnName + ".Name");
            objTextBlockName.Mode = BindingMode.TwoWay;
            objTextBlockName.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            SP.SetBinding(TextBlock.TextProperty, objTextBlockName);

            FrameworkElementFactory cb = GetFrameWorkFactoryForComboBox();
            cb.Name = data.ColumnName;
            Binding b = new Binding(data.ColumnName);
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb.SetBinding(ComboBox.SelectedItemProperty, b);
            if (data.IsReadOnly)
            {
                this.IsReadOnly = true;
                Style readOnlyStyle = GetReadOnlyStyleForTextBlock();

                SP.SetValue(TextBlock.StyleProperty, readOnlyStyle);
            }
            cb.SetValue(ComboBox.DisplayMemberPathProperty, "Name");
            cb.SetValue(ComboBox.TagProperty, data);
            cb.SetValue(ComboBox.IsEnabledProperty, true);
            cb.AddHandler(ComboBox.PreviewTextInputEvent, new TextCompositionEventHandler(cb_PreviewTextInput));
            cb.AddHandler(ComboBox.LoadedEvent, new RoutedEventHandler(cb_Loaded));
            cb.AddHandler(ComboBox.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus));
            cb.AddHandler(ComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(cb_SelectionChanged));

            cb.AddHandler(ComboBox.PreviewKeyDownEvent, new KeyEventHandler(cb_PreviewKeyDown));
            cb.AddHandler(ComboBox.PreviewKeyUpEvent, new KeyEventHandler(cb_PreviewKeyUp));

            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = SP; //Used to bind the control to label textblock.
            this.CellTemplate = dt1;

            DataTemplate dt2 = new DataTemplate();
            dt2.VisualTree = cb;
            this.CellEditingTemplate = dt2;
        }
        #endregion
        /// <summary>
        /// The handler forwards only when the sender is a ComboBox and something has subscribed. It
        /// passes the same event args on, so a subscriber that sets e.Handled stops the key before
        /// the combo handles it.
        /// </summary>
        void cb_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (ComboPreviewKeyUpEvent != null)
                        ComboPreviewKeyUpEvent(sender, e);
                }
            }
        }

        void cb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (ComboPreviewKeyDownEvent != null)
                        ComboPreviewKeyDownEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// SelectionChanged is a routed event, so it reaches this handler by bubbling as well;
        /// subscribers get the args unchanged and can check e.OriginalSource.
        /// </summary>
        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (ComboSelectionChanged != null)
                        ComboSelectionChanged(sender, e);
                }
            }
        }

        private void cb_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (GotKeyboardFocusEvent != null)
                        GotKeyboardFocusEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Because this is the preview event, a subscriber that sets e.Handled keeps the typed text
        /// out of the combo.
        /// </summary>
        private void cb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (comboPreviewTextInput != null)
                        comboPreviewTextInput(sender, e);
                }
            }
        }

        /// <summary>
        /// The handler forwards the focus loss only for a ComboBox sender with at least one
        /// subscriber.
        /// </summary>
        private void cb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (LostKeyboardFocusEvent != null)
                        LostKeyboardFocusEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Loaded fires each time the grid creates an editing combo, which happens each time a cell
        /// enters edit mode.
        /// </summary>
        private void cb_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                ComboBox comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null)
                {
                    if (comboLoadedEvent != null)
                        comboLoadedEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Each call returns a new factory, so each template gets its own blueprint.
        /// </summary>
        public FrameworkElementFactory GetFrameWorkFactoryForTextBlock()
        {
            return new FrameworkElementFactory(typeof(TextBlock));
        }
        
        public FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            return new FrameworkElementFactory(typeof(BodyCustomComboBox));
        }
        /// <summary>
        /// The brush runs from top (0,0) to bottom (0,1). By offset it goes LightGray at 0.0,
        /// AliceBlue at 0.5 and LightGray at 1.0, so the middle is lighter; the offsets set the
        /// order, not the Add calls. The text is right-aligned and black, with padding of 0 left, 2
        /// top, 2 right and 1 bottom. Each call builds a new Style.
        /// </summary>
        public Style GetReadOnlyStyleForTextBlock()
        {
            LinearGradientBrush myBrush = new LinearGradientBrush();
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1.0));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0.0));

            Setter textAlignSetter = new Setter();
            textAlignSetter.Property = TextBlock.TextAlignmentProperty;
            textAlignSetter.Value = TextAlignment.Right;

            Setter textPaddingSetter = new Setter();
            textPaddingSetter.Property = TextBlock.PaddingProperty;
            textPaddingSetter.Value = new Thickness(0, 2, 2, 1);

            Setter bgSetter = new Setter();
            bgSetter.Property = TextBlock.BackgroundProperty;
            bgSetter.Value = myBrush;

            Setter fgSetter = new Setter();
            fgSetter.Property = TextBlock.ForegroundProperty;
            fgSetter.Value = Brushes.Black;


            Style disabledStyle = new Style(typeof(TextBlock));
            disabledStyle.Setters.Add(textAlignSetter);
            disabledStyle.Setters.Add(bgSetter);
            disabledStyle.Setters.Add(textPaddingSetter);
            disabledStyle.Setters.Add(fgSetter);
            return disabledStyle;
        }
    }
}
