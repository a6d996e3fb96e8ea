/*
 * Builds the screen layout and posting rules for the transaction screen whose DefaultVS is "PV".
 * GetSystemDefinedColumns fills a passed FTransFeaturesData with four header groups on tabs B, H,
 * D and C and one product body grid on tab J, and numbers each column by its position within its
 * own tab. Functionality then reads the filled HfdList and BfdList and returns the pending, ledger
 * and stock ledger settings tied to those tabs. The context menu and menu data captured by the
 * constructor feed the body's Modify and Delete items and the stock entry's barcode types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using ZendaVan.FusilDesigner;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// As a struct, default(PVDesign) skips the constructor, so both fields stay null unless an
    /// instance is made through PVDesign(obj).
    /// </summary>
    public struct PVDesign
    {
        /// <summary>
        /// Null when the constructor's argument does not implement IFContextMenu; both body menu
        /// items are built with this value as it stands.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Menu data of the owning FusilBaseTrans, or a fresh empty FusilMenuItemData otherwise, so
        /// Functionality never passes a null from a constructed instance to GetTransBarcodeTypes.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// The same object is tested for two roles independently: it may supply the context menu,
        /// the menu data, both or neither.
        /// </summary>
        public PVDesign(Object obj)
        {
            FusilBaseTrans FTM = obj as FusilBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (FTM != null)
                _fmData = FTM.FMData;
            else
                _fmData = new FusilMenuItemData();
        }
        /// <summary>
        /// Sets DefaultVS, appends header columns to HeaderColsList and header groups to HfdList,
        /// then appends one body group with its columns to BfdList, and returns the configData it
        /// was given; it only adds entries, so a second call on the same object adds a second copy
        /// of each.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PV";
            HFD hdTabFirst = new HFD(0);
            hdTabFirst.MaxHeaderHeight = 25;
            hdTabFirst.address = FTabs.TabB.ToString();
            // Each tab has its own counter starting at zero, and iArr += 1 yields the new value,
            // so the first column here gets position 1 and the fifth gets 5; numbering restarts at
            // 1 on every tab.
            int iArr = 0;
            configData.HeaderColsList.Add(new FIChargesDeductions(iArr += 1, hdTabFirst.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(iArr += 1, hdTabFirst.address).colData);
            configData.HeaderColsList.Add(new FIPay(iArr += 1, hdTabFirst.address).colData);
            configData.HeaderColsList.Add(new FInclusive(iArr += 1, hdTabFirst.address).colData);
            configData.HeaderColsList.Add(new DALDEFENDoNotAppendQty(iArr += 1, hdTabFirst.address).colData);

            // Main header group with 17 columns, from the date and branch through the accounts,
            // tax class and reference fields to the remarks.
            HFD hdTabSecond = new HFD(0);
            hdTabSecond.MaxHeaderHeight = 300;
            hdTabSecond.GridLength = 45;
            hdTabSecond.GBName = "Header";
            hdTabSecond.RowDefinitions = 0;
            hdTabSecond.ColumnDefinitions = 0;
            hdTabSecond.address = FTabs.TabH.ToString();

            int iAts = 0;
            configData.HeaderColsList.Add(new FIDate(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIBranch(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENLocation(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENStorageBin(iAts += 1, hdTabSecond.address).colData);
            // The Supplier master-type group is passed as its int value, so the party account
            // column is tied to that group.
            configData.HeaderColsList.Add(new FIAccount(iAts += 1, hdTabSecond.address, true, Convert.ToInt32(MstTypeGroups.Supplier)).colData);
            // The contra account is captioned "Purchase A/C" and limited to the conversion
            // accounts group. The body debit posting later reads its id through
            // DALDEFENColNames.ContraAccId.
            configData.HeaderColsList.Add(new DALDEFENContraAccount(iAts += 1, hdTabSecond.address, true, "Purchase A/C", Convert.ToInt32(MstTypeGroups.ConvAccounts)).colData);
            // These three tax account columns are the contra accounts that Functionality pairs
            // with the body CGST, SGST and IGST credit lines.
            configData.HeaderColsList.Add(new FICGSTAccount(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENPriceList(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(iAts += 1, hdTabSecond.address).colData);

            // Totals group with ten columns; unlike the other header groups it sets
            // ColumnDefinitions to 1.
            HFD hdTabFourth = new HFD(0);
            hdTabFourth.MaxHeaderHeight = 300;
            hdTabFourth.GridLength = 20;
            hdTabFourth.RowDefinitions = 0;
            hdTabFourth.ColumnDefinitions = 1;
            hdTabFourth.GBName = "Collection";
            hdTabFourth.address = FTabs.TabD.ToString();

            int iArv = 0;
            configData.HeaderColsList.Add(new FICDCharges(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FIAdjusted(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new DALDEFENPayments(iArv += 1, hdTabFourth.address).colData);
            configData.HeaderColsList.Add(new DALDEFENBalance(iArv += 1, hdTabFourth.address).colData);

            // Product entry group on tab C; it is the only header group with RequiredValidation
            // turned off, and it sets RowDefinitions to 1.
            HFD hdTabThird = new HFD(0);
            hdTabThird.MaxHeaderHeight = 300;
            hdTabThird.GridLength = 35;
            hdTabThird.GBName = "Products";
            hdTabThird.address = FTabs.TabC.ToString();
            hdTabThird.RequiredValidation = false;
            hdTabThird.RowDefinitions = 1;
            hdTabThird.ColumnDefinitions = 0;

            int iBth = 0;
            configData.HeaderColsList.Add(new FProductAlias(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPRate(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPMRP(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new DALDEFENInAdd(iBth += 1, hdTabThird.address).colData);

            // The groups go into HfdList in the order B, H, D, C, matching the order their columns
            // were added. Functionality attaches the header pendings and ledger line to
            // HfdList[0], so the tab B group has to stay first.
            configData.HfdList.Add(hdTabFirst);
            configData.HfdList.Add(hdTabSecond);
            configData.HfdList.Add(hdTabFourth);
            configData.HfdList.Add(hdTabThird);

            // Body grid on tab J. Functionality hardcodes FTabs.TabJ for its body credit,
            // narration, barcode and quantity columns, so this address must stay TabJ for those
            // settings to match this grid.
            BFD bdTabBfr = new BFD(1);
            bdTabBfr.TabName = "Products";
            bdTabBfr.RequiredFooter = 1;
            bdTabBfr.address = FTabs.TabJ.ToString();
            bdTabBfr.DontRequiredDefaultRow = 1;
            // Both menu items carry the body address, so they act on this grid's rows.
            CustomMenuItem modifyItem = new CustomMenuItem(_icontextMenu, "Modify");
            modifyItem.address = bdTabBfr.address;
            CustomMenuItem deleteItem = new CustomMenuItem(_icontextMenu, "Delete");
            deleteItem.address = bdTabBfr.address;

            // The array has exactly two slots, so adding another item means enlarging it.
            bdTabBfr._menuItemsList = new CustomMenuItem[2];
            bdTabBfr._menuItemsList[0] = modifyItem;
            bdTabBfr._menuItemsList[1] = deleteItem;
            // 26 body columns, numbered 1 to 26 in the order they appear below.
            int inTcr = 0;
            bdTabBfr.bodyColsList.Add(new FIProduct(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FPendingVNo(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FPendingVNoDate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FPendingRefBillNo(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FPendingRefBillDate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FPendingBalanceQty(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIQty(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new DALDEFENInDALDEFEN(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FINLC(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIGross(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIMRP(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIMRPAmount(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIDiscRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIDisc(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIGMD(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIAV(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FICGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FICGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FISGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FISGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIIGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIIGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FINet(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIBarcodes(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FINarration(inTcr += 1, bdTabBfr.address).colData);

            // The body group is appended after all header groups, so BfdList is non-empty whenever
            // this method has run.
            configData.BfdList.Add(bdTabBfr);
            return configData;
        }

        /// <summary>
        /// Returns at most two ScreenLevelFunctionalityData entries: a header entry when HfdList
        /// has items, then a body entry when BfdList has items. With both lists empty the result is
        /// an empty list, so GetSystemDefinedColumns or an equivalent fill must run first.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> lstSPData = new List<ScreenLevelFunctionalityData>();
            // Header entry: two pending rules and one ledger line, all tied to the first header
            // group's address.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData objSPData = new ScreenLevelFunctionalityData(0);
                // First rule, of the BalanceAmount type, keyed on RFIAmount with the condition
                // Less against "0", grouped by branch and party columns.
                TransPendingsData tobjSPData = new TransPendingsData(0);
                tobjSPData.PendingBranch = FCols.RFIBranchId.ToString();
                tobjSPData.PendingBase = FCols.RFIPartyId.ToString();
                tobjSPData.Key = FCols.RFIAmount.ToString();
                tobjSPData.Condition = FConditions.Less.ToString();
                tobjSPData.ConditionValue = "0";
                tobjSPData.PendingValue = FCols.RFIAmount.ToString();
                tobjSPData.PendingType = Convert.ToInt32(PendingType.BalanceAmount);
                objSPData.address = configData.HfdList[0].address;
                objSPData._screenLevelPendingsList.Add(tobjSPData);
                // Second rule, of the ReceiptAmount type, keyed on the Balance column with the
                // condition Greater against "0"; unlike the first rule it also sets
                // PendingToBranch, using the party column.
                TransPendingsData tobjSPData1 = new TransPendingsData(0);
                tobjSPData1.PendingBranch = FCols.RFIBranchId.ToString();
                tobjSPData1.PendingBase = FCols.RFIPartyId.ToString();
                tobjSPData1.PendingToBranch = FCols.RFIPartyId.ToString();
                tobjSPData1.Key = DALDEFENColNames.Balance.ToString();
                tobjSPData1.Condition = FConditions.Greater.ToString();
                tobjSPData1.ConditionValue = "0";
                tobjSPData1.PendingValue = FCols.RFIAmount.ToString();
                tobjSPData1.PendingType = Convert.ToInt32(PendingType.ReceiptAmount);
                objSPData._screenLevelPendingsList.Add(tobjSPData1);
                // Header ledger line keyed on the bill value, mapping date, branch, party, contra,
                // debit and credit to their RFI columns.
                FTransLedgerData tobjSPData2 = new FTransLedgerData(0);
                tobjSPData2.Key = FCols.RFIBillValue.ToString();
                tobjSPData2.Date = FCols.RFIDate.ToString();
                tobjSPData2.BranchId = FCols.RFIBranchId.ToString();
                tobjSPData2.AccountId = FCols.RFIPartyId.ToString();
                tobjSPData2.ContraAccountId = FCols.RFIContraId.ToString();
                tobjSPData2.Debit = FCols.RFIDebit.ToString();
                tobjSPData2.Credit = FCols.RFICredit.ToString();
                objSPData._screenLevelLedgerList.Add(tobjSPData2);
                lstSPData.Add(objSPData);
            }
            // Body entry: four ledger lines and one stock ledger line, all addressed to tab J.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData objSPData = new ScreenLevelFunctionalityData(0);
                // Line-amount posting against the party: the credit is read from BDebit on tab J,
                // and the contra is the header contra account column described above.
                FTransLedgerData tobjSPData = new FTransLedgerData(0);
                tobjSPData.Key = FCols.BDebit.ToString();
                tobjSPData.Date = FCols.RFIDate.ToString();
                tobjSPData.BranchId = FCols.RFIBranchId.ToString();
                tobjSPData.AccountId = FCols.RFIPartyId.ToString();
                tobjSPData.ContraAccountId = DALDEFENColNames.ContraAccId.ToString();
                tobjSPData.Credit = FCols.BDebit.ToString();
                tobjSPData.CreditTabName = FTabs.TabJ.ToString();
                tobjSPData.Narration = FCols.BNarration.ToString();
                tobjSPData.NarrationTabName = FTabs.TabJ.ToString();
                objSPData.address = FTabs.TabJ.ToString();
                objSPData._screenLevelLedgerList.Add(tobjSPData);

                // The three tax lines repeat this shape, each pairing a body tax amount (BCGST,
                // BSGST, BIGST) with the matching header tax account as contra.
                FTransLedgerData tobjSPData1 = new FTransLedgerData(0);
                tobjSPData1.Key = FCols.BCGST.ToString();
                tobjSPData1.Date = FCols.RFIDate.ToString();
                tobjSPData1.BranchId = FCols.RFIBranchId.ToString();
                tobjSPData1.AccountId = FCols.RFIPartyId.ToString();
                tobjSPData1.ContraAccountId = FCols.RFICGSTAccount.ToString();
                tobjSPData1.Credit = FCols.BCGST.ToString();
                tobjSPData1.CreditTabName = FTabs.TabJ.ToString();
                tobjSPData1.Narration = FCols.BNarration.ToString();
                tobjSPData1.NarrationTabName = FTabs.TabJ.ToString();
                objSPData._screenLevelLedgerList.Add(tobjSPData1);

                FTransLedgerData tobjSPData2 = new FTransLedgerData(0);
                tobjSPData2.Key = FCols.BSGST.ToString();
                tobjSPData2.Date = FCols.RFIDate.ToString();
                tobjSPData2.BranchId = FCols.RFIBranchId.ToString();
                tobjSPData2.AccountId = FCols.RFIPartyId.ToString();
                tobjSPData2.ContraAccountId = FCols.RFISGSTAccount.ToString();
                tobjSPData2.Credit = FCols.BSGST.ToString();
                tobjSPData2.CreditTabName = FTabs.TabJ.ToString();
                tobjSPData2.Narration = FCols.BNarration.ToString();
                tobjSPData2.NarrationTabName = FTabs.TabJ.ToString();
                objSPData._screenLevelLedgerList.Add(tobjSPData2);

                FTransLedgerData tobjSPData3 = new FTransLedgerData(0);
                tobjSPData3.Key = FCols.BIGST.ToString();
                tobjSPData3.Date = FCols.RFIDate.ToString();
                tobjSPData3.BranchId = FCols.RFIBranchId.ToString();
                tobjSPData3.AccountId = FCols.RFIPartyId.ToString();
                tobjSPData3.ContraAccountId = FCols.RFIIGSTAccount.ToString();
                tobjSPData3.Credit = FCols.BIGST.ToString();
                tobjSPData3.CreditTabName = FTabs.TabJ.ToString();
                tobjSPData3.Narration = FCols.BNarration.ToString();
                tobjSPData3.NarrationTabName = FTabs.TabJ.ToString();
                objSPData._screenLevelLedgerList.Add(tobjSPData3);


                // Stock entry keyed on body quantity, taking the storage bin from the header and
                // barcodes and input quantity from tab J.
                FTransStockLedgerData msobjSPData = new FTransStockLedgerData(0);
                DALDEFENMenuHelper objMenu = new DALDEFENMenuHelper();
                // Barcode types come from the menu data captured by the constructor, which is an
                // empty FusilMenuItemData when the screen object was not a FusilBaseTrans.
                msobjSPData.TransBarcodeType = objMenu.GetTransBarcodeTypes(_fmData);
                msobjSPData.Key = FCols.BQty.ToString();
                msobjSPData.BinId = FCols.RFIBin.ToString();
                msobjSPData.BarcodeId = FCols.BBarcodes.ToString();
                msobjSPData.BarcodeIdTabName = FTabs.TabJ.ToString();
                msobjSPData.InputQty = FCols.BQty.ToString();
                msobjSPData.InputQtyTabName = FTabs.TabJ.ToString();
                objSPData._screenLevelStockLedgerList.Add(msobjSPData);
                lstSPData.Add(objSPData);
            }
            return lstSPData;
        }
    }
}
