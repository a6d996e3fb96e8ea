using System.Windows.Controls;

namespace GarlaRex.UserReports
{
	/// <summary>
	/// Interaction logic for DynamicUserReportUC.xaml
	/// </summary>
	public partial class DynamicUserReportUC : UserControl
	{
		/// <summary>
		/// The constructor never calls InitializeComponent, so the XAML content is not loaded.
		/// </summary>
		public DynamicUserReportUC()
		{
		}
	}
}
