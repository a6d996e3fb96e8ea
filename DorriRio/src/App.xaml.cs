#region Using Directives

using System.Windows;

#endregion

namespace DorriRio {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {
	}
}
