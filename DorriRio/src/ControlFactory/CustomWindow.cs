using System.Windows;
using System.Windows.Controls;

namespace ControlFactory
{
    /// <summary>
    /// A modal window around a view, with an OK and a Cancel button under it (a button whose
    /// text is empty is left out); OKClicked tells whether OK closed it.
    /// </summary>
    public class CustomWindow : Window
    {
        public bool OKClicked { get; private set; }

        public CustomWindow(UIElement view, string okText, string cancelText, string title)
        {
            Title = title;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            if (!string.IsNullOrEmpty(okText))
            {
                Button ok = new Button { Content = okText, MinWidth = 75, Margin = new Thickness(5), IsDefault = true };
                ok.Click += (sender, e) => { OKClicked = true; Close(); };
                buttons.Children.Add(ok);
            }
            if (!string.IsNullOrEmpty(cancelText))
                buttons.Children.Add(new Button { Content = cancelText, MinWidth = 75, Margin = new Thickness(5), IsCancel = true });

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(view);
            Content = panel;
        }
    }
}
