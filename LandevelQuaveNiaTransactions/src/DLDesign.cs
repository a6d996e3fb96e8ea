/*
 * Defines the screen layout and stock and pending behaviour for a transaction screen whose default
 * VS is "DL". GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData with four header
 * groups (HFD) and one body grid (BFD). Each column is built with an index equal to the current
 * count of its list and carries its group's address string. Functionality then reads the BfdList
 * that was filled earlier to attach pending-tracking and stock-ledger settings to the body grid.
 * It returns an empty list unless a body entry already exists, so the two methods must be called
 * in that order. The context menu given to the constructor is kept for the body grid's Delete
 * item.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;

using TalleTor.DataModel;
using TalleTor.LandevelEnums;

using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public class DLDesign
    {
        #region Private Variables
        /// <summary>
        /// Set only in the constructor and read only when the body grid's Delete menu item is
        /// built.
        /// </summary>
        private IFContextMenu _icontextMenu;
        #endregion
        #region Constructor
        public DLDesign(Object obj)
        {
            // The as cast yields null instead of throwing when obj is not an IFContextMenu, so
            // this field may be null.
            _icontextMenu = obj as IFContextMenu;
        }
        #endregion
        #region GetSystemDefinedColumns
        /// <summary>
        /// Mutates the passed object in place and returns that same instance. Every header column
        /// takes its index from HeaderColsList.Count() before it is added, so indices run across
        /// all header groups in one shared sequence. With an empty list, QuaveNiaInclusive gets 0,
        /// QuaveNiaDoNotAppendQty 1 and FDate 2. If the list already holds entries, numbering
        /// continues from there. Reordering any Add call shifts the index of every column after it.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            #region Default VS
            {
                configData.DefaultVS = "DL";
            }
            #endregion
            #region Header
            {
                // First group, addressed by the FTabs.QuaveNia name, with a height limit of 25
                // instead of the 300 used by the other groups.
                HFD hfd = new HFD(0) { MaxHeaderHeight = 25 };
                hfd.address = FTabs.QuaveNia.ToString();
                // Count() is evaluated before Add runs, so the new column's index equals its final
                // position in the list.
                configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), hfd.address).colData);
                configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfd.address).colData);
                // Main header group, laid out with GridLength 30 and zero row and column
                // definitions.
                HFD hfdHeader = new HFD(0) { MaxHeaderHeight = 300, GridLength = 30, GBName = "Header", RowDefinitions = 0, ColumnDefinitions = 0 };
                hfdHeader.address = FTabs.Header.ToString();
                configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                // The extra arguments pass true and the SundryDebtors group converted to its int
                // value.
                configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), hfdHeader.address, true, Convert.ToInt32(MstTypeGroups.SundryDebtors)).colData);
                configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(), hfdHeader.address, true).colData);
                configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfdHeader.address).colData);
                // Summary group; it differs from the header group by GridLength 10 and
                // ColumnDefinitions 1.
                HFD hfdSummary = new HFD(0) { MaxHeaderHeight = 300, GridLength = 10, RowDefinitions = 0, ColumnDefinitions = 1, GBName = "Summary" };
                hfdSummary.address = FTabs.Summary.ToString();
                configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), hfdSummary.address).colData);
                configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), hfdSummary.address).colData);
                configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), hfdSummary.address).colData);
                configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), hfdSummary.address).colData);

                // Header-side product entry group, with RequiredValidation turned off and one row
                // definition.
                HFD hfdPname = new HFD(0) { MaxHeaderHeight = 300, GridLength = 30, GBName = "Products", RequiredValidation = false, RowDefinitions = 1, ColumnDefinitions = 0 };
                hfdPname.address = FTabs.Header_P.ToString();
                configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), hfdPname.address).colData);
                configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), hfdPname.address).colData);
                configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), hfdPname.address).colData);
                configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), hfdPname.address).colData);
                configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count(), hfdPname.address).colData);
                configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), hfdPname.address).colData);

                // Groups are added to HfdList only after their columns are in place; this order
                // puts hfd at 0, then header, summary and products at 1 to 3.
                configData.HfdList.Add(hfd);//0,Stores Screen level Data
                configData.HfdList.Add(hfdHeader);
                configData.HfdList.Add(hfdSummary);
                configData.HfdList.Add(hfdPname);
            }
            #endregion
            #region Body
            {
                // The only body grid; RequiredFooter is set to 1.
                BFD Body = new BFD(0) { TabName = "Products", RequiredFooter = 1 };
                Body.address = FTabs.Body.ToString();
                Body.DontRequiredDefaultRow = 1;
                // One Delete menu item, bound to the context menu field (possibly null) and to the
                // body's address.
                Body._menuItemsList = new CustomMenuItem[] { new CustomMenuItem(_icontextMenu, "Delete") { address = Body.address } };
                configData.BfdList.Add(Body);
                // Same string as Body.address, so every body column carries its grid's address.
                string strBody = FTabs.Body.ToString();
                //columns
                {
                    // Body columns are numbered from Body.bodyColsList.Count(), independently of
                    // the header indices; with an empty list, FProduct is 0 and FNarration 22.
                    Body.bodyColsList.Add(new FProduct(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FPendingVNo(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FPendingVNoDate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FPendingRefBillNo(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FPendingRefBillDate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FPendingBalanceQty(Body.bodyColsList.Count(), strBody).colData);

                    Body.bodyColsList.Add(new FQty(Body.bodyColsList.Count(), strBody).colData);

                    Body.bodyColsList.Add(new AccERPNLC(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FRate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FGross(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FMRP(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FMRPAmount(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FDiscRate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FDisc(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FGMD(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FAV(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FCGSTRate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FCGST(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FSGSTRate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FSGST(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FIGSTRate(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FIGST(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FNet(Body.bodyColsList.Count(), strBody).colData);
                    Body.bodyColsList.Add(new FNarration(Body.bodyColsList.Count(), strBody).colData);
                }
            }
            #endregion
            // The same object passed in, now holding all header groups, header columns and the
            // body grid.
            return configData;
        }
        #endregion
        #region Functionality
        /// <summary>
        /// Produces two functionality entries, both addressed to the body grid: first the pending
        /// settings, then the stock-ledger settings.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Only the first matching body grid is used later.
            BFD[] bodyHeadList = configData.BfdList.Where(x => x.address.Equals(FTabs.Body.ToString())).ToArray();
            // Guards the [0] access below; without a body grid, an empty list is returned.
            if (bodyHeadList.Count() > 0)
            {
                #region Screen Level Pendings + HeaderData
                {
                    // Carries the stock-ledger settings; a separate object, screen, carries the
                    // pending settings.
                    ScreenLevelFunctionalityData datas = new ScreenLevelFunctionalityData(0);
                    datas.address = FTabs.Body.ToString();
                    ScreenLevelFunctionalityData screen = new ScreenLevelFunctionalityData(0);
                    // Pendings are matched by branch, party and product, with quantity as the
                    // tracked value and the DL pending type; the column names come from
                    // QuaveNiaColNames.
                    TransPendingsData transPendings = new TransPendingsData(0) { PendingBranch = QuaveNiaColNames.Branch.ToString(), PendingBase = QuaveNiaColNames.Party.ToString(), PendingItem = QuaveNiaColNames.Product.ToString(), PendingValue = QuaveNiaColNames.Qty.ToString(), PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.DL) };
                    // Set to the first body grid's address, which equals the FTabs.Body string
                    // matched by the filter above.
                    screen.address = bodyHeadList[0].address;
                    screen._screenLevelPendingsList.Add(transPendings);
                    _screenLevelFunctionalityList.Add(screen);
                    // Product is the barcode id and quantity is both key and output, with both
                    // read from the body tab; StorageBin names the bin.
                    FTransStockLedgerData fstock = new FTransStockLedgerData(0) { Key = QuaveNiaColNames.Qty.ToString(), BarcodeId = QuaveNiaColNames.Product.ToString(), BarcodeIdTabName = FTabs.Body.ToString(), OutputQty = QuaveNiaColNames.Qty.ToString(), OutputQtyTabName = FTabs.Body.ToString(), BinId = QuaveNiaColNames.StorageBin.ToString() };
                    datas.address = FTabs.Body.ToString();
                    datas._screenLevelStockLedgerList.Add(fstock);
                    // Added second, so the pending entry sits at index 0 and the stock-ledger
                    // entry at index 1.
                    _screenLevelFunctionalityList.Add(datas);
                }
            }
            #endregion
            // Holds either two entries or none.
            return _screenLevelFunctionalityList;
        }
        #endregion
    }
}
