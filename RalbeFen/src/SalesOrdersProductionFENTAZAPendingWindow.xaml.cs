using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The pending sales orders / work orders window of the production stock transfer: the rows are
    /// ticked and OK hands the ticked ones back in SelectedVouchersList, as ProductionFENTAZAPendingWindow does.
    /// </summary>
    public partial class SalesOrdersProductionFENTAZAPendingWindow : UserControl
    {
        public CustomWindow cwin;
        private ObservableCollection<ProductionFENTAZASalesOrderPendingWindow> pendingsVoucherDataSource;
        MSGHelper msh = new MSGHelper();

        public List<ProductionFENTAZASalesOrderPendingWindow> SelectedVouchersList { get; private set; }

        public SalesOrdersProductionFENTAZAPendingWindow(ObservableCollection<ProductionFENTAZASalesOrderPendingWindow> pendingDataSource, string pendingType)
        {
            InitializeComponent();
            pendingsVoucherDataSource = pendingDataSource;
            dgBody.ItemsSource = pendingDataSource;
            SelectedVouchersList = new List<ProductionFENTAZASalesOrderPendingWindow>();
            cwin = new CustomWindow(this, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 700;
            cwin.btnOk.Click += btnOk_Click;
            cwin.btnCancel.Click += (s, e) => cwin.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<ProductionFENTAZASalesOrderPendingWindow> selected = pendingsVoucherDataSource.Where(x => x.Select).ToList();
            if (selected.Count > 0)
            {
                SelectedVouchersList = selected;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select atleast one Voucher No.");
            }
        }
    }
}
