/*
 * Describes the layout of the SOC transaction screen by filling a caller-supplied
 * FTransFeaturesData object. The constructor keeps a context-menu handler that later owns the
 * grid's Delete menu item, so it is set before GetSystemDefinedColumns runs.
 * GetSystemDefinedColumns appends header columns in three groups and body columns in one product
 * tab, tags each column with its group's address string, and registers the groups afterwards.
 * Functionality inspects the same configData's group lists and returns a list of screen-level
 * functionality entries.
 */
#region Namespaces

#region SystemNamespaces
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

#region ininiative Namespaces
using TalleTor;
using TalleTor.DataModel;
using ZendaVan;
using ZendaVan.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelEnums;
#endregion
#endregion


namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Holds no state besides the context-menu handler; each call to GetSystemDefinedColumns
    /// appends to the lists it is given, so calling it twice on one configData adds every column
    /// and group a second time.
    /// </summary>
    public class SOCDesign
    {
        #region Design of the SOC Transaction 
        IFContextMenu _icontextMenu;
        /// <summary>
        /// The cast uses "as", so an argument that does not implement IFContextMenu leaves the
        /// field null rather than throwing, and that null is what the Delete menu item later
        /// receives.
        /// </summary>
        public SOCDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {

            // configData is first dereferenced here, so a null argument throws
            // NullReferenceException before any column is added.
            configData.DefaultVS = "SOC";

            // The address is the enum member's name as a string; every column built with this
            // address belongs to this group, so the two must match.
            HFD HFDSystem = new HFD()
            {
                MaxHeaderHeight = 25
            , address = FTabs.System.ToString()
            };

            // Each column receives the list's current Count as its index, so indices follow
            // insertion order across all three header groups: starting from an empty list, these
            // two system columns get 0 and 1, FDate gets 2 and FRemarks 19. Reordering or
            // inserting an Add shifts every later index.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count, HFDSystem.address).colData);

            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count, HFDSystem.address).colData);


            HFD HFD1 = new HFD()
            {
                MaxHeaderHeight = 300
               ,
                GridLength = 30
               ,
                GBName = "Header"
               ,
                RowDefinitions = 0
               ,
                ColumnDefinitions = 0
               ,
                address = FTabs.HeaderMain.ToString()
            };

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count, HFD1.address).colData);

            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count, HFD1.address).colData);

            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count, HFD1.address).colData);

            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count, HFD1.address).colData);

            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count, HFD1.address).colData);

            // Convert.ToInt32 turns MstTypeGroups.Customers into its underlying integer, which the
            // constructor takes along with the true flag.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count, HFD1.address, true, Convert.ToInt32(MstTypeGroups.Customers)).colData);


            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count, HFD1.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count, HFD1.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count, HFD1.address).colData);

            HFD HFD2 = new HFD()
            {
                MaxHeaderHeight = 300
               ,
                GridLength = 10
               ,
                RowDefinitions = 0
               ,
                ColumnDefinitions = 1
               ,
                GBName = "Summary"
               ,
                address = FTabs.HeaderSummary.ToString()
            };

            // Summary columns take HFD2's address but continue the shared header numbering rather
            // than restarting; from an empty list they get indices 20 to 23.
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count, HFD2.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count, HFD2.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count, HFD2.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count, HFD2.address).colData);

            // Groups are registered only after their columns are built; columns refer to their
            // group through the address string, not through the group object.
            configData.HfdList.Add(HFDSystem);
            configData.HfdList.Add(HFD1);
            configData.HfdList.Add(HFD2);

            BFD BFD1 = new BFD()
            {
                TabName = "Products"
                ,
                RequiredFooter = 1
                ,
                address = FTabs.Products.ToString()
                ,
                DontRequiredDefaultRow = 1
            };

            // The Delete item is built on the handler captured in the constructor and given the
            // products tab's address, so it applies to this grid; the menu array holds only this
            // one item.
            CustomMenuItem deleteMenu = new CustomMenuItem(_icontextMenu, "Delete");
            deleteMenu.address = BFD1.address;
            BFD1._menuItemsList = new CustomMenuItem[1] { deleteMenu };


            // Body indices come from this tab's own bodyColsList count, independent of the header
            // list; starting from an empty list FProduct is 0 and FNarration is 23.
            BFD1.bodyColsList.Add(new FProduct(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FPendingVNo(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FPendingVNoDate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FPendingRefBillNo(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FPendingRefBillDate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FPendingBalanceQty(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FQty(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new AccERPNLC(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FRate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FGross(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FMRP(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FMRPAmount(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FDiscRate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FDisc(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FGMD(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FAV(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FCGSTRate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FCGST(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FSGSTRate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FSGST(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FIGSTRate(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FIGST(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FNet(BFD1.bodyColsList.Count, BFD1.address).colData);
            BFD1.bodyColsList.Add(new FNarration(BFD1.bodyColsList.Count, BFD1.address).colData);

            // Only one body tab is registered, so BfdList grows by one entry per call.
            configData.BfdList.Add(BFD1);

            // The object passed in is returned after being modified, so the caller's reference and
            // the return value are the same instance.
            return configData;
        }
        /// <summary>
        /// Reads only the counts of configData's group lists and never modifies configData; the
        /// returned list is created anew on each call, so callers may change it freely.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var data = new List<ScreenLevelFunctionalityData>();

            if (configData.HfdList.Count() > 0)
            {

            }
            if (configData.BfdList.Count > 0)
            {
            }
            return data;
        }
        #endregion
    }
}
