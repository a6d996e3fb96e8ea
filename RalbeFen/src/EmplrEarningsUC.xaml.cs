using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The Employer Contribution of one payslip row (the pay slip screen's "Emplr" button), shown
    /// as EarningsUC shows the row's earnings.
    /// </summary>
    public partial class EmplrEarningsUC : UserControl
    {
        public CustomWindow cwin;

        public EmplrEarningsUC(GeneratePaySlipBodyData data)
        {
            InitializeComponent();
            dgEmplrEarning.ItemsSource = data.EmplrPayStructureComponentsDataSource;
            dgEmplrEarning.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            cwin = new CustomWindow(this, "OK", "Cancel", "Employer Contribution");
            cwin.Width = 600;
            cwin.Height = 400;
            cwin.ShowDialog();
        }
    }
}
