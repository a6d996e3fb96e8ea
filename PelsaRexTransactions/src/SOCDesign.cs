/*
 * Holds the layout settings for the screen whose DefaultVS is "SOC". The constructor keeps the
 * passed object's IFContextMenu interface, which is null if it has none, and
 * GetsystemDefinedColumns sets DefaultVS on the passed configuration and returns it.
 */
using System;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using ZendaVan.FusilDesigner;
using TalleTor.Constants;

namespace PelsaRex.Transactions
{
    public struct SOCDesign
    {
        IFContextMenu _icontextMenu;
        public SOCDesign(Object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        public FTransFeaturesData GetsystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "SOC";
            HFD hdTabFirst = new HFD(0);
            hdTabFirst.MaxHeaderHeight = 25;
            hdTabFirst.address = FTabs.TabB.ToString();
            return configData;
        }
    }
}
