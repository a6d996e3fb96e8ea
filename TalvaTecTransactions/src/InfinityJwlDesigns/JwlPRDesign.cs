using GarlaRex.Helpers;
using GarlaRex.Rules;
using ZendaVan.LandevelDesigner;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;

namespace TalvaTec.Transactions.InfinityJwlDesigns
{
    /// <summary>
    /// Builds the jewellery purchase return screen (menu 9413): the purchase voucher layout under
    /// its own voucher series, and the purchase's rules mirrored (the supplier debited, the stock
    /// going out).
    /// </summary>
    public class JwlPRDesign
    {
        JwlPVDesign _pvDesign;
        LandevelMenuItemData _fmData;
        public JwlPRDesign(object obj)
        {
            _pvDesign = new JwlPVDesign(obj);
            if (obj is LandevelBaseTrans trans) _fmData = trans.FMData;
            else _fmData = new LandevelMenuItemData();
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData = _pvDesign.GetSystemDefinedColumns(configData);
            configData.DefaultVS = "PR";
            return configData;
        }

        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return JwlSIDesign.PartyFunctionality(configData, _fmData, FTabs.Products.ToString(), true);
        }
    }
}
