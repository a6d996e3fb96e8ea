/*
 * Does four jobs for the voucher and hotel screens: it reads a room's status for check-in or
 * check-out, hides header panels on imported or special screens, keeps a copy of a voucher before
 * it is edited, and cancels vouchers. Every database call goes through dch.GetResultFromDataBase,
 * which takes a procedure name, an XElement of parameters and a transaction-type string, and
 * returns a string that is empty or XML. The header methods keep only the StackPanels whose names
 * appear in a fixed list and collapse every other panel. Cancelling needs three calls in order,
 * linked by the cancelTransId field: TransactionsCancellationProcess finds the voucher and asks
 * the user, GetCancelledXelementForUpdate builds the cancellation record, and
 * GetCancelVoucherDataInsertionAndVoucherStatusUpdation stores it and clears the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Xml.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;


using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using DevExpress.Xpf.PivotGrid;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        TrailVersionHelper tvh;
        /// <summary>
        /// ListHelper is created here rather than in the constructor, so it exists before the
        /// constructor body runs; GetPartyListWithCashAndBankAccountsBasedOnBranch reads its master
        /// lists through it.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Builds the XElements for the edited-voucher copy and for the cancellation record from
        /// menu item, series, number and transaction id.
        /// </summary>
        VoucherDataHelper vdh;
        private List<MstType> roundoffTypeList;
        private List<MstType> vehicleGroupList;
        private List<MstType> customerGroupList;
        private List<PartyMstData> partyMstDataList;
        private List<CommonMstData> commonMstDataList;
        private List<ItemMstData> itemMstDataList;
        private List<MstType> classGroupList;
        private List<MstType> productsGroupList;
        private List<BarcodePolicyMstData> barCodePolicyMstDataList;
        /// <summary>
        /// The only way this part of the class reaches the database.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Set only by SetBranchWhenImporting; it holds a reference to the caller's object, not a
        /// copy.
        /// </summary>
        private CommonMstData _branch;
        VoucherSeriesNoDisplayHelper vsdh;
        MSGHelper msh;
        SequenceHelper sh;
        string column = String.Empty;
        int typeId = 0;
        bool focusApplied = false;
        /// <summary>
        /// Every helper except lh is created here, so each ConfigurationHelper has its own set and
        /// shares nothing with other instances.
        /// </summary>
        public ConfigurationHelper()
        {
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();
            vsdh = new VoucherSeriesNoDisplayHelper();
            // msh starts as the default of MSGHelper, but the methods in this part of the class
            // create their own MSGHelper whenever they show a message.
            msh = default(MSGHelper);
            sh = new SequenceHelper();
        }
        /// <summary>
        /// Sends RoomData with a RoomId attribute to the procedure named by
        /// SPName.GetRoomCurrentStatusToCheckin and reads the reply as an integer status.
        /// </summary>
        public int GetRoomCurrentStatusToCheckin(long roomId)
        {
            int statusId = 0;
            XElement xelementFromJournalsData = new XElement("RoomData", new XAttribute("RoomId", roomId));
            // The procedure and the transaction type both come from enum members turned into
            // strings, so renaming either member changes the name sent to the database.
            string data = dch.GetResultFromDataBase(SPName.GetRoomCurrentStatusToCheckin.ToString(), xelementFromJournalsData, TransType.GetRoomCurrentStatusToCheckin.ToString());
            if (!string.IsNullOrEmpty(data))
            {
                // int.TryParse sets statusId to 0 when it fails, so a reply of "3" gives 3 while
                // "abc" gives 0. An empty reply also gives 0, so a 0 cannot be told apart from a
                // real status of 0.
                int.TryParse(data, out statusId);
            }
            return statusId;
        }
        /// <summary>
        /// Works the same way as the check-in query, but it also sends the check-in transaction id.
        /// The status therefore applies to one particular stay in the room.
        /// </summary>
        public int GetRoomCurrentStatusToCheckout(long roomId, long checkinTransId)
        {
            int statusId = 0;
            XElement xelementFromJournalsData = new XElement("RoomData",
                new XAttribute("RoomId", roomId),
                new XAttribute("RoomCheckinTransId", checkinTransId)
                );
            string data = dch.GetResultFromDataBase(SPName.GetRoomCurrentStatusToCheckout.ToString(), xelementFromJournalsData, TransType.GetRoomCurrentStatusToCheckout.ToString());
            if (!string.IsNullOrEmpty(data))
            {
                int.TryParse(data, out statusId);
            }
            return statusId;
        }
        /// <summary>
        /// Hides every direct StackPanel child of the header whose name is not in the import list.
        /// Panels whose names are in the list keep their current visibility, because this method
        /// only collapses panels and never shows one.
        /// </summary>
        public void SetHeaderFieldsVisibilityCollapsedWhenImporting(WrapPanel wpHeader)
        {
            if (wpHeader != null)
            {
                // OfType skips children that are not StackPanels, and panels nested inside other
                // containers are never looked at.
                var stackPanelList = wpHeader.Children.OfType<StackPanel>().ToList();
                if (stackPanelList != null && stackPanelList.Count > 0)
                {
                    foreach (var sp in stackPanelList)
                    {
                        // The list is rebuilt for each panel, and the test is an exact,
                        // case-sensitive string match. A panel named spBranch stays as it is,
                        // while a panel named spbranch is collapsed.
                        var existingList = GetHeaderFieldsVisibilityColumnsList().Where(x => x.Equals(sp.Name)).ToList();
                        // An unnamed panel has an empty Name, which matches no entry in the list,
                        // so it is collapsed as well.
                        if (existingList.Count == 0)
                        {
                            var spFound = stackPanelList.Where(x => x.Name.Equals(sp.Name)).ToList();
                            if (spFound != null && spFound.Count > 0)
                            {
                                // Only the first panel with this name is collapsed, because
                                // spFound is searched from the start of the list in every pass.
                                spFound[0].Visibility = Visibility.Collapsed;
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Uses the same steps as the import method but keeps only the short EWA list. On these
        /// screens even spPriceList or spCurrency panels are collapsed.
        /// </summary>
        public void SetHeaderFieldsVisibilityForEWA(WrapPanel wpHeader)
        {
            if (wpHeader != null)
            {
                var stackPanelList = wpHeader.Children.OfType<StackPanel>().ToList();
                if (stackPanelList != null && stackPanelList.Count > 0)
                {
                    foreach (var sp in stackPanelList)
                    {
                        var existingList = GetHeaderFieldsVisibilityColumnsListForEWA().Where(x => x.Equals(sp.Name)).ToList();
                        if (existingList.Count == 0)
                        {
                            var spFound = stackPanelList.Where(x => x.Name.Equals(sp.Name)).ToList();
                            if (spFound != null && spFound.Count > 0)
                            {
                                spFound[0].Visibility = Visibility.Collapsed;
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Works like the import method but checks names against the finance list.
        /// </summary>
        public void SetHeaderFieldsVisibilityCollapsedWhenImportingForFinance(WrapPanel wpHeader)
        {
            if (wpHeader != null)
            {
                var stackPanelList = wpHeader.Children.OfType<StackPanel>().ToList();
                if (stackPanelList != null && stackPanelList.Count > 0)
                {
                    foreach (var sp in stackPanelList)
                    {
                        var existingList = GetHeaderFieldsVisibilityColumnsListForFinance().Where(x => x.Equals(sp.Name)).ToList();
                        if (existingList.Count == 0)
                        {
                            var spFound = stackPanelList.Where(x => x.Name.Equals(sp.Name)).ToList();
                            if (spFound != null && spFound.Count > 0)
                            {
                                // Select runs its assignment only because ToList forces it to run,
                                // so every panel with a matching name is collapsed, not just the
                                // first.
                                spFound.Select(x => x.Visibility = Visibility.Collapsed).ToList();
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Finance MJE screens use the same steps, and their list also keeps spAccount.
        /// </summary>
        public void SetHeaderFieldsVisibilityCollapsedWhenImportingForFinanceMJE(WrapPanel wpHeader)
        {
            if (wpHeader != null)
            {
                var stackPanelList = wpHeader.Children.OfType<StackPanel>().ToList();
                if (stackPanelList != null && stackPanelList.Count > 0)
                {
                    foreach (var sp in stackPanelList)
                    {
                        var existingList = GetHeaderFieldsVisibilityColumnsListForFinanceMJE().Where(x => x.Equals(sp.Name)).ToList();
                        if (existingList.Count == 0)
                        {
                            var spFound = stackPanelList.Where(x => x.Name.Equals(sp.Name)).ToList();
                            if (spFound != null && spFound.Count > 0)
                            {
                                // Like the finance method, this collapses every panel that has the
                                // same name.
                                spFound.Select(x => x.Visibility = Visibility.Collapsed).ToList();
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// The panel names kept when importing. spPriceList is added only while
        /// EnablePartyWisePriceListInSales is off, so with that option on the price list panel is
        /// collapsed on import.
        /// </summary>
        private List<string> GetHeaderFieldsVisibilityColumnsList()
        {
            List<string> spList = new List<string>();

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spStorageBin");
            spList.Add("spTransitBin");
            spList.Add("spContraAccount");
            spList.Add("spLabourAccount");
            spList.Add("spTaxClass");
            // The option is read each time the list is built, so a change to it affects the next
            // header pass without any restart.
            if(!LoginUserOptions.EnablePartyWisePriceListInSales) spList.Add("spPriceList");
            spList.Add("spCurrency");
            spList.Add("spFromLocation");
            spList.Add("spToLocation");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spToStorageBin");
            spList.Add("spBarcodePolicy");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spCustomerGroup");
            spList.Add("spAcademicYear");
            spList.Add("spPaymentAccount");//Listed for Finance Grids
            spList.Add("spPenalityAccount");
            spList.Add("spBankAccount");
            spList.Add("spUPIAccount");
            spList.Add("spExSalesAccount");
            spList.Add("spCostingExRate");

            return spList;
        }

        /// <summary>
        /// The EWA screen keeps only eight header panels: date, branch, academic year, reference
        /// bill number and date, voucher type, executive and remarks.
        /// </summary>
        private List<string> GetHeaderFieldsVisibilityColumnsListForEWA()
        {
            List<string> spList = new List<string>();

            spList.Add("spDate");
            spList.Add("spBranch");
            spList.Add("spAcademicYear");
            spList.Add("spRefBillNo");
            spList.Add("spRefBillDate");
            spList.Add("spVoucherType");
            spList.Add("spExecutive");
            spList.Add("spRemarks");

            return spList;
        }

        /// <summary>
        /// Compared with the import list, this list adds spChqueAccount and spVoucherType, always
        /// keeps spPriceList, and leaves out spTransitBin, spContraAccount, spAcademicYear and the
        /// payment, penalty, bank, UPI, export-sales and costing-rate entries.
        /// </summary>
        private List<string> GetHeaderFieldsVisibilityColumnsListForFinance()
        {
            List<string> spList = new List<string>();
            //Using Journals
            //Cash/Bank Receipts
            //Cash/Bank Payment
            //Debit/Credit Memo
            //Memo Bank
            //ReceiptJournals

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spStorageBin");
            spList.Add("spLabourAccount");
            spList.Add("spTaxClass");
            spList.Add("spPriceList");
            spList.Add("spCurrency");
            spList.Add("spFromLocation");
            spList.Add("spToLocation");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spToStorageBin");
            spList.Add("spBarcodePolicy");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spChqueAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spCustomerGroup");
            spList.Add("spVoucherType");

            return spList;
        }

        /// <summary>
        /// Contains the same names as the finance list plus spAccount. The order of entries does
        /// not matter, because the lists are only used to test whether a name is present.
        /// </summary>
        private List<string> GetHeaderFieldsVisibilityColumnsListForFinanceMJE()
        {
            List<string> spList = new List<string>();
            //Using Journals
            //Cash/Bank Receipts
            //Cash/Bank Payment
            //Debit/Credit Memo
            //Memo Bank
            //ReceiptJournals

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spStorageBin");
            spList.Add("spAccount");
            spList.Add("spLabourAccount");
            spList.Add("spTaxClass");
            spList.Add("spPriceList");
            spList.Add("spCurrency");
            spList.Add("spFromLocation");
            spList.Add("spToLocation");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spToStorageBin");
            spList.Add("spBarcodePolicy");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spChqueAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spCustomerGroup");
            spList.Add("spVoucherType");

            return spList;
        }

        /// <summary>
        /// Like the import list, but it adds spParty and spExecutive and always keeps spPriceList,
        /// because no option is checked here.
        /// </summary>
        private List<string> GetHeaderFieldsVisibilityColumnsListForAuto()
        {
            List<string> spList = new List<string>();

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spParty");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spStorageBin");
            spList.Add("spTransitBin");//Added only for order to Sales Outward Header Fields
            spList.Add("spContraAccount");
            spList.Add("spTaxClass");
            spList.Add("spPriceList");
            spList.Add("spExecutive");
            spList.Add("spCurrency");
            spList.Add("spFromLocation");
            spList.Add("spToLocation");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spToStorageBin");
            spList.Add("spBarcodePolicy");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");

            return spList;
        }

        /// <summary>
        /// The widest header list. Compared with the import list it adds spExecutive, spCopyVNo,
        /// the two discount rates, spConsignmentNoFill, spDamagedBin, spVehicleGroup and
        /// spExpiryDate. spPriceList depends on the same price-list option.
        /// </summary>
        private List<string> GetHeaderFieldsList()
        {
            List<string> spList = new List<string>();

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spFromLocation");
            spList.Add("spLabourAccount");
            spList.Add("spToLocation");
            spList.Add("spToStorageBin");
            spList.Add("spStorageBin");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spTaxClass");
            spList.Add("spContraAccount");
            if(!LoginUserOptions.EnablePartyWisePriceListInSales) spList.Add("spPriceList");
            spList.Add("spBarcodePolicy");
            spList.Add("spExecutive");
            spList.Add("spCopyVNo");
            spList.Add("spCurrency");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spDiscRate");
            spList.Add("spAddlDiscRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spConsignmentNoFill");
            spList.Add("spTransitBin");
            spList.Add("spDamagedBin");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spVehicleGroup");
            spList.Add("spCustomerGroup");
            spList.Add("spAcademicYear");
            spList.Add("spPaymentAccount");//Listed for Finance Grids
            spList.Add("spPenalityAccount");
            spList.Add("spBankAccount");
            spList.Add("spUPIAccount");
            spList.Add("spExSalesAccount");
            spList.Add("spCostingExRate");
            spList.Add("spExpiryDate");

            return spList;
        }

        /// <summary>
        /// Adds spParty and always keeps spPriceList. It covers stock, discount and account panels
        /// but has none of the VAT, group or finance account entries.
        /// </summary>
        private List<string> GetHeaderFieldsListForAuto()
        {
            List<string> spList = new List<string>();

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spParty");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spFromLocation");
            spList.Add("spToLocation");
            spList.Add("spToStorageBin");
            spList.Add("spTransitBin");
            spList.Add("spStorageBin");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spTaxClass");
            spList.Add("spContraAccount");
            spList.Add("spPriceList");
            spList.Add("spBarcodePolicy");
            spList.Add("spExecutive");
            spList.Add("spCopyVNo");
            spList.Add("spCurrency");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spDiscRate");
            spList.Add("spAddlDiscRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spConsignmentNoFill");
            spList.Add("spTransitBin");
            spList.Add("spDamagedBin");//Order to Delivery

            return spList;
        }

        /// <summary>
        /// The full header list for finance screens. It keeps spChqueAccount and spVoucherType, and
        /// spPriceList is always included.
        /// </summary>
        private List<string> GetHeaderFieldsListForFinance()
        {
            List<string> spList = new List<string>();
            //Using Journals
            //Cash/Bank Receipts
            //Cash/Bank Payment
            //Debit/Credit Memo
            //Memo Bank
            //ReceiptJournals

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spFromLocation");
            spList.Add("spLabourAccount");
            spList.Add("spToLocation");
            spList.Add("spToStorageBin");
            spList.Add("spStorageBin");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spTaxClass");
            spList.Add("spPriceList");
            spList.Add("spBarcodePolicy");
            spList.Add("spExecutive");
            spList.Add("spCopyVNo");
            spList.Add("spCurrency");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spDiscRate");
            spList.Add("spAddlDiscRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spChqueAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spConsignmentNoFill");
            spList.Add("spTransitBin");
            spList.Add("spDamagedBin");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spVehicleGroup");
            spList.Add("spCustomerGroup");
            spList.Add("spVoucherType");

            return spList;
        }
        /// <summary>
        /// The finance header list with spAccount added, for MJE screens.
        /// </summary>
        private List<string> GetHeaderFieldsListForFinanceMJE()
        {
            List<string> spList = new List<string>();
            //Using Journals
            //Cash/Bank Receipts
            //Cash/Bank Payment
            //Debit/Credit Memo
            //Memo Bank
            //ReceiptJournals

            spList.Add("spAsAtDate");
            spList.Add("spBranch");
            spList.Add("spToBranch");
            spList.Add("spLocation");
            spList.Add("spFromLocation");
            spList.Add("spLabourAccount");
            spList.Add("spToLocation");
            spList.Add("spToStorageBin");
            spList.Add("spStorageBin");
            spList.Add("spAcceptedBin");
            spList.Add("spRejectedBin");
            spList.Add("spTaxClass");
            spList.Add("spAccount");
            spList.Add("spPriceList");
            spList.Add("spBarcodePolicy");
            spList.Add("spExecutive");
            spList.Add("spCopyVNo");
            spList.Add("spCurrency");
            spList.Add("spExchangeRateType");
            spList.Add("spExchangeRate");
            spList.Add("spDiscRate");
            spList.Add("spAddlDiscRate");
            spList.Add("spSalesAccount");
            spList.Add("spCashAccount");
            spList.Add("spCardAccount");
            spList.Add("spChqueAccount");
            spList.Add("spLoyalityAccount");
            spList.Add("spDiscPercentage");
            spList.Add("spConsignmentNoFill");
            spList.Add("spTransitBin");
            spList.Add("spDamagedBin");
            spList.Add("spVATAccount");
            spList.Add("spDisbursementAccount");
            spList.Add("spVehicleGroup");
            spList.Add("spCustomerGroup");
            spList.Add("spVoucherType");

            return spList;
        }
        /// <summary>
        /// Replaces any branch stored earlier, so the last call before an import decides which
        /// branch is held.
        /// </summary>
        public void SetBranchWhenImporting(CommonMstData branch)
        {
            _branch = branch;
        }
        /// <summary>
        /// The section and node names of a saved report layout, under the name the RalbeFen
        /// reports use (the names of ReportConfigEnum).
        /// </summary>
        public enum ConfigKeyValues
        {
            /// <summary>
            /// The members are numbered 0 to 7 in the order they are declared, so adding a member
            /// in the middle shifts the number of every member after it.
            /// </summary>
            StandardColumns,
            FormulaColumn,
            GroupByData,
            GroupByKeys,
            GroupByValues,
            Conditions,
            ColumnColor,
            RowColor
        }

        /// <summary>
        /// Only the branch id is passed on, and a new VSDisplayHelper is created on every call.
        /// </summary>
        public long GetPendingIdForARequiredBranchAndUserId(long branchId)
        {
            return new ZendaVan.BriroRen.TransHelper.VSDisplayHelper().GetMaxPendingId(branchId);
        }

        /// <summary>
        /// Keeps the voucher as it stood before an edit: its stored state (spName, Select_MaxId)
        /// is added to the edited voucher's element and inserted with SP_GetEditXML, as the retail
        /// sales invoice does. A failure leaves the edit going on.
        /// </summary>
        public void VoucherEditInsertionProcess(FusilMenuItemData fmData, string vs, int vn, long transId, string spName)
        {
            try
            {
                // Identifies the voucher by menu item, series and number; the transaction id is
                // used only for the edited-voucher element below.
                XElement filter = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", fmData.MenuItemId),
                        new XAttribute("VS", vs),
                        new XAttribute("VN", vn)));
                // Select_MaxId is taken from PrivoLia.TransType, not from the TransType used
                // elsewhere in this class.
                string results = dch.GetResultFromDataBase(spName, filter, PrivoLia.TransType.Select_MaxId.ToString());
                if (!string.IsNullOrEmpty(results))
                {
                    // The reply must be well-formed XML; a parse error drops into the empty catch
                    // and nothing is inserted.
                    XElement stored = XElement.Parse(results);
                    // A root element with no children means there is no stored state to keep, so
                    // the insert is skipped.
                    if (stored.HasElements)
                    {
                        XElement editTransXEle = vdh.GetEditedVoucherDataXElement(fmData.MenuItemId, vs, vn, transId);
                        // The stored data becomes a child of the edited-voucher element, so a
                        // single SP_GetEditXML call saves both.
                        editTransXEle.Add(stored);
                        // The reply of the insert is not checked.
                        dch.GetResultFromDataBase(SPName.SP_GetEditXML.ToString(), editTransXEle, TransType.Insert.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The "saved" message is shown unless the voucher is being printed and the option
        /// DoNotShowSavePromptWhenPrinting is on.
        /// </summary>
        public bool IsSaveMsgPromtTobeShow(bool printMode)
        {
            // When printMode is false the option is not read at all, because && stops after its
            // first operand.
            return !(printMode && LoginUserOptions.DoNotShowSavePromptWhenPrinting);
        }
        /// <summary>
        /// Holds the voucher that the user confirmed for cancelling, from the lookup until the
        /// record is stored. It is 0 whenever no confirmed voucher is waiting.
        /// </summary>
        private long cancelTransId;

        /// <summary>
        /// Finds the voucher to cancel (spName, GetVoucherDataForCancel) and asks before
        /// cancelling it. Return codes as TransactionsDeletionProcess: 1 the user confirmed, 2 the
        /// user answered No, 3 no voucher was found for the series and number; 0 a failed call.
        /// GetCancelledXelementForUpdate then takes the voucher found.
        /// </summary>
        public int TransactionsCancellationProcess(FusilMenuItemData fmData, string vs, int vno, string spName)
        {
            int result = 0;
            // Cleared before each lookup, so a voucher confirmed in an earlier attempt cannot be
            // cancelled by a later attempt that fails or is declined.
            cancelTransId = 0;
            MSGHelper msgh = new MSGHelper();
            try
            {
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("VS", vs),
                    new XAttribute("VN", vno)));
                string resultMsg = dch.GetResultFromDataBase(spName, xElement, TransType.GetVoucherDataForCancel.ToString());
                // Takes the first Voucher child of the reply's root element. An empty reply, or
                // one without a Voucher element, leaves voucher null.
                XElement voucher = string.IsNullOrEmpty(resultMsg) ? null : XElement.Parse(resultMsg).Elements("Voucher").FirstOrDefault();
                long transId = 0;
                // A TransId attribute that is missing or not a number leaves transId at 0, which
                // is handled the same way as a voucher that was not found.
                if (voucher != null && voucher.Attribute("TransId") != null)
                    long.TryParse(voucher.Attribute("TransId").Value, out transId);
                if (transId > 0)
                {
                    // The prompt shows the series stored with the voucher when the reply has one;
                    // otherwise it shows the series the user typed.
                    string storedVs = voucher.Attribute("VS") != null ? voucher.Attribute("VS").Value : vs;
                    // MessageBox returns true for the first button, "Yes", and only that answer
                    // stores the id.
                    if (msgh.MessageBox(MessageType.Information, "Are you sure want to cancel the transaction " + vsdh.GetVoucherSeriesNoWithCharacter(storedVs, vno), "Yes", "No"))
                    {
                        cancelTransId = transId;
                        result = 1;
                    }
                    else
                        result = 2;
                }
                else
                {
                    msgh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    // The user has already seen a message here, so a caller that gets 3 should not
                    // show another one.
                    result = 3;
                }
            }
            catch { }
            // An exception leaves the result at 0, and because the id is stored only after
            // confirmation, cancelTransId stays 0 as well.
            return result;
        }

        public int TransactionsCancellationProcessForEInv(FusilMenuItemData fmData, string vs, int vno, string spName)
        {
            // Passes the arguments straight through, so it returns the same codes and sets the
            // same cancelTransId as the general method.
            return TransactionsCancellationProcess(fmData, vs, vno, spName);
        }

        /// <summary>
        /// The cancellation record (VoucherCancel: menu item, voucher, user, date and time) of
        /// the voucher that TransactionsCancellationProcess found; null when none was confirmed.
        /// </summary>
        public XElement GetCancelledXelementForUpdate(FusilMenuItemData fmData, string vs, int vno)
        {
            // Returns null without touching the database when no voucher was confirmed, or when
            // the last cancellation already cleared the id.
            if (cancelTransId <= 0)
                return null;
            // Only the id is remembered, so vs and vno should be the same series and number that
            // were passed to the lookup.
            return vdh.GetCancelledVoucherDataXElement(fmData.MenuItemId, vs, vno, cancelTransId);
        }

        /// <summary>
        /// Stores the cancellation record and sets the voucher's status through the screen's
        /// procedure; as with a deletion, an empty answer means done.
        /// </summary>
        public bool GetCancelVoucherDataInsertionAndVoucherStatusUpdation(XElement cancelXEle, string spName, string transType, FusilMenuItemData fmData)
        {
            // The procedure and the transaction type both come from the calling screen, so this
            // method works for any voucher type.
            string result = dch.GetResultFromDataBase(spName, cancelXEle, transType);
            // Cleared before the reply is checked, so a failed update also requires a new lookup
            // and a new confirmation.
            cancelTransId = 0;
            // Any text in the reply counts as a failure; the method returns false and shows no
            // message.
            if (!string.IsNullOrEmpty(result))
                return false;
            new MSGHelper().MessageBox(MessageType.Information, "Transaction Cancelled Successfully.");
            return true;
        }

        /// <summary>
        /// The rate of the product's last purchase (0 when it has none), shown beside the rows of
        /// the production purchase enquiry and quotation screens.
        /// </summary>
        public decimal GetLastPurchasePriceFilling(long productId)
        {
            // The product id is sent as a MstData child of Mst to the ProductionMaster procedure.
            XElement inputXEle = new XElement("Mst", new XElement("MstData", new XAttribute("ProductId", productId)));
            string result = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), inputXEle, TransType.GetLastTrasactionPurchaseRateOfTheProduct.ToString());
            if (string.IsNullOrEmpty(result))
                return 0;
            // Uses only the first child of the reply's root; further rows are ignored.
            XElement rateXEle = XElement.Parse(result).Elements().FirstOrDefault();
            // Rate="125.50" gives 125.50. Convert.ToDecimal follows the current culture, and a
            // value that is not a number throws, because this method has no catch.
            return rateXEle != null && rateXEle.Attribute("Rate") != null ? Convert.ToDecimal(rateXEle.Attribute("Rate").Value) : 0;
        }

        /// <summary>
        /// The cash and bank accounts for a screen that has no branch of its own (the production
        /// charges window): the branch-less list of the overload above.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(List<int> mstTypeList, MasterType masterType)
        {
            // A new list is returned, so the caller can add or remove entries without changing any
            // list that ListHelper keeps.
            var list = new List<PrivoLia.CommonMstData>();
            list.AddRange(lh.GetTop50MastersFromDataBase(mstTypeList, masterType));
            return list;
        }

        public void comboCommonMstPreviewKeyDown(List<int> typeIdList, ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<object> objList, MasterType masterType)
        {
            // Forwards every argument and adds 0 as the last one; the key handling itself is done
            // in ComboMastersPreviewKeyDown.
            ComboMastersPreviewKeyDown(typeIdList, senderCB, e, objList, masterType, 0);
        }
    }
}
