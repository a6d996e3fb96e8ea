using System.Windows;
using System.Windows.Controls;

namespace ControlFactory
{
    /// <summary>
    /// A modal message with an OK button, or with two buttons (such as "Yes" and "No") when a
    /// cancel text is given; OKClicked tells whether the first was pressed.
    /// </summary>
    public class CustomMessageBox : Window
    {
        public bool OKClicked { get; private set; }

        public CustomMessageBox(MessageType messageType, string message, string okText = "Ok", string cancelText = null)
        {
            Title = messageType.ToString();
            SizeToContent = SizeToContent.WidthAndHeight;
            MaxWidth = 500;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = okText, MinWidth = 75, Margin = new Thickness(5), IsDefault = true };
            ok.Click += (sender, e) => { OKClicked = true; Close(); };
            buttons.Children.Add(ok);
            if (!string.IsNullOrEmpty(cancelText))
            {
                Button cancel = new Button { Content = cancelText, MinWidth = 75, Margin = new Thickness(5), IsCancel = true };
                buttons.Children.Add(cancel);
            }

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(5) });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
