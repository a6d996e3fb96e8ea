/*
 * Builds a DataGrid column whose cells show the Name of an object held in a row property, and
 * switch to a CustomComboWithCheckBoxAdv bound to that same object while editing. Either
 * constructor hands its column description to a DataGridComboBoxProcess overload. Both overloads
 * run the same steps: header and width, a display TextBlock factory, an editing combo factory,
 * optional read-only styling, then the two DataTemplates. The column description is carried on
 * each generated combo's Tag, and each combo's Loaded event is passed on to comboLoadedEvent
 * subscribers.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor.DataModel;

#endregion

namespace GarlaRex.ControlFactory
{
    public class FDataGridComboCheckBoxTemplateColumn : DataGridTemplateColumn
    {
        #region Event Declaration


        public delegate void ComboGotKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e);

        public event ComboGotKeyboardFocusEvent GotKeyboardFocusEvent;

        public delegate void ComboLoadedEvent(object sender, RoutedEventArgs e);

        /// <summary>
        /// Raised from cb_Loaded with the combo itself as sender, once for each editing combo the
        /// grid loads; a handler can reach the column description through that combo's Tag.
        /// </summary>
        public event ComboLoadedEvent comboLoadedEvent;

        public delegate void ComboLostKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e);

        public event ComboLostKeyboardFocusEvent LostKeyboardFocusEvent;

        public delegate void ComboTextCompositionEventHandler(object sender, TextCompositionEventArgs e);

        public event ComboTextCompositionEventHandler comboPreviewTextInput;

        #endregion

        /// <summary>
        /// Both constructors only choose which DataGridComboBoxProcess overload receives the column
        /// description, and the column is built the same way for either type.
        /// </summary>
        public FDataGridComboCheckBoxTemplateColumn(TransColumnPropertiesData data)
        {
            DataGridComboBoxProcess(data);
        }

        public FDataGridComboCheckBoxTemplateColumn(FMstColumnPropertiesData data)
        {
            DataGridComboBoxProcess(data);
        }

        private void DataGridComboBoxProcess(TransColumnPropertiesData data)
        {
            // An empty Caption falls back to the column name, so Caption "" with ColumnName "Unit"
            // gives the header "Unit"; a null Caption is not equal to string.Empty and is used as
            // the header unchanged.
            Header = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            // A width of zero or less keeps the grid's default column width.
            if (data.Width > 0) Width = data.Width;
            FrameworkElementFactory factoryForDisplayingText = GetFrameWorkFactoryForTextBlock();
            factoryForDisplayingText.Name = data.ColumnName;
            // The display path reaches through the row property to its Name, so for ColumnName
            // "Unit" the TextBlock shows Unit.Name; the row property must therefore hold an object
            // with a Name property rather than plain text.
            var bindingForDisplayingText = new Binding(data.ColumnName + ".Name");
            bindingForDisplayingText.Mode = BindingMode.TwoWay;
            bindingForDisplayingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryForDisplayingText.SetBinding(TextBlock.TextProperty, bindingForDisplayingText);
            FrameworkElementFactory factoryForCombo = GetFrameWorkFactoryForComboBox();
            factoryForCombo.Name = data.ColumnName;
            // The combo binds SelectedItem to the whole object at the column name, so choosing an
            // item replaces that row property and the display TextBlock picks up the new object's
            // Name through its own binding. With PropertyChanged as the trigger, the row is
            // written on every selection change instead of when the cell loses focus.
            var bindingForCombo = new Binding(data.ColumnName);
            bindingForCombo.Mode = BindingMode.TwoWay;
            bindingForCombo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryForCombo.SetBinding(Selector.SelectedItemProperty, bindingForCombo);
            // Marking the column itself read-only stops the grid from entering edit mode, so the
            // combo template is not shown for these cells and only the shaded display style
            // applies.
            if (data.IsReadOnly)
            {
                IsReadOnly = true;
                Style readOnlyStyle = GetReadOnlyStyleForTextBlock();
                factoryForDisplayingText.SetValue(FrameworkElement.StyleProperty, readOnlyStyle);
            }
            // Storing the column description in Tag lets any handler that receives a combo as
            // sender find out which column it belongs to.
            factoryForCombo.SetValue(FrameworkElement.TagProperty, data);
            factoryForCombo.SetValue(UIElement.IsEnabledProperty, true);
            // Registering the handler on the factory attaches it to every combo the template
            // creates, not to one shared instance.
            factoryForCombo.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(cb_Loaded));
            var cellTemplate = new DataTemplate();
            cellTemplate.VisualTree = factoryForDisplayingText;
            CellTemplate = cellTemplate;
            var cellEditingTemplate = new DataTemplate();
            cellEditingTemplate.VisualTree = factoryForCombo;
            CellEditingTemplate = cellEditingTemplate;
        }

        /// <summary>
        /// Same steps as the TransColumnPropertiesData overload, applied to
        /// FMstColumnPropertiesData; a change to one overload has to be repeated in the other to
        /// keep both column sources alike.
        /// </summary>
        private void DataGridComboBoxProcess(FMstColumnPropertiesData data)
        {
            Header = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            if (data.Width > 0) Width = data.Width;
            FrameworkElementFactory factoryForDisplayingText = GetFrameWorkFactoryForTextBlock();
            factoryForDisplayingText.Name = data.ColumnName;
            var bindingForDisplayingText = new Binding(data.ColumnName + ".Name");
            bindingForDisplayingText.Mode = BindingMode.TwoWay;
            bindingForDisplayingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryForDisplayingText.SetBinding(TextBlock.TextProperty, bindingForDisplayingText);
            FrameworkElementFactory factoryForCombo = GetFrameWorkFactoryForComboBox();
            factoryForCombo.Name = data.ColumnName;
            var bindingForCombo = new Binding(data.ColumnName);
            bindingForCombo.Mode = BindingMode.TwoWay;
            bindingForCombo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryForCombo.SetBinding(Selector.SelectedItemProperty, bindingForCombo);
            if (data.IsReadOnly)
            {
                IsReadOnly = true;
                Style readOnlyStyle = GetReadOnlyStyleForTextBlock();
                factoryForDisplayingText.SetValue(FrameworkElement.StyleProperty, readOnlyStyle);
            }
            factoryForCombo.SetValue(FrameworkElement.TagProperty, data);
            factoryForCombo.SetValue(UIElement.IsEnabledProperty, true);
            factoryForCombo.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(cb_Loaded));
            var cellTemplate = new DataTemplate();
            cellTemplate.VisualTree = factoryForDisplayingText;
            CellTemplate = cellTemplate;
            var cellEditingTemplate = new DataTemplate();
            cellEditingTemplate.VisualTree = factoryForCombo;
            CellEditingTemplate = cellEditingTemplate;
        }

        private void cb_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                var thisCombo = sender as ComboBox;
                if (thisCombo != null)
                {
                    if (GotKeyboardFocusEvent != null)
                        GotKeyboardFocusEvent(sender, e);
                }
            }
        }

        private void cb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender != null)
            {
                var thisCombo = sender as ComboBox;
                if (thisCombo != null)
                {
                    if (comboPreviewTextInput != null)
                        comboPreviewTextInput(sender, e);
                }
            }
        }

        private void cb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                var thisCombo = sender as ComboBox;
                if (thisCombo != null)
                {
                    if (LostKeyboardFocusEvent != null)
                        LostKeyboardFocusEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Forwards only when the sender can be treated as a ComboBox; otherwise the Loaded event
        /// is dropped silently.
        /// </summary>
        private void cb_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var thisCombo = sender as ComboBox;
                if (thisCombo != null)
                {
                    if (comboLoadedEvent != null) comboLoadedEvent(sender, e);
                }
            }
        }

        public FrameworkElementFactory GetFrameWorkFactoryForTextBlock()
        {
            var factory = new FrameworkElementFactory(typeof(TextBlock));
            return factory;
        }

        public FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            var factory = new FrameworkElementFactory(typeof(CustomComboWithCheckBoxAdv));
            return factory;
        }

        /// <summary>
        /// Each call makes a new Style: right-aligned text, padding of 0 left, 2 top, 2 right and 1
        /// bottom, black text, and a vertical gradient background.
        /// </summary>
        public Style GetReadOnlyStyleForTextBlock()
        {
            var myBrush = new LinearGradientBrush();
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            // Stops are placed by their offsets, not by insertion order, so the brush runs
            // LightGray at the top (0), AliceBlue in the middle (0.5) and LightGray again at the
            // bottom (1).
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));
            var textAlign = new Setter();
            textAlign.Property = TextBlock.TextAlignmentProperty;
            textAlign.Value = TextAlignment.Right;
            var thisPadding = new Setter();
            thisPadding.Property = TextBlock.PaddingProperty;
            thisPadding.Value = new Thickness(0, 2, 2, 1);
            var background = new Setter();
            background.Property = TextBlock.BackgroundProperty;
            background.Value = myBrush;
            var foreground = new Setter();
            foreground.Property = TextBlock.ForegroundProperty;
            foreground.Value = Brushes.Black;
            var style = new Style(typeof(TextBlock));
            style.Setters.Add(textAlign);
            style.Setters.Add(background);
            style.Setters.Add(thisPadding);
            style.Setters.Add(foreground);
            return style;
        }
    }
}
