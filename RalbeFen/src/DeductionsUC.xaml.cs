using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The Deductions of one payslip row (the pay slip screen's "D" button), shown as EarningsUC
    /// shows the row's earnings.
    /// </summary>
    public partial class DeductionsUC : UserControl
    {
        public CustomWindow cwin;

        public DeductionsUC(GeneratePaySlipBodyData data)
        {
            InitializeComponent();
            dgDeductionPayComponents.ItemsSource = data.GeneratePaySilpDeductionsDataSource;
            dgDeductionPayComponents.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            cwin = new CustomWindow(this, "OK", "Cancel", "Deductions");
            cwin.Width = 600;
            cwin.Height = 400;
            cwin.ShowDialog();
        }
    }
}
