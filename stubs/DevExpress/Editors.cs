// Stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors and .Settings): text, combo,
// date and check editors and the column edit settings, with the members that this program calls.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpf.Editors
{
    public abstract class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
                new PropertyMetadata((d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly { get; set; }
        public virtual string DisplayText { get { return Convert.ToString(EditValue); } }

        public event EditValueChangedEventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    /// <summary>The editor shown inside a grid cell.</summary>
    public class InplaceBaseEdit : BaseEdit
    {
    }

    public class TextEditBase : BaseEdit
    {
    }

    public class TextEdit : TextEditBase
    {
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register(nameof(TextWrapping), typeof(TextWrapping), typeof(TextEdit));

        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public string Text
        {
            get { return Convert.ToString(EditValue); }
            set { EditValue = value; }
        }

        private readonly TextBox editorTextBox = new TextBox();
        public bool SelectAllOnGotFocus { get; set; }
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public CultureInfo MaskCulture { get; set; }
        public IValueConverter DisplayTextConverter { get; set; }

        public void SelectAll() { editorTextBox.Text = Text; editorTextBox.SelectAll(); }
    }

    public class ButtonInfo : FrameworkContentElement
    {
        public GlyphKind GlyphKind { get; set; }
        public bool IsDefaultButton { get; set; }

        public event RoutedEventHandler Click;
    }

    public enum GlyphKind { DropDown, Plus }

    public class ButtonEdit : TextEdit
    {
        public bool AllowDefaultButton { get; set; }
        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public bool IsPopupOpen { get; set; }
        public bool ImmediatePopup { get; set; }
        public bool AllowRecreatePopupContent { get; set; }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit() { Items = new ObservableCollection<object>(); }

        public ObservableCollection<object> Items { get; }
        public IEnumerable ItemsSource { get; set; }
        public bool AutoComplete { get; set; }
        public bool IncrementalFiltering { get; set; }
        public bool ValidateOnTextInput { get; set; }
        public bool ClearSelectionOnBackspace { get; set; }
        public bool AssignNullValueOnClearingEditText { get; set; }
        public bool AllowCollectionView { get; set; }
        public FilterCondition? FilterCondition { get; set; }
        public Settings.BaseEditStyleSettings StyleSettings { get; set; }

        /// <summary>The items shown: ItemsSource when set, else Items.</summary>
        private IList Shown { get { return ItemsSource == null ? Items : ItemsSource.Cast<object>().ToList(); } }

        public int SelectedIndex
        {
            get { return Shown.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Shown.Count ? Shown[value] : null; }
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        public DateTime? DateTime
        {
            get { return EditValue as DateTime?; }
            set
            {
                var old = DateTime;
                EditValue = value;
                OnDateTimeChanged(old ?? System.DateTime.MinValue, value ?? System.DateTime.MinValue);
            }
        }

        protected virtual void OnDateTimeChanged(DateTime oldValue, DateTime newValue) { }
    }

    public class CheckEdit : BaseEdit
    {
    }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public enum MaskType { None, Numeric, DateTime }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public abstract class BaseEditSettings : DependencyObject
    {
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
        public string DisplayFormat { get; set; }
        public IValueConverter DisplayTextConverter { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public TextWrapping TextWrapping { get; set; }
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public CultureInfo MaskCulture { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public bool AllowSpinOnMouseWheel { get; set; }
    }

    public abstract class BaseEditStyleSettings : DependencyObject
    {
    }

    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    public enum EditSettingsHorizontalAlignment { Default, Right }
}
