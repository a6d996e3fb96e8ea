// Stand-in for DevExpress.Xpf.Core (the suite's shared WPF core), with the members that this
// program calls.
namespace DevExpress.Xpf.Core
{
    public enum EditorShowMode { Default, MouseDown }

    public enum DXMessageBoxResult { None, OK, Cancel, Yes = 6, No = 7 }

    /// <summary>The suite's message box: shown through the WPF message box.</summary>
    public static class DXMessageBox
    {
        public static DXMessageBoxResult Show(string messageBoxText)
        {
            return (DXMessageBoxResult)System.Windows.MessageBox.Show(messageBoxText);
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    /// <summary>Base of the suite's view services: a dependency object that a view attaches.</summary>
    public abstract class ServiceBase : System.Windows.DependencyObject
    {
    }
}
