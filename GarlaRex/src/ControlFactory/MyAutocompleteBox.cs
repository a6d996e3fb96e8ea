using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Text box with a drop-down list of masters (ListBoxSource): typing shows the masters whose
    /// Name contains the text, Down moves into the list, and Enter or a click puts the chosen
    /// master's Name in the box and leaves it as _dropDownListBox.SelectedItem.
    /// </summary>
    public class MyAutocompleteBox : UserControl
    {
        public TextBox txtMainTextBox = new TextBox();
        public ListBox _dropDownListBox = new ListBox();
        private readonly Popup popup = new Popup();
        private IEnumerable listBoxSource;

        public MyAutocompleteBox()
        {
            _dropDownListBox.DisplayMemberPath = "Name";
            _dropDownListBox.MaxHeight = 200;
            popup.Child = _dropDownListBox;
            popup.PlacementTarget = txtMainTextBox;
            popup.StaysOpen = false;
            Grid grid = new Grid();
            grid.Children.Add(txtMainTextBox);
            grid.Children.Add(popup);
            Content = grid;

            txtMainTextBox.TextChanged += TxtMainTextBox_TextChanged;
            txtMainTextBox.PreviewKeyDown += TxtMainTextBox_PreviewKeyDown;
            _dropDownListBox.PreviewKeyDown += DropDownListBox_PreviewKeyDown;
            _dropDownListBox.MouseLeftButtonUp += (sender, e) => ChooseSelectedItem();
        }

        public IEnumerable ListBoxSource
        {
            get { return listBoxSource; }
            set
            {
                listBoxSource = value;
                _dropDownListBox.ItemsSource = value;
            }
        }

        private void TxtMainTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (listBoxSource == null || !txtMainTextBox.IsKeyboardFocused)
                return;
            string text = txtMainTextBox.Text;
            ICollectionView view = CollectionViewSource.GetDefaultView(listBoxSource);
            view.Filter = item => NameOf(item).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            popup.IsOpen = !view.IsEmpty;
        }

        private void TxtMainTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down && popup.IsOpen)
            {
                _dropDownListBox.SelectedIndex = 0;
                _dropDownListBox.Focus();
                e.Handled = true;
            }
        }

        private void DropDownListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ChooseSelectedItem();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                popup.IsOpen = false;
                txtMainTextBox.Focus();
            }
        }

        private void ChooseSelectedItem()
        {
            if (_dropDownListBox.SelectedItem == null)
                return;
            popup.IsOpen = false;
            txtMainTextBox.Text = NameOf(_dropDownListBox.SelectedItem);
            txtMainTextBox.Focus();
        }

        private static string NameOf(object item)
        {
            object name = item?.GetType().GetProperty("Name")?.GetValue(item, null);
            return Convert.ToString(name ?? item);
        }
    }
}
