/*
 * Describes a cash payment voucher screen and the ledger postings it produces.
 * GetSystemDefinedColumns fills the passed FTransFeaturesData with three header groups and one
 * body group. Each column descriptor gets an index equal to its list's count at insertion time,
 * and an address string that ties it to its group. Functionality then reads the same configData.
 * When a body group exists, it returns one entry with five ledger mappings that name, as
 * column-name strings, which columns supply date, branch, account, contra account, credit amount
 * and narration. The context menu given to the constructor becomes the body's Delete item.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPCashPaymentsDesign
    {
        /// <summary>
        /// Holds the constructor argument cast with `as`, so it is null whenever that argument does
        /// not implement IFContextMenu; the body group's Delete menu item receives it as is.
        /// </summary>
        private IFContextMenu _icontextMenu;
        public FinERPCashPaymentsDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Appends to configData's lists rather than replacing them, so a second call on the same
        /// object adds every group and column again, with indices continuing from the existing
        /// counts.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "CP";

            #region Header Details
            // Group with one column only: the inclusive column is added here first, although the
            // group itself is added to HfdList last.
            var HGB = new HFD(0)
            {
                MaxHeaderHeight = 25d,
                address = FTabs.Hfd.ToString()
            };

            // Each header column's index is the HeaderColsList count before it is added; starting
            // from an empty list, FinInclusive gets 0, FinDate 1, FinRemarks 13 and FinBillValue
            // 16, so inserting or reordering a line shifts every later index.
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), HGB.address).colData);
            #endregion Header Details

            #region FGB
            // Header group named "Header", with a taller maximum height and larger GridLength than
            // the summary group; every column added below shares its address.
            var FGB = new HFD(0)
            {
                MaxHeaderHeight = 300d,
                GridLength = 30d,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.Fgb.ToString()
            };
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinCashAccount(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), FGB.address).colData);
            // Added with the same index and address pattern as its neighbours; its position
            // decides its index (8 when the list starts empty).
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), FGB.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), FGB.address).colData);
            #endregion FGB

            #region SGB
            // Summary group differs from the header group in GridLength and in ColumnDefinitions,
            // which is 1 here against 0 there.
            var SGB = new HFD(0)
            {
                MaxHeaderHeight = 300d,
                GridLength = 10d,
                GBName = "Summary",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.Sgb.ToString()
            };
            // Round-off type, round-off and bill value continue the shared header index sequence
            // rather than restarting, because they go into the same HeaderColsList.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), SGB.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), SGB.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), SGB.address).colData);
            #endregion SGB

            #region Adding Header Details
            // HfdList order is FGB, SGB, HGB, which is not the order in which their columns were
            // indexed; each column is linked to its group by address, not by position.
            configData.HfdList.Add(FGB);
            configData.HfdList.Add(SGB);
            configData.HfdList.Add(HGB);
            #endregion Adding Header Details

            #region Body Details

            #region BGB
            // The single body group, with RequiredFooter set to 1; its columns go into the group's
            // own bodyColsList instead of configData's header list.
            var BGB = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.Bgb.ToString()
            };
            // The Delete item carries the body's address so it is bound to this group; if the
            // constructor's cast failed, it is built with a null menu.
            var cMItem = new CustomMenuItem(_icontextMenu, "Delete") { address = BGB.address };
            BGB._menuItemsList = new CustomMenuItem[1] { cMItem };
            #endregion BGB

            #region TBD

            #region Ledger1
            // Body indices are counted from BGB's own list, independent of the header; starting
            // empty, FinROCashAccount is 0, FinAV 3, FinNet 10 and FinNarration 17.
            BGB.bodyColsList.Add(new FinROCashAccount(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinContraAccount(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinAmountCr(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinAV(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinCGSTRate(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinCGST(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinSGSTRate(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinSGST(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinIGSTRate(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinIGST(BGB.bodyColsList.Count(), BGB.address).colData);
            BGB.bodyColsList.Add(new FinNet(BGB.bodyColsList.Count(), BGB.address).colData);
            // The instrument and charges columns are the only ones built with the extra true
            // argument.
            BGB.bodyColsList.Add(new FinInstrumentType(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinInstrumentNo(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinInstrumentDate(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinInstrumentDetails(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinChargesAccount(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinCharges(BGB.bodyColsList.Count(), BGB.address, true).colData);
            BGB.bodyColsList.Add(new FinNarration(BGB.bodyColsList.Count(), BGB.address).colData);
            #endregion Ledger1
            #endregion TBD

            #region Adding BGB
            // The body group is added only after all its columns and its menu are set, so
            // Functionality finds a complete group.
            configData.BfdList.Add(BGB);
            #endregion Adding BGB
            #endregion Body Details

            return configData;
        }
        /// <summary>
        /// Returns a new list each call, empty when BfdList holds no groups; the ledger mappings
        /// reference columns defined by GetSystemDefinedColumns by name only.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var functionalityList = new List<ScreenLevelFunctionalityData>();
            if (configData.BfdList.Count > 0)
            {
                // One functionality entry, addressed to the body group, holds all five ledger
                // mappings.
                var data = new ScreenLevelFunctionalityData((object)0)
                {
                    address = FTabs.Bgb.ToString()
                };

                #region ScreenLevelLedgerData
                #region charges ledger
                // Charges posting: keyed and credited on the Charges column, with CashAccount as
                // account and ChargesAccount from the body as contra; the date and branch names
                // are header columns.
                var scLedgerChrg = new FTransLedgerData(0)
                {
                    Key = FinColNames.Charges.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CashAccount.ToString(),
                    ContraAccountId = FinColNames.ChargesAccount.ToString(),
                    ContraAccountIdTabName = FTabs.Bgb.ToString(),
                    Credit = FinColNames.Charges.ToString(),
                    CreditTabName = FTabs.Bgb.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Bgb.ToString()
                };
                data._screenLevelLedgerList.Add(scLedgerChrg);
                #endregion charges ledger

                #region AV ledger
                // Same shape as the charges mapping, but it credits the AV column against the
                // body's ContraAccount.
                var scLedgerAV = new FTransLedgerData(0)
                {
                    Key = FinColNames.AV.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CashAccount.ToString(),
                    ContraAccountId = FinColNames.ContraAccount.ToString(),
                    ContraAccountIdTabName = FTabs.Bgb.ToString(),
                    Credit = FinColNames.AV.ToString(),
                    CreditTabName = FTabs.Bgb.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Bgb.ToString()
                };
                data._screenLevelLedgerList.Add(scLedgerAV);
                #endregion AV ledger

                #region CGST ledger
                // Unlike the charges and AV mappings, the tax mappings set no
                // ContraAccountIdTabName; their contra columns (CGSTAccount here) are defined in
                // the header group, while the credited amount still comes from the body.
                var scLedgerCGST = new FTransLedgerData(0)
                {
                    Key = FinColNames.CGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CashAccount.ToString(),
                    ContraAccountId = FinColNames.CGSTAccount.ToString(),
                    Credit = FinColNames.CGST.ToString(),
                    CreditTabName = FTabs.Bgb.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Bgb.ToString()
                };
                data._screenLevelLedgerList.Add(scLedgerCGST);
                #endregion CGST ledger

                #region SGST ledger
                // SGST posting follows the CGST pattern, pairing the body SGST amount with the
                // header SGSTAccount.
                var scLedgerSGST = new FTransLedgerData(0)
                {
                    Key = FinColNames.SGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CashAccount.ToString(),
                    ContraAccountId = FinColNames.SGSTAccount.ToString(),
                    Credit = FinColNames.SGST.ToString(),
                    CreditTabName = FTabs.Bgb.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Bgb.ToString()
                };
                data._screenLevelLedgerList.Add(scLedgerSGST);
                #endregion SGST ledger

                #region IGST ledger
                // IGST posting follows the same pattern with the IGST amount and IGSTAccount
                // columns.
                var scLedgerIGST = new FTransLedgerData(0)
                {
                    Key = FinColNames.IGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CashAccount.ToString(),
                    ContraAccountId = FinColNames.IGSTAccount.ToString(),
                    Credit = FinColNames.IGST.ToString(),
                    CreditTabName = FTabs.Bgb.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Bgb.ToString()
                };
                data._screenLevelLedgerList.Add(scLedgerIGST);
                #endregion IGST ledger
                #endregion ScreenLevelLedgerData

                // The entry is added only inside the BfdList check, so the returned list holds
                // either zero or one item.
                functionalityList.Add(data);
            }
            return functionalityList;
        }
    }
}
