/*
 * Declares a class that holds a screen functionality list field and an empty parameterless
 * constructor; unlike the other screens here, it has no transaction base class.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaProformaPurchasesUC 
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaProformaPurchasesUC()
        {
        }
    }
}
