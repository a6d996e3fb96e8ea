/*
 * Declares three barcode policy structs with identical fields, a struct holding a menu item's
 * named query, and the TypeOfInterface enum. Although the three policy structs have the same
 * fields, they are distinct types and cannot be assigned to one another. TypeOfInterface holds
 * both UnHold at 3 and Unhold at 6 as separate members.
 */
namespace ZendaVan.FusilDesigner
{
    public struct SMBarcodePolicyData
    {
        public string BarcodeOption;
        public int RNo;
        public string Separator;
        public int OptionLength;
    }
    public struct CYRARELQueries
    {
        public int MenuItemId;
        public string QueryName, Query;
    }
    public enum TypeOfInterface { Edit,View,Reprint,UnHold, ButtonAction, CustomPendingsFilling,
        Unhold,
        TransactionEdit,
        RawBalFixing,
        POS,
        MasterTransaction,
        LoadEditTransaction,
        FTransEdit,
        EditTransaction,
        EditNormal,
        Delivery,
        Add
    }

    public struct JwlBarcodePolicyData
    {
        public string BarcodeOption;
        public int RNo;
        public string Separator;
        public int OptionLength;
    }
    public struct FBarcodePolicyData
    {
        public string BarcodeOption;
        public int RNo;
        public string Separator;
        public int OptionLength;
    }
}
