/*
 * Fills a contra-entry transaction configuration and derives its single ledger posting rule.
 * GetSystemDefinedColumns writes the voucher code "CE" into the passed FTransFeaturesData and
 * returns it. It adds a seven-column main header group, an abra group with no columns, and an
 * eight-column body grid with a Delete menu item. Functionality then reads that object and, when a
 * body grid exists, returns one sled record with one ledger entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Microsoft.Win32;
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPContraEntriesDesign
    {
        /// <summary>
        /// Null when the constructor argument does not implement IFContextMenu, or when the struct
        /// is created without that constructor; it is passed on to the Delete menu item.
        /// </summary>
        IFContextMenu _icontextMenu;
        public FinERPContraEntriesDesign(object obj)
        {
            _icontextMenu = (obj as IFContextMenu);
        }

        /// <summary>
        /// Header columns take HeaderColsList's count as their index, so with an empty list they
        /// run from FinDate at 0 to FinRemarks at 6; unlike the cash-receipt design, no
        /// FinInclusive column comes first.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "CE";

            #region Header Data Implementations

            // The abra group is created and registered but receives no columns.
            var hfd = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.abra.ToString()
            };

            var hfdHCM = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.HCM.ToString()
            };
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), hfdHCM.address).colData);

            // Registration order here is HCM before abra, the reverse of the cash-receipt design.
            configData.HfdList.Add(hfdHCM);
            configData.HfdList.Add(hfd);

            #endregion

            #region Body Data Implementation

            //Body Data Implementation
            var bfd = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.sled.ToString(),
            };
            CustomMenuItem custhisMI = new CustomMenuItem(_icontextMenu, "Delete");
            custhisMI.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { custhisMI };

            // Body columns are indexed by bodyColsList's count, running from 0 to 7 when the list
            // starts empty.
            bfd.bodyColsList.Add(new FinBodyAccount(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinContraAccount(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinAmountDr(bfd.bodyColsList.Count(), bfd.address).colData);
            // The third argument is true for instrument type and details but false for instrument
            // number and date.
            bfd.bodyColsList.Add(new FinInstrumentType(bfd.bodyColsList.Count(), bfd.address,true).colData);
            bfd.bodyColsList.Add(new FinInstrumentNo(bfd.bodyColsList.Count(), bfd.address, false).colData);
            bfd.bodyColsList.Add(new FinInstrumentDate(bfd.bodyColsList.Count(), bfd.address, false).colData);
            bfd.bodyColsList.Add(new FinInstrumentDetails(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinNarration(bfd.bodyColsList.Count(), bfd.address).colData);
            configData.BfdList.Add(bfd);
            #endregion

            return configData;
        }

        /// <summary>
        /// Returns an empty list when BfdList is empty, so GetSystemDefinedColumns must fill
        /// configData first.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> sldList = new List<ScreenLevelFunctionalityData>();

            if (configData.HfdList.Count() > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData sld = new ScreenLevelFunctionalityData(0);
                sld.address = FTabs.sled.ToString();

                /* Ledger Posting Data */
                FTransLedgerData tld1 = new FTransLedgerData(0);
                // The single entry debits Amount between the row's Account and ContraAccount.
                // Unlike the cash-receipt entries, AccountId here also names the sled tab, while
                // Date and Branch carry no tab name.
                tld1.Key = FinColNames.Amount.ToString();
                tld1.Date = FinColNames.Date.ToString();
                tld1.BranchId = FinColNames.Branch.ToString();
                tld1.AccountId = FinColNames.Account.ToString();
                tld1.AccountIdTabName = FTabs.sled.ToString();
                tld1.ContraAccountId = FinColNames.ContraAccount.ToString();
                tld1.ContraAccountIdTabName = FTabs.sled.ToString();
                tld1.Debit = FinColNames.Amount.ToString();
                tld1.DebitTabName = FTabs.sled.ToString();
                tld1.Narration = FinColNames.Narration.ToString();
                tld1.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld1);

                sldList.Add(sld);
            }
            return sldList;
        }
    }
}
