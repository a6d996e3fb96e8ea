/*
 * Gives the partial class InfinitySchemesUC a parameterless constructor that runs no statements.
 */
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;


namespace ZendaVan.InfinitySchemes
{
    public partial class InfinitySchemesUC
    {
        public InfinitySchemesUC()
        {

        }
    }
}
