/*
 * Backs a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DorriRio {
	public partial class UpdateWindowUC : UserControl {
		public UpdateWindowUC() {
			InitializeComponent();
		}
	}
}
