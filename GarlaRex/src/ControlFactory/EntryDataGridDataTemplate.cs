/*
 * A DataTemplate subclass with an empty constructor, so it acts like a plain DataTemplate under
 * its own type.
 */
using System.Windows.Controls;
using System.Windows;
namespace GarlaRex.ControlFactory
{
    public class EntryDataGridDataTemplate : DataTemplate
    {
        public EntryDataGridDataTemplate()
        {
            
        }
    }
}
