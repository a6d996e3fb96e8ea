using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree view of the master screens.
    /// </summary>
    public class CustomTreeView : TreeView
    {
    }
}
