using System.Windows.Controls;

namespace ControlFactory
{
    // The set-up program's controls: the WPF controls under the names its views use.

    /// <summary>A label whose Text is its content.</summary>
    public class CustomLabel : Label
    {
        public string Text
        {
            get { return Content as string; }
            set { Content = value; }
        }
    }

    public class CustomStackPanel : StackPanel { }

    public class CustomGrid : Grid { }

    public class CustomScrollViewer : ScrollViewer { }

    public class CustomGroupBox : GroupBox { }

    public class CustomComboBox : ComboBox { }

    public class CustomButton : Button { }

    /// <summary>A button of a screen's main actions (generate, register, close, ...).</summary>
    public class CustomMainButtons : Button { }

    public class CustomTextBox : TextBox { }

    /// <summary>A wrap panel that fills its columns from top to bottom.</summary>
    public class VerticalWrapPanel : WrapPanel
    {
        public VerticalWrapPanel()
        {
            Orientation = Orientation.Vertical;
        }
    }

    /// <summary>A text box that takes digits only.</summary>
    public class CustomIntegerTextbox : CustomTextBox
    {
        public CustomIntegerTextbox()
        {
            PreviewTextInput += (sender, e) => e.Handled = !int.TryParse(e.Text, out _);
        }
    }
}
