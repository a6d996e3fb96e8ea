using System.Windows.Controls;

namespace GarlaRex.UserReports
{
	/// <summary>
	/// Interaction logic for DynamicUserReportUC.xaml
	/// </summary>
	public partial class DynamicUserReportUC : UserControl
	{
		/// <summary>
		/// The constructor calls InitializeComponent, so the XAML content is loaded.
		/// </summary>
		public DynamicUserReportUC()
		{
			InitializeComponent();
		}
	}
}
