/*
 * Declares three name enums and an import interface whose three methods each return an int.
 * AddlDiscRate is 1 in FDMSColumnNames but 7 in FDMSTableColumns, so these enums match only by
 * name.
 */
using GarlaRex;

namespace ZendaVan.BriroRen.Views
{
    public enum FDMSTables
    {
        Header, Products, Summary, StockLedger, StockValuation
    }
    public enum FDMSColumnNames
    {
        DiscStructure, AddlDiscRate, AddlDisc, AddProduct, AdlFill, DiscPersFill, AddlDrFill, MenuItemId, Currency
    }
    public enum FDMSTableColumns
    {
        Gross, GrossMinusDisc, AssVal, Net, Narration1, ContraAccountId, SHEdCessAccountId,AddlDiscRate,AddlDisc, MenuItemId, CurrencyId
    }
    public interface IFusilImport
    {
        int ImportColumns();
        int GSF();
        int BrowseAndImport(ControlFactory.CustomWindow win);
    }
}
