using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Builds the jewellery sales invoice screen (menu 9407): the header groups and product grid
    /// of the sales order design, with the grid on the B1 tab that the invoice screen reads, and
    /// the party, tax and stock rules a sale posts. The sales return design takes the same layout
    /// and the mirrored rules.
    /// </summary>
    public class JwlSIDesign
    {
        IFContextMenu _icontextMenu;
        LandevelMenuItemData _fmData;
        public JwlSIDesign(object obj)
        {
            if (obj is LandevelBaseTrans trans) _fmData = trans.FMData;
            else _fmData = new LandevelMenuItemData();
            _icontextMenu = obj as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            return GetColumns(configData, "SI", FTabs.B1.ToString());
        }

        /// <summary>
        /// Fills configData in place with the voucher series and the product grid at bodyAddress.
        /// </summary>
        internal FTransFeaturesData GetColumns(FTransFeaturesData configData, string viewSettings, string bodyAddress)
        {
            configData.DefaultVS = viewSettings;
            HFD _part1 = new HFD(0) { MaxHeaderHeight = 25.0, address = FTabs.H0.ToString() };
            int i = 0;
            configData.HeaderColsList.Add(new FIPay(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new FIDonotPostLedger(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new JwlEnableGrossWiseCalculation(++i, _part1.address).colData);
            HFD _part2 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 30, GBName = "Products", address = FTabs.H3.ToString(), RequiredValidation = false, RowDefinitions = 1 };
            int j = 0;
            configData.HeaderColsList.Add(new FHProductBarcode(++j, _part2.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++j, _part2.address).colData);
            configData.HeaderColsList.Add(new JwlAddProducts(++j, _part2.address).colData);
            HFD _part3 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 45, GBName = "Header", RowDefinitions = 0, ColumnDefinitions = 0, address = FTabs.H1.ToString() };
            int k = 0;
            configData.HeaderColsList.Add(new FIDate(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FITime(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlLocation(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlStorageBin(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIAccount(++k, _part3.address, true, Convert.ToInt32(MstTypeGroups.CL)).colData);
            configData.HeaderColsList.Add(new JwlContraAccount(++k, _part3.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.SL)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlPriceList(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++k, _part3.address).colData);
            HFD _part4 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 10, RowDefinitions = 0, ColumnDefinitions = 1, GBName = "Summary", address = FTabs.H2.ToString() };
            int l = 0;
            configData.HeaderColsList.Add(new JwlSIMetalType(++l, _part4.address, false, false).colData);
            configData.HeaderColsList.Add(new JwlGoldRate(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FICDCharges(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIPayments(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++l, _part4.address).colData);
            // The first group carries the header pending and ledger rules (see PartyFunctionality).
            configData.HfdList.Add(_part1);
            configData.HfdList.Add(_part2);
            configData.HfdList.Add(_part3);
            configData.HfdList.Add(_part4);

            BFD _itemslist = new BFD(1) { TabName = "Products", RequiredFooter = 1, address = bodyAddress, DontRequiredDefaultRow = 1 };
            _itemslist._menuItemsList = new CustomMenuItem[] { new CustomMenuItem(_icontextMenu, FMenuOptions.Delete) { address = _itemslist.address } };
            var g = 0;
            _itemslist.bodyColsList.Add(new FIProduct(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIColour(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FISize(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new JwlRack(++g, _itemslist.address, false, false).colData);
            _itemslist.bodyColsList.Add(new FIPartNo(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FIStyleNo(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FIQty(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGrossWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGivenPecentage(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlActualWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGoldAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstPercentage(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstGrams(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalWstAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlMakingCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalMakingCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlStonesDetails(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlCarat(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlStonesWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlStonesCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGoldWstWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIGMD(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIAV(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FICGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FICGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FISGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FISGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIIGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIIGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FINet(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIBarcodes(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FINarration(++g, _itemslist.address).colData);
            configData.BfdList.Add(_itemslist);
            return configData;
        }

        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return PartyFunctionality(configData, _fmData, FTabs.B1.ToString(), true);
        }

        /// <summary>
        /// The rules of a jewellery voucher with a party: the header pendings (a positive amount
        /// a debit pending, a negative one a credit pending) and the header ledger row, unless
        /// DonotPostLedger is ticked; the party's ledger rows for the grid's total and taxes
        /// (debited when partyDebit, as on a sale or purchase return, else credited); and the
        /// stock ledger of the grid's quantity (out when partyDebit, else in).
        /// </summary>
        internal static List<ScreenLevelFunctionalityData> PartyFunctionality(FTransFeaturesData configData, LandevelMenuItemData fmData, string bodyAddress, bool partyDebit)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();
            bool postLedger = !configData._headerData.GetBooleanTValue(JwlColNames.DonotPostLedger.ToString());
            if (configData.HfdList.Count() > 0 && postLedger)
            {
                ScreenLevelFunctionalityData header = new ScreenLevelFunctionalityData(0);
                header.address = configData.HfdList[0].address;
                header._screenLevelPendingsList.Add(new TransPendingsData(0) { PendingBranch = FCols.BranchId.ToString(), PendingBase = FCols.AccountId.ToString(), Key = FCols.Amount.ToString(), Condition = FConditions.GreaterThan.ToString(), ConditionValue = "0", PendingValue = FCols.Amount.ToString(), PendingType = Convert.ToInt32(PendingType.DEBIT) });
                header._screenLevelPendingsList.Add(new TransPendingsData(0) { PendingBranch = FCols.BranchId.ToString(), PendingBase = FCols.AccountId.ToString(), Key = FCols.Amount.ToString(), Condition = FConditions.LesserThan.ToString(), ConditionValue = "0", PendingValue = FCols.Amount.ToString(), PendingType = Convert.ToInt32(PendingType.CREDIT) });
                header._screenLevelLedgerList.Add(new FTransLedgerData(0) { Key = FCols.Key.ToString(), Date = FCols.Date.ToString(), BranchId = FCols.BranchId.ToString(), AccountId = FCols.AccountId.ToString(), ContraAccountId = FCols.ContraAccountId.ToString(), Debit = FCols.Debit.ToString(), Credit = FCols.Credit.ToString() });
                list.Add(header);
            }
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData body = new ScreenLevelFunctionalityData(0);
                body.address = bodyAddress;
                if (postLedger)
                {
                    // The grid total against the contra (sales or purchase) account, and each tax
                    // against its account column.
                    string[,] rows = { { FCols.Total.ToString(), JwlColNames.ContraAccId.ToString() }, { FCols.CGST.ToString(), FCols.BS.ToString() }, { FCols.SGST.ToString(), FCols.AS.ToString() }, { FCols.IGST.ToString(), FCols.AL.ToString() } };
                    for (int r = 0; r < rows.GetLength(0); r++)
                    {
                        FTransLedgerData ld = new FTransLedgerData(0) { Key = rows[r, 0], Date = FCols.Date.ToString(), BranchId = FCols.BranchId.ToString(), AccountId = FCols.AccountId.ToString(), ContraAccountId = rows[r, 1], Narration = FCols.Narration.ToString(), NarrationTabName = bodyAddress };
                        if (partyDebit) { ld.Debit = rows[r, 0]; ld.DebitTabName = bodyAddress; }
                        else { ld.Credit = rows[r, 0]; ld.CreditTabName = bodyAddress; }
                        body._screenLevelLedgerList.Add(ld);
                    }
                }
                FTransStockLedgerData sl = new FTransStockLedgerData(0);
                sl.TransBarcodeType = new JwlMenuHelper().GetTransBarcodeTypes(fmData);
                sl.BinId = FCols.BinId.ToString();
                sl.Key = FCols.Qty.ToString();
                sl.BarcodeId = FCols.BarcodeId.ToString();
                sl.BarcodeIdTabName = bodyAddress;
                if (partyDebit) { sl.OutputQty = FCols.Qty.ToString(); sl.OutputQtyTabName = bodyAddress; }
                else { sl.InputQty = FCols.Qty.ToString(); sl.InputQtyTabName = bodyAddress; }
                body._screenLevelStockLedgerList.Add(sl);
                list.Add(body);
            }
            return list;
        }
    }
}
