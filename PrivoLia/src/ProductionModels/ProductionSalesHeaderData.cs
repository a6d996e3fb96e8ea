/*
 * Holds the header of a production sales voucher as a bindable object: branch, location and
 * storage bin, the party with its billing and delivery addresses and registration numbers, ledger
 * accounts, tax, price list, currency and transport details. Every property setter stores its
 * value and calls FirePropertyChanges, which raises PropertyChanged and then, for some property
 * names, runs follow-up work. That work fills dependent header fields from master data through
 * MasterPropertiesHelper. It also pushes changes into the body, charges and payment collections of
 * the ProductionSalesViewModel given to the constructor. The follow-up work runs only while
 * PropertyChanged has a subscriber, so values assigned before binding get no lookups or row
 * updates.
 */
namespace PrivoLia.ProductionModels
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using TalleTor.Helpers;
    using TalleTor.DataModel;
    using TalleTor.Constants;
    using PrivoLia.TransactionsModel;

    /// <summary>
    /// Setters never compare old and new values, so assigning the value already held raises the
    /// event again and repeats any lookup or row refresh tied to that property. With a listener
    /// attached, most CommonMstData properties never stay null, because their handler swaps null
    /// for an empty CommonMstData. Transporter is the exception: nothing swaps it.
    /// </summary>
    public class ProductionSalesHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Handlers read its _bodyDataSource, _chargesDeductionDataSource and
        /// _paymentsDataSource rows and its PriceListList and ExecutiveList. Only the Currency
        /// handler checks it for null; the others dereference it directly.
        /// </summary>
        ProductionSalesViewModel _viewModel;
        /// <summary>
        /// Master data lookups by Id: address, delivery address, registration info, account
        /// preferences and product preferences. One helper is created per header and reused by
        /// every handler.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// Read by row tax calculations through Inclusive; changing it makes every row with a
        /// product recompute its tax rates and inclusive rate.
        /// </summary>
        bool inclusive = false;
        /// <summary>
        /// Stored and announced only; no handler reacts to LastVNo.
        /// </summary>
        string lastVNo = string.Empty;
        /// <summary>
        /// date, dueDate and refBillDate all start at the local clock reading taken when the header
        /// is built, time of day included; the string forms below print only the date part.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime dueDate = DateTime.Now;
        DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// The Branch* string fields below are copies filled from master data each time Branch is
        /// assigned with a listener attached, so anything typed into them is overwritten by the
        /// next branch change.
        /// </summary>
        CommonMstData branch = new CommonMstData();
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
        /// Row balances are looked up by branch, location and storage bin Ids together, so changing
        /// any of the three refreshes the stock balance shown on rows.
        /// </summary>
        CommonMstData location = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();

        /// <summary>
        /// The party plus three groups of copies that are refreshed on each Party assignment: the
        /// billing address (partyAddress1 through partyAltEmail), the delivery address (the
        /// partySec fields) and the registration numbers (partyPAN through partyCEDivision).
        /// </summary>
        CommonMstData party = new CommonMstData();
        string partyName = string.Empty;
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
        /// Ledger accounts for the voucher. Only contraAccount is pushed into body rows; the
        /// handlers of the other four only replace null with an empty account.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        CommonMstData stAccount = new CommonMstData();
        CommonMstData vatAccount = new CommonMstData();
        CommonMstData cstAccount = new CommonMstData();
        CommonMstData roundoffAccount = new CommonMstData();

        /// <summary>
        /// Tax and pricing selections. taxClass and priceList drive row recalculation; the others
        /// are kept non-null but touch no rows.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        CommonMstData taxType = new CommonMstData();
        CommonMstData priceList = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData orderType = new CommonMstData();
        CommonMstData transType = new CommonMstData();
        /// <summary>
        /// Reference numbers of the voucher. They are stored and announced with no follow-up work.
        /// </summary>
        bool againstInvNo = false;
        string invNo = string.Empty;
        string copyVNo = string.Empty;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;

        string description = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;

        /// <summary>
        /// partyCreditLimit is overwritten from account preferences when a party with a positive Id
        /// is assigned. partyBalance is only stored and announced.
        /// </summary>
        decimal partyCreditLimit = 0;
        decimal partyBalance = 0;
        CommonMstData currency = new CommonMstData();
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1. The Currency handler copies whatever value this holds into charge,
        /// deduction and payment rows.
        /// </summary>
        decimal exchangeRate = decimal.One;
        CommonMstData transporter = new CommonMstData();

        /// <summary>
        /// Integer settings. For manualTaxes, the ManualTaxes handler acts only when the value is
        /// 0.
        /// </summary>
        int manualVoucher = 0;
        string mrVNo = string.Empty;
        int import = 0;
        int manualTaxes = 0;

        /// <summary>
        /// Typed MstType rather than CommonMstData, so its null swap creates an empty MstType.
        /// </summary>
        MstType productsGroupMstType = new MstType();

        /// <summary>
        /// Header-level quantity and rate. They are stored and announced; no handler acts on these
        /// names.
        /// </summary>
        decimal qty = 0;
        decimal rate = 0;
        /// <summary>
        /// Captured once at construction as 24-hour time text. For example, a header built at
        /// 2:05:09 pm holds "14:05:09". The value does not advance with the clock afterwards.
        /// </summary>
        string removelTime = string.Format("{0:HH:mm:ss}", DateTime.Now);

        /// <summary>
        /// Plain flags that only raise their own event when set.
        /// </summary>
        bool fcForm = false;
        bool ci = false;
        bool ca = false;

        /// <summary>
        /// toStorageBin follows the same location rule as storageBin but does not affect balances;
        /// differmentAccount only gets the null swap.
        /// </summary>
        CommonMstData toStorageBin = new CommonMstData();
        CommonMstData differmentAccount = new CommonMstData();

        /// <summary>
        /// Keeps the view model whose collections the handlers update and creates the master data
        /// helper; no master data is read until a property is assigned with a listener attached.
        /// </summary>
        public ProductionSalesHeaderData(ProductionSalesViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raised by every property setter except the three voucher auto-properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central change hook called by every setter. It raises PropertyChanged for the name and
        /// then picks the branch of the if-else chain with the same name to run follow-up work.
        /// Names without a branch, such as Qty or Remarks, only raise the event. Because several
        /// branches assign other properties, this method is re-entered from inside itself, and the
        /// nested calls finish before the outer branch continues.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber nothing happens at all, including the master data lookups and row
            // refreshes below.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the follow-up work, so listeners see the new
                    // value before dependent fields and rows change. Each dependent setter called
                    // below then raises its own event in turn.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    #region Branch
                    if (propertyName == "Branch")
                    {
                        // Assigning the placeholder re-enters this method for "Branch". The whole
                        // branch block therefore runs once for the placeholder inside the nested
                        // call and again when this outer call resumes. The other null swaps below
                        // re-enter the same way.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        // After the swap Branch is always non-null, so rows are always
                        // re-balanced.
                        if (Branch != null)
                        {
                            // Rows are re-balanced before the address lookups. The helper receives
                            // the branch and location Ids but reads StorageBin.Id itself, so the
                            // current bin is kept.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // Both lookups use the branch Id. Their results are passed to the set
                        // helpers without a null check, so the helper must return objects even for
                        // an empty branch.
                        AccountAddressData branchAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData branchRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(branchAddressData);
                        SetBranchRegistrationInfoData(branchRegistrationInfoData);
                    }
                    #endregion

                    #region Location
                    else if (propertyName == "Location")
                    {
                        // A null location becomes an empty placeholder through a nested call, as
                        // for Branch.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location only counts under a chosen branch. When Branch.Id is 0 and a
                        // location with a positive Id is picked, it is dropped by assigning null.
                        // The nested calls then replace that null with an empty placeholder and
                        // re-balance rows, before this call resumes.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        // Location is non-null here after the swaps, so rows are re-balanced with
                        // the current branch and location Ids.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    #endregion

                    #region Party
                    else if (propertyName == "Party")
                    {
                        // A null party becomes an empty placeholder, which then flows through the
                        // lookups below like any party.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // Preferences are read before the Id check, so an empty party still
                        // supplies due days, price list and executive from whatever the helper
                        // returns for its Id.
                        var partyPreferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // Description and credit limit change only for a party with a positive
                            // Id. Assigning an empty party leaves the previous values in place.
                            if (Party.Id > 0)
                            {
                                Description = party.Description;
                                PartyCreditLimit = partyPreferencesData.CreditLimit;
                            }
                        }

                        // Due date is Date plus the party's due days, counted in whole days and
                        // keeping Date's time of day. For example, DueDays 30 sets DueDate 30 days
                        // after Date; DueDays 0 or negative sets it equal to Date.
                        if (partyPreferencesData.DueDays > 0)
                        {
                            DueDate = Date.AddDays(partyPreferencesData.DueDays);
                        }
                        else
                        {
                            DueDate = Date;
                        }

                        // The party's price list replaces the current one only when the login
                        // option for party-wise price lists is on; otherwise the user's selection
                        // stays.
                        if (LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            // Takes the first entry of the view model's price list list with the
                            // party's price list Id. With no match it assigns null, which the
                            // PriceList handler turns into an empty placeholder before re-pricing
                            // rows.
                            var priceListDataList = _viewModel.PriceListList.Where(x => x.Id.Equals(partyPreferencesData.PriceList.Id)).ToList();
                            if (priceListDataList != null && priceListDataList.Count > 0)
                            {
                                PriceList = priceListDataList[0];
                            }
                            else
                            {
                                PriceList = null;
                            }
                        }

                        // Same pattern for the executive, gated by the party-wise executive
                        // option. A missing match ends as an empty executive through the null
                        // swap.
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            var executiveDataList = _viewModel.ExecutiveList.Where(x => x.Id.Equals(partyPreferencesData.Executive.Id)).ToList();
                            if (executiveDataList != null && executiveDataList.Count > 0)
                            {
                                Executive = executiveDataList[0];
                            }
                            else
                            {
                                Executive = null;
                            }
                        }

                        // Three lookups by the party Id fill the billing, delivery and
                        // registration fields. SetPartyAddressData also copies Party.Name into
                        // PartyName.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        AccountAddressData deliveryaddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        SetPartyAddressData(addressData);
                        SetPartyDeliveryAddressData(deliveryaddressData);
                        SetPartyRegistrationInfoData(registrationInfoData);
                    }
                    #endregion

                    #region ContraAccount
                    else if (propertyName == "ContraAccount")
                    {
                        // A null contra account becomes an empty placeholder through a nested
                        // call.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }

                        // Rows are updated only when the body has at least one row. Count is read
                        // directly, so _bodyDataSource must exist.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                // With product-wise sales accounts enabled, the header account is
                                // ignored and each row takes its sales account from its product's
                                // preferences.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        // Reads item.Product.Id directly, so every row must carry
                                        // a Product object here, including rows without a chosen
                                        // product.
                                        var preferencesData = _mph.GetMstPreferencesDataByGivenId(item.Product.Id);

                                        item.SetSalesAccountWhenProductChanged(preferencesData);
                                    }
                                }
                                else
                                {
                                    // Every row receives the same header account object by
                                    // reference, replacing any account set on the row.
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        item.ContraAccount = contraAccount;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region STAccount
                    else if (propertyName == "STAccount")
                    {
                        // Only keeps STAccount non-null; no rows are touched.
                        if (STAccount == null)
                        {
                            STAccount = new CommonMstData();
                        }
                    }
                    #endregion

                    #region VATAccount
                    else if (propertyName == "VATAccount")
                    {
                        // Only keeps VATAccount non-null.
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    #endregion

                    #region CSTAccount
                    else if (propertyName == "CSTAccount")
                    {
                        // Only keeps CSTAccount non-null.
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    #endregion

                    #region RoundoffAccount
                    else if (propertyName == "RoundoffAccount")
                    {
                        // Only keeps RoundoffAccount non-null.
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    #endregion

                    #region TaxType
                    else if (propertyName == "TaxType")
                    {
                        // Only keeps TaxType non-null; tax rates on rows are not recomputed for
                        // this change.
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    #endregion

                    #region StorageBin
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // A null bin becomes an empty placeholder through a nested call.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // A bin only counts under a chosen location. With Location.Id 0, a bin
                        // with a positive Id is reset to null and then to an empty placeholder by
                        // the nested calls.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        if (StorageBin != null)
                        {
                            // Re-balances every row with branch, location and bin Ids. Unlike
                            // SetBodyProductBalanceByChangeOfBranchOrLocation, this loop does not
                            // skip rows whose product Id is not positive.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.Balance = item.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, item.Product);
                            }
                        }
                    }
                    #endregion

                    #region ToStorageBin
                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        // A null target bin becomes an empty placeholder through a nested call.
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }

                        // Same location rule as StorageBin. A target bin with a positive Id is
                        // cleared when no location is chosen. Balances are not refreshed for the
                        // target bin.
                        if (Location.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                ToStorageBin = null;
                            }
                        }
                    }
                    #endregion

                    #region TaxClass
                    else if (propertyName == "TaxClass")
                    {
                        // A null tax class becomes an empty placeholder through a nested call.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        // Rows without a product, or with a product Id of 0 or less, are skipped.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    // Tax rates are set before the inclusive rate, the same order
                                    // used by the Date and Inclusive handlers.
                                    item.SetTaxRates();
                                    item.SetIncRate();
                                }
                            }
                        }
                    }
                    #endregion

                    #region Date
                    else if (propertyName == "Date")
                    {
                        // Rows are re-priced only when a price list with a positive Id is
                        // selected. DueDate is not recomputed here; it follows Date only when
                        // Party is reassigned.
                        if (PriceList != null && PriceList.Id > 0)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    // Reads item.Product.Id directly, so rows here must carry a
                                    // Product object.
                                    if (item.Product.Id > 0)
                                    {
                                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                                }
                            }
                        }

                        // Tax rates are refreshed only when a tax class with a positive Id is
                        // selected. Rows are checked for a null Product first.
                        if (TaxClass != null && TaxClass.Id > 0)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product != null && item.Product.Id > 0)
                                    {
                                        item.SetTaxRates();
                                        item.SetIncRate();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region PriceList
                    else if (propertyName == "PriceList")
                    {
                        // A null price list, including the one assigned by the Party handler when
                        // no match is found, becomes an empty placeholder.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // After the swap PriceList is always non-null, so rows with a product are
                        // re-priced even for an empty price list.
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product.Id > 0)
                                    {
                                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Currency
                    else if (propertyName == "Currency")
                    {
                        // A null currency becomes an empty placeholder through a nested call.
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // Only a currency with a positive Id triggers row updates; an empty
                        // currency leaves rows as they are.
                        if (Currency.Id > 0)
                        {
                            if (_viewModel != null)
                            {
                                if (_viewModel._bodyDataSource.Count > 0)
                                {
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        // Re-announces Rate on every body row so that row amounts
                                        // are recalculated against the new currency.
                                        item.FirePropertyChanged("Rate");
                                    }
                                }

                                if (_viewModel._chargesDeductionDataSource.Count > 0)
                                {
                                    foreach (var item in _viewModel._chargesDeductionDataSource)
                                    {
                                        // Copies the header ExchangeRate as it is at this moment.
                                        // To apply a new rate to charges and payments, assign
                                        // ExchangeRate before Currency; assigning ExchangeRate
                                        // alone updates no rows.
                                        item.ExchangeRate = ExchangeRate;
                                        // Charges and Deductions are re-announced only when
                                        // positive, so rows with zero or negative amounts keep
                                        // their stored figures.
                                        if (item.Charges > 0)
                                        {
                                            item.FirePropertyChanged("Charges");
                                        }
                                        if (item.Deductions > 0)
                                        {
                                            item.FirePropertyChanged("Deductions");
                                        }
                                    }
                                }

                                if (_viewModel._paymentsDataSource.Count > 0)
                                {
                                    foreach (var item in _viewModel._paymentsDataSource)
                                    {
                                        // Payment rows get the same rate, and only positive
                                        // amounts are re-announced.
                                        item.ExchangeRate = ExchangeRate;
                                        if (item.Amount > 0)
                                        {
                                            item.FirePropertyChanged("Amount");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region ExchangeRateType
                    else if (propertyName == "ExchangeRateType")
                    {
                        // Only keeps ExchangeRateType non-null; the rate itself is not changed
                        // here.
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    #endregion

                    #region Agent
                    else if (propertyName == "Agent")
                    {
                        // Only keeps Agent non-null.
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    #endregion

                    #region VoucherType
                    else if (propertyName == "VoucherType")
                    {
                        // Only keeps VoucherType non-null.
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    #endregion

                    #region Executive
                    else if (propertyName == "Executive")
                    {
                        // Only keeps Executive non-null, including after the Party handler finds
                        // no matching executive.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    #endregion

                    #region OrderType
                    else if (propertyName == "OrderType")
                    {
                        // Only keeps OrderType non-null.
                        if (OrderType == null)
                        {
                            OrderType = new CommonMstData();
                        }
                    }
                    #endregion

                    #region TransType
                    else if (propertyName == "TransType")
                    {
                        // Only keeps TransType non-null.
                        if (TransType == null)
                        {
                            TransType = new CommonMstData();
                        }
                    }
                    #endregion

                    #region Inclusive
                    else if (propertyName == "Inclusive")
                    {
                        // Toggling inclusive pricing recomputes tax rates and inclusive rates on
                        // every row with a product; an empty or null body is skipped.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    item.SetTaxRates();
                                    item.SetIncRate();
                                }
                            }
                        }
                    }
                    #endregion

                    #region ManualTaxes
                    else if (propertyName == "ManualTaxes")
                    {
                        // Rows react only when ManualTaxes is set to 0, whether or not it was 0
                        // before. Setting any other value changes nothing on rows.
                        if (ManualTaxes == 0)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    // Re-announces AssVal on each row so the row computes its
                                    // taxes again.
                                    item.FirePropertyChanged("AssVal");
                                }
                            }
                        }
                    }
                    #endregion

                    #region ProductsGroupMstType
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // A null products group type becomes an empty MstType through a nested
                        // call.
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    #endregion

                    #region DiffermentAccount
                    else if (propertyName == "DiffermentAccount")
                    {
                        // Only keeps DiffermentAccount non-null.
                        if (DiffermentAccount == null)
                        {
                            DiffermentAccount = new CommonMstData();
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Assigning null while a listener is attached ends as an empty account through the
        /// handler's nested call.
        /// </summary>
        public CommonMstData DiffermentAccount
        {
            get { return differmentAccount; }
            set
            {
                differmentAccount = value;

                FirePropertyChanges("DiffermentAccount");
            }
        }
        /// <summary>
        /// Cleared to an empty placeholder when no location is chosen; see the ToStorageBin
        /// handler.
        /// </summary>
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;

                FirePropertyChanges("ToStorageBin");
            }
        }
        /// <summary>
        /// CI, CA and FCForm have no handler branch, so setting them only raises their event.
        /// </summary>
        public bool CI
        {
            get { return ci; }
            set
            {
                ci = value;

                FirePropertyChanges("CI");
            }
        }
        public bool CA
        {
            get { return ca; }
            set
            {
                ca = value;

                FirePropertyChanges("CA");
            }
        }
        public bool FCForm
        {
            get { return fcForm; }
            set
            {
                fcForm = value;

                FirePropertyChanges("FCForm");
            }
        }
        /// <summary>
        /// Free text; nothing checks that it keeps the HH:mm:ss shape it starts with.
        /// </summary>
        public string RemovelTime
        {
            get => removelTime;
            set
            {
                removelTime = value;

                FirePropertyChanges("RemovelTime");
            }
        }

        /// <summary>
        /// No handler branch for Qty, so only the event is raised.
        /// </summary>
        public decimal Qty
        {
            get => qty;
            set
            {
                qty = value;

                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Header rate with no handler branch. The Currency handler announces Rate on body rows,
        /// not on this header.
        /// </summary>
        public decimal Rate
        {
            get => rate;
            set
            {
                rate = value;

                FirePropertyChanges("Rate");
            }
        }

        /// <summary>
        /// Assigning null ends as an empty MstType when a listener is attached.
        /// </summary>
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;

                FirePropertyChanges("ProductsGroupMstType");
            }
        }

        /// <summary>
        /// Assigning 0 re-announces AssVal on every row; any other value is only stored.
        /// </summary>
        public int ManualTaxes
        {
            get { return manualTaxes; }
            set
            {
                manualTaxes = value;

                FirePropertyChanges("ManualTaxes");
            }
        }

        /// <summary>
        /// Stored and announced only.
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

        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// Stored and announced only.
        /// </summary>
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
        /// Overwritten from account preferences when a party with a positive Id is assigned; an
        /// empty party leaves it unchanged.
        /// </summary>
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
        /// Stored and announced only; nothing here computes it.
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
        /// Changing the rate alone does not reach charge, deduction or payment rows; they take it
        /// only when Currency is assigned afterwards.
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
        /// A currency with a positive Id pushes ExchangeRate into charges and payments and
        /// re-announces row rates.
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
        /// Kept non-null; does not change ExchangeRate.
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
        /// No handler branch, so a null transporter stays null.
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
        /// Broker, Waybill, Vehicle and Driver are free text with no follow-up work.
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
        /// Overwritten with the party's description whenever a party with a positive Id is
        /// assigned, so a typed value is lost on the next party change.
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

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are plain auto-properties: they raise no
        /// PropertyChanged, so a bound view does not refresh when code changes them.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Changing this recomputes tax and inclusive rates on rows with a product.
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

        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// Assigning Date re-prices rows when a price list is selected and re-taxes rows when a tax
        /// class is selected; DueDate is left as it was.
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
        /// The formatted date properties raise no event of their own, so a view bound to them
        /// refreshes only if it also reacts to Date.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day-first form of the same date, with hyphens as separators.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month-first form of the same date.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Same pattern as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Set by the Party handler from the party's due days; editing Date afterwards does not
        /// move it.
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
        /// Year-first text of DueDate; like the Date forms, it raises no event of its own.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day-first text of DueDate.
        /// </summary>
        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month-first text of DueDate.
        /// </summary>
        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }

        #region My Branch

        /// <summary>
        /// Assigning a branch re-balances rows and refills the branch address and registration
        /// fields.
        /// </summary>
        public CommonMstData Branch
        {
            get => branch;
            set
            {
                branch = value;

                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// BranchAddress1 through BranchAltEmail are filled by SetBranchAddressData on each Branch
        /// assignment, overwriting any edits.
        /// </summary>
        public string BranchAddress1
        {
            get => branchAddress1;
            set
            {
                branchAddress1 = value;

                FirePropertyChanges("BranchAddress1");
            }
        }

        public string BranchAddress2
        {
            get => branchAddress2;
            set
            {
                branchAddress2 = value;

                FirePropertyChanges("BranchAddress2");
            }
        }

        public string BranchAddress3
        {
            get => branchAddress3;
            set
            {
                branchAddress3 = value;

                FirePropertyChanges("BranchAddress3");
            }
        }

        public string BranchCity
        {
            get => branchCity;
            set
            {
                branchCity = value;

                FirePropertyChanges("BranchCity");
            }
        }

        public string BranchState
        {
            get => branchState;
            set
            {
                branchState = value;

                FirePropertyChanges("BranchState");
            }
        }

        public string BranchCountry
        {
            get => branchCountry;
            set
            {
                branchCountry = value;

                FirePropertyChanges("BranchCountry");
            }
        }

        /// <summary>
        /// Comes from the address record, like the other contact numbers of the branch.
        /// </summary>
        public string BranchMobileNo
        {
            get => branchMobileNo;
            set
            {
                branchMobileNo = value;

                FirePropertyChanges("BranchMobileNo");
            }
        }

        public string BranchAltMobileNo
        {
            get => branchAltMobileNo;
            set
            {
                branchAltMobileNo = value;

                FirePropertyChanges("BranchAltMobileNo");
            }
        }

        /// <summary>
        /// PIN comes from the address record, not from registration info.
        /// </summary>
        public string BranchPIN
        {
            get => branchPIN;
            set
            {
                branchPIN = value;

                FirePropertyChanges("BranchPIN");
            }
        }

        public string BranchOfficeNo
        {
            get => branchOfficeNo;
            set
            {
                branchOfficeNo = value;

                FirePropertyChanges("BranchOfficeNo");
            }
        }

        public string BranchResidenceNo
        {
            get => branchResidenceNo;
            set
            {
                branchResidenceNo = value;

                FirePropertyChanges("BranchResidenceNo");
            }
        }

        public string BranchContactPerson
        {
            get => branchContactPerson;
            set
            {
                branchContactPerson = value;

                FirePropertyChanges("BranchContactPerson");
            }
        }

        public string BranchEmail
        {
            get => branchEmail;
            set
            {
                branchEmail = value;

                FirePropertyChanges("BranchEmail");
            }
        }

        public string BranchAltEmail
        {
            get => branchAltEmail;
            set
            {
                branchAltEmail = value;

                FirePropertyChanges("BranchAltEmail");
            }
        }

        /// <summary>
        /// BranchPAN and the six branch fields after it come from the registration info record, not
        /// from the address record.
        /// </summary>
        public string BranchPAN
        {
            get => branchPAN;
            set
            {
                branchPAN = value;

                FirePropertyChanges("BranchPAN");
            }
        }

        public string BranchTIN
        {
            get => branchTIN;
            set
            {
                branchTIN = value;

                FirePropertyChanges("BranchTIN");
            }
        }

        public string BranchGST
        {
            get => branchGST;
            set
            {
                branchGST = value;

                FirePropertyChanges("BranchGST");
            }
        }

        public string BranchCST
        {
            get => branchCST;
            set
            {
                branchCST = value;

                FirePropertyChanges("BranchCST");
            }
        }

        public string BranchLicenceNo
        {
            get => branchLicenceNo;
            set
            {
                branchLicenceNo = value;

                FirePropertyChanges("BranchLicenceNo");
            }
        }

        public string BranchCENo
        {
            get => branchCENo;
            set
            {
                branchCENo = value;

                FirePropertyChanges("BranchCENo");
            }
        }

        public string BranchCEDivision
        {
            get => branchCEDivision;
            set
            {
                branchCEDivision = value;

                FirePropertyChanges("BranchCEDivision");
            }
        }

        #endregion My Branch

        #region My Location

        /// <summary>
        /// Assigning a location re-balances rows; without a chosen branch, a location with a
        /// positive Id is dropped.
        /// </summary>
        public CommonMstData Location
        {
            get => location;
            set
            {
                location = value;

                FirePropertyChanges("Location");
            }
        }

        #endregion My Location

        #region My StorageBin

        /// <summary>
        /// Assigning a bin re-balances every row; without a chosen location, a bin with a positive
        /// Id is dropped.
        /// </summary>
        public CommonMstData StorageBin
        {
            get => storageBin;
            set
            {
                storageBin = value;

                FirePropertyChanges("StorageBin");
            }
        }

        #endregion My StorageBin

        #region Party

        /// <summary>
        /// Assigning a party refreshes description, credit limit, due date, optionally price list
        /// and executive, and all party address and registration fields.
        /// </summary>
        public CommonMstData Party
        {
            get => party;
            set
            {
                party = value;

                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// Copied from Party.Name, not from the address record.
        /// </summary>
        public string PartyName
        {
            get => partyName;
            set
            {
                partyName = value;

                FirePropertyChanges("PartyName");
            }
        }

        /// <summary>
        /// PartyAddress1 through PartyAltEmail are filled from the party's billing address on each
        /// Party assignment.
        /// </summary>
        public string PartyAddress1
        {
            get => partyAddress1;
            set
            {
                partyAddress1 = value;

                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get => partyAddress2;
            set
            {
                partyAddress2 = value;

                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyAddress3
        {
            get => partyAddress3;
            set
            {
                partyAddress3 = value;

                FirePropertyChanges("PartyAddress3");
            }
        }

        public string PartyCity
        {
            get => partyCity;
            set
            {
                partyCity = value;

                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyState
        {
            get => partyState;
            set
            {
                partyState = value;

                FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry
        {
            get => partyCountry;
            set
            {
                partyCountry = value;

                FirePropertyChanges("PartyCountry");
            }
        }

        public string PartyMobileNo
        {
            get => partyMobileNo;
            set
            {
                partyMobileNo = value;

                FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyAltMobileNo
        {
            get => partyAltMobileNo;
            set
            {
                partyAltMobileNo = value;

                FirePropertyChanges("PartyAltMobileNo");
            }
        }

        public string PartyPIN
        {
            get => partyPIN;
            set
            {
                partyPIN = value;

                FirePropertyChanges("PartyPIN");
            }
        }

        public string PartyOfficeNo
        {
            get => partyOfficeNo;
            set
            {
                partyOfficeNo = value;

                FirePropertyChanges("PartyOfficeNo");
            }
        }

        public string PartyResidenceNo
        {
            get => partyResidenceNo;
            set
            {
                partyResidenceNo = value;

                FirePropertyChanges("PartyResidenceNo");
            }
        }

        public string PartyContactPerson
        {
            get => partyContactPerson;
            set
            {
                partyContactPerson = value;

                FirePropertyChanges("PartyContactPerson");
            }
        }

        public string PartyEmail
        {
            get => partyEmail;
            set
            {
                partyEmail = value;

                FirePropertyChanges("PartyEmail");
            }
        }

        public string PartyAltEmail
        {
            get => partyAltEmail;
            set
            {
                partyAltEmail = value;

                FirePropertyChanges("PartyAltEmail");
            }
        }

        #endregion Party

        #region Party Delivery

        /// <summary>
        /// PartySecAddress1 through PartySecAltEmail are filled from the delivery address lookup,
        /// kept apart from the billing address.
        /// </summary>
        public string PartySecAddress1
        {
            get => partySecAddress1;
            set
            {
                partySecAddress1 = value;

                FirePropertyChanges("PartySecAddress1");
            }
        }

        public string PartySecAddress2
        {
            get => partySecAddress2;
            set
            {
                partySecAddress2 = value;

                FirePropertyChanges("PartySecAddress2");
            }
        }

        public string PartySecAddress3
        {
            get => partySecAddress3;
            set
            {
                partySecAddress3 = value;

                FirePropertyChanges("PartySecAddress3");
            }
        }

        public string PartySecCity
        {
            get => partySecCity;
            set
            {
                partySecCity = value;

                FirePropertyChanges("PartySecCity");
            }
        }

        public string PartySecState
        {
            get => partySecState;
            set
            {
                partySecState = value;

                FirePropertyChanges("PartySecState");
            }
        }

        public string PartySecCountry
        {
            get => partySecCountry;
            set
            {
                partySecCountry = value;

                FirePropertyChanges("PartySecCountry");
            }
        }

        public string PartySecMobileNo
        {
            get => partySecMobileNo;
            set
            {
                partySecMobileNo = value;

                FirePropertyChanges("PartySecMobileNo");
            }
        }

        public string PartySecAltMobileNo
        {
            get => partySecAltMobileNo;
            set
            {
                partySecAltMobileNo = value;

                FirePropertyChanges("PartySecAltMobileNo");
            }
        }

        public string PartySecPIN
        {
            get => partySecPIN;
            set
            {
                partySecPIN = value;

                FirePropertyChanges("PartySecPIN");
            }
        }

        public string PartySecOfficeNo
        {
            get => partySecOfficeNo;
            set
            {
                partySecOfficeNo = value;

                FirePropertyChanges("PartySecOfficeNo");
            }
        }

        public string PartySecResidenceNo
        {
            get => partySecResidenceNo;
            set
            {
                partySecResidenceNo = value;

                FirePropertyChanges("PartySecResidenceNo");
            }
        }

        public string PartySecContactPerson
        {
            get => partySecContactPerson;
            set
            {
                partySecContactPerson = value;

                FirePropertyChanges("PartySecContactPerson");
            }
        }

        public string PartySecEmail
        {
            get => partySecEmail;
            set
            {
                partySecEmail = value;

                FirePropertyChanges("PartySecEmail");
            }
        }

        public string PartySecAltEmail
        {
            get => partySecAltEmail;
            set
            {
                partySecAltEmail = value;

                FirePropertyChanges("PartySecAltEmail");
            }
        }

        /// <summary>
        /// PartyPAN and the six party fields after it come from registration info, not from the
        /// delivery address around them.
        /// </summary>
        public string PartyPAN
        {
            get => partyPAN;
            set
            {
                partyPAN = value;

                FirePropertyChanges("PartyPAN");
            }
        }

        public string PartyTIN
        {
            get => partyTIN;
            set
            {
                partyTIN = value;

                FirePropertyChanges("PartyTIN");
            }
        }

        public string PartyGST
        {
            get => partyGST;
            set
            {
                partyGST = value;

                FirePropertyChanges("PartyGST");
            }
        }

        public string PartyCST
        {
            get => partyCST;
            set
            {
                partyCST = value;

                FirePropertyChanges("PartyCST");
            }
        }

        public string PartyLicenceNo
        {
            get => partyLicenceNo;
            set
            {
                partyLicenceNo = value;

                FirePropertyChanges("PartyLicenceNo");
            }
        }

        public string PartyCENo
        {
            get => partyCENo;
            set
            {
                partyCENo = value;

                FirePropertyChanges("PartyCENo");
            }
        }

        public string PartyCEDivision
        {
            get => partyCEDivision;
            set
            {
                partyCEDivision = value;

                FirePropertyChanges("PartyCEDivision");
            }
        }

        #endregion Party Delivery

        #region contraAccount

        /// <summary>
        /// Assigning pushes the account into rows, or into per-product accounts when the
        /// product-wise option is on; an empty body is left alone.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get => contraAccount;
            set
            {
                contraAccount = value;

                FirePropertyChanges("ContraAccount");
            }
        }

        #endregion contraAccount

        #region stAccount

        /// <summary>
        /// Kept non-null; rows are not touched.
        /// </summary>
        public CommonMstData STAccount
        {
            get => stAccount;
            set
            {
                stAccount = value;

                FirePropertyChanges("STAccount");
            }
        }

        #endregion stAccount

        #region vatAccount

        public CommonMstData VATAccount
        {
            get => vatAccount;
            set
            {
                vatAccount = value;

                FirePropertyChanges("VATAccount");
            }
        }

        #endregion vatAccount

        #region cstAccount

        public CommonMstData CSTAccount
        {
            get => cstAccount;
            set
            {
                cstAccount = value;

                FirePropertyChanges("CSTAccount");
            }
        }

        #endregion cstAccount

        #region roundoffAccount

        public CommonMstData RoundoffAccount
        {
            get => roundoffAccount;
            set
            {
                roundoffAccount = value;

                FirePropertyChanges("RoundoffAccount");
            }
        }

        #endregion roundoffAccount

        #region taxClass

        /// <summary>
        /// Assigning recomputes tax and inclusive rates on rows with a product.
        /// </summary>
        public CommonMstData TaxClass
        {
            get => taxClass;
            set
            {
                taxClass = value;

                FirePropertyChanges("TaxClass");
            }
        }

        #endregion taxClass

        #region taxType

        public CommonMstData TaxType
        {
            get => taxType; set
            {
                taxType = value;

                FirePropertyChanges("TaxType");
            }
        }

        #endregion taxType

        #region priceList

        /// <summary>
        /// Assigning re-prices rows with a product, even when the new price list is empty.
        /// </summary>
        public CommonMstData PriceList
        {
            get => priceList;
            set
            {
                priceList = value;

                FirePropertyChanges("PriceList");
            }
        }

        #endregion priceList

        #region agent

        public CommonMstData Agent
        {
            get => agent;
            set
            {
                agent = value;

                FirePropertyChanges("Agent");
            }
        }

        #endregion agent

        #region VoucherType

        public CommonMstData VoucherType
        {
            get => voucherType;
            set
            {
                voucherType = value;

                FirePropertyChanges("VoucherType");
            }
        }

        #endregion VoucherType

        #region executive

        /// <summary>
        /// May be replaced by the party's executive when the party-wise option is on.
        /// </summary>
        public CommonMstData Executive
        {
            get => executive;
            set
            {
                executive = value;

                FirePropertyChanges("Executive");
            }
        }

        #endregion Executive

        #region Order Type

        public CommonMstData OrderType
        {
            get => orderType;
            set
            {
                orderType = value;

                FirePropertyChanges("OrderType");
            }
        }

        #endregion Order Type

        #region Trans Type

        public CommonMstData TransType
        {
            get => transType;
            set
            {
                transType = value;

                FirePropertyChanges("TransType");
            }
        }

        #endregion Trans Type

        /// <summary>
        /// Stored and announced only; nothing here ties it to InvNo.
        /// </summary>
        public bool AgainstInvNo
        {
            get => againstInvNo;
            set
            {
                againstInvNo = value;

                FirePropertyChanges("AgainstInvNo");
            }
        }

        public string InvNo
        {
            get => invNo;
            set
            {
                invNo = value;

                FirePropertyChanges("InvNo");
            }
        }

        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
            get => refBillNo;
            set
            {
                refBillNo = value;

                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Starts at construction time like Date; no handler reacts to it.
        /// </summary>
        public DateTime RefBillDate
        {
            get => refBillDate;
            set
            {
                refBillDate = value;

                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// Year-first text of RefBillDate; it raises no event of its own.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        // LRNo
        public string LRNo
        {
            // Free text stored and announced only.
            get => lrNo;
            set
            {
                lrNo = value;

                FirePropertyChanges("LRNo");
            }
        }

        // LRDate
        public DateTime LRDate
        {
            get => lrDate;
            set
            {
                lrDate = value;

                FirePropertyChanges("LRDate");
            }
        }

        /// <summary>
        /// Year-first text of LRDate; it raises no event of its own.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        // Remarks
        public string Remarks
        {
            // Free text stored and announced only.
            get => remarks;
            set
            {
                remarks = value;

                FirePropertyChanges("Remarks");
            }
        }

        #region Methods

        /// <summary>
        /// Copies the branch address field by field through the public setters, so each copy raises
        /// its own PropertyChanged. addressData is dereferenced directly and must be non-null.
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
        /// Copies the seven registration fields of the branch through their setters;
        /// registrationInfoData must be non-null.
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
        /// Sets PartyName from Party.Name first and then the billing address fields; Party and
        /// addressData are dereferenced directly.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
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
        /// Fills the delivery address fields from the delivery lookup; addressData must be
        /// non-null.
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
        /// Copies the party's registration fields through their setters; registrationInfoData must
        /// be non-null.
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
        /// Re-balances body rows after a branch or location change. It takes the branch and
        /// location Ids as arguments but reads StorageBin.Id at call time.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    // Rows whose product Id is 0 or less keep their balance. Product is
                    // dereferenced directly, so every row needs a Product object.
                    if (item.Product.Id > 0)
                    {
                        // For example, with branch Id 3, location Id 7 and an empty bin, each row
                        // asks for its product's balance under 3, 7 and the empty bin's Id.
                        item.Balance = item.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, item.Product);
                    }
                }
            }
        }

        #endregion Methods
    }
}
