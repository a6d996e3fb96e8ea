using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Text column of the entry grids, the base of the number and read-only columns: carries the
    /// per-column setup values that the screen configuration reads and saves, and the header's
    /// filter state (ButtonContent, the filter mode; PopupOpen, its list), which the header
    /// template binds to.
    /// </summary>
    public class EntryDataGridTextColumn : DataGridTextColumn, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = (a, d) => { };
        private int columnTypeId = 0;
        private string buttonContent = "C";
        private bool popupOpen = false;
        private string bindingMember = string.Empty;
        private Brush backgroundColor;
        private string format;

        public string ColumnType { get; set; } = string.Empty;
        public string DataType { get; set; } = string.Empty;
        public bool IsConfigurable { get; set; } = true;
        public int RNoPosition { get; set; }
        public string DesignName { get; set; } = string.Empty;
        public double DesignWidth { get; set; } = 100;
        public double TextBoxWidth { get; set; } = 75;
        public int ConfigTypeId { get; set; }
        public int TypeId { get; set; }
        public object Tag { get; set; }
        public string Name { get; set; }
        public string XMLColumnName { get; set; }
        // Tab order of the column's cells and of its header, and the wider cell margin of the
        // footer columns, as the screens' markup sets them.
        public int TabIndex { get; set; }
        public int HeaderTabIndex { get; set; }
        public bool IsThickMargin { get; set; }

        /// <summary>
        /// Background of the column's cells.
        /// </summary>
        public Brush BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                backgroundColor = value;
                Style cellStyle = new Style(typeof(DataGridCell));
                cellStyle.Setters.Add(new Setter(Control.BackgroundProperty, value));
                CellStyle = cellStyle;
            }
        }

        /// <summary>
        /// Format of the shown value (e.g. "0.00"), applied to the column's binding.
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; ApplyFormat(); }
        }

        public string StringFormat
        {
            get { return Format; }
            set { Format = value; }
        }

        protected override void OnBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            base.OnBindingChanged(oldBinding, newBinding);
            ApplyFormat();
        }

        private void ApplyFormat()
        {
            Binding binding = Binding as Binding;
            if (binding != null && !string.IsNullOrEmpty(format))
                binding.StringFormat = format;
        }

        public int ColumnTypeId
        {
            get { return columnTypeId; }
            set { columnTypeId = value; FirePropertyChanged("ColumnTypeId"); }
        }

        public string ButtonContent
        {
            get { return buttonContent; }
            set { buttonContent = value; FirePropertyChanged("ButtonContent"); }
        }

        public bool PopupOpen
        {
            get { return popupOpen; }
            set { popupOpen = value; FirePropertyChanged("PopupOpen"); }
        }

        public string BindingMember
        {
            get { return bindingMember; }
            set { bindingMember = value; FirePropertyChanged("BindingMember"); }
        }

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The text a footer grid's column shows: its header, which the footer grid's header
        /// template displays.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EntryDataGridTextColumn),
            new PropertyMetadata(null, (d, e) => ((EntryDataGridTextColumn)d).Header = e.NewValue));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

    /// <summary>
    /// Text column that the user cannot edit; the screen fills it.
    /// </summary>
    public class EntryDataGridReadOnlyTextColumn : EntryDataGridTextColumn
    {
        public EntryDataGridReadOnlyTextColumn()
        {
            IsReadOnly = true;
        }
    }

    /// <summary>
    /// Read-only text column that keeps the grid's own cell style.
    /// </summary>
    public class EntryDataGridReadOnlyTextColumnWOStyles : EntryDataGridReadOnlyTextColumn
    {
    }

    /// <summary>
    /// Template column of the entry grids, with the setup values of the other entry columns and
    /// the header's filter state.
    /// </summary>
    public class EntryDataGridTemplateColumn : DataGridTemplateColumn, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = (a, d) => { };
        private string buttonContent = "C";
        private bool popupOpen = false;

        public int ConfigTypeId { get; set; }
        public bool IsConfigurable { get; set; } = true;
        public int RNoPosition { get; set; }
        public int TypeId { get; set; }
        public int ComboTypeId { get; set; }
        public string GroupId { get; set; } = string.Empty;
        public string TypeIds { get; set; } = string.Empty;
        public string Name { get; set; }

        /// <summary>
        /// Whether the user can sort the grid by this column.
        /// </summary>
        public bool AllowSorting
        {
            get { return CanUserSort; }
            set { CanUserSort = value; }
        }

        public string ButtonContent
        {
            get { return buttonContent; }
            set { buttonContent = value; PropertyChanged(this, new PropertyChangedEventArgs("ButtonContent")); }
        }

        public bool PopupOpen
        {
            get { return popupOpen; }
            set { popupOpen = value; PropertyChanged(this, new PropertyChangedEventArgs("PopupOpen")); }
        }
    }
}
