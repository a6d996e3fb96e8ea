using System.Windows.Controls;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's MRP amend window: the line's MRP, to be changed. The window is
    /// shown in the constructor; the caller reads _cwin.OKClicked and data.MRP after it.
    /// </summary>
    public partial class MRPUpdationWindow : UserControl
    {
        /// <summary>The MRP typed in the window.</summary>
        public class MRPData
        {
            public decimal MRP { get; set; }
        }

        public CustomWindow _cwin;
        public MRPData data = new MRPData();

        public MRPUpdationWindow(decimal oldMRP)
        {
            InitializeComponent();
            data.MRP = oldMRP;
            DataContext = data;
            _cwin = new CustomWindow(this, "Ok", "Cancel", "MRP Updation");
            txtMRP.Focus();
            _cwin.ShowDialog();
        }
    }
}
