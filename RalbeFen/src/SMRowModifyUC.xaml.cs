/*
 * Sets up an editor for one barcode-properties row. The constructor keeps the row and the view
 * model, binds the calculation panel to the row, and fills the month and year combo boxes from the
 * view model's lists.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using FenlaTra;
using ZendaVan;
using Microsoft.Office.Interop.Excel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalbeFen
{
    public partial class SMRowModifyUC : UserControl
    {
        public SMPurchaseVouchersBarcodePropertiesData _barcodePrpertiesData;
        public SMPurchaseVouchersViewModel _vieModel;

        public SMRowModifyUC(SMPurchaseVouchersBarcodePropertiesData _data, SMPurchaseVouchersViewModel viewModel)
        {
            // This must run before the named elements below are used, since they are created here.
            InitializeComponent();
            _barcodePrpertiesData = _data;
            _vieModel = viewModel;
            // Binds the calculation panel to the passed object itself, not a copy.
            wpCalculation.DataContext = _barcodePrpertiesData;
            comboMonth.ItemsSource = _vieModel.MonthsList;
            comboYear.ItemsSource = _vieModel.YearsList;
        }
    }

}
