/*
 * Builds the layout and posting setup for a transaction screen in two steps.
 * GetSystemDefinedColumns fills an FTransFeaturesData with four header groups (HFD) and one
 * product grid (BFD); each field comes from a designer class that is built only to read its
 * colData. Functionality then reads that filled object and returns screen-level entries: pending
 * rules and a payment ledger line for the header, and ledger plus stock ledger lines for the grid.
 * So GetSystemDefinedColumns must run first on the same object, or Functionality finds empty
 * lists. The constructor's two fields feed the grid's context menu and the barcode type.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Holds no state beyond the two fields set once in the constructor, so one instance can serve
    /// both methods for the same screen.
    /// </summary>
    public class SMPRDesign
    {
        #region  Variables

        /// <summary>
        /// Context menu handler taken from the constructor argument; it stays null when the
        /// argument does not implement IFContextMenu, and it is handed to the grid's Modify and
        /// Delete menu items.
        /// </summary>
        IFContextMenu _icontextMenu = null;
        /// <summary>
        /// Menu item data that Functionality passes to SMMenuHelper to pick the stock barcode type;
        /// the constructor never leaves it null.
        /// </summary>
        LandevelMenuItemData _fmData = null;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// obj may be a LandevelBaseTrans, an IFContextMenu, both or neither; when it is not a
        /// LandevelBaseTrans, _fmData falls back to a new LandevelMenuItemData so later use of it
        /// does not meet null.
        /// </summary>
        public SMPRDesign(object obj)
        {
            // The two as-casts are independent and never throw, so a null or unrelated argument
            // simply leaves obj1 and _icontextMenu null.
            LandevelBaseTrans obj1 = obj as ZendaVan.LandevelDesigner.LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (obj1 != null)
                _fmData = obj1.FMData;
            else
                _fmData = new LandevelMenuItemData();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Appends to the lists already held by configData and returns that same instance, so
        /// HeaderColsList, HfdList and BfdList must already exist. A second call on the same object
        /// adds every column and group again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default on the incoming object before any group is built, overwriting
            // whatever value the caller had there.
            configData.DefaultVS = "PR";
            // First header group, on TabOne; only its height and address are set, so all other
            // layout values keep the defaults from HFD(0).
            HFD gb1 = new HFD(0);
            gb1.MaxHeaderHeight = 25;
            gb1.address = FTabs.TabOne.ToString();
            // The counter is pre-incremented, so positions start at 1: Pay gets 1 and the last
            // field in this group gets 6.
            int i = 0;
            // All header fields of every group go into one flat HeaderColsList; the address string
            // passed with each one is what ties a field to its group.
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIPay(++i, gb1.address).colData);//Pay
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIChargesDeductions(++i, gb1.address).colData);//Add Charges/Deductions
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBillsAdjustment(++i, gb1.address).colData);//Bills Adjustment
            configData.HeaderColsList.Add(new SMSearchPanel(++i, gb1.address).colData);//View Bills
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIInclusive(++i, gb1.address).colData);//Inclusive Calculation
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++i, gb1.address).colData);//Don't Append
            // Second header group, on TabTwo, with one column definition; it carries the
            // document's date, accounts, tax, discount and reference fields.
            HFD gb2 = new HFD(0);
            gb2.MaxHeaderHeight = 300;
            gb2.GridLength = 45;
            gb2.GBName = "Header";
            gb2.RowDefinitions = 0;
            gb2.ColumnDefinitions = 1;
            gb2.address = FTabs.TabTwo.ToString();
            // A fresh counter restarts numbering for this group, so positions are per group: Date
            // is 1 and Remarks is 22 here, not 7 and 28.
            int j = 0;
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDate(++j, gb2.address).colData);//Date
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FITime(++j, gb2.address).colData);//Time
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBranch(++j, gb2.address).colData);//Branch
            configData.HeaderColsList.Add(new FILocation(++j, gb2.address).colData);//Location
            configData.HeaderColsList.Add(new SMStorageBin(++j, gb2.address).colData);//Storage Location
            // The account field is limited by an account group id, obtained by converting the
            // MstTypeGroups value to int; the same pattern follows for the contra account.
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIAccount(++j, gb2.address, true, Convert.ToInt32(MstTypeGroups.Sundry_Creditors)).colData);//Supplier
            // The contra account field also receives its caption text directly, unlike the other
            // fields in this group.
            configData.HeaderColsList.Add(new SMContraAccount(++j, gb2.address, true, "Purchase A/C", Convert.ToInt32(MstTypeGroups.Purchases)).colData);//Purchase A/c
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FICGSTAccount(++j, gb2.address).colData);//CGST A/C
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FISGSTAccount(++j, gb2.address).colData);//SGST A/C
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIGSTAccount(++j, gb2.address).colData);//GST A/C
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRoundoffAccount(++j, gb2.address).colData);//Roundoff A/c
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FITaxClass(++j, gb2.address).colData);//Tax Class
            configData.HeaderColsList.Add(new SMPriceList(++j, gb2.address).colData);//Price List
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDiscPercentage(++j, gb2.address).colData);//Discount (Percentage)
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDiscPersFill(++j, gb2.address).colData);//Discount (% Fill)
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDiscAmount(++j, gb2.address).colData);//Discount (Amount)
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDiscAmountFill(++j, gb2.address).colData);//Discount (Amount Fill)
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIVoucherType(++j, gb2.address).colData);//Voucher Type
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIExecutive(++j, gb2.address).colData);//Executive
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRefBillNo(++j, gb2.address).colData);//Supplier Inv.No
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRefBillDate(++j, gb2.address).colData);//Ref.Bill Date
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRemarks(++j, gb2.address).colData);//Remarks
            // Third header group, the summary on TabThree, laid out with two column definitions;
            // its nine fields are numbered 1 to 9 by k.
            HFD gb3 = new HFD(0);
            gb3.MaxHeaderHeight = 300;
            gb3.GridLength = 20;
            gb3.RowDefinitions = 0;
            gb3.ColumnDefinitions = 2;
            gb3.GBName = "Summary";
            gb3.address = FTabs.TabThree.ToString();
            int k = 0;
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FICDCharges(++k, gb3.address).colData);//C.Charges
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FICDDeductions(++k, gb3.address).colData);//C.Deductions
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FICDTotalCharges(++k, gb3.address).colData);//Charges
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBVBfrRoundoff(++k, gb3.address).colData);//Bill Value
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRoundoffType(++k, gb3.address).colData);//Round off Type
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRoundoff(++k, gb3.address).colData);//Round off
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBillValue(++k, gb3.address).colData);//Net Bill Value
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIPayments(++k, gb3.address).colData);//Payments
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBalance(++k, gb3.address).colData);//Balance
            // Fourth header group, the product input row on TabFour; it is the only group here
            // with RequiredValidation switched off.
            HFD gb4 = new HFD(0);
            gb4.MaxHeaderHeight = 300;
            gb4.GridLength = 30;
            gb4.GBName = "Products";
            gb4.address = FTabs.TabFour.ToString();
            gb4.RequiredValidation = false;
            gb4.RowDefinitions = 0;
            gb4.ColumnDefinitions = 0;
            int l = 0;
            configData.HeaderColsList.Add(new SMAgainstInvNo(++l, gb4.address).colData);//Against Inv No
            configData.HeaderColsList.Add(new SMAgainstInvNoFill(++l, gb4.address).colData);//Against Inv No Bulk Fill
            configData.HeaderColsList.Add(new SMProductOutBarcode(++l, gb4.address).colData);//Search Barcode
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FHeaderProduct(++l, gb4.address).colData);//Product
            // Qty and Rate in this group come from the FusilDesigner namespace, which is why the
            // full namespace is written out for each.
            configData.HeaderColsList.Add(new ZendaVan.FusilDesigner.FIWOPQty(++l, gb4.address).colData);//Qty
            configData.HeaderColsList.Add(new ZendaVan.FusilDesigner.FIWOPRate(++l, gb4.address).colData);//Rate
            configData.HeaderColsList.Add(new SMPRAdd(++l, gb4.address).colData);//Add
            // Groups are added in the order gb1, gb3, gb2, gb4, not the order they were built.
            // Functionality reads HfdList[0].address, which is gb1's TabOne, so putting another
            // group first changes where the header entries are attached.
            configData.HfdList.Add(gb1);//Order Standards
            configData.HfdList.Add(gb3);//Summary
            configData.HfdList.Add(gb2);//Header
            configData.HfdList.Add(gb4);//Product Inputs
            // Product grid; its address TabBodyEleven is the same string Functionality uses for
            // the grid's ledger entries and tab names, so the two must be changed together.
            BFD gb5 = new BFD(1);
            gb5.TabName = "Products";
            gb5.RequiredFooter = 1;
            gb5.address = FTabs.TabBodyEleven.ToString();
            gb5.DontRequiredDefaultRow = 1;
            // Both menu items share the constructor's context menu handler, which may be null, and
            // take the grid's address so they act on this grid.
            var modifyMenuItem = new CustomMenuItem(_icontextMenu, "Modify");
            modifyMenuItem.address = gb5.address;
            var deleteMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            deleteMenuItem.address = gb5.address;
            // The menu array has exactly these two entries, Modify then Delete.
            gb5._menuItemsList = new CustomMenuItem[2] { modifyMenuItem, deleteMenuItem };
            // Grid columns are numbered 1 to 27 by m in the order they are added below, from
            // Product to Narration.
            int m = 0;
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIProduct(++m, gb5.address).colData);//Product
            // The product detail columns from Brand to Part No. all receive the same pair of true
            // flags.
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIBrand(++m, gb5.address, true, true).colData);//Brand
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FICategory(++m, gb5.address, true, true).colData);//Category
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FISubCategory(++m, gb5.address, true, true).colData);//Sub Category
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIType(++m, gb5.address, true, true).colData);//Type
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIColour(++m, gb5.address, true, true).colData);//Colour
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FISize(++m, gb5.address, true, true).colData);//Size
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIPartNo(++m, gb5.address, true, true).colData);//Part No.
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIQty(++m, gb5.address).colData);//Qty
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIRate(++m, gb5.address).colData);//Rate
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIMRP(++m, gb5.address).colData);//MRP
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIMRPAmount(++m, gb5.address).colData);//MRP Amount
            // RSP is the only grid column here built with an extra false flag.
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIRSP(++m, gb5.address, false).colData);//RSP
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIGross(++m, gb5.address).colData);//Gross Amount
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIDiscRate(++m, gb5.address).colData);//Disc %
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIDisc(++m, gb5.address).colData);//Disc
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIGMD(++m, gb5.address).colData);//Gross Minus Discount
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIAV(++m, gb5.address).colData);//Add Value Charges
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FICGSTRate(++m, gb5.address).colData);//CGST %
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FICGST(++m, gb5.address).colData);//CGST
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FISGSTRate(++m, gb5.address).colData);//SGST %
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FISGST(++m, gb5.address).colData);//SGST
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIGSTRate(++m, gb5.address).colData);//GST%
            gb5.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIGST(++m, gb5.address).colData);//GST
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FINet(++m, gb5.address).colData);//Net
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FIBarcodes(++m, gb5.address).colData);//Barcodes
            gb5.bodyColsList.Add(new ZendaVan.FusilDesigner.FINarration(++m, gb5.address).colData);//Narration
            // Only one body grid is added, so BfdList ends up with a single entry.
            configData.BfdList.Add(gb5);
            return configData;
        }

        /// <summary>
        /// Looks at configData only to check whether header groups and grids exist and to read the
        /// first group's address; the rest of every entry is fixed column and tab names. Returns
        /// zero, one or two entries, header first.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();
            // The header entry is built only when at least one header group exists, and it is
            // attached to the first group's address.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData scrDocs = new ScreenLevelFunctionalityData(0);
                // Two pending rules share branch, base account, key and value column; they differ
                // only in condition and pending type.
                TransPendingsData pendingsData1 = new TransPendingsData(0);
                pendingsData1.PendingBranch = FCols.FIBranch.ToString();
                pendingsData1.PendingBase = FCols.FIAccount.ToString();
                pendingsData1.Key = FCols.FIOveralDiscAmountValue.ToString();
                // The condition is stored as the enum's name, with the compared value kept
                // separately as the text "0".
                pendingsData1.Condition = FConditions.Greater_Than_Zero.ToString();
                pendingsData1.ConditionValue = "0";
                pendingsData1.PendingValue = FCols.FIOveralDiscAmountValue.ToString();
                pendingsData1.PendingType = Convert.ToInt32(PendingType.Overall_Discount);
                scrDocs.address = configData.HfdList[0].address;
                scrDocs._screenLevelPendingsList.Add(pendingsData1);
                TransPendingsData pendingsData2 = new TransPendingsData(0);
                pendingsData2.PendingBranch = FCols.FIBranch.ToString();
                pendingsData2.PendingBase = FCols.FIAccount.ToString();
                pendingsData2.Key = FCols.FIOveralDiscAmountValue.ToString();
                // The second rule uses a not-equal-to-zero test where the first uses
                // greater-than-zero, with the same "0" comparison value.
                pendingsData2.Condition = FConditions.Not_Equal_To_Zero.ToString();
                pendingsData2.ConditionValue = "0";
                pendingsData2.PendingValue = FCols.FIOveralDiscAmountValue.ToString();
                pendingsData2.PendingType = Convert.ToInt32(PendingType.Global_Charges_Deductions);
                scrDocs.address = configData.HfdList[0].address;
                scrDocs._screenLevelPendingsList.Add(pendingsData2);
                // One payment ledger line for the header, with separate debit and credit columns
                // and the contra account field as its other side.
                FTransLedgerData newLedgerData = new FTransLedgerData(0);
                newLedgerData.Key = FCols.FIPayment.ToString();
                newLedgerData.Date = FCols.FIDate.ToString();
                newLedgerData.BranchId = FCols.FIBranch.ToString();
                newLedgerData.AccountId = FCols.FIAccount.ToString();
                newLedgerData.ContraAccountId = FCols.FIContraAccount.ToString();
                newLedgerData.Debit = FCols.FIPaymentDebit.ToString();
                newLedgerData.Credit = FCols.FIPaymentCredit.ToString();
                scrDocs.address = configData.HfdList[0].address;
                scrDocs._screenLevelLedgerList.Add(newLedgerData);
                list.Add(scrDocs);
            }
            // Grid entries are built when at least one grid exists, but their addresses are fixed
            // to TabBodyEleven rather than read from BfdList.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData scr = new ScreenLevelFunctionalityData(0);
                FTransLedgerData ledgerData = new FTransLedgerData(0);
                ledgerData.Key = FCols.FIBillAmount.ToString();
                ledgerData.Date = FCols.FIDate.ToString();
                ledgerData.BranchId = FCols.FIBranch.ToString();
                ledgerData.AccountId = FCols.FIAccount.ToString();
                // The bill ledger line takes its contra account from an SMColsNames column, while
                // every other column name here comes from FCols.
                ledgerData.ContraAccountId = SMColsNames.ContraAccId.ToString();
                ledgerData.Debit = FCols.FIBillAmount.ToString();
                // Debit and narration carry TabBodyEleven as their tab name, matching the grid
                // address set in GetSystemDefinedColumns.
                ledgerData.DebitTabName = FTabs.TabBodyEleven.ToString();
                ledgerData.Narration = FCols.FINarration.ToString();
                ledgerData.NarrationTabName = FTabs.TabBodyEleven.ToString();
                scr.address = FTabs.TabBodyEleven.ToString();
                scr._screenLevelLedgerList.Add(ledgerData);
                // The charges line uses the round-off account column as its contra account.
                FTransLedgerData ledgerData2 = new FTransLedgerData(0);
                ledgerData2.Key = FCols.FITotalCharges.ToString();
                ledgerData2.Date = FCols.FIDate.ToString();
                ledgerData2.BranchId = FCols.FIBranch.ToString();
                ledgerData2.AccountId = FCols.FIAccount.ToString();
                ledgerData2.ContraAccountId = FCols.FIRoundoffAccountValue.ToString();
                ledgerData2.Debit = FCols.FITotalCharges.ToString();
                ledgerData2.DebitTabName = FTabs.TabBodyEleven.ToString();
                ledgerData2.Narration = FCols.FINarration.ToString();
                ledgerData2.NarrationTabName = FTabs.TabBodyEleven.ToString();
                scr._screenLevelLedgerList.Add(ledgerData2);
                // The SGST, CGST and GST lines share one shape and differ only in key, contra
                // account column and debit column.
                FTransLedgerData ledgerDataSgst = new FTransLedgerData(0);
                ledgerDataSgst.Key = FCols.FISGST.ToString();
                ledgerDataSgst.Date = FCols.FIDate.ToString();
                ledgerDataSgst.BranchId = FCols.FIBranch.ToString();
                ledgerDataSgst.AccountId = FCols.FIAccount.ToString();
                ledgerDataSgst.ContraAccountId = FCols.FISGSTAccountId.ToString();
                ledgerDataSgst.Debit = FCols.FISGST.ToString();
                ledgerDataSgst.DebitTabName = FTabs.TabBodyEleven.ToString();
                ledgerDataSgst.Narration = FCols.FINarration.ToString();
                ledgerDataSgst.NarrationTabName = FTabs.TabBodyEleven.ToString();
                scr._screenLevelLedgerList.Add(ledgerDataSgst);
                FTransLedgerData ledgerDataCgst = new FTransLedgerData(0);
                ledgerDataCgst.Key = FCols.FICGST.ToString();
                ledgerDataCgst.Date = FCols.FIDate.ToString();
                ledgerDataCgst.BranchId = FCols.FIBranch.ToString();
                ledgerDataCgst.AccountId = FCols.FIAccount.ToString();
                ledgerDataCgst.ContraAccountId = FCols.FICGSTAccountId.ToString();
                ledgerDataCgst.Debit = FCols.FICGST.ToString();
                ledgerDataCgst.DebitTabName = FTabs.TabBodyEleven.ToString();
                ledgerDataCgst.Narration = FCols.FINarration.ToString();
                ledgerDataCgst.NarrationTabName = FTabs.TabBodyEleven.ToString();
                scr._screenLevelLedgerList.Add(ledgerDataCgst);
                FTransLedgerData ledgerDataIgst = new FTransLedgerData(0);
                ledgerDataIgst.Key = FCols.FIGST.ToString();
                ledgerDataIgst.Date = FCols.FIDate.ToString();
                ledgerDataIgst.BranchId = FCols.FIBranch.ToString();
                ledgerDataIgst.AccountId = FCols.FIAccount.ToString();
                ledgerDataIgst.ContraAccountId = FCols.FIGSTAccountId.ToString();
                ledgerDataIgst.Debit = FCols.FIGST.ToString();
                ledgerDataIgst.DebitTabName = FTabs.TabBodyEleven.ToString();
                ledgerDataIgst.Narration = FCols.FINarration.ToString();
                ledgerDataIgst.NarrationTabName = FTabs.TabBodyEleven.ToString();
                scr._screenLevelLedgerList.Add(ledgerDataIgst);
                // One stock ledger line for the grid, keyed and valued by total quantity, with the
                // barcode and bin columns.
                FTransStockLedgerData stockLedgerData = new FTransStockLedgerData(0);
                SMMenuHelper smopHelper = new SMMenuHelper();
                // The barcode type depends on the menu item data, which is an empty
                // LandevelMenuItemData when the constructor was not given a LandevelBaseTrans.
                stockLedgerData.TransBarcodeType = smopHelper.GetTransBarcodeTypes(_fmData);
                // Bin has no tab name, while barcode and output quantity are tied to
                // TabBodyEleven.
                stockLedgerData.BinId = FCols.FIBin.ToString();
                stockLedgerData.Key = FCols.FITotalQty.ToString();
                stockLedgerData.BarcodeId = FCols.FIBarcodesValue.ToString();
                stockLedgerData.BarcodeIdTabName = FTabs.TabBodyEleven.ToString();
                stockLedgerData.OutputQty = FCols.FITotalQty.ToString();
                stockLedgerData.OutputQtyTabName = FTabs.TabBodyEleven.ToString();
                scr._screenLevelStockLedgerList.Add(stockLedgerData);
                // The grid entry is added after the header entry, so callers get header then grid
                // when both exist.
                list.Add(scr);
            }
            // Returns an empty list when configData has neither header groups nor grids.
            return list;
        }

        #endregion Public Methods
    }
}
