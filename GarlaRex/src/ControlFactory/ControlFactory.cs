/*
 * Defines WPF DataGrid column types that build their own display and editing elements for
 * data-entry grids. A footer column draws aqua TextBlocks whose width follows another column's
 * ActualWidth, then copies that width back into its own Width. Two integer columns right-align
 * their text and filter typed characters down to digits. The multi-template column loads its own
 * cell templates and copies the text binding or reuses the template TextBox. Its BndMemDataTypeId
 * value picks alignment, default text and key handling: 0 or 1 gives left-aligned text, 2 gives an
 * integer, and 3 to 5 give decimal amounts formatted with the session's decimal place count.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
     /// <summary>
     /// Display and editing cells are built the same way, as TextBlocks with no text. Only their
     /// background and their width, taken from Clonecol, show in the grid.
     /// </summary>
     public class EntryDataGridFooterColumn : DataGridBoundColumn
    {

         /// <summary>
         /// The column whose ActualWidth drives the footer cells. It is read when each cell is
         /// generated, so it must be set before the grid creates cells; later changes do not rebind
         /// cells that already exist.
         /// </summary>
         private DataGridColumn _clonecol = null;

         public DataGridColumn Clonecol
         {
             get { return _clonecol; }
             set { _clonecol = value; }
         }

         protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
         {
             var tb = new TextBlock();
             var binding = new Binding("ActualWidth");
             binding.Source = Clonecol;
             binding.Mode = BindingMode.OneWay;

        tb.Background = new SolidColorBrush(Colors.Aqua);
        // The one-way binding makes each footer TextBlock exactly as wide as Clonecol currently
        // renders.
        tb.SetBinding(WidthProperty, binding);
        // Every generated TextBlock subscribes. A resize from the binding flows through
        // tb_SizeChanged into this column's Width, so the whole footer column tracks the cloned
        // column.
        tb.SizeChanged += new SizeChangedEventHandler(tb_SizeChanged);
             return tb;
         }

         private void tb_SizeChanged(object sender, SizeChangedEventArgs e)
         {
             // For example, if Clonecol becomes 120 pixels wide, the TextBlock is resized to 120
             // and this column's Width becomes DataGridLength 120 in pixel units.
             this.Width = new DataGridLength(e.NewSize.Width, DataGridLengthUnitType.Pixel);
         }

         protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
         {
             var tb = new TextBlock();

        var binding = new Binding("ActualWidth");
        binding.Source = Clonecol;
        binding.Mode = BindingMode.OneWay;

             tb.Background = new SolidColorBrush(Colors.Aqua);
             tb.SetBinding(WidthProperty, binding);
             tb.SizeChanged += new SizeChangedEventHandler(tb_SizeChanged);

             return tb;
         }
    }

     /// <summary>
     /// Sets ColumnType to "Amount" after the base constructor runs, so this value replaces
     /// whatever the base constructor assigned.
     /// </summary>
     public class EntryDataGridFormulaColumn : EntryDataGridDecimalColumn
     {
         public EntryDataGridFormulaColumn() : base()
         {
             ColumnType = "Amount";
         }
     }

     /// <summary>
     /// Integer entry column built on the stock DataGridTextColumn. It only changes alignment and
     /// restricts typed input.
     /// </summary>
     public class EntryDataGridIntColumn : DataGridTextColumn
     {
         public EntryDataGridIntColumn()
             : base()
         {
             // The display style right-aligns numbers with 2 pixels of top and right padding. The
             // editing TextBox below uses no right padding.
             Setter textAlignmentSetter = new Setter();
             textAlignmentSetter.Property = TextBlock.TextAlignmentProperty;
             textAlignmentSetter.Value = TextAlignment.Right;

             Setter paddingSetter = new Setter();
             paddingSetter.Property = TextBlock.PaddingProperty;
             paddingSetter.Value = new Thickness(0, 2, 2, 0);


             Style elementStyle = new Style(typeof(TextBlock));
             elementStyle.Setters.Add(textAlignmentSetter);
             elementStyle.Setters.Add(paddingSetter);

             this.ElementStyle = elementStyle;
         }

         protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
         {
             // The cast relies on the base DataGridTextColumn returning a TextBox as its editing
             // element.
             TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);

             textBox.TextAlignment = TextAlignment.Right;
             textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
             textBox.VerticalAlignment = VerticalAlignment.Stretch;

             textBox.Padding = new Thickness(0, 2, 0, 0);

             textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
             textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);

             return textBox;
         }

         void textBox_KeyDown(object sender, KeyEventArgs e)
         {
             // Key.Decimal is the numeric keypad separator. Its character is dropped by
             // textBox_PreviewTextInput, and this handler instead moves the caret one position to
             // the right.
             if (e.Key == Key.Decimal)
                 (sender as TextBox).SelectionStart = (sender as TextBox).SelectionStart + 1;
         }

         void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
         {
             // The pattern matches any run of non-digit characters. Setting Handled to true
             // discards that input, so "7" is inserted but "-", "." or "a" never reach the text.
             Regex regex = new Regex("[^0-9]+");
             e.Handled = regex.IsMatch(e.Text);
         }

     }

     /// <summary>
     /// Integer column variant that checks input with char.IsNumber instead of a regular
     /// expression. It also rewrites the text when the editor loses focus.
     /// </summary>
     public class EntryDataGridIntNewColumn : EntryDataGridTextColumn
     {
         public EntryDataGridIntNewColumn()
             : base()
         {
             Setter textAlignmentSetter = new Setter();
             textAlignmentSetter.Property = TextBlock.TextAlignmentProperty;
             textAlignmentSetter.Value = TextAlignment.Right;

             Setter paddingSetter = new Setter();
             paddingSetter.Property = TextBlock.PaddingProperty;
             paddingSetter.Value = new Thickness(0, 2, 2, 0);


             Style elementStyle = new Style(typeof(TextBlock));
             elementStyle.Setters.Add(textAlignmentSetter);
             elementStyle.Setters.Add(paddingSetter);

             this.ElementStyle = elementStyle;
         }

         protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
         {
             TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);

             textBox.TextAlignment = TextAlignment.Right;
             textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
             textBox.VerticalAlignment = VerticalAlignment.Stretch;

             textBox.Padding = new Thickness(0, 2, 0, 0);

             textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
             textBox.LostFocus += new RoutedEventHandler(textBox_LostFocus);

             return textBox;
         }

         void textBox_LostFocus(object sender, RoutedEventArgs e)
         {
             TextBox textEditor = sender as TextBox;
             // AllAreValidNumericValues returns true when the text holds a non-number character.
             // So "12" is kept, while "1a" or an empty box becomes "0" when focus leaves.
             if (AllAreValidNumericValues(textEditor.Text) || string.IsNullOrEmpty(textEditor.Text))
             {
                 textEditor.Text = "0";
             }
         }

         void textBox_KeyDown(object sender, KeyEventArgs e)
         {
             if (e.Key == Key.Decimal)
                 (sender as TextBox).SelectionStart = (sender as TextBox).SelectionStart + 1;
         }

         void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
         {
             // Blocks any input containing a character that char.IsNumber rejects. char.IsNumber
             // also accepts other Unicode numeric characters, so this admits more than the ASCII
             // digits allowed by the regex in the sibling column.
             e.Handled = AllAreValidNumericValues(e.Text);

         }

         /// <summary>
         /// Returns true at the first character that is not numeric and false otherwise. For
         /// example, "1x" gives true on reaching 'x', while "12" and the empty string give false;
         /// the empty string gives false because the loop never runs.
         /// </summary>
         private bool AllAreValidNumericValues(string text)
         {
             string strName = text;

             foreach (char c in strName)
             {
                 if (!char.IsNumber(c))
                 {
                     return true;
                 }
             }

             return false;
         }

     }


     /// <summary>
     /// Template column whose cells are rebuilt from its own CellTemplate and CellEditingTemplate,
     /// styled and guarded according to BndMemDataTypeId.
     /// </summary>
     public class EntryDataGridMultiTemplateColumn : DataGridTemplateColumn
     {
         /// <summary>
         /// Only bndMemDataTypeId is read by this class's code. The other fields just back
         /// properties that callers set and read.
         /// </summary>
         int bndMemDataTypeId = 0;
         int columnTypeId = 0;
         bool isConfigable = true;
         int configTypeId = 0;
         int rNoPosition;
         int comboTypeId = 0;
         string groupId = String.Empty;
         string typeIds = String.Empty;
         object tag;

         public EntryDataGridMultiTemplateColumn()
             : base()
         {
             MinWidth = 50;
         }

         protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
         {
             return ApplyRowContent(cell, dataItem);
         }

         protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
         {
             return ApplyRowContentForGenerateElement(cell, dataItem);
         }

         public TextBlock ApplyRowContentForGenerateElement(DataGridCell cell, object dataItem)
         {
             TextBlock textBlock = new TextBlock();
             // The cell's column is expected to be a template column with templates assigned.
             // Without a CellTemplate, an empty, unbound TextBlock is returned.
             var column = cell.Column as DataGridTemplateColumn;
             if (column.CellTemplate != null)
             {
                 // LoadContent creates a fresh element tree from the template. It is used here
                 // only as a source for its Text binding; the returned TextBlock is a separate
                 // element.
                 UIElement uiElement = (column.CellTemplate.LoadContent()) as UIElement;

                 if (uiElement is TextBlock)
                 {
                     if (BndMemDataTypeId == 1 || BndMemDataTypeId == 0)
                     {
                         // this used to resolve the text block issues while applying the style in formula datagrid
                         textBlock.Padding = new Thickness(2, 2, 1, 0);
                         textBlock.TextAlignment = TextAlignment.Left;
                         textBlock.VerticalAlignment = VerticalAlignment.Stretch;
                     }
                     else if (BndMemDataTypeId == 2)
                     {
                         // This "0" shows only when the template has no Text binding to copy.
                         // SetBinding below replaces this local value.
                         textBlock.Text = "0";
                         textBlock.TextAlignment = TextAlignment.Right;
                         textBlock.VerticalAlignment = VerticalAlignment.Stretch;
                         textBlock.Padding = new Thickness(0, 2, 0, 0);
                     }
                     else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
                     {
                         textBlock.Text = "0.00"; ;
                         textBlock.TextAlignment = TextAlignment.Right;
                         textBlock.VerticalAlignment = VerticalAlignment.Stretch;
                         textBlock.Padding = new Thickness(0, 2, 0, 0);
                     }

                     // The Loaded handler runs after the copied binding has had a chance to fill
                     // Text, so it only fills cells that are still empty.
                     textBlock.Loaded += new RoutedEventHandler(textBlock_Loaded);

                     // The template's binding is reused on the new TextBlock, so it resolves
                     // against the new block's data context, the row item.
                     BindingBase textBinding = BindingOperations.GetBindingBase(uiElement, TextBlock.TextProperty);
                     if (textBinding != null)
                         textBlock.SetBinding(TextBlock.TextProperty, textBinding);
                 }
             }

             return textBlock;
         }

         void textBlock_Loaded(object sender, RoutedEventArgs e)
         {
             TextBlock textBlock = (TextBlock)sender;
             if (textBlock != null)
             {
                 if (string.IsNullOrEmpty(textBlock.Text))
                 {
                     if (BndMemDataTypeId == 2)
                     {
                         textBlock.Text = "0";
                     }
                     else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
                     {
                         textBlock.Text = "0.00";

                         decimal textBoxValue;
                         if (Decimal.TryParse(textBlock.Text, out textBoxValue))
                         {
                             // "0.00" parses back to zero and is reformatted with the "N" format
                             // and the session's decimal count. For example, a count of 3 displays
                             // "0.000".
                             textBlock.Text = textBoxValue.ToString("N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString()); ;
                         }
                     }
                 }
             }
         }
         /// <summary>
         /// Unlike the display path, the TextBox created by the template itself is returned, so its
         /// bindings come with it. If there is no editing template, or its root is not a TextBox, a
         /// new unbound TextBox with no handlers is returned.
         /// </summary>
         public TextBox ApplyRowContent(DataGridCell cell, object dataItem)
         {
             TextBox textBox = new TextBox();

             var column = cell.Column as DataGridTemplateColumn;
             if (column.CellEditingTemplate != null)
             {
                 UIElement uiElement = (column.CellEditingTemplate.LoadContent()) as UIElement;

                 if (uiElement is TextBox)
                 {
                     textBox = uiElement as TextBox;

                     if (BndMemDataTypeId == 1 || BndMemDataTypeId == 0)
                     {
                         // this used to resolve the text block issues while applying the style in formula datagrid
                         textBox.Padding = new Thickness(2, 2, 1, 0);
                         textBox.TextAlignment = TextAlignment.Left;
                         textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
                         textBox.VerticalAlignment = VerticalAlignment.Stretch;

                     }
                     else if (BndMemDataTypeId == 2)
                     {
                         textBox.Text = "0";
                         textBox.TextAlignment = TextAlignment.Right;
                         textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
                         textBox.VerticalAlignment = VerticalAlignment.Stretch;
                         textBox.Padding = new Thickness(0, 2, 0, 0);

                     }
                     else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
                     {
                         textBox.Text = "0.00"; ;
                         textBox.TextAlignment = TextAlignment.Right;
                         textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
                         textBox.VerticalAlignment = VerticalAlignment.Stretch;
                         textBox.Padding = new Thickness(0, 2, 0, 0);
                     }
                     // The input, key and load handlers are attached only to a TextBox taken from
                     // the template, and all three read BndMemDataTypeId at event time.
                     textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
                     textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
                     textBox.Loaded += new RoutedEventHandler(textBox_Loaded);
                 }
             }

             return textBox;
         }

         /// <summary>
         /// Desc:When the textbox is loaded, an empty value is replaced with zero if the data type is int,
         /// 0.00 if it is a numeric value.
         /// </summary>        
         void textBox_Loaded(object sender, RoutedEventArgs e)
         {
             TextBox textBox = (TextBox)sender;
             if (textBox != null)
             {
                 if (string.IsNullOrEmpty(textBox.Text))
                 {
                     if (BndMemDataTypeId == 2)
                     {
                         textBox.Text = "0";
                         // Selecting the zero means the first digit typed replaces it instead of
                         // being appended to it.
                         textBox.SelectAll();
                     }
                     else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
                     {
                         textBox.Text = "0.00";

                         decimal textBoxValue;
                         if (Decimal.TryParse(textBox.Text, out textBoxValue))
                         {

                             textBox.Text = textBoxValue.ToString("N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString());
                             textBox.SelectAll();
                         }
                     }
                 }
             }
         }

         /// <summary>
         /// For integers (2), this only moves the caret past a keypad separator. For decimal types
         /// (3 to 5), it keeps an empty or zero value editable as a whole amount and steers the
         /// caret to the fractional part.
         /// </summary>
         void textBox_KeyDown(object sender, KeyEventArgs e)
         {
             // If data type is  INT
             if (BndMemDataTypeId == 2)
             {
                 if (e.Key == Key.Decimal)
                     (sender as TextBox).SelectionStart = (sender as TextBox).SelectionStart + 1;
             }
             else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
             {

                 TextBox textBox = (TextBox)sender;

                 if (textBox != null)
                 {
                     decimal currentValue;
                     bool isNumber = Decimal.TryParse(textBox.Text, out currentValue);
                     // KeyDown fires before the key's text is inserted. A cleared box is refilled
                     // with "0.00" and selected, so the pending character replaces it.
                     if (string.IsNullOrEmpty(textBox.Text))
                     {
                         textBox.Text = "0.00";
                         textBox.SelectAll();
                     }
                     else if (isNumber && currentValue == 00 && e.Key != Key.Left && e.Key != Key.Right)
                     {
                         if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                         {
                             // Writing "0.01" first makes the following "0.00" a real change even
                             // when the text already reads "0.00", so change notifications fire.
                             textBox.Text = "0.01";
                             textBox.Text = "0.00";

                             if (textBox.Text.Contains("."))
                             {
                                 int index = textBox.Text.IndexOf('.');
                                 // The caret jumps just past the separator. For "0.00", IndexOf
                                 // gives 1, so the caret goes to 2 and typing continues in the
                                 // fractional digits, since the period itself is blocked by
                                 // PreviewTextInput.
                                 textBox.SelectionStart = index + 1;

                             }
                         }
                         else
                         {
                             // This applies only when the caret sits before the separator. If the
                             // text has no '.', IndexOf returns -1, so the condition is never
                             // true.
                             if (textBox.SelectionStart < textBox.Text.IndexOf('.'))
                             {
                                 textBox.Text = "0.01";
                                 textBox.Text = "0.00";
                                 textBox.SelectAll();
                             }
                         }

                     }

                     else if (!string.IsNullOrEmpty(textBox.Text) && isNumber && currentValue != 00)
                     {

                         // For a non-zero value, a digit typed over a selection that includes
                         // ".00" resets the box to a selected "0.00", so the digit replaces the
                         // whole amount.
                         if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4
                             || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4
                             || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                         {
                             if (!string.IsNullOrEmpty(textBox.SelectedText))
                             {
                                 if (textBox.SelectedText.Contains(".00"))
                                 {
                                     textBox.Text = "0.01";
                                     textBox.Text = "0.00";
                                     textBox.SelectAll();
                                     textBox.Text = textBox.Text;
                                 }
                             }

                         }
                         if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                         {
                             // Same separator jump as in the zero case. For "12.50", the caret
                             // moves to position 3.
                             if (textBox.Text.Contains("."))
                             {
                                 int index = textBox.Text.IndexOf('.');
                                 textBox.SelectionStart = index + 1;
                             }
                         }
                     }
                 }
             }
         }


         void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
         {
             // Text types 0 and 1 accept any input. Types 2 to 5 accept digits only, so decimal
             // amounts reach their fractional part through the caret jump in textBox_KeyDown.
             if (BndMemDataTypeId == 2 || BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
             {
                 Regex regex = new Regex("[^0-9]+");
                 e.Handled = regex.IsMatch(e.Text);
             }
         }

         /// <summary>
         /// Set this before cells are generated, because alignment and default text are applied at
         /// generation time. The event handlers read it live, so a later change alters key
         /// filtering on cells that already exist.
         /// </summary>
         public int BndMemDataTypeId
         {
             get { return bndMemDataTypeId; }
             set
             {
                 bndMemDataTypeId = value;
             }
         }
         /// <summary>
         /// ColumnTypeId and the properties after it only store values for callers; nothing in this
         /// class reads them.
         /// </summary>
         public int ColumnTypeId
         {
             get { return columnTypeId; }
             set
             {
                 columnTypeId = value;
             }
         }
         public bool IsConfigurable
         {
             get { return isConfigable; }
             set
             {
                 isConfigable = value;
             }
         }
         public int ConfigTypeId
         {
             get { return configTypeId; }
             set
             {
                 configTypeId = value;
             }
         }
         public int RNoPosition
         {
             get { return rNoPosition; }
             set
             {
                 rNoPosition = value;
             }
         }

         public int ComboTypeId
         {
             get { return comboTypeId; }
             set
             {
                 comboTypeId = value;
             }
         }

         public string GroupId
         {
             get { return groupId; }
             set
             {
                 groupId = value;
             }
         }
         public string TypeIds
         {
             get { return typeIds; }
             set
             {
                 typeIds = value;
             }
         }
         public object Tag
         {
             get { return tag; }
             set
             {
                 tag = value;
             }
         }
     }
}
