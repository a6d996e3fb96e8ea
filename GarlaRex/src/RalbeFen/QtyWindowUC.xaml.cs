/*
 * Quantity entry control that binds a data object holding one decimal quantity, starting at zero,
 * to the quantity panel. The quantity box takes focus once the control loads.
 */
using System.Windows;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class QtyWindowUC
    {
        public QtyWindowData _headerData;

        public QtyWindowUC()
        {
            InitializeComponent();
            _headerData = new QtyWindowData();
            spQty.DataContext = _headerData;

            this.Loaded += new RoutedEventHandler(QtyWindowUC_Loaded);
        }

        void QtyWindowUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtQty.Focus();
        }

        public class QtyWindowData
        {
            private decimal qty = 0;

            public decimal Qty
            {
                get { return qty; }
                set { qty = value; }
            }
        }

    }
}
