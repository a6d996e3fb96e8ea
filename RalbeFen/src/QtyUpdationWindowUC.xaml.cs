using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The quantity pop-up of the purchase screens' scan: it opens modally with the proposed
    /// quantity; the caller reads data.Qty when _cwin.OKClicked.
    /// </summary>
    public partial class QtyUpdationWindowUC : UserControl
    {
        public QtyWindowUC.QtyWindowData data;
        public CustomWindow _cwin;

        public QtyUpdationWindowUC(decimal qty)
        {
            InitializeComponent();
            data = new QtyWindowUC.QtyWindowData();
            data.Qty = qty;
            spQty.DataContext = data;
            this.Loaded += (s, e) => { txtQty.Focus(); txtQty.SelectAll(); };
            _cwin = new CustomWindow(this, "OK", "Cancel", "Qty");
            _cwin.Width = 300;
            _cwin.Height = 150;
            _cwin.ShowDialog();
        }
    }
}
