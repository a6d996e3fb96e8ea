/*
 * A dialog that puts a caller-supplied element into contentGrid and sets its title and button
 * captions. Callers read OKClicked after it closes: the OK button sets it to true, while Escape
 * and Cancel close the dialog with it false. The dialog's maximum size is capped to the main
 * window grid's size at the moment of construction.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.Helpers;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for LandevelWindow.xaml
    /// </summary>
    public partial class LandevelWindow : Window
    {
        public bool OKClicked = false;
        public bool ClearClicked = false;
        /// <summary>
        /// While true, clicking OK leaves the dialog open and OKClicked unchanged.
        /// </summary>
        public bool isOkClickEventDisabled = false;
        public LandevelWindow(object uc, string okTitle, string cancelTitle, string title)
        {
            InitializeComponent();
            // Content that is not a UIElement is silently left out.
            if (uc is UIElement)
                contentGrid.Children.Add((uc as UIElement));

            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = Visibility.Visible;
            }
            if(string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = Visibility.Collapsed;
            }
            this.Title = title;
            btnOk.Content = okTitle;
            // The null check is needed because okTitle may be null, which only hides the button
            // earlier.
            if (okTitle != null && okTitle.Contains("Prepared"))
                btnOk.Width = 60;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            var panel = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            // ActualHeight and ActualWidth are read once, so later resizing of the main window
            // does not move these limits.
            this.MaxHeight = panel.ActualHeight;
            this.MaxWidth = panel.ActualWidth;
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            this.PreviewKeyUp += CustomWindow_PreviewKeyUp;
        }

        public void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!isOkClickEventDisabled)
            {
                OKClicked = true;
                Close();

            }
        }
        void CustomWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Resetting OKClicked here makes Escape always report the dialog as not confirmed.
                OKClicked = false;
                Close();
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
