using GarlaRex.Helpers;
using GarlaRex.Rules;
using ZendaVan.LandevelDesigner;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;

namespace TalvaTec.Transactions.InfinityJwlDesigns
{
    /// <summary>
    /// Builds the jewellery sales return screen (menu 9410): the sales invoice layout with the
    /// product grid on the FSITransProducts tab that the return screen reads, and the sale's
    /// rules mirrored (the party credited, the stock taken back in).
    /// </summary>
    public class JwlSRDesign
    {
        JwlSIDesign _siDesign;
        LandevelMenuItemData _fmData;
        public JwlSRDesign(object obj)
        {
            _siDesign = new JwlSIDesign(obj);
            if (obj is LandevelBaseTrans trans) _fmData = trans.FMData;
            else _fmData = new LandevelMenuItemData();
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            return _siDesign.GetColumns(configData, "SR", FTabs.FSITransProducts.ToString());
        }

        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return JwlSIDesign.PartyFunctionality(configData, _fmData, FTabs.FSITransProducts.ToString(), false);
        }
    }
}
