/*
 * Describes the opening-balance voucher screen as data. GetSystemDefinedColumns adds the following
 * to a caller-supplied FTransFeaturesData: a voucher-series code, two header layout blocks, eight
 * header columns, and one body tab with six columns and a Delete menu item. Functionality then
 * reads that filled data and produces the ledger-posting mapping for the body tab. Functionality
 * only yields something once BfdList holds a tab, so it is meant to run after
 * GetSystemDefinedColumns on the same configData. The struct's only state is the context-menu
 * handler given to the body's menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPOpeningBalancesDesign
    {
        /// <summary>
        /// Context-menu handler handed to the body tab's Delete item.
        /// </summary>
        private IFContextMenu _icontextMenu;

        public FinERPOpeningBalancesDesign(object obj)
        {
            // The as-cast gives null rather than throwing when obj is not an IFContextMenu, and
            // that null is passed on to the menu item unchanged.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Adds to the lists of configData rather than replacing them, then returns it. Each
        /// column's index is the list's Count at the moment it is added. On empty lists the header
        /// columns get 0 to 7 and the body columns 0 to 5, and anything already present keeps its
        /// place ahead of them.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "OB";

            #region HEADER

            // Compact block at the Header address with height 25; no column here is assigned to
            // it.
            HFD header = new HFD(0);
            header.MaxHeaderHeight = 25;
            header.address = FTabs.Header.ToString();

            // Main header group box; every header column below is placed under its Address
            // address.
            HFD headerProps = new HFD(0);
            headerProps.MaxHeaderHeight = 300;
            headerProps.GridLength = 45;
            headerProps.GBName = "Header";
            headerProps.RowDefinitions = 0;
            headerProps.ColumnDefinitions = 0;
            headerProps.address = FTabs.Address.ToString();

            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), headerProps.address).colData);
            // The account column is the only one here given a group, TradePartyAssets, which is
            // passed through to FinAccount.
            configData.HeaderColsList.Add(new FinAccount(configData.HeaderColsList.Count(), headerProps.address, MstTypeGroups.TradePartyAssets).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), headerProps.address).colData);

            // headerProps is added ahead of header, so it sits at HfdList index 0 when the list
            // starts empty.
            configData.HfdList.Add(headerProps);
            configData.HfdList.Add(header);

            #endregion HEADER

            #region TABS

            #region TABS ThreeArea

            // Single body tab; its address is the same FTabs.Body string that Functionality uses
            // for the ledger mapping.
            BFD Body = new BFD(0);
            Body.TabName = "Body";
            Body.RequiredFooter = 1;
            Body.address = FTabs.Body.ToString();


            // The Delete item is tied to the body tab through the tab's address.
            CustomMenuItem cBodyDelete = new CustomMenuItem(_icontextMenu, "Delete");
            cBodyDelete.address = Body.address;

            Body._menuItemsList = new CustomMenuItem[] { cBodyDelete };

            Body.bodyColsList.Add(new FinROBodyAccount(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinContraAccount(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinDebit(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinCredit(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new DrCrSum(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinNarration(Body.bodyColsList.Count(), Body.address).colData);
            
            configData.BfdList.Add(Body);
            
            #endregion TABS ThreeArea
            
            #endregion TABS

            return configData;
        }
        
        #region FUNCTIONALITY

        /// <summary>
        /// Returns an empty list when configData has no body tab, so calling it before
        /// GetSystemDefinedColumns produces nothing.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> sldL = new List<ScreenLevelFunctionalityData>();

            #region LEDGERS
            if (configData.BfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData Body = new ScreenLevelFunctionalityData(0);
                Body.address = FTabs.Body.ToString();

                // The fields hold column names, not values. Date, BranchId and AccountId get no
                // tab name, while the contra account, credit, debit and narration fields each name
                // the Body tab.
                FTransLedgerData bfd1 = new FTransLedgerData(0);

                bfd1.Key = FinColNames.DrCrSum.ToString();
                bfd1.Date = FinColNames.Date.ToString();
                bfd1.BranchId = FinColNames.Branch.ToString();
                bfd1.AccountId = FinColNames.Party.ToString();
                bfd1.ContraAccountId = FinColNames.ContraAccount.ToString();
                bfd1.ContraAccountIdTabName = FTabs.Body.ToString();
                bfd1.Credit = FinColNames.Debit.ToString();
                bfd1.CreditTabName = FTabs.Body.ToString();
                bfd1.Debit = FinColNames.Credit.ToString();
                bfd1.DebitTabName = FTabs.Body.ToString();
                bfd1.Narration = FinColNames.Narration.ToString();
                bfd1.NarrationTabName = FTabs.Body.ToString();

                Body._screenLevelLedgerList.Add(bfd1);

                sldL.Add(Body);
            }
            #endregion LEDGERS

            return sldL;
        }

        #endregion FUNCTIONALITY
    }

}
