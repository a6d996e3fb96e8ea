using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The Employee Contribution of one payslip row (the pay slip screen's "Empl" button), shown as
    /// EarningsUC shows the row's earnings.
    /// </summary>
    public partial class EmpEarningsUC : UserControl
    {
        public CustomWindow cwin;

        public EmpEarningsUC(GeneratePaySlipBodyData data)
        {
            InitializeComponent();
            dgEmpEarning.ItemsSource = data.EmpPayStructureComponentsDataSource;
            dgEmpEarning.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            cwin = new CustomWindow(this, "OK", "Cancel", "Employee Contribution");
            cwin.Width = 600;
            cwin.Height = 400;
            cwin.ShowDialog();
        }
    }
}
