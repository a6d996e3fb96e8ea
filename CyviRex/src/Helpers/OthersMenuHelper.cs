/*
 * Builds a small extra menu from an existing menu list and wires up its clicks. GetOtherMenuList
 * calls PrepareOtherMenuList, which returns at most one new item copying the data of the first
 * product-unique-code entry. It then attaches menu_Click, which opens a product window using a
 * code carried in the item's Tag.
 */
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace CyviRex.Helpers
{
    public class OthersMenuHelper
    {
        /// <summary>
        /// Handlers are attached only to items that PrepareOtherMenuList creates fresh on each
        /// call, so repeated calls never stack handlers on the same item.
        /// </summary>
        public List<LandevelMenuItem> GetOtherMenuList(List<LandevelMenuItem> landevelMenuList)
        {
            List<LandevelMenuItem> otherMenu = PrepareOtherMenuList(landevelMenuList);
            foreach (var item in otherMenu)
            {
                item.Click += menu_Click;
            }
            return otherMenu;
        }
        private void menu_Click(object sender, RoutedEventArgs e)
        {
            LandevelMenuItem _LandevelMenuItem = sender as LandevelMenuItem;
            if (_LandevelMenuItem != null)
            {
                // Only the product-unique-code entry reacts here; other ids, and senders that are
                // not a LandevelMenuItem, are ignored.
                if (_LandevelMenuItem._Data.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PRODUCT_UNIQUECODE))
                {
                    // PrepareOtherMenuList copies only _Data, so nothing happens until some caller
                    // puts the code into Tag.
                    if (_LandevelMenuItem.Tag != null)
                    {
                        long _UniqueCode = Convert.ToInt64(_LandevelMenuItem.Tag);
                        // Tag is overwritten with the window helper's result, so the numeric code
                        // no longer sits in Tag after the first click.
                        _LandevelMenuItem.Tag = new OtherWindowHelper().ProductUCWindow(_LandevelMenuItem._Data, _UniqueCode);
                    }
                }
            }
        }
        private List<LandevelMenuItem> PrepareOtherMenuList(List<LandevelMenuItem> landevelMenuList)
        {
            List<LandevelMenuItem> otherMenu = new List<LandevelMenuItem>();
            // Ids are compared as int against the enum value. If several entries match, only the
            // first one's _Data is used, so the result holds zero or one item.
            List<LandevelMenuItem> productUniqueCodeMenu = landevelMenuList.Where(x => x._Data.MenuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PRODUCT_UNIQUECODE))).ToList();
            if (productUniqueCodeMenu != null && productUniqueCodeMenu.Count > 0)
            {
                LandevelMenuItem landevelProductUniqueCodeMenuItem = new LandevelMenuItem();
                landevelProductUniqueCodeMenuItem._Data = productUniqueCodeMenu[0]._Data;
                otherMenu.Add(landevelProductUniqueCodeMenuItem);
            }
            return otherMenu;
        }
    }
}
