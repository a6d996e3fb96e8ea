/*
 * Subclasses DataTemplate with an empty constructor, so it behaves as a plain DataTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaRex.ControlFactory
{
    public class CustomDataTemplate : DataTemplate
    {
        public CustomDataTemplate()
        {

        }
    }
}
