using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The barcode modification screen's "Modify Barcode" window: shows the row's barcode as the
    /// existing one and takes the new barcode, both into the view model's header data.
    /// </summary>
    public partial class ModifyBarcodeUC : UserControl
    {
        public CustomWindow win;

        public ModifyBarcodeUC(BarcodeModificationViewModel viewModel, BarcodeModificationWindowData data)
        {
            InitializeComponent();
            viewModel._modifyBarcodeData.ExistingBarcode = data.Barcode;
            viewModel._modifyBarcodeData.NewBarcode = string.Empty;
            spModifyBarcode.DataContext = viewModel._modifyBarcodeData;
            win = new CustomWindow(this, "Ok", "Close", "Modify Barcode");
            win.Width = 400;
            win.Height = 200;
            win.ShowDialog();
        }
    }
}
