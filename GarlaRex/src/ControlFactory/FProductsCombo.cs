using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Editable combo whose list narrows to items matching the typed text; the filter is attached
    /// to the items source's default view.
    /// </summary>
    public class FProductsCombo : ComboBox
    {
        private string oldFilter = string.Empty;
        private string currentFilter = string.Empty;
        public FProductsCombo()
        { 
             // The custom style is loaded from the resource library each time a combo is
             // constructed.
             ResourceDictionary resources = new ResourceDictionary();
             resources.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
             Style = (Style)resources["ComboBoxStyle"];
            Height = 25;
            Width = 150;
            // This 12 is replaced by the session font size two lines below.
            FontSize = 12;
            Padding = new Thickness(2, 4, 0, 0);

            //Font Style
            var fontStyle = LoginUserSession._appFontStyle;
            FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                FontFamily = new FontFamily(LoginUserSession._appFontType);

            if (fontStyle == "Bold")
            {
                FontWeight = FontWeights.Bold;
            }

            IsTextSearchEnabled = true;
            IsEnabled = true;
            StaysOpenOnEdit = true;
            IsEditable = true;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (newValue != null)
            {
                // GetDefaultView returns the same view for the same collection, so this filter
                // applies to every control showing that collection through its default view.
                ICollectionView view = CollectionViewSource.GetDefaultView(newValue);
                view.Filter += FilterItem;
            }
            // Unhooking from the old source stops it from filtering on this combo's text.
            if (oldValue != null)
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(oldValue);
                if (view != null)
                    view.Filter -= FilterItem;
            }

            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Enter:
                    IsDropDownOpen = false;
                    break;
                // Escape drops the selection and puts back the text the user typed.
                case Key.Escape:
                    IsDropDownOpen = false;
                    SelectedIndex = -1;
                    Text = currentFilter;
                    break;
                default:
                    if (e.Key == Key.Down)
                        IsDropDownOpen = true;
                    base.OnPreviewKeyDown(e);
                    break;
            }

            // Recorded before the key takes effect, so OnKeyUp can tell whether this keystroke
            // changed the text.
            oldFilter = Text;
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Arrow keys move through the list and must not refilter it.
                case Key.Up:
                case Key.Down:
                    break;

                case Key.Tab:
                case Key.Enter:
                    // After Tab or Enter, the full list comes back for the next edit.
                    ClearFilter();
                    break;
                default:
                    // The list is refreshed only when the keystroke changed the text.
                    if (Text != oldFilter)
                    {
                        currentFilter = Text;
                        RefreshFilter();
                        IsDropDownOpen = true;
                    }
                    base.OnKeyUp(e);
                    currentFilter = Text;
                    break;
            }

        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            ClearFilter();
            // Setting the index to -1 and back makes the text show the selected item again instead
            // of the typed filter; with no selection the text stays empty.
            var index = SelectedIndex;
            SelectedIndex = -1;
            Text = string.Empty;
            SelectedIndex = index;

            base.OnPreviewLostKeyboardFocus(e);
        }
        private void RefreshFilter()
        {
            if (ItemsSource == null) return;

            ICollectionView view = CollectionViewSource.GetDefaultView(ItemsSource);
            view.Refresh();
        }

        private void ClearFilter()
        {
            currentFilter = string.Empty;
            RefreshFilter();

        }

        private bool FilterItem(object value)
        {
            if (value == null)
                return false;

            // Empty text shows every item.
            if (currentFilter.Length == 0)
                return true;

            if (value is CommonMstData)
            {
                // Case-insensitive. With the option on, "ab" matches "Cabbage"; with it off, the
                // name must start with "ab".
                if (LoginUserOptions.AdvMasterFiltering)
                    return ((CommonMstData)value).Name.ToString().ToLower().Contains(currentFilter.ToLower());
                else
                    return ((CommonMstData)value).Name.ToString().ToLower().StartsWith(currentFilter.ToLower());
 
            }
            else
                return value.ToString().ToLower().Contains(currentFilter.ToLower());

        }
    }
}
