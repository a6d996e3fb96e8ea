/*
 * Declares an empty internal class whose only member is a parameterless constructor.
 */
namespace ZendaVan.LandevelDesigner.LandevelOtherTabs
{
    internal class DALDEFENTotalBillDisc
    {
        public DALDEFENTotalBillDisc() { }
    }
}
