/*
 * Holds the design settings for the screen whose DefaultVS is "SO". The constructor keeps the
 * passed object's context menu interface, and GetsystemDefinedColumns sets DefaultVS on the
 * configuration it receives and returns it.
 */
using System;
using System.Collections.Generic;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using ZendaVan.FusilDesigner;

namespace PelsaRex.Transactions
{
    public struct SODesign
    {
        /// <summary>
        /// Null when the object given to the constructor does not implement IFContextMenu, and also
        /// null in default(SODesign), because a default struct never runs that constructor.
        /// </summary>
        IFContextMenu _icontextMenu;
        public SODesign(Object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        public FTransFeaturesData GetsystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "SO";
            HFD hdTabFirst = new HFD(0);
            hdTabFirst.MaxHeaderHeight = 25;
            hdTabFirst.address = FTabs.TabB.ToString();
            return configData;
        }

        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> lstSPData = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
            }
            return lstSPData;
        }
    }
}
