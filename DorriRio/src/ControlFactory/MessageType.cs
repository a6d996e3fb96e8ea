using System.Windows;
using System.Windows.Controls;

namespace ControlFactory
{
    /// <summary>
    /// MessageType parameter is used to denote a Message,Error,Warning message box.
    /// </summary>
    public enum MessageType
    {
        Message,
        Error,
        Warning
    }
}
