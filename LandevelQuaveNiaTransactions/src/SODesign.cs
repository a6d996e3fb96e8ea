/*
 * Builds the screen layout for a sales order transaction and the pending-order settings for its
 * product grid. GetSystemDefinedColumns fills the caller's FTransFeaturesData with header columns,
 * four header groups and one body group, and returns the same object. Each column and group is
 * linked to its section by an address string taken from an FTabs value. Functionality later finds
 * the body group in that configuration by its BodyCols address, so it returns an empty list unless
 * such a group is already present, as GetSystemDefinedColumns adds one. The context menu object
 * passed to the constructor drives the body grid's Delete menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using ZendaVan.FusilDesigner;
using GarlaRex.Rules;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public class SODesign
    {
        /// <summary>
        /// Menu handler for the body grid's Delete item; it stays null when the constructor
        /// argument is not an IFContextMenu.
        /// </summary>
        IFContextMenu _icontextMenu;
        public SODesign(object obj)
        {
            // The as-cast gives null instead of throwing for any other type, and that null is then
            // handed to the CustomMenuItem built in GetSystemDefinedColumns.
            _icontextMenu = obj as IFContextMenu;
        }
        #region Design
        /// <summary>
        /// Adds to and returns the caller's configData without clearing it first, so calling this
        /// twice on the same object appends every column and group a second time.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {

            configData.DefaultVS = "SO";

            // currentTab is reused for each section; its enum name becomes the address string that
            // ties each column to its matching HFD or BFD group.
            FTabs currentTab = FTabs.TransCols;
            HFD d = new HFD();
            d.MaxHeaderHeight = 25;
            d.address = currentTab.ToString();
            // Each column takes the current HeaderColsList.Count as its index just before being
            // added, so indexes run on across all header sections in insertion order. For example,
            // if the list starts empty, the three TransCols columns get 0, 1 and 2, and FDate gets
            // 3. Reordering these lines changes those indexes.
            configData.HeaderColsList.Add(new QuaveNiaPay(configData.HeaderColsList.Count, d.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count, d.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count, d.address).colData);

            currentTab = FTabs.HeaderCols;
            HFD hg1 = new HFD();
            // Main header section: a tall header area with no extra row or column definitions,
            // shown under the "Header" group name.
            hg1.MaxHeaderHeight = 300; hg1.GridLength = 30; hg1.GBName = "Header"; hg1.RowDefinitions = 0; hg1.ColumnDefinitions = 0;
            hg1.address = currentTab.ToString();
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count, hg1.address, true, Convert.ToInt32(MstTypeGroups.Debtors)).colData);
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count, hg1.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count, hg1.address).colData);
            
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count, hg1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaGetProducts(configData.HeaderColsList.Count, hg1.address).colData);

            currentTab = FTabs.HeaderCols1;
            HFD hg2 = new HFD();
            // Summary section uses a GridLength of 10 and one column definition, where the main
            // header section uses 30 and none.
            hg2.MaxHeaderHeight = 300; hg2.GridLength = 10; hg2.RowDefinitions = 0; hg2.ColumnDefinitions = 1; hg2.GBName = "Summary";
            hg2.address = currentTab.ToString();
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count, hg2.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count, hg2.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count, hg2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaPayments(configData.HeaderColsList.Count, hg2.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count, hg2.address).colData);

            currentTab = FTabs.HeaderCols2;
            HFD hg3 = new HFD();
            hg3.MaxHeaderHeight = 300; hg3.GridLength = 30; hg3.GBName = "Products"; hg3.address = currentTab.ToString();
            // Of the four header sections, only the Products section sets RequiredValidation, and
            // it turns it off.
            hg3.RequiredValidation = false; hg3.RowDefinitions = 1; hg3.ColumnDefinitions = 0;
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count, hg3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count, hg3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count, hg3.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count, hg3.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count, hg3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count, hg3.address).colData);

            // Groups are registered only after their columns have been added. The columns refer to
            // them only by address, so HfdList ends in the order TransCols, HeaderCols,
            // HeaderCols1, HeaderCols2.
            configData.HfdList.Add(d);
            configData.HfdList.Add(hg1);
            configData.HfdList.Add(hg2);
            configData.HfdList.Add(hg3);

            currentTab = FTabs.BodyCols;
            BFD b1 = new BFD();
            b1.TabName = "Products";
            b1.RequiredFooter = 1;
            b1.address = currentTab.ToString();
            b1.DontRequiredDefaultRow = 1;
            // A single Delete context menu item, scoped to the body grid by sharing its address
            // and backed by the handler kept from the constructor.
            GarlaRex.ControlFactory.CustomMenuItem menuCos = new GarlaRex.ControlFactory.CustomMenuItem(_icontextMenu, "Delete");
            menuCos.address = b1.address;
            b1._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[1] { menuCos };
            // Body columns are numbered from b1.bodyColsList.Count, independently of the header
            // list's numbering, so their indexes follow this order of Add calls.
            b1.bodyColsList.Add(new FProduct(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FPendingVNo(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FPendingVNoDate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new QuaveNiaInvQty(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FQty(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new AccERPNLC(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FRate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FGross(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FMRP(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FMRPAmount(b1.bodyColsList.Count, b1.address).colData);
            
            b1.bodyColsList.Add(new FDiscRate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FDisc(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FGMD(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FAV(b1.bodyColsList.Count, b1.address).colData);
            
            // The central and state tax pair and the integrated tax pair each follow a
            // rate-then-amount layout, ahead of the net column.
            b1.bodyColsList.Add(new FCGSTRate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FCGST(b1.bodyColsList.Count, b1.address).colData);
            
            b1.bodyColsList.Add(new FSGSTRate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FSGST(b1.bodyColsList.Count, b1.address).colData);

            b1.bodyColsList.Add(new FIGSTRate(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FIGST(b1.bodyColsList.Count, b1.address).colData);

            b1.bodyColsList.Add(new FNet(b1.bodyColsList.Count, b1.address).colData);
            b1.bodyColsList.Add(new FNarration(b1.bodyColsList.Count, b1.address).colData);
            
            // The body group is the only BFD added here, and Functionality looks for it by this
            // BodyCols address.
            configData.BfdList.Add(b1);

            return configData;
        }

        /// <summary>
        /// Describes how the body grid picks up pending orders. It returns a list with at most one
        /// entry, and the list is empty when configData has no group at the BodyCols address.
        /// </summary>
        internal List<GarlaRex.Helpers.ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<GarlaRex.Helpers.ScreenLevelFunctionalityData> js = new List<GarlaRex.Helpers.ScreenLevelFunctionalityData>();
            // If more than one group shares this address, only the first match (tab[0]) is used
            // below.
            var tab = configData.BfdList.Where(x => x.address.Equals(FTabs.BodyCols.ToString())).ToArray();
            if (tab != null && tab.Count() > 0)
            {
                GarlaRex.Helpers.ScreenLevelFunctionalityData mainHelper = new GarlaRex.Helpers.ScreenLevelFunctionalityData();
                TransPendingsData pend = new TransPendingsData();
                
                // Pending records are matched on the Branch, Party and Product column names, with
                // Qty as the value column; PendingType is stored as the int value of Orders.
                pend.PendingBranch = QuaveNiaColNames.Branch.ToString();
                pend.PendingBase = QuaveNiaColNames.Party.ToString();
                pend.PendingItem = QuaveNiaColNames.Product.ToString();
                pend.PendingValue = QuaveNiaColNames.Qty.ToString();
                pend.PendingType = Convert.ToInt32(PendingType.Orders);

                // The entry takes the body group's address so the settings apply to that grid.
                mainHelper.address = tab[0].address;
                mainHelper._screenLevelPendingsList.Add(pend);

                js.Add(mainHelper);
            }
            return js;
        }
        
        #endregion
    }
}
