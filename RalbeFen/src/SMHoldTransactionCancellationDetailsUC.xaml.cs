using PrivoLia;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The product lines of a cancelled held transaction, opened from the held transaction
    /// cancellation report.
    /// </summary>
    public partial class SMHoldTransactionCancellationDetailsUC : UserControl
    {
        public SMHoldTransactionCancellationDetailsUC(List<SMSalesReportData> detailsList)
        {
            InitializeComponent();
            dgDetails.ItemsSource = detailsList;
        }
    }
}
