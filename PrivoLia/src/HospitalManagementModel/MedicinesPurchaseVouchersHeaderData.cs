using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand. No setter compares the new value with the old
    /// one, so assigning the current value again still raises the event and reruns any cascade tied
    /// to that property name.
    /// </summary>
    public class MedicinesPurchaseVouchersHeaderData : INotifyPropertyChanged
    {
        #region DECLARATIONS
        /// <summary>
        /// Owning view model, supplied at construction and never replaced. The cascades read its
        /// lookup lists (PriceListList, ExecutiveList), its data sources, its _headerData and its
        /// _menuItemId. They also call back into it to rebuild rows, totals, the footer and the
        /// charges summary.
        /// </summary>
        HSPMedicinesPurchaseVouchersViewModel _viewModel;
        /// <summary>
        /// Created once in the constructor and used for every master lookup keyed by record Id:
        /// address, delivery address, registration info, bank info, account preferences, item
        /// preferences and account balance.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Voucher date. The constructor overwrites this initializer value with the server date
        /// from ListHelper, so the local clock only shows through dueDate, effectiveFrom and the
        /// other date fields until they are set.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Recomputed from date whenever Party or PartyCreditDays is assigned. Otherwise it keeps
        /// the last value assigned, starting from the local clock at construction.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        private DateTime effectiveFrom = DateTime.Now;
        DateTime refBillDate = DateTime.Now;

        
        /// <summary>
        /// The master-record fields initialized to null in this block are each replaced with an
        /// empty CommonMstData in the constructor. Combined with the fields created inline, no
        /// CommonMstData field is null once construction finishes.
        /// </summary>
        CommonMstData branch = null;
        /// <summary>
        /// Branch contact and registration strings are filled as a block by SetBranchAddressData
        /// and SetBranchRegistrationInfoData each time Branch is assigned. They hold display copies
        /// of the branch master data.
        /// </summary>
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchAddress3 = string.Empty;
        string branchCity = string.Empty;
        string branchState = string.Empty;
        string branchCountry = string.Empty;
        string branchPIN = string.Empty;
        string branchMobileNo = string.Empty;
        string branchAltMobileNo = string.Empty;
        string branchOfficeNo = string.Empty;
        string branchResidenceNo = string.Empty;
        string branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        string branchAltEmail = string.Empty;
        string branchPAN = string.Empty;
        string branchTIN = string.Empty;
        string branchGST = string.Empty;
        string branchCST = string.Empty;
        string branchLicenceNo = string.Empty;
        string branchCENo = string.Empty;
        string branchCEDivision = string.Empty;

        /// <summary>
        /// Stock location. The Location cascade resets it to an empty record when a location with a
        /// positive Id is chosen while the branch Id is 0.
        /// </summary>
        CommonMstData location = null;

        /// <summary>
        /// Transfer-side records. ToBranch, ToLocation and FromBranch get a null replaced by an
        /// empty record in FirePropertyChanges. TransitLocation and Zone have no branch there and
        /// keep a null if one is assigned.
        /// </summary>
        CommonMstData toBranch = null;
        CommonMstData toLocation = null;
        CommonMstData fromBranch = null;
        CommonMstData transitLocation = null;
        CommonMstData zone = null;
        CommonMstData productCategory = null;

        /// <summary>
        /// PartyAlias has no branch in FirePropertyChanges, so a null assigned to it stays null.
        /// PartyAliasCode is swapped for an empty record instead.
        /// </summary>
        CommonMstData partyAlias = new CommonMstData();
        CommonMstData partyAliasCode = new CommonMstData();

        /// <summary>
        /// Selected supplier account. Its Id keys the account preferences, address, delivery
        /// address, registration and balance lookups run by the Party branch of
        /// FirePropertyChanges.
        /// </summary>
        CommonMstData party = null;
        /// <summary>
        /// Party display fields from here on are overwritten as a block by SetPartyAddressData,
        /// SetPartyDeliveryAddressData and SetPartyRegistrationInfoData each time Party is
        /// assigned. The Sec fields receive the delivery address.
        /// </summary>
        string partyName = string.Empty;
        string partyCode = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyCity = string.Empty;
        string partyState = string.Empty;
        string partyCountry = string.Empty;
        string partyPIN = string.Empty;
        string partyMobileNo = string.Empty;
        string partyAltMobileNo = string.Empty;
        string partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty;
        string partyContactPerson = string.Empty;
        string partyEmail = string.Empty;
        string partyAltEmail = string.Empty;
        string partySecAddress1 = string.Empty;
        string partySecAddress2 = string.Empty;
        string partySecAddress3 = string.Empty;
        string partySecCity = string.Empty;
        string partySecState = string.Empty;
        string partySecCountry = string.Empty;
        string partySecPIN = string.Empty;
        string partySecMobileNo = string.Empty;
        string partySecAltMobileNo = string.Empty;
        string partySecOfficeNo = string.Empty;
        string partySecResidenceNo = string.Empty;
        string partySecContactPerson = string.Empty;
        string partySecEmail = string.Empty;
        string partySecAltEmail = string.Empty;
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string partyCST = string.Empty;
        string partyLicenceNo = string.Empty;
        string partyCENo = string.Empty;
        string partyCEDivision = string.Empty;
        /// <summary>
        /// Posting accounts. When product-wise purchase accounts are enabled, a change to
        /// ContraAccount re-derives each body row's purchase account from its product's item
        /// preferences.
        /// </summary>
        CommonMstData contraAccount = null;
        CommonMstData stAccount = new CommonMstData();
        CommonMstData vatAccount = null;
        CommonMstData cstAccount = new CommonMstData();
        CommonMstData roundoffAccount = null;
        /// <summary>
        /// Tax class applied to each body row with a product and to each charges/deductions row
        /// whenever it is reassigned.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        CommonMstData taxType = null;
        CommonMstData transitBin = new CommonMstData();
        /// <summary>
        /// Price list. A Date change re-rates body rows only when its Id is above 0, while an
        /// explicit PriceList assignment re-rates them for any non-null value.
        /// </summary>
        CommonMstData priceList = null;
        CommonMstData voucherType = null;
        CommonMstData executive = null;
        string orderVNo = string.Empty;
        string deliveryVNo = string.Empty;
        /// <summary>
        /// Copy and reference bill numbers and remarks are bindable text with no dependent logic in
        /// this class.
        /// </summary>
        string copyVNo = string.Empty;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        /// <summary>
        /// User-defined columns: two dates, three decimals and five strings, exposed as UDC1 to
        /// UDC10 with change notification only.
        /// </summary>
        DateTime udc1 = DateTime.Now;
        DateTime udc2 = DateTime.Now;
        decimal udc3 = 0;
        decimal udc4 = 0;
        decimal udc5 = 0;
        string udc6 = string.Empty;
        string udc7 = string.Empty;
        string udc8 = string.Empty;
        string udc9 = string.Empty;
        string udc10 = string.Empty;
        CommonMstData unit = null;
        /// <summary>
        /// Transport reference fields. LRDate also has three read-only formatted string views.
        /// </summary>
        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;
        string description = string.Empty;

        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        /// <summary>
        /// Party credit figures are copied from account preferences only when a party with Id above
        /// 0 is chosen. Assigning a party with Id 0 leaves the previous figures in place.
        /// </summary>
        decimal partyCreditLimit = 0;
        int partyCreditDays = 0;
        int partyLeadDays = 0;
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();

        string lastVNo = string.Empty;
        /// <summary>
        /// Tax-inclusive flag. Toggling it recomputes tax rates, inclusive fields and other costs
        /// on every body row with a product, then the view model's other-cost totals and landed
        /// cost per unit.
        /// </summary>
        bool inclusive = false;
        int dNIP = 0;
        /// <summary>
        /// Currency, exchange rate type and Date are the three inputs to
        /// ListHelper.GetExchangeRate. A change to any of them reloads ExchangeRate and copies the
        /// result to CostingExchangeRate.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1, so amounts convert unchanged until a lookup runs. Only a value above 0 is
        /// propagated to the grids when it is set.
        /// </summary>
        decimal exchangeRate = 1;
        int leadTime = 0;
        /// <summary>
        /// StockDays drives SetComputerReOrderLevel on each body row with a product. SalesDays and
        /// LeadTime only notify.
        /// </summary>
        int salesDays = 0;
        int stockDays = 0;
        /// <summary>
        /// StorageBin and AcceptedBin feed the balance lookups in
        /// SetBodyProductBalanceByChangeOfBranchOrLocation. A StorageBin with a positive Id chosen
        /// while the location Id is 0 is discarded.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        CommonMstData acceptedBin = new CommonMstData();
        CommonMstData rejectedBin = new CommonMstData();
        CommonMstData proCategory = new CommonMstData();
        string partyGroup = string.Empty;
        /// <summary>
        /// Filled from MasterPropertiesHelper.GetAccountBalanceData when a party with Id above 0 is
        /// chosen.
        /// </summary>
        decimal partyBalance = 0;
        int manualVoucher = 0;
        /// <summary>
        /// Compared with 1 in the Branch cascade. With branch-wise financial accounts enabled, a
        /// branch change at that value clears the body grid and seeds one row from header values.
        /// </summary>
        int import = 0;

        /// <summary>
        /// Replaced with an empty BarcodePolicyMstData if set to null.
        /// </summary>
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        string serialNo = string.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData mProduct = new CommonMstData();
        CommonMstData costCentre = new CommonMstData();
        string invNo = string.Empty;
        string mrVNo = string.Empty;
        string invRefBillDate = string.Empty;
        string invDate = string.Empty;
        string invRefBillNo = string.Empty;
        bool againstInvNo = false;
        decimal addlDiscRate = 0;
        decimal discRate = 0;
        string transactedUser = string.Empty;
        decimal validPendingSetoffValue = 0;
        /// <summary>
        /// Compared with StorageBin.Id on the product receipt note screen. It decides whether
        /// PendingRaisedQty is added back into each row's return balance.
        /// </summary>
        long editBinId = 0;
        bool afqzbv = false;
        int nonInventory = 0;
        int nonInventoryForConfiguration = 0;

        int cotq = 0;
        int cotqForConfiguration = 0;
        bool notAllowLTIContent = false;
        int fcForm = 0;

        string info1 = string.Empty;
        string info2 = string.Empty;
        string info3 = string.Empty;
        string info4 = string.Empty;

        /// <summary>
        /// Public field rather than a property, so setting it raises no notification. While it is
        /// true, a Date change skips re-rating body rows from the price list but still runs the
        /// tax, exchange-rate and charges steps.
        /// </summary>
        public bool IsImportPrinting = false;

        string consignmentNo = string.Empty;
        decimal ratioWithVAT = 0;
        decimal ratioWithoutVAT = 0;
        int isBSD = 0;
        int isTBDisable = 0;
        CommonMstData taxClassForConfiguration = new CommonMstData();

        CommonMstData rack = new CommonMstData();
        /// <summary>
        /// Starts at 1. It is overwritten with ExchangeRate after each lookup in the Date, Currency
        /// and ExchangeRateType cascades, but setting ExchangeRate directly does not change it.
        /// </summary>
        decimal costingExchangeRate = 1;

        string styleNo = string.Empty;

        decimal discAmount = 0;
        decimal marginPercentage = 0;
        decimal salesDiscPercentage = 0;
        bool amltsr = false;
        int rc = 0;
        bool sMarkUp = false;
        int dNPS = 0;
        /// <summary>
        /// Starts at the session's default date rather than the clock.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        int partyActualCreditDays = 0;
        bool fQWDA = false;
        bool fIFO = false;
        bool qtyPopUp = false;
        bool negativeStock = false;

        string agentAddress1 = string.Empty;
        string agentAddress2 = string.Empty;
        string agentAddress3 = string.Empty;
        string agentCity = string.Empty;
        string agentState = string.Empty;
        string agentCountry = string.Empty;
        string agentPIN = string.Empty;
        string agentMobileNo = string.Empty;
        string agentAltMobileNo = string.Empty;
        string agentOfficeNo = string.Empty;
        string agentResidenceNo = string.Empty;
        string agentContactPerson = string.Empty;
        string agentEmail = string.Empty;
        string agentAltEmail = string.Empty;

        string agentPAN = string.Empty;
        string agentTIN = string.Empty;
        string agentGST = string.Empty;
        string agentCST = string.Empty;
        string agentLicenceNo = string.Empty;
        string agentCENo = string.Empty;
        string agentCEDivision = string.Empty;

        string agentName = string.Empty;
        string agentGroup = string.Empty;
        string agentCode = string.Empty;
        string agentDescription = string.Empty;

        /// <summary>
        /// Voucher series and number notify on change. The combined VoucherSeriesNo is a plain
        /// auto-property and does not notify.
        /// </summary>
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;


        /// <summary>
        /// Supplies the server date at construction, the exchange-rate lookups and the agent's
        /// parent record used for AgentGroup.
        /// </summary>
        ListHelper lh = new ListHelper();

        #endregion

        /// <summary>
        /// Starts with an empty delegate, so the null test in FirePropertyChanges passes unless the
        /// field is cleared from inside the class. Subscribers run before any cascade work for the
        /// same change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Stores the view model, creates the master helper and fills every null-initialized master
        /// field with an empty CommonMstData, so the cascades can read .Id without a null check.
        /// The server date is written to the date field directly, which bypasses the Date setter,
        /// so no re-rating, tax or exchange-rate work runs during construction.
        /// </summary>
        public MedicinesPurchaseVouchersHeaderData(HSPMedicinesPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();

            branch = new CommonMstData();
            location = new CommonMstData();
            party = new CommonMstData();
            contraAccount = new CommonMstData();
            vatAccount = new CommonMstData();
            roundoffAccount = new CommonMstData();
            taxType = new CommonMstData();
            priceList = new CommonMstData();
            voucherType = new CommonMstData();
            executive = new CommonMstData();
            unit = new CommonMstData();
            toBranch = new CommonMstData();
            fromBranch = new CommonMstData();
            toLocation = new CommonMstData();
            transitLocation = new CommonMstData();
            zone = new CommonMstData();
            productCategory = new CommonMstData();

            // Fetched once here. dueDate is not moved to match and keeps its initializer value
            // from the local clock.
            DateTime d = lh.GetServerDate();

            date = d;
        }

        /// <summary>
        /// Central dispatcher called by every notifying setter. It raises PropertyChanged for the
        /// name, then runs at most one branch, chosen by exact case-sensitive name match; names
        /// without a branch only notify. Branches that assign properties re-enter this method
        /// through those setters, so assigning null to a handled record triggers a nested call that
        /// installs an empty record before the outer call continues with it.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises no event and runs no cascade.
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    // Raised before the dependent work below, so listeners see the new value while
                    // derived fields such as DueDate, ExchangeRate or row balances still hold
                    // their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // Assigning a new record re-enters this method with "Branch". The balance
                        // refresh and the lookups below therefore run once in that nested call and
                        // again when this call resumes.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        // Always true after the replacement above. It refreshes body row balances
                        // for the new branch and the current location.
                        if (Branch != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // Address and registration info are looked up by branch Id and copied
                        // field by field into the Branch properties, each raising its own
                        // notification.
                        AccountAddressData branchAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData branchRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData branchBankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(branchAddressData);
                        SetBranchRegistrationInfoData(branchRegistrationInfoData);

                        // With branch-wise financial accounts enabled and Import equal to 1, the
                        // body grid is cleared and re-seeded with a single row built from header
                        // values. Any rows entered under the previous branch are discarded.
                        if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                        {
                            if (Import == 1)
                            {
                                _viewModel._bodyDataSource.Clear();
                                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            }
                        }
                    }
                    else if (propertyName == "FromBranch")
                    {
                        // Several branches from here on only swap a null for a fresh empty record.
                        // The nested call this causes finds a non-null value and does nothing
                        // more.
                        if (FromBranch == null)
                        {
                            FromBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location cannot stand without a branch. If Branch.Id is 0 and the
                        // chosen location has a positive Id, Location is set to null, which
                        // re-enters this method and installs an empty record. For example,
                        // Branch.Id 0 with Location.Id 7 ends with Location holding the empty
                        // record from the nested call.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        // After a reset, the nested calls have already refreshed balances once;
                        // this runs the refresh again for the final location.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "MProduct")
                    {
                        if (MProduct == null)
                        {
                            MProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // Same rule one level down: with Location.Id 0, a bin with a positive Id
                        // is discarded and replaced through the nested call, so a storage bin only
                        // sticks once a location is set.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        if (StorageBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "AcceptedBin")
                    {
                        // This loop recomputes Balance for every body row, with no product test,
                        // from the accepted bin at the current branch and location. It needs the
                        // body data source to exist.
                        if (AcceptedBin == null)
                        {
                            AcceptedBin = new CommonMstData();
                        }

                        foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                        {
                            editMedicinesPurchaseVouchersBodyData.Balance = editMedicinesPurchaseVouchersBodyData.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, AcceptedBin.Id, editMedicinesPurchaseVouchersBodyData.Product);
                        }
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // Preferences are fetched before the Id test below. For that reason, even
                        // a party with Id 0 drives the due date, price list and executive from the
                        // preferences returned for that Id.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // Only a party with Id above 0 refreshes description, credit figures,
                            // group, balance and currency. Assigning PartyCreditDays here already
                            // reruns the due-date rule through the PartyCreditDays branch, and the
                            // due-date step further down repeats it with the same value.
                            if (Party.Id > 0)
                            {
                                Description = party.Description;
                                PartyCreditLimit = accountPreferencesdata.CreditLimit;
                                PartyCreditDays = accountPreferencesdata.DueDays;
                                PartyActualCreditDays = accountPreferencesdata.DueDays;
                                PartyLeadDays = accountPreferencesdata.LeadDays;
                                // Reads party.Group.Name directly, so the selected party record
                                // must carry a group.
                                PartyGroup = party.Group.Name;
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                                // May set Currency through the view model's header. That reloads
                                // ExchangeRate and, for a positive rate, re-fires rates and
                                // amounts across all grids.
                                GetPartyWiseCurrencies(accountPreferencesdata);
                            }
                        }

                        // Due date is the voucher date plus the party's due days. For example, 30
                        // due days gives Date.AddDays(30), while 0 or a negative value leaves
                        // DueDate equal to Date.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = date;
                        }
                        // When party-wise price lists are enabled, the first entry in the view
                        // model's PriceListList whose Id matches the preferred price list is
                        // taken. No match assigns null, which the PriceList branch turns into an
                        // empty record before re-rating the body rows.
                        if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                        {
                            List<CommonMstData> priceListParty = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if (priceListParty != null && priceListParty.Count > 0)
                            {
                                PriceList = priceListParty[0];
                            }
                            else
                            {
                                PriceList = null;
                            }
                        }

                        // Same lookup for the executive against the view model's ExecutiveList. No
                        // match assigns null, which the Executive branch swaps for an empty
                        // record.
                        if (LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                        {
                            List<CommonMstData> executiveparty = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if (executiveparty != null && executiveparty.Count > 0)
                            {
                                Executive = executiveparty[0];
                            }
                            else
                            {
                                Executive = null;
                            }
                        }

                        // Billing address, delivery address and registration info are loaded by
                        // party Id and copied field by field, each field raising its own
                        // notification.
                        AccountAddressData partyAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        AccountAddressData partyDeliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData partyRegInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        SetPartyAddressData(partyAddressData);
                        SetPartyDeliveryAddressData(partyDeliveryAddressData);
                        SetPartyRegistrationInfoData(partyRegInfoData);
                    }
                    else if (propertyName == "PartyCreditDays")
                    {
                        // Same rule as in the Party path, so editing credit days by hand moves the
                        // due date: 15 gives Date.AddDays(15), and 0 gives Date itself. A later
                        // Date change does not move DueDate.
                        if (PartyCreditDays > 0)
                        {
                            DueDate = date.AddDays(PartyCreditDays);
                        }
                        else
                        {
                            DueDate = date;
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }

                        // Runs only when rows exist and product-wise purchase accounts are
                        // enabled. Each row with a product reloads its item preferences by product
                        // Id and resets its purchase account from them.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                if (LoginUserOptions.EnableProductWisePurchaseAccounts)
                                {
                                    foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                                    {
                                        if ((editMedicinesPurchaseVouchersBodyData.Product != null) && (editMedicinesPurchaseVouchersBodyData.Product.Id > 0))
                                        {
                                            ItemPreferencesData itemPreferencesData = _mph.GetMstPreferencesDataByGivenId(editMedicinesPurchaseVouchersBodyData.Product.Id);
                                            editMedicinesPurchaseVouchersBodyData.SetPurchaseAccountWhenProductChanged(itemPreferencesData);
                                        }
                                    }
                                }
                            }
                        }


                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductCategory")
                    {
                        if (ProductCategory == null)
                        {
                            ProductCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StockDays"))
                    {
                        // Reorder levels are recomputed for each row whose product Id is above 0.
                        // Every row must have a non-null Product for this test.
                        foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                        {
                            if (editMedicinesPurchaseVouchersBodyData.Product.Id > 0)
                            {
                                editMedicinesPurchaseVouchersBodyData.SetComputerReOrderLevel();
                            }
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Price-list re-rating needs a price list with Id above 0 and is skipped
                        // while IsImportPrinting is set.
                        if ((PriceList != null) && (PriceList.Id > 0) && (_viewModel._bodyDataSource != null) && (!IsImportPrinting))
                        {
                            foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                            {
                                if (editMedicinesPurchaseVouchersBodyData.Product.Id > 0)
                                {
                                    editMedicinesPurchaseVouchersBodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }

                        // Tax is re-read for every row with a product when a tax class is set. The
                        // order SetTaxRates, SetInclFields, OtherCostsTaxesCalculation is the same
                        // wherever this method recomputes tax, since inclusive fields and other
                        // costs are derived after the rates.
                        if ((TaxClass != null) && (TaxClass.Id > 0))
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (MedicinesPurchaseVouchersBodyData editData in _viewModel._bodyDataSource)
                                {
                                    if ((editData.Product != null) && (editData.Product.Id > 0))
                                    {
                                        editData.SetTaxRates();
                                        editData.SetInclFields();
                                        editData.OtherCostsTaxesCalculation();
                                    }
                                }
                            }
                        }

                        // The rate is looked up for the new date. Assigning ExchangeRate fires its
                        // own branch, which pushes the rate to the grids before
                        // CostingExchangeRate is updated on the next line.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            // Select is lazy, so ToList is what actually runs the date assignment
                            // on each charges row. The summary is then rebuilt with the new dates.
                            _viewModel._chargesDeductionDataSource.Select(x => { x.Date = Date; return x; }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Re-rates each row with a product from the new price list. Unlike the
                        // Date path, it does not require the price list Id to be above 0 and
                        // ignores IsImportPrinting.
                        if ((PriceList != null) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                            {
                                if (editMedicinesPurchaseVouchersBodyData.Product.Id > 0)
                                {
                                    editMedicinesPurchaseVouchersBodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        if ((TaxClass != null) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                            {
                                if ((editMedicinesPurchaseVouchersBodyData.Product != null) && (editMedicinesPurchaseVouchersBodyData.Product.Id > 0))
                                {
                                    // OnMRP is cleared on each row with a product before its tax
                                    // rates are reloaded for the new class.
                                    editMedicinesPurchaseVouchersBodyData.OnMRP = false;
                                    editMedicinesPurchaseVouchersBodyData.SetTaxRates();
                                    editMedicinesPurchaseVouchersBodyData.SetInclFields();
                                    editMedicinesPurchaseVouchersBodyData.OtherCostsTaxesCalculation();
                                }
                            }
                        }

                        if ((TaxClass != null) && (_viewModel._chargesDeductionDataSource != null))
                        {
                            // Each charges/deductions row takes the same TaxClass reference. The
                            // summary is then rebuilt once.
                            _viewModel._chargesDeductionDataSource.Select(x => { x.TaxClass = TaxClass; return x; }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PartyAliasCode")
                    {
                        if (PartyAliasCode == null)
                        {
                            PartyAliasCode = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        if ((_viewModel._bodyDataSource != null) && (_viewModel._bodyDataSource.Count > 0))
                        {
                            foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                            {
                                if ((editMedicinesPurchaseVouchersBodyData.Product != null) && (editMedicinesPurchaseVouchersBodyData.Product.Id > 0))
                                {
                                    editMedicinesPurchaseVouchersBodyData.SetTaxRates();
                                    editMedicinesPurchaseVouchersBodyData.SetInclFields();
                                    editMedicinesPurchaseVouchersBodyData.OtherCostsTaxesCalculation();
                                }
                            }
                            // Runs once after the loop, so totals and landed cost per unit reflect
                            // every recomputed row.
                            _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // The lookup takes the currency, rate type and voucher date. Setting
                        // ExchangeRate here cascades to the grids when the result is above 0.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // Same reload as for Currency, with the new rate type.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // Only a positive rate is propagated. A value of 0 or less is stored and
                        // notified, but every grid amount keeps its previous conversion. Each
                        // Select followed by ToList is there only to run its side effect on every
                        // matching row.
                        if (ExchangeRate > 0)
                        {
                            // Body rows with a product and a positive quantity re-fire Rate so
                            // they recompute with the new rate. Every row must have a non-null
                            // Product here.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y => { y.FirePropertyChanged("Rate"); return y; }).ToList();
                            // The rate is copied to every charges row before Charges and
                            // Deductions are re-fired, so those rows recompute with the new value.
                            _viewModel._chargesDeductionDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList();
                            _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).Select(y => { y.FirePropertyChanged("Charges"); return y; }).ToList();
                            _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).Select(y => { y.FirePropertyChanged("Deductions"); return y; }).ToList();
                            // Payment and other-cost rows with a positive Amount re-fire Amount.
                            _viewModel._paymentsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            _viewModel._otherCostsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            // Footer and charges summary are rebuilt last, after every row has
                            // recomputed.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }

                        // Name, code and description are copied from the agent record. The group
                        // name comes from a separate ListHelper lookup on the agent's ParentId,
                        // whose result must not be null because .Name is read directly.
                        AgentName = Agent.Name;
                        AgentGroup = lh.GetCommonMstData(Agent.ParentId).Name;
                        AgentCode = Agent.Code;
                        AgentDescription = Agent.Description;

                        // Agent address and registration are loaded by agent Id, like the party's,
                        // but no delivery address is kept for the agent.
                        AccountAddressData AgentAddressData = _mph.GetMstAddressDataByGivenId(Agent.Id);
                        AccountRegistrationInfoData AgentRegInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Agent.Id);

                        SetAgentAddressData(AgentAddressData);
                        SetAgentRegistrationInfoData(AgentRegInfoData);
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        if (TaxClassForConfiguration == null)
                        {
                            TaxClassForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes stock figures on the body rows from the header's current branch, location and
        /// bins. On the product receipt note screen it sets ReturnBalance from barcode balances. On
        /// any other menu it sets Balance from the storage bin and then, if an accepted bin is set,
        /// overwrites it from the accepted bin.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(Int64 branchId, Int64 locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                // _menuItemId is compared with the MenuItemId.ProductReceiptNote enum value
                // converted to int.
                if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.ProductReceiptNote))
                {
                    // When the storage bin is the one being edited, pending quantity is added
                    // back: a barcode balance of 40 with PendingRaisedQty 5 gives a ReturnBalance
                    // of 45, and for any other bin it stays 40. Only rows with a product Id above
                    // 0 are touched, and ToList forces the lazy Select to run.
                    if ((StorageBin != null) && (StorageBin.Id==EditBinId))
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ReturnBalance = x.GetBarcodeProductBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product)+x.PendingRaisedQty; return x; }).ToList();
                    else                    
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ReturnBalance = x.GetBarcodeProductBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product); return x; }).ToList();
                }
                else
                {
                    // The two bin checks run one after the other. When both bins have a positive
                    // Id, the accepted-bin balance replaces the storage-bin balance; with neither
                    // set, Balance is left unchanged.
                    foreach (MedicinesPurchaseVouchersBodyData editMedicinesPurchaseVouchersBodyData in _viewModel._bodyDataSource)
                    {
                        if ((editMedicinesPurchaseVouchersBodyData.Product.Id > 0) && (_viewModel._headerData.StorageBin != null) && (_viewModel._headerData.StorageBin.Id > 0))
                        {
                            editMedicinesPurchaseVouchersBodyData.Balance = editMedicinesPurchaseVouchersBodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.StorageBin.Id, editMedicinesPurchaseVouchersBodyData.Product);
                        }
                        if ((editMedicinesPurchaseVouchersBodyData.Product.Id > 0) && (_viewModel._headerData.AcceptedBin != null) && (_viewModel._headerData.AcceptedBin.Id > 0))
                        {
                            editMedicinesPurchaseVouchersBodyData.Balance = editMedicinesPurchaseVouchersBodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.AcceptedBin.Id, editMedicinesPurchaseVouchersBodyData.Product);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes the view model's header Currency only when all of these hold: party-wise
        /// currencies are enabled, that header's party has an Id above 0, and the preferences carry
        /// a currency with an Id above 0. In every other case the current currency and exchange
        /// rate stay as they are.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies name and code from Party and the fourteen contact fields from the address record,
        /// each assignment notifying separately. The address record must not be null.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
            PartyCode = Party.Code;
            PartyAddress1 = addressData.Address1;
            PartyAddress2 = addressData.Address2;
            PartyAddress3 = addressData.Address3;
            PartyCity = addressData.City;
            PartyState = addressData.State;
            PartyCountry = addressData.Country;
            PartyMobileNo = addressData.MobileNo;
            PartyAltMobileNo = addressData.AltMobileNo;
            PartyPIN = addressData.PIN;
            PartyOfficeNo = addressData.OfficeNo;
            PartyResidenceNo = addressData.ResidenceNo;
            PartyContactPerson = addressData.ContactPerson;
            PartyEmail = addressData.Email;
            PartyAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the same fourteen fields from the delivery address lookup into the Sec
        /// properties. Name and code are not touched here.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            PartySecAddress1 = addressData.Address1;
            PartySecAddress2 = addressData.Address2;
            PartySecAddress3 = addressData.Address3;
            PartySecCity = addressData.City;
            PartySecState = addressData.State;
            PartySecCountry = addressData.Country;
            PartySecMobileNo = addressData.MobileNo;
            PartySecAltMobileNo = addressData.AltMobileNo;
            PartySecPIN = addressData.PIN;
            PartySecOfficeNo = addressData.OfficeNo;
            PartySecResidenceNo = addressData.ResidenceNo;
            PartySecContactPerson = addressData.ContactPerson;
            PartySecEmail = addressData.Email;
            PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven registration fields. The caller passes the registration lookup result
        /// for the same party Id.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies the fourteen branch contact fields. Called from the Branch cascade with the
        /// address looked up by branch Id.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {            
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchState = addressData.State;
            BranchCountry = addressData.Country;
            BranchMobileNo = addressData.MobileNo;
            BranchAltMobileNo = addressData.AltMobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
            BranchAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven branch registration fields from the lookup for the same branch Id.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies the fourteen agent contact fields. Called from the Agent cascade after name,
        /// group, code and description are set.
        /// </summary>
        private void SetAgentAddressData(AccountAddressData addressData)
        {
            AgentAddress1 = addressData.Address1;
            AgentAddress2 = addressData.Address2;
            AgentAddress3 = addressData.Address3;
            AgentCity = addressData.City;
            AgentState = addressData.State;
            AgentCountry = addressData.Country;
            AgentMobileNo = addressData.MobileNo;
            AgentAltMobileNo = addressData.AltMobileNo;
            AgentPIN = addressData.PIN;
            AgentOfficeNo = addressData.OfficeNo;
            AgentResidenceNo = addressData.ResidenceNo;
            AgentContactPerson = addressData.ContactPerson;
            AgentEmail = addressData.Email;
            AgentAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven agent registration fields from the lookup for the same agent Id.
        /// </summary>
        private void SetAgentRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            AgentPAN = registrationInfoData.PAN;
            AgentTIN = registrationInfoData.TIN;
            AgentGST = registrationInfoData.GST;
            AgentCST = registrationInfoData.CST;
            AgentLicenceNo = registrationInfoData.LicenceNo;
            AgentCENo = registrationInfoData.CENo;
            AgentCEDivision = registrationInfoData.CEDivision;
        }
        
        /// <summary>
        /// The agent address and registration properties from here on are filled by the two agent
        /// copy methods. They have no branch in FirePropertyChanges, so setting one directly only
        /// raises PropertyChanged.
        /// </summary>
        public string AgentAddress1
        {
            get { return agentAddress1; }
            set
            {
                agentAddress1 = value;
                FirePropertyChanges("AgentAddress1");
            }
        }

        public string AgentAddress2
        {
            get { return agentAddress2; }
            set
            {
                agentAddress2 = value;
                FirePropertyChanges("AgentAddress2");
            }
        }

        public string AgentAddress3
        {
            get { return agentAddress3; }
            set
            {
                agentAddress3 = value;
                FirePropertyChanges("AgentAddress3");
            }
        }

        public string AgentCity
        {
            get { return agentCity; }
            set
            {
                agentCity = value;
                FirePropertyChanges("AgentCity");
            }
        }

        public string AgentState
        {
            get { return agentState; }
            set
            {
                agentState = value;
                FirePropertyChanges("AgentState");
            }
        }

        public string AgentCountry
        {
            get { return agentCountry; }
            set
            {
                agentCountry = value;
                FirePropertyChanges("AgentCountry");
            }
        }

        public string AgentMobileNo
        {
            get { return agentMobileNo; }
            set
            {
                agentMobileNo = value;
                FirePropertyChanges("AgentMobileNo");
            }
        }

        public string AgentAltMobileNo
        {
            get { return agentAltMobileNo; }
            set
            {
                agentAltMobileNo = value;
                FirePropertyChanges("AgentAltMobileNo");
            }
        }

        public string AgentPIN
        {
            get { return agentPIN; }
            set
            {
                agentPIN = value;
                FirePropertyChanges("AgentPIN");
            }
        }

        public string AgentOfficeNo
        {
            get { return agentOfficeNo; }
            set
            {
                agentOfficeNo = value;
                FirePropertyChanges("AgentOfficeNo");
            }
        }

        public string AgentResidenceNo
        {
            get { return agentResidenceNo; }
            set
            {
                agentResidenceNo = value;
                FirePropertyChanges("AgentResidenceNo");
            }
        }

        public string AgentContactPerson
        {
            get { return agentContactPerson; }
            set
            {
                agentContactPerson = value;
                FirePropertyChanges("AgentContactPerson");
            }
        }

        public string AgentEmail
        {
            get { return agentEmail; }
            set
            {
                agentEmail = value;
                FirePropertyChanges("AgentEmail");
            }
        }

        public string AgentAltEmail
        {
            get { return agentAltEmail; }
            set
            {
                agentAltEmail = value;
                FirePropertyChanges("AgentAltEmail");
            }
        }

        /// <summary>
        /// Agent registration fields, overwritten whenever Agent is reassigned.
        /// </summary>
        public string AgentPAN
        {
            get { return agentPAN; }
            set
            {
                agentPAN = value;
                FirePropertyChanges("AgentPAN");
            }
        }

        public string AgentTIN
        {
            get { return agentTIN; }
            set
            {
                agentTIN = value;
                FirePropertyChanges("AgentTIN");
            }
        }

        public string AgentGST
        {
            get { return agentGST; }
            set
            {
                agentGST = value;
                FirePropertyChanges("AgentGST");
            }
        }

        public string AgentCST
        {
            get { return agentCST; }
            set
            {
                agentCST = value;
                FirePropertyChanges("AgentCST");
            }
        }

        public string AgentLicenceNo
        {
            get { return agentLicenceNo; }
            set
            {
                agentLicenceNo = value;
                FirePropertyChanges("AgentLicenceNo");
            }
        }

        public string AgentCENo
        {
            get { return agentCENo; }
            set
            {
                agentCENo = value;
                FirePropertyChanges("AgentCENo");
            }
        }

        public string AgentCEDivision
        {
            get { return agentCEDivision; }
            set
            {
                agentCEDivision = value;
                FirePropertyChanges("AgentCEDivision");
            }
        }                
        /// <summary>
        /// Set from Agent.Name in the Agent cascade. Editing it directly does not change the Agent
        /// record.
        /// </summary>
        public string AgentName
        {
            get { return agentName; }
            set
            {
                agentName = value;
                FirePropertyChanges("AgentName");
            }
        }

        /// <summary>
        /// Name of the agent's parent record, looked up by ParentId whenever Agent is assigned.
        /// </summary>
        public string AgentGroup
        {
            get { return agentGroup; }
            set
            {
                agentGroup = value;
                FirePropertyChanges("AgentGroup");
            }
        }

        public string AgentCode
        {
            get { return agentCode; }
            set
            {
                agentCode = value;
                FirePropertyChanges("AgentCode");
            }
        }

        public string AgentDescription
        {
            get { return agentDescription; }
            set
            {
                agentDescription = value;
                FirePropertyChanges("AgentDescription");
            }
        }
        /// <summary>
        /// These flags have no branch in FirePropertyChanges, so setting them only raises
        /// PropertyChanged.
        /// </summary>
        public bool NegativeStock
        {
            get { return negativeStock; }
            set
            {
                negativeStock = value;
                FirePropertyChanges("NegativeStock");
            }
        }
        public bool QtyPopUp
        {
            get { return qtyPopUp; }
            set
            {
                qtyPopUp = value;
                FirePropertyChanges("QtyPopUp");
            }
        }
        public bool FIFO
        {
            get { return fIFO; }
            set
            {
                fIFO = value;
                FirePropertyChanges("FIFO");
            }
        }
        public bool FQWDA
        {
            get { return fQWDA; }
            set
            {
                fQWDA = value;
                FirePropertyChanges("FQWDA");
            }
        }
        /// <summary>
        /// Receives the preference due days together with PartyCreditDays when a party is chosen.
        /// Unlike PartyCreditDays it has no due-date rule, so editing it leaves DueDate unchanged.
        /// </summary>
        public int PartyActualCreditDays
        {
            get { return partyActualCreditDays; }
            set
            {
                partyActualCreditDays = value;
                FirePropertyChanges("PartyActualCreditDays");
            }
        }
        /// <summary>
        /// Notify-only date, initialized to the session default date.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }
        public int DNPS
        {
            get { return dNPS; }
            set
            {
                dNPS = value;
                FirePropertyChanges("DNPS");
            }
        }
        public bool SMarkUp
        {
            get { return sMarkUp; }
            set
            {
                sMarkUp = value;
                FirePropertyChanges("SMarkUp");
            }
        }
        public int RC
        {
            get { return rc; }
            set
            {
                rc = value;
                FirePropertyChanges("RC");
            }
        }
        public bool AMLTSR
        {
            get { return amltsr; }
            set
            {
                amltsr = value;
                FirePropertyChanges("AMLTSR");
            }
        }
        /// <summary>
        /// Discount, margin and style values notify only. No cascade recalculates rows from them.
        /// </summary>
        public decimal DiscAmount
        {
            get { return discAmount; }
            set
            {
                discAmount = value;
                FirePropertyChanges("DiscAmount");
            }
        }
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }
        public decimal SalesDiscPercentage
        {
            get { return salesDiscPercentage; }
            set
            {
                salesDiscPercentage = value;
                FirePropertyChanges("SalesDiscPercentage");
            }
        }
        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanges("StyleNo");
            }
        }
        /// <summary>
        /// Can be set independently of ExchangeRate, but the next Date, Currency or
        /// ExchangeRateType change overwrites it with the looked-up rate.
        /// </summary>
        public decimal CostingExchangeRate
        {
            get { return costingExchangeRate; }
            set
            {
                costingExchangeRate = value;
                FirePropertyChanges("CostingExchangeRate");
            }
        }
        /// <summary>
        /// A null assigned here is swapped for an empty record by the Rack branch.
        /// </summary>
        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanges("Rack");
            }
        }
        public int IsTBDisable
        {
            get { return isTBDisable; }
            set
            {
                isTBDisable = value;
                FirePropertyChanges("IsTBDisable");
            }
        }
        public int IsBSD
        {
            get { return isBSD; }
            set
            {
                isBSD = value;
                FirePropertyChanges("IsBSD");
            }
        }
        /// <summary>
        /// Consignment number, ratios and info texts notify only.
        /// </summary>
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
            }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }
        public string Info4
        {
            get { return info4; }
            set
            {
                info4 = value;
                FirePropertyChanges("Info4");
            }
        }
        public string Info3
        {
            get { return info3; }
            set
            {
                info3 = value;
                FirePropertyChanges("Info3");
            }
        }
        public string Info2
        {
            get { return info2; }
            set
            {
                info2 = value;
                FirePropertyChanges("Info2");
            }
        }
        public string Info1
        {
            get { return info1; }
            set
            {
                info1 = value;
                FirePropertyChanges("Info1");
            }
        }
        public int FCForm
        {
            get { return fcForm; }
            set
            {
                fcForm = value;
                FirePropertyChanges("FCForm");
            }
        }
        public bool NotAllowLTIContent
        {
            get { return notAllowLTIContent; }
            set
            {
                notAllowLTIContent = value;
                FirePropertyChanges("NotAllowLTIContent");
            }
        }
        /// <summary>
        /// These counters notify only. Nothing in FirePropertyChanges reacts to them.
        /// </summary>
        public int COTQ
        {
            get { return cotq; }
            set
            {
                cotq = value;
                FirePropertyChanges("COTQ");
            }
        }
        public int COTQForConfiguration
        {
            get { return cotqForConfiguration; }
            set
            {
                cotqForConfiguration = value;
                FirePropertyChanges("COTQForConfiguration");
            }
        }
        public int NonInventoryForConfiguration
        {
            get { return nonInventoryForConfiguration; }
            set
            {
                nonInventoryForConfiguration = value;
                FirePropertyChanges("NonInventoryForConfiguration");
            }
        }
        public int NonInventory
        {
            get { return nonInventory; }
            set
            {
                nonInventory = value;
                FirePropertyChanges("NonInventory");
            }
        }
        public bool AFQZBV
        {
            get { return afqzbv; }
            set
            {
                afqzbv = value;
                FirePropertyChanges("AFQZBV");
            }
        }
        /// <summary>
        /// Changing it does not refresh balances itself. The comparison with StorageBin.Id takes
        /// effect on the next branch, location or storage-bin change that triggers the refresh.
        /// </summary>
        public long EditBinId
        {
            get { return editBinId; }
            set
            {
                editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }
        public decimal ValidPendingSetoffValue
        {
            get { return validPendingSetoffValue; }
            set
            {
                validPendingSetoffValue = value;
                FirePropertyChanges("ValidPendingSetoffValue");
            }
        }
        public int DNIP
        {
            get { return dNIP; }
            set
            {
                dNIP = value;
                FirePropertyChanges("DNIP");
            }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        /// <summary>
        /// Discount rates notify only. They do not push into body rows from here.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanges("AddlDiscRate");
            }
        }
        public bool AgainstInvNo
        {
            get { return againstInvNo; }
            set
            {
                againstInvNo = value;
                FirePropertyChanges("AgainstInvNo");
            }
        }
        /// <summary>
        /// Invoice reference fields, including the dates, are kept as strings, so no date cascade
        /// or formatting applies to them.
        /// </summary>
        public string InvRefBillNo
        {
            get { return invRefBillNo; }
            set
            {
                invRefBillNo = value;
                FirePropertyChanges("InvRefBillNo");
            }
        }
        public string InvRefBillDate
        {
            get { return invRefBillDate; }
            set
            {
                invRefBillDate = value;
                FirePropertyChanges("InvRefBillDate");
            }
        }
        public string InvDate
        {
            get { return invDate; }
            set
            {
                invDate = value;
                FirePropertyChanges("InvDate");
            }
        }
        public string InvNo
        {
            get { return invNo; }
            set
            {
                invNo = value;
                FirePropertyChanges("InvNo");
            }
        }
        public string MrVNo
        {
            get { return mrVNo; }
            set
            {
                mrVNo = value;
                FirePropertyChanges("MrVNo");
            }
        }
        /// <summary>
        /// A null cost centre is swapped for an empty record.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        /// <summary>
        /// A null header-level product is replaced with an empty record. No body rows are touched.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }
        /// <summary>
        /// A null MProduct is replaced with an empty record, as for Product.
        /// </summary>
        public CommonMstData MProduct
        {
            get { return mProduct; }
            set
            {
                mProduct = value;
                FirePropertyChanges("MProduct");
            }
        }
        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }
        /// <summary>
        /// Has no cascade of its own. It only matters when Branch is assigned later.
        /// </summary>
        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }
        public CommonMstData PartyAlias
        {
            get { return partyAlias; }
            set
            {
                partyAlias = value;
                FirePropertyChanges("PartyAlias");
            }
        }
        /// <summary>
        /// A null is swapped for an empty record by the PartyAliasCode branch.
        /// </summary>
        public CommonMstData PartyAliasCode
        {
            get { return partyAliasCode; }
            set
            {
                partyAliasCode = value;
                FirePropertyChanges("PartyAliasCode");
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Refreshed from the account balance lookup when a party with Id above 0 is chosen. It can
        /// be overwritten by hand until then.
        /// </summary>
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set
            {
                partyBalance = value;
                FirePropertyChanges("PartyBalance");
            }
        }
        /// <summary>
        /// Set from party.Group.Name when a party with Id above 0 is chosen.
        /// </summary>
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanges("PartyGroup");
            }
        }
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanges("PartyCreditLimit");
            }
        }

        /// <summary>
        /// Setting this recomputes DueDate from the current Date, so when both change together Date
        /// must be set first. Changing Date afterwards does not move DueDate.
        /// </summary>
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanges("PartyCreditDays");
            }
        }

        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set
            {
                partyLeadDays = value;
                FirePropertyChanges("PartyLeadDays");
            }
        }
        /// <summary>
        /// ProCategory has no branch in FirePropertyChanges, so a null stays null. ProductCategory
        /// below is the one that gets null replacement.
        /// </summary>
        public CommonMstData ProCategory
        {
            get { return proCategory; }
            set
            {
                proCategory = value;
                FirePropertyChanges("ProCategory");
            }
        }
        /// <summary>
        /// A null transit bin is swapped for an empty record.
        /// </summary>
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }

        public int SalesDays
        {
            get { return salesDays; }
            set
            {
                salesDays = value;
                FirePropertyChanges("SalesDays");
            }
        }

        /// <summary>
        /// Each assignment, even of the same value, recomputes reorder levels on the body rows with
        /// a product.
        /// </summary>
        public int StockDays
        {
            get { return stockDays; }
            set
            {
                stockDays = value;
                FirePropertyChanges("StockDays");
            }
        }

        public int LeadTime
        {
            get { return leadTime; }
            set
            {
                leadTime = value;
                FirePropertyChanges("LeadTime");
            }
        }
        /// <summary>
        /// A null is swapped for an empty record by the ProductCategory branch.
        /// </summary>
        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }
        /// <summary>
        /// No branch handles Zone, so a null is stored as given.
        /// </summary>
        public CommonMstData Zone
        {
            get { return zone; }
            set
            {
                zone = value;
                FirePropertyChanges("Zone");
            }
        }
        /// <summary>
        /// ToBranch, ToLocation and FromBranch swap a null for an empty record. TransitLocation
        /// below does not.
        /// </summary>
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }
        public CommonMstData FromBranch
        {
            get { return fromBranch; }
            set
            {
                fromBranch = value;
                FirePropertyChanges("FromBranch");
            }
        }
        public CommonMstData TransitLocation
        {
            get { return transitLocation; }
            set
            {
                transitLocation = value;
                FirePropertyChanges("TransitLocation");
            }
        }

        /// <summary>
        /// Every assignment of a positive value, including the same value, reruns the grid
        /// propagation. CostingExchangeRate is not updated from here.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// Reassigning reloads ExchangeRate for the current rate type and Date, and a positive
        /// result cascades to the grids.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// A null rejected bin is replaced with an empty record. Nothing else reacts to it.
        /// </summary>
        public CommonMstData RejectedBin
        {
            get { return rejectedBin; }
            set
            {
                rejectedBin = value;
                FirePropertyChanges("RejectedBin");
            }
        }

        /// <summary>
        /// Triggers an immediate Balance recompute on all body rows from this bin at the current
        /// branch and location.
        /// </summary>
        public CommonMstData AcceptedBin
        {
            get { return acceptedBin; }
            set
            {
                acceptedBin = value;
                FirePropertyChanges("AcceptedBin");
            }
        }
        /// <summary>
        /// Reassigning reloads ExchangeRate for the current currency and Date.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }
        /// <summary>
        /// A bin with a positive Id is rejected while Location.Id is 0. Otherwise the assignment
        /// triggers the body balance refresh.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Each assignment recomputes tax and inclusive fields on every body row with a product,
        /// then the view model's other-cost totals.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        #region Agent Tab Properties    
        /// <summary>
        /// Assigning an agent fills AgentName, AgentGroup, AgentCode, AgentDescription and the
        /// agent address and registration properties.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        /// <summary>
        /// A null transporter is replaced with an empty record.
        /// </summary>
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        /// <summary>
        /// Broker, waybill, vehicle and driver are free text that notifies only.
        /// </summary>
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        /// <summary>
        /// Overwritten with the party's description whenever a party with Id above 0 is selected.
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }
        /// <summary>
        /// Notify-only date. The formatted views below read the field directly.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }
        /// <summary>
        /// These read-only formatted views of lrDate give year-month-day, day-month-year and
        /// month-day-year. Each uses a two-digit day and month, a four-digit year and hyphens. A
        /// hyphen is a literal in .NET custom formats, so the separator does not vary with culture.
        /// These views raise no notification of their own when LRDate changes.
        /// </summary>
        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }
        public string LRDateAsddMMyyyy
        {
            get { return lrDate.ToString("dd-MM-yyyy"); }
        }
        public string LRDateAsMMddyyyy
        {
            get { return lrDate.ToString("MM-dd-yyyy"); }
        }
        #endregion

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        /// <summary>
        /// Voucher number notifies on change. Nothing here recomputes VoucherSeriesNo from it.
        /// </summary>
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Auto-property without notification, so bound controls do not refresh when it is set in
        /// code.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        #region Basic Info Properties
        /// <summary>
        /// Every assignment re-rates body rows from the price list, re-reads tax, reloads the
        /// exchange rate and redates the charges rows. DueDate is not recomputed.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd produce the same year-month-day text. All four views use
        /// hyphen literals and, having no property of their own, raise no notification when Date
        /// changes.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Overwritten by the Party and PartyCreditDays cascades, so a manual value lasts only
        /// until one of those is assigned.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        /// <summary>
        /// DueDateAsString and DueDateAsyyyyMMdd produce the same text; the other two reorder day,
        /// month and year.
        /// </summary>
        public string DueDateAsString
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }
        public string DueDateAsddMMyyyy
        {
            get { return dueDate.ToString("dd-MM-yyyy"); }
        }
        public string DueDateAsMMddyyyy
        {
            get { return dueDate.ToString("MM-dd-yyyy"); }
        }
        public string DueDateAsyyyyMMdd
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Notify-only date with no cascade. Its formatted views follow the same four patterns as
        /// Date.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanges("EffectiveFrom");
            }
        }
        /// <summary>
        /// EffectiveFromAsString and EffectiveFromAsyyyyMMdd produce identical year-month-day text.
        /// </summary>
        public string EffectiveFromAsString
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }
        public string EffectiveFromAsddMMyyyy
        {
            get { return effectiveFrom.ToString("dd-MM-yyyy"); }
        }
        public string EffectiveFromAsMMddyyyy
        {
            get { return effectiveFrom.ToString("MM-dd-yyyy"); }
        }
        public string EffectiveFromAsyyyyMMdd
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }
        #endregion

        #region Company Info Properties

        /// <summary>
        /// Assigning a branch refreshes body balances, reloads branch address and registration, and
        /// may clear and re-seed the body grid.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// Branch display fields are overwritten whenever Branch is assigned. Setting one directly
        /// only notifies.
        /// </summary>
        public string BranchAddress1 
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }

        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }

        public string BranchAddress3
        {
            get { return branchAddress3; }
            set
            {
                branchAddress3 = value;
                FirePropertyChanges("BranchAddress3");
            }
        }

        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }

        public string BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
            }
        }

        public string BranchCountry
        {
            get { return branchCountry; }
            set
            {
                branchCountry = value;
                FirePropertyChanges("BranchCountry");
            }
        }

        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }

        public string BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanges("BranchAltMobileNo");
            }
        }

        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }

        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }

        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }

        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }

        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }

        public string BranchAltEmail
        {
            get { return branchAltEmail; }
            set
            {
                branchAltEmail = value;
                FirePropertyChanges("BranchAltEmail");
            }
        }

        /// <summary>
        /// Branch registration fields filled by SetBranchRegistrationInfoData.
        /// </summary>
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }

        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }

        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }

        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }

        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }

        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }

        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }
        #endregion

        #region Party Info Properties

        /// <summary>
        /// Assigning a location refreshes body balances. It is rejected while Branch.Id is 0 if the
        /// location has a positive Id.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Assigning a party reloads preferences, credit figures, due date, optional price list,
        /// executive and currency, and all party address and registration fields.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// Set from Party.Name and Party.Code by SetPartyAddressData, so they are replaced even
        /// when the party Id is 0.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
            }
        }

        public string PartyCode
        {
            get { return partyCode; }
            set
            {
                partyCode = value;
                FirePropertyChanges("PartyCode");
            }
        }

        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanges("PartyAddress3");
            }
        }

        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanges("PartyCountry");
            }
        }

        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanges("PartyAltMobileNo");
            }
        }

        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanges("PartyPIN");
            }
        }

        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanges("PartyOfficeNo");
            }
        }

        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanges("PartyResidenceNo");
            }
        }

        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanges("PartyContactPerson");
            }
        }

        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }

        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanges("PartyAltEmail");
            }
        }

        /// <summary>
        /// Delivery address fields, filled from the delivery address lookup rather than the billing
        /// address.
        /// </summary>
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanges("PartySecAddress1");
            }
        }

        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanges("PartySecAddress2");
            }
        }

        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanges("PartySecAddress3");
            }
        }

        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanges("PartySecCity");
            }
        }

        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanges("PartySecState");
            }
        }

        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanges("PartySecCountry");
            }
        }

        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanges("PartySecMobileNo");
            }
        }

        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanges("PartySecAltMobileNo");
            }
        }

        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanges("PartySecPIN");
            }
        }

        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanges("PartySecOfficeNo");
            }
        }

        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanges("PartySecResidenceNo");
            }
        }

        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanges("PartySecContactPerson");
            }
        }

        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanges("PartySecEmail");
            }
        }

        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanges("PartySecAltEmail");
            }
        }

        /// <summary>
        /// Party registration fields filled by SetPartyRegistrationInfoData.
        /// </summary>
        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanges("PartyPAN");
            }
        }

        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanges("PartyTIN");
            }
        }

        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanges("PartyGST");
            }
        }

        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanges("PartyCST");
            }
        }

        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanges("PartyLicenceNo");
            }
        }

        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanges("PartyCENo");
            }
        }

        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanges("PartyCEDivision");
            }
        }

        /// <summary>
        /// When product-wise purchase accounts are enabled, reassigning it resets the purchase
        /// account on every body row with a product.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        /// <summary>
        /// STAccount has no branch in FirePropertyChanges, so a null is kept as given.
        /// </summary>
        public CommonMstData STAccount
        {
            get { return stAccount; }
            set
            {
                stAccount = value;
                FirePropertyChanges("STAccount");
            }
        }

        /// <summary>
        /// VAT, CST and round-off accounts only swap a null for an empty record.
        /// </summary>
        public CommonMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }

        public CommonMstData CSTAccount
        {
            get { return cstAccount; }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }

        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        /// <summary>
        /// Each assignment clears OnMRP and recomputes tax fields on every body row with a product,
        /// and reassigns the class on every charges row.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// A null tax type is replaced with an empty record.
        /// </summary>
        public CommonMstData TaxType
        {
            get { return taxType; }
            set
            {
                taxType = value;
                FirePropertyChanges("TaxType");
            }
        }

        /// <summary>
        /// Each assignment re-rates every body row with a product from the price list.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        /// <summary>
        /// VoucherType and Executive only swap a null for an empty record.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string CopyVNo
        {
            get { return copyVNo; }
            set
            {
                copyVNo = value;
                FirePropertyChanges("CopyVNo");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Notify-only date. Its formatted views use the same four hyphenated patterns as Date.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd produce identical year-month-day text.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// User-defined values: UDC1 and UDC2 are dates, UDC3 to UDC5 decimals, and UDC6 to UDC10
        /// strings, all notify-only.
        /// </summary>
        public DateTime UDC1
        {
            get { return udc1; }
            set
            {
                udc1 = value;
                FirePropertyChanges("UDC1");
            }
        }

        public DateTime UDC2
        {
            get { return udc2; }
            set
            {
                udc2 = value;
                FirePropertyChanges("UDC2");
            }
        }

        public decimal UDC3
        {
            get { return udc3; }
            set
            {
                udc3 = value;
                FirePropertyChanges("UDC3");
            }
        }

        public decimal UDC4
        {
            get { return udc4; }
            set
            {
                udc4 = value;
                FirePropertyChanges("UDC4");
            }
        }

        public decimal UDC5
        {
            get { return udc5; }
            set
            {
                udc5 = value;
                FirePropertyChanges("UDC5");
            }
        }

        public string UDC6
        {
            get { return udc6; }
            set
            {
                udc6 = value;
                FirePropertyChanges("UDC6");
            }
        }

        public string UDC7
        {
            get { return udc7; }
            set
            {
                udc7 = value;
                FirePropertyChanges("UDC7");
            }
        }

        public string UDC8
        {
            get { return udc8; }
            set
            {
                udc8 = value;
                FirePropertyChanges("UDC8");
            }
        }

        public string UDC9
        {
            get { return udc9; }
            set
            {
                udc9 = value;
                FirePropertyChanges("UDC9");
            }
        }

        public string UDC10
        {
            get { return udc10; }
            set
            {
                udc10 = value;
                FirePropertyChanges("UDC10");
            }
        }

        #endregion

        #region Settings Tab Properties
        /// <summary>
        /// A null policy is swapped for an empty BarcodePolicyMstData.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        /// <summary>
        /// Kept separate from TaxClass. A change here only swaps a null for an empty record and
        /// does not touch body or charges rows.
        /// </summary>
        public CommonMstData TaxClassForConfiguration
        {
            get { return taxClassForConfiguration; }
            set
            {
                taxClassForConfiguration = value;
                FirePropertyChanges("TaxClassForConfiguration");
            }
        }
        #endregion
    }
}
