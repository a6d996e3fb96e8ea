using System.Windows;
using System.Windows.Controls;

namespace ValdaVio.Helper
{
    /// <summary>
    /// The dialog that hosts a print designer's property control under a title, with an OK and a
    /// Cancel button. OK sets OKClicked and closes the window, unless the control said it handles
    /// OK itself (okHandledByContent): it then attaches its own handler to btnOk and closes cwin
    /// when its check passes. Cancel closes with OKClicked false.
    /// </summary>
    public class PrintingCustomWindow : Window
    {
        public bool OKClicked = false;
        public Button btnOk;
        public Button btnCancel;

        public PrintingCustomWindow(UserControl uc, string okTitle, string cancelTitle, string title)
            : this(uc, okTitle, cancelTitle, title, false)
        {
        }

        public PrintingCustomWindow(UserControl uc, string okTitle, string cancelTitle, string title, bool okHandledByContent)
        {
            this.Title = title;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.SizeToContent = SizeToContent.WidthAndHeight;

            btnOk = new Button { Content = okTitle, MinWidth = 75, Margin = new Thickness(5), IsDefault = true };
            btnCancel = new Button { Content = cancelTitle, MinWidth = 75, Margin = new Thickness(5), IsCancel = true };
            if (string.IsNullOrEmpty(okTitle))
                btnOk.Visibility = Visibility.Collapsed;
            if (string.IsNullOrEmpty(cancelTitle))
                btnCancel.Visibility = Visibility.Collapsed;
            if (!okHandledByContent)
                btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(btnOk);
            buttons.Children.Add(btnCancel);

            DockPanel root = new DockPanel { Margin = new Thickness(5) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(uc);
            this.Content = root;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = true;
            this.Close();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = false;
            this.Close();
        }
    }
}
