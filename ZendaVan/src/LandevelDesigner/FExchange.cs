/*
 * Declares an empty class with just a parameterless constructor and no state.
 */
namespace ZendaVan.LandevelDesigner
{
    public class FExchange
    {
        public FExchange()
        {
        }
    }
}
