/*
 * A WPF Window subclass whose constructor adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValdaVio
{
    public class DataGridColumnCaptionChangeWindow:Window
    {
        public DataGridColumnCaptionChangeWindow()
        {
        }
    }
}
