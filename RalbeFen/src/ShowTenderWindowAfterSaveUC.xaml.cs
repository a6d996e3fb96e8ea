using System.Windows.Controls;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Shown after a saved bill is printed: the bill value and what the customer paid in cash and
    /// by card, read from the bill's summary.
    /// </summary>
    public partial class ShowTenderWindowAfterSaveUC : UserControl
    {
        public CustomWindow cwin;

        public ShowTenderWindowAfterSaveUC(object summaryData)
        {
            InitializeComponent();
            DataContext = summaryData;
            cwin = new CustomWindow(this, "OK", string.Empty, "Tender");
            cwin.Width = 300;
            cwin.Height = 220;
        }
    }
}
