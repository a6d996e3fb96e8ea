/*
 * Enum of names numbered from zero in order, from Save at 0 to FixedRate last.
 */
namespace ZendaVan.InfinitySchemes
{
    public enum SColNames
    {
        Save,Clear,Barcode,FromDate,ToDate,SchemePropertyType,SchemeType,Branches,Update,Edit,View,
        Product,SalesRate,Qty,SameProduct,FreeProduct,FreeBarcode,FreeQty,DiscRate,Disc,FromRate,ToRate,
        FixedRate
    }
}
