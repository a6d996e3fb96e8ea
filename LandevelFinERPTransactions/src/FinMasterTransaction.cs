/*
 * Declares FinMasterTransaction as an internal class with no members, fields or methods, so it
 * adds no behavior.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Windows;

namespace Landevel.FinERP.Transactions
{
    class FinMasterTransaction
    {
    }
}
