/*
 * Describes a transaction screen as plain data. GetSystemDefinedColumns fills a caller's
 * FTransFeaturesData with four header field groups and one body grid. Functionality builds the
 * ledger, stock ledger and pending balance rules that go with them. Each header field's index is
 * the number of header fields already in the list, so indexes run on across groups in call order.
 * Functionality reads only whether HfdList and BfdList hold anything and the address of the first
 * HFD, so calling it on an empty object yields an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Keeps no per-screen state apart from the context menu. Each call to GetSystemDefinedColumns
    /// appends a fresh set of groups and fields, so calling it twice on one object duplicates them,
    /// and the second set gets higher header indexes.
    /// </summary>
    public class SIDesign
    {
        /// <summary>
        /// Null when the constructor argument does not implement IFContextMenu, because the cast
        /// uses as. It is handed unchanged to the Delete menu item of the body grid and is used
        /// nowhere else.
        /// </summary>
        GarlaRex.Rules.IFContextMenu _icontextMenu;
        /// <summary>
        /// Accepts any object and keeps it only through the IFContextMenu cast, so an argument of
        /// another type raises no error here and simply leaves the field null.
        /// </summary>
        public SIDesign(object obj)
        {
            _icontextMenu = obj as GarlaRex.Rules.IFContextMenu;
        }
        /// <summary>
        /// Appends to configData in a fixed order: the header fields of Tab2, Tab5, Tab1 and Tab3,
        /// then the four HFD objects, then the Tab10 grid with its body fields. Nothing is cleared
        /// first, so existing header fields stay and push every new header index up by their count.
        /// Returns the same instance it received.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites any DefaultVS the caller set before this call, whatever it was.
            configData.DefaultVS = "POS";

            #region HFD_2
            // A group is tied to its fields only through the address string taken from its FTabs
            // member. A field built with HFD_2.address therefore belongs here even though HFD_2 is
            // not added to HfdList until after all four groups are built.
            HFD HFD_2 = new HFD(0) { MaxHeaderHeight = 25, address = FTabs.Tab2.ToString() };

            // The index is the header list's current length. On an empty list this field gets 0
            // and the eleven fields of this group get 0 to 10. Adding, removing or moving any line
            // here shifts the index of every header field after it, in every later group too.
            configData.HeaderColsList.Add(new QuaveNiaPartyCreation(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaPartyCreation

            configData.HeaderColsList.Add(new QuaveNiaCustomerCreation(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustomerCreation

            configData.HeaderColsList.Add(new QuaveNiaCustomerSearch(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustomerSearch

            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaChargesDeductions

            configData.HeaderColsList.Add(new QuaveNiaBillsAdjustment(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaBillsAdjustment

            configData.HeaderColsList.Add(new QuaveNiaPay(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaPay

            configData.HeaderColsList.Add(new AccERPCB(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.AccERPCB

            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaInclusive

            configData.HeaderColsList.Add(new QuaveNiaByCard(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaByCard

            // FIByUPI sits in the same group as the card flag, and its index follows QuaveNiaByCard.
            configData.HeaderColsList.Add(new FIByUPI(configData.HeaderColsList.Count(), HFD_2.address).colData); // ZendaVan.LandevelDesigner.FIByUPI

            // Last field of the Tab2 group. With an empty starting list its index is 10, so
            // QuaveNiaProductAlias, the first field of the next group, takes 11.
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), HFD_2.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaDoNotAppendQty
            #endregion

            #region HFD_5
            // This is the only group that sets RequiredValidation to false. The other three groups
            // leave it, and any row or column definitions they do not set, at whatever HFD(0)
            // gives.
            HFD HFD_5 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.Tab5.ToString(),
                RequiredValidation = false,
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };

            // Starting from an empty list, the 21 product entry fields, from here down to
            // QuaveNiaAdd, take indexes 11 to 31.
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaProductAlias

            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaProductCode

            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaHeaderProduct

            configData.HeaderColsList.Add(new QuaveNiaProductName(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaProductName

            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), HFD_5.address).colData); // ZendaVan.LandevelDesigner.FHQty

            configData.HeaderColsList.Add(new AccERPWOPNLC(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPNLC

            configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPRate

            configData.HeaderColsList.Add(new AccERPHGross(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHGross

            configData.HeaderColsList.Add(new AccERPWOPMRP(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPMRP

            configData.HeaderColsList.Add(new AccERPWOPDiscRate(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPDiscRate

            configData.HeaderColsList.Add(new AccERPHWOPDisc(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHWOPDisc

            configData.HeaderColsList.Add(new AccERPWOPCGSTRate(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPCGSTRate

            configData.HeaderColsList.Add(new AccERPHWOPCGST(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHWOPCGST

            configData.HeaderColsList.Add(new AccERPWOPSGSTRate(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPSGSTRate

            configData.HeaderColsList.Add(new AccERPHWOPSGST(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHWOPSGST

            configData.HeaderColsList.Add(new AccERPWOPIGSTRate(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPIGSTRate

            configData.HeaderColsList.Add(new AccERPHWOPIGST(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHWOPIGST

            configData.HeaderColsList.Add(new AccERPHGMD(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHGMD

            configData.HeaderColsList.Add(new AccERPWOPAV(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPWOPAV

            configData.HeaderColsList.Add(new AccERPHNet(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.AccERPHNet

            // QuaveNiaAdd is the last field of the product entry group, and its index sits just
            // before the first Header group field.
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), HFD_5.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaAdd
            #endregion

            #region HFD_1
            // Header group on Tab1. Its 33 fields, from FDate to QuaveNiaGetProducts, take indexes
            // 32 to 64 when the list started empty.
            HFD HFD_1 = new HFD(0) { MaxHeaderHeight = 300, GridLength = 45, GBName = "Header", RowDefinitions = 0, ColumnDefinitions = 1, address = FTabs.Tab1.ToString() };

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FDate
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FTime
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FBranch
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FLocation
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FStorageBin
            // FParty also receives the int value of MstTypeGroups.SundryDebtors next to its flag.
            // It is the only field here that gets a group value.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), HFD_1.address, true, (int)MstTypeGroups.SundryDebtors).colData); // ZendaVan.LandevelDesigner.FParty
            // The true argument goes to QuaveNiaSalesAccount. FParty gets the same flag together
            // with the account group.
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(), HFD_1.address, true).colData); // Landevel.QuaveNia.Transactions.QuaveNiaSalesAccount
            // The tax, discount and roundoff account fields follow the party and sales account in
            // a fixed run. Inserting one between them moves the index of every later header field
            // by one.
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FCGSTAccount
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FSGSTAccount
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FIGSTAccount
            configData.HeaderColsList.Add(new FBillDiscAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FBillDiscAccount
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FRoundoffAccount
            configData.HeaderColsList.Add(new QuaveNiaCashAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCashAccount
            configData.HeaderColsList.Add(new QuaveNiaCardAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCardAccount
            configData.HeaderColsList.Add(new AccERPUPIAccount(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.AccERPUPIAccount
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FTaxClass
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FPriceList
            configData.HeaderColsList.Add(new QuaveNiaDiscStructure(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaDiscStructure
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FVoucherType
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FExecutive
            configData.HeaderColsList.Add(new FIDiscPercentage(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FIDiscPercentage
            configData.HeaderColsList.Add(new FIDiscPersFill(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FIDiscPersFill
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FRefBillNo
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FRefBillDate
            // The customer detail fields run from here to QuaveNiaCustGSTN. With an empty start
            // they take indexes 56 to 62, before FRemarks at 63 and QuaveNiaGetProducts at 64.
            configData.HeaderColsList.Add(new QuaveNiaCustomerId(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustomerId
            configData.HeaderColsList.Add(new QuaveNiaCustName(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustName
            configData.HeaderColsList.Add(new QuaveNiaCustMobileNo(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustMobileNo
            configData.HeaderColsList.Add(new QuaveNiaCustAddress1(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustAddress1
            configData.HeaderColsList.Add(new QuaveNiaCustAddress2(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustAddress2
            configData.HeaderColsList.Add(new QuaveNiaCustAddress3(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustAddress3
            configData.HeaderColsList.Add(new QuaveNiaCustGSTN(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCustGSTN
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), HFD_1.address).colData); // ZendaVan.LandevelDesigner.FRemarks
            // QuaveNiaGetProducts is the last Header group field, placed after the customer detail
            // fields.
            configData.HeaderColsList.Add(new QuaveNiaGetProducts(configData.HeaderColsList.Count(), HFD_1.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaGetProducts

            #endregion

            #region HFD_3
            // Collection group on Tab3. Its 16 fields take indexes 65 to 80 from an empty start,
            // so one full run adds 81 header fields in all.
            HFD HFD_3 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 20,
                RowDefinitions = 0,
                ColumnDefinitions = 2,
                GBName = "Collection",
                address = FTabs.Tab3.ToString()
            };

            // Cash, Card and the UPI amount come first in this group, ahead of the charges,
            // adjustment, discount and roundoff fields, and their order sets indexes 65 to 67 on
            // an empty start.
            configData.HeaderColsList.Add(new QuaveNiaCash(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCash
            configData.HeaderColsList.Add(new QuaveNiaCard(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaCard
            configData.HeaderColsList.Add(new AccERPUPI(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.AccERPUPI
            configData.HeaderColsList.Add(new AccERPCDCharges(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.AccERPCDCharges
            configData.HeaderColsList.Add(new AccERPCDDeductions(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.AccERPCDDeductions
            configData.HeaderColsList.Add(new AccERPCDTotalCharges(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.AccERPCDTotalCharges
            configData.HeaderColsList.Add(new QuaveNiaAdjusted(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaAdjusted
            configData.HeaderColsList.Add(new QuaveNiaPayments(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaPayments
            configData.HeaderColsList.Add(new QuaveNiaBillDiscRate(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaBillDiscRate
            configData.HeaderColsList.Add(new QuaveNiaBillDisc(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaBillDisc
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.AccERPBVBfrRoundoff
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), HFD_3.address).colData); // ZendaVan.LandevelDesigner.FHRoundoffType
            // FRoundoff is followed by FBillValue, QuaveNiaRefund and QuaveNiaBalance, the last
            // three header fields, with indexes 78 to 80 from an empty start.
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), HFD_3.address).colData); // ZendaVan.LandevelDesigner.FRoundoff
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), HFD_3.address).colData); // ZendaVan.LandevelDesigner.FBillValue
            configData.HeaderColsList.Add(new QuaveNiaRefund(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaRefund
            configData.HeaderColsList.Add(new QuaveNiaBalance(configData.HeaderColsList.Count(), HFD_3.address).colData); // Landevel.QuaveNia.Transactions.QuaveNiaBalance

            #endregion

            // HfdList gets the groups in the order Tab2, Tab5, Tab1, Tab3, not in tab number
            // order. Functionality takes its header address from HfdList[0]. With an empty
            // starting list that address is Tab2, and moving this line changes it.
            configData.HfdList.Add(HFD_2);
            configData.HfdList.Add(HFD_5);
            configData.HfdList.Add(HFD_1);
            configData.HfdList.Add(HFD_3);

            #region BFD_10
            // The single body grid, on Tab10. Functionality writes Tab10 into its body rules
            // directly rather than reading this address, so both places must change together.
            BFD BFD_10 = new BFD(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.Tab10.ToString(),
                DontRequiredDefaultRow = 1
            };

            // Replaces the grid's menu list with one Delete item. The object initializer has
            // already run, so BFD_10.address is Tab10 when it is copied into the item.
            BFD_10._menuItemsList = new[] { new CustomMenuItem(_icontextMenu, "Delete") { address = BFD_10.address } };

            // Body indexes count this grid's own bodyColsList, not the header list, so they run
            // separately from header indexes. From an empty list FProduct is 0 and FNarration is
            // 23.
            BFD_10.bodyColsList.Add(new FProduct(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FProduct
            BFD_10.bodyColsList.Add(new FPendingVNo(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FPendingVNo
            BFD_10.bodyColsList.Add(new FPendingVNoDate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FPendingVNoDate
            BFD_10.bodyColsList.Add(new FPendingRefBillNo(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FPendingRefBillNo
            BFD_10.bodyColsList.Add(new FPendingRefBillDate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FPendingRefBillDate
            BFD_10.bodyColsList.Add(new FPendingBalanceQty(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FPendingBalanceQty
            // FQty sits after the five pending columns. From an empty body list it gets index 6,
            // and a column inserted above it shifts its index and every later one.
            BFD_10.bodyColsList.Add(new FQty(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FQty
            BFD_10.bodyColsList.Add(new AccERPNLC(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // Landevel.QuaveNia.Transactions.AccERPNLC
            BFD_10.bodyColsList.Add(new FRate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FRate
            BFD_10.bodyColsList.Add(new FGross(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FGross
            BFD_10.bodyColsList.Add(new FMRP(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FMRP
            BFD_10.bodyColsList.Add(new FMRPAmount(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FMRPAmount
            BFD_10.bodyColsList.Add(new FDiscRate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FDiscRate
            BFD_10.bodyColsList.Add(new FDisc(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FDisc
            BFD_10.bodyColsList.Add(new FGMD(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FGMD
            BFD_10.bodyColsList.Add(new FAV(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FAV
            // The CGST, SGST and IGST columns each come as a rate column followed by its amount
            // column, at body indexes 16 to 21 from an empty list.
            BFD_10.bodyColsList.Add(new FCGSTRate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FCGSTRate
            BFD_10.bodyColsList.Add(new FCGST(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FCGST
            BFD_10.bodyColsList.Add(new FSGSTRate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FSGSTRate
            BFD_10.bodyColsList.Add(new FSGST(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FSGST
            BFD_10.bodyColsList.Add(new FIGSTRate(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FIGSTRate
            BFD_10.bodyColsList.Add(new FIGST(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FIGST
            BFD_10.bodyColsList.Add(new FNet(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FNet
            BFD_10.bodyColsList.Add(new FNarration(BFD_10.bodyColsList.Count(), BFD_10.address).colData); // ZendaVan.LandevelDesigner.FNarration
            #endregion

            // Added last, after all its body fields. A non-empty BfdList is what makes
            // Functionality build its body entry with the sales, tax and stock rules.
            configData.BfdList.Add(BFD_10);

            // Returns the instance passed in, now extended, so the caller's reference and the
            // returned one are the same object.
            return configData;
        }
        /// <summary>
        /// Builds up to two rule sets and never reads the field lists. There is one for the header
        /// when HfdList has any entry and one for the body when BfdList has any entry, in that
        /// order. Both lists empty gives an empty list, while an object filled once by
        /// GetSystemDefinedColumns gives two entries. Every rule names its columns through
        /// QuaveNiaColNames members turned into strings.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // Without any header group no header rules are built, even when body groups exist.
            if (configData.HfdList.Count() > 0)
            {

                #region  
                // One object gathers both pendings and all six header ledgers.
                ScreenLevelFunctionalityData _HFD_Functionality = new ScreenLevelFunctionalityData(0);

                // Pending keyed on the CB column, with Branch and Party as its branch and base
                // columns and Balance as its value. The Tab5 condition is paired with the string
                // 0.
                TransPendingsData customerBalancePending = new TransPendingsData(0)
                {
                    PendingBranch = QuaveNiaColNames.Branch.ToString(),
                    PendingBase = QuaveNiaColNames.Party.ToString(),
                    Key = QuaveNiaColNames.CB.ToString(),
                    Condition = FConditions.Tab5.ToString(),
                    ConditionValue = "0",
                    PendingValue = QuaveNiaColNames.Balance.ToString(),
                    PendingType = (int)PendingType.CustomerBalance
                };
                // The address comes from whichever HFD is first in HfdList, which is Tab2 after
                // one run of GetSystemDefinedColumns on an empty list. The same value is written
                // again before the second pending is added.
                _HFD_Functionality.address = configData.HfdList[0].address;
                _HFD_Functionality._screenLevelPendingsList.Add(customerBalancePending);

                // Uses the same branch, party, key and balance columns as the pending above. Only
                // the condition tab, Tab10 instead of Tab5, and the pending type differ.
                TransPendingsData customerTotalBalancePending = new TransPendingsData(0)
                {
                    PendingBranch = QuaveNiaColNames.Branch.ToString(),
                    PendingBase = QuaveNiaColNames.Party.ToString(),
                    Key = QuaveNiaColNames.CB.ToString(),
                    Condition = FConditions.Tab10.ToString(),
                    ConditionValue = "0",
                    PendingValue = QuaveNiaColNames.Balance.ToString(),
                    PendingType = (int)PendingType.CustomerTotalBalance
                };
                _HFD_Functionality.address = configData.HfdList[0].address;
                _HFD_Functionality._screenLevelPendingsList.Add(customerTotalBalancePending);

                // Each header ledger uses Party as AccountId, Date as its date and Branch as its
                // branch. They differ only in key, contra account and amount column. Cash, card,
                // UPI and bill discount name their amount as Credit, refund names it as Debit, and
                // roundoff names both sides.
                FTransLedgerData cashLedger = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.Cash.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.CashAccount.ToString(),
                    Credit = QuaveNiaColNames.Cash.ToString()
                };
                _HFD_Functionality._screenLevelLedgerList.Add(cashLedger);

                FTransLedgerData
                    cardLedger = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.Card.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.CardAccount.ToString(),
                        Credit = QuaveNiaColNames.Card.ToString()
                    };
                _HFD_Functionality._screenLevelLedgerList.Add(cardLedger);

                // The UPI contra column is UPIAccId, while the cash and card ledgers use
                // CashAccount and CardAccount.
                FTransLedgerData upiLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.UPI.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.UPIAccId.ToString(),
                        Credit = QuaveNiaColNames.UPI.ToString()
                    };
                _HFD_Functionality._screenLevelLedgerList.Add(upiLedger);

                // Refund shares the CashAccount contra column with the cash ledger but puts its
                // Refund amount on the Debit side instead of Credit.
                FTransLedgerData refundLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.Refund.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.CashAccount.ToString(),
                        Debit = QuaveNiaColNames.Refund.ToString()
                    };
                _HFD_Functionality._screenLevelLedgerList.Add(refundLedger);

                // The only header ledger that sets both sides, with RoundoffDr as Debit and
                // RoundoffCr as Credit under a single Roundoff key.
                FTransLedgerData roundoffLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.Roundoff.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.RoundoffAccount.ToString(),
                        Debit = QuaveNiaColNames.RoundoffDr.ToString(),
                        Credit = QuaveNiaColNames.RoundoffCr.ToString()
                    };
                _HFD_Functionality._screenLevelLedgerList.Add(roundoffLedger);

                FTransLedgerData billDiscLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.BillDisc.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.BillDiscAccount.ToString(),
                        Credit = QuaveNiaColNames.BillDisc.ToString()
                    };
                _HFD_Functionality._screenLevelLedgerList.Add(billDiscLedger);
                // Added once, after all its pendings and ledgers, so when both entries exist the
                // header entry always comes before the body entry in the result.
                screenFunctionalityList.Add(_HFD_Functionality);
                #endregion
            }

            // Checked independently of the header test, so either entry can appear without the
            // other.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData _BFD_Functionality = new ScreenLevelFunctionalityData(0);
                // Body ledgers tag their debit and narration columns with Tab10 through
                // DebitTabName and NarrationTabName. Date, Branch and Party carry no tab name.
                // This ledger debits the AV column with SalesAccount as contra account.
                FTransLedgerData salesLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.AV.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.SalesAccount.ToString(),
                        Debit = QuaveNiaColNames.AV.ToString(),
                        DebitTabName = FTabs.Tab10.ToString(),
                        Narration = QuaveNiaColNames.Narration.ToString(),
                        NarrationTabName = FTabs.Tab10.ToString()
                    };
                // Tab10 is written directly rather than read from BfdList, so it matches BFD_10
                // only while that grid keeps Tab10. The same value is assigned again before the
                // stock ledger is added.
                _BFD_Functionality.address = FTabs.Tab10.ToString();
                _BFD_Functionality._screenLevelLedgerList.Add(salesLedger);
                // The CGST, SGST and IGST ledgers repeat the sales pattern, each debiting its own
                // amount column with its own account column as contra.
                FTransLedgerData 
                    cgstLedger = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.CGST.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.CGSTAccount.ToString(),
                        Debit = QuaveNiaColNames.CGST.ToString(),
                        DebitTabName = FTabs.Tab10.ToString(),
                        Narration = QuaveNiaColNames.Narration.ToString(),
                        NarrationTabName = FTabs.Tab10.ToString()
                    };
                _BFD_Functionality._screenLevelLedgerList.Add(cgstLedger);
                FTransLedgerData sgstLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.SGST.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.SGSTAccount.ToString(),
                        Debit = QuaveNiaColNames.SGST.ToString(),
                        DebitTabName = FTabs.Tab10.ToString(),
                        Narration = QuaveNiaColNames.Narration.ToString(),
                        NarrationTabName = FTabs.Tab10.ToString()
                    };
                _BFD_Functionality._screenLevelLedgerList.Add(sgstLedger);
                FTransLedgerData igstLedger
                    = new FTransLedgerData(0)
                    {
                        Key = QuaveNiaColNames.IGST.ToString(),
                        Date = QuaveNiaColNames.Date.ToString(),
                        BranchId = QuaveNiaColNames.Branch.ToString(),
                        AccountId = QuaveNiaColNames.Party.ToString(),
                        ContraAccountId = QuaveNiaColNames.IGSTAccount.ToString(),
                        Debit = QuaveNiaColNames.IGST.ToString(),
                        DebitTabName = FTabs.Tab10.ToString(),
                        Narration = QuaveNiaColNames.Narration.ToString(),
                        NarrationTabName = FTabs.Tab10.ToString()
                    };
                _BFD_Functionality._screenLevelLedgerList.Add(igstLedger);
                
                // Stock rule conditioned on the TransactionMode column with TransactionModeSale,
                // compared with PendingType.SaleInvoiceNo as an integer written as a string.
                // Product and output quantity are read with Tab10 as their tab name, while
                // StorageBin has no tab name.
                FTransStockLedgerData 
                    stockLedger = new FTransStockLedgerData(0)
                    {
                        ConditionName = FCols.TransactionMode.ToString(),
                        Condition = FConditions.TransactionModeSale.ToString(),
                        ConditionValue = ((int)PendingType.SaleInvoiceNo).ToString(),
                        Key = QuaveNiaColNames.Qty.ToString(),
                        BarcodeId = QuaveNiaColNames.Product.ToString(),
                        BarcodeIdTabName = FTabs.Tab10.ToString(),
                        OutputQty = QuaveNiaColNames.Qty.ToString(),
                        OutputQtyTabName = FTabs.Tab10.ToString(),
                        BinId = QuaveNiaColNames.StorageBin.ToString()
                    };
                _BFD_Functionality.address = FTabs.Tab10.ToString();
                _BFD_Functionality._screenLevelStockLedgerList.Add(stockLedger);
                // The body entry holds four ledgers and one stock ledger, and no pendings.
                screenFunctionalityList.Add(_BFD_Functionality);
            }
            // Holds the header entry, then the body entry. With no groups at all the list is
            // empty, not null.
            return screenFunctionalityList;
        }
    }
}
