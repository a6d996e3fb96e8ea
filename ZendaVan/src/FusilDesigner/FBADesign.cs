/*
 * Builds the layout for a bills adjustments screen: one header definition at H1 holding an
 * auto-adjust column, and one body definition at B1 whose columns are the caller's list followed
 * by two adjustment columns. When the constructor receives an IFContextMenu, the body also gets a
 * single "Delete" menu item bound to its address. GetFunctionality does not read its argument. It
 * returns one screen-level entry at B1 that links the BAAdjustments column to pending set-off
 * data, keyed by BAPendingId.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.FusilDesigner
{
    public struct FBADesign
    {
        /// <summary>
        /// Null when the constructor argument is not an IFContextMenu, and then GetBACols leaves
        /// the body without a context menu.
        /// </summary>
        IFContextMenu _iContextMenu;
        public FBADesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetBACols(List<TransColumnPropertiesData> bodyColsList)
        {
            FTransFeaturesData _configData = new FTransFeaturesData(0);
            _configData.DefaultVS = "SO";
            HFD ehfd = new HFD(0);
            ehfd.MaxHeaderHeight = 500;
            ehfd.HorizontalScrollBarVisibility = "Disabled";
            ehfd.VerticalScrollBarVisibility = "Auto";
            ehfd.GridLength = 100;
            ehfd.GBName = "Bills Adjustments";
            ehfd.address = FTabs.H1.ToString();
            ehfd.RowDefinitions = 0;
            ehfd.ColumnDefinitions = 0;
            // The auto-adjust column takes the current header column count as its position.
            _configData.HeaderColsList.Add(new BAAutoAdjust(_configData.HeaderColsList.Count(), ehfd.address).colData);
            _configData.HfdList.Add(ehfd);
            BFD esfd = new BFD(0);
            esfd.TabName = "Bills Adjustments";
            esfd.address = FTabs.B1.ToString();
            esfd.DontRequiredDefaultRow = 1;
            esfd.RequiredFooter = 1;
            esfd.Key = FColumnNames.BAAdjustments.ToString();
            esfd.Condition = FConditions.Eq.ToString();
            // Key, Condition and ConditionValue pair the BAAdjustments column with an equality
            // test against the string "0".
            esfd.ConditionValue = 0.ToString();
            if (_iContextMenu != null)
            {
                CustomMenuItem[] _menuItemsList = new CustomMenuItem[1];
                CustomMenuItem cmiPrint = new CustomMenuItem(_iContextMenu, "Delete");
                cmiPrint.address = esfd.address;
                _menuItemsList[0] = cmiPrint;
                esfd._menuItemsList = _menuItemsList;
            }
            // Caller columns are copied first, so they keep their order ahead of the two
            // adjustment columns; the caller's list itself is not modified.
            for (int i = 0; i < bodyColsList.Count; i++)
            {
                esfd.bodyColsList.Add(bodyColsList[i]);
            }

            // Each appended column takes the running count as its position: with three caller
            // columns, BAAdjust gets 3 and BAAdjustments gets 4.
            esfd.bodyColsList.Add(new BAAdjust(esfd.bodyColsList.Count(), esfd.address).colData);
            esfd.bodyColsList.Add(new BAAdjustments(esfd.bodyColsList.Count(), esfd.address).colData);

            _configData.BfdList.Add(esfd);

            return _configData;
        }
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData sfd = new ScreenLevelFunctionalityData(0);
            sfd.address = FTabs.B1.ToString();
            // The set-off entry uses BAAdjustments both as its key and as the column that receives
            // the pending set-off value.
            TransPendingsSettoffData _sd = new TransPendingsSettoffData(0);
            _sd.Key = FColumnNames.BAAdjustments.ToString();
            _sd.PendingSetoffValue = FColumnNames.BAAdjustments.ToString();
            _sd.PendingId = FColumnNames.BAPendingId.ToString();
            sfd._screenLevelPendingsSetoffList.Add(_sd);
            screenFunctionalityList.Add(sfd);
            return screenFunctionalityList;
        }
    }
}
