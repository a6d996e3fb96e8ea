namespace PelsaRex.Transactions
{
    /// <summary>
    /// Names and sizes that the exchange and barcode windows of the DALDEFEN screens are built
    /// with, each worth what its name says.
    /// </summary>
    public static class FilDim
    {
        public const int FConDimZero = 0;
        public const int FIndexOne = 1;
        public const int FRHHeight5 = 5;
        public const int FRHHeight45 = 45;
        public const int FSRHStarHeight50 = 50;
        public const int FCMinDGHeight150 = 150;
        public const int FWWHeight300 = 300;
        public const int FWWWidth1000 = 1000;
    }

    /// <summary>The start of a column's address: header ("H1") or body ("B1") columns.</summary>
    public static class FConDesigner
    {
        public const string FConStrH = "H";
        public const string FConStrB = "B";
    }

    /// <summary>Header addresses by name.</summary>
    public enum FTransHeaders
    {
        H1,
    }

    /// <summary>The exchange window's default voucher series.</summary>
    public enum EStateViewModes
    {
        SO,
    }

    /// <summary>Scroll bar settings of a header group, by the names the header takes.</summary>
    public enum EScrollViewerVisibility
    {
        Disabled,
        Auto,
    }

    /// <summary>
    /// A row's CBProductType in the exchange window: a product or a composite product; 0 is none.
    /// The code gives no number, so they are numbered in order from 1.
    /// </summary>
    public enum FCBTypes
    {
        Product = 1,
        CompositeProducts,
    }

    /// <summary>How the barcode window is shown.</summary>
    public enum TransWindowOptions
    {
        PopUpWindow = 1,
    }

    /// <summary>A row's BarcodeType: 1 the serial number barcode product (PrivoLia's BarcodeTypeId).</summary>
    public enum Barcodes
    {
        SERIALNO = 1,
    }
}
