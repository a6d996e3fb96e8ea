/*
 * Works as a menu for report tools: each header button collapses the header, shows the back button
 * and adds a new child view to userReportGrid, while the back button clears the grid and restores
 * the header. The only shared state is the control passed to the second constructor, which is
 * handed on just to UserReportCreationUC.
 */
using System.Windows;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Interaction logic for NewReportGenerationUC.xaml
    /// </summary>
    public partial class NewReportGenerationUC
    {
        public NewReportGenerationUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, so UserReportCreationUC then
        /// receives null.
        /// </summary>
        System.Windows.Controls.UserControl _createprocedureuc;

        public NewReportGenerationUC(System.Windows.Controls.UserControl createprocedureuc)
        {
            this.InitializeComponent();
            _createprocedureuc = createprocedureuc;
        }

        private void btnCreate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collapsing the header hides the menu buttons, so only one child view is added before
            // the back button clears the grid.
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;
            UserReportCreationUC userreportcreationuc = new UserReportCreationUC(_createprocedureuc);
            userReportGrid.Children.Add(userreportcreationuc);
        }

        private void btnCreatedReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;
            UserReportCreationReportUC userreportcreationuc = new UserReportCreationReportUC();
            userReportGrid.Children.Add(userreportcreationuc);
        }

        private void btnBack_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clear removes whichever view was added, so the next menu choice starts from an empty
            // grid.
            userReportGrid.Children.Clear();
            wpheader.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Collapsed;
        }

        private void btnCreateCumulativeColumn_Click(object sender, RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;
            CumulativeColumnCreationUC cumulativecolumncreationuc = new CumulativeColumnCreationUC();
            userReportGrid.Children.Add(cumulativecolumncreationuc);
        }

        private void btnGenerateMobileReport_Click(object sender, RoutedEventArgs e)
        {

        }

    }
}
