using TalleTor.LandevelEnums;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// The DALDEFEN screens' other tabs under their own names; each is the FOtherTabs id that the
    /// sub-window is configured and opened under.
    /// </summary>
    public enum Tabs
    {
        Payments = FOtherTabs.Payments,
        ChargesandDeductions = FOtherTabs.ChargesDeductions,
        Buyback = FOtherTabs.BuyBack,
        CustomerInformation = FOtherTabs.CustomerCreation,
        Search = FOtherTabs.CustomerSearch,
        Exchange = FOtherTabs.DALDEFENExchange,
        BrandAmount = FOtherTabs.BA
    }
}
