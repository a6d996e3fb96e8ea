/*
 * A WPF user control that swaps sub-views inside userReportGrid while a header panel and a back
 * button toggle visibility. Each open handler hides wpheader, shows btnBack and adds a newly built
 * control to userReportGrid. The Create Functions path first builds a button panel whose Create
 * and Report buttons hide that panel and add their own control. Back empties the grid and restores
 * the header.
 */
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for TransactionPropertiesUC.xaml
    /// </summary>
    public partial class TransactionPropertiesUC : UserControl
    {
        /// <summary>
        /// Reassigned on each GetCreateFunctionsWindow call and read by the Create and Report
        /// handlers, which are attached only after it is set.
        /// </summary>
        VerticalWrapPanel wp;

        public TransactionPropertiesUC()
        {
            InitializeComponent();

        }


        private void btnCreateFunctions_Click(object sender, RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;

            GetCreateFunctionsWindow();


        }

        private void GetCreateFunctionsWindow()
        {
            // The button panel sits in its own grid, so the later Clear in btnBack_Click removes
            // panel and wrapper together.
            CustomGrid ge = new CustomGrid();

            wp = new VerticalWrapPanel();
            wp.HorizontalAlignment = HorizontalAlignment.Center;

            CustomButton btnCreate = new CustomButton();
            btnCreate.Content = "Create";
            btnCreate.Click += btnCreate_Click;
            wp.Children.Add(btnCreate);
            wp.Margin = new Thickness(5, 10, 5, 5);
            btnCreate.Height = 50;
            btnCreate.Width = 150;

            CustomButton btnReport = new CustomButton();
            btnReport.Content = "Report";
            btnReport.Click += btnReport_Click;
            wp.Children.Add(btnReport);
            btnReport.Height = 50;
            btnReport.Width = 150;


            ge.Children.Add(wp);
            this.userReportGrid.Children.Add(ge);
        }

        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;
            // The panel is hidden, not removed, so its wrapper grid stays in userReportGrid next
            // to the added control.
            wp.Visibility = Visibility.Collapsed;

            FunctionReportUC functionReportUC = new FunctionReportUC();
            this.userReportGrid.Children.Add(functionReportUC);
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;
            wp.Visibility = Visibility.Collapsed;

            FunctionCreationUC functionCreationUC = new FunctionCreationUC();
            this.userReportGrid.Children.Add(functionCreationUC);
        }

        private void btnCreatedColumns_Click(object sender, RoutedEventArgs e)
        {


        }

        private void btnPostingColumns_Click(object sender, RoutedEventArgs e)
        {
            wpheader.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Visible;

            // Unlike the Create and Report paths, nothing already in userReportGrid is hidden
            // here.
            TransPostingColumnCreationUC transPostingColumnCreationUC = new TransPostingColumnCreationUC();

            this.userReportGrid.Children.Add(transPostingColumnCreationUC);
        }

        private void btnNonPostingColumns_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnPropertiesColumn_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Removes every child added by any handler; wp still points at the removed panel until
            // GetCreateFunctionsWindow runs again.
            userReportGrid.Children.Clear();
            wpheader.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Collapsed;
        }
    }
}
