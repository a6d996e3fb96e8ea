// Stand-in for DevExpress.Xpf.Core (the suite's shared WPF core), with the members that this
// program calls.
namespace DevExpress.Xpf.Core
{
    public enum EditorShowMode { Default, MouseDown }

    /// <summary>The answer of the suite's message box (a name the code aliases; no caller reads a value).</summary>
    public enum DXMessageBoxResult { }
}

namespace DevExpress.Mvvm.UI
{
    /// <summary>Base of the suite's view services: a dependency object that a view attaches.</summary>
    public abstract class ServiceBase : System.Windows.DependencyObject
    {
    }
}
