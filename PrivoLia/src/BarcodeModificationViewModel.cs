using System.Collections.ObjectModel;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The barcode modification screens' header (the barcode looked for, the one being modified)
    /// and the barcodes found.
    /// </summary>
    public class BarcodeModificationViewModel
    {
        public BarcodeModificationWindowData _modifyBarcodeData = new BarcodeModificationWindowData();
        public ObservableCollection<BarcodeModificationWindowData> _modifyBarcodeDataSorce = new ObservableCollection<BarcodeModificationWindowData>();
    }
}
