/*
 * Code-behind for a WPF user control whose only logic is the constructor, which builds the
 * control's XAML-defined content through InitializeComponent.
 */
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for SaveAsConfiguarationForSevaServices.xaml
    /// </summary>
    public partial class SaveAsConfiguarationForSevaServices : UserControl
    {
        public SaveAsConfiguarationForSevaServices()
        {
            InitializeComponent();
        }
    }
}
