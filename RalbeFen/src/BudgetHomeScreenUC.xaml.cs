using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The budget module's home screen, opened as a tools window at login (vehicle type 11) and
    /// from the expenditure report's home button.
    /// </summary>
    public partial class BudgetHomeScreenUC : UserControl
    {
        public BudgetHomeScreenUC()
        {
            InitializeComponent();
        }
    }
}
