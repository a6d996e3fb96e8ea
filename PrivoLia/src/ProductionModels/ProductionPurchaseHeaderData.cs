/*
 * Holds the header of a production purchase voucher as a bindable object. Each settable property
 * stores its value and passes its own name to FirePropertyChanges, which raises PropertyChanged
 * and then, for selected names, reacts: it swaps a null master for an empty CommonMstData,
 * refreshes stock balances, copies party or branch details from the helper's lookups, or pushes
 * rates, taxes and exchange rates into the view model's line, taxable-charge and other-cost
 * collections. The view model given to the constructor is the shared state most reactions read and
 * change. Because null replacement goes back through the setter, one assignment can run a reaction
 * twice, and assignments made inside a reaction start reactions of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows;
using TalleTor.LandevelEnums;
using TalleTor;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bound views hear about every assignment. No setter
    /// compares old and new values, so assigning the same value again still raises the event and
    /// reruns the reaction.
    /// </summary>
    public class ProductionPurchaseHeaderData: INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model. The reactions read and change its line, taxable-charge and
        /// other-cost collections, its price list and executive lists, its menu item id and its
        /// header. It is null when the header is built with the parameterless constructor.
        /// </summary>
        private ProductionPurchaseViewModel _viewModel;
        /// <summary>
        /// Helper created for each header. The address, delivery address, registration, account
        /// preference, item preference and account balance lookups in this class all go through it.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;
        /// <summary>
        /// Backing fields for master selections. The constructor fills each one with a fresh
        /// CommonMstData, so code that reads .Id right after construction has an object to read.
        /// </summary>
        private CommonMstData branch;
        private CommonMstData location;
        private CommonMstData party;
        private CommonMstData contraAccount;
        private CommonMstData vatAccount;
        private CommonMstData roundoffAccount;
        private CommonMstData taxType;
        private CommonMstData priceList;
        private CommonMstData voucherType;
        private CommonMstData executive;
        private CommonMstData product;
        private CommonMstData unit;
        private CommonMstData toBranch;
        private CommonMstData toLocation;
        private CommonMstData fromBranch;
        private CommonMstData transitLocation;
        private CommonMstData zone;
        private CommonMstData productCategory;

        /// <summary>
        /// Chains to the main constructor with a null view model. The result is a header with all
        /// defaults set but no collections for the reactions to work on.
        /// </summary>
        public ProductionPurchaseHeaderData() : this(null)
        {
        }

        /// <summary>
        /// Assigns the backing fields directly instead of through the setters. Construction
        /// therefore raises no PropertyChanged and runs none of the reactions in
        /// FirePropertyChanges. The field initializers at the end of the class run before this
        /// body.
        /// </summary>
        public ProductionPurchaseHeaderData(ProductionPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
            branch = new CommonMstData(); location = new CommonMstData(); party = new CommonMstData(); contraAccount = new CommonMstData();
            vatAccount = new CommonMstData(); roundoffAccount = new CommonMstData(); taxType = new CommonMstData(); priceList = new CommonMstData();
            voucherType = new CommonMstData(); executive = new CommonMstData(); product = new CommonMstData(); unit = new CommonMstData(); toBranch = new CommonMstData(); fromBranch = new CommonMstData();
            toLocation = new CommonMstData(); transitLocation = new CommonMstData(); zone = new CommonMstData(); productCategory = new CommonMstData();
        }


        /// <summary>
        /// Starts with an empty handler, so raising the event works even when nothing has
        /// subscribed. The null test in FirePropertyChanges passes because of this handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Central change hook. It raises PropertyChanged first, so listeners see the new value
        /// before any dependent field is updated, and then runs the reaction for that name. A
        /// reaction that assigns a property re-enters this method for that property. For example,
        /// setting Party to null assigns an empty CommonMstData, whose setter runs the whole Party
        /// case, and only then does the outer call go on to set PartyBalance to 0.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no reaction.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Branch case: swaps a null for an empty object, refreshes line balances, and
                    // copies the branch's address and registration details from the master
                    // lookups.
                    if (propertyName == "Branch")
                    {
                        // The assignment goes through the setter and re-enters this method with
                        // the new object. For a null Branch, the balance refresh and both lookups
                        // run in the nested call and run again after it returns.
                        if (Branch == null)
                            Branch = new CommonMstData();

                        // Once a null has been swapped above, this test passes, so the balance
                        // refresh follows every Branch assignment that reaches this point.
                        if (Branch != null)
                        {
                            // The refresh reads Location and both bins itself, so it uses whatever
                            // bin selections are current at this moment.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // Both lookups use Branch.Id. Their results are copied into the Branch*
                        // properties, and each of those properties raises its own PropertyChanged.
                        AccountAddressData branchAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData branchRegistrationData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(branchAddressData);
                        SetBranchRegistrationInfoData(branchRegistrationData);

                    }
                    else if (propertyName == "FromBranch")
                    {
                        // FromBranch gets only the null replacement. Nothing else in this class
                        // depends on its value.
                        if (FromBranch == null)
                            FromBranch = new CommonMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        // Location case: swaps a null for an empty object, drops a location that
                        // has no branch, and refreshes balances.
                        if (Location == null)
                            Location = new CommonMstData();

                        // A location cannot stay chosen without a branch. When Branch.Id is 0 and
                        // Location.Id is above 0, Location is cleared. That re-enters this method,
                        // which replaces the cleared value with a fresh CommonMstData. Changing
                        // Branch does not re-check Location this way.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                                Location = null;
                        }
                        // Location has already been swapped if it was null, so line balances are
                        // refreshed for the current Location and bins.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // StorageBin case: a null becomes an empty object, and a bin chosen
                        // without a location is cleared.
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();

                        // A bin depends on a location. When Location.Id is 0, a StorageBin with an
                        // id above 0 is cleared, and the nested call swaps the cleared value for
                        // an empty object.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                                StorageBin = null;
                        }
                        if (StorageBin != null)
                        {
                            // Unlike the shared refresh method, this loop visits every line,
                            // including lines whose product has no id. It recomputes Balance from
                            // Branch, Location, this bin and the line's product.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.Balance = item.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, item.Product);
                            }

                        }
                    }
                    else if (propertyName == "AcceptedBin")
                    {
                        // AcceptedBin case: applies the same location rule and balance refresh as
                        // StorageBin, but uses the accepted bin's id.
                        if (AcceptedBin == null)
                            AcceptedBin = new CommonMstData();

                        // With no location (Location.Id 0), an accepted bin that has an id is
                        // cleared and replaced with an empty object.
                        if (Location.Id == 0)
                        {
                            if (AcceptedBin.Id > 0)
                                AcceptedBin = null;
                        }
                        if (AcceptedBin != null)
                        {
                            // Each case overwrites Balance. Whichever of StorageBin or AcceptedBin
                            // was set last decides the balance shown on the lines.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.Balance = item.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, AcceptedBin.Id, item.Product);
                            }
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // Party case. Clearing the party to null runs the nested call for the
                        // empty party first, and PartyBalance is set to 0 only after that call has
                        // finished.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                            PartyBalance = 0;
                        }

                        // The preferences are fetched before the id test, so they are also read
                        // for an empty party. Their DueDays, PriceList and Executive still drive
                        // the steps below.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // Only a party with an id above 0 copies description, credit limit,
                            // credit days, lead days, group and balance. For any other party these
                            // fields keep their earlier values, except that a null assignment has
                            // already set PartyBalance to 0.
                            if (Party.Id > 0)
                            {
                                // Description is overwritten from the party, replacing any text
                                // entered before the party was chosen.
                                Description = party.Description;
                                PartyCreditLimit = accountPreferencesdata.CreditLimit;
                                PartyCreditDays = accountPreferencesdata.DueDays;
                                PartyLeadDays = accountPreferencesdata.LeadDays;
                                // PartyGroup takes the name of the party's Group object, so a
                                // party with an id must carry a Group.
                                PartyGroup = party.Group.Name;
                                // Balance is read live from the helper for this account at the
                                // moment the party is chosen. It is not refreshed later.
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            }
                            // DueDate is Date plus the party's due days. For example, DueDays 30
                            // gives a due date 30 days after the voucher date, while 0 or fewer
                            // gives the voucher date itself. The value uses Date as it is now, and
                            // the Date case does not move it later.
                            if (accountPreferencesdata.DueDays > 0)
                            {
                                DueDate = date.AddDays(accountPreferencesdata.DueDays);
                            }
                            else
                            {
                                DueDate = date;
                            }



                            // When price lists follow the party, the entry in the view model's
                            // PriceListList whose id matches the preferred one becomes PriceList.
                            // Assigning it starts the PriceList case, which re-rates the lines.
                            // With no match, PriceList is cleared, and its own case turns the null
                            // into an empty object.
                            if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                            {
                                List<CommonMstData> priceListList = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                                if (priceListList != null && priceListList.Count > 0)
                                {
                                    // If several entries share the id, the first one in list order
                                    // is taken.
                                    PriceList = priceListList[0];
                                }
                                else
                                {
                                    PriceList = null;
                                }
                            }

                            // Executives use the same lookup against ExecutiveList. With no match,
                            // Executive is cleared and its own case replaces the null with an
                            // empty object.
                            if (LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                            {
                                List<CommonMstData> executiveList = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                                if (executiveList != null && executiveList.Count > 0)
                                {
                                    Executive = executiveList[0];
                                }
                                else
                                {
                                    Executive = null;
                                }
                            }

                            // Billing address, delivery address and registration details come from
                            // three separate lookups on Party.Id. Each is copied field by field
                            // into its own set of properties.
                            AccountAddressData partyAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                            AccountAddressData partyDeliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                            AccountRegistrationInfoData partyRegistrationData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                            SetPartyAddressData(partyAddressData);
                            SetPartyDeliveryAddressData(partyDeliveryAddressData);
                            SetPartyRegistrationInfoData(partyRegistrationData);

                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // ContraAccount case: swaps a null for an empty object, then pushes a
                        // purchase account onto the existing lines.
                        if (ContraAccount == null)
                            ContraAccount = new CommonMstData();

                        // Nothing is pushed while the line collection is empty. Lines added later
                        // are not touched by this case.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                // With product-wise purchase accounts on, each line with a product
                                // takes its account from that product's item preferences, and the
                                // header contra account is not copied to the lines.
                                if (LoginUserOptions.EnableProductWisePurchaseAccounts)
                                {
                                    foreach (ProductioPurchaseBodyData item in _viewModel._bodyDataSource)
                                    {
                                        // Lines without a product, or whose product id is 0 or
                                        // less, are skipped and keep their current account.
                                        if (item.Product != null && item.Product.Id > 0)
                                        {
                                            ItemPreferencesData itemPreferencesdata = _mph.GetMstPreferencesDataByGivenId(item.Product.Id);
                                            item.SetPurchaseAccountWhenProductChanged(itemPreferencesdata);
                                        }
                                    }
                                }
                                else
                                {
                                    // Otherwise the header account is copied to every line, except
                                    // under the JOB_PURCHASE and PURCHASE_JOBWORK menu items,
                                    // where the lines keep their own accounts.
                                    if (_viewModel._menuItemId != Convert.ToInt32(MenuItemId.JOB_PURCHASE) && _viewModel._menuItemId != Convert.ToInt32(MenuItemId.PURCHASE_JOBWORK))
                                    {
                                        // The Select runs only because ToList enumerates it. The
                                        // resulting list is thrown away, and the assignment to
                                        // each line's ContraAccount is the whole effect. Every
                                        // line receives the same header object reference.
                                        _viewModel._bodyDataSource.Select(x => { x.ContraAccount = contraAccount; return x; }).ToList();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        // VATAccount, CSTAccount, RoundoffAccount, TaxType, TransitBin and
                        // ProductCategory only have a null swapped for an empty object. Their
                        // values affect no other data here.
                        if (VATAccount == null)
                            VATAccount = new CommonMstData();
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                            CSTAccount = new CommonMstData();

                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                            RoundoffAccount = new CommonMstData();
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                            TaxType = new CommonMstData();
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                            TransitBin = new CommonMstData();
                    }
                    else if (propertyName == "ProductCategory")
                    {
                        if (ProductCategory == null)
                            ProductCategory = new CommonMstData();
                    }
                    else if (propertyName == "ToBranch")
                    {
                        // ToBranch gets only the null replacement. An existing ToLocation is not
                        // re-checked when ToBranch changes.
                        if (ToBranch == null)
                            ToBranch = new CommonMstData();
                    }
                    else if (propertyName == "ToLocation")
                    {
                        // ToLocation case: swaps a null for an empty object and applies the same
                        // branch rule as Location.
                        if (ToLocation == null)
                            ToLocation = new CommonMstData();

                        // A destination location needs a destination branch. When ToBranch.Id is
                        // 0, a ToLocation with an id above 0 is cleared, and the method returns at
                        // once.
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                                ToLocation = null;

                            return;
                        }
                    }
                    else if (propertyName.Equals("StockDays"))
                    {
                        // Reorder levels depend on stock days, so each line whose product id is
                        // above 0 recomputes its level. Every line must carry a Product object,
                        // because Product is read before the id test.
                        foreach (ProductioPurchaseBodyData item in _viewModel._bodyDataSource)
                        {
                            if (item.Product.Id > 0)
                            {
                                item.SetComputerReOrderLevel();
                            }
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // A date change re-rates the lines only when a price list with an id is
                        // selected. Each line with a product re-reads its rate, MRP and discount
                        // rate.
                        if (PriceList != null && PriceList.Id > 0)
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
                        // Taxes are recomputed only under a tax class with an id. The taxable
                        // charges go first, taking the new date, and then each line runs its tax
                        // rates, inclusive rate and other-cost taxes in that order.
                        if (TaxClass != null && TaxClass.Id > 0)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                CalculateTaxableCharges();

                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product != null && item.Product.Id > 0)
                                    {
                                        item.SetTaxRates();
                                        item.SetIncRate();
                                        item.OtherCostsTaxesCalculation(item);
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // PriceList case: swaps a null for an empty object and re-rates the lines.
                        if (PriceList == null)
                            PriceList = new CommonMstData();

                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    // Each line with a product re-reads its rate, MRP and discount
                                    // rate. This also happens when PriceList has just been
                                    // replaced by an empty object.
                                    if (item.Product.Id > 0)
                                    {
                                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // TaxClass case: recalculates the charges, then each line, then the
                        // totals.
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();

                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                // The taxable charges are recalculated before the lines, even when
                                // the line collection is empty. The other-cost and landed-cost
                                // totals are refreshed once, after all the lines.
                                CalculateTaxableCharges();

                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product != null && item.Product.Id > 0)
                                    {
                                        // Each line runs its tax rates, then its inclusive rate,
                                        // then its other-cost taxes, and the line passes itself as
                                        // the argument to the last call.
                                        item.SetTaxRates();
                                        item.SetIncRate();
                                        item.OtherCostsTaxesCalculation(item);
                                    }
                                }

                                _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();

                            }
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // VoucherType and Executive only have a null swapped for an empty object.
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Switching inclusive pricing reruns each line's tax chain and then the
                        // view model totals. The taxable charges are not recalculated in this
                        // case.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    item.SetTaxRates();
                                    item.SetIncRate();
                                    item.OtherCostsTaxesCalculation(item);
                                }
                            }

                            _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // Currency case: swaps a null for an empty object and pushes the change to
                        // the lines, charges and other costs.
                        if (Currency == null)
                            Currency = new CommonMstData();

                        // Only a currency with an id above 0 pushes anything. An empty currency
                        // leaves lines, charges and other costs as they were.
                        if (Currency.Id > 0)
                        {
                            if (_viewModel != null)
                            {
                                if (_viewModel._bodyDataSource.Count > 0)
                                {
                                    // Each line is told that its Rate changed, so any
                                    // recomputation tied to that notification reruns after the
                                    // currency change.
                                    foreach (ProductioPurchaseBodyData item in _viewModel._bodyDataSource)
                                    {
                                        item.FirePropertyChanged("Rate");
                                    }
                                }
                                if (_viewModel._taxableChargesDataSource.Count > 0)
                                {
                                    foreach (TaxableChargesData item in _viewModel._taxableChargesDataSource)
                                    {
                                        // Charges and other costs copy the header ExchangeRate.
                                        // ExchangeRate has no case of its own, so a rate set after
                                        // Currency does not reach these rows until Currency is
                                        // assigned again.
                                        item.ExchangeRate = ExchangeRate;
                                        // Only charges and deductions above 0 are announced again.
                                        // Rows with zero or negative amounts only receive the new
                                        // rate.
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
                                if (_viewModel._otherCostsDataSource.Count > 0)
                                {
                                    foreach (OtherCostsData item in _viewModel._otherCostsDataSource)
                                    {
                                        item.ExchangeRate = ExchangeRate;
                                        // As with the charges, only other-cost amounts above 0 are
                                        // announced again after taking the new rate.
                                        if (item.Amount > 0)
                                        {
                                            item.FirePropertyChanged("Amount");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        // ExchangeRateType only has a null swapped for an empty object.
                        if (ExchangeRateType == null)
                            ExchangeRateType = new CommonMstData();
                    }
                    else if (propertyName == "ManualTaxes")
                    {
                        // ManualTaxes is used as a flag. When it becomes 0, each line announces
                        // AssVal again so that listeners on that property react. Any other value
                        // raises only the ManualTaxes event.
                        if (ManualTaxes == 0)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    item.FirePropertyChanged("AssVal");
                                }
                            }
                        }
                    }
                    else if (propertyName == "DiffermentAccount")
                    {
                        // DiffermentAccount and the party selections below only have a null
                        // swapped for an empty object. None of them changes other fields.
                        if (DiffermentAccount == null)
                            DiffermentAccount = new CommonMstData();
                    }
                    else if (propertyName == "QtyDiscParty")
                    {
                        if (QtyDiscParty == null)
                            QtyDiscParty = new CommonMstData();
                    }
                    else if (propertyName == "MouQtrlyParty")
                    {
                        if (MouQtrlyParty == null)
                            MouQtrlyParty = new CommonMstData();
                    }
                    else if (propertyName == "MouYearlyParty")
                    {
                        if (MouYearlyParty == null)
                            MouYearlyParty = new CommonMstData();
                    }
                    else if (propertyName == "ULBParty")
                    {
                        if (ULBParty == null)
                            ULBParty = new CommonMstData();
                    }
                    else if (propertyName == "RegionalParty")
                    {
                        if (RegionalParty == null)
                            RegionalParty = new CommonMstData();
                    }
                    else if (propertyName == "SpecialParty")
                    {
                        if (SpecialParty == null)
                            SpecialParty = new CommonMstData();
                    }
                    else if (propertyName == "MonthlyParty")
                    {
                        if (MonthlyParty == null)
                            MonthlyParty = new CommonMstData();
                    }
                    else if (propertyName == "QuaterlyParty")
                    {
                        if (QuaterlyParty == null)
                            QuaterlyParty = new CommonMstData();
                    }
                    else if (propertyName == "YearlyParty")
                    {
                        if (YearlyParty == null)
                            YearlyParty = new CommonMstData();
                    }
                    else if (propertyName == "LoyaltyBonusParty")
                    {
                        if (LoyaltyBonusParty == null)
                            LoyaltyBonusParty = new CommonMstData();
                    }
                    else if (propertyName == "AddTradeParty")
                    {
                        if (AddTradeParty == null)
                            AddTradeParty = new CommonMstData();
                    }
                    else if (propertyName == "OtherParty")
                    {
                        if (OtherParty == null)
                            OtherParty = new CommonMstData();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes each line's Balance from the header branch, the current Location and
        /// whichever bin has an id. Lines without a product id keep their old Balance, as do lines
        /// when neither bin has an id. When both bins have ids, the accepted-bin figure is written
        /// last and is the one that stays.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    // The bins and the branch are read through the view model's header, while
                    // Location is read from this instance.
                    if (item.Product.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                    {
                        item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.StorageBin.Id, item.Product);
                    }
                    if (item.Product.Id > 0 && _viewModel._headerData.AcceptedBin != null && _viewModel._headerData.AcceptedBin.Id > 0)
                    {
                        item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.AcceptedBin.Id, item.Product);
                    }
                }
            }
        }

        /// <summary>
        /// Copies this header's Date and TaxClass into every taxable-charge row before that row
        /// sets its rates and computes taxes, so each row works with the header's current values.
        /// After the loop, the view model rebuilds its charges and deductions summary once.
        /// </summary>
        private void CalculateTaxableCharges()
        {
            foreach (TaxableChargesData item in _viewModel._taxableChargesDataSource)
            {
                item.Date = Date;
                item.TaxClass = TaxClass;
                item.SetTaxRates();
                item.CalculateTaxes();
            }
            _viewModel.UpdateChargedDeductionsSummary();
        }

        /// <summary>
        /// Copies the party name and every billing address field into the Party* properties. Each
        /// assignment raises its own PropertyChanged. The address record passed in must not be
        /// null.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // The name comes from the Party selection itself, not from the address record.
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
        /// Fills the PartySec* properties from the delivery address lookup. It copies the same
        /// fields as the billing copy, but not the name.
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
        /// Copies the party's tax and licence identifiers from its registration record, which must
        /// not be null.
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

        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchCity = addressData.City;
            BranchMobileNo = addressData.MobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
        }

        /// <summary>
        /// Copies the same seven registration identifiers as the party version, but into the
        /// Branch* properties.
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
        /// The instrument fields have no case in FirePropertyChanges, so setting them only raises
        /// their own event.
        /// </summary>
        public string InstrumentType
        {
            get { return instrumentType; }
            set
            {
                instrumentType = value;
                FirePropertyChanges("InstrumentType");
            }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanges("InstrumentNo");
            }
        }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanges("InstrumentDetails");
            }
        }

        /// <summary>
        /// Setting InstrumentDate raises only "InstrumentDate". Bindings to InstrumentDateAsString
        /// are not told that the text changed.
        /// </summary>
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FirePropertyChanges("InstrumentDate");
            }
        }
        /// <summary>
        /// Four-digit year, two-digit month and two-digit day joined by hyphens. The digits follow
        /// the current culture's calendar.
        /// </summary>
        public string InstrumentDateAsString
        {
            get { return instrumentDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Each of these party selections gets only a null swapped for an empty object in
        /// FirePropertyChanges. None feeds any calculation here.
        /// </summary>
        public CommonMstData QtyDiscParty
        {
            get { return qtyDiscParty; }
            set
            {
                qtyDiscParty = value;
                FirePropertyChanges("QtyDiscParty");
            }
        }

        public CommonMstData MouQtrlyParty
        {
            get { return mouQtrlyParty; }
            set
            {
                mouQtrlyParty = value;
                FirePropertyChanges("MouQtrlyParty");
            }
        }

        public CommonMstData MouYearlyParty
        {
            get { return mouYearlyParty; }
            set
            {
                mouYearlyParty = value;
                FirePropertyChanges("MouYearlyParty");
            }
        }

        public CommonMstData ULBParty
        {
            get { return ulbParty; }
            set
            {
                ulbParty = value;
                FirePropertyChanges("ULBParty");
            }
        }

        public CommonMstData RegionalParty
        {
            get { return regionalParty; }
            set
            {
                regionalParty = value;
                FirePropertyChanges("RegionalParty");
            }
        }

        public CommonMstData SpecialParty
        {
            get { return specialParty; }
            set
            {
                specialParty = value;
                FirePropertyChanges("SpecialParty");
            }
        }

        public CommonMstData MonthlyParty
        {
            get { return monthlyParty; }
            set
            {
                monthlyParty = value;
                FirePropertyChanges("MonthlyParty");
            }
        }

        public CommonMstData QuaterlyParty
        {
            get { return quaterlyParty; }
            set
            {
                quaterlyParty = value;
                FirePropertyChanges("QuaterlyParty");
            }
        }

        public CommonMstData YearlyParty
        {
            get { return yearlyParty; }
            set
            {
                yearlyParty = value;
                FirePropertyChanges("YearlyParty");
            }
        }

        public CommonMstData LoyaltyBonusParty
        {
            get { return loyaltyBonusParty; }
            set
            {
                loyaltyBonusParty = value;
                FirePropertyChanges("LoyaltyBonusParty");
            }
        }

        public CommonMstData AddTradeParty
        {
            get { return addTradeParty; }
            set
            {
                addTradeParty = value;
                FirePropertyChanges("AddTradeParty");
            }
        }

        public CommonMstData OtherParty
        {
            get { return otherParty; }
            set
            {
                otherParty = value;
                FirePropertyChanges("OtherParty");
            }
        }

        /// <summary>
        /// Gets only a null swapped for an empty object.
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
        /// BED, EdCess, SHEdCess and AddlDuty are plain decimal amounts with no case, so setting
        /// them raises only their own name.
        /// </summary>
        public decimal BED
        {
            get { return bED; }
            set
            {
                bED = value;
                FirePropertyChanges("BED");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }

        public decimal AddlDuty
        {
            get { return addlDuty; }
            set
            {
                addlDuty = value;
                FirePropertyChanges("AddlDuty");
            }
        }

        /// <summary>
        /// FCForm has no case and raises only its own name.
        /// </summary>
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
        /// Stored as an int. Only the value 0 triggers line work, in the ManualTaxes case.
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
        /// PartyGroup and the credit fields below are filled from the party's group and preferences
        /// when a party with an id is chosen. Setting them directly triggers nothing else.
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
        /// Set to the helper's account balance for a party with an id, and to 0 when Party is
        /// assigned null.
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
        /// Fill and ManualVoucher have no case and only raise their own name.
        /// </summary>
        public int Fill
        {
            get { return fill; }
            set
            {
                fill = value;
                FirePropertyChanges("Fill");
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

        public string EnquiryNo
        {
            get { return enquiryNo; }
            set
            {
                enquiryNo = value;
                FirePropertyChanges("EnquiryNo");
            }
        }

        /// <summary>
        /// ProCategory has no case, so a null assigned here stays null, unlike ProductCategory.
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
        /// A null is swapped for an empty object in the TransitBin case. Balances do not use this
        /// bin.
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

        /// <summary>
        /// Raises only its own name. Unlike StockDays, it does not recompute reorder levels.
        /// </summary>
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
        /// Every assignment, even of the same value, reruns SetComputerReOrderLevel on each line
        /// whose product id is above 0.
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

        /// <summary>
        /// LeadTime has no case and raises only its own name.
        /// </summary>
        public int LeadTime
        {
            get { return leadTime; }
            set
            {
                leadTime = value;
                FirePropertyChanges("LeadTime");
            }
        }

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
        /// Zone has no case in FirePropertyChanges, so a null assigned here stays null.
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
        /// Changing ToBranch does not clear an existing ToLocation. Only the ToLocation case checks
        /// the pair.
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

        /// <summary>
        /// Cleared, and the reaction returns early, when ToBranch has id 0 and this location has an
        /// id.
        /// </summary>
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        /// <summary>
        /// FromBranch only has a null swapped for an empty object.
        /// </summary>
        public CommonMstData FromBranch
        {
            get { return fromBranch; }
            set
            {
                fromBranch = value;
                FirePropertyChanges("FromBranch");
            }
        }

        /// <summary>
        /// TransitLocation has no case, so a null stays null.
        /// </summary>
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
        /// Starts at 1. The rate reaches the charge and other-cost rows only when Currency is set
        /// to one with an id. Changing it alone pushes nothing.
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
        /// A currency with an id re-announces line rates and copies ExchangeRate into the charge
        /// and other-cost rows.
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
        /// RejectedBin has no case and does not feed line balances, so a null stays null.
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
        /// Cleared when no location is chosen. Otherwise it rewrites every line's Balance with this
        /// bin's id.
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
        /// ExchangeRateType only has a null swapped for an empty object. It does not change
        /// ExchangeRate itself.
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
        /// Cleared when no location is chosen. Otherwise it rewrites every line's Balance with this
        /// bin's id.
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

        /// <summary>
        /// LastVNo has no case and raises only its own name.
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
        /// Starts false. Each assignment reruns the line tax chain and the totals when the line
        /// collection has rows.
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
        /// Agent and Transporter have no case, so a null assigned to them stays null.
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
        /// The transport text fields (Broker, Waybill, Vehicle, Driver) are plain notifying
        /// properties.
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
        /// Overwritten with the party's description whenever a party with an id is chosen,
        /// replacing any text typed before.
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
        /// Setting LRDate raises only "LRDate", not a change for LRDateAsString.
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
        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// These voucher numbering members are auto-properties. Changing them raises no
        /// PropertyChanged, so bindings are not told of new values.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts at construction time. A change re-rates the lines under a price list and
        /// recomputes taxes under a tax class, but DueDate is not moved.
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
        /// Gives the same text as DateAsyyyyMMdd. None of the text forms raises a change event when
        /// Date is set.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Reorders the parts of the date. For example, day 5 of month 3 gives "05-03-" followed by
        /// the year here, and "03-05-" followed by the year in DateAsMMddyyyy.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Set by the Party case from Date and the party's due days. It can also be set directly,
        /// and no reaction follows.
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
        /// Gives the same text as DueDateAsyyyyMMdd. The other two forms put day or month first.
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
        /// EffectiveFrom has no case. Its text forms follow the same patterns as those for Date.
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

        /// <summary>
        /// Every assignment, even of the same branch, reruns the balance refresh and the two branch
        /// master lookups.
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
        /// The Branch* text fields are normally filled by SetBranchAddressData and
        /// SetBranchRegistrationInfoData. Setting them directly raises only their own name.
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
        /// <summary>
        /// SetBranchAddressData does not fill this field, so it changes only when set directly.
        /// </summary>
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
        /// <summary>
        /// BranchState is not filled by SetBranchAddressData and keeps its value across branch
        /// changes.
        /// </summary>
        public string BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
            }
        }
        /// <summary>
        /// BranchCountry is not filled by SetBranchAddressData and keeps its value across branch
        /// changes.
        /// </summary>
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
        /// <summary>
        /// BranchAltMobileNo is not filled by SetBranchAddressData.
        /// </summary>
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
        /// <summary>
        /// BranchAltEmail is not filled by SetBranchAddressData.
        /// </summary>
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
        /// The branch registration identifiers below are all overwritten together whenever Branch
        /// is assigned.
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

        /// <summary>
        /// Cleared when no branch is chosen. Otherwise each change refreshes the line balances for
        /// the current bins.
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
        /// The busiest setter. Each assignment makes up to five helper lookups and may reset
        /// PriceList, Executive, DueDate and the party detail fields.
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
        /// Filled from the Party selection by SetPartyAddressData. Setting it directly raises only
        /// its own name.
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
        /// <summary>
        /// The billing address fields below are filled together by SetPartyAddressData on each
        /// Party assignment.
        /// </summary>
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
        /// The PartySec* fields hold the delivery address and are filled together by
        /// SetPartyDeliveryAddressData.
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
        /// The party registration identifiers below are overwritten together by
        /// SetPartyRegistrationInfoData.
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
        /// Pushed to the lines when rows exist, either as product-wise accounts or as this header
        /// account, depending on the option and the menu item.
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
        /// STAccount has no case, so a null stays null, unlike VATAccount and CSTAccount.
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
        /// Only a null is swapped for an empty object. The VAT account is not pushed to the lines.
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
        /// <summary>
        /// RoundoffAccount only has a null swapped for an empty object.
        /// </summary>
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
        /// Starts as an empty object. A change recomputes charge taxes, line taxes and totals
        /// whenever the line collection exists.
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
        /// TaxType only has a null swapped for an empty object. It does not trigger any tax
        /// recalculation.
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
        /// Set by the user, or by the Party case when party-wise price lists are on. Every
        /// assignment re-rates the lines that have a product.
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
        /// VoucherType only has a null swapped for an empty object.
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
        /// <summary>
        /// May be replaced by the Party case when party-wise executives are on.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        /// <summary>
        /// CopyVNo and RefBillNo have no case and raise only their own name.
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
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Starts at construction time. Setting it does not raise changes for its text forms.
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
        /// Gives the same text as RefBillDateAsyyyyMMdd. The other forms put day or month first.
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

        /// <summary>
        /// Remarks has no case and raises only its own name.
        /// </summary>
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
        /// UDC1 and UDC2 hold dates, UDC3 to UDC5 hold decimals, and UDC6 to UDC10 hold text. None
        /// of them has a reaction.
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

        #region -Private Variables-

        /// <summary>
        /// The four header dates default to the moment the object is built. DateTime.Now keeps the
        /// time of day, which the text forms drop.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private DateTime effectiveFrom = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Branch and party text starts as string.Empty, so a header with no branch or party chosen
        /// binds empty text rather than null.
        /// </summary>
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchState = string.Empty;
        private string branchCountry = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;

        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
        private string partySecAddress1 = string.Empty;
        private string partySecAddress2 = string.Empty;
        private string partySecAddress3 = string.Empty;
        private string partySecCity = string.Empty;
        private string partySecState = string.Empty;
        private string partySecCountry = string.Empty;
        private string partySecPIN = string.Empty;
        private string partySecMobileNo = string.Empty;
        private string partySecAltMobileNo = string.Empty;
        private string partySecOfficeNo = string.Empty;
        private string partySecResidenceNo = string.Empty;
        private string partySecContactPerson = string.Empty;
        private string partySecEmail = string.Empty;
        private string partySecAltEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;

        /// <summary>
        /// These master selections are created at declaration rather than in the constructor.
        /// Either way, each starts as a non-null object.
        /// </summary>
        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();

        private string orderVNo = string.Empty;
        private string deliveryVNo = string.Empty;
        private string copyVNo = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// The date-type UDC fields default to now, the decimal ones to zero, and the text ones to
        /// string.Empty.
        /// </summary>
        private DateTime udc1 = DateTime.Now;
        private DateTime udc2 = DateTime.Now;
        private decimal udc3 = 0.00m;
        private decimal udc4 = 0.00m;
        private decimal udc5 = 0.00m;
        private string udc6 = string.Empty;
        private string udc7 = string.Empty;
        private string udc8 = string.Empty;
        private string udc9 = string.Empty;
        private string udc10 = string.Empty;

        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        
        private string lastVNo = string.Empty;

        /// <summary>
        /// Inclusive starts false, so no line tax work runs until it is assigned.
        /// </summary>
        private bool inclusive = false;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Defaults to 1. This is the value the charge and other-cost rows receive if a currency
        /// with an id is chosen before any rate is set.
        /// </summary>
        private decimal exchangeRate = 1;
        private int leadTime = 0;
        private int salesDays = 0;
        private int stockDays = 0;
        /// <summary>
        /// The bins start as empty objects, so the balance refresh and the location rule can read
        /// their Id before any bin is chosen.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData acceptedBin = new CommonMstData();
        private CommonMstData rejectedBin = new CommonMstData();
        private CommonMstData proCategory = new CommonMstData();
        private string partyGroup = string.Empty;
        private string description = string.Empty;
        private decimal partyCreditLimit = 0.00m;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        /// <summary>
        /// Stays 0 until a party with an id is chosen, and returns to 0 whenever Party is assigned
        /// null.
        /// </summary>
        private decimal partyBalance = 0.00m;
        /// <summary>
        /// Starts at 0, the value that the ManualTaxes case treats as off.
        /// </summary>
        private int manualTaxes = 0;
        private bool fcForm = false;
        private decimal bED = 0.00m;
        private decimal edCess = 0.00m;
        private decimal shEdCess = 0.00m;
        private decimal addlDuty = 0.00m;
        private CommonMstData differmentAccount = new CommonMstData();
        /// <summary>
        /// The party selections start as empty objects. Their own cases keep them non-null after
        /// any null assignment.
        /// </summary>
        private CommonMstData qtyDiscParty = new CommonMstData();
        private CommonMstData mouQtrlyParty = new CommonMstData();
        private CommonMstData mouYearlyParty = new CommonMstData();
        private CommonMstData ulbParty = new CommonMstData();
        private CommonMstData regionalParty = new CommonMstData();
        private CommonMstData specialParty = new CommonMstData();
        private CommonMstData monthlyParty = new CommonMstData();
        private CommonMstData quaterlyParty = new CommonMstData();
        private CommonMstData yearlyParty = new CommonMstData();
        private CommonMstData loyaltyBonusParty = new CommonMstData();
        private CommonMstData addTradeParty = new CommonMstData();
        private CommonMstData otherParty = new CommonMstData();
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentType = string.Empty;
        private int fill = 0;
        private int manualVoucher = 0;
        private string enquiryNo = string.Empty;

        #endregion
    }
}
