/*
 * Builds the stones sub-window's layout: one body tab titled "Add Products" with a footer and six
 * stone columns. It also builds a functionality list that holds one body entry when any body tab
 * exists.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalvaTec.Transactions;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TalvaTec.Transactions
{
    public struct JwlStonesDetailsDesign
    {
        /// <summary>
        /// Null when the object passed in does not implement IFContextMenu, and also when the
        /// struct's default constructor is used.
        /// </summary>
        IFContextMenu _iContextMenu;
        public JwlStonesDetailsDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns(bool isReadOnlybody)
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);
            BFD bfd = new BFD(0);

            bfd.TabName = "Add Products";
            bfd.address = FTabs.TransBodyTab.ToString();
            bfd.RequiredFooter = 1;
            int i = 0;
            #region BodyColumns

            // A read-only body gets no default row and no context menu. An editable body gets a
            // single "Delete" menu item bound to the body address.
            if (isReadOnlybody)
            {
                bfd.DontRequiredDefaultRow = 1;
                bfd.dgBody.IsReadOnly = true;
            }
            else
            {
                CustomMenuItem item = new CustomMenuItem(_iContextMenu, "Delete");
                item.address = bfd.address;
                bfd._menuItemsList = new CustomMenuItem[] { item };
            }
            // i++ numbers the columns 0 to 5 in the order they are added.
            bfd.bodyColsList.Add(new JwlStones(i++, bfd.address, false).colData);
            bfd.bodyColsList.Add(new JwlWinStonesQty(i++, bfd.address, false).colData);
            bfd.bodyColsList.Add(new JwlWinCarat(i++, bfd.address, false).colData);
            bfd.bodyColsList.Add(new JwlWinStonesWeight(i++, bfd.address, false).colData);
            bfd.bodyColsList.Add(new JwlStonesAmount(i++, bfd.address, false).colData);
            bfd.bodyColsList.Add(new JwlWinStonesCharges(i++, bfd.address, false).colData);
            configData.BfdList.Add(bfd);
            #endregion
            return configData;
        }

        public List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            #region Header
            if (configData.HfdList.Count() > 0)
            {
            }

            #endregion
            #region Body
            // The header block adds nothing, so for the layout built above the list has exactly
            // one entry, addressed to the body tab.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData Bfdata = new ScreenLevelFunctionalityData((object)0);
                Bfdata.address = FTabs.TransBodyTab.ToString();
                _screenFunctionalityList.Add(Bfdata);
            }
            #endregion
            return _screenFunctionalityList;
        }
    }
}
