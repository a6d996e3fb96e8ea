/*
 * Builds WPF DataGrid pieces for entry screens: an integer column and a plain text column styled
 * from column metadata, two body grids, a one-row footer grid, and a visual-tree search helper.
 * Each column's look and editability follow the metadata's IsReadOnly flag. The body grids load
 * shared styles and session font settings, number their rows and enter edit mode whenever focus,
 * selection or row loading happens. UpdateSummaryData links body and footer by summing the numeric
 * columns over the body rows and writing each total into the footer row. The integer column
 * re-raises its editing TextBox's events through public events, then adds select-all on focus and
 * keystroke filtering.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.Linq;
using TalleTor.DataModel;
using TalleTor.Constants;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using System.Collections.ObjectModel;
using TalleTor.LandevelDesigner;
namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Right-aligned integer column whose editing TextBox re-raises its events through this
    /// column's public events, then applies its own focus and input rules; one set of handlers
    /// serves every cell's TextBox, told apart by sender.
    /// </summary>
    public class FDataGridIntTextColumn : DataGridTextColumn
    {
        /// <summary>
        /// These delegates mirror the WPF handler signatures so each public event can be raised
        /// with the same sender and event args the TextBox produced.
        /// </summary>
        public delegate void TextBoxKeyboardFocusChangedEventHandler(object sender, KeyboardFocusChangedEventArgs e);
        public delegate void TextBoxKeyEventHandler(object sender, KeyEventArgs e);
        public delegate void TextBoxTextCompositionEventHandler(object sender, TextCompositionEventArgs e);
        public delegate void TextBoxGotFocusEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Raised from the editing TextBox of any cell in this column; the sender's Tag holds the
        /// column metadata object passed to the constructor, set through the editing style.
        /// </summary>
        public event TextBoxKeyboardFocusChangedEventHandler LostKeyboardFocusEvent;
        public event TextBoxTextCompositionEventHandler PreviewTextInputEvent;
        public event TextBoxKeyEventHandler PreviewKeyDownEvent;
        public event TextBoxGotFocusEventHandler GotFocusEvent;
        /// <summary>
        /// Builds three styles from the metadata: the display TextBlock style, the editing TextBox
        /// style, and, for read-only columns, a cell style.
        /// </summary>
        public FDataGridIntTextColumn(TransColumnPropertiesData columnData)
            : base()
        {
            // The vertical gradient runs from top (0,0) to bottom (0,1): light gray at both edges
            // with AliceBlue at the middle. It is applied only to read-only columns.
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, 1);
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            Setter foreColor = new Setter();
            foreColor.Property = TextBlock.ForegroundProperty;
            foreColor.Value = Brushes.Black;

            Setter bgColor = new Setter();
            bgColor.Property = TextBlock.BackgroundProperty;
            bgColor.Value = myLinearGradientBrush;

            Setter alignment = new Setter();
            alignment.Property = TextBlock.TextAlignmentProperty;
            alignment.Value = TextAlignment.Right;

            Setter thickness = new Setter();
            thickness.Property = TextBlock.PaddingProperty;
            // The padding puts 2 units at the top and right so right-aligned digits do not touch
            // the cell border.
            thickness.Value = new Thickness(0, 2, 2, 0);

            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(alignment);
            style.Setters.Add(thickness);
            // Only read-only columns get the gradient background and black text; editable columns
            // keep the default TextBlock colours.
            if (columnData.IsReadOnly)
            {
                style.Setters.Add(bgColor);
                style.Setters.Add(foreColor);
            }

            this.ElementStyle = style;
            Style editStyle = new Style(typeof(TextBox));
            // The metadata rides on each editing TextBox's Tag, so event subscribers can find
            // which column fired from the sender alone.
            editStyle.Setters.Add(new Setter(FrameworkElement.TagProperty, columnData));
            editStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Right));
            // A read-only column gets a disabled editor and no handlers; an editable one wires all
            // four routed events to the private handlers below.
            if (columnData.IsReadOnly)
            {
                editStyle.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));
            }
            else
            {
                editStyle.Setters.Add(new EventSetter(UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus)));
                editStyle.Setters.Add(new EventSetter(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(tb_PreviewTextInput)));
                editStyle.Setters.Add(new EventSetter(UIElement.PreviewKeyDownEvent, new KeyEventHandler(tb_PreviewKeyDown)));
                editStyle.Setters.Add(new EventSetter(UIElement.GotFocusEvent, new RoutedEventHandler(tb_GotFocus)));
            }

            this.EditingElementStyle = editStyle;
            // Making read-only cells unfocusable keeps keyboard focus and clicks from landing on
            // them.
            if (columnData.IsReadOnly)
            {
                Style cellStyle = new Style(typeof(DataGridCell));
                cellStyle.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                this.CellStyle = cellStyle;
            }
        }

        /// <summary>
        /// Same construction as the other constructor, for the other metadata type; both read only
        /// IsReadOnly from it.
        /// </summary>
        public FDataGridIntTextColumn(FMstColumnPropertiesData columnData)
            : base()
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, 1);
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            Setter foreColor = new Setter();
            foreColor.Property = TextBlock.ForegroundProperty;
            foreColor.Value = Brushes.Black;

            Setter bgColor = new Setter();
            bgColor.Property = TextBlock.BackgroundProperty;
            bgColor.Value = myLinearGradientBrush;

            Setter alignment = new Setter();
            alignment.Property = TextBlock.TextAlignmentProperty;
            alignment.Value = TextAlignment.Right;

            Setter thickness = new Setter();
            thickness.Property = TextBlock.PaddingProperty;
            thickness.Value = new Thickness(0, 2, 2, 0);

            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(alignment);
            style.Setters.Add(thickness);
            if (columnData.IsReadOnly)
            {
                style.Setters.Add(bgColor);
                style.Setters.Add(foreColor);
            }

            this.ElementStyle = style;
            Style editStyle = new Style(typeof(TextBox));
            editStyle.Setters.Add(new Setter(FrameworkElement.TagProperty, columnData));
            editStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Right));
            if (columnData.IsReadOnly)
            {
                editStyle.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));
            }
            else
            {
                editStyle.Setters.Add(new EventSetter(UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(cb_LostKeyboardFocus)));
                editStyle.Setters.Add(new EventSetter(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(tb_PreviewTextInput)));
                editStyle.Setters.Add(new EventSetter(UIElement.PreviewKeyDownEvent, new KeyEventHandler(tb_PreviewKeyDown)));
                editStyle.Setters.Add(new EventSetter(UIElement.GotFocusEvent, new RoutedEventHandler(tb_GotFocus)));

            }

            this.EditingElementStyle = editStyle;
            if (columnData.IsReadOnly)
            {
                Style cellStyle = new Style(typeof(DataGridCell));
                cellStyle.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                this.CellStyle = cellStyle;
            }
        }

        /// <summary>
        /// The base class creates the TextBox; right alignment, vertical stretch and a top padding
        /// of 2 are then set in code on every edit, whatever the styles hold.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            TextBox cb = (TextBox)base.GenerateEditingElement(cell, dataItem);
            cb.TextAlignment = TextAlignment.Right;
            cb.VerticalContentAlignment = VerticalAlignment.Stretch;
            cb.VerticalAlignment = VerticalAlignment.Stretch;
            cb.Padding = new Thickness(0, 2, 0, 0);
            if (this.EditingElementStyle == null)
            {
                cb.PreviewTextInput += new TextCompositionEventHandler(tb_PreviewTextInput);
                cb.KeyDown += new KeyEventHandler(tb_PreviewKeyDown);
            }
            return cb;
        }

        /// <summary>
        /// Subscribers run first, then the whole text is selected, so the first keystroke replaces
        /// the old value instead of appending to it.
        /// </summary>
        private void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (GotFocusEvent != null)
                        GotFocusEvent(sender, e);
                    txt.SelectAll();
                }
            }
        }

        /// <summary>
        /// Only forwards the key event to subscribers; any filtering is theirs to do, for example
        /// by setting e.Handled.
        /// </summary>
        private void tb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != null)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (PreviewKeyDownEvent != null)
                        PreviewKeyDownEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Subscribers are raised before the filter, and the filter then assigns e.Handled itself,
        /// so a Handled value set by a subscriber is replaced.
        /// </summary>
        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender != null)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (PreviewTextInputEvent != null)
                        PreviewTextInputEvent(sender, e);
                    PreviewTextInputProcess(txt, e);
                }
            }
        }

        private void PreviewTextInputProcess(TextBox tb, TextCompositionEventArgs e)
        {
            // Setting Handled to true discards the typed text. Typing "7" gives false, so the
            // character goes in; typing "x" gives true, so it is dropped.
            e.Handled = AllAreValidNumericValues(e.Text);
            // Runs in the preview stage, before the typed character is inserted, so an empty box
            // gets a selected "0" before an accepted keystroke lands and replaces it.
            if (!e.Handled && string.IsNullOrEmpty(tb.Text))
            {
                tb.Text = "0";
                tb.SelectAll();
            }
        }

        /// <summary>
        /// The loop returns on its first pass, so only the first character decides: a digit gives
        /// false, any other character gives true, and an empty string gives false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char ch in text)
            {
                if (char.IsNumber(ch))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only forwards the focus-loss event; the column itself does nothing more when editing
        /// ends.
        /// </summary>
        private void cb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender != null)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (LostKeyboardFocusEvent != null)
                        LostKeyboardFocusEvent(sender, e);
                }
            }
        }
    }

    /// <summary>
    /// Plain text column that takes its header, width and read-only state from the metadata.
    /// </summary>
    public class FDataGridTextColumn : DataGridTextColumn
    {
        public FDataGridTextColumn(TransColumnPropertiesData columnData)
            : base()
        {
            // An empty Caption falls back to ColumnName; for example, Caption "" with ColumnName
            // "Remarks" shows "Remarks".
            Header = columnData.Caption == string.Empty ? columnData.ColumnName : columnData.Caption;
            // A width of zero or below leaves the default DataGrid column width in place.
            if (columnData.Width > 0)
                Width = columnData.Width;
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, 1);
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            Setter foreColor = new Setter();
            foreColor.Property = TextBlock.ForegroundProperty;
            foreColor.Value = Brushes.Black;

            Setter bgColor = new Setter();
            bgColor.Property = TextBlock.BackgroundProperty;
            bgColor.Value = myLinearGradientBrush;

            Setter thickness = new Setter();
            thickness.Property = TextBlock.PaddingProperty;
            thickness.Value = new Thickness(0, 2, 2, 0);

            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(thickness);
            // Besides the gray look, IsReadOnly stops editing and the cell style below makes the
            // cells unfocusable.
            if (columnData.IsReadOnly)
            {
                style.Setters.Add(bgColor);
                style.Setters.Add(foreColor);
                IsReadOnly = true;
            }

            this.ElementStyle = style;
            if (columnData.IsReadOnly)
            {
                Style cellStyle = new Style(typeof(DataGridCell));
                cellStyle.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                this.CellStyle = cellStyle;
            }
        }
    }

    /// <summary>
    /// Body entry grid for the FTrans data types: rows live in _bodyDataSource, each row header is
    /// numbered and carries the shared context menu, and cells enter edit mode as focus moves.
    /// </summary>
    public class FTransEntryDataGrid : DataGrid
    {
        public System.Data.DataTable dt;

        /// <summary>
        /// Resource dictionary loaded in DataGridDefaultValues, from which the grid's styles are
        /// taken.
        /// </summary>
        ResourceDictionary MyStyle;
        /// <summary>
        /// Body rows; UpdateSummaryData sums these through the bfd argument's body grid.
        /// </summary>
        public ObservableCollection<FTransDynamicData> _bodyDataSource;
        /// <summary>
        /// Seeded with the RNo and PendingId entries, both 0, typed Int and Long.
        /// </summary>
        public Dictionary<string, FTransValuesData> _bodyDict;
        /// <summary>
        /// A single menu instance, set on the row-header template, so every row header shows the
        /// same menu object.
        /// </summary>
        public CustomContextMenu bodyContextMenu;

        public List<FTransDynamicData> deletedRowsList;

        public FTransEntryDataGrid()
        {
            dt = new System.Data.DataTable();
            // Runs before the row-header template is built, so styles, fonts and grid handlers are
            // in place first.
            DataGridDefaultValues();
            _bodyDataSource = new ObservableCollection<FTransDynamicData>();
            _bodyDict = new Dictionary<string, FTransValuesData>();
            if (!_bodyDict.ContainsKey("RNo"))
                _bodyDict.Add("RNo", new FTransValuesData() { TValue = 0, DataType = "Int" });
            if (!_bodyDict.ContainsKey("PendingId"))
                _bodyDict.Add("PendingId", new FTransValuesData() { TValue = 0, DataType = "Long" });
            // Each row header is built from this template, and its Text is bound to the Header of
            // the nearest DataGridRow ancestor, the number set in the LoadingRow handler.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            Binding b = new Binding("Header") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1) };
            
            bodyContextMenu = new CustomContextMenu();
            factory.SetValue(FrameworkElement.ContextMenuProperty, bodyContextMenu);
            factory.SetValue(TextBlock.TextProperty, b);
            RowHeaderTemplate = new DataTemplate(typeof(DataGridRowHeader));
            RowHeaderTemplate.VisualTree = factory;
            // LoadingRow is raised as each row container is generated, which is where the row
            // number is assigned.
            LoadingRow += new EventHandler<DataGridRowEventArgs>(TransEntryDataGrid_LoadingRow);
            deletedRowsList = new System.Collections.Generic.List<FTransDynamicData>();
        }

        /// <summary>
        /// Applies the look and behaviour shared by both body grids: styles from the resource
        /// dictionary, fixed sizes, disabled user add/sort/resize/delete, and font settings from
        /// LoginUserSession.
        /// </summary>
        private void DataGridDefaultValues()
        {
            MyStyle = new ResourceDictionary();
            // The dictionary comes from another assembly by pack URI; a key it does not contain
            // gives null, which leaves that style at its default.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.ColumnHeaderStyle = (System.Windows.Style)(MyStyle["DataGridColumnHeaderStyle"]);
            this.RowHeaderStyle = (System.Windows.Style)(MyStyle["DataGridRowHeaderStyle"]);
            this.Style = (System.Windows.Style)(MyStyle["DataGridStyle1"]);
            this.SnapsToDevicePixels = true;
            this.AutoGenerateColumns = false;
            this.CanUserAddRows = false;
            this.CanUserSortColumns = false;
            this.CanUserResizeRows = false;
            this.CanUserResizeColumns = false;
            this.CanUserDeleteRows = false;
            this.Background = new System.Windows.Media.SolidColorBrush(Colors.Azure);
            this.Focusable = true;
            this.Focus();
            // Clicking a row header selects the whole row; clicking a cell selects just that cell.
            this.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.RowHeaderWidth = 45;
            this.RowHeight = 25;
            this.Padding = new Thickness(0, 0, 0, 0);
            string FontType = LoginUserSession._appFontType;
            string FontStyle = LoginUserSession._appFontStyle;
            int FontSize = LoginUserSession._appFontSize;
            // An empty font name keeps the inherited family. Weight maps "Bold", "UltraBold" and
            // "Regular" to themselves and anything else, null included, to Normal.
            if (!string.IsNullOrEmpty(FontType))
                this.FontFamily = new FontFamily(FontType);
            if (FontStyle == "Bold")
                this.FontWeight = FontWeights.Bold;
            else if (FontStyle == "UltraBold")
                this.FontWeight = FontWeights.UltraBold;
            else if (FontStyle == "Regular")
                this.FontWeight = FontWeights.Regular;
            else
                this.FontWeight = FontWeights.Normal;
            // Only sizes 13 and 14 are taken from the session; any other value, such as 16 or 0,
            // becomes 12.
            if (FontSize == 13)
                this.FontSize = FontSize;
            else if (FontSize == 14)
                this.FontSize = FontSize;
            else
                this.FontSize = 12;

            // Both handlers call BeginEdit, so the current cell switches to its editing element
            // when the grid gains keyboard focus or the selection moves, with no double-click or
            // F2 needed.
            this.SelectedCellsChanged += TransEntryDataGrid_SelectedCellsChanged;
            this.GotKeyboardFocus += TransEntryDataGrid_GotKeyboardFocus;
        }

        void TransEntryDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var textbox = GetVisualObjects.GetChildOfType<System.Windows.Controls.TextBox>(e.EditingElement);
            if (textbox != null)
                System.Windows.Input.Keyboard.Focus(textbox);
        }

        /// <summary>
        /// BeginEdit returns false and does nothing if no current cell can be edited.
        /// </summary>
        void TransEntryDataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            BeginEdit();
        }

        void TransEntryDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            BeginEdit();
        }

        /// <summary>
        /// Row numbers are one-based: the row at index 0 gets header "1", index 4 gets "5".
        /// </summary>
        void TransEntryDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            BeginEdit();
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Finds the body columns typed Decimal, Amount, Rate or Qty and, for each one the footer
        /// row has a key for, writes the sum of that column over bfd's body rows into the footer.
        /// Columns without a footer key are skipped.
        /// </summary>
        public void UpdateSummaryData(BFD bfd)
        {
            List<TransColumnPropertiesData> footerColumns = bfd.bodyColsList.Where(x => x.DataType.Equals("Decimal") ||
                               x.DataType.Equals("Amount") ||
                               x.DataType.Equals("Rate") ||
                               x.DataType.Equals("Qty")).ToList();
            if (footerColumns != null && footerColumns.Count() > 0)
            {
                for (int j = 0; j < footerColumns.Count(); j++)
                {
                    if (bfd.dgFooter._footerData._MyDict.ContainsKey(footerColumns[j].ColumnName))
                    {
                        // The sum comes from bfd.dgBody rather than this grid. For example, rows
                        // with Amount 10.5 and 4.5 give 15.
                        decimal fColAmt = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(footerColumns[j].ColumnName));
                        // The footer is written only when the total changed, so an unchanged total
                        // triggers no assignment.
                        if (bfd.dgFooter._footerData.GetDecimalTValue(footerColumns[j].ColumnName) != fColAmt)
                            bfd.dgFooter._footerData.AssignKeyValue(footerColumns[j].ColumnName, fColAmt);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counterpart of FTransEntryDataGrid for the TransDynamicData rows, with an object-valued
    /// member dictionary.
    /// </summary>
    public class TransEntryDataGrid : DataGrid
    {
        public System.Data.DataTable dt;

        ResourceDictionary MyStyle;
        public ObservableCollection<TransDynamicData> _bodyDataSource;
        /// <summary>
        /// Values are untyped objects here; the constructor seeds only RNo with 0.
        /// </summary>
        public Dictionary<string, object> _bodyDict;
        public CustomContextMenu bodyContextMenu;

        /// <summary>
        /// Same construction order as FTransEntryDataGrid: defaults first, then the data holders,
        /// then the row-header template and the LoadingRow handler.
        /// </summary>
        public TransEntryDataGrid()
        {
            dt = new System.Data.DataTable();
            DataGridDefaultValues();
            _bodyDataSource = new ObservableCollection<TransDynamicData>();
            _bodyDict = new Dictionary<string, object>();
            if (!_bodyDict.ContainsKey("RNo"))
                _bodyDict.Add("RNo", 0);
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            Binding b = new Binding("Header") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1) };

            bodyContextMenu = new CustomContextMenu();
            factory.SetValue(FrameworkElement.ContextMenuProperty, bodyContextMenu);
            factory.SetValue(TextBlock.TextProperty, b);
            RowHeaderTemplate = new DataTemplate(typeof(DataGridRowHeader));
            RowHeaderTemplate.VisualTree = factory;
            LoadingRow += new EventHandler<DataGridRowEventArgs>(TransEntryDataGrid_LoadingRow);
        }

        /// <summary>
        /// Identical to FTransEntryDataGrid's defaults: the same styles, sizes, font mapping and
        /// BeginEdit handlers.
        /// </summary>
        private void DataGridDefaultValues()
        {
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.ColumnHeaderStyle = (System.Windows.Style)(MyStyle["DataGridColumnHeaderStyle"]);
            this.RowHeaderStyle = (System.Windows.Style)(MyStyle["DataGridRowHeaderStyle"]);
            this.Style = (System.Windows.Style)(MyStyle["DataGridStyle1"]);
            this.SnapsToDevicePixels = true;
            this.AutoGenerateColumns = false;
            this.CanUserAddRows = false;
            this.CanUserSortColumns = false;
            this.CanUserResizeRows = false;
            this.CanUserResizeColumns = false;
            this.CanUserDeleteRows = false;
            this.Background = new System.Windows.Media.SolidColorBrush(Colors.Azure);
            this.Focusable = true;
            this.Focus();
            this.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.RowHeaderWidth = 45;
            this.RowHeight = 25;
            this.Padding = new Thickness(0, 0, 0, 0);

            string FontType = LoginUserSession._appFontType;
            string FontStyle = LoginUserSession._appFontStyle;
            int FontSize = LoginUserSession._appFontSize;
            if (!string.IsNullOrEmpty(FontType))
                this.FontFamily = new FontFamily(FontType);
            // Weights "Bold", "UltraBold" and "Regular" map to themselves; any other value becomes
            // Normal.
            if (FontStyle == "Bold")
                this.FontWeight = FontWeights.Bold;
            else if (FontStyle == "UltraBold")
                this.FontWeight = FontWeights.UltraBold;
            else if (FontStyle == "Regular")
                this.FontWeight = FontWeights.Regular;
            else
                this.FontWeight = FontWeights.Normal;

            // Session sizes other than 13 or 14 fall back to 12.
            if (FontSize == 13)
                this.FontSize = FontSize;
            else if (FontSize == 14)
                this.FontSize = FontSize;
            else
                this.FontSize = 12;

            this.SelectedCellsChanged += TransEntryDataGrid_SelectedCellsChanged;
            this.GotKeyboardFocus += TransEntryDataGrid_GotKeyboardFocus;
        }

        void TransEntryDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var textbox = GetVisualObjects.GetChildOfType<System.Windows.Controls.TextBox>(e.EditingElement);
            if (textbox != null)
                System.Windows.Input.Keyboard.Focus(textbox);
        }

        void TransEntryDataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            BeginEdit();
        }

        void TransEntryDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            BeginEdit();
        }

        /// <summary>
        /// Puts the row into edit mode and numbers it one-based from its index, as in the other
        /// grid.
        /// </summary>
        void TransEntryDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            BeginEdit();
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Inserts or overwrites: a new key is added, and an existing key such as "RNo" has its
        /// value replaced, so no duplicate-key exception is raised.
        /// </summary>
        public void AddMemberToDict(string member, object value, Dictionary<string, object> dict)
        {
            if (!dict.ContainsKey(member))
                dict.Add(member, value);
            else
                dict[member] = value;
        }

        /// <summary>
        /// Same column selection as the FTrans version, but each matching footer value is assigned
        /// on every call, even when it has not changed, and each row's value goes through
        /// GetDecimalResultOfMember and Convert.ToDecimal.
        /// </summary>
        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            List<TransColumnPropertiesData> footerColumns = bfd.bodyColsList.Where(x => x.DataType.Equals("Decimal") ||
                                x.DataType.Equals("Amount") ||
                                x.DataType.Equals("Rate") ||
                                x.DataType.Equals("Qty")).ToList();
            if (footerColumns != null && footerColumns.Count() > 0)
            {
                for (int j = 0; j < footerColumns.Count(); j++)
                {
                    if (bfd.dgFooter._footerData._MyDict.ContainsKey(footerColumns[j].ColumnName))
                    {
                        bfd.dgFooter._footerData.AssignKeyValue(footerColumns[j].ColumnName, bfd.dgBody._bodyDataSource.Sum(x => Convert.ToDecimal(x.GetDecimalResultOfMember(footerColumns[j].ColumnName))));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Visual-tree lookup used to find a control inside a generated element.
    /// </summary>
    public static class GetVisualObjects
    {
        /// <summary>
        /// Returns the first descendant of type T in depth-first order: each child is tested, then
        /// its own subtree is searched before the next sibling. depObj itself is never tested, and
        /// the result is null when depObj is null or nothing matches. For Border &gt; Grid &gt;
        /// TextBox, asking for TextBox from the Border returns that TextBox.
        /// </summary>
        public static T GetChildOfType<T>(DependencyObject depObj)
    where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }
    }

    /// <summary>
    /// Footer grid whose source holds one row, the totals row that body grids update.
    /// </summary>
    public class TransEntryFooterDataGrid : EntryFooterDataGrid
    {
        public ObservableCollection<TransDynamicData> _footerDataSource;
        public TransDynamicData _footerData;
        Dictionary<string, object> _footerDict;

        public TransEntryFooterDataGrid()
        {
            // The collection starts with exactly one item, the _footerData instance itself, so
            // values assigned to _footerData change that one row.
            _footerDataSource = new ObservableCollection<TransDynamicData>();
            _footerDict = new Dictionary<string, object>();
            _footerData = new TransDynamicData(_footerDict);
            _footerDataSource.Add(_footerData);
        }
    }
}
