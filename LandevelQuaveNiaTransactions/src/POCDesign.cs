/*
 * Fills a caller-supplied transaction configuration with the screen layout for a purchase-style
 * voucher whose default voucher series is "POC". It adds three header sections of fields and one
 * "Products" body grid with a Delete context-menu item. Each column is built from its position and
 * the address string of its section. GetSystemDefinedColumns changes the object it is given and
 * returns that same instance. Functionality reads the configuration's section lists and returns a
 * new list of screen-level functionality entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;

namespace Landevel.QuaveNia.Transactions
{
    public class POCDesign
    {
        /// <summary>
        /// Holds the constructor argument cast with `as`, so it is null when the object is not an
        /// IFContextMenu. That value is passed unchanged to the Delete menu item of the body grid.
        /// </summary>
        IFContextMenu _icontextMenu;
        public POCDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
       
        #region ConfigData
        /// <summary>
        /// Appends to configData's existing lists without clearing them, so a second call on the
        /// same object adds a duplicate copy of every header column, section and body grid.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "POC";
           
            #region header
            //======================================Header Part1===========================================//
            HFD hfd1 = new HFD(0);
            hfd1.MaxHeaderHeight = 25;
            hfd1.address = FTabs.header1.ToString();
            // Each column takes the current count of HeaderColsList as its position before it is
            // added, so numbering runs on across all three header sections. With an empty list,
            // the two Part1 columns get 0 and 1.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfd1.address).colData);
            //======================================Header Part2===========================================//
            HFD hfd2 = new HFD(0);
            hfd2.MaxHeaderHeight = 300;
            hfd2.GridLength = 40;
            hfd2.GBName = "Header";
            hfd2.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 0;
            hfd2.address = FTabs.header2.ToString();
            // Part2 continues the shared numbering: starting from an empty list, its eighteen
            // columns take positions 2 through 19.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(),hfd2.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfd2.address).colData);
            // The party field gets an extra true flag and the SundryCreditors group converted to
            // its integer value; the purchase account on the next line gets false instead.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), hfd2.address, true, Convert.ToInt32(MstTypeGroups.SundryCreditors)).colData);
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count(), hfd2.address, false).colData);//PurchaseAccount
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(),hfd2.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfd2.address).colData);
            //======================================Header Part3===========================================//
            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 300;
            hfd3.GridLength = 10;
            hfd3.RowDefinitions = 0;
            hfd3.ColumnDefinitions = 1;
            hfd3.GBName = "Collection";
            hfd3.address = FTabs.header3.ToString();
            // Numbering still continues here, so from an empty start the four totals columns take
            // positions 20 through 23.
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType((configData.HeaderColsList.Count()), hfd3.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), hfd3.address).colData);
            
            // Sections are registered only after their columns exist, so HfdList follows header1,
            // header2, header3 order. Columns are linked to a section by the shared address
            // string, not by position in this list.
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);
            #endregion
            #region Body
            BFD bfd = new BFD(0);
            bfd.TabName = "Products";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.products.ToString();
            // Set to 1, like RequiredFooter above, where the header sections use the HFD defaults.
            bfd.DontRequiredDefaultRow = 1;
           
            // The Delete item is given the products address so it is tied to this body grid and no
            // header section.
            CustomMenuItem cmiDelete = new CustomMenuItem(_icontextMenu, "Delete");
            cmiDelete.address = bfd.address;

            bfd._menuItemsList = new CustomMenuItem[] { cmiDelete };
            // Body columns are counted from bfd's own bodyColsList, so their positions are
            // separate from the header numbering. If that list starts empty, Product is 0 and
            // Narration is 20.
            bfd.bodyColsList.Add(new FProduct(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FPendingVNo(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FPendingQty(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FPendingBalanceQty(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FQty(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FRate(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FGross(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FMRP(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FMRPAmount(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FDiscRate(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FDisc(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FGMD(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FAV(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FCGSTRate(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FCGST(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FSGSTRate(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FSGST(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FIGSTRate(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FIGST(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FNet(bfd.bodyColsList.Count,bfd.address).colData);
            bfd.bodyColsList.Add(new FNarration(bfd.bodyColsList.Count, bfd.address).colData);
           
            // The body grid is added after all twenty-one of its columns, in the same way the
            // header sections are.
            configData.BfdList.Add(bfd);
            #endregion
            return configData;
        }
        #endregion

        #region ScreenFunctionalities
            /// <summary>
            /// A new list is created on each call, so callers never share the returned instance.
            /// Both section lists of configData are read, which means it should already be filled,
            /// for example by GetSystemDefinedColumns.
            /// </summary>
            internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
               
            }
            if (configData.BfdList.Count > 0)
            {
                
            }
            return list;
        }

            
    }
    #endregion

}
