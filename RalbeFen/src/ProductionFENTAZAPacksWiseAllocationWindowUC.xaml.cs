using GarlaRex.ControlFactory;
using PrivoLia;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The packs of a production sales line allocated to its pending orders: one row per order
    /// allocation the line holds; _footerData.AllocatedQty is their total, which the caller checks
    /// against the line's packs after OK (wired to win.btnOk by the caller).
    /// </summary>
    public partial class ProductionFENTAZAPacksWiseAllocationWindowUC : UserControl
    {
        public List<ProductionFENTAZAPacksWiseAllocationData> _bodyDataSource = new List<ProductionFENTAZAPacksWiseAllocationData>();
        public ProductionFENTAZAPacksWiseAllocationData _footerData = new ProductionFENTAZAPacksWiseAllocationData();
        public CustomWindow win;

        /// <summary>
        /// The first argument is null at every caller.
        /// </summary>
        public ProductionFENTAZAPacksWiseAllocationWindowUC(object owner, ProductionFENTAZASalesBodyData bodyRow)
        {
            InitializeComponent();
            if (bodyRow != null)
                _bodyDataSource.AddRange(bodyRow.PacksWiseAllocationDataSource);
            UpdateFooterData();
            dgBody.ItemsSource = _bodyDataSource;
            dgFooter.ItemsSource = new List<ProductionFENTAZAPacksWiseAllocationData> { _footerData };
            win = new CustomWindow(this, "Ok", "Close", "Packs Wise Allocation");
        }

        void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.AllocatedQty = _bodyDataSource.Sum(x => x.AllocatedQty);
        }

        private void dgBody_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            Dispatcher.BeginInvoke(new System.Action(() => { UpdateFooterData(); dgFooter.Items.Refresh(); }));
        }
    }
}
